// Stand-in for the PlayHaven SDK: the types of namespace PlayHaven that the manager's events carry.
namespace PlayHaven
{
	/// <summary>
	/// Why a content request failed.
	/// </summary>
	public class Error
	{
	}

	/// <summary>
	/// How shown content went away: closed by the user, or ended by a response error.
	/// </summary>
	public enum DismissType
	{
		/// <summary>
		/// The user closed the content.
		/// </summary>
		Close,

		/// <summary>
		/// The content ended because its response was in error.
		/// </summary>
		ResponseError
	}

	/// <summary>
	/// Handler of PlayHavenManager.OnRequestCompleted.
	/// </summary>
	public delegate void RequestCompletedHandler(int requestId);

	/// <summary>
	/// Handler of PlayHavenManager.OnErrorContentRequest.
	/// </summary>
	public delegate void ErrorHandler(int requestId, Error error);

	/// <summary>
	/// Handler of PlayHavenManager.OnDismissContent.
	/// </summary>
	public delegate void DismissHandler(int requestId, DismissType dismissType);
}
