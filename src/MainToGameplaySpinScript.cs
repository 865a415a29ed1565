/*
 * Raises and shrinks the object it sits on each frame, then replaces it with a player at the
 * origin once it passes a height.
 */
using UnityEngine;

public class MainToGameplaySpinScript : MonoBehaviour {

	public GameObject player;
	
	private GameObject globe;
	
	void Start () {
		globe = this.gameObject;
	}

	void Update () {
		
		if(globe.transform.position.y <= 2.783f) {
			// Multiplying y by 1.02 per frame makes a positive y rise faster as it climbs.
			globe.transform.position = new Vector3(globe.transform.position.x, globe.transform.position.y * 1.02f, globe.transform.position.z);
		}
		
		else {
			Instantiate(player, new Vector3(0, 0, 0), Quaternion.identity);
			Destroy(globe);
		}
		
		if(globe.transform.localScale.x >= .151f) {
			globe.transform.localScale = new Vector3(globe.transform.localScale.x * .97f, globe.transform.localScale.y * .97f, globe.transform.localScale.z * .97f);
		}
	}
}
