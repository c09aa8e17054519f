/*
 * Runs simulated games of a trick-taking card game and supplies small card checks used around it.
 * The extension classes test single cards and card groups for hearts, spades and the queen of
 * spades, and pick a card by mode. SuitCounts is a protobuf-serializable set of nine small
 * counters. GameSimulator.Simulate checks its arguments, builds one DealInput that is reused for
 * every round, and calls PlayRound until a seat reaches the target score. PlayRound deals, passes,
 * plays tricks through TrickPlayer and scores. Logging switches live in static fields set by
 * Simulate and read by the log helpers, and any failure returns null up the chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Packing;
using Layouts;
using StringResources;
using static App.Packing.Logger;

namespace CardGame2
{
    /// <summary>
    /// Checks on a single card. Each method reports a null card through ReportNull and answers
    /// false rather than throwing.
    /// </summary>
    public static class CardAtomExtensions
    {
        public static bool IsHearts(this CardsCore.CardAtom card)
        {
            if (card == null)
            {
                ReportNull(null);
                return false;
            }
            return card.Suit == CardsCore.Cards.Suit.Hearts;
        }

        public static bool IsSpades(this CardsCore.CardAtom card)
        {
            if (card == null)
            {
                ReportNull(null);
                return false;
            }
            return card.Suit == CardsCore.Cards.Suit.Spades;
        }

        /// <summary>
        /// Matches on suit and rank together, so a queen of any other suit gives false.
        /// </summary>
        public static bool IsQueenOfSpades(this CardsCore.CardAtom card)
        {
            if (card == null)
            {
                ReportNull(null);
                return false;
            }
            return card.Matches(CardsCore.Cards.Suit.Spades, CardsCore.Cards.Rank.Queen);
        }

        /// <summary>
        /// A penalty card is any heart or the queen of spades. The null check here means the two
        /// helpers it calls only ever see a non-null card.
        /// </summary>
        public static bool IsPenaltyCard(this CardsCore.CardAtom card)
        {
            if (card == null)
            {
                ReportNull(null);
                return false;
            }
            return IsHearts(card) || IsQueenOfSpades(card);
        }
    }

    /// <summary>
    /// Checks over a whole group. Each method reports a null group through ReportNull and returns
    /// false, or null for PickCard.
    /// </summary>
    public static class CardAtomGroupExtensions
    {
        public static bool HasQueenOfSpades(this CardsCore.CardAtomGroup group)
        {
            if (group == null)
            {
                ReportNull(null);
                return false;
            }
            return group.Contains(CardsCore.Cards.Suit.Spades, CardsCore.Cards.Rank.Queen);
        }

        /// <summary>
        /// Makes two separate lookups and is true if the king or the ace of spades is present, or
        /// both.
        /// </summary>
        public static bool HasKingOrAceOfSpades(this CardsCore.CardAtomGroup group)
        {
            if (group == null)
            {
                ReportNull(null);
                return false;
            }
            if (group.Contains(CardsCore.Cards.Suit.Spades, CardsCore.Cards.Rank.King))
            {
                return true;
            }
            if (group.Contains(CardsCore.Cards.Suit.Spades, CardsCore.Cards.Rank.Ace))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scans the first NumCards entries of Cards and stops at the first heart. An empty group
        /// gives false.
        /// </summary>
        public static bool HasCardInSuitZero(this CardsCore.CardAtomGroup group)
        {
            if (group == null)
            {
                ReportNull(null);
                return false;
            }
            for (int index = 0; index < group.NumCards; index++)
            {
                if (group.Cards[index].Suit == CardsCore.Cards.Suit.Hearts)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the per-card penalty rule to each card in turn, so a group holding only the
        /// queen of spades gives true.
        /// </summary>
        public static bool HoldsPenaltyCard(this CardsCore.CardAtomGroup group)
        {
            if (group == null)
            {
                ReportNull(null);
                return false;
            }
            for (int index = 0; index < group.NumCards; index++)
            {
                if (CardAtomExtensions.IsPenaltyCard(group.Cards[index]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Mode 0 takes the lowest card and mode 1 the highest. Any other value, negatives
        /// included, takes a random card.
        /// </summary>
        public static CardsCore.CardAtom PickCard(this CardsCore.CardAtomGroup group, sbyte mode)
        {
            if (group == null)
            {
                ReportNull(null);
                return null;
            }
            if (mode == 0)
            {
                return group.GetLowestCard();
            }
            else if (mode == 1)
            {
                return group.GetHighestCard();
            }
            else
            {
                return group.GetRandomCard();
            }
        }
    }

    /// <summary>
    /// Nine signed-byte counters serialized by protobuf under member numbers 1 to 9. Those numbers
    /// fix the wire layout, so renumbering a field breaks data already stored.
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public struct SuitCounts
    {
        [ProtoBuf.ProtoMember(1)]
        public sbyte Value1;
        [ProtoBuf.ProtoMember(2)]
        public sbyte Value2;
        [ProtoBuf.ProtoMember(3)]
        public sbyte Value3;
        [ProtoBuf.ProtoMember(4)]
        public sbyte Value4;
        [ProtoBuf.ProtoMember(5)]
        public sbyte Value5;
        [ProtoBuf.ProtoMember(6)]
        public sbyte Value6;
        [ProtoBuf.ProtoMember(7)]
        public sbyte Value7;
        [ProtoBuf.ProtoMember(8)]
        public sbyte Value8;
        [ProtoBuf.ProtoMember(9)]
        public sbyte Value9;

        /// <summary>
        /// Zeroes all nine counters in place. Because this is a struct, calling it on a copy leaves
        /// the original unchanged.
        /// </summary>
        public void Reset()
        {
            this.Value1 = 0;
            this.Value2 = 0;
            this.Value3 = 0;
            this.Value4 = 0;
            this.Value5 = 0;
            this.Value6 = 0;
            this.Value7 = 0;
            this.Value8 = 0;
            this.Value9 = 0;
        }

        /// <summary>
        /// Passes the nine counters in field order into a format string taken from the string
        /// table. That format must therefore have placeholders 0 to 8.
        /// </summary>
        public override string ToString()
        {
            return string.Format(StringTable.GetString7459(), this.Value1, this.Value2, this.Value3, this.Value4, this.Value5, this.Value6, this.Value7, this.Value8, this.Value9);
        }
    }

    /// <summary>
    /// Plays complete simulated games with TrickPlayer deciding every pass and play. It holds no
    /// per-game state of its own apart from the logging switches.
    /// </summary>
    internal class GameSimulator
    {
        /// <summary>
        /// Static logging switches and debug seat indexes. Each call to Simulate overwrites them,
        /// and PlayRound and the log writers read them for the rest of that run.
        /// </summary>
        private static bool passLogging;
        private static sbyte? passDebugSeatIndex;
        private static bool playLogging;
        private static sbyte? playDebugSeatIndex;

        /// <summary>
        /// Numeric values matter: Simulate advances the direction by adding 1, so the order None,
        /// Left, Across, Right is the rotation order.
        /// </summary>
        private enum PassDirection : sbyte
        {
            None = 0,
            Left = 1,
            Across = 2,
            Right = 3,
        }

        /// <summary>
        /// Returns one accumulated score per seat, or null if validation or any round fails. With
        /// singleRound or singleTrick set it plays just one round, and singleTrick also stops that
        /// round after its first trick.
        /// </summary>
        public static short[] Simulate(sbyte playerCount, TrickPlayer.RulesConfig rules, TrickPlayer.OptionsConfig options, TrickPlayer.SeatInfo[] seats, bool singleTrick = false, bool singleRound = false, bool logPassing = false, sbyte? passDebugSeat = null, bool logPlay = false, sbyte? playDebugSeat = null)
        {
            if (playerCount < 3 || playerCount > 4)
            {
                Logger.Error(StringTable.GetString107() + playerCount.ToString());
                return null;
            }
            if (rules == null || options == null)
            {
                Logger.ReportNull(null);
                return null;
            }
            // A null seats array is allowed and replaced below. An array longer than playerCount
            // is accepted, and only its first playerCount entries are used.
            if (seats != null && seats.Length < playerCount)
            {
                Logger.Error(StringTable.GetString7460() + seats?.Length);
                return null;
            }
            // These are stored before the timer starts so that every log written during the run
            // sees the same settings.
            passLogging = logPassing;
            passDebugSeatIndex = passDebugSeat;
            playLogging = logPlay;
            playDebugSeatIndex = playDebugSeat;
            Logger.TimedScope timer = new Logger.TimedScope(null, default(double?), false, 0, StringTable.GetString7461(), StringTable.GetString7462(), 57);
            if (seats == null)
            {
                // Default seats are named from a string-table prefix plus the index, for example
                // prefix followed by 0, 1, 2, and all start with base score 0.
                seats = new TrickPlayer.SeatInfo[playerCount];
                for (int seat = 0; seat < playerCount; seat++)
                {
                    seats[seat] = new TrickPlayer.SeatInfo() { seatName = StringTable.GetString440() + seat.ToString(), seatBaseScore = 0 };
                }
            }
            // This one input object carries state across rounds. startSeat begins at 0 and keeps
            // the last trick winner from the previous round. The per-seat group arrays are
            // refilled by PlayRound at the start of each round.
            TrickPlayer.DealInput input = new TrickPlayer.DealInput()
            {
                playerCount = playerCount,
                startSeat = 0,
                cardsPerSeat = 0,
                rules = rules,
                options = options,
                seatConfigs = seats,
                dealtDeck = null,
                handsInput = new CardsCore.CardAtomGroup[playerCount],
                wonInput = new CardsCore.CardAtomGroup[playerCount],
                meldsInput = new CardsCore.CardAtomGroup[playerCount],
                secondaryInput = new CardsCore.CardAtomGroup[playerCount],
                capturedInput = new CardsCore.CardAtomGroup[playerCount],
                trickHistory = new List<TrickPlayer.TrickInfo>(),
                debugEnabled = true,
                debugSeatIndex = null,
                traceEnabled = true,
                clearGroups = false,
                clearAllHands = false,
                clearOwnHand = true
            };
            bool gameOver = false;
            int round = 0;
            short[] totals = new short[playerCount];
            PassDirection direction = PassDirection.None;
            while (!gameOver)
            {
                short[] roundScores = PlayRound(input, playerCount, round, singleTrick, direction);
                // A failed round aborts the whole game with null, and totals gathered so far are
                // discarded.
                if (roundScores == null)
                {
                    return null;
                }
                round++;
                for (sbyte seat = 0; seat < playerCount; seat++)
                {
                    totals[seat] += roundScores[seat];
                    if ((!singleRound) && (!singleTrick))
                    {
                        WriteLog(string.Format(StringTable.GetString7463(), (object)seat, totals[seat]));
                    }
                    // The check sits inside the loop, so every seat still has its round score
                    // added even after one seat crosses the target.
                    if (totals[seat] >= input.options.targetScoreOption)
                    {
                        gameOver = true;
                    }
                }
                // With 4 players the direction cycles None, Left, Across, Right, None. With 3
                // players Across is skipped, giving None, Left, Right, None.
                if (direction == PassDirection.Right)
                {
                    direction = PassDirection.None;
                }
                else if (direction == PassDirection.Left && playerCount == 3)
                {
                    direction = PassDirection.Right;
                }
                else
                {
                    direction = (PassDirection)(direction + 1);
                }
                // Forces a single pass through the loop whatever the totals are.
                if (singleRound | singleTrick)
                {
                    gameOver = true;
                }
            }
            if (!singleRound && !singleTrick)
            {
                WriteLog(StringTable.GetString6761());
            }
            timer.End(null, default(double?), 0, StringTable.GetString7461(), StringTable.GetString7462(), 129);
            return totals;
        }

        /// <summary>
        /// Plays one round on the shared input and returns that round's score per seat, or null on
        /// any failed deal, pass, play or trick resolution.
        /// </summary>
        private static short[] PlayRound(TrickPlayer.DealInput input, sbyte playerCount, int round, bool singleTrick, PassDirection direction)
        {
            if (passLogging || playLogging)
            {
                for (int line = 0; line < 3; line++)
                {
                    WriteLog(StringTable.GetString17());
                }
                WriteLog(string.Format(StringTable.GetString7464(), round));
                WriteLog(StringTable.GetString17());
            }
            // A fresh 52-card deck is built and shuffled every round, so no cards carry over from
            // earlier rounds.
            input.dealtDeck = new CardsCore.CardAtomGroup(null);
            input.dealtDeck.Fill(52, true);
            input.dealtDeck.Shuffle(false, 0, false);
            // Integer division. With 4 players each seat gets 13 cards; with 3 players each gets
            // 17, and one card stays in the deck undealt.
            int cardsEach = input.dealtDeck.NumCards / playerCount;
            for (sbyte seat = 0; seat < playerCount; seat++)
            {
                // New groups per seat each round. Hands hold the cards in play, wonInput holds the
                // cards a seat chose to pass, meldsInput holds the card played to the current
                // trick, secondaryInput collects tricks won, and capturedInput receives the
                // scoring cards at the end.
                input.handsInput[seat] = new CardsCore.CardAtomGroup(StringTable.GetString5942() + seat.ToString());
                input.wonInput[seat] = new CardsCore.CardAtomGroup(StringTable.GetString7343() + seat.ToString());
                input.meldsInput[seat] = new CardsCore.CardAtomGroup(StringTable.GetString6728() + seat.ToString());
                input.secondaryInput[seat] = new CardsCore.CardAtomGroup(StringTable.GetString5580() + seat.ToString());
                input.capturedInput[seat] = new CardsCore.CardAtomGroup(StringTable.GetString7465() + seat.ToString());
            }
            // Deals round-robin one card at a time, so seat 0 gets the first card, seat 1 the
            // second, and so on.
            for (int dealt = 0; dealt < cardsEach; dealt++)
            {
                for (sbyte seat = 0; seat < playerCount; seat++)
                {
                    CardsCore.CardAtom card = input.dealtDeck.DrawTop(true);
                    if (card == null)
                    {
                        return null;
                    }
                    input.handsInput[seat].Add(card, false);
                }
            }
            // Passing runs for None, Left and Across and is skipped entirely for Right.
            if (direction != PassDirection.Right)
            {
                if (passLogging)
                {
                    for (int line = 0; line < 3; line++)
                    {
                        WritePassLog(StringTable.GetString17());
                    }
                    WritePassLog(string.Format(StringTable.GetString7466(), direction));
                    WritePassLog(StringTable.GetString17());
                }
                // TrickPlayer's debug and trace output follows the pass logging switch during this
                // phase.
                input.traceEnabled = input.debugEnabled = passLogging;
                input.debugSeatIndex = passDebugSeatIndex;
                for (sbyte seat = 0; seat < playerCount; seat++)
                {
                    TrickPlayer.SeatInfo seatInfo = input.seatConfigs[seat];
                    // Each seat's seatLink is the seat it passes to. None gives seat+1, Left gives
                    // seat-1 and Across gives seat+2, all wrapping; with 4 players, seat 3 Across
                    // gives 5-4 = 1.
                    if (direction == PassDirection.None)
                    {
                        seatInfo.seatLink = (sbyte)(seat + 1);
                        if (seatInfo.seatLink >= playerCount)
                        {
                            seatInfo.seatLink = 0;
                        }
                    }
                    else if (direction == PassDirection.Left)
                    {
                        seatInfo.seatLink = (sbyte)(seat - 1);
                        if (seatInfo.seatLink < 0)
                        {
                            seatInfo.seatLink = (sbyte)(playerCount - 1);
                        }
                    }
                    else if (direction == PassDirection.Across)
                    {
                        seatInfo.seatLink = (sbyte)(seat + 2);
                        if (seatInfo.seatLink >= playerCount)
                        {
                            seatInfo.seatLink = (sbyte)(seatInfo.seatLink - playerCount);
                        }
                    }
                }
                // Every seat chooses before any cards move, so each choice is made from the hand
                // as dealt. A null selection aborts the round.
                for (sbyte seat = 0; seat < playerCount; seat++)
                {
                    TrickPlayer player = new TrickPlayer(input, TrickPlayer.GamePhase.Bidding, seat);
                    input.wonInput[seat] = player.SelectPassCards();
                    if (input.wonInput[seat] == null)
                    {
                        return null;
                    }
                    if (passLogging)
                    {
                        WritePassLog(string.Format(StringTable.GetString7467(), input.wonInput[seat]));
                    }
                }
                // Passed cards leave their owner's hand first. Any card that is not found aborts
                // the round.
                for (sbyte seat = 0; seat < playerCount; seat++)
                {
                    foreach (CardsCore.CardAtom card in input.wonInput[seat].Cards)
                    {
                        if (!input.handsInput[seat].Remove(card))
                        {
                            return null;
                        }
                    }
                }
                // Each seat's selection is then added to its target's hand. The pass group is
                // cleared afterwards so wonInput is empty when play begins.
                for (sbyte seat = 0; seat < playerCount; seat++)
                {
                    sbyte? target = input.seatConfigs[seat].seatLink;
                    if (target != null)
                    {
                        foreach (CardsCore.CardAtom card in input.wonInput[seat].Cards)
                        {
                            if (!input.handsInput[target.Value].Add(card, true))
                            {
                                return null;
                            }
                        }
                    }
                    input.wonInput[seat].Clear();
                }
                if (passLogging)
                {
                    WritePassLog(StringTable.GetString7468());
                    for (sbyte seat = 0; seat < playerCount; seat++)
                    {
                        WritePassLog(input.handsInput[seat].Describe() ?? StringTable.GetString17());
                    }
                }
            }
            // Trick history is reset per round, so TrickPlayer sees only this round's tricks.
            input.trickHistory = new List<TrickPlayer.TrickInfo>();
            // With the bonus option, the seat holding the two of clubs leads. If no seat holds it,
            // startSeat keeps its previous value.
            if (input.options.hasBonusCardOption)
            {
                for (sbyte seat = 0; seat < input.playerCount; seat++)
                {
                    if (input.handsInput[seat].Contains(CardsCore.Cards.Suit.Clubs, CardsCore.Cards.Rank.Two))
                    {
                        input.startSeat = seat;
                        break;
                    }
                }
            }
            else
            {
                // Without the option the lead moves one seat on from the stored startSeat, which
                // after the first round is the last trick winner.
                input.startSeat = (sbyte)((input.startSeat + 1) % input.playerCount);
            }
            // From here cardsPerSeat is used as the seat whose turn it is. It starts at the
            // leader.
            input.cardsPerSeat = input.startSeat;
            if (playLogging)
            {
                WritePlayLog(StringTable.GetString7469() + input.startSeat.ToString());
                WritePlayLog(StringTable.GetString17());
            }
            int trick = 0;
            bool roundOver = false;
            while (!roundOver)
            {
                if (playLogging)
                {
                    WritePlayLog(string.Format(StringTable.GetString7470(), trick));
                }
                // Each seat plays exactly once per trick, going round from the leader.
                for (int turn = 0; turn < input.playerCount; turn++)
                {
                    if (playLogging)
                    {
                        WritePlayLog(string.Format(StringTable.GetString7471(), input.cardsPerSeat));
                    }
                    input.traceEnabled = input.debugEnabled = playLogging;
                    input.debugSeatIndex = playDebugSeatIndex;
                    TrickPlayer player = new TrickPlayer(input, TrickPlayer.GamePhase.Playing, input.cardsPerSeat);
                    CardsCore.CardAtom card = player.ChooseCard();
                    if (card == null)
                    {
                        return null;
                    }
                    if (playLogging)
                    {
                        WritePlayLog(string.Format(StringTable.GetString7472(), input.cardsPerSeat, card));
                    }
                    // The played card goes into the seat's meld group before leaving its hand. A
                    // failure in either step aborts the round.
                    if (!input.meldsInput[input.cardsPerSeat].Add(card, true))
                    {
                        return null;
                    }
                    if (!input.handsInput[input.cardsPerSeat].Remove(card))
                    {
                        return null;
                    }
                    // Wraps the turn; for example, with 4 players seat 3 is followed by seat 0.
                    input.cardsPerSeat = (sbyte)((input.cardsPerSeat + 1) % input.playerCount);
                }
                // The lead suit comes from the leader's meld, and a missing lead card is logged as
                // an error and aborts the round.
                CardsCore.Cards.Suit? leadSuit = input.meldsInput[input.startSeat]?.CardAt(0)?.Suit;
                if (leadSuit == null)
                {
                    Logger.Error(StringTable.GetString7473());
                    return null;
                }
                // Only cards of the lead suit can win, and the highest rank among them wins. For
                // example, if spades are led with the 5, a heart ace and a spade 9 and 3 played,
                // the spade 9 wins.
                sbyte? winner = default(sbyte?);
                CardsCore.Cards.Rank highestRank = CardsCore.Cards.Rank.Unset;
                for (sbyte seat = 0; seat < input.playerCount; seat++)
                {
                    CardsCore.CardAtom played = input.meldsInput[seat].CardAt(0);
                    if (((played == null && leadSuit == null) || (played?.Suit == leadSuit)) && played.Rank > highestRank)
                    {
                        winner = seat;
                        highestRank = played.Rank;
                    }
                }
                if (playLogging)
                {
                    WritePlayLog(string.Format(StringTable.GetString7474(), winner, new CardsCore.CardAtom(leadSuit.Value, highestRank)));
                }
                // The trick record lists cards in seat order, not in play order, alongside its
                // leader and winner.
                TrickPlayer.TrickInfo trickInfo = new TrickPlayer.TrickInfo() { leaderSeat = input.startSeat, winnerSeat = winner.Value, trickCards = new CardsCore.CardAtomGroup(null) };
                for (int seat = 0; seat < input.playerCount; seat++)
                {
                    trickInfo.trickCards.Add(input.meldsInput[seat].Cards[0], false);
                }
                input.trickHistory.Add(trickInfo);
                for (int seat = 0; seat < input.playerCount; seat++)
                {
                    // Empties every meld, so each group is empty before the next trick, and gives
                    // all the cards to the winner's won pile.
                    CardsCore.CardAtom taken = input.meldsInput[seat].TakeFirst(true);
                    if (taken == null)
                    {
                        return null;
                    }
                    input.secondaryInput[winner.Value].Add(taken, false);
                }
                trick++;
                // The winner leads the next trick and takes the first turn.
                input.startSeat = winner.Value;
                input.cardsPerSeat = input.startSeat;
                // The round ends when seat 0's hand is empty, or after one trick when singleTrick
                // is set.
                if (input.handsInput[0].HasCards() == false)
                {
                    roundOver = true;
                }
                if (singleTrick)
                {
                    roundOver = true;
                }
            }
            // Scores come from the cards each seat won, with each card's value taken from
            // TrickPlayer.ScoreCard.
            short[] scores = new short[playerCount];
            for (sbyte seat = 0; seat < playerCount; seat++)
            {
                CardsCore.CardAtomGroup takenCards = input.secondaryInput[seat];
                CardsCore.CardAtomGroup penaltyCards = input.capturedInput[seat];
                if (takenCards.NumCards > 0)
                {
                    // Iterates from the end so that RemoveAt does not shift the cards still to be
                    // visited. Scoring cards move into the captured group, and their points add to
                    // the seat's score.
                    for (sbyte index = (sbyte)(takenCards.NumCards - 1); index >= 0; index--)
                    {
                        short points = TrickPlayer.ScoreCard(takenCards.Cards[index], input.options.useExtendedScoringRule);
                        if (points > 0)
                        {
                            CardsCore.CardAtom card = takenCards.RemoveAt(index, true);
                            penaltyCards.Add(card, false);
                            scores[seat] += points;
                        }
                    }
                    // The captured cards are sorted only for logging.
                    penaltyCards.Sort(false);
                    if (playLogging && penaltyCards.HasCards())
                    {
                        WritePlayLog(penaltyCards.ToString());
                    }
                }
            }
            sbyte? moonShooter = default(sbyte?);
            // When exactly one seat scored any points, that seat has taken them all. For example,
            // {26,0,0,0} becomes {0,26,26,26}.
            if (scores.Count(score => score > 0) == 1)
            {
                for (sbyte seat = 0; seat < playerCount; seat++)
                {
                    if (scores[seat] > 0)
                    {
                        moonShooter = seat;
                        break;
                    }
                }
            }
            if (moonShooter != null)
            {
                if (playLogging)
                {
                    WritePlayLog(string.Format(StringTable.GetString7475(), moonShooter));
                }
                // Every other seat is given the shooter's score before the shooter's own score is
                // zeroed. Reversing this order would copy 0 to everyone.
                for (sbyte seat = 0; seat < playerCount; seat++)
                {
                    if (seat != moonShooter)
                    {
                        scores[seat] = scores[moonShooter.Value];
                    }
                }
                scores[moonShooter.Value] = 0;
            }
            if (playLogging)
            {
                for (sbyte seat = 0; seat < playerCount; seat++)
                {
                    if (scores[seat] > 0)
                    {
                        WritePlayLog(string.Format(StringTable.GetString7476(), seat, scores[seat]));
                    }
                }
            }
            if (playLogging)
            {
                if (singleTrick)
                {
                    WritePlayLog(StringTable.GetString7477());
                }
                else
                {
                    WritePlayLog(string.Format(StringTable.GetString7478(), round));
                }
            }
            return scores;
        }

        /// <summary>
        /// Writes when either logging switch is on. All three writers add the same string-table
        /// prefix and go through Logger.Info.
        /// </summary>
        private static void WriteLog(string message)
        {
            if (passLogging || playLogging)
            {
                Logger.Info(StringTable.GetString7479() + message);
            }
        }

        /// <summary>
        /// Writes only when pass logging is on.
        /// </summary>
        private static void WritePassLog(string message)
        {
            if (passLogging)
            {
                Logger.Info(StringTable.GetString7479() + message);
            }
        }

        /// <summary>
        /// Writes only when play logging is on.
        /// </summary>
        private static void WritePlayLog(string message)
        {
            if (playLogging)
            {
                Logger.Info(StringTable.GetString7479() + message);
            }
        }
    }
}
