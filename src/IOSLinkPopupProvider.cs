/// <summary>
/// iOS link popup provider ("LinkPopup"). AndroidLinkPopupProvider shows the remote LINK_POPUP_* link
/// through PluginManager.ShowPopup, which each platform's manager draws, so this is that provider.
/// </summary>
public class IOSLinkPopupProvider : AndroidLinkPopupProvider
{
}
