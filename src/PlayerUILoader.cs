/*
 * Loads a player's UI image from Resources by ID, treating negative IDs as 0, and can wrap it in a
 * sprite.
 */
using UnityEngine;

public static class PlayerUILoader
{
    public static Texture2D loadPlayerTexture(int playerID)
    {
        if (playerID < 0)
            playerID = 0;
        return (Texture2D)Resources.Load("Players/UI/digger_" + playerID, typeof(Texture2D));
    }

    public static Sprite loadPlayerSprite(int playerID)
    {
        if (playerID < 0)
            playerID = 0;
        Texture2D tex = loadPlayerTexture(playerID);
        // The sprite covers the whole texture, with its pivot at the centre.
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }
}
