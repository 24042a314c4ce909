/*
 * Each frame fills the bar with the car's speed relative to 75% of its max boost speed.
 */
using UnityEngine;

public class SpeedBar : MonoBehaviour
{
    ElementsBar bar;

    void Start()
    {
        bar = GetComponent<ElementsBar>();
    }

	void Update()
    {
		bar.Value = UserCar.Instance.CurrentSpeed/(UserCar.Instance.MaxBoostSpeed * 0.75f);

	}
}
