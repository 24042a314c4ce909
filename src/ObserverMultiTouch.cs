/// <summary>
/// The fingers down at the same time, as MultiTouchDelegate hands them on.
/// </summary>
public class ObserverMultiTouch
{
	public ObserverTouch[] touches;

	public ObserverMultiTouch(ObserverTouch[] touches)
	{
		this.touches = touches;
	}
}
