using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A delayed call run as a coroutine of its host, so it ends with the host (and with the host's
/// StopAllCoroutines). The delay is real time: it runs while the game is paused.
/// </summary>
public static class TORVOROThread
{
	public static void onPostStart(MonoBehaviour host, int delayMs, Action action) {
		host.StartCoroutine(runAfter(delayMs, action));
	}

	private static IEnumerator runAfter(int delayMs, Action action) {
		yield return new WaitForSecondsRealtime(delayMs / 1000f);
		action();
	}
}
