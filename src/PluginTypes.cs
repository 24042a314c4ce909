/*
 * Declares the shared delegates, enums, structs and interfaces that the ad, plugin manager,
 * animation, touch, tween and PSD import code is typed against; none of them holds logic. Enums
 * without explicit values number their members from 0 in declaration order, so reordering or
 * inserting members changes any value stored or cast as an integer. The interfaces fix signatures
 * only: providers raise parameterless AdAction events and report show and hide results as bool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void AdAction();
public delegate void AdActionDoubleString(string value1, string value2);
public delegate void AdActionInt(int value);
public delegate void AdActionString(string value);

public enum AdType {
	fullscreen,
	small
}

public enum AdVariant {
	standard,
	background,
	main_menu
}

/// <summary>
/// Plain value struct. A default instance has a zero suggestedSize and showOnlyInSuggestedSize set
/// to false.
/// </summary>
public struct AdditionalParameters {
	public Vector2 suggestedSize;
	public bool showOnlyInSuggestedSize;
}

public delegate void AnimateEventHandler(int id);
public delegate void AnimateInvokeHandler(int id, object param);
public delegate void Animation2DEventHandler(Animation2D source);

public enum Animation2DImportSettings {
	Simple,
	UseLocalTransfromation
}

/// <summary>
/// EVENT_ONCE is 0, so it stands for no flag being set, and a bitwise and against it always yields
/// 0. Combine the other flags with |; for example, EVENT_LOOP | EVENT_PING_PONG is 9. EVENT_REVERSE
/// is 4096, far above EVENT_REWIND at 16.
/// </summary>
[Flags]
public enum AnimationFlags {
	EVENT_ONCE = 0,
	EVENT_LOOP = 1,
	EVENT_HIDE_AFTER_STOPPED = 2,
	EVENT_DONT_STOP_WAV = 4,
	EVENT_PING_PONG = 8,
	EVENT_REWIND = 16,
	EVENT_REVERSE = 4096
}

public enum AnimationType : uint {
	Normal,
	Atlas
}

/// <summary>
/// AdditionalParameters is a struct and always holds a value, so haveAdditionalParameters is the
/// only way to tell a set aditinalParameters from the zeroed default.
/// </summary>
public struct BannerParameters {
	public BannerPosition position;
	public bool haveAdditionalParameters;
	public AdditionalParameters aditinalParameters;
}

public enum BannerPosition {
	bottom_left,
	bottom_center,
	bottom_right,
	up_left,
	up_center,
	up_right
}

public delegate void BubbleAction(BubbleAd bubble);

public struct ChannelInfo {
	public short type;
	public ulong size;
}

public enum CloneMode : uint {
	Default,
	TheSameMaterial
}

/// <summary>
/// Has 41 members: Linear at 0, then ten curve families, each listed as In, Out, InOut and OutIn.
/// So EaseInQuad is 1 and EaseOutInBounce is 40.
/// </summary>
public enum Ease {
	Linear,
	EaseInQuad,
	EaseOutQuad,
	EaseInOutQuad,
	EaseOutInQuad,
	EaseInCubic,
	EaseOutCubic,
	EaseInOutCubic,
	EaseOutInCubic,
	EaseInQuart,
	EaseOutQuart,
	EaseInOutQuart,
	EaseOutInQuart,
	EaseInQuint,
	EaseOutQuint,
	EaseInOutQuint,
	EaseOutInQuint,
	EaseInSine,
	EaseOutSine,
	EaseInOutSine,
	EaseOutInSine,
	EaseInExpo,
	EaseOutExpo,
	EaseInOutExpo,
	EaseOutInExpo,
	EaseInCirc,
	EaseOutCirc,
	EaseInOutCirc,
	EaseOutInCirc,
	EaseInElastic,
	EaseOutElastic,
	EaseInOutElastic,
	EaseOutInElastic,
	EaseInBack,
	EaseOutBack,
	EaseInOutBack,
	EaseOutInBack,
	EaseInBounce,
	EaseOutBounce,
	EaseInOutBounce,
	EaseOutInBounce
}

/// <summary>
/// Parameter order is elapsed time, start value, end value, then total duration, the same for the
/// float and Vector3 forms.
/// </summary>
public delegate float EaseFloat(float time, float valueStart, float valueEnd, float duration);
public delegate Vector3 EaseVector3(float time, Vector3 valueStart, Vector3 valueEnd, float duration);

public enum ElementsDirection {
	left,
	right,
	up,
	down
}

/// <summary>
/// Unity serializes enums by their numeric value, so these explicit numbers must stay fixed for
/// saved data to load unchanged. A default-initialized FingerState is Idle at 0, not Disabled at
/// -1.
/// </summary>
[Serializable]
public enum FingerState {
	Disabled = -1,
	Idle = 0,
	FingerDown = 1,
	Ended = 2,
	FingerMove = 3
}

/// <summary>
/// WindingCCW 1 and WindingCW 2 occupy separate bits, so a value of 3 carries both.
/// </summary>
[Flags]
public enum FrameFlags {
	WindingCCW = 1,
	WindingCW = 2
}

/// <summary>
/// A provider is initialized from an array of ids, with or without a parent Transform. The shorter
/// ShowBanner overload leaves out the suggested size and the size-only flag.
/// </summary>
public interface IAdsProvider {
	event AdAction FalseBackFromBackgroundEvent;
	event AdAction AdFailEvent;
	event AdAction EndOfAdEvent;
	event AdAction EndOfMoreGamesEvent;
	event AdAction BannerHideEvent;
	event AdAction BannerIsNotShownEvent;
	bool IsCached { get; }
	bool IsAdShowed { get; }
	bool IsBannerShowed { get; }
	bool IsProviderEnable { get; set; }
	void Initialize(Transform parent, string[] ids);
	void Initialize(string[] ids);
	AdType[] GetAdTypes();
	bool ShowAd();
	bool ShowAd(AdType type);
	bool ShowMoreGames();
	bool ShowBanner(BannerPosition bannerPosition, Vector2 suggestedSize, bool showOnlyInSuggestedSize);
	bool ShowBanner(BannerPosition bannerPosition);
	bool HideBanner();
}

/// <summary>
/// Every prepare, check and show call comes in a form with a location string and one without.
/// Results arrive both as bool returns and through the four completion events.
/// </summary>
public interface ICustomAdsProvider {
	event AdAction CompletePrepareCustomAdEvent;
	event AdAction FailPrepareCustomAdEvent;
	event AdAction CompleteShowCustomAdEvent;
	event AdAction FailShowCustomAdEvent;
	bool PrepareCustomAd();
	bool HavePreparedCustomAd();
	bool ShowCustomAd();
	bool PrepareCustomAd(string location);
	bool HavePreparedCustomAd(string location);
	bool ShowCustomAd(string location);
}

public interface IDragObserverHitTest {
	ObserverCollider HitTest(ref Vector3 position);
}

public interface IInterpolation {
	float Calculate(float t);
}

public interface ILocationAdsProvider {
	bool ShowAdWithLocation(string location);
	bool ShowMoreGamesWithLocation(string location);
}

public enum IOSDeviceType {
	iphone5,
	iphone4,
	iphone3,
	ipad,
	ipad3
}

public interface IObjectCreatedHandler {
	bool OnLayerCreated(PSDEditorData settings, PSDImage psd, LayerInfo layer);
	bool OnObjectCreated(PSDEditorData settings, GameObject createdObject);
	void OnCameraCreated(PSDEditorData settings, GameObject camera);
	void SaveSettings();
}

public interface IPlatformPluginManager {
	event AdAction DisableAllTouchesEvent;
	event AdAction EnableAllTouchesEvent;
	event AdActionString GetWorldRankSucesfullEvent;
	event AdAction GetWorldRankFailEvent;
	event AdAction BackFromBackgroundEvent;
	event AdAction PluginManagerIsReadyEvent;
	event AdActionString PurchaseSucesfullEvent;
	event AdActionString PurchaseFailEvent;
	event AdAction RestoreInappsSuccessfullEvent;
	event AdAction RestoreInappsFailEvent;
	event AdAction InitInappsSuccessfullEvent;
	event AdActionString PopupButtonClickEvent;
	event AdAction PopupCancelledEvent;
	event AdActionString PromptWithOneFieldFinishedEvent;
	event AdActionDoubleString PromptWithTwoFieldFinishedEvent;
	event AdAction PromptCancelledEvent;
	event AdAction UpdatePopupFinnishedEvent;
	event AdAction PropellerFailEvent;
	event AdAction PropellerEndGUIEvent;
	event AdAction PropellerStartMatchEvent;
	event AdActionInt PropellerUpdateChallengeCountEvent;
	Dictionary<string, string> RemoteParameters { get; }
	Dictionary<string, string> LocalParameters { get; }
	bool IsPluginManagerReady { get; }
	void Initialize();
	void IsInitialized();
	void ShowAdIfPossible(bool rateIsAppAvaileable);
	void ShowAdWithVariant(string adVariant);
	void ShowBanner(BannerParameters bannerParameters);
	void ShowBannerWithVariant(string bannerVariant, BannerParameters bannerParameters);
	void HideBanner();
	void ShowInteractiveAd();
	void HideInteractiveAd();
	void BlockAllAds();
	void UnlockAllAds();
	void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope);
	void ShowLeaderboards(LeaderboardTimeScope timeScope);
	bool IsAchievementReached(string achievementId);
	void ReportAchievement(string achievementId, float percent);
	void ResetAchievements();
	void ShowAchievements();
	void ReportScore(int score, string leaderboardId);
	void GetWorldRank(string leaderboard);
	string GetGameCenterPlayerName();
	void InitInapps(string[] keys);
	void BuyInapp(string key);
	bool IsInappBought(string key);
	bool IsInappLock(string key);
	void RestoreInapps();
	void DisplayAppInStore(string appId);
	void ShowMoreGames();
	void ShowPopup(string title, string message, string[] buttons);
	void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete);
	void ShowUpdatePopup();
	bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML);
	bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML);
	/// <summary>
	/// Returns the price and also writes a separate symbol through the out parameter, so callers
	/// must supply a variable for it.
	/// </summary>
	string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol);
	string GetAppLink();
	void ShowAidemPrompt(bool now);
	bool LaunchPropeller();
	bool LaunchPropellerAferMatch(int score);
	void GetChallengeCounts();
	void RefreshConfig();
	void RefreshConfig(string configUrl);
}

public enum Interpolation {
	Linear,
	SCurve,
	Square,
	SquareRoot
}

public enum LeaderboardTimeScope {
	all,
	today,
	week
}

public enum MessageType {
	start_plugin_manager,
	show_ad,
	show_banner,
	hide_banner,
	show_more_games
}

public delegate void MultiTouchDelegate(ObserverMultiTouch touch);
public delegate void MultiTouchDispatchDelegate();
public delegate void ObserverColliderTouchEventHandler(ObserverTouch touch);

/// <summary>
/// Works as a tagged value: type says which kind is held, with bValue, sValue and array for those
/// kinds and dict typed as object. The array field nests further PlistValue entries.
/// </summary>
public struct PlistValue {
	public PlistValueType type;
	public bool bValue;
	public string sValue;
	public PlistValue[] array;
	public object dict;
}

public enum PlistValueType {
	dict_value,
	array_vaule,
	number_value,
	boolean_vaule,
	string_vaule,
	date_value,
	data_value
}

public delegate void PluginManagerAction();
public delegate void PluginManagerActionInt(int value);
public delegate void PluginManagerActionString(string value);

public enum PowerupType {
	Default,
	Ammo
}

/// <summary>
/// Member names such as leaderboardID_Normal match the leaderboard id strings that GC_controler
/// passes, so calling ToString on these values yields exactly those strings.
/// </summary>
public enum PrefNames {
	Default,
	leaderboardID_Normal,
	leaderboardID_Fun,
	leaderboardID_Kids,
	leaderboardID_Baby,
	LevelType,
	ModeName
}

public enum PrefNamesInt {
	Default,
	Sound,
	Music
}

/// <summary>
/// The flags are separate bits and combine; for example, Horizontal | Increment is 5.
/// </summary>
[Flags]
public enum ProgressBarFlags {
	Horizontal = 1,
	Vertical = 2,
	Increment = 4
}

public enum Sound {
	Default,
	Pickup,
	Shot,
	ShotDry,
	Reload
}

public delegate void StopAnimMasterCoroutine(int ID);

public enum TweenType {
	TweenPosition,
	TweenRotation,
	TweenAlpha
}

public enum WindingMode {
	CCW,
	CW
}

public enum XMLFile {
	iospluginmanager
}

public delegate void XmlLoadDelegate(Dictionary<string, string> xmlParams);
public delegate void XmlLoadFailDelegate();
