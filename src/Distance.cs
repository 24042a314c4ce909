/*
 * Shows LevelManager's points each frame as a whole number, or ">" plus maxDisplayPoints once the
 * points go past that cap.
 */
using UnityEngine;

public class Distance : Label
{
	public int maxDisplayPoints = 999999;

	void Update()
    {
		spriteFont.text = Points();
	}

    private string Points()
    {
        if (LevelManager.Instance.Points <= maxDisplayPoints)
        {
            return LevelManager.Instance.Points.ToString("F0");
        }
        return ">" + maxDisplayPoints;
    }
}
