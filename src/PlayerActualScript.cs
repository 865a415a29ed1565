using UnityEngine;

/// <summary>
/// Holds the pitch that AudioManager gives the bing and bong sources.
/// </summary>
public class PlayerActualScript : MonoBehaviour {

	public static float BingPlayerPitch = 1f;
	public static float BongPlayerPitch = 1f;
}
