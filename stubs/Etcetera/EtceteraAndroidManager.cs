// Stand-in for the Etcetera native-dialog SDK (Android binding): the manager that receives the dialogs' native callbacks and raises the SDK's events.
using System;

/// <summary>
/// Receives the answers to Etcetera dialogs by name (on the object "EtceteraAndroidManager"), e.g.
/// "send EtceteraAndroidManager alertButtonClicked OK", and raises the matching static events.
/// </summary>
public class EtceteraAndroidManager : SdkManager<EtceteraAndroidManager>
{
	/// <summary>
	/// Text that separates the two fields in twoFieldPromptFinishedWithText's argument.
	/// </summary>
	public const string FieldSeparator = "|||";

	/// <summary>
	/// An alert button was pressed; the argument is its text.
	/// </summary>
	public static event Action<string> alertButtonClickedEvent;

	/// <summary>
	/// A one-field prompt was confirmed; the argument is the text entered.
	/// </summary>
	public static event Action<string> promptFinishedWithTextEvent;

	/// <summary>
	/// A two-field prompt was confirmed; the arguments are the two texts entered.
	/// </summary>
	public static event Action<string, string> twoFieldPromptFinishedWithTextEvent;

	/// <summary>
	/// A prompt was cancelled.
	/// </summary>
	public static event Action promptCancelledEvent;

	/// <summary>
	/// Native callback: the alert button with this text was pressed.
	/// </summary>
	public void alertButtonClicked(string button)
	{
		SdkStandIn.Log("Etcetera", "alertButtonClicked(" + button + ")");
		if (alertButtonClickedEvent != null)
		{
			alertButtonClickedEvent(button);
		}
	}

	/// <summary>
	/// Native callback: the one-field prompt was confirmed with this text.
	/// </summary>
	public void promptFinishedWithText(string text)
	{
		SdkStandIn.Log("Etcetera", "promptFinishedWithText(" + text + ")");
		if (promptFinishedWithTextEvent != null)
		{
			promptFinishedWithTextEvent(text);
		}
	}

	/// <summary>
	/// Native callback: the two-field prompt was confirmed; texts is "first|||second".
	/// </summary>
	public void twoFieldPromptFinishedWithText(string texts)
	{
		SdkStandIn.Log("Etcetera", "twoFieldPromptFinishedWithText(" + texts + ")");
		int separator = texts.IndexOf(FieldSeparator, StringComparison.Ordinal);
		string first = separator < 0 ? texts : texts.Substring(0, separator);
		string second = separator < 0 ? "" : texts.Substring(separator + FieldSeparator.Length);
		if (twoFieldPromptFinishedWithTextEvent != null)
		{
			twoFieldPromptFinishedWithTextEvent(first, second);
		}
	}

	/// <summary>
	/// Native callback: the prompt was cancelled; the argument is ignored.
	/// </summary>
	public void promptCancelled(string empty)
	{
		SdkStandIn.Log("Etcetera", "promptCancelled");
		if (promptCancelledEvent != null)
		{
			promptCancelledEvent();
		}
	}
}
