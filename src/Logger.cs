using System;
using UnityEngine;

/// <summary>
/// Class with debug logs.
/// </summary>
public class Logger : MonoBehaviour
{
	/// <summary>
	/// Global switch; when false, both overloads return without logging.
	/// </summary>
	public static bool DEBUG = true;
	
	/// <summary>
	/// Logs the specified message.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	public static void Log(string message)
	{
		if (!DEBUG)
		{
			return;
		}
		
		Debug.Log("LOG INFO : " + message);
	}
	
	/// <summary>
	/// Logs the specified message (as string).
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	public static void Log(MessageType message)
	{
		if (!DEBUG)
		{
			return;
		}
		
		// Logs the text with underscores turned into spaces and upper-cased, so "Ad_loaded" logs
		// as "AD LOADED".
		Debug.Log("LOG INFO : " + message.ToString().Replace('_', ' ').ToUpper());
	}
}
