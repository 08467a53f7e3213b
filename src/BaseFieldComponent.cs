using System.Collections;
using UnityEngine;

/// <summary>
/// Behaviour of one special tile type, sitting in FieldActionsScript.allComponents at its
/// FieldComponentsPositions slot. FieldActionsScript creates it for a type, forwards the tile's
/// action checks to it, and kills it (Die) whenever the tile is reset.
/// </summary>
public abstract class BaseFieldComponent : MonoBehaviour
{
	protected FieldActionsScript mainParent;
	protected Field parentField;
	protected MineralType activeMinType = MineralType.MineralUnknown;
	protected Animator mAnim;

	public void createAs (FieldActionsScript parent, MineralType minType, ArrayList prevData)
	{
		mainParent = parent;
		parentField = parent.getParent ();
		mAnim = parent.getAnimator ();
		activeMinType = MineralType.MineralUnknown;
		enabled = true;
		onCreateAs (minType, prevData);
	}

	/// <summary>
	/// State handed to the component that replaces this one; none by default.
	/// </summary>
	public ArrayList getPrevComponentData ()
	{
		return null;
	}

	/// <summary>
	/// Stops the component. Safe on one that was never created.
	/// </summary>
	public void Die ()
	{
		onDie ();
		enabled = false;
	}

	public void checkActions (MineralType minType, int fieldX, int fieldY)
	{
		onCheckActions (minType, fieldX, fieldY);
	}

	public virtual void callSpecialAction ()
	{
	}

	protected abstract void onCreateAs (MineralType minType, ArrayList prevData);

	protected virtual void onCheckActions (MineralType minType, int fieldX, int fieldY)
	{
	}

	protected virtual void onDie ()
	{
	}

	protected int getFieldX ()
	{
		return parentField.getFieldX ();
	}

	protected int getFieldY ()
	{
		return parentField.getFieldY ();
	}

	/// <summary>
	/// Stops the tile's animator, as it is before a component plays on it.
	/// </summary>
	protected void resetAnimator ()
	{
		mAnim.StopPlayback ();
		mAnim.enabled = false;
	}
}
