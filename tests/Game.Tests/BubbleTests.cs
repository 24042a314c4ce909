using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 10: the ad bubbles of the iOS PluginManagerTest scene (ValvitixBanner's BubblesManager, the
/// Bubble prefab, ShowBubbles/HideBubbles) and the rules they move by. The bubble camera shows
/// x in [-1.78, 1.78] and y in [-1, 1]; a bubble is 0.4 wide, 360 pixels make one unit.
/// </summary>
public class BubbleTests
{
	private static BubblesManager ShowBubbles(int seed)
	{
		IOSTests.StartScene(null);
		UnityEngine.Random.seed = seed;
		Host.Execute("tap 100 470");
		return ValvitixBanner.Instance.bubbleManager;
	}

	/// <summary>
	/// Parks a bubble at (x, y) moving at speed in direction.
	/// </summary>
	private static BubbleAd Park(BubbleAd bubble, float x, float y, float speed, Vector3 direction)
	{
		bubble.transform.position = new Vector3(x, y, 0f);
		bubble.BubbleBounce(speed, direction);
		bubble.SaveLastPosition();
		return bubble;
	}

	private static string Pixel(BubbleAd bubble)
	{
		Vector3 p = bubble.transform.position;
		return (640f + p.x * 360f) + " " + (360f - p.y * 360f);
	}

	[Fact]
	public void ShowBubbles_SpawnsUpToFourThatStayOnScreen_HideBubblesDestroysThem()
	{
		BubblesManager manager = ShowBubbles(1);
		Assert.Single(manager.bubbles);

		int most = 0;
		for (int frame = 0; frame < 60 * 40; frame++)
		{
			PlayerLoop.Frame();
			most = Math.Max(most, manager.bubbles.Count);
			foreach (BubbleAd bubble in manager.bubbles)
			{
				Assert.InRange(bubble.transform.position.x, -1.78f, 1.78f);
				Assert.InRange(bubble.transform.position.y, -1f, 1f);
			}
		}
		Assert.Equal(4, most);

		Host.Execute("tap 300 470");
		PlayerLoop.Run(1f);
		Assert.Empty(manager.bubbles);
		Assert.Null(GameObject.Find("Bubble(Clone)"));
	}

	[Fact]
	public void Bubble_TiltShakesIt_DragMovesIt_QuickTapShowsItsAdAndLetsItGo()
	{
		BubblesManager manager = ShowBubbles(2);
		PlayerLoop.Run(1f);
		BubbleAd bubble = Park(manager.bubbles[0], 0f, -0.7f, 0f, Vector3.up);

		Host.Execute("tilt 1 0 0");
		Assert.True(bubble.Speed > 0f && bubble.Direction.x > 0f);
		Host.Execute("tilt 0 0 0");

		Park(bubble, 0f, -0.7f, 0f, Vector3.up);
		Host.Execute("down " + Pixel(bubble));
		Host.Execute("move 740 612");
		Assert.True(bubble.IsFollow);
		Assert.Equal(100f / 360f, bubble.transform.position.x, 2);
		Host.Execute("up 900 612");
		Assert.False(bubble.IsFollow);
		Assert.True(bubble.Direction.x > 0.99f);

		using (ConsoleLog log = new ConsoleLog())
		{
			Host.Execute("tap " + Pixel(bubble));
			PlayerLoop.Run(1f);
			Assert.Contains("Application.OpenURL: http://localhost/chartboost/inplay/", log.ToString());
		}
		Assert.True(bubble == null);
	}

	[Fact]
	public void Bubble_AtTheWall_IsHeldInsideAndTurnsBack()
	{
		BubblesManager manager = ShowBubbles(3);
		PlayerLoop.Run(1f);
		BubbleAd bubble = Park(manager.bubbles[0], 1.55f, 0f, 0.4f, Vector3.right);

		PlayerLoop.Run(0.5f);

		Assert.True(bubble.transform.position.x <= 1.58f);
		Assert.True(bubble.Direction.x < 0f);
	}

	/// <summary>
	/// The second bubble, moving up, leaves with its part along the line from the first reversed; on
	/// an axis it leaves along that line.
	/// </summary>
	[Theory]
	[InlineData(0.1f, 0f, 1f, 0f)]
	[InlineData(0f, 0.1f, 0f, 1f)]
	[InlineData(0.1f, 0.1f, -1f, 0f)]
	public void OverlappingBubbles_ArePushedOneWidthApart_AndBounceOff(float dx, float dy, float x, float y)
	{
		BubblesManager manager = ShowBubbles(4);
		Park(manager.bubbles[0], 1f, -0.5f, 0f, Vector3.up);
		PlayerLoop.Run(1.5f);
		Assert.True(manager.bubbles.Count >= 2);
		BubbleAd first = Park(manager.bubbles[0], 0f, 0f, 0.1f, Vector3.up);
		BubbleAd second = Park(manager.bubbles[1], dx, dy, 0.1f, Vector3.up);
		for (int i = 2; i < manager.bubbles.Count; i++)
		{
			Park(manager.bubbles[i], -1.5f + i * 0.5f, 0.7f, 0f, Vector3.up);
		}

		PlayerLoop.Frame();

		Assert.False(float.IsNaN(second.transform.position.y) || float.IsNaN(second.Direction.y));
		Assert.True(Vector3.Distance(first.transform.position, second.transform.position) >= 0.399f);
		Assert.Equal(x, second.Direction.x, 2);
		Assert.Equal(y, second.Direction.y, 2);
	}
}
