using UnityEngine;

/// <summary>
/// A dialog with a title, a message and its buttons: yes reports success to the delegates, no and
/// close report the close.
/// </summary>
public class TORVORODialogBase : TORVORODialog
{
    public UILabel lTitle;
    public UILabel lMessage;

    /// <summary>
    /// Fills the texts, sets the delegate and shows the dialog.
    /// </summary>
    public TORVORODialogBase showDialog(string message, string title, DelegateOnDialogClicked del)
    {
        lMessage.text = message;
        lTitle.text = title;
        setDelegate(del);
        onShow();
        return this;
    }

    public void onClickedYes()
    {
        DelegateOnDialogClicked del = delegateDialog;
        if (RGSFactorySound.instance != null)
        {
            RGSFactorySound.instance.playClickButton();
        }
        onHide();
        if (del != null)
        {
            del(-1, TORVORODialogButtonType.DialogOK);
        }
    }

    public void onClickedNo()
    {
        onClickClose();
    }
}
