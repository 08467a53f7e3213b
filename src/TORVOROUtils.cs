using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Small helpers used everywhere.
/// </summary>
public static class TORVOROUtils
{
	public static readonly string emptyString = "";

	/// <summary>Shows the object; also callable as obj.enable().</summary>
	public static void enable(this GameObject obj) {
		obj.SetActive(true);
	}

	/// <summary>Hides the object; also callable as obj.disable().</summary>
	public static void disable(this GameObject obj) {
		obj.SetActive(false);
	}

	/// <summary>
	/// Number of the local calendar day (days since 1 January 0001), one value per day.
	/// </summary>
	public static int getTodaysDay() {
		return (int)(DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay);
	}

	public static long getTimeInMiliseconds() {
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	/// <summary>
	/// Puts the scroll view back to its start once the grid in it has been laid out (next frame).
	/// </summary>
	public static void resetScrollView(MonoBehaviour host, UIScrollView view) {
		host.StartCoroutine(resetScrollViewNextFrame(view));
	}

	private static IEnumerator resetScrollViewNextFrame(UIScrollView view) {
		yield return null;
		if(view != null) {
			view.ResetPosition();
		}
	}
}
