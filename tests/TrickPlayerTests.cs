using System.Collections.Generic;
using System.Linq;
using CardGame2;
using CardsCore;
using Xunit;
using Suit = CardsCore.Cards.Suit;
using Rank = CardsCore.Cards.Rank;

public class TrickPlayerTests
{
    // Seat 0 holds the two of clubs; seat 1 holds clubs, hearts and the queen of spades.
    static TrickPlayer.DealInput Deal()
    {
        var input = new TrickPlayer.DealInput
        {
            playerCount = 4, rules = new TrickPlayer.RulesConfig(), options = new TrickPlayer.OptionsConfig(),
            seatConfigs = Enumerable.Range(0, 4).Select(i => new TrickPlayer.SeatInfo { seatName = "seat" + i }).ToArray(),
            handsInput = new CardAtomGroup[4], wonInput = new CardAtomGroup[4], meldsInput = new CardAtomGroup[4],
            secondaryInput = new CardAtomGroup[4], capturedInput = new CardAtomGroup[4], trickHistory = new List<TrickPlayer.TrickInfo>(),
            dealtDeck = new CardAtomGroup("deck"), clearOwnHand = true
        };
        var deck = new List<CardAtom>();
        foreach (Suit suit in new[] { Suit.Clubs, Suit.Hearts, Suit.Spades, Suit.Diamonds })
            for (Rank rank = Rank.Two; rank <= Rank.AceHigh; rank++)
                deck.Add(new CardAtom(suit, rank));
        // Seat n takes every fourth card from n, so seat 0 has the two of clubs and seat 1 the three.
        for (int seat = 0; seat < 4; seat++)
        {
            input.handsInput[seat] = new CardAtomGroup("hand" + seat);
            input.wonInput[seat] = new CardAtomGroup("won" + seat);
            input.meldsInput[seat] = new CardAtomGroup("table" + seat);
            input.secondaryInput[seat] = new CardAtomGroup("taken" + seat);
            input.capturedInput[seat] = new CardAtomGroup("captured" + seat);
            for (int i = seat; i < 52; i += 4)
                input.handsInput[seat].Add(deck[i], true);
        }
        return input;
    }

    [Fact]
    public void PassesThreeDistinctCardsFromItsHand()
    {
        var input = Deal();
        CardAtomGroup pass = new TrickPlayer(input, TrickPlayer.GamePhase.Bidding, 2).SelectPassCards();

        Assert.Equal(3, pass.NumCards);
        Assert.All(pass.Cards, card => Assert.True(input.handsInput[2].Contains(card)));
        Assert.Equal(3, pass.Cards.Select(card => card.ToString()).Distinct().Count());
    }

    [Fact]
    public void LeadsTheTwoOfClubsAndFollowsSuit()
    {
        var input = Deal();
        input.startSeat = 0;
        input.cardsPerSeat = 0;
        CardAtom lead = new TrickPlayer(input, TrickPlayer.GamePhase.Playing, 0).ChooseCard();
        Assert.True(lead.Matches(Suit.Clubs, Rank.Two));

        input.handsInput[0].Remove(lead);
        input.meldsInput[0].Add(lead, true);
        input.cardsPerSeat = 1;
        CardAtom follow = new TrickPlayer(input, TrickPlayer.GamePhase.Playing, 1).ChooseCard();
        Assert.Equal(Suit.Clubs, follow.Suit);
    }

    [Fact]
    public void NoPointsOnTheFirstTrickWhenVoidInTheLedSuit()
    {
        var input = Deal();
        // Seat 1 gives up its clubs for seat 3's diamonds: void in clubs, it must not dump a heart or the queen.
        foreach (CardAtom club in input.handsInput[1].Cards.Where(c => c.Suit == Suit.Clubs).ToList())
        {
            CardAtom diamond = input.handsInput[3].Cards.First(c => c.Suit == Suit.Diamonds);
            input.handsInput[1].Remove(club); input.handsInput[3].Add(club, true);
            input.handsInput[3].Remove(diamond); input.handsInput[1].Add(diamond, true);
        }
        input.handsInput[0].Remove(Suit.Clubs, Rank.Two);
        input.meldsInput[0].Add(new CardAtom(Suit.Clubs, Rank.Two), true);
        input.startSeat = 0;
        input.cardsPerSeat = 1;

        CardAtom card = new TrickPlayer(input, TrickPlayer.GamePhase.Playing, 1).ChooseCard();
        Assert.NotEqual(Suit.Hearts, card.Suit);
        Assert.False(card.Matches(Suit.Spades, Rank.Queen));
    }

    [Fact]
    public void ShotMoonAsksHowToScoreAndOthersAreNotAsked()
    {
        var input = Deal();
        // Seat 2 took every trick: all hands are played out.
        for (int trick = 0; trick < 13; trick++)
        {
            var info = new TrickPlayer.TrickInfo { leaderSeat = 2, winnerSeat = 2, trickCards = new CardAtomGroup("trick") };
            for (int seat = 0; seat < 4; seat++)
            {
                CardAtom card = input.handsInput[seat].TakeFirst(false);
                info.trickCards.Add(card, false);
                input.secondaryInput[2].Add(card, false);
            }
            input.trickHistory.Add(info);
        }

        sbyte? choice = new TrickPlayer(input, TrickPlayer.GamePhase.Scoring, 2).DecideRoundType();
        Assert.True(choice == 0 || choice == 1);
        Assert.Null(new TrickPlayer(input, TrickPlayer.GamePhase.Scoring, 1).DecideRoundType());
    }

    [Fact]
    public void SelfPlayEndsWhenASeatReachesTheTarget()
    {
        var options = new TrickPlayer.OptionsConfig();
        short[] totals = GameSimulator.Simulate(4, new TrickPlayer.RulesConfig(), options, null);

        Assert.NotNull(totals);
        Assert.Contains(totals, total => total >= options.targetScoreOption);
    }

    [Fact]
    public void OneRoundHandsOutAllTwentySixPointsOrAShotMoon()
    {
        short[] round = GameSimulator.Simulate(4, new TrickPlayer.RulesConfig(), new TrickPlayer.OptionsConfig(), null, singleRound: true);

        Assert.Contains(round.Sum(points => points), new[] { 26, 78, -26 });
    }
}
