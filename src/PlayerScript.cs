using UnityEngine;

/// <summary>
/// The player's planet. While the tutorial is up, a press or touch on the screen is the touch that
/// Instruct waits for.
/// </summary>
public class PlayerScript : MonoBehaviour {

	public static bool firstRun;

	void Update () {
		if (Instruct.instructActive && (Input.GetMouseButtonDown(0) || (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began))) {
			Instruct.hasTouched = true;
		}
	}
}
