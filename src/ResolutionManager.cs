/*
 * Adjusts a scene's horizontal layout to the screen's shape. At start it picks one scale factor
 * from the main camera's aspect ratio and multiplies the x axis of each listed transform by it.
 * Scale entries have their local width stretched. Reposition and center entries have their world x
 * multiplied, which moves them away from or toward the origin.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour 
{
	public Transform[] toScale;
	public Transform[] toReposition;
	public Transform[] toCenter;

	public float scale4x5;
	public float scale3x4;
	public float scale2x3;
	public float scale10x16;
	public float scale9x16;
	public float scale16x9;
	public float scale3x5;
	public float scaleNOOKTablet;
	public float scaleNOOKTablet2;
	
	/// <summary>
	/// Set only by CalculateAspectRatio, which Start runs before the loops read it.
	/// </summary>
	private float scaleFactor;
	
	void Start () 
	{
		CalculateAspectRatio();
		
		foreach(Transform ts in toScale)
		ts.localScale = new Vector3(ts.localScale.x*scaleFactor, ts.localScale.y, ts.localScale.z);
		
		foreach(Transform tr in toReposition)
		tr.position = new Vector3(tr.position.x*scaleFactor, tr.position.y, tr.position.z);

		foreach(Transform tc in toCenter)
		tc.position = new Vector3(tc.position.x*scaleFactor, tc.position.y, tc.position.z);
	}
	
	void Update () 
	{
	}
	
	void CalculateAspectRatio()
	{
		// Branches are tested in order and the first value within 0.01 of the aspect wins, so
		// nearby values shadow later ones. For example, an aspect of 0.66 matches the scale2x3
		// branch before the 0.6586621446 branch is reached.
		if(Mathf.Abs(Camera.main.aspect-0.8003731343f) < 0.01f)
			scaleFactor = scale4x5;
		else if(Mathf.Abs(Camera.main.aspect-0.75f) < 0.01f)
			scaleFactor = scale3x4;
		else if(Mathf.Abs(Camera.main.aspect-0.6660447761f) < 0.01f)
			scaleFactor = scale2x3;
		else if(Mathf.Abs(Camera.main.aspect-0.625f) < 0.01f)
			scaleFactor = scale10x16;
		else if(Mathf.Abs(Camera.main.aspect-0.5634328358f) < 0.01f)
			scaleFactor = scale9x16;
		else if(Mathf.Abs(Camera.main.aspect-1.777777778f) < 0.01f)
			scaleFactor = scale16x9;
		else if(Mathf.Abs(Camera.main.aspect-0.6007462687f) < 0.01f)
			scaleFactor = scale3x5;
		else if(Mathf.Abs(Camera.main.aspect-0.5858208955f) < 0.01f)
			scaleFactor = scaleNOOKTablet;
		else if (Mathf.Abs(Camera.main.aspect - 0.5391791045f) < 0.01f)
			scaleFactor = scaleNOOKTablet2;
		else if (Mathf.Abs(Camera.main.aspect - 0.6586621446f) < 0.01f)
			scaleFactor = scale10x16;
		else if (Mathf.Abs(Camera.main.aspect - 0.6486486486f) < 0.01f)
			scaleFactor = scale3x5;
		else
		{
			// Unmatched aspects fall back to 1.5, because leaving the field at its default 0 would
			// collapse every width.
			print("Aspect Ratio not found");
			scaleFactor = 1.5f;
		}
	}
}
