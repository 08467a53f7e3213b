/*
 * Abstract scene controller. Its Awake gives it a fresh GUID id, makes it the static instance and
 * calls onAwake; the UI overrides it supplies all do nothing.
 */
using UnityEngine;
using System;

/// <summary>
/// Scene controller in PC.
/// </summary>
public abstract class PCSceneController : UIBaseController  {

	#region Instance
	
	protected static PCSceneController instance = null;
	public static new PCSceneController get() {
		
		return instance;
	}
	#endregion

	#region Unity

	private void Awake() {
        CtrlID = System.Guid.NewGuid().ToString();
		// The last controller to wake replaces the instance returned by get.
		instance = this;
		TORVORO.d("====== Creating "+this.GetType().Name+" instance =====");
		onAwake();
	}

	#endregion

	protected PCSceneController() : base() { } 
	
	public override void updateBaseBuildButton(bool buildBase, bool enterBase) {

	}


	protected override void onAwake() {

    }

	#region hide 
	public override void hideAllUI(){

	}
	
	protected override void enableAllUIForCreate(){
		
	}
	#endregion 

}
