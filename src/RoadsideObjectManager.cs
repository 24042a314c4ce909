/*
 * Launches objects along both roadsides. Two spawn points lie at the base finish position, offset
 * right and left by the road extent plus the sideroad width, and each element travels to one of
 * them from a start point on the same side near BaseStartPosition. Init sets the base obstacle
 * speed to zero.
 */
using UnityEngine;

public class RoadsideObjectManager : ObstacleManager
{
	private static RoadsideObjectManager instance;
	protected static float positionZ = -5.0f;

	public static RoadsideObjectManager Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType (typeof(RoadsideObjectManager)) as RoadsideObjectManager;
			return instance;
		}
	}

	protected override void Init ()
	{
		base.Init ();
		baseObtacleSpeed = 0;
	}

	protected override void InitSpawnPositions ()
	{
		Vector3 point = MovingObjectManager.Instance.BaseFinishPosition;
		// Vector3.left times a negative distance points right, so index 0 is the +x side.
		spawnPositions = new Vector3[2] {
			point + Vector3.left * (-Road.Instance.ExtentMax - Road.Instance.SideroadWidth),
			point + Vector3.left * (Road.Instance.ExtentMax + Road.Instance.SideroadWidth)
		};
	}

	protected override void SpawnObstacle (int positionIndex, MovingObject element)
	{
		if (element != null) {
			Vector3 colliderSize = element.Model.renderer.bounds.extents;
			colliderSize.x *= Mathf.Sign (spawnPositions [positionIndex].x);

			Vector3 barrierPosition = spawnPositions [positionIndex];

			Vector3 barrierStartPosition = MovingObjectManager.Instance.BaseStartPosition
				+ Vector3.right * Mathf.Sign (barrierPosition.x)
				* (Road.Instance.ExtentMin + Road.Instance.SideroadWidth);

			barrierStartPosition += colliderSize;
			barrierPosition += colliderSize;

			// Pushes each end one model height further from the other, which lengthens the path at
			// both ends.
			barrierStartPosition += (barrierStartPosition
			                         - barrierPosition).normalized * element.Model.renderer.bounds.size.y;
			barrierPosition += (barrierPosition
			                    - barrierStartPosition).normalized * element.Model.renderer.bounds.size.y;

			barrierStartPosition.z = positionZ;
			barrierPosition.z = positionZ;
			// positionZ is static, so it is shared by all instances and subclasses; it steps 0.001
			// per spawn and wraps from above -2 back to -5.
			positionZ += 0.001f;
			if (positionZ > -2)
				positionZ = -5;

			MovingObjectManager.Instance.LaunchObject (baseObtacleSpeed, element.gameObject, obstacleColliderSize,
	                    	barrierStartPosition, barrierPosition, false);
		}
	}
}
