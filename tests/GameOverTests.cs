using System.Linq;
using App.Layouts;
using CardGame;
using CardGame2;
using CardsCore;
using Xunit;

[Collection("Headless")]
public class GameOverTests
{
    // A whole game of the shortest length (50 points) against the computer seats: at the end the
    // game-over page is asked for, and the host shows it on its next frame. Its lower button leaves
    // the table as the in-game bar's exit does: the table's menu, no table under it.
    [Fact]
    public void FinishedGameShowsTheGameOverPageOnTheNextFrameAndItsQuitLeavesTheTable()
    {
        TableController table = Headless.StartWithComputerPlayers("jane");
        HeartsRules rules = table.GetHeartsRules();
        rules.Presets.GetRules(false).Cell1 = 0;
        Headless.DealGame(table);
        for (int frame = 0; frame < 30000 && table.GetView().J() != FlowController.bsS; frame++)
            Headless.PlayFrame(table, rules);
        HostContext host = table.GetFlow();

        Assert.True(rules.GetSession().GameOver);
        Assert.Equal(FlowController.bsS, table.GetView().J());
        Assert.NotEqual(FlowController.bsS, host.h());
        Assert.True(table.TryFinishTrick());
        Assert.Equal(FlowController.bsS, host.h());

        table.GetView().GetFactory().GetPanels(host.CurrentPage).SelectMany(panel => panel.Items).Last().Click();
        Assert.Equal(TableController.TableState.Starting, table.GetState());
        Assert.True(table.TryFinishTrick());
        Assert.Equal(FlowController.bsr, host.h());
    }

    // Hands against the computer seats until one ends in a claim (its leader sure to take every
    // trick left, with a trick on the table): the hand's record replays to the game's won piles,
    // and each of its 13 tricks has its entry.
    [Fact]
    public void ClaimedHandReplaysToTheGamesWonPiles()
    {
        for (int game = 0; game < 8; game++)
        {
            TableController table = Headless.StartWithComputerPlayers("claire" + game);
            HeartsRules rules = table.GetHeartsRules();
            Headless.DealGame(table);
            ref CardGame2.CardRules.GameState state = ref rules.d();
            for (int frame = 0; frame < 30000 && !rules.GetSession().GameOver; frame++)
            {
                Headless.PlayFrame(table, rules);
                if (state.Trump < CardGame2.CardRules.CardRank.Rank5 || state.Current.Entries[state.Current.Lead].Order != 1)
                    continue;
                var replay = default(CardGame2.CardRules.GameState);
                Assert.True(rules.GetHost().GetObserver().FastForward(ref replay));
                Assert.Equal(13, state.Current.Turn);
                for (int seat = 0; seat < 4; seat++)
                    Assert.True(CardBasicGroup.AreEqual(replay.Hands[seat].FourthSet.bZP, state.Hands[seat].FourthSet.bZP, true, false, false, true, "won"));
                return;
            }
        }
        Assert.Fail("no hand was claimed");
    }
}
