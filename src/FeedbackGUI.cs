/*
 * Collects a feedback message and an email address from two labels, keeps both in PlayerPrefs
 * between showings of the panel, and sends them through the RGSFeedback component on the same
 * GameObject. A click runs sendFeedback, which stops at the first failed check (connection,
 * component lookup, email format, feedback text) and reports it with a dialog or a log line. After
 * a successful send, the callback clears the stored values and the input fields, then reruns
 * onShowUpdate so the prompt texts return.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class FeedbackGUI : TORVOROGuiPanelInterface
{
	private RGSFeedback feedbackScript;

	public UILabel tvFeedback;
	public UILabel tvEmail;
	public UIInput inputFeedback;
	public UIInput inputEmail;

	public override void onShowUpdate ()
	{
		// Restores the text saved by onHide. When the stored feedback is empty, both labels get
		// localized prompts, so a saved email with no feedback is replaced as well.
		tvFeedback.text = PlayerPrefs.GetString ("latest_feedback", TORVOROUtils.emptyString);
		tvEmail.text = PlayerPrefs.GetString ("latest_email", TORVOROUtils.emptyString);
		if (tvFeedback.text.Length <= 0) {
			tvFeedback.text = TORVOROLoc.Get ("settingsui_your_feedback");
			tvEmail.text = TORVOROLoc.Get ("settingsui_your_email");
		}
	}

	public override void onHide ()
	{
		// Saves whatever the labels show, prompt texts included, which is why sendFeedback rejects
		// feedback that equals the prompt.
		base.onHide ();
		// remember text feedback
		PlayerPrefs.SetString ("latest_feedback", tvFeedback.text);
		// remember email
		PlayerPrefs.SetString ("latest_email", tvEmail.text);
	}

	public void onClickedFeedback ()
	{
		sendFeedback ();
	}

	private bool isValidEmail (string email)
	{
		try {
			Regex regex = new Regex (@"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|" +
			                         @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)" +
			                         @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$", RegexOptions.IgnoreCase);
			return regex.IsMatch (email);
		} catch {
			return false;
		}
	}

	private void sendFeedback ()
	{
		if (!TORVOROConst.isInternetConnection) {
			GC.get ().showNoInternetDialog ();
			return;
		}

		// The component is looked up once and cached. If it is missing, the click only logs a
		// warning.
		if (feedbackScript == null) {
			feedbackScript = GetComponent<RGSFeedback> ();
		}

		if (feedbackScript == null) {
			TORVORO.w ("Miss feedback script");
			return;
		}

		string email = tvEmail.text;
		if (!isValidEmail (email)) {
			DialogUtils.showDialogYes (
			(dialogId, dialog) => {
			}, TORVOROLoc.Get ("settingsui_wrong_email_format"));
			return;
		}

		string feedbackText = tvFeedback.text;
		// Rejects feedback that is shorter than five characters, such as "ok", or still equal to
		// the prompt.
		if (feedbackText == null || feedbackText.Length < 5
		    || feedbackText == TORVOROLoc.Get ("settingsui_your_feedback")) {
			DialogUtils.showDialogYes (
			(dialogId, dialog) => {
			}, TORVOROLoc.Get ("settingsui_add_your_feedback"));
			return;
		}

		// The result callback stops this loading indicator on both success and failure.
		GC.get ().startLoadingIAP ();
		feedbackScript.sendFeedback (
			delegate {
				return "<b>USER EMAIL:</b> " + email + "<br>" +
				"<b>FEEDBACK:</b> " + feedbackText + "<br><br>";
			},
			delegate(bool wasSuccess) {
				GC.get ().stopLoadingIAP ();
				// error while sending email
				if (!wasSuccess) {
					TORVORO.e ("Send feedback failed");
					DialogUtils.showDialogYes (null, TORVOROLoc.Get ("dialog_send_feedback_failed"));
					return;
				}
				// successfully send email
				PlayerPrefs.SetString ("latest_feedback", TORVOROUtils.emptyString);
				PlayerPrefs.SetString ("latest_email", TORVOROUtils.emptyString);
				PlayerPrefs.Save ();
				inputFeedback.value = TORVOROUtils.emptyString;
				inputEmail.value = TORVOROUtils.emptyString;
				onShowUpdate ();
		
				TORVORO.i ("Send feedback - " + wasSuccess);
				DialogUtils.showDialogYes (null, TORVOROLoc.Get ("dialog_send_feedback_success"));
			}
		);
	}
}
