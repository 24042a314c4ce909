/*
 * Every frame, in edit mode too, pitches the object toward the main camera by setting only its
 * local X angle.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAtMainCamera : StoringMonoBehaviour
{
	Vector3 rotation;
	
	void Start()
	{
		RotateToCamera();
	}
	
	void Update()
	{
		RotateToCamera();
	}
	
	void RotateToCamera()
	{
		rotation = transform.localRotation.eulerAngles;
		rotation.x = Quaternion.LookRotation(transform.position - Camera.main.transform.position).eulerAngles.x;
		transform.localRotation = Quaternion.Euler(rotation);
	}
}
