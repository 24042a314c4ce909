// Stand-in for the Unity engine (UnityEngine): LayerMask and the project's layer names.
namespace UnityEngine
{
	/// <summary>
	/// A set of layers as a bit mask, and the table of layer names (0..31).
	/// Unity's built-in names are preset; the host names the project's own layers with SetLayerName.
	/// </summary>
	public struct LayerMask
	{
		private static readonly string[] names = NewNames();

		private int mask;

		/// <summary>
		/// The bit mask (bit n = layer n).
		/// </summary>
		public int value
		{
			get { return mask; }
			set { mask = value; }
		}

		/// <summary>
		/// The mask as an int.
		/// </summary>
		public static implicit operator int(LayerMask layerMask)
		{
			return layerMask.mask;
		}

		/// <summary>
		/// An int as a mask.
		/// </summary>
		public static implicit operator LayerMask(int intVal)
		{
			LayerMask layerMask = new LayerMask();
			layerMask.mask = intVal;
			return layerMask;
		}

		/// <summary>
		/// The layer with that name, or -1 when no layer has it.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i] == layerName && !string.IsNullOrEmpty(layerName))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The name of the layer, or "" when it has none.
		/// </summary>
		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < names.Length ? names[layer] : string.Empty;
		}

		/// <summary>
		/// Host API (not Unity): names a layer as the project's tag manager would (null or "" removes the name).
		/// </summary>
		public static void SetLayerName(int layer, string layerName)
		{
			names[layer] = layerName ?? string.Empty;
		}

		private static string[] NewNames()
		{
			string[] n = new string[32];
			for (int i = 0; i < n.Length; i++)
			{
				n[i] = string.Empty;
			}
			n[0] = "Default";
			n[1] = "TransparentFX";
			n[2] = "Ignore Raycast";
			n[4] = "Water";
			n[5] = "UI";
			return n;
		}
	}
}
