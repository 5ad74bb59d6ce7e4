/// <summary>
/// The level's fade; FadeIn plays it on the scene's FadeEffect.
/// </summary>
public class FadeEffect : UITweener
{
	public static void FadeIn ()
	{
		FindObjectOfType<FadeEffect> ().PlayForward ();
	}
}
