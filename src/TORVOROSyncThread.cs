using System;
using UnityEngine;

/// <summary>
/// A delayed call on the main thread that no caller owns: it outlives the object that posted it
/// and can be cancelled with destroy(). The delay is real time; a negative one runs on the next
/// frame.
/// </summary>
public class TORVOROSyncThread
{
	private static Runner runner;
	private bool isDestroyed = false;

	public static TORVOROSyncThread onPostStart(int delayMs, Action action) {
		if(runner == null) {
			GameObject host = new GameObject("TORVOROSyncThread");
			UnityEngine.Object.DontDestroyOnLoad(host);
			runner = host.AddComponent<Runner>();
		}
		TORVOROSyncThread thread = new TORVOROSyncThread();
		TORVOROThread.onPostStart(runner, delayMs, () => {
			if(!thread.isDestroyed) {
				action();
			}
		});
		return thread;
	}

	/// <summary>Cancels the call if it has not run yet.</summary>
	public void destroy() {
		isDestroyed = true;
	}

	/// <summary>Hidden object whose coroutines carry the posted calls.</summary>
	private class Runner : MonoBehaviour
	{
	}
}
