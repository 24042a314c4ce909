/*
 * Holds the buy popup strings; the message's {0} is a format placeholder for the pack name.
 */
using UnityEngine;

public static class PopupText {

	public static readonly string BuyPopupTitle = "Buy Title";
	public static readonly string BuyPopupMessage = "You have not purchuased {0} pack yet. Would you like to buy it now?";
}
