/*
 * Tracks the field block under a trigger collider. While it touches a field-tagged collider it
 * stores that Field, the field's grid position in fieldToDig and the collider's world position.
 * Leaving any field resets all three to their initial values.
 */
using UnityEngine;

public class PlayerBoxChooser : MonoBehaviour {
	public Field belowField;
	
	private int fieldTag = "field".GetHashCode ();
	
	public Vector2 fieldToDig = new Vector2 (-1,1);
	public Vector2 belowFieldPos = new Vector2 (-1,-1);

	void OnTriggerStay2D(Collider2D col) {
		int tagCode = col.tag.GetHashCode();
		try {
			if (tagCode == fieldTag ) {
				//We are going to dig the field on witch player is standing.
				belowField = col.transform.parent.parent.gameObject.GetComponent<Field>();

				if (!belowField) {
					belowField = col.transform.parent.parent.parent.parent.gameObject.GetComponent<Field>();
					if (!belowField) {
						return;
					}
				}
				
				belowFieldPos = col.gameObject.transform.position;
				
				fieldToDig = belowField.getFieldPos ();
			}
		} catch {
			this.fieldToDig = new Vector2 (-1,1);
			this.belowFieldPos = new Vector2 (-1,-1);
			this.belowField = null;
		}
	}
	
	void OnTriggerExit2D(Collider2D col) {
		int tagCode = col.tag.GetHashCode();
		if (tagCode != fieldTag ) {
			return;
		}
		
		this.fieldToDig = new Vector2 (-1,1);
		this.belowFieldPos = new Vector2 (-1,-1);
		this.belowField = null;
	}
}
