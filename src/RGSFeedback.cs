using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Sends the player's feedback to the game's server.
/// </summary>
public class RGSFeedback : MonoBehaviour
{
	/// <summary>Sends the message buildBody makes; onDone is told whether it was sent.</summary>
	public void sendFeedback(Func<string> buildBody, Action<bool> onDone) {
		string body = "<b>GAME:</b> " + TORVORO.instance().gameName + "<br>"
			+ "<b>USER ID:</b> " + TORVORO.conf().userID + "<br>" + buildBody();
		string url = TORVOROConst.serverUrl + "feedback/" + TORVORO.instance().gameName + "/" + TORVOROUtils.getTimeInMiliseconds() + ".html";
		onDone(GameServer.upload(url, Encoding.UTF8.GetBytes(body)));
	}
}
