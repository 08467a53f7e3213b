/*
 * Shows one grid button per aura the player currently holds. forceRecreate rebuilds the list by
 * scanning 50 consecutive ids from GameIds.ActionMine and keeping those with a positive aura
 * value. forceUpdate only removes ids whose value has dropped to zero or below, and resizes the
 * grid only when the count has changed. The grid callbacks then hide any cell whose position is
 * past the end of the list and bind the rest to their id.
 */
using UnityEngine;
using System.Collections;

public class AuraControllerScript : TORVOROGridGuiPanelInterface {
	/// <summary>
	/// Count seen at the end of the previous forceUpdate; only forceUpdate writes it.
	/// </summary>
	private int lastArrayCount;
	private ArrayList auraList = new ArrayList();

	#region implemented abstract members of TORVOROGridGuiPanelInterface

	protected override void OnCreateButton (GameObject newButton, int position)
	{
		BtnAuraScript script = newButton.GetComponent<BtnAuraScript>();
		// Cells beyond the list length are hidden instead of bound, e.g. 3 auras and 5 cells hides
		// positions 3 and 4.
		if(auraList.Count<=position){
			newButton.SetActive(false);
			return;
		}
		script.initAs((int)auraList[position], this);
		newButton.SetActive(true);
	}

	protected override void OnUpdateButton (GameObject updateButton, int position)
	{
		BtnAuraScript script = updateButton.GetComponent<BtnAuraScript>();
		if(auraList.Count<=position){
			updateButton.SetActive(false);
			return;
		}
		updateButton.SetActive(true);
		script.refreshAs((int)auraList[position]);
	}

	public void forceRecreate(){
		createGridWith(1, false);
		if(auraList!=null){
			auraList.Clear();
		}
		auraList = new ArrayList();
		for(int a=0; a<50; a++){
			int auraValue = PlayerController.get().getAura(GameIds.ActionMine + a);
			if(auraValue>0){
				auraList.Add(GameIds.ActionMine + a);
			}
		}
		createGridWith(auraList.Count, false);
		updateGridToCount(auraList.Count);
		updateGrid();
	}

	public void forceUpdate(){
		for(int a=0; a<auraList.Count;a ++){
			GameIds item = (GameIds)auraList[a];
			int auraValue = PlayerController.get().getAura(item);
			if(auraValue<=0){
				// Decrementing a after RemoveAt makes the next pass re-check the entry that
				// shifted into this index.
				auraList.RemoveAt(a);
				a--;
			}
		}
		if(lastArrayCount != auraList.Count){
			createGridWith(auraList.Count, false);
			updateGridToCount(auraList.Count);
		}
		updateGrid();
		lastArrayCount = auraList.Count;
	}
	#endregion
}
