using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Gifts the game's server keeps for a player (gifts/&lt;gameName&gt;/&lt;userID&gt;.json), each handed
/// out once: {"response": {...}}.
/// </summary>
public class RapidGiftsScript : MonoBehaviour
{
	/// <summary>onResponse gets the parsed gift and its text; it is not called when there is none.</summary>
	public void checkGifts(Action<NiceJson.JsonObject, string> onResponse) {
		if(!TORVOROConst.isInternetConnection) {
			return;
		}
		string url = TORVOROConst.serverUrl + "gifts/" + TORVORO.instance().gameName + "/" + TORVORO.conf().userID + ".json";
		byte[] answer = GameServer.take(url);
		if(answer == null) {
			return;
		}
		string response = Encoding.UTF8.GetString(answer);
		onResponse((NiceJson.JsonObject)NiceJson.JsonNode.ParseJsonString(response), response);
	}
}
