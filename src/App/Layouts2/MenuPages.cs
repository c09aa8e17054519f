using System;
using System.Collections.Generic;
using App.Chat;
using App.Display;
using App.Packing;
using CardGame;
using Engine;
using Layouts;
using StringResources;

namespace App.Layouts2
{
	/// <summary>
	/// The menu's load page (ScreenHost.LoadKind): a button for each saved profile (the profile files
	/// in the user folder) and one back to the menu. Picking a profile goes back to the menu, which
	/// loads it (MenuScreen.SetCurrentPage). BNe is the status line the table writes the load
	/// progress to.
	/// </summary>
	public class LoadMenu : cV
	{
		private const int MaxRows = 8;

		private readonly ScreenHost host;

		private readonly List<string> profiles = new List<string>();

		public TextBox BNe;

		public LoadMenu(PageRequest i, HostContext j, ScreenHost k)
			: base(i, j)
		{
			Logger.B(k != null, StringTable.bnt());
			host = k;
		}

		/// <summary>Reads the names of the saved profiles again.</summary>
		public void Refresh()
		{
			profiles.Clear();
			UserFileManager files = host.GetSession().Screen;
			string suffix = StringTable.GetString49();
			List<string> names = files == null ? null : DirectoryReader.ListFiles(files.GetBasePath(false), new[] { suffix }, out _);
			if (names != null)
			{
				foreach (string name in names)
				{
					profiles.Add(name.Substring(0, name.Length - suffix.Length));
				}
			}
		}
		public void C() => Refresh();

		public int GetProfileCount() => profiles.Count;
		public int c() => GetProfileCount();

		/// <summary>
		/// Whether the profile loaded last (the module's LastUserLoaded) is still saved; then the
		/// menu may load it at once (autoLoad) and name is its name.
		/// </summary>
		public bool FindLastProfile(out bool autoLoad, out string name)
		{
			name = host.GetSession().Module?.Tn.LastUserLoaded;
			autoLoad = name != null && profiles.Contains(name);
			if (!autoLoad)
			{
				name = null;
			}
			return autoLoad;
		}
		public bool A(out bool autoLoad, out string name) => FindLastProfile(out autoLoad, out name);

		public override bool TryBuildPage(PageRequest i)
		{
			if (!base.TryBuildPage(i))
			{
				return false;
			}
			Refresh();
			ControlFactory controls = MenuPanels.Create(this);
			BNe = MenuPanels.AddLabel(controls, null, 40f);
			for (int row = 0; row < profiles.Count && row < MaxRows; row++)
			{
				string name = profiles[row];
				MenuPanels.AddButton(controls, name, 80f + row * 40f, () => Load(name));
			}
			MenuPanels.AddButton(controls, StringTable.BackLabel(), 420f, () => aJR.A(ScreenHost.MainKind, null));
			return true;
		}

		/// <summary>Back to the menu at once (its buttons are hidden while it loads), which then loads the profile.</summary>
		private void Load(string name)
		{
			aJr.Open(ScreenHost.MainKind, null);
			host.GetMenu().SetCurrentPage(name);
		}

		public override void ClearControls() => BNe = null;
	}

	/// <summary>The menu's help page (ScreenHost.HelpKind): a status line (BNK) and a button back to the menu.</summary>
	public class HelpScreen : cV
	{
		public TextBox BNK;

		public HelpScreen(PageRequest i, HostContext j, ScreenHost k)
			: base(i, j)
		{
			Logger.B(k != null, StringTable.bnt());
		}

		public override bool TryBuildPage(PageRequest i)
		{
			if (!base.TryBuildPage(i))
			{
				return false;
			}
			ControlFactory controls = MenuPanels.Create(this);
			BNK = MenuPanels.AddLabel(controls, null, 40f);
			MenuPanels.AddButton(controls, StringTable.BackLabel(), 420f, () => aJR.A(ScreenHost.MainKind, null));
			return true;
		}

		public override void ClearControls() => BNK = null;
	}

	/// <summary>
	/// The menu's options page (SpriteSheet.st): the title, a button with its flag for each language
	/// (when languages are offered) that switches the game to it, and a button back to the menu.
	/// </summary>
	public class OptionsScreen : cV
	{
		private readonly SpriteSheet flags;

		private readonly string title;

		private readonly bool offerLanguages;

		public OptionsScreen(PageRequest i, HostContext j, SpriteSheet flags, string title, bool offerLanguages)
			: base(i, j)
		{
			this.flags = flags;
			this.title = title;
			this.offerLanguages = offerLanguages;
		}

