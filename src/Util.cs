using UnityEngine;

/// <summary>
/// Small helpers shared by the game and the GUI.
/// </summary>
public static class Util
{
	/// <summary>
	/// true is 1, false is 0 (how switch states are kept in PlayerPrefs and used as frame indices).
	/// </summary>
	public static int BoolToInt(bool value)
	{
		return value ? 1 : 0;
	}

	/// <summary>
	/// Any value but 0 is true.
	/// </summary>
	public static bool IntToBool(int value)
	{
		return value != 0;
	}

	/// <summary>
	/// Gives every vertex of the mesh the same colour.
	/// </summary>
	public static void SetMeshColors(Mesh mesh, Color color)
	{
		Color[] colors = new Color[mesh.vertices.Length];
		for (int i = 0; i < colors.Length; i++)
		{
			colors[i] = color;
		}
		mesh.colors = colors;
	}

	/// <summary>
	/// Draws the twelve edges of the box in the given colour.
	/// </summary>
	public static void DrawBounds(Bounds bounds, Color color)
	{
		Vector3 min = bounds.center - bounds.extents;
		Vector3 max = bounds.center + bounds.extents;
		Vector3[] corners = new Vector3[8];
		for (int i = 0; i < 8; i++)
		{
			corners[i] = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
		}
		for (int i = 0; i < 8; i++)
		{
			// Each corner joins the corners that differ from it in exactly one axis bit.
			for (int bit = 1; bit < 8; bit <<= 1)
			{
				if ((i & bit) == 0)
				{
					Debug.DrawLine(corners[i], corners[i | bit], color);
				}
			}
		}
	}
}
