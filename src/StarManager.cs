using UnityEngine;

/// <summary>
/// The rate dialog's stars: MaxStar is how many the player chose.
/// </summary>
public class StarManager : MonoBehaviour
{
	public int MaxStar = 5;

	public void OnStarClick (int star)
	{
		MaxStar = star;
	}
}
