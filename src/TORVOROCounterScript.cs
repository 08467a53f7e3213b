using UnityEngine;

/// <summary>
/// A label showing one of the player's amounts (coins, diamonds, pills, wood). It registers with
/// the game controller, whose refreshCounters updates it after every change.
/// </summary>
public class TORVOROCounterScript : MonoBehaviour
{
    public GameIds counterType = GameIds.Ico_Coins;
    public UILabel lValue;

    private void Start()
    {
        GC.get().addCounter(this);
    }

    private void OnEnable()
    {
        updateValue();
    }

    public void updateValue()
    {
        lValue.text = GUtils.formatMoney(getValue());
    }

    private long getValue()
    {
        switch (counterType)
        {
            case GameIds.Ico_Diamonds:
                return GC.game().diamonds;
            case GameIds.Ico_Pills:
                return GC.game().pills;
            case GameIds.Ico_Wood:
                return GC.game().wood;
            default:
                return GC.game().money;
        }
    }
}
