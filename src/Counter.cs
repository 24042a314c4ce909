/*
 * Singleton that raises Tick once per frame from Update, giving subscribers such as the obstacle
 * managers a shared per-frame callback.
 */
using System;
using UnityEngine;

public class Counter : MonoBehaviour
{
	public delegate void TickHandler();

	private static Counter instance;

	public static Counter Instance
	{
		get
		{
			if (instance == null)
			{
				instance = UnityEngine.Object.FindObjectOfType(typeof(Counter)) as Counter;
			}
			return instance;
		}
	}

	public event TickHandler Tick;

	public void Update()
	{
		OnTick();
	}

	private void OnTick()
	{
		if (this.Tick != null)
		{
			this.Tick();
		}
	}
}
