using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools level objects by name: Despawn keeps an object for the next Spawn of that name.
/// </summary>
public class PoolUtil
{
	static Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>> ();

	public static T Spawn<T> (string name, Vector3 position) where T : Component
	{
		if (!despawned.ContainsKey (name)) {
			despawned [name] = new List<Transform> ();
		}
		List<Transform> pool = despawned [name];
		// Objects of a scene that has been unloaded are gone.
		pool.RemoveAll (t => t == null);
		T item;
		if (pool.Count > 0) {
			item = pool [0].GetComponent<T> ();
			pool.RemoveAt (0);
		} else {
			item = new GameObject (name).AddComponent<T> ();
		}
		item.transform.position = position;
		item.gameObject.SetActive (true);
		return item;
	}

	public static void Despawn (Transform item)
	{
		item.gameObject.SetActive (false);
		despawned [item.gameObject.name].Add (item);
	}
}
