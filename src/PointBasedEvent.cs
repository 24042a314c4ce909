using UnityEngine;
using System;

public class PointBasedEvent : MonoBehaviour
{

	public int pointStartThreshold;
	public int pointInterval = 1000;
	public float pointIntervalIncreaseMultiplier = 1.2f;
	public float pointIntervalVariation = 0.5f;
	private int lastValue;

	public event Action PointThresholdReached;

	// Use this for initialization
	private void Start ()
	{
		// Update counts from the threshold, so no interval has passed yet.
		lastValue = 0;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// Fires at most once per frame. With start 0 and interval 1000, the first event comes at
		// 1000 points; the interval then grows to 1200, so the next comes at 2400.
		if ((LevelManager.Instance.Points - pointStartThreshold) / pointInterval > lastValue) {
			OnPointThresholdReached ();

			lastValue++;
			pointInterval = (int)(pointInterval * pointIntervalIncreaseMultiplier);
		}
	}

	private void OnPointThresholdReached ()
	{
		if (PointThresholdReached != null)
			PointThresholdReached ();
	}
}
