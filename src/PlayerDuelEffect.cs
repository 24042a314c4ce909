using UnityEngine;

/// <summary>
/// Used for animation in dashboard click playerduel baner
/// </summary>
public class PlayerDuelEffect : MonoBehaviour {

	/// <summary>
	/// transform of effect
	/// </summary>
	private Transform effect;
	/// <summary>
	/// position the sweep goes back to
	/// </summary>
	private Vector3 restartPosition;
	

	/// <summary>
	/// Starts the highlight at x = -95 and keeps that spot as the restart point.
	/// </summary>
	void Start()
	{
		effect = this.transform;
		effect.localPosition = new Vector3(-95,effect.localPosition.y,effect.localPosition.z);
		restartPosition = effect.localPosition;
	}
	
	/// <summary>
	/// Moves right at 90 units per second until x reaches 95, then jumps back to -95, looping the
	/// sweep.
	/// </summary>
	void FixedUpdate()
	{

		if(effect.localPosition.x < 95)
		effect.Translate(Vector3.right * Time.deltaTime*90);
		else
			effect.localPosition = restartPosition;
		
	}
	
}
