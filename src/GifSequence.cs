using UnityEngine;

/// <summary>
/// Cross-promotion banner: while the panel is visible it shows the three games in turn, and
/// bannerGame says which one the Website button opens.
/// </summary>
public class GifSequence : MonoBehaviour {

	public static float bannerGame;
	public static bool visible = true;

	public SpriteRenderer banner;
	public Sprite[] bannerTextures;

	private float bannerTimer;

	void Update () {
		if (visible) {
			bannerTimer += Time.deltaTime;

			// Each game's banner stays up for 3 s.
			if (bannerTimer >= 3f) {
				bannerGame = (bannerGame + 1f) % 3f;
				bannerTimer = 0f;
			}

			banner.sprite = bannerTextures[(int)bannerGame];
		}
	}
}
