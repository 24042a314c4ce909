// Stand-in for the Etcetera native-dialog SDK (Android binding): logs each dialog and waits until the host answers it through EtceteraAndroidManager.
/// <summary>
/// Native alerts and prompts on Android. A dialog is logged and stays up until the host answers
/// with a native callback to the object "EtceteraAndroidManager" (see that class).
/// </summary>
public static class EtceteraAndroid
{
	private const string Sdk = "Etcetera";

	/// <summary>
	/// Shows an alert with one button.
	/// </summary>
	public static void showAlert(string title, string message, string positiveButton)
	{
		Open("showAlert(\"" + title + "\", \"" + message + "\", [" + positiveButton + "])");
	}

	/// <summary>
	/// Shows an alert with two buttons.
	/// </summary>
	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Open("showAlert(\"" + title + "\", \"" + message + "\", [" + positiveButton + "], [" + negativeButton + "])");
	}

	/// <summary>
	/// Shows a prompt with one text field.
	/// </summary>
	public static void showAlertPrompt(string title, string message, string promptHint, string promptText, string positiveButton, string negativeButton)
	{
		Open("showAlertPrompt(\"" + title + "\", \"" + message + "\", hint \"" + promptHint + "\", text \"" + promptText + "\", [" + positiveButton + "], [" + negativeButton + "])");
	}

	/// <summary>
	/// Shows a prompt with two text fields.
	/// </summary>
	public static void showAlertPromptWithTwoFields(string title, string message, string promptHintOne, string promptTextOne, string promptHintTwo, string promptTextTwo, string positiveButton, string negativeButton)
	{
		Open("showAlertPromptWithTwoFields(\"" + title + "\", \"" + message + "\", hint \"" + promptHintOne + "\", text \"" + promptTextOne + "\", hint \"" + promptHintTwo + "\", text \"" + promptTextTwo + "\", [" + positiveButton + "], [" + negativeButton + "])");
	}

	private static void Open(string call)
	{
		SdkStandIn.Log(Sdk, call + ": waiting for EtceteraAndroidManager");
		// The host's answer goes to the manager's object, so it must be live.
		EtceteraAndroidManager manager = EtceteraAndroidManager.Instance;
	}
}
