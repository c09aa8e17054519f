using System;

namespace App.Packing
{
	/// <summary>
	/// Where the content lives and which platform is running. This is the desktop build: the
	/// handheld, tablet, touch, console and store variants are never the one running.
	/// </summary>
	public static class AppEnvironment
	{
		/// <summary>The content folder, ending with a separator so file names can be appended.</summary>
		public static readonly string ContentRoot = AppContext.BaseDirectory + "Content/";
		/// <summary>The user's data folder for the game, ending with a separator (the user's local data folder is made when missing, as under a new HOME).</summary>
		public static readonly string DataRoot = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Hearts") + System.IO.Path.DirectorySeparatorChar;

		/// <summary>Stored with the menu options; only Detect is used.</summary>
		public enum HybridMode { Detect }

		public static bool IsDesktop() => true;
		public static bool IsHandheld() => false;
		public static bool IsTablet() => false;
		public static bool IsTouchDevice() => IsHandheld() || IsTablet();
		/// <summary>Console-style builds: no quit button, no update check.</summary>
		public static bool IsConsole() => false;
		/// <summary>Store builds are updated by their store, not by the game's own check.</summary>
		public static bool IsStoreBuild() => false;
		/// <summary>Menus driven by a pad, without a pointer.</summary>
		public static bool UsesGamepadMenus() => false;
		/// <summary>Screens dense enough to need larger particles.</summary>
		public static bool IsHighDensity() => false;
		/// <summary>Platforms that save through their own cloud store instead of local files.</summary>
		public static bool HasCloudSaves() => OperatingSystem.IsIOS() || OperatingSystem.IsAndroid();
		/// <summary>Platforms whose profile files sit in storage containers instead of a plain folder.</summary>
		public static bool UsesStorageContainers() => false;
		/// <summary>The user's Desktop and Documents folders can be written to.</summary>
		public static bool HasUserFolders() => IsDesktop();
		/// <summary>%NAME% environment variables expand in paths.</summary>
		public static bool ExpandsPercentVariables() => OperatingSystem.IsWindows();
		/// <summary>Hover help on controls needs a pointer.</summary>
		public static bool UseLangHelper() => !IsTouchDevice();

		public static string adZ => ContentRoot;
		public static bool u() => IsDesktop();
		public static bool X() => IsHandheld();
		public static bool w() => IsTablet();
		public static bool V() => IsTouchDevice();
		public static bool IsMobile() => IsTouchDevice();
		public static bool d() => IsConsole();
		public static bool G() => IsStoreBuild();
		public static bool F() => UsesGamepadMenus();
		public static bool e() => IsHighDensity();
		public static bool h() => HasCloudSaves();
		public static bool c() => HasCloudSaves();
		public static bool f() => UsesStorageContainers();
		public static bool i() => HasUserFolders();
		public static bool j() => HasUserFolders();
		public static bool K() => HasUserFolders();
		public static bool L() => ExpandsPercentVariables();
	}
}
