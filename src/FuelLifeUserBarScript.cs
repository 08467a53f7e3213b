/*
 * Refreshes the in-game status bar: life and fuel bars with labels, backpack and action counts,
 * depth relative to the current world part, and the aura list. normalUpdate runs from Awake, Start
 * and each timed customUpdate. It waits until a player can be fetched and caches it. Each call
 * asks PlayerController whether the auras need a full rebuild and otherwise only prunes them.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelLifeUserBarScript : TORVOROCustomTimeRefreshScript {

	public UIProgressBar lifeBar;
	public UIProgressBar fuelBar;
	public UILabel tvDistance;
	public UILabel tvBackpack;
	public UILabel tvActions;
	public UILabel lLife;
	public UILabel lFuel;

	private Player tmpPlayer;

	public UITweener lifeAnim;
	public UITweener fuelAnim;
	/// <summary>
	/// Set in Start to worldPart*1000, so calls before Start measure distance from 0.
	/// </summary>
	int worldOffset=0;
	private PlayerNavigationScript navScript;

	public AuraControllerScript auraController;

	void Awake(){
		navScript = GetComponent<PlayerNavigationScript>();
		navScript.initPlayerNavigation();
		// Base-class refresh rate for customUpdate.
		updateNumberPerSecond = 4;
		auraController.forceRecreate();
		normalUpdate();
	}

	void Start(){
		worldOffset = PlayerController.world().worldPart*1000;
		auraController.forceRecreate();
		normalUpdate();
	}

	public override void customUpdate(){
		// Updates are skipped while time is nearly stopped and the tutorial allows camera
		// movement.
		if(Time.timeScale<0.1f && TutorialController.get().allowMoveCamera){
			return;
		}
		normalUpdate();
	}

	private void normalUpdate(){
		// The player is fetched only while a GameSC instance exists; until then distance shows " -
		// " and nothing else is updated.
		if(tmpPlayer==null){
			if(GameSC.get()!=null){
				tmpPlayer = InGameController.getPlayer();
			}
			tvDistance.text = " - ";
			if(tmpPlayer==null){
				return;
			}
		}
		navScript.updateNavigation(tmpPlayer);
		updateAuraList();
		lifeBar.value = PlayerController.get().getCurrentLifeValue();
		fuelBar.value = PlayerController.get().getCurrentFuelValue();
		if(PlayerController.world().activeLife>1){
			// Values above 1 are truncated to whole numbers; smaller ones keep one decimal, e.g.
			// 0.46 shows "0.5".
			lLife.text = TORVOROUtils.emptyString+(int)PlayerController.world().activeLife;
		}else{
			lLife.text = string.Format("{0:0.0}",PlayerController.world().activeLife);
		}
		if(PlayerController.world().activeFuel>1){
			lFuel.text = TORVOROUtils.emptyString+(int)PlayerController.world().activeFuel;
		}else{
			lFuel.text = string.Format("{0:0.0}",PlayerController.world().activeFuel);
		}
		tvBackpack.text = TORVOROUtils.emptyString+PlayerController.get().getCurrentMineralCapacity()+"/"+PlayerController.get().getMaxMineralCapacity();
		tvActions.text = TORVOROUtils.emptyString+PlayerController.get().getCurrentActionCapacity()+"/"+PlayerController.get().getMaxActionsCapacity();

		// A fraction of 0.15 or less starts the warning tween once, and it is disabled again when
		// the value recovers.
		if(lifeBar.value <= 0.15f){
			if(!lifeAnim.isActiveAndEnabled){
				lifeAnim.enabled = true;
				lifeAnim.PlayForward();
			}
		}else if(lifeAnim.isActiveAndEnabled){
			lifeAnim.enabled = false;
		}
		if(fuelBar.value <= 0.15f){
			if(!fuelAnim.isActiveAndEnabled){
				fuelAnim.enabled = true;
				fuelAnim.PlayForward();
			}
		}else if(fuelAnim.isActiveAndEnabled){
			fuelAnim.enabled = false;
		}

		// E.g. field Y 2350 in world part 2 gives 350; values below -9999 show an ellipsis
		// instead.
		int distance = tmpPlayer.getPlayerFieldY() - worldOffset;
		if(distance<-9999){
			tvDistance.text = "   ...";
		}else{
			tvDistance.text = TORVOROUtils.emptyString+distance;
		}
	}

	private void updateAuraList(){
		// The flag is reset by this call, so a requested full rebuild happens once.
		if(PlayerController.get().isNeedUpdateAuraAndSetAsFalse()){
			auraController.forceRecreate();
		}else{
			auraController.forceUpdate();
		}
	}
}
