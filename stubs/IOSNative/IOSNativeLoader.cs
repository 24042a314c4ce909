// Stand-in for the iOS player's symbol lookup: [DllImport("__Internal")] means "the app binary itself",
// which here is libios_internal.so (built from stubs/IOSNative/*.c), found only when the platform is iOS.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Loader;
using UnityEngine;

/// <summary>
/// Resolves the "__Internal" library to the native stand-in while Application.platform is IPhonePlayer;
/// on any other platform the import stays unresolved, as in a non-iOS player.
/// </summary>
internal static class IOSNativeLoader
{
	[ModuleInitializer]
	internal static void Hook()
	{
		AssemblyLoadContext.Default.ResolvingUnmanagedDll += Resolve;
	}

	private static IntPtr Resolve(Assembly assembly, string libraryName)
	{
		if (libraryName != "__Internal" || Application.platform != RuntimePlatform.IPhonePlayer)
		{
			return IntPtr.Zero;
		}
		return NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libios_internal.so"));
	}
}
