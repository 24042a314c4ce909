/*
 * Wraps EtceteraAndroid native dialogs: Initialize creates the plugin manager and subscribes its
 * static events to the handlers here, which re-raise them as this class's events. Each dialog is
 * preceded by FalseBackFromBackground. Button results from the one-time update popup are caught by
 * OnPopupClick and never reach PopupButtonClickEvent.
 */
using System;
using UnityEngine;

public class AndroidEtceteraProvider : MonoBehaviour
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
		if ( FalseBackFromBackgroundEvent != null )
		{
			FalseBackFromBackgroundEvent();
		}	
	}
	
	public void OnUpdatePopupFinnished()
	{
		if( UpdatePopupFinnishedEvent != null )
		{
			UpdatePopupFinnishedEvent();
		}
	}
	
	public void OnPopupClick( string button )
	{
		// These are the labels ShowUpdatePopup uses, so any popup with a button named "Wait" or
		// "Update Now" is treated as the update popup as well.
		if(button == "Wait" || button == "Update Now")
		{
			if(button == "Update Now")
				{Application.OpenURL(PluginManager.GetAppLink());}
			OnUpdatePopupFinnished();
		}
		else
		{
			if ( PopupButtonClickEvent != null )
			{
				PopupButtonClickEvent( button );
			}	
		}
	}
	
	public void OnPromptFinished( string text )
	{
		if ( PromptWithOneFieldFinishedEvent != null )
		{
			PromptWithOneFieldFinishedEvent( text );
		}
	}
	
	public void OnPromptFinished( string text1, string text2 )
	{
		if ( PromptWithTwoFieldFinishedEvent != null )
		{
			PromptWithTwoFieldFinishedEvent( text1, text2 );
		}
	}
	
	public void OnPromptCancelled()
	{
		if ( PromptCancelledEvent != null )
		{
			PromptCancelledEvent();
		}
	}
	
	#endregion
	
	/// <summary>
	/// Each call creates another manager object and adds another set of subscriptions.
	/// </summary>
	public void Initialize ( Transform parent ) 
	{
		if ( parent != null )
		{
			this.transform.parent = parent;
		}
		
		
		GameObject go = new GameObject( "EtceteraAndroidManager", typeof( EtceteraAndroidManager ) );
		if ( parent != null )
		{
			go.transform.parent = parent;
		}
		
		EtceteraAndroidManager.alertButtonClickedEvent += OnPopupClick;
		EtceteraAndroidManager.promptFinishedWithTextEvent += OnPromptFinished;
		// The compiler picks the two-string OnPromptFinished overload here, from the event's
		// delegate type.
		EtceteraAndroidManager.twoFieldPromptFinishedWithTextEvent += OnPromptFinished;
		EtceteraAndroidManager.promptCancelledEvent += OnPromptCancelled;
	}
	
	public void Initialize()
	{
		Initialize( null );
	}

	/// <summary>
	/// Only one or two buttons produce a dialog; any other count shows nothing, yet
	/// FalseBackFromBackground has already been raised.
	/// </summary>
	public void ShowPopup( string title, string message, string[] buttons )
	{
		OnFalseBackFromBackground();	
		if ( buttons.Length == 1 )
		{
			EtceteraAndroid.showAlert(title, message, buttons[0]);
		}
		else if ( buttons.Length == 2 )
		{
			EtceteraAndroid.showAlert(title, message, buttons[0],buttons[1]);
		}
	}
	
	/// <summary>
	/// Unlike ShowPopup, FalseBackFromBackground is raised only when a prompt is actually shown;
	/// the fields start empty and the buttons are fixed to "Ok" and "Cancel".
	/// </summary>
	public void ShowPrompt( string title, string message, string[] placeHolders, bool autocomplete )
	{
		if ( placeHolders.Length == 1 )
		{
			OnFalseBackFromBackground();	
			EtceteraAndroid.showAlertPrompt(title, message, String.Empty, placeHolders[0], "Ok", "Cancel");
		}
		else if ( placeHolders.Length == 2 )
		{
			OnFalseBackFromBackground();	
			EtceteraAndroid.showAlertPromptWithTwoFields(title, message, String.Empty, placeHolders[0], String.Empty, placeHolders[1], "Ok", "Cancel");
		}
	}
	
	public void ShowUpdatePopup(string actualVersion, string updateDescription)
	{
	    // Skipped when the remote flag is not "TRUE" (compared case-insensitively through ToUpper)
	    // or the popup was already shown; the skip path still raises UpdatePopupFinnished so the
	    // caller carries on.
	    if (PluginManager.GetRemoteParameter("UPDATE_POPUP_ON").ToUpper() != "TRUE" || PlayerPrefs.GetInt("updatePopupCounter", 0) > 0)
		{
			OnUpdatePopupFinnished();
		}
		else
		{
			OnFalseBackFromBackground();
			// The counter is stored before the dialog opens, so the popup appears at most once per
			// saved PlayerPrefs.
			PlayerPrefs.SetInt("updatePopupCounter", 1);
			EtceteraAndroid.showAlert("What's new in " + actualVersion, updateDescription, "Wait", "Update Now" );
		}
	}
}
