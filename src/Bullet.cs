/*
 * Drives a bullet at a fixed velocity; hitting an AI car removes one hit point, explodes the car
 * at zero, and plays the bullet's hit animation before the bullet deactivates. Border triggers
 * deactivate it at once.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public Vector3 currentVelocity;
	
	private int borderLayer;
	private int aiCarLayer;
	private bool isFinished;
	private exSpriteAnimation animation;
	
	// Use this for initialization
	void Start () {
		borderLayer = LayerMask.NameToLayer("BorderTriggers");
		aiCarLayer = LayerMask.NameToLayer("AICar");
		
		animation = GetComponentInChildren<exSpriteAnimation>();
	}
	
	void OnEnable () {
		if (animation != null) {
			// Rewinds to frame zero so a reactivated bullet starts its animation fresh.
			animation.SetFrame(animation.defaultAnimation.name, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame so physics can't change the set velocity.
		if (rigidbody.velocity != currentVelocity) {
			rigidbody.velocity = currentVelocity;
		}
		
		if (isFinished && !animation.IsPlaying(animation.defaultAnimation.name)) {
			isFinished = false;
			gameObject.SetActiveRecursively(false);
			// Re-enabled after the hit disabled it, ready for next activation.
			collider.enabled = true;
		}
	}
	
	void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.layer == aiCarLayer) {
			AICar aiCar = collision.gameObject.GetComponent<AICar>();
			aiCar.CurrentHitPoints--;
			
			if (aiCar.CurrentHitPoints <= 0) {
				aiCar.Explode();
			}
			
			// Matches the car's velocity so the hit animation moves with it.
			currentVelocity = aiCar.rigidbody.velocity;
			
			animation.PlayDefault();
			isFinished = true;
			// Stops further collisions while the hit animation plays.
			collider.enabled = false;
		}
    }
	
	void OnTriggerEnter(Collider trigger) {
		if (trigger.gameObject.layer == borderLayer) {
			gameObject.SetActiveRecursively(false);
		}
	}
}
