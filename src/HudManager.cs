/*
 * Writes the life, coin and score counts as text into the three HUD labels.
 */
using UnityEngine;

public class HudManager : MonoBehaviour
{
	public UILabel lifeLabel;
	public UILabel coinLabel;
	public UILabel scoreLabel;

	public void UpdateLife (int life)
	{
		lifeLabel.text = life.ToString ();
	}

	public void UpdateCoin (int coin)
	{
		coinLabel.text = coin.ToString ();
	}

	public void UpdateScore (int score)
	{
		scoreLabel.text = score.ToString ();
	}
}
