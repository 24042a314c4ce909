// Stand-in for the Animation2D library: the animation type named by the project's Animation2DEventHandler; no member is used.
/// <summary>
/// A 2D animation; only named as the source of Animation2DEventHandler.
/// </summary>
public class Animation2D
{
}
