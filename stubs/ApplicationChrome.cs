// Stand-in for the phone's status bar (ApplicationChrome): there is none here; a change is logged.
using UnityEngine;

public static class ApplicationChrome
{
	public enum States { Visible, Hidden }

	static States state;

	public static States statusBarState
	{
		get { return state; }
		set { state = value; Debug.Log("Status bar " + value); }
	}
}
