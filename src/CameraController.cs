using UnityEngine;

/// <summary>
/// On the world scene's main camera: follows the player (not while a tutorial holds the camera,
/// TutorialController.allowMoveCamera) and shakes for blasts near it.
/// </summary>
public class CameraController : MonoBehaviour
{
	private static CameraController instance;

	/// <summary>
	/// How fast the camera catches up with the player (share of the gap per second).
	/// </summary>
	public float followSpeed = 8f;
	/// <summary>
	/// Blasts farther than this from the player do not shake the camera.
	/// </summary>
	public float maxShakeDistance = 10f;
	public float shakeSeconds = 0.3f;

	private float shakeAmount;
	private float shakeTimeLeft;
	private Vector3 followPos;

	public static CameraController get ()
	{
		return instance;
	}

	private void Awake ()
	{
		instance = this;
		followPos = transform.position;
	}

	/// <summary>
	/// Puts the camera on the player at once, as after a respawn or a teleport.
	/// </summary>
	public void jumpToTarget ()
	{
		Player player = InGameController.getPlayer ();
		followPos = new Vector3 (player.getPlayerPosX (), player.getPlayerPosY (), transform.position.z);
		transform.position = followPos;
	}

	/// <summary>
	/// Shakes by amount world units for shakeSeconds, less the farther the source is from the player.
	/// </summary>
	public void shake (float amount, Vector3 sourcePosition)
	{
		Player player = InGameController.getPlayer ();
		if (player == null) {
			return;
		}
		float distance = Vector2.Distance (player.transform.position, sourcePosition);
		if (distance > maxShakeDistance) {
			return;
		}
		shakeAmount = Mathf.Max (shakeAmount, amount * (1f - distance / maxShakeDistance));
		shakeTimeLeft = shakeSeconds;
	}

	private void LateUpdate ()
	{
		Player player = InGameController.getPlayer ();
		if (player != null && TutorialController.get ().allowMoveCamera) {
			Vector3 target = new Vector3 (player.getPlayerPosX (), player.getPlayerPosY (), followPos.z);
			followPos = Vector3.Lerp (followPos, target, Mathf.Clamp01 (followSpeed * Time.deltaTime));
		}

		Vector3 offset = Vector3.zero;
		if (shakeTimeLeft > 0) {
			shakeTimeLeft -= Time.deltaTime;
			offset = new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), 0);
			if (shakeTimeLeft <= 0) {
				shakeAmount = 0;
			}
		}
		transform.position = followPos + offset;
	}
}
