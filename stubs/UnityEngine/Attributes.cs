// Stand-in for the Unity engine (UnityEngine): the attributes scripts carry (RequireComponent, ExecuteInEditMode).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Adding the script to a GameObject first adds the named components it lacks.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>The component required.</summary>
		internal readonly Type required;

		/// <summary>
		/// Requires a component of that type.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
			required = requiredComponent;
		}
	}

	/// <summary>
	/// Lets the script run in the editor; no effect in a player.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
