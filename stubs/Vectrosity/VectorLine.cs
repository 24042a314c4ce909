// Stand-in for the Vectrosity line library: src/ only imports the namespace (using Vectrosity;), which needs one type to exist.
namespace Vectrosity
{
	/// <summary>
	/// A drawn line; no member is used, the type only gives the namespace a member.
	/// </summary>
	public class VectorLine
	{
	}
}
