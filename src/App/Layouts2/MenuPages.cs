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

		/// <summary>Back to the menu, which then loads the profile.</summary>
		private void Load(string name)
		{
			aJR.A(ScreenHost.MainKind, null);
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
			return controls.CreateTextBox(null, TextBox.Slot.Slot1, null, text, 120f, y, 400f, 30f);
		}

		internal static TextBox AddButton(ControlFactory controls, string text, float y, Action pressed)
		{
			TextBox button = controls.CreateTextBox(null, TextBox.Slot.Slot1, null, text, 170f, y, 300f, 35f);
			button.SetInteractive(true);
			button.SetClickHandler(_ => pressed(), false);
			return button;
		}
	}
}
