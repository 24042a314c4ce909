/// <summary>
/// Android RevMob provider ("RM"). RevMob's SDK is the same on Android and iOS, so this is
/// IOSRevmobProvider: full-screen and popup ads, banners, more games and the RevMob instance
/// (GetRevMobInstance) that AndroidFastRevmobProvider borrows. Being an IOSRevmobProvider, it is
/// also the provider that the "rm" IOSSmallRevmobProvider finds on the scene.
/// </summary>
public class AndroidRevmobProvider : IOSRevmobProvider
{
}
