/*
 * Keeps the most recently awakened instance in a static field so get() can hand out its building
 * and menu object references.
 */
using UnityEngine;

public class CityHudObject : MonoBehaviour
{
	private static CityHudObject _cho;

	public GameObject blacksmith;

	public GameObject mine;

	public GameObject repair;

	public GameObject gems;

	public GameObject marketplace;

	public GameObject teleport;

	public GameObject items;

	private void Awake()
	{
		_cho = this;
	}

	public static CityHudObject get()
	{
		return _cho;
	}
}