		public override bool TryBuildPage(PageRequest i)
		{
			if (!base.TryBuildPage(i))
			{
				return false;
			}
			ControlFactory controls = MenuPanels.Create(this);
			MenuPanels.AddLabel(controls, title, 40f);
			for (int index = 0; offerLanguages && index < Localization.Count() && index < 8; index++)
			{
				int language = index;
				TextBox button = MenuPanels.AddButton(controls, Localization.HasNativeName(index) ? Localization.GetNativeName(index) : Localization.GetName(index), 80f + index * 40f, () => Localization.Select(language));
				if (flags != null && flags.GetCell(index, out TexCoords cell))
				{
					button.SetImage(flags.GetImage(), 0);
					button.SetImageCoords(in cell);
				}
			}
			MenuPanels.AddButton(controls, StringTable.BackLabel(), 420f, () => aJR.A(ScreenHost.MainKind, null));
			return true;
		}
	}

	/// <summary>The panel of a menu page: the whole 640 by 480 layout, owned by the page, with a column of rows.</summary>
	internal static class MenuPanels
	{
		/// <summary>The page's panel (made the first time), emptied; its controls are added through the factory returned.</summary>
		internal static ControlFactory Create(PageBase page)
		{
			Panel.PanelOptions options = new Panel.PanelOptions { Width = 640f, Height = 480f };
			Panel panel = page.aJR.GetFactory().CreatePage(page.GetType().FullName).CreatePanel(page.GetType().Name, in options);
			panel.SetOwner(page);
			panel.Controls().Clear();
			return panel.Controls();
		}

		internal static TextBox AddLabel(ControlFactory controls, string text, float y)
		{
			return controls.CreateTextBox(null, TextBox.Slot.Slot1, StringTable.GetString334(), text, 120f, y, 400f, 30f);
		}

		internal static TextBox AddButton(ControlFactory controls, string text, float y, Action pressed)
		{
			TextBox button = controls.CreateTextBox(null, TextBox.Slot.Slot1, StringTable.GetString334(), text, 170f, y, 300f, 35f);
			button.SetInteractive(true);
			button.SetClickHandler(_ => pressed(), false);
			return button;
		}
	}

	/// <summary>A page of the table's flow: built by the menu pages' helper, rebuilt by Refresh while it is shown.</summary>
	public abstract class TablePage : cV
	{
		protected readonly TableController table;
		public readonly ActionArgs Key;

		protected TablePage(PageRequest view, HostContext host, TableController table, ActionArgs key) : base(view, host)
		{
			this.table = table;
			Key = key;
			host?.Register(key, this);
		}

		/// <summary>Builds the page again when it is the one shown, so it shows the table's values of now.</summary>
		public void Refresh()
		{
			if (aJr != null && aJr.IsShown(Key))
				aJr.Rebuild();
		}
	}

	/// <summary>
	/// The page after a game (FlowController.bsS) or a round (bss): play on (the next round or a
	/// new game) or quit the series to the table's menu.
	/// </summary>
	public class de : TablePage
	{
		public de(PageRequest view, HostContext host, TableController table, ActionArgs key) : base(view, host, table, key)
		{
		}

		public override bool TryBuildPage(PageRequest request)
		{
			if (!base.TryBuildPage(request))
				return false;
			ControlFactory controls = MenuPanels.Create(this);
			MenuPanels.AddButton(controls, StringTable.bmm(), 340f, () => Continue(true));
			MenuPanels.AddButton(controls, StringTable.bbu(), 390f, () => { table.SetInteractive(true, false); Quit(); });
			return true;
		}

		/// <summary>Plays on: newGame starts a new game, otherwise the saved one goes on.</summary>
		public void Continue(bool newGame) => table.GetFlow().GetTransition().Restart(newGame);
		public void A(bool newGame) => Continue(newGame);

		public void j() => Refresh();

		/// <summary>
		/// Leaves to the table's menu. The in-game bar's exit (GameHudScreen.PerformExit) and this
		/// page's lower button call this after the round is completed, which leaves the table (its
		/// menu draws no cards), so it asks for no end of the series: that one, left set, would
		/// keep the next game's bar unbuilt (GameHudScreen.Build) until a later round's end.
		/// </summary>
		public void Quit()
		{
			aJr?.Open(App.Layouts.FlowController.bsr, null);
		}
		public void g() => Quit();
	}

	/// <summary>The games played (FlowController.n().a).</summary>
	public class dJ : TablePage
	{
		public static readonly ActionArgs PageKey = new ActionArgs(nameof(dJ));

		public dJ(PageRequest view, HostContext host, TableController table) : base(view, host, table, PageKey)
		{
		}
	}

	/// <summary>The log of the game in play (FlowController.n().A): refreshed after a profile loads and when the background changes.</summary>
	public class di : TablePage
	{
		public static readonly ActionArgs PageKey = new ActionArgs(nameof(di));

