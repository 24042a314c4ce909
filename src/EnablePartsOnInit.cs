/*
 * Each time the owning object starts running, shows or hides its conditional parts depending on
 * whether the score has reached the next multiple of pointThreshold. A shown sprite font displays
 * that milestone. The counter is static, so all instances share one milestone sequence.
 */
using UnityEngine;

[RequireComponent(typeof(MovingObject))]
public class EnablePartsOnInit : MonoBehaviour
{
	public GameObject[] conditionalGameObjects;

	private MovingObject movingObject;

	private static int counter = 1;

	public static int pointThreshold = 1000;

	private void Awake()
	{
		movingObject = GetComponent<MovingObject>();
		movingObject.StartRunning += ChangeState;
		counter = 1;
	}

	private void ChangeState()
	{
		bool state = EnableCondition();
		foreach (GameObject gameObject in conditionalGameObjects)
		{
			ChangeObjectState(gameObject, state);
		}
	}

	protected virtual bool EnableCondition()
	{
		// With a threshold of 1000, the first launch at 1000 or more points shows the parts and
		// moves the milestone to 2000.
		if (LevelManager.Instance.Points >= counter * pointThreshold)
		{
			counter++;
			return true;
		}
		return false;
	}

	protected virtual void ChangeObjectState(GameObject gameObject, bool state)
	{
		gameObject.SetActiveRecursively(state);
		if (state)
		{
			exSpriteFont spriteFont = gameObject.GetComponent<exSpriteFont>();
			if (spriteFont != null)
			{
				// The counter was already advanced, so counter minus 1 gives the milestone just
				// reached.
				spriteFont.text = ((counter - 1) * pointThreshold).ToString();
			}
		}
	}
}
