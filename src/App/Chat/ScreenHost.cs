/*
 * Creates and owns the menu, load, help and options screens and a drawing canvas for one main menu
 * session, sharing one page request and HostContext among them. InitializeScreens registers each
 * screen with the context under its kind. IsOverlayActive reports whether the context's current
 * kind is one of those kinds. TryInvokeHandler passes a loaded SaveSlot to its host's OnSlotSaved
 * callback.
 */
using Engine;
using App.Display;
using App.Layouts2;
using Layouts;
using CardGame;
using App.Packing;
using StringResources;

namespace App.Chat
{
	public class ScreenHost
	{
		private readonly DeviceProfile profile;

		private readonly MainMenuScreen mainMenu;

		private readonly HostContext context;

		public static readonly ActionArgs MainKind = new ActionArgs(StringTable.GetString21());

		public static readonly ActionArgs LoadKind = new ActionArgs(StringTable.GetString22());

		public static readonly ActionArgs HelpKind = new ActionArgs(StringTable.GetString23());

		public MenuScreen Menu;

		public LoadMenu LoadScreen;

		public HelpScreen Help;

		public OptionsScreen Options;

		public Canvas Drawing;

		public MainMenuScreen GetSession()
		{
			// Each getter passes its null check to Logger.B and returns the field whether or not
			// the check holds.
			Logger.B(mainMenu != null, StringTable.GetString17());
			return mainMenu;
		}

		public MenuScreen GetMenu()
		{
			Logger.B(Menu != null, StringTable.GetString17());
			return Menu;
		}

		public LoadMenu GetLoadScreen()
		{
			Logger.B(LoadScreen != null, StringTable.GetString17());
			return LoadScreen;
		}

		public HelpScreen GetHelpScreen()
		{
			Logger.B(Help != null, StringTable.GetString17());
			return Help;
		}

		public OptionsScreen GetOptionsScreen()
		{
			Logger.B(Options != null, StringTable.GetString17());
			return Options;
		}

		/// <summary>
		/// mainMenu is assigned before the screens are built because MenuScreen's constructor reads
		/// it through GetSession; OptionsScreen also takes mainMenu.Overlay, so ab must not be
		/// null.
		/// </summary>
		public ScreenHost(DeviceProfile aa, MainMenuScreen ab, HostContext ac, PageRequest ad, string ae, bool af)
		{
			profile = aa;
			mainMenu = ab;
			Logger.B(ac != null, StringTable.GetString18());
			context = ac;
			Menu = new MenuScreen(ad, ac, this);
			LoadScreen = new LoadMenu(ad, ac, this);
			Help = new HelpScreen(ad, ac, this);
			Options = new OptionsScreen(ad, ac, mainMenu.Overlay, ae, af);
			Drawing = new Canvas(profile, mainMenu);
		}

		/// <summary>
		/// Every registration is attempted even after one fails, and the result is false if any
		/// failed. The options screen is registered under SpriteSheet.st only when aa is true.
		/// </summary>
		public bool InitializeScreens(bool aa)
		{
			bool result = true;
			if (!context.A(MainKind, Menu))
			{
				result = false;
			}
			if (!context.A(LoadKind, LoadScreen))
			{
				result = false;
			}
			if (!context.A(HelpKind, Help))
			{
				result = false;
			}
			if (aa && !context.A(SpriteSheet.st, Options))
			{
				result = false;
			}
			return result;
		}

		public bool IsReady()
		{
			return true;
		}

		public void Reset()
		{
		}

		public ActionArgs GetDefaultScreenKind()
		{
			return MainKind;
		}

		public bool IsCurrentKindActive()
		{
			return context.b(GetDefaultScreenKind());
		}

		public void ActivateCurrentKind()
		{
			context.A(GetDefaultScreenKind());
		}

		/// <summary>
		/// True only when context.j() holds and context.h() is one of the four kinds
		/// InitializeScreens can register; a null context gives false.
		/// </summary>
		public bool IsOverlayActive()
		{
			if (context == null || !context.j())
			{
				return false;
			}
			if (context.h() == MainKind)
			{
				return true;
			}
			if (context.h() == LoadKind)
			{
				return true;
			}
			if (context.h() == HelpKind)
			{
				return true;
			}
			if (context.h() == SpriteSheet.st)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Logs and returns false when the slot or its host's OnSlotSaved is missing; otherwise
		/// returns the handler's own result.
		/// </summary>
		internal bool TryInvokeHandler(SaveSlot aa, bool ab, bool ac)
		{
			if (aa == null)
			{
				Logger.h(StringTable.GetString19());
				return false;
			}
			if (aa.Host?.OnSlotSaved == null)
			{
				Logger.h(StringTable.GetString20());
				return false;
			}
			return aa.Host.OnSlotSaved(aa, ab, ac);
		}
	}
}
