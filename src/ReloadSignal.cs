/*
 * Blinks a sprite while the weapon reloads. Each reload start runs a coroutine for reloadTime
 * seconds that eases alpha toward 0 or 1, flipping the target when within 0.05, and then hides the
 * sprite.
 */
using UnityEngine;
using System.Collections;

public class ReloadSignal : MonoBehaviour
{
	public exSprite sprite;
	
	void Start()
	{
		Weapon.Instance.WeaponReloadStart += HandleWeaponInstanceWeaponReloadStart;
		if (sprite == null)
		{
			sprite = GetComponentInChildren<exSprite>();
		}
		sprite.enabled = false;
	}
	
	void HandleWeaponInstanceWeaponReloadStart(float reloadTime)
	{
		// Overlapping reloads each start their own coroutine, and the first to finish hides the
		// sprite.
		StartCoroutine(SignalReload(reloadTime));
	}
	
	IEnumerator SignalReload(float reloadTime) 
	{
		Color color = sprite.color;
		int destination = 0;
		sprite.enabled = true;
		
		while(reloadTime > 0)
		{
			color.a = Mathf.Lerp(color.a, destination, Time.deltaTime*10);
			sprite.color = color;
			reloadTime -= Time.deltaTime;
			if(Mathf.Abs(destination - color.a) < 0.05f)
			{
				destination = (destination+1)%2;
			}
			yield return 0;
		}
		sprite.enabled = false;
	}
}
