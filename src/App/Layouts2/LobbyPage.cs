using App.Chat;
using App.Layouts;
using CardGame;
using StringResources;
using TextBox = CardGame.TextBox;

namespace App.Layouts2
{
	/// <summary>
	/// The online lobby (AppState.cc, where ConnectionScreen goes once the player panel is logged in,
	/// and cC before): the players the lobby knows with their count (PlayerPanel.Bind), hosting a
	/// match, joining the match of the player picked in the list, and back to the table's menu. The
	/// match screen (FlowController.bsZ) shows once the board has set the match up
	/// (GameScreen.OnMatchSetup).
	/// </summary>
	public class LobbyPage : TablePage
	{
		private HoverInfo players;

		public LobbyPage(PageRequest view, HostContext host, TableController table) : base(view, host, table, AppState.cc)
		{
			host.Register(AppState.cC, this);
		}

		public override bool TryBuildPage(PageRequest request)
		{
			if (!base.TryBuildPage(request))
				return false;
			ControlFactory controls = MenuPanels.Create(this);
			TextBox count = MenuPanels.AddLabel(controls, null, 40f);
			players = controls.CreateHover(null, null, 170f, 80f, 300f, 200f);
			players.SetSelectionMode(false, true, false, true, 0, false, null);
			table.GetPlayerPanel()?.Bind(players, count);
			MenuPanels.AddButton(controls, null, 300f, () => table.GetGameInterface()?.HostMatch());
			MenuPanels.AddButton(controls, null, 350f, Join);
			MenuPanels.AddButton(controls, StringTable.BackLabel(), 420f, () => aJR.A(NavigationRequest.ua, null));
			return true;
		}

		/// <summary>Joins the match the player picked in the list hosts.</summary>
		private void Join()
		{
			PlayerPanel panel = table.GetPlayerPanel();
			int row = players?.GetSelectedRow() ?? -1;
			if (panel != null && row >= 0 && row < panel.GetPlayers().Count)
				table.GetGameInterface()?.JoinMatch(panel.GetPlayers()[row]);
		}

		public override void ClearControls()
		{
			table.GetPlayerPanel()?.Bind(null, null);
			players = null;
		}
	}
}
