using System.Linq;
using App.Layouts;
using CardGame;
using CardGame2;
using Xunit;

[Collection("Headless")]
public class PassingTests
{
    // A game against the computer seats, dealt and played frame by frame until the seats pass.
    static TableController DealToPassing(string name)
    {
        TableController table = Headless.StartWithComputerPlayers(name);
        HeartsRules rules = Headless.DealGame(table);
        for (int i = 0; i < 400 && rules.GetSession().PassingVars.State != CardPassingController.PassingPhase.Passing; i++)
            Headless.Step(table, rules, 1);
        return table;
    }

    // A take-back asked for while the next card is still moving to the pass pile (a click on the
    // pile right after passing) takes back that card once it lands: the count, the list of cards
    // to pass and the pile agree, so the pass sent has no card twice.
    [Fact]
    public void UndoAskedWhileACardMovesTakesThatCardBack()
    {
        TableController table = DealToPassing("hank");
        HeartsRules rules = table.GetHeartsRules();
        HeartsRules.MainVars session = rules.GetSession();
        HeartsRules.PassingPlayerVars player = session.PassingVars.Players[0];
        CardsCore.CardGroup pile = rules.Seats.Groups[0].PassPile;

        for (int pass = 0; pass < 2; pass++)
        {
            for (int i = 0; i < 400 && table.GetDeck().IsLaneActive(0); i++)
                Headless.Step(table, rules, 1);
            session.PassingVars.HoverCard = 0;
            Assert.True(rules.aQm.HandleCardClick(0, true, true));
        }
        rules.Execute(HeartsRules.Command.UndoPass, null);
        for (int i = 0; i < 400 && (table.GetDeck().HasActiveLane() || player.UndoLastPassedCard != 0); i++)
            Headless.Step(table, rules, 1);

        Assert.Equal(1, player.NumCardsPassed);
        Assert.Equal(1, pile.Info.NumCards);
        Assert.True(pile.Cards[0].Matches((CardsCore.Cards.Suit)player.CardsToPass[0].Suit, (CardsCore.Cards.Rank)player.CardsToPass[0].Rank));
    }

    // A game saved while the seats pass and loaded from the saved-games list: the passes made go
    // back to the hands and every seat passes again, so the passing ends.
    [Fact]
    public void GameSavedWhilePassingPassesAgainWhenLoaded()
    {
        TableController table = DealToPassing("iris");
        HeartsRules rules = table.GetHeartsRules();
        HeartsRules.MainVars session = rules.GetSession();
        session.PassingVars.HoverCard = 0;
        Assert.True(rules.aQm.HandleCardClick(0, true, true));
        Headless.Step(table, rules, 30);
        Assert.True(rules.SaveGame(true, null));
        rules.Reset();

        Headless.PickFirstSavedGame(table, out _).Single(control => control.GetText() == StringResources.StringTable.LoadLabel()).Click();
        Assert.Equal(13, rules.d().Hands[0].FirstSet.Group.NumCards);

        for (int pass = 0; pass < 3; pass++)
        {
            for (int i = 0; i < 400 && (table.GetDeck().IsLaneActive(0) || session.PassingVars.State != CardPassingController.PassingPhase.Passing); i++)
                Headless.Step(table, rules, 1);
            session.PassingVars.HoverCard = 0;
            rules.aQm.HandleCardClick(0, true, true);
        }
        for (int i = 0; i < 2000 && session.PassingVars.State == CardPassingController.PassingPhase.Passing; i++)
            Headless.Step(table, rules, 1);
        Assert.NotEqual(CardPassingController.PassingPhase.Passing, session.PassingVars.State);
    }

    // In a game resumed from its save by the table's menu's Start, a card passed by a click, then
    // the in-game bar's menu button pressed twice (its menu opens and closes, the button keeps the
    // bar's focus): Right raises a card and Enter passes it (HeartsRules.OnKey), as in a new game.
    [Fact]
    public void RightAndEnterPassInAResumedGameAfterAClickAndTheBarsMenu()
    {
        TableController table = Headless.StartWithComputerPlayers("nora");
        Assert.True(table.GetFlow().Open(FlowController.bsr, null));
        table.InitializeGame();
        HeartsRules rules = Headless.DealGame(table);
        Assert.True(rules.SaveGame(true, null));
        rules.Reset();
        table.GetView().GetFactory().GetPanels(table.GetFlow().CurrentPage).SelectMany(panel => panel.Items).Single(control => control.GetText() == StringResources.StringTable.bMa()).Click();
        Headless.DealGame(table);
        Assert.True(table.GetFlow().Open(FlowController.bsR, null)); // the in-game bar, as the transition shows it
        HeartsRules.PassingPlayerVars player = rules.GetSession().PassingVars.Players[0];
        void WaitForTheHand()
        {
            for (int i = 0; i < 400 && !(rules.GetSession().PassingVars.State == CardPassingController.PassingPhase.Passing && rules.CanInteract(false)); i++)
                Headless.Step(table, rules, 1);
        }

        WaitForTheHand();
        Headless.Send(table, App.Display.az.A.PointerMove, 320f, 430f); // over the hand
        Headless.Send(table, App.Display.az.A.PointerDown, 320f, 430f);
        Headless.Send(table, App.Display.az.A.PointerUp, 320f, 430f);
        for (int press = 0; press < 2; press++)
            Headless.Send(table, App.Display.az.A.PointerDown, 600f, 460f);
        WaitForTheHand();
        Headless.Send(table, App.Display.az.A.PointerMove, 320f, 300f); // off the hand
        Headless.Send(table, App.Display.az.A.KeyDown, key: Layouts.InputKey.Right);
        Headless.Send(table, App.Display.az.A.KeyDown, key: Layouts.InputKey.Enter);
        Headless.Step(table, rules, 60);

        Assert.Equal(2, player.NumCardsPassed);
    }

    // A face-down card put in at the third place of a face-up hand (as a received card is put in
    // order) lands there face down, and the hand's other cards keep their faces.
    [Fact]
    public void CardPutInAmongAHandLandsAtItsPlaceAndLeavesTheOtherFaces()
    {
        TableController table = DealToPassing("jade");
        HeartsRules rules = table.GetHeartsRules();
        CardsCore.CardGroup from = rules.Seats.Groups[1].Hand, hand = rules.Seats.Groups[0].Hand;
        CardsCore.Card moved = new CardsCore.Card(from.Last(true), false);
        for (int i = 0; i < 400 && table.GetDeck().HasActiveLane(); i++)
            Headless.Step(table, rules, 1);
        table.GetDeck().SetActiveSlot(0);

        Assert.True(table.GetDeck().MoveCard(from, from.f() - 1, hand, 2, null, 2f, null));
        for (int i = 0; i < 400 && table.GetDeck().IsLaneActive(0); i++)
            table.GetDeck().Update();

        Assert.Equal(14, hand.Info.NumCards);
        Assert.True(hand.Cards[2].Matches(moved.Suit, moved.Rank) && !hand.Cards[2].FaceUp);
        Assert.All(hand.Cards.Take(14).Where((card, i) => i != 2), card => Assert.True(card.FaceUp));
    }
}
