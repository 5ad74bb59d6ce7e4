using UnityEngine;

public class Player : MonoBehaviour
{
	public bool IsWin;
	// What the player carries between levels; 0 is a fresh start.
	public int state;

	void Awake ()
	{
		state = PrefManager.GetInt (PrefKey.PlayerState, 0);
	}
}
