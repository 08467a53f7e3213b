/*
 * Shows an icon with a value label, in formatted, short or plain-text forms. Init methods set the
 * type, call create and then write the text, while refresh methods only rewrite the text. create
 * wires the tooltip click handler and picks the sprite from GlobalSprites, and subclasses override
 * onShowTooltip to supply content. hide and show toggle the parent container, while hideObj and
 * showObj toggle only this object.
 */
using UnityEngine;
using I2.Loc;

//! the asset must be like this:
// one container with 2DSprite and lValue
public class ValueScript : MonoBehaviour {
    public UI2DSprite icoSprite;
    public GameIds icoValueType = GameIds.Ico_Coins;
    public string tooltipTextID = TORVOROUtils.emptyString;
    public UILabel lValue;
    private UIButton btnInside = null;
    public bool allowShowTooltip = false;

    public void hide() {
        // Acts on the parent container described above, so it needs a parent to exist.
        transform.parent.gameObject.SetActive(false);
    }

    public void show() {
        transform.parent.gameObject.SetActive(true);
    }

    public void hideObj() {
        this.gameObject.SetActive(false);
    }

    public void showObj() {
        this.gameObject.SetActive(true);
    }

    public void initAs(long value) {
        create();
        lValue.text = GUtils.formatMoney(value);
    }

    public void initAs(GameIds newType, long value) {
        icoValueType = newType;
        create();
        lValue.text = GUtils.formatMoney(value);
    }

    public void initAsShort(GameIds newType, long value) {
        icoValueType = newType;
        create();
        // Uses the short money format instead of the full one.
        lValue.text = GUtils.formatMoneyShort(value);
    }

    public void initAs(GameIds newType, ulong value) {
        icoValueType = newType;
        create();
        lValue.text = GUtils.formatMoney((long)value);
    }

    public void initAsText(string value) {
        create();
        lValue.text = value;
    }

    public void initAsText(GameIds newType, string value) {
        icoValueType = newType;
        create();
        lValue.text = value;
    }    

    public void refreshAs(long value) {
        lValue.text = GUtils.formatMoney(value);
    }

    public void refreshAs(ulong value) {
        lValue.text = GUtils.formatMoney((long)value);
    }

    public void refreshAsText(string value) {
        lValue.text = value;
    }

    /// <summary>
    /// The onShowTooltip click handler is added to the button once, however often it is called.
    /// </summary>
    protected void create() {
        btnInside = GetComponent<UIButton>();
        // The handler is added only when allowShowTooltip is already set when create runs; setting
        // it later has no effect until create runs again.
        if (btnInside != null && allowShowTooltip && !btnInside.onClick.Exists(d => d.target == this && d.methodName == "onShowTooltip")) {
            btnInside.onClick.Add(new EventDelegate(this, "onShowTooltip"));
        }
        // An assigned icoSprite takes precedence; otherwise one on this object is used.
        if (icoSprite == null) {
            icoSprite = GetComponent<UI2DSprite>();
        }
        // Without a sprite the method returns early, and the caller still writes the label.
        if (icoSprite == null) {
            return;
        }
        // A missing factory or a negative type clears the sprite rather than leaving the old one.
        if (GlobalSprites.factory() == null || (int)icoValueType < 0) {
            icoSprite.sprite2D = null;
            return;
        }

        icoSprite.sprite2D = GlobalSprites.factory()
            .getSprite((int)icoValueType);
    }

    /// <summary>
    /// Does nothing by default; IcoValueScript overrides it to show text.
    /// </summary>
    public virtual void onShowTooltip() {
        
    }
}
