/// <summary>
/// Colours a UI sprite's gradient to show whether an item can be bought. A null sprite logs an
/// error and changes nothing. The plain overload uses the normal look, white at top and bottom. The
/// wrappers ask GUtils whether the player can afford the cost in coins, diamonds or wood. They then
/// show a green top when the player can pay and a red top when not. The combined overload needs
/// both the diamond and the coin cost to be affordable. For example, enough diamonds but too few
/// coins gives red.
/// </summary>
public class UIUtils
{
    public static void setGradient(UISprite background, bool isNormal, bool isAvailable)
    {
        if (background == null)
        {
            TORVORO.e("Background for setGradient is null!");
            return;
        }

        if (isNormal)
        {
            background.gradientBottom = UnityEngine.Color.white;
            background.gradientTop = UnityEngine.Color.white;
            background.applyGradient = true;
        }
        else if (isAvailable)
        {
            background.gradientBottom = UnityEngine.Color.white;
            background.gradientTop = UnityEngine.Color.green;
            background.applyGradient = true;
        }
        else
        {
            background.gradientBottom = UnityEngine.Color.white;
            background.gradientTop = UnityEngine.Color.red;
            background.applyGradient = true;
        }
    }

    public static void setGradient(UISprite background)
    {
        setGradient(background, true, false);
    }

    public static void setGradientDependingOnItem(UISprite background, long itemCost)
    {
        setGradient(background, false, GUtils.isAwailableForPlayerMoney(itemCost));
    }

    public static void setGradientDependingOnDiamonds(UISprite background, long itemCost)
    {
        setGradient(background, false, GUtils.isAwailableForPlayerDiamonds(itemCost));
    }

    public static void setGradientDependingOnWoods(UISprite background, long itemCost)
    {
        setGradient(background, false, GUtils.isAwailableForPlayerWood(itemCost));
    }

    public static void setGradientDependingOnDiamondsAndCoins(UISprite background, long diamondCost, long coinCost)
    {
        setGradient(background, false, GUtils.isAwailableForPlayerDiamonds(diamondCost) && GUtils.isAwailableForPlayerMoney(coinCost));
    }
}
