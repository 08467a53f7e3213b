/*
 * Makes a city building behave as a button: a press enlarges and greys it, release restores it,
 * and a click not cancelled by dragging opens the building's screen through CitySC with objectID.
 */
using UnityEngine;

public class SelectableObjectsScript : MonoBehaviour
{
	public BuildingInMapType objectID = BuildingInMapType.BuildingBlacksmith;

	private bool cancel;

	private float mouseOffset = 100f;

	/// <summary>
	/// Far-off point meaning no press is active.
	/// </summary>
	private Vector2 startClickedPoint = new Vector2(999f, 999f);

	private Vector3 startScale;

	private Vector3 endScale;

	private float scaleOffset;

	private SpriteRenderer buildingRenderer;

	private Color normalColor = Color.white;

	private Color endColor = new Color(0.75f, 0.75f, 0.75f);

	private int baseTag = "base".GetHashCode();

	private void Awake()
	{
		buildingRenderer = base.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
		startScale = base.transform.localScale;
		endScale = new Vector3(startScale.x + scaleOffset, startScale.y + scaleOffset, 1f);
	}

	private void OnMouseDown()
	{
		if (!CitySC.get().canMoveCamera() || !hitBase())
		{
			return;
		}
		base.transform.localScale = endScale;
		buildingRenderer.color = endColor;
		cancel = false;
		startClickedPoint = Input.mousePosition;
	}

	private void OnMouseUp()
	{
		base.transform.localScale = startScale;
		buildingRenderer.color = normalColor;
		startClickedPoint = new Vector2(999f, 999f);
	}

	private void OnMouseUpAsButton()
	{
		if (cancel || !CitySC.get().canMoveCamera() || !hitBase())
		{
			return;
		}
		CitySC.get().openFromCity(objectID);
	}

	private bool hitBase()
	{
		if (UICamera.currentCamera == null)
		{
			return false;
		}
		RaycastHit hitInfo;
		// If the ray from the UI camera first hits something not tagged base, the press is undone
		// and ignored; a ray hitting nothing counts as a hit.
		if (Physics.Raycast(UICamera.currentCamera.ScreenPointToRay(Input.mousePosition), out hitInfo) && hitInfo.collider.tag.GetHashCode() != baseTag)
		{
			OnMouseUp();
			return false;
		}
		return true;
	}

	private void OnMouseDrag()
	{
		if (!cancel && CitySC.get().canMoveCamera())
		{
			Vector2 mousePosition = Input.mousePosition;
			// Cancels when the pointer leaves the square of 100 pixels each way around the press
			// point, e.g. press at (300, 200), drag to (401, 200).
			if (!(mousePosition.x - mouseOffset <= startClickedPoint.x) || !(mousePosition.x + mouseOffset >= startClickedPoint.x) || !(mousePosition.y - mouseOffset <= startClickedPoint.y) || !(mousePosition.y + mouseOffset >= startClickedPoint.y))
			{
				cancel = true;
				OnMouseUp();
			}
		}
	}
}
