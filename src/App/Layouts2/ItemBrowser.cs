using System.Collections.Generic;
using App.Display;
using App.Layouts;
using App.Packing;
using CardGame;
using Layouts;
using StringResources;
using TextBox = CardGame.TextBox;
using LayoutBuilder = CardGame.LayoutBuilder;

namespace App.Layouts2
{
	/// <summary>
	/// The browser of the game's extra content (today one entry: the decks pack, described by
	/// CardGame.CardRules): a row per entry, the chosen entry's description, and its button. An
	/// entry that has its action (the pack is activated) opens the page named by its ActionCode;
	/// one that has not is bought: the purchase goes to the platform store (outside the program),
	/// and the page waits until CardRules.CanPlayCard reports it completed, then lists the entry
	/// again.
	/// </summary>
	public class ItemBrowser : ScreenBase
	{
		/// <summary>The kind of the decks-pack entry.</summary>
		public static readonly ActionArgs DecksPack = new ActionArgs(nameof(DecksPack));

		/// <summary>One entry of the browser.</summary>
		public class BrowserItem
		{
			public ActionArgs Kind;
			public char Prefix;
			public char Suffix;
			/// <summary>The store's code of the entry.</summary>
			public string Code;
			/// <summary>The name of the page the entry's action opens (its ActionArgs key), also the button's caption.</summary>
			public string ActionCode;
			public string Title;
			public string Subtitle;
			public List<string> Lines;
			/// <summary>The entry's action is available (the content is owned and activated).</summary>
			public bool HasAction;
		}

		private readonly TableController table;
		private readonly List<BrowserItem> items = new List<BrowserItem>();
		private HoverInfo itemList;
		private TextBox description;
		private TextBox actionButton;
		private BrowserItem purchasing;

		public ItemBrowser(TableController table, FlowController flow, ActionArgs key)
			: base(flow, key)
		{
			this.table = table;
		}

		/// <summary>The entries listed now.</summary>
		public IReadOnlyList<BrowserItem> GetItems() => items;

		/// <summary>The entry waiting for the store to complete its purchase, or null.</summary>
		public BrowserItem GetPendingPurchase() => purchasing;

		/// <summary>Asks every entry of the browser's provider again.</summary>
		public void LoadItems()
		{
			items.Clear();
			for (int index = 0, total = 1; index < total; index++)
			{
				BrowserItem item = CardGame.CardRules.DealCard(table, index, out total);
				if (item != null)
					items.Add(item);
			}
		}

		public override ScreenOptions GetOptions()
		{
			return new ScreenOptions { Columns = 3, Rows = 3, DrawBottomStatus = false };
		}

		public override bool Build(LayoutBuilder builder)
		{
			builder.SetColumn(0, 0.5f);
			builder.SetColumnSize(1, 500f);
			builder.SetColumn(2, 0.5f);
			builder.SetRow(0, 1f);
			builder.SetRowSize(1, 300f);
			builder.SetRow(2, 1f);
			LayoutBuilder grid = builder.SetCellDefinitions(1, 1, 2, 3, null);
			if (grid == null)
				return false;
			grid.SetAllCellOffset();
			grid.SetRowSize(0, 120f);
			grid.SetRow(1, 1f);
			grid.SetRowSize(2, 30f);
			itemList = (HoverInfo)grid.AddHoverList(0, 0, null, new[] { 60, 40 }, null, null, null, StringTable.GetString334(), StringTable.GetString335(), null, OnItemChosen, new LayoutBuilder.ElementOptions { ColumnSpan = 2 })?.Control;
			description = grid.AddLabel(0, 1, null, null, StringTable.GetString334(), StringTable.GetString335(), Font.Palette.Left, null, new LayoutBuilder.ElementOptions { ColumnSpan = 2 })?.Control;
			description?.SetWordWrap(true);
			actionButton = grid.AddButton(0, 2, null, OnAction, null, StringTable.GetString334(), StringTable.GetString335(), null, false, true, null)?.Control;
			grid.AddButton(1, 2, StringTable.BackLabel(), Close, null, StringTable.GetString334(), StringTable.GetString335(), null, false, false, null);
			return itemList != null;
		}

		public override void OnDataChanged(object data)
		{
			LoadItems();
			FillList();
		}

		/// <summary>While a purchase is pending, the store's answer is checked once a frame.</summary>
		public override void OnUpdate()
		{
			if (purchasing != null && CardGame.CardRules.CanPlayCard(table, purchasing))
			{
				purchasing = null;
				LoadItems();
				FillList();
			}
		}

		public override void ResetState(ActionArgs? next)
		{
			itemList = null;
			description = null;
			actionButton = null;
		}

		private void FillList()
		{
			if (itemList == null)
				return;
			int selected = itemList.GetSelectedRow();
			itemList.ClearRows();
			foreach (BrowserItem item in items)
				itemList.AddRow(new[] { item.Title, item.Subtitle }, false);
			itemList.SelectRow(selected >= 0 && selected < items.Count ? selected : items.Count > 0 ? 0 : -1, 0, true, 0);
			ShowItem();
		}

		private BrowserItem GetChosen() => ListUtil.GetAt(items, itemList?.GetSelectedRow() ?? -1, false);

		private void OnItemChosen() => ShowItem();

		/// <summary>The chosen entry's description and button (hidden when nothing is chosen or its purchase is pending).</summary>
		private void ShowItem()
		{
			BrowserItem item = GetChosen();
			description?.SetText(item?.Lines == null ? item?.Subtitle ?? string.Empty : string.Join("\n", item.Lines));
			actionButton?.SetText(item?.ActionCode ?? string.Empty);
			actionButton?.SetVisible(item != null && item != purchasing);
		}

		/// <summary>The chosen entry's button: its action when it has one, else its purchase.</summary>
		private void OnAction()
		{
			BrowserItem item = GetChosen();
			if (item == null)
				return;
			if (item.HasAction)
			{
				GetSession()?.RequestPage(new ActionArgs(item.ActionCode), item);
				return;
			}
			purchasing = item;
			ShowItem();
		}
	}
}
