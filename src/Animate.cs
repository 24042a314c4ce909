using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tween singleton: moves transforms' local positions over time, one move per id; a new move with
/// the same id replaces the running one. Runs on scaled time, so a paused game stops its moves.
/// </summary>
public class Animate : MonoBehaviour
{
	private class Move
	{
		public Transform target;
		public Vector3 start;
		public Vector3 destination;
		public float duration;
		public float delay;
		public Ease ease;
		public float elapsed;
	}

	private static Animate instance;

	/// <summary>
	/// The tweener in the scene; created on a new object when there is none.
	/// </summary>
	public static Animate Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(Animate)) as Animate;
				if (instance == null)
				{
					GameObject go = new GameObject("Animate", typeof(Animate));
					instance = go.GetComponent<Animate>();
				}
			}
			return instance;
		}
	}

	private Dictionary<int, Move> moves = new Dictionary<int, Move>();

	/// <summary>
	/// Moves linearly to destination at the given rate: 1 / the move's time in seconds.
	/// </summary>
	public void MoveTo(int id, Transform target, Vector3 destination, float rate)
	{
		MoveTo(id, target, destination, 1f / rate, 0f, Ease.Linear);
	}

	/// <summary>
	/// Moves to destination in time seconds along the ease curve, after waiting delay seconds.
	/// </summary>
	public void MoveTo(int id, Transform target, Vector3 destination, float time, float delay, Ease ease)
	{
		Move move = new Move();
		move.target = target;
		move.start = target.localPosition;
		move.destination = destination;
		move.duration = time;
		move.delay = delay;
		move.ease = ease;
		moves[id] = move;
	}

	/// <summary>
	/// Stops the move with this id where it is.
	/// </summary>
	public void Stop(int id)
	{
		moves.Remove(id);
	}

	void Update()
	{
		foreach (KeyValuePair<int, Move> pair in new List<KeyValuePair<int, Move>>(moves))
		{
			Move move = pair.Value;
			if (move.target == null)
			{
				moves.Remove(pair.Key);
				continue;
			}
			move.elapsed += Time.deltaTime;
			if (move.elapsed < move.delay)
			{
				continue;
			}
			float t = move.duration > 0 ? Mathf.Clamp01((move.elapsed - move.delay) / move.duration) : 1f;
			move.target.localPosition = move.start + (move.destination - move.start) * Evaluate(move.ease, t);
			if (t >= 1f)
			{
				moves.Remove(pair.Key);
			}
		}
	}

	/// <summary>
	/// Eased progress for t in 0..1: 0 at the start and 1 at the end. After Linear the enum runs in
	/// groups of four (In, Out, InOut, OutIn) per curve: Quad, Cubic, Quart, Quint, Sine, Expo,
	/// Circ, Elastic, Back, Bounce.
	/// </summary>
	private static float Evaluate(Ease ease, float t)
	{
		if (ease == Ease.Linear)
		{
			return t;
		}
		int curve = ((int)ease - 1) / 4;
		switch (((int)ease - 1) % 4)
		{
		case 0:
			return In(curve, t);
		case 1:
			return 1f - In(curve, 1f - t);
		case 2:
			return t < 0.5f ? In(curve, 2f * t) / 2f : 1f - In(curve, 2f - 2f * t) / 2f;
		default:
			return t < 0.5f ? (1f - In(curve, 1f - 2f * t)) / 2f : 0.5f + In(curve, 2f * t - 1f) / 2f;
		}
	}

	private static float In(int curve, float t)
	{
		switch (curve)
		{
		case 0:
			return t * t;
		case 1:
			return t * t * t;
		case 2:
			return t * t * t * t;
		case 3:
			return t * t * t * t * t;
		case 4:
			return 1f - (float)Math.Cos(t * Math.PI / 2);
		case 5:
			return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
		case 6:
			return 1f - (float)Math.Sqrt(1 - t * t);
		case 7:
			if (t <= 0f || t >= 1f)
			{
				return t;
			}
			return -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
		case 8:
			return t * t * (2.70158f * t - 1.70158f);
		default:
			return 1f - BounceOut(1f - t);
		}
	}

	private static float BounceOut(float t)
	{
		if (t < 1 / 2.75f)
		{
			return 7.5625f * t * t;
		}
		if (t < 2 / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5 / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
