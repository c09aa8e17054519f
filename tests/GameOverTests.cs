using System.Linq;
using App.Layouts;
using CardGame;
using CardGame2;
using Xunit;

[Collection("Headless")]
public class GameOverTests
{
    // A whole game of the shortest length (50 points) against the computer seats, the player's
    // clicks passing, taking the passed cards and going on after each hand, its cards played for
    // it: at the end the game-over page is asked for, and the host shows it on its next frame. Its
    // lower button leaves the table as the in-game bar's exit does: the table's menu, no table under it.
    [Fact]
    public void FinishedGameShowsTheGameOverPageOnTheNextFrameAndItsQuitLeavesTheTable()
    {
        TableController table = Headless.StartWithComputerPlayers("jane");
        HeartsRules rules = table.GetHeartsRules();
        rules.Presets.GetRules(false).Cell1 = 0;
        Headless.DealGame(table);
        HeartsRules.MainVars session = rules.GetSession();
        for (int frame = 0; frame < 30000 && table.GetView().J() != FlowController.bsS; frame++)
        {
            HeartsRules.PassingVars passing = session.PassingVars;
            bool pass = passing.State == CardPassingController.PassingPhase.Passing && passing.Players[0].NumCardsPassed < 3 && passing.Players[0].UndoLastPassedCard == 0 && !table.GetDeck().IsLaneActive(0);
            bool handOver = session.PlayingVars.EndRoundState == RoundController.EndState.Won || session.PlayingVars.EndRoundState == RoundController.EndState.Lost;
            if (pass)
                passing.HoverCard = 0;
            if (pass || passing.State == CardPassingController.PassingPhase.Reveal || handOver)
                rules.OnClick(0, true);
            rules.Play.PlayForPlayer();
            Headless.Step(table, rules, 1);
        }
        HostContext host = table.GetFlow();

        Assert.True(session.GameOver);
        Assert.Equal(FlowController.bsS, table.GetView().J());
        Assert.NotEqual(FlowController.bsS, host.h());
        Assert.True(table.TryFinishTrick());
        Assert.Equal(FlowController.bsS, host.h());

        table.GetView().GetFactory().GetPanels(host.CurrentPage).SelectMany(panel => panel.Items).Last().Click();
        Assert.Equal(TableController.TableState.Starting, table.GetState());
        Assert.True(table.TryFinishTrick());
        Assert.Equal(FlowController.bsr, host.h());
    }
}
