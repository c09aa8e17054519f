using System.Collections.Generic;
using System.Linq;
using App.Display;
using App.Layouts;
using TextBox = CardGame.TextBox;
using CardGame;
using CardGame2;
using Layouts;
using StringResources;
using Xunit;

// The table's menu, its popups and the in-game bar, pressed as the player does.
[Collection("Headless")]
public class TableMenuTests
{
    static TableController TableMenu(string profile)
    {
        TableController table = Headless.StartTable();
        Headless.OpenProfile(table, profile);
        Assert.True(table.GetFlow().Open(FlowController.bsr, null));
        return table;
    }

    static List<TextBox> Shown(TableController table, PageBase page) => table.GetView().GetFactory().GetPanels(page).SelectMany(panel => panel.Items).ToList();

    [Fact]
    public void StartOnTheTableMenuPlaysTheSavedGameOn()
    {
        TableController table = TableMenu("hana");
        HeartsRules rules = Headless.DealGame(table);
        CardGame2.CardRules.GameState dealt = rules.d();
        Assert.True(rules.SaveGame(true, null));
        rules.Reset(); // the window closed: the game is only in its save

        Shown(table, table.GetFlow().CurrentPage).Single(control => control.GetText() == StringTable.bMa()).Click();
        Headless.DealGame(table); // the transition's next frame begins the game

        Assert.True(rules.HasSavedGame(null, false));
        Assert.True(rules.d().IsEqualTo(dealt));
    }

    [Fact]
    public void PressOnTheNameRowOpensTheSavedGamesList()
    {
        TableController table = TableMenu("ivan");

        Shown(table, table.GetFlow().CurrentPage).Single(control => control.IsEditable).Click();

        Assert.True(table.GetFlow().IsShown(SavePages.SavedGames));
    }

    [Fact]
    public void EscapeClosesTheExitPromptUnanswered()
    {
        TableController table = TableMenu("jade");
        bool quit = false;
        table.Game.Yh = () => quit = true;
        var escape = new az.InputEvent { BZV = az.A.KeyDown, BZX = InputKey.Escape };

        Assert.False(table.GetView().IsPopupOpen());
        table.HandleInput(in escape);
        Assert.True(table.GetView().IsPopupOpen());
        table.HandleInput(in escape);

        Assert.False(table.GetView().IsPopupOpen());
        Assert.False(quit);
    }

    [Fact]
    public void InGameBarMenuLiesOnTheCanvas()
    {
        TableController table = TableMenu("kira");
        table.InitializeGame(); // the game interface the bar asks about, as the profile's load steps make it
        Headless.DealGame(table);
        table.GetRoundData(true).btx.bTL = true; // both of the bar's labels shown
        table.GetRoundData(true).btx.bTM = 1;
        Assert.True(table.GetFlow().Open(FlowController.bsR, null));

        App.Layouts2.GameHudScreen hud = table.GetFlow().GetHud();
        hud.SubscribeEvents();

        var panels = table.GetView().GetFactory().GetPanels(hud);
        Assert.True(panels.Count > 1);
        Assert.All(panels.Select(panel => panel.GetScreenArea()), area => Assert.True(area.X >= 0f && area.X + area.W <= DeviceProfile.CanvasWidth && area.Y >= 0f && area.Y + area.H <= DeviceProfile.CanvasHeight));
        TextBox Label(string name) => (TextBox)typeof(App.Layouts2.GameHudScreen).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(hud);
        Assert.True(Label("secondaryLabel").Bounds.Y >= Label("clockLabel").Bounds.Y + Label("clockLabel").Bounds.H);
    }

    [Fact]
    public void TabInPlayOpensTheLoginOptionsWhoseCloseControlGoesBackToTheSameGame()
    {
        TableController table = TableMenu("mona"); // the in-game bar stays off: leaving it needs the renderer
        table.InitializeGame();
        HeartsRules rules = Headless.DealGame(table);
        CardGame2.CardRules.GameState before = rules.d();
        before.CopyFrom(in rules.d());

        var tab = new az.InputEvent { BZV = az.A.KeyDown, BZX = InputKey.Tab };
        table.HandleInput(in tab);
        Assert.True(table.GetFlow().IsShown(App.Layouts2.PortState.To));
        Shown(table, table.GetFlow().CurrentPage).Single(control => control == control.T().GetCancelButton()).Click();
        table.GetFlow().Update(); // the transition's next frame

        Assert.True(table.GetFlow().IsShown(FlowController.bsR));
        Assert.Equal(TableController.TableState.Playing, table.GetState());
        Assert.True(rules.d().IsEqualTo(before));
    }

    [Fact]
    public void RulesPopupHoldsItsButtons()
    {
        TableController table = TableMenu("lena");

        table.GetFlow().GetRules().OpenPanel();

        Panel popup = table.GetView().Popup;
        Assert.All(popup.Items, control => Assert.True(control.Bounds.X >= 0f && control.Bounds.X + control.Bounds.W <= popup.Options.Width && control.Bounds.Y + control.Bounds.H <= popup.Options.Height));
    }
}
