/// <summary>
/// A latch: Block holds it until the next Unblock, however many times Block was called.
/// </summary>
public class Semafor
{
	private bool blocked = false;

	/// <summary>
	/// True between a Block and the next Unblock.
	/// </summary>
	public bool IsBlocked
	{
		get
		{
			return blocked;
		}
	}

	/// <summary>
	/// Holds the latch.
	/// </summary>
	public void Block()
	{
		blocked = true;
	}

	/// <summary>
	/// Frees the latch.
	/// </summary>
	public void Unblock()
	{
		blocked = false;
	}
}
