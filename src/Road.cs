/*
 * A lazily found singleton describing the road: Awake replaces the default extents and height with
 * values measured from the mesh's first and last vertices, and IsOnRoad and ClampToRoad check an
 * object's x against them.
 */
using UnityEngine;

public class Road : StoringMonoBehaviour
{
	private static Road instance;
	private float roadHeight;
	private float roadExtentMax = 24.0f;
	private float roadExtentMin = 12.0f;
	public float sideroadWidth = 8.0f;
	private int laneNumber = 3;

	public static Road Instance
	{
		get {
			if (instance == null) instance = FindObjectOfType(typeof(Road)) as Road;
			return instance;
		}
	}

	public float ExtentMax
	{
		get { return roadExtentMax; }
	}

	public float ExtentMin
	{
		get { return roadExtentMin; }
	}

	public int LaneNumber
	{
		get { return laneNumber; }
	}

	public float Height
	{
		get { return roadHeight; }
	}

	public float SideroadWidth
	{
		get { return sideroadWidth; }
	}

	protected override void Awake ()
	{
		base.Awake ();
		Vector3[] verts = gameObject.GetComponent<MeshFilter> ().sharedMesh.vertices;
		// For example, a first vertex at x = -32 with sideroadWidth 8 gives ExtentMax 24.
		roadExtentMax = Mathf.Abs (verts [0].x) - sideroadWidth;
		roadExtentMin = Mathf.Abs (verts [verts.Length - 1].x) - sideroadWidth;
		roadHeight = Mathf.Abs (verts [0].y) + Mathf.Abs (verts [verts.Length - 1].y);
    }

	public bool IsOnRoad (Vector3 position, Vector2 size)
	{
		return position.x + size.x / 2.0f < roadExtentMax && position.x - size.x / 2.0f > -roadExtentMax;
	}

	public Vector3 ClampToRoad (Vector3 position, Vector2 size)
	{
		// Unlike IsOnRoad, this counts the sideroads as well: ExtentMax 24, sideroad 8 and size.x
		// 4 clamp x to [-30, 30].
		position.x = Mathf.Clamp (position.x, -roadExtentMax - sideroadWidth + size.x / 2.0f, roadExtentMax + sideroadWidth - size.x / 2.0f);

		return position;
	}
}
