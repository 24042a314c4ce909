/*
 * On Start, overrides tuning values on UserCar, AICarManager, LevelManager and the static
 * MovingObject.objectSpeedX with floats saved in PlayerPrefs, passing each current value as the
 * default so that an absent key leaves it unchanged.
 */
using UnityEngine;

/// <summary>
/// Settings loader.
/// </summary>
public class SettingsLoader : MonoBehaviour {
	void Start () {

		// Keys must match the saved names exactly, including spaces and case, for example "Max
		// Speed".
		UserCar.Instance.MaxBoostSpeed = PlayerPrefs.GetFloat ("Max Speed", UserCar.Instance.MaxBoostSpeed);
		UserCar.Instance.turningSpeedModifier = PlayerPrefs.GetFloat ("Turn Speed", UserCar.Instance.turningSpeedModifier);
		AICarManager.Instance.spawnInterval = PlayerPrefs.GetFloat("Spawn Interval", AICarManager.Instance.spawnInterval);
		// objectSpeedX is static, so this one value applies to every MovingObject.
		MovingObject.objectSpeedX = PlayerPrefs.GetFloat ("AI Lane Change", MovingObject.objectSpeedX);
		UserCar.Instance.turningGraphicsModifier = PlayerPrefs.GetFloat ("Turning Visual", UserCar.Instance.turningGraphicsModifier);
		LevelManager.Instance.pointMultiplier = PlayerPrefs.GetFloat ("Point Multi", LevelManager.Instance.pointMultiplier);
		LevelManager.Instance.speedIncreaseInterval = PlayerPrefs.GetFloat ("Speed Interval", LevelManager.Instance.speedIncreaseInterval);
		LevelManager.Instance.speedIncrease = PlayerPrefs.GetFloat ("Speed Increase", LevelManager.Instance.speedIncrease);
		AICarManager.Instance.multiLaneProbability = PlayerPrefs.GetFloat ("Two Cars Prob", AICarManager.Instance.multiLaneProbability);
		LevelManager.Instance.multiSpawnThreshold = PlayerPrefs.GetFloat ("Two Cars Points", LevelManager.Instance.multiSpawnThreshold);
	}

	void Update () {
	
	}
}
