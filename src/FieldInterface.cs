/*
 * Abstract field contract: subclasses implement setup at a grid position, plus a refresh.
 */
using UnityEngine;

public abstract class FieldInterface : IReplacebleXYObject {

	public abstract void initAsField(int x, int y, bool canFinish);
	
	public abstract void refreshField();
}