		public di(PageRequest view, HostContext host, TableController table) : base(view, host, table, PageKey)
		{
		}

		public void K() => Refresh();
		public void L() => Refresh();
	}

	/// <summary>The players' scores (FlowController.N().a): refreshed when the table restarts.</summary>
	public class dU : TablePage
	{
		public static readonly ActionArgs PageKey = new ActionArgs(nameof(dU));

		public dU(PageRequest view, HostContext host, TableController table) : base(view, host, table, PageKey)
		{
		}

		public void X() => Refresh();
	}

	/// <summary>The statistics of the game in play (FlowController.N().A): refreshed when a game ends.</summary>
	public class du : TablePage
	{
		public static readonly ActionArgs PageKey = new ActionArgs(nameof(du));

		public du(PageRequest view, HostContext host, TableController table) : base(view, host, table, PageKey)
		{
		}

		public void r() => Refresh();
	}

	/// <summary>
	/// The player's name before play (NavigationRequest.UX: the menu's start hands it an empty name,
	/// the online pages the profile's): OK loads the profile of that name, or makes it, and hands it
	/// to the table (UserFileManager.OnSlotSaved, TableController.BeginGame), which then shows its menu.
	/// </summary>
	public class PlayerNamePage : cV
	{
		public static readonly ActionArgs PageKey = new ActionArgs(nameof(PlayerNamePage));

		private readonly ScreenHost host;

		private TextBox nameBox;

		public PlayerNamePage(PageRequest view, HostContext context, ScreenHost host) : base(view, context)
		{
			this.host = host;
			context.Register(PageKey, this);
		}

		public override bool TryBuildPage(PageRequest i)
		{
			if (!base.TryBuildPage(i))
			{
				return false;
			}
			ControlFactory controls = MenuPanels.Create(this);
			nameBox = controls.CreateEditBox(null, null, new Dimension(170f, 200f, 300f, 35f), StringTable.GetString334());
			MenuPanels.AddButton(controls, StringTable.GetStartText(), 300f, Confirm);
			MenuPanels.AddButton(controls, StringTable.BackLabel(), 420f, () => aJR.A(ScreenHost.MainKind, null));
			return true;
		}

		public override void OnDataChanged(object data) => nameBox?.SetText(data as string);

		private void Confirm()
		{
			string name = nameBox?.GetText();
			UserFileManager files = host.GetSession().Screen;
			bool recreated = false;
			if (CardUtil.A(name) || files == null)
			{
				return;
			}
			// DeleteProfile only tells whether the profile file exists.
			SaveSlot slot = files.DeleteProfile(name) && files.TryLoadProfile(name, name, false, out _, out _, out recreated, out SaveSlot loaded) ? loaded : files.CreateSlot(name, name, System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName);
			if (slot != null)
			{
				host.TryInvokeHandler(slot, recreated, false);
			}
		}

		public override void ClearControls() => nameBox = null;
	}

	/// <summary>Where the menus go: play (the player's name, then the table's menu), and the online sign-in and back from it.</summary>
	public static class NavigationRequest
	{
		/// <summary>Play: the player's name (a profile), then the table's menu.</summary>
		public static readonly ActionArgs UX = PlayerNamePage.PageKey;
		/// <summary>The login options, shown on their own (ConnectionScreen's login button once signed in).</summary>
		public static readonly ActionArgs uA = AppState.cb;
		/// <summary>Back from the online pages to the table's menu.</summary>
		public static readonly ActionArgs ua = App.Layouts.FlowController.bsr;
	}

	/// <summary>The menus' say over the music: stopped, going on, or starting over (FlowController plays it).</summary>
	public static class MusicController
	{
		private static bool stopped;
		private static bool restart;

		/// <summary>The music starts over from its beginning.</summary>
		public static void Restart()
		{
			stopped = false;
			restart = true;
		}
		public static void C() => Restart();

		/// <summary>The music goes on.</summary>
		public static void Resume() => stopped = false;
		public static void b() => Resume();

		/// <summary>No music.</summary>
		public static void Stop() => stopped = true;
		public static void c() => Stop();

		public static bool IsStopped() => stopped;

		/// <summary>Whether the music is to start over (asked once: the request is then dropped).</summary>
		public static bool TakeRestart()
		{
			bool value = restart;
			restart = false;
			return value;
		}
	}

	/// <summary>The pages the table's keys ask for: the decks (aP.tN) and the backgrounds (G.bB).</summary>
	public static class aP
	{
		/// <summary>The deck of cards chosen for the table.</summary>
		public static readonly ActionArgs tN = new ActionArgs(nameof(tN));
	}

	public static class G
	{
		/// <summary>The table backgrounds.</summary>
		public static readonly ActionArgs bB = new ActionArgs(nameof(bB));
	}
}
