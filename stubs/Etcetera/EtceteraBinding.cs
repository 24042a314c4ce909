// Stand-in for the Etcetera native-dialog SDK (iOS binding): logs each dialog and the mail composer and waits until the host answers through EtceteraManager.
/// <summary>
/// Native alerts, prompts and the mail composer on iOS. Each is logged and stays up until the host
/// answers with a native callback to the object "EtceteraManager" (see that class). The device can
/// send mail.
/// </summary>
public static class EtceteraBinding
{
	private const string Sdk = "Etcetera";

	/// <summary>
	/// Shows an alert with these buttons.
	/// </summary>
	public static void showAlert(string title, string message, string[] buttons)
	{
		Open("showAlert(\"" + title + "\", \"" + message + "\", [" + string.Join("], [", buttons) + "])");
	}

	/// <summary>
	/// Shows a prompt with one text field per place holder (one or two) and the two buttons.
	/// </summary>
	public static void showPrompt(string title, string message, string[] placeHolders, bool autocorrect, string okButton, string cancelButton)
	{
		Open("showPrompt(\"" + title + "\", \"" + message + "\", fields \"" + string.Join("\", \"", placeHolders) + "\", autocorrect " + autocorrect + ", [" + okButton + "], [" + cancelButton + "])");
	}

	/// <summary>
	/// True when the device can send mail; the stand-in's device can.
	/// </summary>
	public static bool isEmailAvailable()
	{
		return true;
	}

	/// <summary>
	/// Opens the mail composer with the message filled in; attachmentPath, mimeType and fileName are
	/// null when nothing is attached.
	/// </summary>
	public static void showMailComposer(string toAddress, string subject, string body, bool isHTML, string attachmentPath, string mimeType, string fileName)
	{
		Open("showMailComposer(to " + toAddress + ", \"" + subject + "\", \"" + body + "\", html " + isHTML + (attachmentPath != null ? ", attachment " + attachmentPath + " (" + mimeType + ") as " + fileName : "") + ")");
	}

	private static void Open(string call)
	{
		SdkStandIn.Log(Sdk, call + ": waiting for EtceteraManager");
		// The host's answer goes to the manager's object, so it must be live.
		EtceteraManager manager = EtceteraManager.Instance;
	}
}
