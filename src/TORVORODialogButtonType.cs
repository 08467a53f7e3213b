/// <summary>
/// Button a dialog was closed with. The positive answer goes by several names, all one value, so
/// a sender's DialogOK is the receiver's Yes, Ok, DialogYes or DialogButton_Ok.
/// </summary>
public enum TORVORODialogButtonType
{
	Yes = 1,
	Ok = Yes,
	DialogOK = Yes,
	DialogYes = Yes,
	DialogButton_Ok = Yes,

	/// <summary>Closed without agreeing (close button, timeout).</summary>
	No = 2,
	Cancel = No,

	/// <summary>The left one of a panel's two action buttons.</summary>
	Left = 3
}
