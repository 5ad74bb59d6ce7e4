// Stand-in for DOTween (DG.Tweening): the set-up call that the game makes.
namespace DG.Tweening
{
	public enum LogBehaviour { Verbose }

	public static class DOTween
	{
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }
	}
}
