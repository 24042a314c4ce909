using System.Collections;
using UnityEngine;

/// <summary>
/// A car's explosion effect: shown and animated for duration seconds, then hidden again.
/// </summary>
public class Explosion : MonoBehaviour
{
	/// <summary>
	/// Seconds the effect lasts.
	/// </summary>
	public float duration = 1f;

	private exSpriteAnimation spriteAnimation;

	/// <summary>
	/// True from Explode until the effect ends or is stopped.
	/// </summary>
	public bool IsPlaying { get; private set; }

	private void Awake()
	{
		spriteAnimation = GetComponent<exSpriteAnimation>();
		Show(false);
	}

	/// <summary>
	/// Starts the effect over.
	/// </summary>
	public void Explode()
	{
		StopCoroutine("Play");
		StartCoroutine("Play");
	}

	/// <summary>
	/// Ends the effect at once.
	/// </summary>
	public void Stop()
	{
		StopCoroutine("Play");
		IsPlaying = false;
		Show(false);
	}

	private IEnumerator Play()
	{
		IsPlaying = true;
		Show(true);
		if (spriteAnimation != null)
		{
			spriteAnimation.PlayDefault();
		}
		yield return new WaitForSeconds(duration);
		IsPlaying = false;
		Show(false);
	}

	private void Show(bool state)
	{
		if (renderer != null)
		{
			renderer.enabled = state;
		}
	}
}
