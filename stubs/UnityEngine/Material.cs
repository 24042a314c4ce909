// Stand-in for the Unity engine (UnityEngine): Material, the texture settings of a renderer.
namespace UnityEngine
{
	/// <summary>
	/// A material's main-texture offset (held, never drawn).
	/// </summary>
	public class Material : Object
	{
		/// <summary>
		/// Offset of the main texture's coordinates.
		/// </summary>
		public Vector2 mainTextureOffset;
	}
}
