using System.IO;
using CardGame2;
using CardsCore;
using Xunit;

public class GameStateTests
{
    static T RoundTrip<T>(T value)
    {
        using var stream = new MemoryStream();
        ProtoBuf.Serializer.Serialize(stream, value);
        stream.Position = 0;
        return ProtoBuf.Serializer.Deserialize<T>(stream);
    }

    static CardRules.GameState DealtState()
    {
        var state = default(CardRules.GameState);
        state.Reset();
        state.SeatCount = 4; state.Dealer = 2; state.Score = 100; state.IsStarted = true;
        var deck = new CardAtomGroup("deck");
        deck.Fill(52, true);
        deck.Shuffle(true, 7, false);
        for (int seat = 0; seat < 4; seat++)
        {
            state.Players[seat].SetName("seat" + seat);
            state.Players[seat].Score.Value3 = (sbyte)(seat * 5);
            for (int c = 0; c < 13; c++)
            {
                CardAtom card = deck.Cards[seat * 13 + c];
                state.Hands[seat].FirstSet.Group.Add(new CardBasic { Suit = card.Suit, Rank = card.Rank }, true);
            }
            state.Current.Entries[seat].Card = new CardBasic { Suit = Cards.Suit.Clubs, Rank = Cards.Rank.Two };
        }
        return state;
    }

    [Fact]
    public void GameStatePlayerAndTrickSaveAndLoadEqual()
    {
        CardRules.GameState state = DealtState();
        CardRules.GameState loaded = RoundTrip(state);

        Assert.True(loaded.IsEqualTo(state));
        Assert.True(RoundTrip(state.Players[2]).IsEqualTo(state.Players[2]));
        Assert.True(RoundTrip(state.Current).IsEqualTo(state.Current));

        loaded.Hands[3].FirstSet.Group.RemoveAt(0, true);
        Assert.False(loaded.IsEqualTo(state));
    }

    [Fact]
    public void NameOfMoreThanTwentyUtf8BytesKeepsTheWholeCharactersThatFit()
    {
        var player = default(CardRules.PlayerState);
        player.Reset();
        player.SetName(new string('é', 11)); // 22 bytes in UTF-8

        Assert.Equal(new string('é', 10), player.GetName());
    }

    [Fact]
    public void SessionLoadsTheSavedState()
    {
        CardRules.GameState state = DealtState();
        var session = new CardRules.GameSession("table");
        session.Load(RoundTrip(state));

        Assert.True(session.State.IsEqualTo(state));
    }

    [Fact]
    public void RecordedRowSavesAndLoadsEqual()
    {
        var row = new CardGame.CardRow(null) { StartIndex = 3, SelectedIndex = 1 };
        row.Cards = new CardBasicGroup(13, "row", false);
        row.Cards.Add(new CardBasic { Suit = Cards.Suit.Spades, Rank = Cards.Rank.Queen }, true);
        row.Cards.Add(new CardBasic { Suit = Cards.Suit.Hearts, Rank = Cards.Rank.AceHigh }, true);

        CardGame.CardRow loaded = RoundTrip(row);

        Assert.True(CardBasicGroup.AreEqual(loaded.Cards, row.Cards, false, true, true, true, "row"));
        Assert.Equal(3, loaded.StartIndex);
        Assert.Equal(1, loaded.SelectedIndex);
    }
}
