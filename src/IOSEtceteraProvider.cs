using UnityEngine;

/// <summary>
/// Wraps the Etcetera iOS native alerts, prompts, the one-time update notice and the mail composer,
/// forwarding the answers as events.
/// </summary>
public class IOSEtceteraProvider : MonoBehaviour
{
	#region EtceteraProviderEvents

	public event AdAction FalseBackFromBackgroundEvent;
	public event AdActionString PopupButtonClickEvent;
	public event AdAction PopupCancelledEvent;
	public event AdActionString PromptWithOneFieldFinishedEvent;
	public event AdActionDoubleString PromptWithTwoFieldFinishedEvent;
	public event AdAction PromptCancelledEvent;
	public event AdAction UpdatePopupFinnishedEvent;

	private void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}

	private void OnUpdatePopupFinnished()
	{
		if (UpdatePopupFinnishedEvent != null)
		{
			UpdatePopupFinnishedEvent();
		}
	}

	/// <summary>
	/// "Wait" and "Update Now" belong to the update popup and are handled here; any other button is
	/// forwarded with its text.
	/// </summary>
	private void OnPopupClick(string button)
	{
		if (button == "Wait" || button == "Update Now")
		{
			if (button == "Update Now")
			{
				Application.OpenURL(PluginManager.GetAppLink());
			}
			OnUpdatePopupFinnished();
		}
		else if (PopupButtonClickEvent != null)
		{
			PopupButtonClickEvent(button);
		}
	}

	private void OnPopupCancelled()
	{
		if (PopupCancelledEvent != null)
		{
			PopupCancelledEvent();
		}
	}

	private void OnPromptFinished(string text)
	{
		if (PromptWithOneFieldFinishedEvent != null)
		{
			PromptWithOneFieldFinishedEvent(text);
		}
	}

	private void OnPromptFinished(string text1, string text2)
	{
		if (PromptWithTwoFieldFinishedEvent != null)
		{
			PromptWithTwoFieldFinishedEvent(text1, text2);
		}
	}

	private void OnPromptCancelled()
	{
		if (PromptCancelledEvent != null)
		{
			PromptCancelledEvent();
		}
	}

	private void OnMailComposerFinished(string result)
	{
		Logger.Log("Mail composer finished: " + result);
	}

	#endregion

	/// <summary>
	/// Listens to the native dialogs' answers.
	/// </summary>
	public void Initialize(Transform parent)
	{
		if (parent != null)
		{
			this.transform.parent = parent;
		}

		EtceteraManager.alertButtonClickedEvent += OnPopupClick;
		EtceteraManager.alertCancelledEvent += OnPopupCancelled;
		EtceteraManager.promptFinishedWithTextEvent += OnPromptFinished;
		EtceteraManager.twoFieldPromptFinishedWithTextEvent += OnPromptFinished;
		EtceteraManager.promptCancelledEvent += OnPromptCancelled;
		EtceteraManager.mailComposerFinishedEvent += OnMailComposerFinished;
	}

	/// <summary>
	/// The manager's events are static, so a destroyed provider stops listening.
	/// </summary>
	private void OnDestroy()
	{
		EtceteraManager.alertButtonClickedEvent -= OnPopupClick;
		EtceteraManager.alertCancelledEvent -= OnPopupCancelled;
		EtceteraManager.promptFinishedWithTextEvent -= OnPromptFinished;
		EtceteraManager.twoFieldPromptFinishedWithTextEvent -= OnPromptFinished;
		EtceteraManager.promptCancelledEvent -= OnPromptCancelled;
		EtceteraManager.mailComposerFinishedEvent -= OnMailComposerFinished;
	}

	public void ShowPopup(string title, string message, string[] buttons)
	{
		OnFalseBackFromBackground();
		EtceteraBinding.showAlert(title, message, buttons);
	}

	/// <summary>
	/// Shows a prompt with one or two fields and the buttons "Ok" and "Cancel"; any other number of
	/// fields shows nothing.
	/// </summary>
	public void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{
		if (placeHolders.Length == 1 || placeHolders.Length == 2)
		{
			OnFalseBackFromBackground();
			EtceteraBinding.showPrompt(title, message, placeHolders, autocomplete, "Ok", "Cancel");
		}
	}

	/// <summary>
	/// Shown at most once per install, and only when the remote UPDATE_POPUP_ON is "TRUE" in any case;
	/// otherwise the finished event fires at once.
	/// </summary>
	public void ShowUpdatePopup(string actualVersion, string updateDescription)
	{
		string updatePopupOn = PluginManager.GetRemoteParameter("UPDATE_POPUP_ON");
		if (updatePopupOn == null || updatePopupOn.ToUpper() != "TRUE" || PlayerPrefs.GetInt("updatePopupCounter", 0) > 0)
		{
			OnUpdatePopupFinnished();
		}
		else
		{
			OnFalseBackFromBackground();
			PlayerPrefs.SetInt("updatePopupCounter", 1);
			EtceteraBinding.showAlert("What's new in " + actualVersion, updateDescription, new string[] { "Wait", "Update Now" });
		}
	}

	/// <summary>
	/// Returns false when the device cannot send mail.
	/// </summary>
	public bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		if (!EtceteraBinding.isEmailAvailable())
		{
			return false;
		}
		EtceteraBinding.showMailComposer(toAddress, subject, text, isHTML, null, null, null);
		return true;
	}

	/// <summary>
	/// Returns false when the device cannot send mail.
	/// </summary>
	public bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
	{
		if (!EtceteraBinding.isEmailAvailable())
		{
			return false;
		}
		EtceteraBinding.showMailComposer(toAddress, subject, body, isHTML, filePathToAttachment, attachmentMimeType, attachmentFilename);
		return true;
	}
}
