/// <summary>
/// The number that springs up where coins are won.
/// </summary>
public class CoinNumber : UILabel
{
	public void SpinUp (int number)
	{
		text = number.ToString ();
	}
}
