using UnityEngine;

/// <summary>
/// Base of the sprite factories: a sprite list of its own, and lookups that give null for a missing
/// table or an index out of range, negative included.
/// </summary>
public abstract class TORVOROFactorySprites : MonoBehaviour
{
    public Sprite[] sprites;
    /// <summary>
    /// When false, the factory is kept across scene loads.
    /// </summary>
    public bool isDestroyable = false;

    protected abstract void onAwake();

    public Sprite getSprite(int index)
    {
        return checkAndReturn(sprites, index);
    }

    protected Sprite checkAndReturn(Sprite[] table, int index)
    {
        if (table == null || index < 0 || index >= table.Length)
        {
            return null;
        }
        return table[index];
    }
}
