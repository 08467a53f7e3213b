/*
 * A scene controller whose lifecycle hooks are empty except start, which stops the loading screen
 * and loads scene 1 with OPEN_ADS requested. Awake sets up the static instance and runs the setup
 * hooks.
 */
using UnityEngine;

public class StartSceneController : TORVOROGameSceneController
{
	protected override void onAwake ()
	{
	}

	protected override void enableAllUIForCreate ()
	{
	}

	public override void hideAllUI ()
	{
	}

	protected override void start ()
	{
		GC.get ().stopLoadingScreen ();
		GC.get ().needToOpenInCity = ToOpenInCityIds.OPEN_ADS;
		GC.get ().onLoadScene (1, true);
	}

	protected override void pause ()
	{
	}

	protected override void restart ()
	{
	}

	protected override void resume ()
	{
	}

	protected override void end ()
	{
	}

	private static StartSceneController instance = null;

	private void Awake ()
	{
		// Each instance gets a new GUID as CtrlID and becomes the static instance returned by get,
		// so the most recent Awake wins. The create, hide and awake hooks then run in that order.
		CtrlID = System.Guid.NewGuid ().ToString ();

		instance = this;
		
		TORVORO.d ("====== Creating " + this.GetType ().Name + " instance =====");

		enableAllUIForCreate ();

		hideAllUI ();

		onAwake ();
	}
	
	public static StartSceneController get ()
	{
		return instance;
	}
}
