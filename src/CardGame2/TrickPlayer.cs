/*
 * Chooses plays for one computer seat in a trick-taking game in which hearts and the queen of
 * spades carry penalty points. It picks the cards to pass before play, the card to play to a
 * trick, and a 0/1 round decision based on scores. The constructor runs Initialize, which copies a
 * DealInput snapshot into per-seat card groups, builds the unseen pool from the other seats'
 * hands, classifies each seat's score and rolls the bias flags. ChooseCard calls SplitHand, then
 * FindPlayableCard, which runs AnalyzeTricks to build trick state and the seat-by-suit holding
 * matrix, narrows the hand to legal cards, and hands off to ChooseFromPlayable. ChooseFromPlayable
 * sends the choice to a lead, follow or discard chooser, or to their Moon counterparts when this
 * seat alone has taken points. Many helpers call methods on the shared suit groups in place, so
 * the card at a given index can depend on which helper touched the group last.
 */
using App.Chat;
using App.Packing;
using CardsCore;
using StringResources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CardGame2
{

    /// <summary>
    /// One instance answers for the single seat mySeat from one DealInput. The public entry points
    /// are ChooseCard (Playing phase only), SelectPassCards (Bidding phase only) and
    /// DecideRoundType. Each one rebuilds the derived groups it needs from the fields Initialize
    /// filled, so they can be called in any order.
    /// </summary>
    public class TrickPlayer
    {
        /// <summary>
        /// Snapshot that Initialize consumes. If it is null, if rules or options is null, or if
        /// seatConfigs does not have exactly playerCount entries, Initialize logs and returns
        /// before any field is filled.
        /// </summary>
        public class DealInput
        {
            /// <summary>
            /// Copied to playerCount. AnalyzeTricks accepts only 3 or 4 players and returns false
            /// for any other value, so ChooseCard and DecideRoundType then produce null.
            /// </summary>
            public sbyte playerCount;

            /// <summary>
            /// Copied to leadSeat, the seat that led the current trick. AnalyzeTricks walks the
            /// table starting here, and CurrentWinner maps trick positions back to seats from it.
            /// </summary>
            public sbyte startSeat;

            /// <summary>
            /// Copied to cardsPerSeat, which this class only writes to debug logs.
            /// </summary>
            public sbyte cardsPerSeat;

            /// <summary>
            /// Its minimumTrickSize becomes passCount, the number of cards SelectPassCards must
            /// return, and it also appears in the debug summary.
            /// </summary>
            public TrickPlayer.RulesConfig rules;

            /// <summary>
            /// Supplies the target score, scoring variant, hearts-breaking rules, special card,
            /// two-of-clubs option and score mode; Initialize maps each of these onto its own
            /// field.
            /// </summary>
            public TrickPlayer.OptionsConfig options;

            /// <summary>
            /// One entry per seat, indexed by seat. It supplies each seat's base score and link,
            /// and this seat's weights feed the bias rolls and heartLeadStyle.
            /// </summary>
            public TrickPlayer.SeatInfo[] seatConfigs;

            /// <summary>
            /// Copied into dealtDeck and renamed; no card decision here reads it.
            /// </summary>
            public CardAtomGroup dealtDeck;

            /// <summary>
            /// Per-seat hands indexed by seat. Initialize first checks this seat's entry with
            /// CardListUtil.A and stops when that fails. Every other seat's hand goes into
            /// unseenCards, so the bot reasons from the hands it is given.
            /// </summary>
            public CardAtomGroup[] handsInput;

            /// <summary>
            /// Copied per seat into wonCards; no decision in this class reads that array.
            /// </summary>
            public CardAtomGroup[] wonInput;

            /// <summary>
            /// Copied per seat into trickCards: the card each seat has on the table in the current
            /// trick. A seat counts as having played when its group holds exactly one card.
            /// </summary>
            public CardAtomGroup[] meldsInput;

            /// <summary>
            /// Copied into secondaryCards. Their points count toward roundPoints in
            /// DecideRoundType, and this seat's hearts here limit the heart run in ChooseMoonLead.
            /// </summary>
            public CardAtomGroup[] secondaryInput;

            /// <summary>
            /// Copied into capturedCards; DecideRoundType adds their points to the secondary
            /// points.
            /// </summary>
            public CardAtomGroup[] capturedInput;

            /// <summary>
            /// Completed tricks, each copied into a new TrickInfo. AnalyzeTricks reads the first
            /// tricksPlayed of them, and VoidMatrix reads all of them.
            /// </summary>
            public List<TrickPlayer.TrickInfo> trickHistory;

            /// <summary>
            /// Turns on debug logging. debugSeatIndex can restrict it to one seat, and traceEnabled
            /// only takes effect while debug stays on.
            /// </summary>
            public bool debugEnabled;

            /// <summary>
            /// When set, debug stays on only if this value equals the seat being played; other
            /// seats lose debug and with it trace.
            /// </summary>
            public sbyte? debugSeatIndex;

            /// <summary>
            /// Detailed decision trace. Initialize switches it off whenever debug is off, so every
            /// trace-guarded log also needs debug.
            /// </summary>
            public bool traceEnabled;

            /// <summary>
            /// Makes Initialize call a method with the same string-table argument on dealtDeck and
            /// on each unseen group.
            /// </summary>
            public bool clearGroups;

            /// <summary>
            /// Makes Initialize call the same string-table method on every seat's hand group.
            /// </summary>
            public bool clearAllHands;

            /// <summary>
            /// Does the same for this seat's hand, but only while debug stays on and debugSeat is
            /// unset or equals mySeat.
            /// </summary>
            public bool clearOwnHand;
        }

        public class RulesConfig
        {
            /// <summary>
            /// Copied into passCount. Both pass routines must reach this many cards, and
            /// ChooseNormalPass also uses it as the length limit for voiding clubs or diamonds.
            /// </summary>
            public sbyte minimumTrickSize = 3;
        }

        public class OptionsConfig
        {
            /// <summary>
            /// Copied into targetScore. Every score threshold here derives from it: 90 percent in
            /// ShouldStopMoon, a quarter for the safe and high-risk split, and two fifths, three
            /// fifths and a half in DecideRoundType.
            /// </summary>
            public short targetScoreOption = 100;

            /// <summary>
            /// Copied into extendedScoring. When true, ScoreCard scores hearts by rank and the
            /// queen of spades as 25, and several limits switch from 13 or 5 to 64 or 32.
            /// </summary>
            public bool useExtendedScoringRule = false;

            /// <summary>
            /// Copied into heartsMustBreak. When false, AnalyzeTricks treats hearts as broken from
            /// the first trick, so leading hearts is never held back.
            /// </summary>
            public bool allowSpecialDiscardRule = false;

            /// <summary>
            /// Copied into queenBreaksHearts, which makes BreaksHearts treat the queen of spades
            /// like a heart when deciding legal leads.
            /// </summary>
            public bool queenIsSpecialRule = false;

            /// <summary>
            /// Copied into blockShortcuts. When true, it switches off the first-trick exceptions in
            /// FindPlayableCard and the first-trick shortcut in ChooseFollow.
            /// </summary>
            public bool blockShortcutsRule = false;

            /// <summary>
            /// When non-null, Initialize makes a new CardAtom from it as specialCard. When null,
            /// every branch guarded by a specialCard null check is skipped.
            /// </summary>
            public CardAtom specialCardInfo;

            /// <summary>
            /// Copied into twoOfClubsLeads. When set and the hand holds the two of clubs,
            /// FindPlayableCard returns that card before any chooser runs, and ChooseMoonPass may
            /// pass it.
            /// </summary>
            public bool hasBonusCardOption = true;

            /// <summary>
            /// Copied into scoreMode. Only Cautious is tested: it adds the danger checks in
            /// GetMoonStrategy and ShouldStopMoon.
            /// </summary>
            public TrickPlayer.ScoreMode scoreModeOption = TrickPlayer.ScoreMode.Cautious;
        }

        /// <summary>
        /// Per-seat configuration row; Initialize reads each seat's base score and link, and this
        /// seat's weights.
        /// </summary>
        public class SeatInfo
        {
            /// <summary>
            /// Display name only; ToString returns it.
            /// </summary>
            public string seatName;

            /// <summary>
            /// Starting value of the seat's SeatState.score, which the safe, high-risk, lowest and
            /// highest flags are derived from.
            /// </summary>
            public short seatBaseScore;

            /// <summary>
            /// Becomes SeatState.partnerSeat. ChooseNormalPass reads this seat's link to find a
            /// partner whose high-risk flag changes the pass plan.
            /// </summary>
            public sbyte? seatLink;

            /// <summary>
            /// Value1 to Value8 are weights compared against RollOneTo(10) to set the eight bias
            /// flags, and Value9 is copied directly into heartLeadStyle.
            /// </summary>
            public SuitCounts seatWeights;

            public override string ToString()
            {
                return this.seatName;
            }
        }

        /// <summary>
        /// One completed trick. AnalyzeTricks, VoidMatrix and PointsInOneHand index trickCards by
        /// seat number and compare each card's suit with the leader's card.
        /// </summary>
        public class TrickInfo
        {
            public sbyte leaderSeat;

            /// <summary>
            /// Seat credited with the trick's points in pointsTaken; PointsInOneHand also compares
            /// winners.
            /// </summary>
            public sbyte winnerSeat;

            public CardAtomGroup trickCards;

            public TrickInfo()
            {
            }

            /// <summary>
            /// Copy constructor used by Initialize for each history entry. A null source is logged
            /// and leaves the new instance with default seats and a null trickCards.
            /// </summary>
            public TrickInfo(TrickPlayer.TrickInfo res)
            {
                if (res == null)
                {
                    Logger.K(null);
                    return;
                }
                this.leaderSeat = res.leaderSeat;
                this.winnerSeat = res.winnerSeat;
                this.trickCards = new CardAtomGroup(res.trickCards);
            }
        }

        /// <summary>
        /// Per-seat score picture built once in Initialize. The choosers read these flags instead
        /// of comparing raw scores.
        /// </summary>
        public class SeatState
        {
            public short score = 0;

            /// <summary>
            /// True for every seat that ties for the lowest score, so several seats can carry it.
            /// </summary>
            public bool isLowestScore = false;

            /// <summary>
            /// True for every seat that ties for the highest score.
            /// </summary>
            public bool isHighestScore = false;

            /// <summary>
            /// Set only when the score spread is at least a quarter of the target and this score is
            /// within a third of the spread from the top.
            /// </summary>
            public bool isHighRisk = false;

            /// <summary>
            /// Set only under the same spread rule, for scores within a third of the spread from
            /// the bottom; equal scores leave every seat unflagged.
            /// </summary>
            public bool isSafe = false;

            /// <summary>
            /// Linked seat from SeatInfo.seatLink; null means no partner.
            /// </summary>
            public sbyte? partnerSeat = null;

            public override string ToString()
            {
                return string.Format(StringTable.bnT(), this.score, bk.b(this.isLowestScore), bk.b(this.isHighestScore), bk.b(this.isHighRisk), bk.b(this.isSafe));
            }
        }

        /// <summary>
        /// Seat and points pair that GetPointHolders returns; Points comes from pointsTaken, or
        /// from leadTotal for the lead seat.
        /// </summary>
        private class SeatPoints
        {
            public sbyte Seat;

            public short Points;

            public SeatPoints(sbyte index, short score)
            {
                this.Seat = index;
                this.Points = score;
            }
        }

        /// <summary>
        /// ChooseCard requires Playing and SelectPassCards requires Bidding. SplitHand builds the
        /// rank bands only from Playing onward, and CanDuckSuit uses CountPossibleHolders only in
        /// Playing.
        /// </summary>
        public enum GamePhase : sbyte
        {
            Unset = 0,
            Bidding = 1,
            Playing = 2,
            Scoring = 3
        }

        /// <summary>
        /// Only Cautious is tested in this class; Neutral and Aggressive behave the same.
        /// </summary>
        public enum ScoreMode : sbyte
        {
            Neutral = 0,
            Cautious = 1,
            Aggressive = 2
        }

        /// <summary>
        /// Criteria for Filter. The first seven compare ranks; NonSpade and MinorSuit test suits;
        /// SpecialCard matches hearts and the queen of spades, not the specialCard field.
        /// </summary>
        private enum RankFilter
        {
            LowRank = 0,
            MidRank = 1,
            HighRank = 2,
            BelowQueen = 3,
            BelowKing = 4,
            KingOrAce = 5,
            QueenOrAbove = 6,
            NonSpade = 7,
            MinorSuit = 8,
            SpecialCard = 9
        }

        /// <summary>
        /// Legal cards, rebuilt by FindPlayableCard on every ChooseCard. Choosers test candidates
        /// against it and may call a(...) on it with the special card, the queen or high diamonds
        /// before taking an index.
        /// </summary>
        private CardAtomGroup playableCards;

        /// <summary>
        /// Set by ChooseFromPlayable from PointsInOneHand; ChooseDiscard uses it to decide whether
        /// to hold back hearts.
        /// </summary>
        private bool pointsInOneHand;

        /// <summary>
        /// True when the first point holder is the seat currently winning the trick. It drives the
        /// blocking branches in ChooseFollow and the score signs in ChooseDiscard.
        /// </summary>
        private bool pointLeaderWinningTrick;

        /// <summary>
        /// True when the first point holder has already played to this trick and is not the current
        /// winner, so point cards thrown now go elsewhere.
        /// </summary>
        private bool pointLeaderLosingTrick;

        /// <summary>
        /// Result of GetPointHolders(true): a single-entry list or null. Its first entry is the
        /// seat treated as collecting points.
        /// </summary>
        private List<TrickPlayer.SeatPoints> pointHolders;

        /// <summary>
        /// Copy of the lead seat's table card. It is only set when this seat is not leading;
        /// ChooseDiscard tests whether it is a heart or a spade.
        /// </summary>
        private CardAtom leadCard;

        private sbyte playerCount;

        private SeatState[] seatStates;

        private sbyte cardsPerSeat;

        private sbyte leadSeat;

        /// <summary>
        /// Number of cards to pass, taken from RulesConfig.minimumTrickSize.
        /// </summary>
        private sbyte passCount;

        private short targetScore;

        private bool extendedScoring;

        private bool heartsMustBreak;

        private bool queenBreaksHearts;

        private bool blockShortcuts;

        /// <summary>
        /// When set and the two of clubs is in hand, FindPlayableCard returns it directly.
        /// </summary>
        private bool twoOfClubsLeads;

        private ScoreMode scoreMode;

        /// <summary>
        /// Minimum seat score, used in the safe and high-risk split and in ShouldStopMoon's spread
        /// test.
        /// </summary>
        private short lowestScore;

        private short highestScore;

        /// <summary>
        /// Total penalty points in a full deck under the current scoring. With standard scoring
        /// this is 13 for the queen plus 13 hearts at 1 each, so 26.
        /// </summary>
        private short pointsInDeck;

        /// <summary>
        /// Optional extra card from OptionsConfig. Many branches lead it, hold it back, or call
        /// a(...) with it on a group before taking an index.
        /// </summary>
        private CardAtom specialCard;

        private CardAtomGroup dealtDeck;

        /// <summary>
        /// Hands indexed by seat. Only this seat's hand is used for choices; the others fill
        /// unseenCards.
        /// </summary>
        private CardAtomGroup[] hands;

        private CardAtomGroup[] wonCards;

        /// <summary>
        /// Each seat's card on the table in the current trick, indexed by seat. One card means the
        /// seat has played.
        /// </summary>
        private CardAtomGroup[] trickCards;

        private CardAtomGroup[] secondaryCards;

        private CardAtomGroup[] capturedCards;

        /// <summary>
        /// Every card in the other seats' hands at Initialize. Higher and lower counts, CanDuckSuit
        /// and the holder logic all measure against this pool.
        /// </summary>
        private CardAtomGroup unseenCards;

        /// <summary>
        /// unseenCards split by suit. Index i holds cards whose (int)Suit equals i, and the four
        /// named fields below point at these same group objects.
        /// </summary>
        private CardAtomGroup[] unseenBySuit;

        private CardAtomGroup unseenHearts;

        private CardAtomGroup unseenSpades;

        private CardAtomGroup unseenDiamonds;

        private CardAtomGroup unseenClubs;

        /// <summary>
        /// This seat's hand split by suit, rebuilt by SplitHand. Index 0 is hearts, 1 spades, 2
        /// diamonds and 3 clubs, as the aliases below show.
        /// </summary>
        private CardAtomGroup[] mySuits;

        private CardAtomGroup myHearts;

        private CardAtomGroup mySpades;

        private CardAtomGroup myDiamonds;

        private CardAtomGroup myClubs;

        /// <summary>
        /// Completed tricks from DealInput.trickHistory, in history order.
        /// </summary>
        private TrickInfo[] tricks;

        /// <summary>
        /// Number of seats with a card on the table, counted by AnalyzeTricks; zero means this seat
        /// is leading.
        /// </summary>
        private short cardsInTrick;

        private short trickPoints;

        /// <summary>
        /// Points of each seat's table card, from AnalyzeTricks; a seat without a card gets 0.
        /// </summary>
        private short[] seatTrickPoints;

        /// <summary>
        /// Table cards in play order starting at leadSeat. CurrentWinner relies on index i
        /// belonging to seat (i + leadSeat) % playerCount.
        /// </summary>
        private CardAtomGroup currentTrick;

        /// <summary>
        /// Suit of currentTrick.Cards[0], or Unset when the table is empty.
        /// </summary>
        private Cards.Suit ledSuit;

        /// <summary>
        /// Starts true and turns false once any completed trick with points was won by another
        /// seat, so it is also true when nobody has taken points yet.
        /// </summary>
        private bool onlyMeTookPoints;

        /// <summary>
        /// Points per seat from the completed tricks AnalyzeTricks walks.
        /// </summary>
        private short[] pointsTaken;

        /// <summary>
        /// 17 for three players and 13 for four; AnalyzeTricks rejects any other player count.
        /// </summary>
        private short tricksPerHand;

        /// <summary>
        /// Tricks already completed, derived from hand size and cross-checked against the history
        /// length.
        /// </summary>
        private short tricksPlayed;

        /// <summary>
        /// True once a heart appears in a completed trick or on the table, or from the start when
        /// heartsMustBreak is false.
        /// </summary>
        private bool heartsBroken;

        /// <summary>
        /// True once the queen of spades has been seen in a completed trick or on the table.
        /// </summary>
        private bool queenPlayed;

        /// <summary>
        /// Indexed [seat, suit]. It starts all true and is cleared when a seat failed to follow a
        /// led suit, when this seat is void, or when no unseen card of the suit remains.
        /// </summary>
        private bool[,] mayHoldSuit;

        /// <summary>
        /// Indexed [seat, suit] and cleared only when the seat failed to follow that suit;
        /// GetPointHolders counts these voids.
        /// </summary>
        private bool[,] followedSuit;

        /// <summary>
        /// The bias flags are each rolled once in Initialize by comparing RollOneTo(10) with a
        /// weight from seatWeights.
        /// </summary>
        private bool biasUsWin;

        private bool biasUsLose;

        private bool biasThemWin;

        private bool biasThemLose;

        private bool biasMaxUsWin;

        private bool biasMaxUsLose;

        private bool biasMaxThemWin;

        private bool biasMaxThemLose;

        /// <summary>
        /// Copied from seatWeights.Value9. ChooseMoonLead uses B() for 0, b() for 1 and PickCard
        /// for anything else when choosing among equivalent hearts.
        /// </summary>
        private sbyte heartLeadStyle;

        /// <summary>
        /// The rank bands are rebuilt by SplitHand from the Playing phase on; of these twelve
        /// groups the choosers here read only spadesHigh.
        /// </summary>
        private CardAtomGroup heartsHigh;

        private CardAtomGroup heartsMid;

        private CardAtomGroup heartsLow;

        private CardAtomGroup spadesHigh;

        private CardAtomGroup spadesMid;

        private CardAtomGroup spadesLow;

        private CardAtomGroup diamondsHigh;

        private CardAtomGroup diamondsMid;

        private CardAtomGroup diamondsLow;

        private CardAtomGroup clubsHigh;

        private CardAtomGroup clubsMid;

        private CardAtomGroup clubsLow;

        /// <summary>
        /// Phase given to the constructor. It gates ChooseCard, SelectPassCards and the
        /// band-building in SplitHand.
        /// </summary>
        private TrickPlayer.GamePhase phase;

        private sbyte mySeat;

        private bool debug;

        private sbyte? debugSeat;

        private bool trace;

        /// <summary>
        /// Initialize sets this to 0, so the Roll helpers call CoreHelpers. Mode 1 makes each roll
        /// return its low end and mode 2 its high end.
        /// </summary>
        private sbyte randomMode;

        /// <summary>
        /// Timestamp handed to Logger.B for the tricks-played mismatch message; it is reset
        /// whenever the message text changes.
        /// </summary>
        private DateTime? lastMismatchLog;

        private string lastMismatchMessage;

        /// <summary>
        /// Cards chosen by the pass routines, created fresh by each SelectPassCards call; AddPass
        /// appends to it.
        /// </summary>
        private CardAtomGroup passCards;

        /// <summary>
        /// Public entry for the Playing phase. Outside that phase, or when this seat's hand group
        /// reports A() true, it logs and returns null. Otherwise it returns the chosen card, which
        /// may come from a random fallback.
        /// </summary>
        public CardAtom ChooseCard()
        {
            if (this.phase != TrickPlayer.GamePhase.Playing)
            {
                Logger.h(StringTable.Bqe());
                return null;
            }
            // SplitHand must run before FindPlayableCard, because AnalyzeTricks refuses to work
            // while mySuits is null and every chooser reads the suit groups.
            this.SplitHand();
            if (this.hands[this.mySeat].A())
            {
                Logger.h(StringTable.BqF());
                return null;
            }
            CardAtom cardAtom = this.FindPlayableCard();
            // Extra check, active only when by.A() is true and playableCards?.a() is true. A null
            // choice is replaced by a random playable card, while a non-null choice that fails
            // playableCards.A is logged and turned into a null result.
            if (by.A() && this.playableCards?.a() == true && (cardAtom == null || !this.playableCards.A(cardAtom)))
            {
                if (cardAtom == null)
                {
                    Logger.h(StringTable.Bqf());
                }
                else
                {
                    Logger.h(StringTable.BqG() + ((cardAtom != null) ? cardAtom.ToString() : null));
                    return null;
                }
                this.playableCards.B(false);
                // RollBelow gives 0 in randomMode 1 and NumCards - 1 in mode 2; in mode 0 it
                // defers to CoreHelpers.RandomBetween.
                int randomIndex = this.RollBelow(this.playableCards.NumCards);
                Logger.h(StringTable.Bqg() + this.playableCards.Cards[randomIndex]?.ToString());
                cardAtom = this.playableCards.Cards[randomIndex];
            }
            if (cardAtom == null)
            {
                Logger.h(StringTable.BqC());
                return null;
            }
            if (this.debug)
            {
                Logger.e(StringTable.BqH());
            }
            return cardAtom;
        }

        /// <summary>
        /// Builds playableCards from the rules and then chooses among them. It returns null when
        /// AnalyzeTricks fails or the lead seat's table state is out of range, and it returns the
        /// two of clubs early when that option applies.
        /// </summary>
        private CardAtom FindPlayableCard()
        {
            // AnalyzeTricks fills heartsBroken, tricksPlayed, the trick fields and the holding
            // matrix used below, so it must run first.
            if (!this.AnalyzeTricks())
            {
                return null;
            }
            this.playableCards = new CardAtomGroup(StringTable.Bqh());
            CardAtomGroup hand = this.hands[this.mySeat];
            // Leading. A card is legal unless it breaks hearts while hearts are unbroken and the
            // hand also has a card that does not. On the first trick, with shortcuts allowed,
            // penalty cards are also excluded unless the whole hand is penalty cards.
            if (this.mySeat == this.leadSeat)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BqI());
                }
                for (int c = 0; c < hand.NumCards; c++)
                {
                    bool b = true;
                    if (!this.heartsBroken && this.BreaksHearts(hand.Cards[c]))
                    {
                        // Scans the whole hand once per card, so a heart is excluded as soon as
                        // any non-breaking card exists; a hand of only breaking cards keeps all of
                        // them.
                        for (int d = 0; d < hand.NumCards; d++)
                        {
                            if (!this.BreaksHearts(hand.Cards[d]))
                            {
                                b = false;
                                break;
                            }
                        }
                    }
                    // The first-trick test only narrows cards that survived the hearts test,
                    // because b must still be true; the inner assignment of true leaves that
                    // unchanged.
                    if (b && !this.blockShortcuts && this.tricksPlayed == 0 && CardAtomExtensions.IsPenaltyCard(hand.Cards[c]))
                    {
                        b = true;
                        for (int d = 0; d < hand.NumCards; d++)
                        {
                            if (!CardAtomExtensions.IsPenaltyCard(hand.Cards[d]))
                            {
                                if (this.trace)
                                {
                                    Logger.b(StringTable.Bqi() + hand.Cards[c]?.ToString());
                                }
                                b = false;
                                break;
                            }
                        }
                    }
                    if (b)
                    {
                        this.playableCards.A(hand.Cards[c], false);
                    }
                }
            }
            else
            {
                // When following, leadSeat indexes trickCards, so it is range-checked first; an
                // out-of-range seat is logged and gives null.
                if (this.leadSeat < 0 || this.leadSeat >= this.playerCount)
                {
                    Logger.h(StringTable.BqJ() + this.leadSeat.ToString() + StringTable.asW() + this.playerCount.ToString() + StringTable.GetString316());
                    return null;
                }
                // The lead seat must already have a card on the table; otherwise the trick state
                // is treated as broken and the result is null.
                if (this.trickCards[this.leadSeat].NumCards < 1)
                {
                    Logger.h(StringTable.Bqj() + this.leadSeat.ToString() + StringTable.asW() + this.trickCards[this.leadSeat].NumCards.ToString() + StringTable.GetString316());
                    return null;
                }
                this.leadCard = new CardAtom(this.trickCards[this.leadSeat].Cards[0]);
                if (this.trace)
                {
                    Logger.b(string.Format(StringTable.BqK(), this.leadCard, this.leadSeat));
                }
                // Holding the led suit restricts the legal set to exactly those cards. The suit
                // group count comes from SplitHand, while the cards are taken from the hand
                // itself.
                if (this.mySuits[(int)(this.leadCard.Suit)].NumCards > 0)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.Bqk() + this.mySuits[(int)(this.leadCard.Suit)].NumCards.ToString() + StringTable.GetString200() + this.leadCard.Suit.ToString());
                    }
                    for (int c = 0; c < hand.NumCards; c++)
                    {
                        if (hand.Cards[c].Suit == this.leadCard.Suit)
                        {
                            this.playableCards.A(hand.Cards[c], false);
                        }
                    }
                }
                else
                {
                    // Void in the led suit: every card may be discarded, except that on the first
                    // trick with shortcuts allowed, hearts and the queen of spades are kept back
                    // unless they make up the whole hand.
                    for (int c = 0; c < hand.NumCards; c++)
                    {
                        bool b = true;
                        if (!this.blockShortcuts && this.tricksPlayed == 0)
                        {
                            if (CardAtomExtensions.IsHearts(hand.Cards[c]) || CardAtomExtensions.IsQueenOfSpades(hand.Cards[c]))
                            {
                                b = true;
                                for (int d = 0; d < hand.NumCards; d++)
                                {
                                    if (hand.Cards[d].Suit != Cards.Suit.Hearts && !CardAtomExtensions.IsQueenOfSpades(hand.Cards[d]))
                                    {
                                        if (this.trace)
                                        {
                                            Logger.b(StringTable.Bqi() + hand.Cards[c]?.ToString());
                                        }
                                        b = false;
                                        break;
                                    }
                                }
                            }
                        }
                        if (b)
                        {
                            this.playableCards.A(hand.Cards[c], false);
                        }
                    }
                }
            }
            // This runs after the legal set is built and returns the two of clubs directly,
            // without consulting playableCards or any chooser.
            if (this.twoOfClubsLeads && hand.A(Cards.Suit.Clubs, Cards.Rank.Two))
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BqL() + Card.C(Cards.Suit.Clubs, Cards.Rank.Two));
                }
                return new CardAtom(Cards.Suit.Clubs, Cards.Rank.Two);
            }
            return this.ChooseFromPlayable();
        }

        /// <summary>
        /// Router. It refreshes the suit groups, works out the point-holder flags that ChooseFollow
        /// and ChooseDiscard read, and then calls one of six choosers based on whether the seat
        /// leads, can follow, or must discard, and whether it is grabbing.
        /// </summary>
        private CardAtom ChooseFromPlayable()
        {
            // Rebuilds mySuits so the choosers start from fresh groups, because the helpers call
            // methods on these shared groups.
            this.SplitHand();
            bool isGrabbing = false;
            sbyte moonStrategy = -1;
            // The grabbing path is considered only while no other seat has taken points;
            // GetMoonStrategy then returns 0 to decline or a positive code to go ahead.
            if (this.onlyMeTookPoints)
            {
                moonStrategy = this.GetMoonStrategy();
                if (moonStrategy > 0)
                {
                    isGrabbing = true;
                }
            }
            // The exclusive flag means a single holder that is this seat is not returned directly;
            // the later rules in GetPointHolders still apply.
            this.pointHolders = this.GetPointHolders(true);
            this.pointsInOneHand = this.PointsInOneHand();
            this.pointLeaderWinningTrick = false;
            // Both flags compare only the first holder, because GetPointHolders returns at most
            // one entry.
            if (this.pointHolders?.Count > 0 && this.CurrentWinner() == this.pointHolders[0].Seat)
            {
                this.pointLeaderWinningTrick = true;
            }
            this.pointLeaderLosingTrick = false;
            if (this.pointHolders?.Count > 0 && this.HasPlayed(this.pointHolders[0].Seat) && this.CurrentWinner() != this.pointHolders[0].Seat)
            {
                this.pointLeaderLosingTrick = true;
            }
            // stopMoon here only feeds the debug line; the choosers call ShouldStopMoon again
            // themselves.
            bool stopMoon = this.ShouldStopMoon(out _);
            if (this.debug && this.pointHolders?.Count >= 1)
            {
                Logger.b(StringTable.Bql() + this.pointHolders[0].Seat.ToString() + StringTable.BqM() + this.pointHolders[0].Points.ToString() + StringTable.Bqm() + bk.B(stopMoon));
            }
            // A single legal card is returned at once, after the flags above are set but before
            // any chooser runs.
            if (this.playableCards.NumCards == 1)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BqN() + this.playableCards.Cards[0]?.ToString());
                }
                return this.playableCards.Cards[0];
            }
            // The follow test uses the suit of currentTrick.Cards[0], so being void in the led
            // suit sends control to the discard chooser.
            if (isGrabbing)
            {
                if (this.cardsInTrick == 0)
                {
                    return this.ChooseMoonLead();
                }
                if (this.mySuits[(int)(this.currentTrick.Cards[0].Suit)].NumCards > 0)
                {
                    return this.ChooseMoonFollow(moonStrategy);
                }
                return this.ChooseMoonDiscard();
            }
            else
            {
                if (this.cardsInTrick == 0)
                {
                    return this.ChooseLead();
                }
                if (this.mySuits[(int)(this.currentTrick.Cards[0].Suit)].NumCards > 0)
                {
                    return this.ChooseFollow();
                }
                return this.ChooseDiscard();
            }
        }

        /// <summary>
        /// Decides whether to keep trying to take every point card. It returns 0 to decline, 2 once
        /// enough points are already held, 3 for a queen-with-short-spades shape, 7 when leading
        /// from a hand IsHandSafe accepts, and 4 otherwise. The checks run in order and the first
        /// match returns.
        /// </summary>
        private sbyte GetMoonStrategy()
        {
            if (this.trace)
            {
                Logger.b(StringTable.Bqn());
            }
            // Cautious mode, while this seat is not flagged safe: if any other seat could reach
            // the target by taking the whole deck, decline. Example: target 100 and 26 points in
            // the deck, so an opponent on 74 gives 100 and the result is 0.
            if (this.scoreMode == ScoreMode.Cautious && !this.seatStates[this.mySeat].isSafe)
            {
                for (sbyte index = 0; index < this.playerCount; index++)
                {
                    if (index != this.mySeat && this.seatStates[index].score + this.pointsInDeck >= this.targetScore)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BqO());
                        }
                        return 0;
                    }
                }
            }
            // When the trick already carries points, the led-suit group must be non-empty and its
            // Cards[0] after B(true) must not rank below the card currentTrick.A(ledSuit) returns;
            // otherwise decline.
            if (this.currentTrick.NumCards >= 1 && this.CountPoints(this.currentTrick) > 0)
            {
                CardAtom card = this.currentTrick.A(this.ledSuit);
                CardAtomGroup group = this.mySuits[(int)(this.ledSuit)];
                group.B(true);
                if (group.NumCards <= 0 || group.Cards[0].Rank < card.Rank)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.Bqo());
                    }
                    return 0;
                }
            }
            // Counts suits that IsSuitRunnable accepts; slackTotal adds up SuitSlack over all four
            // suits but is not read later.
            int runnableSuits = 0;
            int slackTotal = 0;
            for (sbyte i = 0; i < 4; i++)
            {
                if (this.IsSuitRunnable((Cards.Suit)i))
                {
                    runnableSuits++;
                }
                slackTotal += this.SuitSlack((Cards.Suit)i);
            }
            // With the biasMaxUsLose flag, holding several hearts without the ace while the ace of
            // hearts is still unseen declines the attempt.
            if (this.biasMaxUsLose && this.myHearts.NumCards > 1 && !this.myHearts.A(Cards.Suit.Hearts, Cards.Rank.AceHigh) && this.unseenHearts.A(Cards.Suit.Hearts, Cards.Rank.AceHigh))
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BqP());
                }
                return 0;
            }
            if (runnableSuits == 0)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.Bqp());
                }
                return 0;
            }
            // Having already taken 13 points (standard) or 64 (extended) commits to the attempt
            // regardless of the checks that follow.
            if (!this.extendedScoring && this.pointsTaken[this.mySeat] >= 13)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BqQ() + this.pointsTaken[this.mySeat].ToString() + StringTable.Bqq());
                }
                return 2;
            }
            if (this.extendedScoring && this.pointsTaken[this.mySeat] >= 64)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BqQ() + this.pointsTaken[this.mySeat].ToString() + StringTable.Bqq());
                }
                return 2;
            }
            // Holding spades without the queen: compare the count from S.A(unseenSpades, Jack)
            // with one more than the count from S.A(mySpades, Queen), and decline when the unseen
            // count is larger.
            if (this.mySpades.a() && !CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades))
            {
                int unseenCount = S.A(this.unseenSpades, Cards.Rank.Jack, null).NumCards;
                int myCount = S.A(this.mySpades, Cards.Rank.Queen, null).NumCards;
                if (unseenCount > myCount + 1)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BqR());
                    }
                    return 0;
                }
            }
            // Queen of spades with fewer than four spades and more than two clubs and two diamonds
            // returns the separate code 3.
            if (CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades) && this.mySpades.NumCards < 4 && this.myClubs.NumCards > 2 && this.myDiamonds.NumCards > 2)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.Bqr());
                }
                return 3;
            }
            // Code 7 is returned only when leading; ChooseMoonFollow tests for 7 to decide whether
            // to drop the queen on a king or ace of spades.
            if (this.currentTrick.NumCards == 0 && this.IsHandSafe())
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BqS());
                }
                return 7;
            }
            // Hearts that can neither be ducked nor run mean the attempt is declined.
            if (this.myHearts.NumCards > 0 && this.CanDuckSuit(Cards.Suit.Hearts) == false && this.IsSuitRunnable(Cards.Suit.Hearts) == false)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.Bqs());
                }
                return 0;
            }
            // Only while following: any held club or diamond suit in which IsLongerThanHigher
            // fails declines the attempt.
            if (this.currentTrick.NumCards > 0)
            {
                if (this.myClubs.NumCards > 0 && !this.IsLongerThanHigher(this.myClubs))
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BqT());
                    }
                    return 0;
                }
                if (this.myDiamonds.NumCards > 0 && !this.IsLongerThanHigher(this.myDiamonds))
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.Bqt());
                    }
                    return 0;
                }
            }
            // Counts non-heart suits (indices 1 to 3) that cannot be ducked; the total only
            // reaches the trace log before the default result.
            int undisposableSuits = 0;
            for (int i = 1; i < 4; i++)
            {
                if (this.CanDuckSuit((Cards.Suit)i) == false)
                {
                    undisposableSuits++;
                }
            }
            if (this.trace)
            {
                Logger.b(undisposableSuits.ToString() + StringTable.BqU());
            }
            if (this.trace)
            {
                Logger.b(StringTable.Bqu());
            }
            return 4;
        }

        /// <summary>
        /// Chooses a lead through a fixed cascade of rules; the first rule that produces a card
        /// returns it. Hearts are offered only once broken and spades only when CanLeadSpades
        /// allows, and a score-based pick over playableCards closes the cascade.
        /// </summary>
        private CardAtom ChooseLead()
        {
            if (this.trace)
            {
                Logger.b(StringTable.BqV());
            }
            CardAtomGroup hand = this.hands[this.mySeat];
            // A hand made only of hearts has no alternative. The card at Cards[0] after B(true) is
            // led when it is a winner, this seat alone has points, and hearts are runnable;
            // otherwise Cards[0] after B(false).
            if (hand.NumCards == this.myHearts.NumCards)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.Bqv());
                }
                hand.B(true);
                CardAtom card = hand.Cards[0];
                if (this.IsWinner(card) && this.onlyMeTookPoints && this.IsSuitRunnable(Cards.Suit.Hearts))
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BqW() + hand.Cards[0]?.ToString());
                    }
                    return hand.Cards[0];
                }
                else
                {
                    hand.B(false);
                    if (this.trace)
                    {
                        Logger.b(StringTable.Bqw() + hand.Cards[0]?.ToString());
                    }
                    return hand.Cards[0];
                }
            }
            else if (CardAtomGroupExtensions.HasQueenOfSpades(this.playableCards) && this.unseenSpades.NumCards > 0 && this.unseenSpades.NumCards == this.CountHigherUnseen(Cards.Suit.Spades, Cards.Rank.Queen))
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BqX());
                }
                // Reached when the queen is playable and every unseen spade outranks it, so any
                // seat that follows in spades has to play a higher one.
                return new CardAtom(Cards.Suit.Spades, Cards.Rank.Queen);
            }
            else if (this.specialCard != null && hand.A(this.specialCard) && this.CountHigherUnseen(this.specialCard) == 0)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.Bqx());
                }
                // The special card is led once no unseen card of its suit outranks it.
                return this.specialCard;
            }
            else if (this.RollBool() && this.mySpades.NumCards > 0 && CardAtomGroupExtensions.HasQueenOfSpades(this.unseenSpades))
            {
                // Half the time, by RollBool, when holding spades while the queen is unseen: lead
                // a low spade to push the queen out. This needs no king or ace in hand, a single
                // unseen spade, or at least unseen spades divided by possible holders low spades;
                // for example 7 unseen and 3 holders needs 2.
                CardAtomGroup lowSpades = this.Filter(this.mySpades, RankFilter.BelowQueen);
                if (lowSpades.NumCards > 0)
                {
                    CardAtomGroup topSpades = this.Filter(this.mySpades, RankFilter.KingOrAce);
                    sbyte numPlayers = this.CountPossibleHolders(Cards.Suit.Spades);
                    int unseenCount = this.unseenSpades.NumCards;
                    if (topSpades.NumCards == 0 || unseenCount == 1 || lowSpades.NumCards >= unseenCount / numPlayers)
                    {
                        // At least two spades below the queen are required, so a lone low spade is
                        // kept.
                        if (lowSpades.NumCards > 1)
                        {
                            lowSpades.B(true);
                            if (this.trace)
                            {
                                Logger.b(StringTable.BqY() + lowSpades.Cards[0]?.ToString());
                            }
                            return lowSpades.Cards[0];
                        }
                    }
                }
            }
            // After the queen is gone and every opponent may still hold spades, lead Cards[0] of
            // spadesHigh after B(true).
            if (this.queenPlayed && this.mySpades.NumCards > 0 && this.unseenSpades.NumCards > 0 && this.spadesHigh.NumCards > 0 && this.CountPossibleHolders(Cards.Suit.Spades) == (this.playerCount - 1))
            {
                this.spadesHigh.B(true);
                if (this.trace)
                {
                    Logger.b(StringTable.Bqy() + this.spadesHigh.Cards[0]?.ToString());
                }
                return this.spadesHigh.Cards[0];
            }
            Cards.Suit? shortSuit = null;
            // ShortSuitScore grows with the unseen cards below this seat's card and shrinks with
            // suit length. Clubs win only on a strictly higher positive score; otherwise diamonds
            // are used if positive.
            int clubScore = this.ShortSuitScore(Cards.Suit.Clubs);
            int diamondScore = this.ShortSuitScore(Cards.Suit.Diamonds);
            if (clubScore > 0 && clubScore > diamondScore)
            {
                shortSuit = Cards.Suit.Clubs;
            }
            else if (diamondScore > 0)
            {
                shortSuit = Cards.Suit.Diamonds;
            }
            if (shortSuit.HasValue)
            {
                CardAtomGroup group = this.mySuits[(int)(shortSuit.Value)];
                group.B(true);
                CardAtomGroup unseenOfSuit = this.unseenBySuit[(int)shortSuit.Value];
                // The short-suit lead needs few points outstanding (ManyPointsOut false), or else
                // no queen-flush option, more than playerCount + 2 unseen cards of the suit, and
                // every opponent possibly holding it.
                if (!this.ManyPointsOut() || (!this.CanFlushQueen() && unseenOfSuit.NumCards > (this.playerCount + 2) && this.CountPossibleHolders(shortSuit.Value) == (this.playerCount - 1)))
                {
                    int index = 0;
                    // When Cards[0] is a diamond of jack or higher and a special card exists,
                    // index starts at -1 (skip). It becomes 0 when the special card is unbeatable
                    // or out of play, or it moves to the first card below a high diamond.
                    if (this.specialCard != null && this.IsHighDiamond(group.Cards[0]))
                    {
                        index = -1;
                        if (group.Cards[0].a(this.specialCard) && this.CountHigherUnseen(this.specialCard) == 0)
                        {
                            index = 0;
                        }
                        else if (this.unseenCards.A(this.specialCard) && this.CountHigherUnseen(this.specialCard) == 0)
                        {
                            index = 0;
                        }
                        else if (!this.unseenCards.A(this.specialCard) && !group.Cards[0].a(this.specialCard))
                        {
                            index = 0;
                        }
                        else
                        {
                            for (int i = 0; i < group.NumCards; i++)
                            {
                                if (!this.IsHighDiamond(group.Cards[i]))
                                {
                                    index = i;
                                    break;
                                }
                            }
                        }
                    }
                    // An index left at -1 skips the short-suit lead; otherwise every opponent must
                    // still possibly hold the suit.
                    if (index >= 0 && this.CountPossibleHolders(group.Cards[index].Suit) == (this.playerCount - 1))
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BqZ() + group.Cards[index]?.ToString());
                        }
                        return group.Cards[index];
                    }
                }
            }
            // With hearts broken, the first heart after B(false) is led when it ranks below the
            // first unseen heart after B(false).
            if (this.heartsBroken && this.myHearts.NumCards > 0 && this.unseenHearts.NumCards > 0)
            {
                this.myHearts.B(false);
                this.unseenHearts.B(false);
                if (this.myHearts.Cards[0].Rank < this.unseenHearts.Cards[0].Rank)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.Bqz() + this.myHearts.Cards[0]?.ToString());
                    }
                    return this.myHearts.Cards[0];
                }
            }
            // The three groups only record suits, using AceHigh as a placeholder rank. Ace: this
            // seat has cards below every unseen card of the suit. King: the suit appears in
            // NearlyLowest of the hand. Queen: GetLowCards finds cards.
            CardAtomGroup aceGroup = new CardAtomGroup(StringTable.BRA());
            for (sbyte s = 0; s < 4; s++)
            {
                if (this.CardsBelowAllUnseen((Cards.Suit)s).NumCards > 0)
                {
                    bool addAce = true;
                    if (s == 0 && !this.heartsBroken)
                    {
                        addAce = false;
                    }
                    if (s == 1 && !this.CanLeadSpades())
                    {
                        addAce = false;
                    }
                    if (addAce)
                    {
                        aceGroup.A((Cards.Suit)s, Cards.Rank.AceHigh, false);
                    }
                }
            }
            CardAtomGroup kingGroup = new CardAtomGroup(StringTable.BRa());
            CardAtomGroup sortedSuitGroup = this.NearlyLowest(hand);
            for (sbyte s = 0; s < 4; s++)
            {
                if (OfSuit(sortedSuitGroup, (Cards.Suit)s).NumCards > 0)
                {
                    bool addKing = true;
                    if (s == 0 && !this.heartsBroken)
                    {
                        addKing = false;
                    }
                    if (s == 1 && !this.CanLeadSpades())
                    {
                        addKing = false;
                    }
                    // Drops the suit when few opponents may still hold it. With four players, 3 -
                    // holders >= 2 holds for one holder or none, so the king group needs at least
                    // two possible holders.
                    if ((this.playerCount - 1 - this.CountPossibleHolders((Cards.Suit)s)) >= (this.playerCount - 2))
                    {
                        addKing = false;
                    }
                    if (addKing)
                    {
                        kingGroup.A((Cards.Suit)s, Cards.Rank.AceHigh, false);
                    }
                }
            }
            CardAtomGroup queenGroup = new CardAtomGroup(StringTable.BRB());
            for (sbyte s = 0; s < 4; s++)
            {
                if (this.GetLowCards((Cards.Suit)s).NumCards > 0)
                {
                    bool addQueen = true;
                    if (s == 0 && !this.heartsBroken)
                    {
                        addQueen = false;
                    }
                    if (s == 1 && !this.CanLeadSpades())
                    {
                        addQueen = false;
                    }
                    if (addQueen)
                    {
                        queenGroup.A((Cards.Suit)s, Cards.Rank.AceHigh, false);
                    }
                }
            }
            // The ace group is tried only while the queen of spades is unseen. Its suit order
            // comes from c() in randomMode 0, otherwise from B with true in mode 2.
            if (CardAtomGroupExtensions.HasQueenOfSpades(this.unseenCards) && aceGroup.NumCards > 0)
            {
                if (this.randomMode == 0)
                {
                    aceGroup.c();
                }
                else
                {
                    aceGroup.B((this.randomMode == 2) ? true : false);
                }
                for (int i = 0; i < aceGroup.NumCards; i++)
                {
                    Cards.Suit suit = aceGroup.Cards[i].Suit;
                    if (suit != Cards.Suit.Spades || this.CanLeadSpades() == true)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BRb() + this.mySuits[(int)(suit)].Cards[0]?.ToString());
                        }
                        // Returns mySuits[suit].Cards[0], whose order is the one the last call on
                        // that group left, for example the B(false) inside CardsBelowAllUnseen.
                        return this.mySuits[(int)(suit)].Cards[0];
                    }
                }
            }
            if (kingGroup.NumCards > 0)
            {
                if (this.randomMode == 0)
                {
                    kingGroup.c();
                }
                else
                {
                    kingGroup.B((this.randomMode == 2) ? true : false);
                }
                for (int i = 0; i < kingGroup.NumCards; i++)
                {
                    Cards.Suit suit = kingGroup.Cards[i].Suit;
                    if (suit != Cards.Suit.Spades || this.CanLeadSpades() == true)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BRC() + this.mySuits[(int)(suit)].Cards[0]?.ToString());
                        }
                        return this.mySuits[(int)(suit)].Cards[0];
                    }
                }
            }
            if (queenGroup.NumCards > 0)
            {
                if (this.randomMode == 0)
                {
                    queenGroup.c();
                }
                else
                {
                    queenGroup.B((this.randomMode == 2) ? true : false);
                }
                for (int i = 0; i < queenGroup.NumCards; i++)
                {
                    Cards.Suit suit = queenGroup.Cards[i].Suit;
                    if (suit != Cards.Suit.Spades || this.CanLeadSpades() == true)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BRc() + this.mySuits[(int)(suit)].Cards[0]?.ToString());
                        }
                        return this.mySuits[(int)(suit)].Cards[0];
                    }
                }
            }
            // For each allowed suit, takes its Cards[0] and keeps the card with the most unseen
            // cards above it. The start value of 0 means a card with nothing above it is never
            // picked here.
            int bestJackScore = 0;
            CardAtom bestJack = null;
            for (sbyte s = 0; s < 4; s++)
            {
                if (this.mySuits[s].NumCards > 0)
                {
                    bool addJack = true;
                    if (s == 0 && !this.heartsBroken)
                    {
                        addJack = false;
                    }
                    if (s == 1 && !this.CanLeadSpades())
                    {
                        addJack = false;
                    }
                    if (addJack)
                    {
                        CardAtom card = this.mySuits[s].Cards[0];
                        // When the suit holds the special card plus others, a(specialCard) is
                        // called on the shared suit group before Cards[0] is read again, and that
                        // call's effect stays until the next SplitHand.
                        if (this.specialCard != null && this.mySuits[s].A(this.specialCard) && this.mySuits[s].NumCards > 1)
                        {
                            this.mySuits[s].a(this.specialCard);
                            card = this.mySuits[s].Cards[0];
                        }
                        int cardScore = this.CountHigherUnseen(card);
                        if (cardScore > bestJackScore)
                        {
                            bestJackScore = cardScore;
                            bestJack = card;
                        }
                    }
                }
            }
            if (bestJack != null)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BRD() + bestJack?.ToString());
                }
                return bestJack;
            }
            // Second pass over every suit except unbroken hearts. Among cards outside the LowRank
            // band with more than three higher unseen cards, the highest rank wins; spades are not
            // checked with CanLeadSpades here.
            int bestCardScore = 0;
            bestJack = null;
            for (sbyte s = 0; s < 4; s++)
            {
                if (this.specialCard != null && this.mySuits[s].A(this.specialCard) && this.mySuits[s].NumCards > 1)
                {
                    this.mySuits[s].a(this.specialCard);
                }
                if (this.mySuits[s].NumCards > 0)
                {
                    if (s != 0 || this.heartsBroken)
                    {
                        CardAtomGroup suitLowGroup = this.Filter(this.mySuits[s], RankFilter.LowRank);
                        for (int i = 0; i < this.mySuits[s].NumCards; i++)
                        {
                            CardAtom card = this.mySuits[s].Cards[i];
                            if (!suitLowGroup.A(card) && this.CountHigherUnseen(card) > 3 && (int)(card.Rank) > bestCardScore)
                            {
                                bestCardScore = (int)(card.Rank);
                                bestJack = card;
                            }
                        }
                    }
                }
            }
            if (bestJack != null)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BRd() + bestJack?.ToString());
                }
                return bestJack;
            }
            // Fallback leads in the order diamonds, clubs, broken hearts, spades. Each leads
            // Cards[0] after B(false) when it ranks below the first unseen card of the suit after
            // B(true).
            if (this.myDiamonds.NumCards > 0 && this.unseenDiamonds.NumCards > 0)
            {
                if (this.specialCard != null && this.myDiamonds.A(this.specialCard) && this.myDiamonds.NumCards > 1)
                {
                    this.myDiamonds.a(this.specialCard);
                }
                this.myDiamonds.B(false);
                this.unseenDiamonds.B(true);
                if (this.myDiamonds.Cards[0].Rank < this.unseenDiamonds.Cards[0].Rank)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BRE() + this.myDiamonds.Cards[0]?.ToString());
                    }
                    return this.myDiamonds.Cards[0];
                }
            }
            if (this.myClubs.NumCards > 0 && this.unseenClubs.NumCards > 0)
            {
                this.myClubs.B(false);
                this.unseenClubs.B(true);
                if (this.myClubs.Cards[0].Rank < this.unseenClubs.Cards[0].Rank)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BRe() + this.myClubs.Cards[0]?.ToString());
                    }
                    return this.myClubs.Cards[0];
                }
            }
            if (this.heartsBroken && this.myHearts.NumCards > 0 && this.unseenHearts.NumCards > 0)
            {
                this.myHearts.B(false);
                this.unseenHearts.B(true);
                if (this.myHearts.Cards[0].Rank < this.unseenHearts.Cards[0].Rank)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BRF() + this.myHearts.Cards[0]?.ToString());
                    }
                    return this.myHearts.Cards[0];
                }
            }
            if (this.mySpades.NumCards > 0 && this.unseenSpades.NumCards > 0)
            {
                this.mySpades.B(false);
                this.unseenSpades.B(true);
                // The spade fallback also refuses the king and the queen of spades, even when they
                // rank below the first unseen spade.
                if (this.mySpades.Cards[0].Rank < this.unseenSpades.Cards[0].Rank && !this.mySpades.Cards[0].a(Cards.Suit.Spades, Cards.Rank.King) && CardAtomExtensions.IsQueenOfSpades(this.mySpades.Cards[0]) == false)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BRf() + this.mySpades.Cards[0]?.ToString());
                    }
                    return this.mySpades.Cards[0];
                }
            }
            // While holding hearts, lead a club or diamond in a suit every opponent may hold,
            // provided the first unseen card of that suit after B(true) does not rank below it.
            if (this.myHearts.NumCards > 0)
            {
                CardAtomGroup minorCards = this.Filter(hand, RankFilter.MinorSuit);
                if (minorCards.NumCards > 0)
                {
                    for (int i = 0; i < minorCards.NumCards; i++)
                    {
                        if (this.CountPossibleHolders(minorCards.Cards[i].Suit) == (this.playerCount - 1))
                        {
                            CardAtomGroup group = this.unseenBySuit[(int)(minorCards.Cards[i].Suit)];
                            group.B(true);
                            bool useCard = true;
                            if (group.NumCards == 0)
                            {
                                useCard = false;
                            }
                            if (useCard && group.Cards[0].Rank < minorCards.Cards[i].Rank)
                            {
                                useCard = false;
                            }
                            if (useCard)
                            {
                                if (this.trace)
                                {
                                    Logger.b(StringTable.BRG() + minorCards.Cards[i]?.ToString());
                                }
                                return minorCards.Cards[i];
                            }
                        }
                    }
                }
            }
            // Holding the queen plus other spades: lead mySpades.Cards[0], or Cards[1] when
            // Cards[0] is the queen, without checking the order first.
            if (CardAtomGroupExtensions.HasQueenOfSpades(hand) && this.mySpades.NumCards > 1)
            {
                CardAtom card = this.mySpades.Cards[0];
                if (this.mySpades.Cards[0].Rank == Cards.Rank.Queen)
                {
                    card = this.mySpades.Cards[1];
                }
                if (this.trace)
                {
                    Logger.b(StringTable.BRg() + card?.ToString());
                }
                return card;
            }
            // Last scored pick over playableCards: 10 per card counted by S.A at the card's rank,
            // minus 10 per card counted by S.a, and minus 50 for the queen when S.a counts any.
            // For example, counts of 3 and 1 give 20; on ties the earlier card is kept.
            int bestCardIndex = -1;
            int bestCardRank = 0;
            for (int i = 0; i < this.playableCards.NumCards; i++)
            {
                CardAtom theCard = this.playableCards.A(i);
                int counted = S.A(this.unseenBySuit[(int)(theCard.Suit)], theCard.Rank, null).NumCards;
                int higher = S.a(this.unseenBySuit[(int)(theCard.Suit)], theCard.Rank, null).NumCards;
                int cardRank = counted * 10 - higher * 10;
                if (CardAtomExtensions.IsQueenOfSpades(theCard) && higher > 0)
                {
                    cardRank -= 50;
                }
                if (this.trace)
                {
                    Logger.b(string.Format(StringTable.BRH(), theCard, cardRank));
                }
                if (bestCardIndex < 0 || cardRank > bestCardRank)
                {
                    bestCardIndex = i;
                    bestCardRank = cardRank;
                }
            }
            if (bestCardIndex >= 0)
            {
                if (this.trace)
                {
                    Logger.b(string.Format(StringTable.BRh(), this.playableCards.Cards[bestCardIndex]));
                }
                return this.playableCards.Cards[bestCardIndex];
            }
            else
            {
                this.playableCards.B(false);
                int randomIndex = this.RollBetween(0, this.playableCards.NumCards - 1);
                if (this.trace)
                {
                    Logger.b(string.Format(StringTable.BRI(), this.playableCards.Cards[randomIndex], this.playableCards.e()));
                }
                return this.playableCards.Cards[randomIndex];
            }
        }

        /// <summary>
        /// Chooses a card of the led suit. It tries, in order: a safe win, spade handling around
        /// the queen, heart handling, the first trick, special-card plays, ducking under the trick
        /// card, last-seat plays, long-suit plays, and finally the highest card below the trick
        /// card or the first card of the suit.
        /// </summary>
        private CardAtom ChooseFollow()
        {
            if (this.debug)
            {
                Logger.b(StringTable.BRi());
            }
            CardAtomGroup hand = this.hands[this.mySeat];
            // card is whatever currentTrick.A(ledSuit) returns; every rank comparison below
            // measures against it.
            CardAtomGroup suit = this.mySuits[(int)(this.ledSuit)];
            suit.B(false);
            CardAtom card = this.currentTrick.A(this.ledSuit);
            OfSuit(this.currentTrick, this.ledSuit).B(true);
            CardAtomGroup unseenLed = OfSuit(this.unseenCards, this.ledSuit);
            unseenLed.B(true);
            // Can win the trick without risk: this seat's top card beats the trick card and either
            // no led-suit card is unseen, it beats the first unseen card, or this seat plays last.
            if (suit.Cards[0].Rank > card.Rank)
            {
                if (unseenLed.NumCards == 0 || suit.Cards[0].Rank > unseenLed.Cards[0].Rank || this.currentTrick.NumCards == this.playerCount - 1)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BRJ());
                    }
                    bool checkSuit = true;
                    // The queen is taken out of consideration when other spades remain; holding
                    // only the queen, or seeing the queen already on the table, abandons this
                    // branch.
                    if (CardAtomGroupExtensions.HasQueenOfSpades(suit))
                    {
                        if (suit.NumCards > 1)
                        {
                            suit.a(Cards.Suit.Spades, Cards.Rank.Queen);
                        }
                        else
                        {
                            checkSuit = false;
                        }
                    }
                    if (CardAtomGroupExtensions.HasQueenOfSpades(this.currentTrick))
                    {
                        checkSuit = false;
                    }
                    // Plays the special card if held; in extended scoring with hearts led, plays
                    // Cards[0]; otherwise plays the last card of the suit.
                    if (checkSuit)
                    {
                        if (this.specialCard != null && suit.A(this.specialCard))
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRj());
                            }
                            return this.specialCard;
                        }
                        else if (this.extendedScoring && this.ledSuit == Cards.Suit.Hearts)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRK() + suit.Cards[0]?.ToString());
                            }
                            return suit.Cards[0];
                        }
                        else
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRk() + suit.Cards[suit.NumCards - 1]?.ToString());
                            }
                            return suit.Cards[suit.NumCards - 1];
                        }
                    }
                }
            }
            // Spades led while the queen is still in play, either unseen or in hand. Each
            // sub-branch returns, so later spade logic is not reached in this case.
            if (this.ledSuit == Cards.Suit.Spades)
            {
                if (CardAtomGroupExtensions.HasQueenOfSpades(this.unseenCards) || CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades))
                {
                    if (CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades) && CardAtomGroupExtensions.HasQueenOfSpades(this.playableCards))
                    {
                        // With the queen playable: when the point leader is taking the trick and
                        // should be stopped, play mySpades.Cards[0] after B(false).
                        if (this.LeaderTakesTrick() && this.ShouldStopMoon(out _))
                        {
                            this.mySpades.B(false);
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRL() + this.mySpades.Cards[0]?.ToString());
                            }
                            return this.mySpades.Cards[0];
                        }
                        // A king or ace of spades already on the table receives the queen unless
                        // ShouldDumpOnLeader says false; a null answer also drops it.
                        if (CardAtomGroupExtensions.HasKingOrAceOfSpades(this.currentTrick))
                        {
                            if (this.ShouldDumpOnLeader(out _) != false)
                            {
                                if (this.trace)
                                {
                                    Logger.b(StringTable.BRl());
                                }
                                return new CardAtom(Cards.Suit.Spades, Cards.Rank.Queen);
                            }
                        }
                        // If PredictWinner names this seat and a king or ace of spades is
                        // playable, and the point leader need not be stopped, take the trick with
                        // PickCard over the playable spades selected at queen rank by S.A.
                        bool meShouldWin = this.PredictWinner(out _) == this.mySeat && CardAtomGroupExtensions.HasKingOrAceOfSpades(this.playableCards);
                        if (meShouldWin && !this.ShouldStopMoon(out _))
                        {
                            CardAtom bigSpade = CardAtomGroupExtensions.PickCard(S.A(S.A(this.playableCards, Cards.Suit.Spades, null), Cards.Rank.Queen, null), this.randomMode);
                            if (this.trace)
                            {
                                Logger.b(string.Format(StringTable.BRM(), bigSpade));
                            }
                            return bigSpade;
                        }
                        this.mySpades.B(false);
                        // When Cards[0] after B(false) is the queen and the last spade is
                        // playable, play that last spade unless it is itself the queen and
                        // ShouldDumpOnLeader says false.
                        if (CardAtomExtensions.IsQueenOfSpades(this.mySpades.Cards[0]) && this.playableCards.A(this.mySpades.Cards[this.mySpades.NumCards - 1]))
                        {
                            CardAtom topSpade = this.mySpades.Cards[this.mySpades.NumCards - 1];
                            if (!CardAtomExtensions.IsQueenOfSpades(topSpade) || this.ShouldDumpOnLeader(out _) != false)
                            {
                                if (this.trace)
                                {
                                    Logger.b(StringTable.BRm() + topSpade?.ToString());
                                }
                                return topSpade;
                            }
                        }
                        // Otherwise play a spade below the queen, Cards[0] after B(true); this
                        // relies on such a spade existing.
                        CardAtomGroup lowSpades = this.Filter(this.mySpades, RankFilter.BelowQueen);
                        lowSpades.B(true);
                        if (this.trace)
                        {
                            Logger.b(StringTable.BRN() + lowSpades.Cards[0]?.ToString());
                        }
                        return lowSpades.Cards[0];
                    }
                    else if (hand.A(Cards.Suit.Spades, Cards.Rank.King) || hand.A(Cards.Suit.Spades, Cards.Rank.AceHigh))
                    {
                        this.mySpades.B(true);
                        // This branch only writes a trace line; control then falls through to the
                        // PreferHighSpades test below.
                        if (this.GetPointHolders(true) != null && this.ShouldStopMoon(out _) && CardAtomGroupExtensions.HasQueenOfSpades(this.unseenCards) && this.unseenHearts.NumCards < 8)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRn());
                            }
                        }
                        else if (this.currentTrick.NumCards == this.playerCount - 1 && !CardAtomGroupExtensions.HasQueenOfSpades(this.currentTrick))
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRO() + this.mySpades.Cards[0]?.ToString());
                            }
                            return this.mySpades.Cards[0];
                        }
                        // PreferHighSpades returns false, so the else branch is the one taken.
                        if (this.PreferHighSpades())
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRo() + this.mySpades.Cards[this.mySpades.NumCards - 1]?.ToString());
                            }
                            return this.mySpades.Cards[this.mySpades.NumCards - 1];
                        }
                        else
                        {
                            this.mySpades.B(false);
                            // If Cards[0] after B(false) is king or higher, play the last card of
                            // mySpades; otherwise play the top of the spades below the king.
                            if (this.mySpades.Cards[0].Rank >= Cards.Rank.King)
                            {
                                if (this.trace)
                                {
                                    Logger.b(StringTable.BRP() + this.mySpades.Cards[this.mySpades.NumCards - 1]?.ToString());
                                }
                                return this.mySpades.Cards[this.mySpades.NumCards - 1];
                            }
                            else
                            {
                                CardAtomGroup lowerSpades = this.Filter(this.mySpades, RankFilter.BelowKing);
                                lowerSpades.B(true);
                                if (this.trace)
                                {
                                    Logger.b(StringTable.BRp() + lowerSpades.Cards[0]?.ToString());
                                }
                                return lowerSpades.Cards[0];
                            }
                        }
                    }
                    else
                    {
                        // No queen, king or ace in hand: play mySpades.Cards[0] after B(true).
                        this.mySpades.B(true);
                        if (this.trace)
                        {
                            Logger.b(StringTable.BRQ() + this.mySpades.Cards[0]?.ToString());
                        }
                        return this.mySpades.Cards[0];
                    }
                }
            }
            // Reached with the queen already on the table: it is then in neither unseenCards nor
            // mySpades, so the previous block was skipped.
            if (this.ledSuit == Cards.Suit.Spades && CardAtomGroupExtensions.HasQueenOfSpades(this.currentTrick))
            {
                if (hand.A(Cards.Suit.Spades, Cards.Rank.King) || hand.A(Cards.Suit.Spades, Cards.Rank.AceHigh))
                {
                    // With fewer than six unseen hearts, while the point leader is taking the
                    // trick and should be stopped, take the queen with the ace, else the king.
                    // This log is written even when trace is off.
                    if (this.unseenHearts.NumCards < 6 && this.LeaderTakesTrick() && this.ShouldStopMoon(out _))
                    {
                        Logger.b(StringTable.BRq());
                        if (hand.A(Cards.Suit.Spades, Cards.Rank.AceHigh))
                        {
                            return new CardAtom(Cards.Suit.Spades, Cards.Rank.AceHigh);
                        }
                        else
                        {
                            return new CardAtom(Cards.Suit.Spades, Cards.Rank.King);
                        }
                    }
                }
            }
            if (this.ledSuit == Cards.Suit.Hearts)
            {
                // Hearts led. The first heart after B(false) outranking the trick card means this
                // seat can play above it.
                this.myHearts.B(false);
                if (this.myHearts.Cards[0].Rank > card.Rank)
                {
                    // Last to play, or nothing unseen beats that heart: play the last heart of the
                    // group. Otherwise play Cards[0].
                    if (this.currentTrick.NumCards == this.playerCount - 1 || this.CountHigherUnseen(this.myHearts.Cards[0]) == 0)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BRR() + this.myHearts.Cards[this.myHearts.NumCards - 1]?.ToString());
                        }
                        return this.myHearts.Cards[this.myHearts.NumCards - 1];
                    }
                    else
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BRr() + this.myHearts.Cards[0]?.ToString());
                        }
                        return this.myHearts.Cards[0];
                    }
                }
                else
                {
                    bool urgent;
                    // Cannot beat the trick card with Cards[0], but the point leader is winning
                    // and should be stopped, and the last heart outranks the trick card: consider
                    // overtaking.
                    if (this.pointLeaderWinningTrick == true && this.ShouldStopMoon(out urgent) && this.myHearts.Cards[this.myHearts.NumCards - 1].Rank > card.Rank)
                    {
                        // Overtake with the last heart when stopping is urgent, the leader has the
                        // queen among their secondary cards, the leader already holds more than 13
                        // (standard) or 64 (extended) points, or fewer than five hearts are
                        // unseen.
                        if (urgent || CardAtomGroupExtensions.HasQueenOfSpades(this.secondaryCards[(int)this.pointHolders[0].Seat]) || ((this.extendedScoring && this.pointHolders[0].Points > 64) || (!this.extendedScoring && this.pointHolders[0].Points > 13) || this.unseenHearts.NumCards < 5))
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRS() + this.myHearts.Cards[this.myHearts.NumCards - 1]?.ToString());
                            }
                            return this.myHearts.Cards[this.myHearts.NumCards - 1];
                        }
                        else if (this.myHearts.NumCards > 1 && this.unseenHearts.NumCards > 5)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRs() + this.myHearts.Cards[this.myHearts.NumCards - 2]?.ToString());
                            }
                            return this.myHearts.Cards[this.myHearts.NumCards - 2];
                        }
                    }
                    // Duck with HighestUnder. While blocking, Cards[1] after B(true) is preferred
                    // when it also ranks below the trick card.
                    CardAtom lowerHeart = this.HighestUnder(card);
                    if (lowerHeart != null)
                    {
                        this.myHearts.B(true);
                        if (this.pointLeaderWinningTrick == true && this.ShouldStopMoon(out _) && this.myHearts.NumCards > 1 && this.myHearts.Cards[1].Rank < card.Rank)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRT() + this.myHearts.Cards[1]?.ToString());
                            }
                            return this.myHearts.Cards[1];
                        }
                        else
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRt() + lowerHeart?.ToString());
                            }
                            return lowerHeart;
                        }
                    }
                    else
                    {
                        // No heart ranks below the trick card, so Cards[0] after B(false) is
                        // played.
                        this.myHearts.B(false);
                        if (this.trace)
                        {
                            Logger.b(StringTable.BRr() + this.myHearts.Cards[0]?.ToString());
                        }
                        return this.myHearts.Cards[0];
                    }
                }
            }
            // With no completed tricks and shortcuts allowed, the first trick carries no points,
            // so Cards[0] after B(true) is played at once.
            if (this.tricks.Length == 0 && suit.NumCards > 0 && this.blockShortcuts == false)
            {
                suit.B(true);
                if (this.trace)
                {
                    Logger.b(StringTable.BRU() + suit.Cards[0]?.ToString());
                }
                return suit.Cards[0];
            }
            // Diamonds led below the jack and the special card is unbeatable: play it to win the
            // trick.
            if (this.specialCard != null && suit.A(this.specialCard) && this.CountHigherUnseen(this.specialCard) == 0 && this.ledSuit == Cards.Suit.Diamonds && this.currentTrick.A(this.ledSuit).Rank < Cards.Rank.Jack)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BRu());
                }
                return this.specialCard;
            }
            // The special card is on the table without the queen: overtake with the first card
            // above the trick card, unless that card is a queen-or-higher spade.
            if (this.specialCard != null && this.currentTrick.A(this.specialCard) && CardAtomGroupExtensions.HasQueenOfSpades(this.currentTrick) == false && suit.NumCards > 0)
            {
                CardAtomGroup higherCards = this.CardsAbove(suit, card);
                if (higherCards.NumCards > 0)
                {
                    if (higherCards.Cards[0].Suit != Cards.Suit.Spades || higherCards.Cards[0].Rank < Cards.Rank.Queen)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BRV() + higherCards.Cards[0]?.ToString());
                        }
                        return higherCards.Cards[0];
                    }
                }
            }
            CardAtomGroup lowCardsOfSuit = this.GetLowCards(this.ledSuit);
            // When unseenLed.A() is true, or every card this seat holds in the suit is in
            // GetLowCards, duck with Cards[0] of the cards below the trick card after B(true).
            if (unseenLed.A() == true || lowCardsOfSuit.NumCards == suit.NumCards)
            {
                CardAtomGroup lowCards = this.CardsBelow(suit, card);
                if (lowCards.NumCards > 0)
                {
                    lowCards.B(true);
                    if (this.trace)
                    {
                        Logger.b(StringTable.BRv() + lowCards.Cards[0]?.ToString());
                    }
                    return lowCards.Cards[0];
                }
            }

            // Last to play with at most 10 points on the table: taking the trick costs little, so
            // it plays the special card when that wins, or otherwise a high card.
            if (this.currentTrick.NumCards == this.playerCount - 1 && this.CountPoints(this.currentTrick) <= 10)
            {
                suit.B(true);
                if (this.specialCard != null && suit.A(this.specialCard))
                {
                    if (this.specialCard.Rank > card.Rank)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BRW());
                        }
                        return this.specialCard;
                    }
                    else
                    {
                        if (suit.NumCards > 1)
                        {
                            suit.a(this.specialCard);
                        }
                    }
                }
                // Two or more cards with Cards[0] above the trick card: play the first card S.a
                // returns below the trick rank when IsSuitSafe fails, or when it has as many
                // higher unseen cards as Cards[0].
                if (suit.NumCards >= 2 && suit.Cards[0].Rank > card.Rank)
                {
                    CardAtomGroup lower = S.a(suit, card.Rank, null);
                    if (lower.a())
                    {
                        if (this.IsSuitSafe(this.ledSuit) == false || this.CountHigherUnseen(suit.Cards[0]) == this.CountHigherUnseen(lower.Cards[0]))
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRw() + lower.Cards[0]?.ToString());
                            }
                            return lower.Cards[0];
                        }
                    }
                }
                if (this.trace)
                {
                    Logger.b(StringTable.BRX() + suit.Cards[0]?.ToString());
                }
                return suit.Cards[0];
            }

            // More than four cards in the led suit, with the queen gone or no PreferHighSpades,
            // and no queen on the table: shed a high card from the long suit.
            if (this.mySuits[(int)(this.ledSuit)].NumCards > 4)
            {
                if (!CardAtomGroupExtensions.HasQueenOfSpades(this.unseenCards) || this.PreferHighSpades())
                {
                    if (CardAtomGroupExtensions.HasQueenOfSpades(this.currentTrick) == false)
                    {
                        suit.B(true);
                        if (this.specialCard != null && suit.A(this.specialCard))
                        {
                            if (this.CountHigherUnseen(this.specialCard) == 0)
                            {
                                if (this.ledSuit != Cards.Suit.Diamonds || this.currentTrick.A(this.ledSuit).Rank < Cards.Rank.Jack)
                                {
                                    if (this.trace)
                                    {
                                        Logger.b(StringTable.BRx());
                                    }
                                    return this.specialCard;
                                }
                            }
                            if (suit.NumCards > 1)
                            {
                                suit.a(this.specialCard);
                            }
                        }
                        int targetIndex = 0;
                        if (this.ledSuit == Cards.Suit.Spades && this.currentTrick.A(this.ledSuit).Rank < Cards.Rank.Queen && CardAtomExtensions.IsQueenOfSpades(suit.Cards[0]) == true)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRY());
                            }
                            // Index 12 is below suit.NumCards only when the suit holds 13 cards,
                            // so in practice this skips the return below.
                            targetIndex = 12;
                        }
                        if (targetIndex == 0)
                        {
                            // The queen as Cards[0] while the point leader should be stopped moves
                            // the choice to Cards[1].
                            if (CardAtomExtensions.IsQueenOfSpades(suit.Cards[0]) && this.pointHolders != null && this.ShouldStopMoon(out _))
                            {
                                if (this.trace)
                                {
                                    Logger.b(StringTable.BRy());
                                }
                                targetIndex = 1;
                            }
                        }
                        if (targetIndex < suit.NumCards)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BRZ() + suit.Cards[targetIndex]?.ToString());
                            }
                            return suit.Cards[targetIndex];
                        }
                    }
                }
            }
            // Duck with HighestUnder when possible. While blocking a winning point leader, a heart
            // or queen found there is swapped for one of the two cards below it that is neither.
            CardAtom underCard = this.HighestUnder(card);
            if (underCard != null)
            {
                if (this.pointLeaderWinningTrick == true && this.ShouldStopMoon(out _) && (CardAtomExtensions.IsQueenOfSpades(underCard) || CardAtomExtensions.IsHearts(underCard)))
                {
                    // This log is written regardless of trace.
                    Logger.g(StringTable.BRz());
                    CardAtomGroup lowerCards = this.CardsBelow(suit, underCard);
                    lowerCards.B(true);
                    if (lowerCards.NumCards >= 2)
                    {
                        int handIndex = -1;
                        if (!CardAtomExtensions.IsQueenOfSpades(lowerCards.Cards[0]) && lowerCards.Cards[0].Suit != Cards.Suit.Hearts)
                        {
                            handIndex = 0;
                        }
                        if (handIndex == -1 && !CardAtomExtensions.IsQueenOfSpades(lowerCards.Cards[1]) && lowerCards.Cards[1].Suit != Cards.Suit.Hearts)
                        {
                            handIndex = 1;
                        }
                        if (handIndex != -1)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BrA() + lowerCards.Cards[handIndex]?.ToString());
                            }
                            return lowerCards.Cards[handIndex];
                        }
                    }
                }
                else
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.Bra() + underCard?.ToString());
                    }
                    return underCard;
                }
            }
            // Last resort: call a(specialCard) when it is held with other cards, then play
            // Cards[0] after B(false).
            if (this.specialCard != null && suit.A(this.specialCard) && suit.NumCards > 1)
            {
                suit.a(this.specialCard);
            }
            suit.B(false);
            if (this.trace)
            {
                Logger.b(StringTable.BrB() + suit.Cards[0]?.ToString());
            }
            return suit.Cards[0];
        }

        /// <summary>
        /// Chooses a card while void in the led suit. It may block a single point leader, throw
        /// hearts or the queen, or score up to three candidates per suit and pick among the best,
        /// and finally falls back to a low playable card.
        /// </summary>
        private CardAtom ChooseDiscard()
        {
            if (this.debug)
            {
                Logger.b(StringTable.Brb());
            }
            // The point total above which a single holder is considered worth blocking: 5 in
            // standard scoring, 32 in extended.
            int pointLimit = 5;
            if (this.extendedScoring)
            {
                pointLimit = 32;
            }
            if (this.debug && ListUtil.a(this.pointHolders))
            {
                Logger.b(StringTable.Bql() + this.pointHolders[0].Seat.ToString() + StringTable.BrC() + this.pointHolders[0].Points.ToString());
            }
            bool leaderTakes = this.LeaderTakesTrick();
            bool stopMoon = this.ShouldStopMoon(out _);
            // Blocking branch: one point holder above the limit who is taking this trick and
            // should be stopped. The discard then avoids feeding that seat points.
            if (this.pointHolders?.Count == 1 && this.pointHolders[0].Points > pointLimit && leaderTakes && stopMoon)
            {
                Cards.Suit longSuit = Cards.Suit.Unset;
                int longSuitCount = 0;
                // Only diamonds (2) and clubs (3) are compared. The strict greater-than keeps
                // diamonds on a tie.
                for (sbyte s = 0; s < 4; s++)
                {
                    if (s != 0 && s != 1 && this.mySuits[s].NumCards > longSuitCount)
                    {
                        longSuit = (Cards.Suit)s;
                        longSuitCount = this.mySuits[s].NumCards;
                    }
                }
                if (longSuit != Cards.Suit.Unset && this.mySuits[(int)longSuit].NumCards > 0)
                {
                    CardAtomGroup group = this.mySuits[(int)longSuit];
                    group.B(false);
                    // Plays Cards[0] after B(false) when the suit has more than two cards, or two
                    // cards with more than two higher unseen, or one card with more than one.
                    if (longSuitCount > 2 || (longSuitCount == 2 && this.CountHigherUnseen(group.Cards[0]) > 2 || longSuitCount == 1 && this.CountHigherUnseen(group.Cards[0]) > 1))
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.Brc() + group.Cards[0]?.ToString());
                        }
                        return group.Cards[0];
                    }
                }
                else
                {
                    // With no diamond or club, tries a spade other than the queen (Cards[1] when
                    // the queen comes first and no hearts are held, or Cards[0] when below the
                    // queen), and then a heart.
                    if (this.mySpades.NumCards > 0)
                    {
                        this.mySpades.B(false);
                        if (CardAtomExtensions.IsQueenOfSpades(this.mySpades.Cards[0]))
                        {
                            if (this.myHearts.NumCards == 0)
                            {
                                this.mySpades.B(false);
                                if (this.mySpades.NumCards > 1 && this.playableCards.A(this.mySpades.Cards[1]))
                                {
                                    if (this.trace)
                                    {
                                        Logger.b(StringTable.BrD() + this.mySpades.Cards[1]?.ToString());
                                    }
                                    return this.mySpades.Cards[1];
                                }
                            }
                        }
                        else if (this.playableCards.A(this.mySpades.Cards[0]) && this.mySpades.Cards[0].Rank < Cards.Rank.Queen)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.Brd() + this.mySpades.Cards[0]?.ToString());
                            }
                            return this.mySpades.Cards[0];
                        }
                    }
                    if (this.myHearts.NumCards > 0)
                    {
                        this.myHearts.B(false);
                        if (this.playableCards.A(this.myHearts.Cards[0]))
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BrE() + this.myHearts.Cards[0]?.ToString());
                            }
                            return this.myHearts.Cards[0];
                        }
                    }
                }
            }
            CardAtom trickHeart = this.currentTrick.A(Cards.Suit.Hearts);
            // Blocking while no queen is on the table, and either a heart was led or no heart is
            // on the table yet: throw a heart. This is the lone heart below the king, or Cards[1]
            // after B(true) when several are held.
            if (this.ShouldBlockLeader(false) && stopMoon && !CardAtomGroupExtensions.HasQueenOfSpades(this.currentTrick))
            {
                if (CardAtomExtensions.IsHearts(this.leadCard) || trickHeart == null)
                {
                    this.myHearts.B(true);
                    int heartIndex = -1;
                    if (this.myHearts.NumCards == 1 && this.myHearts.Cards[0].Rank < Cards.Rank.King)
                    {
                        heartIndex = 0;
                    }
                    else if (this.myHearts.NumCards > 1)
                    {
                        heartIndex = 1;
                    }
                    if (heartIndex >= 0 && this.playableCards.A(this.myHearts.Cards[heartIndex]))
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.Bre() + this.myHearts.Cards[heartIndex]?.ToString());
                        }
                        return this.myHearts.Cards[heartIndex];
                    }
                }
            }
            if (this.trace)
            {
                Logger.b(StringTable.BrF() + stopMoon.ToString() + StringTable.Brf() + this.ShouldBlockLeader(false).ToString());
            }
            // When the point leader need not be stopped or is not taking the trick, the queen is
            // thrown if it is playable and CanFlushQueen or IsHandSafe holds.
            if (!stopMoon || !leaderTakes)
            {
                if (CardAtomGroupExtensions.HasQueenOfSpades(this.playableCards))
                {
                    if (this.CanFlushQueen() || this.IsHandSafe())
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BrG());
                        }
                        return new CardAtom(Cards.Suit.Spades, Cards.Rank.Queen);
                    }
                }
            }
            int bestScore = -1000;
            CardAtom bestCard = null;
            CardAtomGroup bestCards = new CardAtomGroup(StringTable.Brg());
            bool showDebug = false;
            if (this.debug)
            {
                showDebug = true;
            }
            CardAtomGroup hand = this.hands[this.mySeat];
            // Candidate scoring. For each suit with playable cards, up to three candidates are
            // scored: the queen or B(), then b(), then a middle card when more than three are
            // held. The highest score wins and ties are collected.
            for (sbyte s = 0; s < 4; s++)
            {
                CardAtomGroup suitCards = OfSuit(this.playableCards, (Cards.Suit)s);
                suitCards.B(true);
                if (suitCards.NumCards > 0)
                {
                    for (int pick = 0; pick < 3; pick++)
                    {
                        CardAtom candidate = null;
                        if (pick == 0)
                        {
                            if (CardAtomGroupExtensions.HasQueenOfSpades(suitCards))
                            {
                                candidate = new CardAtom(Cards.Suit.Spades, Cards.Rank.Queen);
                            }
                            else
                            {
                                candidate = suitCards.B();
                            }
                        }
                        else if (pick == 1)
                        {
                            candidate = suitCards.b();
                        }
                        else if (pick == 2 && suitCards.NumCards > 3)
                        {
                            // Middle index is NumCards / 2 - 1; six cards give index 2. If that
                            // card is the queen, the next one is used when it is not the
                            // second-to-last.
                            int middle = suitCards.NumCards / 2 - 1;
                            candidate = suitCards.Cards[middle];
                            if (CardAtomExtensions.IsQueenOfSpades(candidate) && middle < suitCards.NumCards - 2)
                            {
                                candidate = suitCards.Cards[middle + 1];
                            }
                        }
                        if (candidate != null)
                        {
                            int lower = this.CountLowerUnseen(candidate);
                            int higher = this.CountHigherUnseen(candidate);
                            int cappedHigher = Math.Min(higher, 3);
                            // Base 100. Example without stopMoon, a club with 2 lower and 1 higher
                            // unseen in a three-card holding: +3 gives 103, minus 3×6 gives 85,
                            // plus 1×2 gives 87.
                            int score = 100;
                            if (showDebug)
                            {
                                Logger.b(string.Format(StringTable.BrH(), candidate, score));
                            }
                            // While stopping the point leader: -5 when nothing higher is unseen,
                            // else minus the capped higher count. Otherwise: +lower+1 when some
                            // card is lower or none higher, else -10.
                            if (stopMoon)
                            {
                                if (higher == 0)
                                {
                                    score -= 5;
                                }
                                else
                                {
                                    score -= cappedHigher;
                                }
                                if (showDebug)
                                {
                                    Logger.b(StringTable.Brh() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            else if (lower > 0 || higher == 0)
                            {
                                score += lower + 1;
                                if (showDebug)
                                {
                                    Logger.b(StringTable.BrI() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            else
                            {
                                score -= 10;
                                if (showDebug)
                                {
                                    Logger.b(StringTable.Bri() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            // A spade above the queen, with the queen unseen and fewer than four
                            // spades beyond the top ones: -10 while stopping a holder, else +5.
                            if (s == 1 && CardAtomGroupExtensions.HasQueenOfSpades(this.unseenCards) && candidate.Rank > Cards.Rank.Queen && suitCards.NumCards - this.CountTopSpades(hand) < 4)
                            {
                                if (this.pointHolders != null && stopMoon)
                                {
                                    score -= 10;
                                    if (showDebug)
                                    {
                                        Logger.b(StringTable.BrJ() + score.ToString() + StringTable.aCJ());
                                    }
                                }
                                else
                                {
                                    score += 5;
                                    if (showDebug)
                                    {
                                        Logger.b(StringTable.Brj() + score.ToString() + StringTable.aCJ());
                                    }
                                }
                            }
                            if (!this.pointLeaderWinningTrick || !stopMoon)
                            {
                                if (CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades) && s == 1 && !CardAtomExtensions.IsQueenOfSpades(candidate))
                                {
                                    score -= 5;
                                    if (showDebug)
                                    {
                                        Logger.b(StringTable.BrK() + score.ToString() + StringTable.aCJ());
                                    }
                                }
                            }
                            // The queen loses 20 while stopping unless the point leader is losing
                            // this trick, in which case it gains rank+15 below.
                            if (CardAtomExtensions.IsQueenOfSpades(candidate) && stopMoon && !this.pointLeaderLosingTrick)
                            {
                                score -= 20;
                                if (showDebug)
                                {
                                    Logger.b(StringTable.Brk() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            if (stopMoon && CardAtomExtensions.IsSpades(candidate) && candidate.Rank < Cards.Rank.Queen && !CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades) && CardAtomGroupExtensions.HasKingOrAceOfSpades(this.mySpades))
                            {
                                score -= 20;
                                if (showDebug)
                                {
                                    Logger.b(StringTable.BrL() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            if (stopMoon && S.a(this.unseenBySuit[(int)candidate.Suit], candidate.Rank, null).a())
                            {
                                if (S.A(this.mySuits[(int)candidate.Suit], false) == 1)
                                {
                                    score -= 5;
                                    if (showDebug)
                                    {
                                        Logger.b(StringTable.Brl() + score.ToString() + StringTable.aCJ());
                                    }
                                }
                                else
                                {
                                    score -= 2;
                                    if (showDebug)
                                    {
                                        Logger.b(StringTable.BrM() + score.ToString() + StringTable.aCJ());
                                    }
                                }
                            }
                            if (stopMoon && CardAtomExtensions.IsHearts(candidate) && !this.pointLeaderLosingTrick)
                            {
                                if (this.unseenHearts.NumCards >= 1 && candidate.Rank < this.unseenHearts.Cards[0].Rank)
                                {
                                    score -= 5;
                                }
                                else
                                {
                                    score = score - (int)candidate.Rank - 5;
                                }
                                if (showDebug)
                                {
                                    Logger.b(StringTable.Brm() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            if (stopMoon && CardAtomExtensions.IsSpades(candidate) && candidate.Rank >= Cards.Rank.King)
                            {
                                score = score - (int)candidate.Rank - 5;
                                if (showDebug)
                                {
                                    Logger.b(StringTable.BrN() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            if (stopMoon && this.pointLeaderLosingTrick && CardAtomExtensions.IsPenaltyCard(candidate))
                            {
                                score = score + (int)candidate.Rank + 15;
                                if (showDebug)
                                {
                                    Logger.b(StringTable.Brn() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            // Queen discarded on a non-spade lead: ±10, and ±20 when
                            // ShouldDumpOnLeader reports mustBlock. The sign is positive when
                            // dumping on the likely winner is acceptable.
                            if (!stopMoon || this.pointLeaderLosingTrick)
                            {
                                if (!CardAtomExtensions.IsSpades(this.leadCard) && CardAtomExtensions.IsQueenOfSpades(candidate))
                                {
                                    if (this.CurrentWinner().HasValue)
                                    {
                                        bool mustBlock;
                                        bool? dumpOnLeader = this.ShouldDumpOnLeader(out mustBlock);
                                        if (dumpOnLeader != false || stopMoon && this.pointLeaderLosingTrick)
                                        {
                                            score += 10 + (mustBlock ? 10 : 0);
                                            if (showDebug)
                                            {
                                                Logger.b(StringTable.BrO() + score.ToString() + StringTable.aCJ());
                                            }
                                        }
                                        else
                                        {
                                            score -= 10 + (mustBlock ? 10 : 0);
                                            if (showDebug)
                                            {
                                                Logger.b(StringTable.Bro() + score.ToString() + StringTable.aCJ());
                                            }
                                        }
                                    }
                                }
                            }
                            if (this.specialCard != null && candidate.a(this.specialCard))
                            {
                                score -= 20;
                                if (showDebug)
                                {
                                    Logger.b(StringTable.BrP() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            if (!this.pointLeaderWinningTrick || !stopMoon)
                            {
                                // Each card still held in the candidate's suit costs 6, which
                                // favours emptying short suits, unless blocking a winning point
                                // leader.
                                score -= this.mySuits[(int)candidate.Suit].NumCards * 6;
                                if (showDebug)
                                {
                                    Logger.b(StringTable.Brp() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            // High diamonds above the jack lose 10 while a special card exists and
                            // the jack of diamonds is unseen or in hand.
                            if (this.specialCard != null && s == 2 && candidate.Rank > Cards.Rank.Jack)
                            {
                                if (this.unseenCards.A(Cards.Suit.Diamonds, Cards.Rank.Jack) || hand.A(Cards.Suit.Diamonds, Cards.Rank.Jack))
                                {
                                    score -= 10;
                                    if (showDebug)
                                    {
                                        Logger.b(StringTable.BrQ() + score.ToString() + StringTable.aCJ());
                                    }
                                }
                            }
                            if (!this.pointLeaderWinningTrick || !stopMoon)
                            {
                                int previousScore = score;
                                if (higher == 0)
                                {
                                    score += 5;
                                }
                                if (suitCards.NumCards == 1)
                                {
                                    score += 5;
                                }
                                if (showDebug && score != previousScore)
                                {
                                    Logger.b(StringTable.Brq() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            if (higher > 0)
                            {
                                if (!this.pointLeaderWinningTrick || !stopMoon)
                                {
                                    score += cappedHigher * 2;
                                    if (showDebug)
                                    {
                                        Logger.b(StringTable.BrR() + score.ToString() + StringTable.aCJ());
                                    }
                                }
                                else
                                {
                                    score -= cappedHigher * 2;
                                    if (showDebug)
                                    {
                                        Logger.b(StringTable.Brr() + score.ToString() + StringTable.aCJ());
                                    }
                                }
                            }
                            // In extended scoring a heart's rank is added to its score, or
                            // subtracted while blocking a winning leader, because hearts are worth
                            // their rank there.
                            if (this.extendedScoring && s == 0)
                            {
                                if (!this.pointLeaderWinningTrick || !stopMoon)
                                {
                                    score += (int)candidate.Rank;
                                }
                                else
                                {
                                    score -= (int)candidate.Rank;
                                }
                                if (showDebug)
                                {
                                    Logger.b(StringTable.BrS() + score.ToString() + StringTable.aCJ());
                                }
                            }
                            // Hearts gain 1 once the queen is out of unseen play, 4 more with high
                            // hearts or unbroken hearts, and +10 or -5 while stopping, depending
                            // on whether the leader is taking the trick.
                            if (s == 0 && !CardAtomGroupExtensions.HasQueenOfSpades(this.unseenCards))
                            {
                                score++;
                                if (showDebug)
                                {
                                    Logger.b(StringTable.Brs() + score.ToString() + StringTable.aCJ());
                                }
                                if (this.HasHighHearts() || !this.heartsBroken)
                                {
                                    score += 4;
                                    if (showDebug)
                                    {
                                        Logger.b(StringTable.BrT() + score.ToString() + StringTable.aCJ());
                                    }
                                }
                                if (stopMoon)
                                {
                                    if (!leaderTakes)
                                    {
                                        score += 10;
                                    }
                                    else
                                    {
                                        score -= 5;
                                    }
                                    if (showDebug)
                                    {
                                        Logger.b(StringTable.Brt() + score.ToString() + StringTable.aCJ());
                                    }
                                }
                            }
                            // Only playable candidates count. A strictly higher score clears
                            // bestCards, while equal scores join it, so ties are kept for a random
                            // pick.
                            if (score >= bestScore && this.playableCards.A(candidate))
                            {
                                if (score > bestScore)
                                {
                                    bestCards.C();
                                }
                                bestCards.A(candidate, false);
                                bestScore = score;
                                bestCard = candidate;
                                if (showDebug)
                                {
                                    Logger.b(string.Format(StringTable.BrU(), candidate, bestScore));
                                }
                            }
                        }
                    }
                }
            }
            // dumpHearts survives only if biasThemLose is set, no point holder needs stopping, and
            // the points-in-one-hand case without blocking does not apply.
            bool dumpHearts = true;
            if (this.pointsInOneHand && !this.ShouldBlockLeader(false) && stopMoon)
            {
                dumpHearts = false;
            }
            if (dumpHearts && !this.biasThemLose)
            {
                dumpHearts = false;
            }
            if (this.pointHolders != null && stopMoon)
            {
                dumpHearts = false;
            }
            // Not dumping, or nothing to dump: pick one tied best card at random and widen it to
            // EquivalentCards. The widening is skipped when it would add the queen, or when the
            // best is a heart.
            if (!dumpHearts || this.myHearts.NumCards == 0 && !CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades))
            {
                if (bestCard != null)
                {
                    int randomIndex = this.RollBelow(bestCards.NumCards);
                    CardAtomGroup choices = this.EquivalentCards(this.playableCards, bestCards.Cards[randomIndex]);
                    if (!CardAtomGroupExtensions.HasQueenOfSpades(bestCards) && CardAtomGroupExtensions.HasQueenOfSpades(choices) || CardAtomExtensions.IsHearts(bestCards.Cards[0]))
                    {
                        choices = bestCards;
                    }
                    CardAtom chosen = CardAtomGroupExtensions.PickCard(choices, this.randomMode);
                    if (this.playableCards.A(chosen))
                    {
                        if (this.trace)
                        {
                            if (choices.NumCards > 1)
                            {
                                Logger.b(string.Format(StringTable.Bru(), chosen, choices.e()));
                            }
                            else
                            {
                                Logger.b(StringTable.BrV() + chosen?.ToString());
                            }
                        }
                        return chosen;
                    }
                }
            }
            else
            {
                if (this.trace)
                {
                    Logger.b(StringTable.Brv());
                }
                bool dumpHeart = false;
                bool dumpQueen = false;
                // Dump branch: holding both hearts and the queen, RollBool picks one;
                // ShouldDumpOnLeader overrides that choice whenever it returns a value.
                if (this.myHearts.NumCards > 0 && CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades))
                {
                    if (this.RollBool())
                    {
                        dumpHeart = true;
                        dumpQueen = false;
                    }
                    else
                    {
                        dumpHeart = false;
                        dumpQueen = true;
                    }
                }
                else if (this.myHearts.NumCards > 0)
                {
                    dumpHeart = true;
                }
                else
                {
                    dumpQueen = true;
                }
                if (CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades))
                {
                    bool? dumpOnLeader = this.ShouldDumpOnLeader(out _);
                    if (dumpOnLeader.HasValue)
                    {
                        dumpQueen = dumpOnLeader.Value;
                        dumpHeart = !dumpQueen;
                    }
                }
                // dumpHeart is cleared when myHearts.A() is true.
                if (dumpHeart && this.myHearts.A())
                {
                    dumpHeart = false;
                }
                if (dumpQueen && CardAtomGroupExtensions.HasQueenOfSpades(this.playableCards))
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BrW());
                    }
                    return new CardAtom(Cards.Suit.Spades, Cards.Rank.Queen);
                }
                if (dumpHeart)
                {
                    this.myHearts.B(true);
                    // The first heart after B(true) is thrown; Cards[1] is used instead when
                    // keepTopHeart and biasMaxUsWin hold and more than one heart is held.
                    bool keepTopHeart = false;
                    if (this.pointsInOneHand && stopMoon)
                    {
                        keepTopHeart = true;
                    }
                    else if (this.pointsInOneHand && this.GetLowCards(Cards.Suit.Hearts).a())
                    {
                        keepTopHeart = true;
                    }
                    CardAtom heart = this.myHearts.Cards[0];
                    if (keepTopHeart && this.myHearts.NumCards > 1)
                    {
                        if (this.biasMaxUsWin)
                        {
                            heart = this.myHearts.Cards[1];
                            if (this.trace)
                            {
                                Logger.b(StringTable.Brw() + heart?.ToString());
                            }
                        }
                        else if (this.trace)
                        {
                            Logger.b(StringTable.BrX());
                        }
                    }
                    if (this.playableCards.A(heart))
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.Brx() + heart?.ToString());
                        }
                        return heart;
                    }
                }
            }
            if (bestCard != null)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BrY() + bestCard?.ToString());
                }
                return bestCard;
            }
            // No one to stop: hand the queen to the current winner unless that seat is flagged
            // high-risk. CurrentWinner has a value here because a card is on the table.
            if (this.pointHolders == null || !stopMoon)
            {
                if (CardAtomGroupExtensions.HasQueenOfSpades(this.playableCards))
                {
                    if (!this.seatStates[(int)this.CurrentWinner().Value].isHighRisk)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.Bry());
                        }
                        return new CardAtom(Cards.Suit.Spades, Cards.Rank.Queen);
                    }
                }
            }
            // Before the low-card fallback, a(...) is called with the special card, and with the
            // ace, king and queen of diamonds while the jack of diamonds is unseen or in hand,
            // each only while more than one card remains.
            if (this.specialCard != null && this.playableCards.A(this.specialCard) && this.playableCards.NumCards > 1)
            {
                this.playableCards.a(this.specialCard);
            }
            if (this.specialCard != null)
            {
                if (this.unseenCards.A(Cards.Suit.Diamonds, Cards.Rank.Jack) || hand.A(Cards.Suit.Diamonds, Cards.Rank.Jack))
                {
                    if (this.playableCards.A(Cards.Suit.Diamonds, Cards.Rank.AceHigh) && this.playableCards.NumCards > 1)
                    {
                        this.playableCards.a(Cards.Suit.Diamonds, Cards.Rank.AceHigh);
                    }
                    if (this.playableCards.A(Cards.Suit.Diamonds, Cards.Rank.King) && this.playableCards.NumCards > 1)
                    {
                        this.playableCards.a(Cards.Suit.Diamonds, Cards.Rank.King);
                    }
                    if (this.playableCards.A(Cards.Suit.Diamonds, Cards.Rank.Queen) && this.playableCards.NumCards > 1)
                    {
                        this.playableCards.a(Cards.Suit.Diamonds, Cards.Rank.Queen);
                    }
                }
            }
            this.playableCards.B(true);
            CardAtom lowCard = this.playableCards.Cards[0];
            // While blocking a winning point leader, a heart or queen at Cards[0] is replaced by
            // the first playable card that is neither.
            if (this.pointLeaderWinningTrick && stopMoon)
            {
                if (CardAtomExtensions.IsHearts(lowCard) || CardAtomExtensions.IsQueenOfSpades(lowCard))
                {
                    for (int i = 0; i < this.playableCards.NumCards; i++)
                    {
                        if (this.playableCards.Cards[i].Suit != Cards.Suit.Hearts && !CardAtomExtensions.IsQueenOfSpades(this.playableCards.Cards[i]))
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BrZ() + this.playableCards.Cards[i]?.ToString());
                            }
                            return this.playableCards.Cards[i];
                        }
                    }
                }
            }
            if (this.trace)
            {
                Logger.b(StringTable.Brz() + lowCard?.ToString());
            }
            return lowCard;
        }

        /// <summary>
        /// Tri-state answer to whether the queen should go to this trick: true to dump it, false to
        /// hold it, null for no opinion or no playable queen. shouldBlock reports that holding it
        /// is protecting a seat near the target.
        /// </summary>
        private bool? ShouldDumpOnLeader(out bool shouldBlock)
        {
            shouldBlock = false;
            if (!CardAtomGroupExtensions.HasQueenOfSpades(this.playableCards))
            {
                return null;
            }
            bool contested;
            // PredictWinner may give null; the current winner is then used instead, and the log
            // wording changes with that choice.
            sbyte? predictedWinner = this.PredictWinner(out contested);
            sbyte? currentWinner = this.CurrentWinner();
            if (!predictedWinner.HasValue)
            {
                predictedWinner = currentWinner;
            }
            string reasonCheckingMessage = (predictedWinner == currentWinner ? StringTable.BSa() : StringTable.BSA());
            // When this seat is not the lowest, any predicted winner already at 90 percent of the
            // target minus the deck's points is kept from the queen. Example: target 100 and 26
            // points means a score of 64 or more.
            if (predictedWinner.HasValue && !this.seatStates[this.mySeat].isLowestScore && this.seatStates[predictedWinner.Value].score >= (this.targetScore * 0.9f) - this.pointsInDeck)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BSB());
                }
                shouldBlock = true;
                return false;
            }
            // The lowest seat, if also safe, dumps when biasMaxThemLose is set; any other safe
            // seat dumps when biasMaxThemWin is set. Otherwise evaluation continues.
            if (this.seatStates[this.mySeat].isLowestScore && this.seatStates[this.mySeat].isSafe)
            {
                if (this.biasMaxThemLose)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BSb());
                    }
                    return true;
                }
                if (this.trace)
                {
                    Logger.b(StringTable.BSC());
                }
            }
            else if (this.seatStates[this.mySeat].isSafe)
            {
                if (this.biasMaxThemWin)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BSc());
                    }
                    return true;
                }
                if (this.trace)
                {
                    Logger.b(StringTable.BSD());
                }
            }
            // When PredictWinner said the trick is not contested, the seats yet to play decide:
            // one near the target blocks (unless this seat is lowest), a high-risk seat holds the
            // queen, and a safe seat dumps it.
            if (!contested)
            {
                List<sbyte> waitingSeats = this.SeatsYetToPlay();
                if (ListUtil.a(waitingSeats))
                {
                    if (!this.seatStates[this.mySeat].isLowestScore && waitingSeats.Any(this.IsNearTarget))
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BSd());
                        }
                        shouldBlock = true;
                        return false;
                    }
                    else if (waitingSeats.Any(this.IsHighRisk))
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BSE());
                        }
                        return false;
                    }
                    else if (waitingSeats.Any(this.IsSafe))
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BSe());
                        }
                        return true;
                    }
                }
            }
            // Finally the predicted winner's own flags decide: safe dumps, high-risk holds,
            // anything else returns null.
            if (this.seatStates[predictedWinner.Value].isSafe)
            {
                if (this.trace)
                {
                    Logger.b(string.Format(StringTable.BSF(), reasonCheckingMessage, predictedWinner));
                }
                return true;
            }
            if (this.seatStates[predictedWinner.Value].isHighRisk)
            {
                if (this.trace)
                {
                    Logger.b(string.Format(StringTable.BSf(), reasonCheckingMessage, predictedWinner));
                }
                return false;
            }
            if (this.trace)
            {
                Logger.b(StringTable.BSG());
            }
            return null;
        }

        /// <summary>
        /// Lead while trying to take every point card. It prefers running unbeatable hearts, then
        /// runnable suits with enough slack, then long or other suits that all opponents still
        /// hold, then the longest unbeatable suit, and then the queen or the longest suit.
        /// </summary>
        private CardAtom ChooseMoonLead()
        {
            if (this.debug)
            {
                Logger.b(StringTable.BSg());
            }
            CardAtomGroup runnableSuits = new CardAtomGroup(StringTable.BSH());
            CardAtomGroup winnerSuits = new CardAtomGroup(StringTable.BSh());
            CardAtomGroup longSuits = new CardAtomGroup(StringTable.BSI());
            CardAtomGroup otherSuits = new CardAtomGroup(StringTable.BSi());
            CardAtomGroup voidSuits = new CardAtomGroup(StringTable.BSJ());
            Cards.Suit maxSuit = Cards.Suit.Unset;
            int maxSuitCount = 0;
            Cards.Suit minSuit = Cards.Suit.Unset;
            int minSuitCount = 0;
            int runnableSlack = 0;
            int winnerLosses = 0;
            // expectedLosses starts as the number of unseen hearts plus the queen, and grows below
            // with the higher unseen cards over each non-heart suit's top card.
            int expectedLosses = this.Filter(this.unseenCards, RankFilter.SpecialCard).NumCards;
            CardAtomGroup hand = this.hands[this.mySeat];
            bool keepRunning = true;
            // The heart run is considered after more than one completed trick, when a heart is
            // playable (HasCardInSuitZero, index 0 being hearts) and hearts are held.
            if (this.tricks.Length > 1 && CardAtomGroupExtensions.HasCardInSuitZero(this.playableCards) && this.myHearts.NumCards > 0)
            {
                if (this.IsSuitRunnable(Cards.Suit.Hearts))
                {
                    CardAtom sureHeart = this.GetSureWinner(Cards.Suit.Hearts);
                    this.myHearts.B(true);
                    if (sureHeart != null && sureHeart.a(this.myHearts.Cards[0]))
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BSj());
                        }
                        CardAtomGroup hearts = new CardAtomGroup(StringTable.BSK());
                        // Collects this seat's hearts from secondaryCards; the run continues when
                        // there are none, or when the sure heart outranks the first of them by
                        // more than three.
                        if (this.secondaryCards[this.mySeat].NumCards > 0)
                        {
                            for (int i = 0; i < this.secondaryCards[this.mySeat].NumCards; i++)
                            {
                                if (CardAtomExtensions.IsHearts(this.secondaryCards[this.mySeat].Cards[i]))
                                {
                                    hearts.A(this.secondaryCards[this.mySeat].Cards[i], false);
                                }
                            }
                        }
                        hearts.B(true);
                        if (hearts.NumCards == 0 || (int)sureHeart.Rank > (int)hearts.Cards[0].Rank + 3)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BSk());
                            }
                            if (this.myHearts.NumCards >= 2)
                            {
                                this.unseenHearts.B(true);
                                int lowerHearts = 0;
                                for (int i = 0; i < this.unseenHearts.NumCards; i++)
                                {
                                    if (this.unseenHearts.Cards[i].Rank < this.myHearts.Cards[1].Rank)
                                    {
                                        lowerHearts++;
                                    }
                                }
                                // Counts unseen hearts below Cards[1]. With four players, more
                                // than 6 or more than 3 of them both lead Cards[1], and the two
                                // cases differ only in the trace message.
                                if (lowerHearts > (this.playerCount - 1) * 2)
                                {
                                    if (this.trace)
                                    {
                                        Logger.b(StringTable.BSL() + lowerHearts.ToString());
                                    }
                                    if (this.trace)
                                    {
                                        Logger.b(StringTable.BSl() + this.myHearts.Cards[1]?.ToString());
                                    }
                                    return this.myHearts.Cards[1];
                                }
                                else if (lowerHearts > this.playerCount - 1)
                                {
                                    if (this.trace)
                                    {
                                        Logger.b(StringTable.BSM() + lowerHearts.ToString());
                                    }
                                    if (this.trace)
                                    {
                                        Logger.b(StringTable.BSm() + this.myHearts.Cards[1]?.ToString());
                                    }
                                    return this.myHearts.Cards[1];
                                }
                                else
                                {
                                    if (this.trace)
                                    {
                                        Logger.b(StringTable.BSN() + lowerHearts.ToString());
                                    }
                                }
                            }
                        }
                        // With no secondary hearts and other suits still held, the run stops while
                        // the queen is in play and some non-heart suit can be ducked.
                        if (this.myHearts.NumCards < hand.NumCards && hearts.NumCards == 0)
                        {
                            if (CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades) || CardAtomGroupExtensions.HasQueenOfSpades(this.unseenSpades))
                            {
                                if (this.trace)
                                {
                                    Logger.b(StringTable.BSn());
                                }
                                int duckableSuits = 0;
                                for (sbyte s = 1; s < 4; s++)
                                {
                                    if (this.CanDuckSuit((Cards.Suit)(s)))
                                    {
                                        duckableSuits++;
                                    }
                                }
                                if (duckableSuits > 0)
                                {
                                    if (this.trace)
                                    {
                                        Logger.b(StringTable.BSO());
                                    }
                                    keepRunning = false;
                                }
                            }
                        }
                    }
                    if (sureHeart != null && keepRunning == true)
                    {
                        // Among hearts equivalent to the sure winner, heartLeadStyle chooses B(),
                        // b() or PickCard, so which of the equivalent hearts is led varies by
                        // seat.
                        CardAtomGroup equivalentHearts = this.EquivalentCards(this.mySuits[0], sureHeart);
                        if (equivalentHearts.NumCards > 1)
                        {
                            if (this.heartLeadStyle == 0)
                            {
                                sureHeart = equivalentHearts.B();
                            }
                            else if (this.heartLeadStyle == 1)
                            {
                                sureHeart = equivalentHearts.b();
                            }
                            else
                            {
                                sureHeart = CardAtomGroupExtensions.PickCard(equivalentHearts, this.randomMode);
                            }
                            if (this.trace)
                            {
                                Logger.b(string.Format(StringTable.BSo(), sureHeart, equivalentHearts.e(), this.heartLeadStyle));
                            }
                            return sureHeart;
                        }
                        else
                        {
                            if (this.trace)
                            {
                                Logger.b(string.Format(StringTable.BSP(), sureHeart));
                            }
                            return sureHeart;
                        }
                    }
                }
                if (this.IsSuitRunnable(Cards.Suit.Hearts) && keepRunning == true)
                {
                    this.myHearts.B(true);
                    if (this.trace)
                    {
                        Logger.b(StringTable.BSp() + this.myHearts.Cards[0]?.ToString());
                    }
                    return this.myHearts.Cards[0];
                }
                else if (this.IsSuitRunnable(Cards.Suit.Hearts) == false)
                {
                    // Hearts not runnable: lead PickCard from the cards equivalent to Cards[0]
                    // after B(false).
                    this.myHearts.B(false);
                    CardAtomGroup lowHearts = this.EquivalentCards(this.playableCards, this.myHearts.Cards[0]);
                    CardAtom lowHeart = CardAtomGroupExtensions.PickCard(lowHearts, this.randomMode);
                    if (this.trace)
                    {
                        Logger.b(string.Format(StringTable.BSQ(), lowHeart, lowHearts.e()));
                    }
                    return lowHeart;
                }
            }
            // Classifies each non-heart suit held as runnable, winner, long or other, or records
            // it as void. The rank slot of each entry holds the suit's card count, not a real
            // rank.
            for (sbyte s = 0; s < 4; s++)
            {
                if (s != 0)
                {
                    int c = this.mySuits[s].NumCards;

                    if (c > 0)
                    {
                        this.mySuits[s].B(true);
                        if (this.IsSuitRunnable((Cards.Suit)(s)))
                        {
                            runnableSuits.A((Cards.Suit)(s), (Cards.Rank)(c), false);
                            runnableSlack += this.SuitSlack((Cards.Suit)(s));
                        }
                        else if (this.IsWinner(this.mySuits[s].Cards[0]))
                        {
                            winnerSuits.A((Cards.Suit)(s), (Cards.Rank)(c), false);
                            winnerLosses += this.CountHigherUnseen(this.mySuits[s].Cards[0]);
                        }
                        else if (this.IsLongerThanHigher(this.mySuits[s]))
                        {
                            longSuits.A((Cards.Suit)(s), (Cards.Rank)(c), false);
                            winnerLosses += this.CountHigherUnseen(this.mySuits[s].Cards[0]);
                        }
                        else
                        {
                            otherSuits.A((Cards.Suit)(s), (Cards.Rank)(c), false);
                        }
                        if (c > maxSuitCount)
                        {
                            maxSuit = (Cards.Suit)(s);
                            maxSuitCount = c;
                        }
                        // minSuit ends as the longest suit whose first card after B(true) has no
                        // higher unseen card; the other suits add those higher cards to
                        // expectedLosses.
                        if (this.CountHigherUnseen(this.mySuits[s].Cards[0]) == 0)
                        {
                            if (c > minSuitCount)
                            {
                                minSuit = (Cards.Suit)(s);
                                minSuitCount = c;
                            }
                        }
                        else
                        {
                            expectedLosses += this.CountHigherUnseen(this.mySuits[s].Cards[0]);
                        }
                    }
                    else
                    {
                        voidSuits.A((Cards.Suit)(s), (Cards.Rank)(c), false);
                    }
                }
            }
            // A runnable suit is led only when the total slack of runnable suits covers
            // expectedLosses; GetSureWinner then supplies the card, and a null result just falls
            // through.
            if (runnableSuits.NumCards > 0 && runnableSlack >= expectedLosses)
            {
                runnableSuits.B(true);
                runnableSuits.b(true);
                CardAtomGroup suit = OfSuit(this.playableCards, runnableSuits.Cards[0].Suit);
                if (suit.a())
                {
                    suit.B(true);
                    CardAtom chosenCard = this.GetSureWinner(runnableSuits.Cards[0].Suit);
                    if (chosenCard != null)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BSq() + chosenCard?.ToString());
                        }
                        return chosenCard;
                    }
                    else
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BSR());
                        }
                    }
                }
            }
            // Long suits, then other suits, are led from Cards[0] after B(false) when every
            // opponent may still hold the suit and more than three of its cards are unseen, never
            // the queen.
            if (longSuits.NumCards > 0)
            {
                longSuits.B(true);
                foreach (CardAtom longCard in longSuits.Cards)
                {
                    Cards.Suit suitType = longCard.Suit;
                    bool useSuit = true;
                    if (this.CountPossibleHolders(suitType) != (this.playerCount - 1))
                    {
                        useSuit = false;
                    }
                    if (useSuit && this.unseenBySuit[(int)(suitType)].NumCards <= 3)
                    {
                        useSuit = false;
                    }
                    if (useSuit)
                    {
                        CardAtomGroup cardsFromSuit = OfSuit(this.playableCards, suitType);
                        cardsFromSuit.B(false);
                        if (cardsFromSuit.a() && CardAtomExtensions.IsQueenOfSpades(cardsFromSuit.Cards[0]) == false)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BSr() + cardsFromSuit.Cards[0]?.ToString());
                            }
                            return cardsFromSuit.Cards[0];
                        }
                    }
                }
            }

            if (otherSuits.NumCards > 0)
            {
                otherSuits.B(false);
                foreach (CardAtom otherCard in otherSuits.Cards)
                {
                    Cards.Suit suitType = otherCard.Suit;
                    bool useSuit = true;
                    if (this.CountPossibleHolders(suitType) != (this.playerCount - 1))
                    {
                        useSuit = false;
                    }
                    if (useSuit && this.unseenBySuit[(int)(suitType)].NumCards <= 3)
                    {
                        useSuit = false;
                    }
                    if (useSuit)
                    {
                        CardAtomGroup cardsFromSuit = OfSuit(this.playableCards, suitType);
                        cardsFromSuit.B(false);
                        if (cardsFromSuit.NumCards > 0 && CardAtomExtensions.IsQueenOfSpades(cardsFromSuit.Cards[0]) == false)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BSS() + cardsFromSuit.Cards[0]?.ToString());
                            }
                            return cardsFromSuit.Cards[0];
                        }
                    }
                }
            }

            // Runnable suits without the slack cover: a sure winner from GetSureWinner is led if
            // it is playable and not the queen; spades are considered only when they are the only
            // runnable suit.
            if (runnableSuits.NumCards > 0)
            {
                runnableSuits.B(true);
                foreach (CardAtom runnableCard in runnableSuits.Cards)
                {
                    Cards.Suit suitType = runnableCard.Suit;
                    CardAtomGroup suit = OfSuit(this.playableCards, runnableSuits.Cards[0].Suit);
                    if (suitType != Cards.Suit.Spades || runnableSuits.NumCards <= 1)
                    {
                        suit.B(true);
                        CardAtom chosenCard = this.GetSureWinner(runnableSuits.Cards[0].Suit);
                        if (chosenCard != null && CardAtomExtensions.IsQueenOfSpades(chosenCard) == false && this.playableCards.A(chosenCard))
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BSs() + chosenCard?.ToString());
                            }
                            return chosenCard;
                        }
                    }
                }
            }
            // Leads from the longest unbeatable suit: winners has B(...) called with the queen,
            // and PickCard chooses among the cards equivalent to its first card after B(true).
            if (minSuit != Cards.Suit.Unset)
            {
                CardAtomGroup winners = OfSuit(this.playableCards, minSuit);
                winners.B(Cards.Suit.Spades, Cards.Rank.Queen);
                if (winners.NumCards > 0)
                {
                    winners.B(true);
                    CardAtom js = CardAtomGroupExtensions.PickCard(this.EquivalentCards(this.playableCards, winners.Cards[0]), this.randomMode);
                    if (this.trace)
                    {
                        Logger.b(StringTable.BST() + js?.ToString());
                    }
                    return js;
                }
            }

            if (this.cardsInTrick > 1 && this.heartsBroken)
            {
                CardAtomGroup hearts = OfSuit(this.playableCards, Cards.Suit.Hearts);
                if (hearts.NumCards > 0)
                {
                    hearts.B(true);
                    if (this.CountHigherUnseen(hearts.Cards[0]) == 0)
                    {
                        CardAtom sureHeart = this.GetSureWinner(Cards.Suit.Hearts);
                        if (this.trace)
                        {
                            Logger.b(StringTable.BqW() + sureHeart?.ToString());
                        }
                        return sureHeart;
                    }
                }
            }

            // The queen is led when the first unseen spade after B(false) ranks below it; without
            // the queen, the longest suit that every opponent may hold is used.
            if (CardAtomGroupExtensions.HasQueenOfSpades(this.playableCards))
            {
                this.unseenSpades.B(false);
                if (this.unseenSpades.a() && this.unseenSpades.Cards[0].Rank < Cards.Rank.Queen)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BSt());
                    }
                    return new CardAtom(Cards.Suit.Spades, Cards.Rank.Queen);
                }
            }
            else if (maxSuit != Cards.Suit.Unset && this.CountPossibleHolders(maxSuit) == (this.playerCount - 1))
            {
                CardAtomGroup suit = OfSuit(this.playableCards, maxSuit);
                if (suit.NumCards > 0)
                {
                    suit.B(false);
                    if (this.trace)
                    {
                        Logger.b(StringTable.BSU() + suit.Cards[0]?.ToString());
                    }
                    return suit.Cards[0];
                }
            }

            // Fallback: playableCards.Cards[0] after B(false), or null with a log when
            // playableCards.A() is true.
            this.playableCards.B(false);
            if (this.playableCards.A())
            {
                Logger.h(StringTable.BSu());
                return null;
            }
            if (this.trace)
            {
                Logger.b(StringTable.BSV() + this.playableCards.Cards[0]?.ToString());
            }
            return this.playableCards.Cards[0];
        }

        /// <summary>
        /// Follow while trying to take every point card. When points are at stake it grabs the
        /// trick with a winning card; otherwise it plays low, keeping the queen out of the choice
        /// when possible.
        /// </summary>
        private CardAtom ChooseMoonFollow(sbyte moonStrategy)
        {
            if (this.debug)
            {
                Logger.b(StringTable.BSv());
            }
            CardAtomGroup hand = this.hands[this.mySeat];
            // Under code 7, holding the queen while a king or ace of spades is on the table, the
            // queen is played at once.
            if (moonStrategy == 7 && CardAtomGroupExtensions.HasQueenOfSpades(this.mySpades))
            {
                if (this.currentTrick.A(Cards.Suit.Spades, Cards.Rank.King) || this.currentTrick.A(Cards.Suit.Spades, Cards.Rank.AceHigh))
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BRl());
                    }
                    return new CardAtom(Cards.Suit.Spades, Cards.Rank.Queen);
                }
            }
            this.playableCards.B(false);
            // myHighestCard is whatever currentTrick.A(ledSuit) returns; every rank comparison
            // below measures against it.
            CardAtom myHighestCard = this.currentTrick.A(this.ledSuit);
            bool isSuitGrabbing = false;
            bool isSpadeGrabbing = false;
            // isSuitGrabbing: a heart or the queen is already on the table. isSpadeGrabbing:
            // hearts are broken and runnable, or runnable non-heart suits have slack covering the
            // unseen penalty cards.
            if (this.Filter(this.currentTrick, RankFilter.SpecialCard).NumCards > 0)
            {
                isSuitGrabbing = true;
            }
            if (this.heartsBroken && this.IsSuitRunnable(Cards.Suit.Hearts))
            {
                isSpadeGrabbing = true;
            }
            if (isSpadeGrabbing == false)
            {
                int runnableSuits = 0;
                int slack = 0;
                CardAtomGroup unseenPenalties = this.Filter(this.unseenCards, RankFilter.SpecialCard);
                for (Cards.Suit s = Cards.Suit.Hearts; (int)(s) < 4; s++)
                {
                    if (s != Cards.Suit.Hearts)
                    {
                        CardAtomGroup group = OfSuit(this.playableCards, s);
                        if (group.NumCards > 0)
                        {
                            group.B(true);
                            if (this.IsSuitRunnable(s))
                            {
                                runnableSuits++;
                                slack += this.SuitSlack(s);
                            }
                        }
                    }
                }
                if (slack >= unseenPenalties.NumCards && runnableSuits != 0)
                {
                    isSpadeGrabbing = true;
                }
            }
            // During the first three tricks, with a minor suit led and no points on the table,
            // spade grabbing is switched off.
            if (isSuitGrabbing == false && isSpadeGrabbing && this.tricks.Length < 3 && this.ledSuit != Cards.Suit.Spades && this.ledSuit != Cards.Suit.Hearts)
            {
                isSpadeGrabbing = false;
            }
            // Last to play, spades led below the queen, queen playable, king or ace still unseen:
            // play the queen when every held suit is runnable and more than three tricks are done.
            if (this.currentTrick.NumCards == this.playerCount - 1 && CardAtomGroupExtensions.HasQueenOfSpades(this.playableCards) && this.ledSuit == Cards.Suit.Spades && myHighestCard.Rank < Cards.Rank.Queen)
            {
                if (this.unseenSpades.A(Cards.Suit.Spades, Cards.Rank.King) || this.unseenSpades.A(Cards.Suit.Spades, Cards.Rank.AceHigh))
                {
                    bool allRunnable = true;
                    for (sbyte s = 0; s < 4; s++)
                    {
                        if (this.mySuits[s].NumCards > 0 && !this.IsSuitRunnable((Cards.Suit)s))
                        {
                            allRunnable = false;
                        }
                    }
                    if (allRunnable && this.tricks.Length > 3)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BSW());
                        }
                        return new CardAtom(Cards.Suit.Spades, Cards.Rank.Queen);
                    }
                }
            }
            if (isSuitGrabbing || isSpadeGrabbing)
            {
                // When later seats are void, or this seat is last without points on the table, the
                // first playable card above the trick card wins. The queen is skipped while a king
                // or ace of spades is held.
                if (this.RemainingAreVoid() || (isSuitGrabbing == false && this.currentTrick.NumCards == this.playerCount - 1))
                {
                    foreach (CardAtom card in this.playableCards.Cards)
                    {
                        if (card.Rank > myHighestCard.Rank)
                        {
                            if (CardAtomExtensions.IsQueenOfSpades(card) == false || CardAtomGroupExtensions.HasKingOrAceOfSpades(hand) == false)
                            {
                                if (this.trace)
                                {
                                    Logger.b(StringTable.BSw());
                                }
                                return card;
                            }
                        }
                    }
                }
                // Otherwise a sure winner of the trick card's suit is used when it beats the trick
                // card.
                CardAtom biggerCard = this.GetSureWinner(myHighestCard.Suit);
                if (biggerCard != null && biggerCard.Rank > myHighestCard.Rank)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BSX());
                    }
                    return biggerCard;
                }
                // With no points on the table, the last playable card is played if it beats the
                // trick card. With points, the queen is preferred when playable, and otherwise the
                // last playable card.
                if (isSuitGrabbing == false)
                {
                    if (this.playableCards.Cards[this.playableCards.NumCards - 1].Rank > myHighestCard.Rank)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BSx());
                        }
                        return this.playableCards.Cards[this.playableCards.NumCards - 1];
                    }
                }
                else
                {
                    if (CardAtomGroupExtensions.HasQueenOfSpades(this.playableCards))
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BSY());
                        }
                        return new CardAtom(Cards.Suit.Spades, Cards.Rank.Queen);
                    }
                    if (this.trace)
                    {
                        Logger.b(StringTable.BSy());
                    }
                    return this.playableCards.Cards[this.playableCards.NumCards - 1];
                }
            }
            // Not grabbing: a(...) is called with the queen on playableCards when other cards
            // remain, and Cards[0] is played, in the order left by the B(false) above.
            if (CardAtomGroupExtensions.HasQueenOfSpades(this.playableCards) && this.playableCards.NumCards > 1)
            {
                this.playableCards.a(Cards.Suit.Spades, Cards.Rank.Queen);
            }
            if (this.trace)
            {
                Logger.b(StringTable.BSZ());
            }
            return this.playableCards.Cards[0];
        }

        /// <summary>
        /// Discard while trying to take every point card: it sheds from the shortest non-heart suit
        /// with playable cards and keeps hearts. Only a hand of hearts plays Cards[0] after
        /// B(true).
        /// </summary>
        private CardAtom ChooseMoonDiscard()
        {
            if (this.debug)
            {
                Logger.b(StringTable.BSz());
            }
            Cards.Suit minSuit = Cards.Suit.Unset;
            // 14 is above any suit length, so the first suit with cards always sets minSuit; ties
            // keep the earlier suit in the order spades, diamonds, clubs.
            int minSuitCount = 14;
            for (Cards.Suit s = Cards.Suit.Hearts; (int)(s) < 4; s++)
            {
                if (s != Cards.Suit.Hearts)
                {
                    int count = OfSuit(this.playableCards, s).NumCards;
                    if (count > 0 && count < minSuitCount)
                    {
                        minSuit = s;
                        minSuitCount = count;
                    }
                }
            }
            if (minSuit != Cards.Suit.Unset)
            {
                CardAtomGroup group = OfSuit(this.playableCards, minSuit);
                group.B(false);
                if (this.trace)
                {
                    Logger.b(StringTable.BsA() + group.Cards[0]?.ToString());
                }
                return group.Cards[0];
            }
            else
            {
                this.playableCards.B(true);
                if (this.trace)
                {
                    Logger.b(StringTable.Bsa() + this.playableCards.Cards[0]?.ToString());
                }
                return this.playableCards.Cards[0];
            }
        }

        /// <summary>
        /// The bool result of Initialize is not kept. If Initialize returns early, the fields it
        /// had not reached stay at their defaults.
        /// </summary>
        public TrickPlayer(TrickPlayer.DealInput data, TrickPlayer.GamePhase diffVal, sbyte playerNum)
        {
            this.Initialize(data, diffVal, playerNum);
        }

        /// <summary>
        /// Returns a new group of the cards in hand that match the filter. It only reads the source
        /// group, and the output name combines the source name and the filter.
        /// </summary>
        private CardAtomGroup Filter(CardAtomGroup hand, TrickPlayer.RankFilter type)
        {
            CardAtomGroup output = new CardAtomGroup(string.Format(StringTable.BsB(), hand.Name, type));
            for (int i = 0; i < hand.NumCards; i++)
            {
                if (this.MatchesFilter(type, hand.Cards[i]))
                {
                    output.A(hand.Cards[i], false);
                }
            }
            return output;
        }

        /// <summary>
        /// Rank tests cast to int: LowRank is below Six, MidRank is Six through Ten, HighRank is
        /// above Ten. An unknown filter value is logged and matches nothing.
        /// </summary>
        private bool MatchesFilter(TrickPlayer.RankFilter type, CardAtom card)
        {
            switch (type)
            {
                case TrickPlayer.RankFilter.LowRank:
                    return (int)(card.Rank) < (int)(Cards.Rank.Six);
                case TrickPlayer.RankFilter.MidRank:
                    return (int)(card.Rank) >= (int)(Cards.Rank.Six) && (int)(card.Rank) <= (int)(Cards.Rank.Ten);
                case TrickPlayer.RankFilter.HighRank:
                    return (int)(card.Rank) > (int)(Cards.Rank.Ten);
                case TrickPlayer.RankFilter.BelowQueen:
                    return (int)(card.Rank) < (int)(Cards.Rank.Queen);
                case TrickPlayer.RankFilter.BelowKing:
                    return (int)(card.Rank) < (int)(Cards.Rank.King);
                case TrickPlayer.RankFilter.KingOrAce:
                    return (int)(card.Rank) >= (int)(Cards.Rank.King);
                case TrickPlayer.RankFilter.QueenOrAbove:
                    return (int)(card.Rank) >= (int)(Cards.Rank.Queen);
                case TrickPlayer.RankFilter.NonSpade:
                    return card.Suit != Cards.Suit.Spades;
                case TrickPlayer.RankFilter.MinorSuit:
                    return card.Suit == Cards.Suit.Clubs || card.Suit == Cards.Suit.Diamonds;
                case TrickPlayer.RankFilter.SpecialCard:
                    return card.Suit == Cards.Suit.Hearts || (card.Suit == Cards.Suit.Spades && card.Rank == Cards.Rank.Queen);
                default:
                    Logger.r(null);
                    return false;
            }
        }

        /// <summary>
        /// Fills every field from the snapshot in a set order: options, seat states, debug flags,
        /// per-seat groups, history, the unseen pool, score flags, deck points and bias rolls. It
        /// returns false on bad input or a failed own-hand check.
        /// </summary>
        private bool Initialize(TrickPlayer.DealInput data, TrickPlayer.GamePhase diffVal, sbyte playerToMove)
        {

            if (data == null || data.rules == null || data.options == null || data.seatConfigs?.Length != data.playerCount)
            {
                Logger.K(null);
                return false;
            }
            this.playerCount = data.playerCount;
            this.leadSeat = data.startSeat;
            this.cardsPerSeat = data.cardsPerSeat;
            // The pass count comes from the trick-size rule field, and each option is copied into
            // the field named for the behaviour it controls.
            this.passCount = data.rules.minimumTrickSize;
            this.targetScore = data.options.targetScoreOption;
            this.extendedScoring = data.options.useExtendedScoringRule;
            this.heartsMustBreak = data.options.allowSpecialDiscardRule;
            this.queenBreaksHearts = data.options.queenIsSpecialRule;
            this.blockShortcuts = data.options.blockShortcutsRule;
            if (data.options.specialCardInfo != null)
            {
                this.specialCard = new CardAtom(data.options.specialCardInfo);
            }
            else
            {
                this.specialCard = null;
            }
            this.twoOfClubsLeads = data.options.hasBonusCardOption;
            this.scoreMode = data.options.scoreModeOption;
            this.mySeat = playerToMove;
            this.phase = diffVal;
            this.seatStates = new SeatState[this.playerCount];
            for (sbyte i = 0; i < this.playerCount; i++)
            {
                this.seatStates[i] = new SeatState()
                {
                    score = data.seatConfigs[i].seatBaseScore,
                    partnerSeat = data.seatConfigs[i].seatLink
                };
            }
            this.debug = data.debugEnabled;
            this.debugSeat = data.debugSeatIndex;
            this.trace = data.traceEnabled;
            // debugSeat narrows debug to one seat, and trace is dropped whenever debug is off, so
            // trace output requires both.
            if (this.debug && this.debugSeat.HasValue)
            {
                if (this.debugSeat != this.mySeat)
                {
                    this.debug = false;
                }
            }
            if (this.trace && !this.debug)
            {
                this.trace = false;
            }
            // randomMode must be set before the bias rolls below, which go through RollOneTo.
            this.randomMode = 0;
            if (CardListUtil.A(data.handsInput, this.mySeat, true, true) == false)
            {
                Logger.h(StringTable.Bsb() + this.mySeat.ToString());
                return false;
            }
            if (this.debug)
            {
                if (diffVal == TrickPlayer.GamePhase.Bidding)
                {
                    Logger.e(StringTable.BqH());
                    Logger.e(StringTable.BsC() + this.mySeat.ToString());
                    Logger.e(StringTable.BqH());
                }
                else if (diffVal == TrickPlayer.GamePhase.Playing)
                {
                    Logger.e(StringTable.BqH());
                    Logger.e(StringTable.Bsc() + this.mySeat.ToString());
                    Logger.e(StringTable.BqH());
                }
                else if (diffVal == TrickPlayer.GamePhase.Scoring)
                {
                    Logger.e(StringTable.BqH());
                    Logger.e(StringTable.BsD() + this.mySeat.ToString());
                    Logger.e(StringTable.BqH());
                }
                else
                {
                    Logger.o(null);
                }
                if (diffVal != TrickPlayer.GamePhase.Bidding)
                {
                    Logger.b(string.Format(StringTable.Bsd(), new object[]
                    {
                        this.mySeat,
                        this.playerCount,
                        this.cardsPerSeat,
                        this.leadSeat,
                        this.passCount,
                        this.randomMode
                    }));
                }
            }
            if (by.a() && this.debug)
            {
                // When by.a() and debug are both true, every seat's score is overwritten with this
                // fixed list, indexed by seat.
                short[] debugScores = new short[] { 5, 10, 0, 10 };
                for (sbyte i = 0; i < this.playerCount; i++)
                {
                    this.seatStates[i].score = debugScores[i];
                }
                for (int i = 0; i < 10; i++)
                {
                    Logger.e(StringTable.BsE());
                }
                for (sbyte i = 0; i < this.playerCount; i++)
                {
                    Logger.e(StringTable.Bse() + i.ToString() + StringTable.aWN() + this.seatStates[i].score.ToString() + StringTable.avI());
                }
                for (int i = 0; i < 10; i++)
                {
                    Logger.e(StringTable.BsE());
                }
            }
            this.hands = new CardAtomGroup[this.playerCount];
            this.wonCards = new CardAtomGroup[this.playerCount];
            this.trickCards = new CardAtomGroup[this.playerCount];
            this.secondaryCards = new CardAtomGroup[this.playerCount];
            this.capturedCards = new CardAtomGroup[this.playerCount];
            this.dealtDeck = new CardAtomGroup(data.dealtDeck);
            // Each per-seat group is built from the input array entry that CardListUtil.a returns
            // for that seat.
            for (sbyte i = 0; i < this.playerCount; i++)
            {
                this.hands[i] = new CardAtomGroup(CardListUtil.a(data.handsInput, i, true, true));
                this.wonCards[i] = new CardAtomGroup(CardListUtil.a(data.wonInput, i, true, true));
                this.trickCards[i] = new CardAtomGroup(CardListUtil.a(data.meldsInput, i, true, true));
                this.secondaryCards[i] = new CardAtomGroup(CardListUtil.a(data.secondaryInput, i, true, true));
                this.capturedCards[i] = new CardAtomGroup(CardListUtil.a(data.capturedInput, i, true, true));
            }
            this.dealtDeck.Name = StringTable.BsF();
            for (sbyte i = 0; i < this.playerCount; i++)
            {
                this.hands[i].Name = StringTable.BFH() + i.ToString();
                this.wonCards[i].Name = StringTable.Bsf() + i.ToString();
                this.trickCards[i].Name = StringTable.BmK() + i.ToString();
                this.secondaryCards[i].Name = StringTable.BbI() + i.ToString();
                this.capturedCards[i].Name = StringTable.BsG() + i.ToString();
            }
            // The history array's length comes from ListUtil.B, and each entry is copied with the
            // TrickInfo copy constructor.
            this.tricks = new TrickInfo[ListUtil.B(data.trickHistory, false)];
            for (int i = 0; i < this.tricks.Length; i++)
            {
                this.tricks[i] = new TrickInfo(data.trickHistory[i]);
            }
            // The unseen pool is every card in the other seats' hands; cards on the table or in
            // completed tricks are not in it.
            this.unseenCards = new CardAtomGroup(StringTable.Bsg());
            for (sbyte i = 0; i < this.playerCount; i++)
            {
                if (i != this.mySeat)
                {
                    for (int j = 0; j < this.hands[i].NumCards; j++)
                    {
                        this.unseenCards.A(this.hands[i].Cards[j], false);
                    }
                }
            }
            this.unseenBySuit = new CardAtomGroup[4];
            for (sbyte i = 0; i < 4; i++)
            {
                string suit = string.Format(StringTable.BsH(), ((Cards.Suit)(i)).ToString()[0]);
                this.unseenBySuit[i] = new CardAtomGroup(suit);
                for (int j = 0; j < this.unseenCards.NumCards; j++)
                {
                    CardAtom card = this.unseenCards.Cards[j];
                    if ((int)(card.Suit) == i)
                    {
                        this.unseenBySuit[i].A(card, false);
                    }
                }
            }
            // These aliases are the same group objects as unseenBySuit[0..3], so a call on
            // unseenHearts also affects unseenBySuit[0].
            this.unseenHearts = this.unseenBySuit[0];
            this.unseenSpades = this.unseenBySuit[1];
            this.unseenDiamonds = this.unseenBySuit[2];
            this.unseenClubs = this.unseenBySuit[3];
            if (data.clearGroups)
            {
                this.dealtDeck.A(StringTable.GetString17());
                this.unseenCards.B(StringTable.GetString17());
                this.unseenHearts.B(StringTable.GetString17());
                this.unseenSpades.B(StringTable.GetString17());
                this.unseenDiamonds.B(StringTable.GetString17());
                this.unseenClubs.B(StringTable.GetString17());
            }
            if (data.clearAllHands)
            {
                for (sbyte i = 0; i < this.playerCount; i++)
                {
                    this.hands[i].B(StringTable.GetString17());
                }
            }
            if (data.clearOwnHand && this.debug)
            {
                if (!this.debugSeat.HasValue || this.debugSeat == this.mySeat)
                {
                    this.hands[this.mySeat].B(StringTable.GetString17());
                }
            }
            // Every seat tied at the minimum or maximum gets that flag.
            this.lowestScore = this.seatStates.Min(state => state.score);
            this.highestScore = this.seatStates.Max(state => state.score);
            for (sbyte i = 0; i < this.playerCount; i++)
            {
                SeatState state = this.seatStates[i];
                state.isLowestScore = state.score == this.lowestScore;
                state.isHighestScore = state.score == this.highestScore;
            }
            // Safe and high-risk need a spread of at least a quarter of the target. Example:
            // scores 10, 20, 40, 70 with target 100 give a spread of 60, so 30 and below is safe
            // and 50 and up is high-risk.
            if (this.lowestScore != this.highestScore)
            {
                short gap = (short)(this.highestScore - this.lowestScore);
                if (gap >= this.targetScore / 4)
                {
                    int bottomThird = this.lowestScore + gap / 3;
                    int topThird = this.highestScore - gap / 3;
                    for (sbyte i = 0; i < this.playerCount; i++)
                    {
                        SeatState current = this.seatStates[i];
                        if (current.score <= bottomThird)
                        {
                            current.isSafe = true;
                        }
                        if (current.score >= topThird)
                        {
                            current.isHighRisk = true;
                        }
                    }
                }
            }
            if (this.debug)
            {
                for (sbyte i = 0; i < this.playerCount; i++)
                {
                    Logger.G(string.Format(StringTable.jQ(), i, this.seatStates[i]));
                }
            }
            // Queen value plus every heart from rank 2 to 14 as scored by CardPoints; with
            // standard scoring that is 13 + 13 = 26.
            this.pointsInDeck = this.CardPoints(Cards.Suit.Spades, Cards.Rank.Queen);
            for (sbyte s = 2; s <= 14; s++)
            {
                this.pointsInDeck += this.CardPoints(Cards.Suit.Hearts, (Cards.Rank)(s));
            }

            int usImpactToWin = data.seatConfigs[this.mySeat].seatWeights.Value1;
            int usImpactToLose = data.seatConfigs[this.mySeat].seatWeights.Value2;
            int themImpactToWin = data.seatConfigs[this.mySeat].seatWeights.Value3;
            int themImpactToLose = data.seatConfigs[this.mySeat].seatWeights.Value4;

            int maxUsImpactToWin = data.seatConfigs[this.mySeat].seatWeights.Value5;
            int maxUsImpactToLose = data.seatConfigs[this.mySeat].seatWeights.Value6;
            int maxThemImpactToWin = data.seatConfigs[this.mySeat].seatWeights.Value7;
            int maxThemImpactToLose = data.seatConfigs[this.mySeat].seatWeights.Value8;

            // Each flag is set when the roll does not exceed its weight. In randomMode 1 the roll
            // is 1, so any weight of at least 1 sets it; in mode 2 the roll is 10, so only weights
            // of 10 or more do.
            this.biasUsWin = this.RollOneTo(10) <= usImpactToWin;
            this.biasUsLose = this.RollOneTo(10) <= usImpactToLose;
            this.biasThemWin = this.RollOneTo(10) <= themImpactToWin;
            this.biasThemLose = this.RollOneTo(10) <= themImpactToLose;

            this.biasMaxUsWin = this.RollOneTo(10) <= maxUsImpactToWin;
            this.biasMaxUsLose = this.RollOneTo(10) <= maxUsImpactToLose;
            this.biasMaxThemWin = this.RollOneTo(10) <= maxThemImpactToWin;
            this.biasMaxThemLose = this.RollOneTo(10) <= maxThemImpactToLose;

            this.heartLeadStyle = data.seatConfigs[this.mySeat].seatWeights.Value9;

            if (this.debug && this.phase > TrickPlayer.GamePhase.Bidding)
            {
                Logger.G(string.Format(StringTable.Bsh(), this.cardsPerSeat));
                Logger.G(StringTable.aVV() + string.Format(StringTable.BsI(), bk.b(this.biasUsWin), usImpactToWin) + string.Format(StringTable.Bsi(), bk.b(this.biasUsLose), usImpactToLose) +
                                      string.Format(StringTable.BsJ(), bk.b(this.biasThemLose), themImpactToLose) +
                                      string.Format(StringTable.Bsj(), bk.b(this.biasMaxUsWin), maxUsImpactToWin) +
                                      string.Format(StringTable.BsK(), bk.b(this.biasMaxUsLose), maxUsImpactToLose) +
                                      string.Format(StringTable.Bsk(), bk.b(this.biasMaxThemWin), maxThemImpactToWin) +
                                      string.Format(StringTable.BsL(), bk.b(this.biasMaxThemLose), maxThemImpactToLose) +
                                      string.Format(StringTable.Bsl(), this.heartLeadStyle));
            }
            return true;
        }

        /// <summary>
        /// Returns 1 in randomMode 1 and max in mode 2; mode 0 passes the bounds 1 and max + 1 to
        /// CoreHelpers.RandomBetween.
        /// </summary>
        private int RollOneTo(int max)
        {
            if (this.randomMode == 1)
            {
                return 1;
            }
            if (this.randomMode == 2)
            {
                return max;
            }
            return CoreHelpers.RandomBetween(1, max + 1);
        }

        /// <summary>
        /// Index helper: 0 in mode 1, min - 1 in mode 2 (0 when min is not positive), or
        /// RandomBetween(0, min) in mode 0.
        /// </summary>
        private int RollBelow(int min)
        {
            if (this.randomMode == 1)
            {
                return 0;
            }
            if (this.randomMode == 2)
            {
                if (min > 0)
                {
                    return min - 1;
                }
                return 0;
            }
            return CoreHelpers.RandomBetween(0, min);
        }

        /// <summary>
        /// Returns low in mode 1 and high in mode 2; mode 0 passes high + 1 as the upper bound to
        /// CoreHelpers.RandomBetween.
        /// </summary>
        private int RollBetween(int low, int high)
        {
            if (this.randomMode == 1)
            {
                return low;
            }
            if (this.randomMode == 2)
            {
                return high;
            }
            return CoreHelpers.RandomBetween(low, high + 1);
        }

        /// <summary>
        /// False in mode 1, true in mode 2, otherwise CoreHelpers.RandomBool.
        /// </summary>
        private bool RollBool()
        {
            if (this.randomMode == 1)
            {
                return false;
            }
            if (this.randomMode == 2)
            {
                return true;
            }
            return CoreHelpers.RandomBool();
        }

        /// <summary>
        /// True when RollBelow(val) is above 0. In mode 1 that never happens, and in mode 2 it
        /// happens whenever val is above 1.
        /// </summary>
        private bool RollNonZero(int val)
        {
            return this.RollBelow(val) > 0;
        }

        /// <summary>
        /// Recomputes the trick picture from the stored hands and history. It needs mySuits from
        /// SplitHand and a player count of 3 or 4, and fills points, hearts and queen status, the
        /// current trick, and the holding matrices.
        /// </summary>
        private bool AnalyzeTricks()
        {
            if (this.mySuits == null)
            {
                Logger.h(StringTable.BsM());
                return false;
            }
            this.tricksPerHand = 0;
            if (this.playerCount == 3)
            {
                this.tricksPerHand = 17;
            }
            else if (this.playerCount == 4)
            {
                this.tricksPerHand = 13;
            }
            else
            {
                Logger.h(string.Format(StringTable.Bsm(), this.playerCount));
                return false;
            }
            this.heartsBroken = false;
            this.queenPlayed = false;
            if (!this.heartsMustBreak)
            {
                this.heartsBroken = true;
            }
            CardAtomGroup hand = this.hands[this.mySeat];
            // Tricks played equals tricks per hand minus cards left in hand minus this seat's card
            // on the table. Example: 13 - 10 - 0 = 3, which must also equal the history length
            // plus that table card.
            this.tricksPlayed = (short)(this.tricksPerHand - hand.NumCards - this.trickCards[this.mySeat].NumCards);
            int u2 = this.tricks.Length + this.trickCards[this.mySeat].NumCards;
            // On a mismatch the logged message is rate-controlled through lastMismatchLog, and the
            // history-based count replaces the hand-based one.
            if (this.tricksPlayed != u2)
            {
                string err = string.Format(StringTable.BsN(), this.tricksPlayed, this.tricks.Length, this.trickCards[this.mySeat].NumCards);
                if (!CardUtil.A(err, this.lastMismatchMessage))
                {
                    this.lastMismatchLog = null;
                }
                Logger.B(ref this.lastMismatchLog, 0.5, err);
                this.lastMismatchMessage = err;
                this.tricksPlayed = (sbyte)(u2);
            }
            if (this.debug)
            {
                Logger.b(StringTable.Bsn() + this.tricksPlayed.ToString());
            }
            this.onlyMeTookPoints = true;
            this.pointsTaken = new short[this.playerCount];
            // Walks the first tricksPlayed tricks. A null entry from CardListUtil.a makes the
            // analysis fail, and each trick's points go to its winner's pointsTaken.
            for (int i = 0; i < this.tricksPlayed; i++)
            {
                TrickInfo split = CardListUtil.a(this.tricks, i, true, true);
                if (split == null)
                {
                    return false;
                }
                for (int c = 0; c < split.trickCards.NumCards; c++)
                {
                    CardAtom card = split.trickCards.A(c);
                    if (card.Suit == Cards.Suit.Hearts)
                    {
                        this.heartsBroken = true;
                    }
                    if (card.a(Cards.Suit.Spades, Cards.Rank.Queen))
                    {
                        this.queenPlayed = true;
                    }
                }
                short currentScore = this.CountPoints(this.tricks[i].trickCards);
                if (currentScore > 0 && this.tricks[i].winnerSeat != this.mySeat)
                {
                    this.onlyMeTookPoints = false;
                }
                this.pointsTaken[(int)(this.tricks[i].winnerSeat)] += currentScore;
            }
            this.cardsInTrick = 0;
            this.trickPoints = 0;
            this.seatTrickPoints = new short[this.playerCount];
            this.currentTrick = new CardAtomGroup(StringTable.BsO());
            // Visits seats from the leader around the table. Example: leadSeat 2 with four players
            // visits 2, 3, 0, 1, so currentTrick holds cards in play order.
            for (int i = this.leadSeat; i < this.leadSeat + this.playerCount; i++)
            {
                int m = i % this.playerCount;
                if (this.trickCards[m].NumCards == 1)
                {
                    this.cardsInTrick++;
                    this.seatTrickPoints[m] = this.CardPoints(this.trickCards[m].Cards[0]);
                    this.trickPoints += this.seatTrickPoints[m];
                    this.currentTrick.A(this.trickCards[m].Cards[0], false);
                }
                else
                {
                    this.seatTrickPoints[m] = 0;
                }
            }
            this.ledSuit = Cards.Suit.Unset;
            if (this.cardsInTrick > 0)
            {
                this.ledSuit = this.currentTrick.Cards[0].Suit;
            }
            for (int i = 0; i < this.currentTrick.NumCards; i++)
            {
                CardAtom card = this.currentTrick.Cards[i];
                if (card.a(Cards.Suit.Spades, Cards.Rank.Queen))
                {
                    this.queenPlayed = true;
                }
                if (card.Suit == Cards.Suit.Hearts)
                {
                    this.heartsBroken = true;
                }
            }
            this.mayHoldSuit = new bool[this.playerCount, 4];
            this.followedSuit = new bool[this.playerCount, 4];
            for (int i = 0; i < this.playerCount; i++)
            {
                for (sbyte t = 0; t < 4; t++)
                {
                    this.mayHoldSuit[i, (int)(t)] = true;
                    this.followedSuit[i, (int)(t)] = true;
                }
            }
            // A seat that played off-suit in a completed trick cannot hold the led suit; both
            // matrices record that for the leader's suit.
            for (int i = 0; i < this.tricksPlayed; i++)
            {
                TrickInfo split = this.tricks[i];
                for (int playerIndex = 0; playerIndex < this.playerCount; playerIndex++)
                {
                    if (playerIndex != split.leaderSeat && split.trickCards.A(playerIndex).Suit != split.trickCards.A((int)(split.leaderSeat)).Suit)
                    {
                        this.mayHoldSuit[playerIndex, (int)(split.trickCards.A((int)(split.leaderSeat)).Suit)] = false;
                        this.followedSuit[playerIndex, (int)(split.trickCards.A((int)(split.leaderSeat)).Suit)] = false;
                    }
                }
            }
            for (sbyte s = 0; s < 4; s++)
            {
                if (this.mySuits[s].NumCards == 0)
                {
                    this.mayHoldSuit[(int)(this.mySeat), (int)(s)] = false;
                }
            }
            // A suit with no unseen cards cannot be in any other seat's hand, so all opponents are
            // marked as not holding it.
            for (sbyte s = 0; s < 4; s++)
            {
                if (this.unseenBySuit[s].NumCards == 0)
                {
                    for (int playerIndex = 0; playerIndex < this.playerCount; playerIndex++)
                    {
                        if (playerIndex != this.mySeat)
                        {
                            this.mayHoldSuit[playerIndex, (int)(s)] = false;
                        }
                    }
                }
            }
            if (this.debug)
            {
                Logger.b(this.currentTrick.ToString());
            }
            if (by.a() && this.debug)
            {
                for (int i = 0; i < this.playerCount; i++)
                {
                    for (sbyte t = 0; t < 4; t++)
                    {
                        if (this.mayHoldSuit[i, (int)(t)] == false)
                        {
                            Logger.b(StringTable.EM() + i.ToString() + StringTable.Bso() + ((Cards.Suit)(t)).ToString());
                        }
                        if (this.followedSuit[i, (int)(t)] == false)
                        {
                            Logger.b(StringTable.EM() + i.ToString() + StringTable.Bso() + ((Cards.Suit)(t)).ToString() + StringTable.BsP());
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the four suit groups from this seat's hand as new groups, so earlier calls on
        /// them are discarded. From the Playing phase on, the rank bands are rebuilt as well.
        /// </summary>
        private void SplitHand()
        {
            CardAtomGroup hand = this.hands[this.mySeat];
            this.mySuits = new CardAtomGroup[4];
            for (int s = 0; s < 4; s++)
            {
                this.mySuits[s] = new CardAtomGroup(((Cards.Suit)(s)).ToString());
                for (int i = 0; i < hand.NumCards; i++)
                {
                    if (hand.Cards[i].Suit == (Cards.Suit)(s))
                    {
                        this.mySuits[s].A(hand.Cards[i], false);
                    }
                }
            }
            this.myHearts = this.mySuits[0];
            this.mySpades = this.mySuits[1];
            this.myDiamonds = this.mySuits[2];
            this.myClubs = this.mySuits[3];
            if (this.phase >= TrickPlayer.GamePhase.Playing)
            {
                this.heartsHigh = this.Filter(this.myHearts, RankFilter.HighRank);
                this.heartsMid = this.Filter(this.myHearts, RankFilter.MidRank);
                this.heartsLow = this.Filter(this.myHearts, RankFilter.LowRank);
                this.spadesHigh = this.Filter(this.mySpades, RankFilter.HighRank);
                this.spadesMid = this.Filter(this.mySpades, RankFilter.MidRank);
                this.spadesLow = this.Filter(this.mySpades, RankFilter.LowRank);
                this.diamondsHigh = this.Filter(this.myDiamonds, RankFilter.HighRank);
                this.diamondsMid = this.Filter(this.myDiamonds, RankFilter.MidRank);
                this.diamondsLow = this.Filter(this.myDiamonds, RankFilter.LowRank);
                this.clubsHigh = this.Filter(this.myClubs, RankFilter.HighRank);
                this.clubsMid = this.Filter(this.myClubs, RankFilter.MidRank);
                this.clubsLow = this.Filter(this.myClubs, RankFilter.LowRank);
            }
        }

        /// <summary>
        /// Named wrapper over S.A for one suit of a group; the name combines the group name and the
        /// suit.
        /// </summary>
        private static CardAtomGroup OfSuit(CardAtomGroup group, Cards.Suit suit)
        {
            return S.A(group, suit, string.Format(StringTable.Bsp(), group.Name, suit));
        }

        /// <summary>
        /// Point value of one card. Standard scoring: any heart 1, queen of spades 13. Extended:
        /// hearts by rank, with either ace worth 14, and the queen 25. Anything else, or a null
        /// card (logged), is 0.
        /// </summary>
        internal static short ScoreCard(CardAtom card, bool extendedScoring)
        {
            if (card == null)
            {
                Logger.K(null);
                return 0;
            }
            if (!extendedScoring)
            {
                if (card.Suit == Cards.Suit.Hearts)
                {
                    return 1;
                }
                if (card.a(Cards.Suit.Spades, Cards.Rank.Queen))
                {
                    return 13;
                }
            }
            else
            {
                if (card.Suit == Cards.Suit.Hearts)
                {
                    if (card.Rank == Cards.Rank.AceHigh || card.Rank == Cards.Rank.AceLow)
                    {
                        return 14;
                    }
                    return (short)(card.Rank);
                }
                else if (card.a(Cards.Suit.Spades, Cards.Rank.Queen))
                {
                    return 25;
                }
            }
            return 0;
        }

        private short CardPoints(CardAtom card)
        {
            return TrickPlayer.ScoreCard(card, this.extendedScoring);
        }

        private short CardPoints(Cards.Suit suit, Cards.Rank rank)
        {
            return TrickPlayer.ScoreCard(new CardAtom(suit, rank), this.extendedScoring);
        }

        /// <summary>
        /// Sums CardPoints over the group; a null group is logged and counts as 0.
        /// </summary>
        private short GroupPoints(CardAtomGroup group)
        {
            if (group == null)
            {
                Logger.K(null);
                return 0;
            }
            short output = 0;
            for (int i = 0; i < group.NumCards; i++)
            {
                output += this.CardPoints(group.Cards[i]);
            }
            return output;
        }

        /// <summary>
        /// Hearts always break hearts; the queen of spades does so only when queenBreaksHearts is
        /// set.
        /// </summary>
        private bool BreaksHearts(CardAtom card)
        {
            if (card == null)
            {
                Logger.K(null);
                return false;
            }
            if (card.Suit == Cards.Suit.Hearts)
            {
                return true;
            }
            if (this.queenBreaksHearts == true && card.a(Cards.Suit.Spades, Cards.Rank.Queen))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts other seats whose mayHoldSuit entry is still true. Before AnalyzeTricks has built
        /// the matrix it logs and returns 0.
        /// </summary>
        private sbyte CountPossibleHolders(Cards.Suit suit)
        {
            if (this.mayHoldSuit == null)
            {
                Logger.R(null);
                return 0;
            }
            sbyte totalHolders = 0;
            for (sbyte s = 0; s < this.playerCount; s++)
            {
                if (s != this.mySeat && this.mayHoldSuit[s, (int)(suit)])
                {
                    totalHolders++;
                }
            }
            return totalHolders;
        }

        /// <summary>
        /// Counts unseen cards of the same suit that outrank the card. A null card, or one whose
        /// A() is not true, is logged and counts as 0.
        /// </summary>
        private int CountHigherUnseen(CardAtom card)
        {
            if (card?.A() != true)
            {
                Logger.h(StringTable.BsQ());
                return 0;
            }
            int total = 0;
            CardAtomGroup group = OfSuit(this.unseenCards, card.Suit);
            if (group.NumCards <= 0)
            {
                return 0;
            }
            group.B(false);
            for (int i = 0; i < group.NumCards; i++)
            {
                if (card.Rank < group.Cards[i].Rank)
                {
                    total++;
                }
            }
            return total;
        }

        private int CountHigherUnseen(Cards.Suit suit, Cards.Rank rank)
        {
            return this.CountHigherUnseen(new CardAtom(suit, rank));
        }

        /// <summary>
        /// Mirror of CountHigherUnseen, counting unseen cards of the suit ranked below the card.
        /// </summary>
        private int CountLowerUnseen(CardAtom card)
        {
            if (card?.A() != true)
            {
                Logger.h(StringTable.BsQ());
                return 0;
            }
            int total = 0;
            CardAtomGroup group = OfSuit(this.unseenCards, card.Suit);
            if (group.NumCards <= 0)
            {
                return 0;
            }
            group.B(false);
            for (int i = 0; i < group.NumCards; i++)
            {
                if (card.Rank > group.Cards[i].Rank)
                {
                    total++;
                }
            }
            return total;
        }

        private int CountLowerUnseen(Cards.Suit suit, Cards.Rank rank)
        {
            return this.CountLowerUnseen(new CardAtom(suit, rank));
        }

        /// <summary>
        /// Seat-rounds this seat's cards would fill, minus the unseen cards that could be paired
        /// with them. Example: 3 cards, 4 players, 2 possible holders and 5 unseen give min(6, 5) =
        /// 5 and slack 12 - 5 = 7.
        /// </summary>
        private int SuitSlack(Cards.Suit suit)
        {
            int pairableCardCount = Math.Min(this.CountPossibleHolders(suit) * this.mySuits[(int)(suit)].NumCards, this.unseenBySuit[(int)(suit)].NumCards);
            return (this.mySuits[(int)(suit)].NumCards * this.playerCount) - pairableCardCount;
        }

        /// <summary>
        /// Tests whether the suit can be run without losing. Void means false, no unseen cards
        /// means true, no slack means false. Then the i-th own card is compared with the i-th
        /// unseen card while limit drops each step; for example, with three cards each side only
        /// two pairs are compared.
        /// </summary>
        private bool IsSuitRunnable(Cards.Suit suit)
        {
            if (this.mySuits[(int)(suit)].NumCards <= 0)
            {
                return false;
            }
            if (this.unseenBySuit[(int)(suit)].NumCards <= 0)
            {
                return true;
            }
            if (this.SuitSlack(suit) <= 0)
            {
                return false;
            }
            this.unseenBySuit[(int)(suit)].B(true);
            this.mySuits[(int)(suit)].B(true);
            int limit = this.unseenBySuit[(int)(suit)].NumCards;
            for (int i = 0; i < this.mySuits[(int)(suit)].NumCards; i++)
            {
                if (i >= limit)
                {
                    return true;
                }
                if (this.mySuits[(int)(suit)].Cards[i].Rank < this.unseenBySuit[(int)(suit)].Cards[i].Rank)
                {
                    return false;
                }
                if (this.CountPossibleHolders(suit) > 0)
                {
                    limit--;
                }
            }
            return true;
        }

        /// <summary>
        /// Tests whether the seat can keep playing under the unseen cards of a suit. It fails when
        /// nothing is unseen or this seat is void, and steps through the unseen cards by one plus
        /// the holder count for each own card that ranks lower.
        /// </summary>
        private bool CanDuckSuit(Cards.Suit suit)
        {
            CardAtomGroup hand = this.hands[this.mySeat];
            CardAtomGroup unseenGroup = OfSuit(this.unseenCards, suit);
            if (unseenGroup.NumCards <= 0)
            {
                return false;
            }
            CardAtomGroup group = OfSuit(hand, suit);
            if (group.NumCards <= 0)
            {
                return false;
            }
            group.B(true);
            unseenGroup.B(true);
            sbyte holders = this.playerCount;
            if (this.phase == TrickPlayer.GamePhase.Playing)
            {
                holders = this.CountPossibleHolders(suit);
            }
            int unseenIndex = 0;
            for (int i = 0; i < group.NumCards; i++)
            {
                CardAtom card = group.Cards[i];
                // Fails once the unseen index reaches the second-to-last unseen card, and also
                // fails while fewer than five unseen cards lie beyond the index.
                if (unseenIndex >= unseenGroup.NumCards - 1)
                {
                    return false;
                }
                while (card.Rank < unseenGroup.Cards[unseenIndex].Rank)
                {
                    unseenIndex++;
                    if (unseenIndex >= unseenGroup.NumCards)
                    {
                        return false;
                    }
                    if ((unseenGroup.NumCards - unseenIndex - 1) < 5)
                    {
                        return false;
                    }
                    unseenIndex += holders;
                    if (unseenIndex > unseenGroup.NumCards)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// True when the suit's first card after B(true) has fewer higher unseen cards than the
        /// suit has cards. Example: four cards with two higher unseen gives true; an empty group
        /// gives false.
        /// </summary>
        private bool IsLongerThanHigher(CardAtomGroup group)
        {
            if (group.NumCards > 0)
            {
                group.B(true);
                if (this.CountHigherUnseen(group.Cards[0]) < group.NumCards)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks this seat's cards and the unseen cards of the suit side by side. Each own card
        /// ranked below the current unseen card is kept and advances the unseen index; the walk
        /// stops one short of the end of the unseen cards.
        /// </summary>
        private CardAtomGroup GetLowCards(Cards.Suit suit)
        {
            CardAtomGroup output = new CardAtomGroup(this.mySuits[(int)(suit)].Name + StringTable.Bsq());
            CardAtomGroup group = OfSuit(this.unseenCards, suit);
            if (group.A())
            {
                return output;
            }
            group.B(false);
            CardAtomGroup hand = OfSuit(this.hands[this.mySeat], suit);
            hand.B(false);
            int groupIndex = 0;
            for (int i = 0; i < hand.NumCards; i++)
            {
                CardAtom current = hand.Cards[i];
                if (current.Rank < group.Cards[groupIndex].Rank)
                {
                    output.A(current, false);
                    groupIndex++;
                    if (groupIndex >= group.NumCards - 1)
                    {
                        break;
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Unseen cards below the suit's Cards[0] after B(true), minus twice the suit length, plus
        /// 1. Example: 6 lower and 2 held gives 3; a void suit or one with no unseen cards scores
        /// 0.
        /// </summary>
        private short ShortSuitScore(Cards.Suit suit)
        {
            if (this.mySuits[(int)(suit)].NumCards > 0 && this.unseenBySuit[(int)(suit)].NumCards > 0)
            {
                this.mySuits[(int)(suit)].B(true);
                return (short)((this.CountLowerUnseen(this.mySuits[(int)(suit)].Cards[0]) - (2 * this.mySuits[(int)(suit)].NumCards)) + 1);
            }
            return 0;
        }

        /// <summary>
        /// New group of the source cards ranked strictly below the cut card, with any suit;
        /// CardsAbove is the strict mirror.
        /// </summary>
        private CardAtomGroup CardsBelow(CardAtomGroup source, CardAtom cut)
        {
            CardAtomGroup output = new CardAtomGroup(source.Name + StringTable.BsR() + cut.Rank.ToString() + StringTable.eR());
            for (int i = 0; i < source.NumCards; i++)
            {
                if (source.Cards[i].Rank < cut.Rank)
                {
                    output.A(source.Cards[i], false);
                }
            }
            return output;
        }

        private CardAtomGroup CardsAbove(CardAtomGroup source, CardAtom cut)
        {
            CardAtomGroup output = new CardAtomGroup(source.Name + StringTable.Bsr() + cut.Rank.ToString() + StringTable.eR());
            for (int i = 0; i < source.NumCards; i++)
            {
                if (source.Cards[i].Rank > cut.Rank)
                {
                    output.A(source.Cards[i], false);
                }
            }
            return output;
        }

        /// <summary>
        /// Own cards of the suit ranked below the unseen card at Cards[0] after B(false). This also
        /// calls B(false) on the shared mySuits group, and a suit with no unseen cards gives an
        /// empty result.
        /// </summary>
        private CardAtomGroup CardsBelowAllUnseen(Cards.Suit suit)
        {
            CardAtomGroup output = new CardAtomGroup(StringTable.BsS() + suit.ToString());
            CardAtomGroup group = OfSuit(this.unseenCards, suit);
            if (group.NumCards <= 0)
            {
                return output;
            }
            group.B(false);
            this.mySuits[(int)(suit)].B(false);
            for (int i = 0; i < this.mySuits[(int)(suit)].NumCards; i++)
            {
                CardAtom current = this.mySuits[(int)(suit)].Cards[i];
                if (current.Rank < group.Cards[0].Rank)
                {
                    output.A(current, false);
                }
            }
            return output;
        }

        /// <summary>
        /// Cards with exactly one lower unseen card and at least one higher unseen card.
        /// </summary>
        private CardAtomGroup NearlyLowest(CardAtomGroup group)
        {
            CardAtomGroup output = new CardAtomGroup(StringTable.Bss() + group.Name);
            for (int i = 0; i < group.NumCards; i++)
            {
                CardAtom card = group.Cards[i];
                if (this.CountLowerUnseen(card) == 1 && this.CountHigherUnseen(card) > 0)
                {
                    output.A(card, false);
                }
            }
            return output;
        }

        /// <summary>
        /// True when nothing of the suit is unseen or the card outranks the first unseen card after
        /// B(true). Also true for a table card of the led suit while later seats are void, if this
        /// seat is void in it or its first card ranks below.
        /// </summary>
        private bool IsWinner(CardAtom card)
        {
            if (card == null)
            {
                Logger.K(null);
                return false;
            }
            CardAtomGroup hand = this.hands[this.mySeat];
            CardAtomGroup unseenGroup = this.unseenBySuit[(int)(card.Suit)];
            if (unseenGroup.NumCards < 1)
            {
                return true;
            }
            unseenGroup.B(true);
            if (card.Rank > unseenGroup.Cards[0].Rank)
            {
                return true;
            }
            CardAtomGroup ourSuitGroup = OfSuit(hand, card.Suit);
            ourSuitGroup.B(true);
            if (this.RemainingAreVoid() && card.Suit == this.ledSuit && !ourSuitGroup.A(card))
            {
                if (ourSuitGroup.NumCards == 0 || ourSuitGroup.Cards[0].Rank < card.Rank)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Winning card of a suit: the first card after B(false) among those outranking the first
        /// unseen card after B(true), or the first card when nothing is unseen. Before that, a(...)
        /// is called with the queen on the shared mySuits group whenever other cards remain, and
        /// this lasts until SplitHand.
        /// </summary>
        private CardAtom GetSureWinner(Cards.Suit suit)
        {
            int suitIndex = (int)(suit);
            if (this.mySuits[suitIndex].NumCards == 0)
            {
                return null;
            }
            if (CardAtomGroupExtensions.HasQueenOfSpades(this.mySuits[suitIndex]) && this.mySuits[suitIndex].NumCards > 1)
            {
                this.mySuits[suitIndex].a(Cards.Suit.Spades, Cards.Rank.Queen);
            }
            this.mySuits[suitIndex].B(false);
            if (this.unseenBySuit[suitIndex].NumCards == 0)
            {
                return this.mySuits[suitIndex].Cards[0];
            }
            this.unseenBySuit[suitIndex].B(true);
            CardAtomGroup group = new CardAtomGroup(StringTable.BsT());
            for (int i = 0; i < this.mySuits[suitIndex].NumCards; i++)
            {
                if (this.mySuits[suitIndex].Cards[i].Rank > this.unseenBySuit[suitIndex].Cards[0].Rank)
                {
                    group.A(this.mySuits[suitIndex].Cards[i], false);
                }
            }
            if (group.NumCards == 0)
            {
                return null;
            }
            group.B(false);
            return group.Cards[0];
        }

        /// <summary>
        /// Cards from this seat's suit group, not from source, ranked strictly between the unseen
        /// neighbours FindNeighbours finds; source only supplies the name. The queen and the
        /// special card stand alone. For example, neighbours seven and jack admit eight through
        /// ten.
        /// </summary>
        private CardAtomGroup EquivalentCards(CardAtomGroup source, CardAtom cut)
        {
            CardAtomGroup output = new CardAtomGroup(source.Name + string.Format(StringTable.Bst(), cut));
            if (cut.a(Cards.Suit.Spades, Cards.Rank.Queen))
            {
                output.A(cut, false);
                return output;
            }
            if (this.specialCard != null)
            {
                if (cut.a(this.specialCard))
                {
                    output.A(cut, false);
                    return output;
                }
            }
            CardAtomGroup suit = this.mySuits[(int)(cut.Suit)];
            if (suit.NumCards < 1)
            {
                return output;
            }
            CardAtom higher;
            CardAtom lower;
            this.FindNeighbours(cut, out higher, out lower);
            // 15 and 0 stand for a missing neighbour, so a card with no higher unseen card accepts
            // every own card above the lower bound.
            int higherRank = 15;
            int lowerRank = 0;
            if (higher != null)
            {
                higherRank = (int)(higher.Rank);
            }
            if (lower != null)
            {
                lowerRank = (int)(lower.Rank);
            }
            foreach (CardAtom combCard in suit.Cards)
            {
                if ((int)combCard.Rank > lowerRank && (int)combCard.Rank < higherRank && combCard.a(Cards.Suit.Spades, Cards.Rank.Queen) == false)
                {
                    if (this.specialCard == null || combCard.a(this.specialCard) == false)
                    {
                        output.A(combCard, false);
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// higher is the first unseen card above the card in the order B(false) leaves, and lower
        /// the first below in the order B(true) leaves; both stay null when the suit has no unseen
        /// cards.
        /// </summary>
        private void FindNeighbours(CardAtom card, out CardAtom higher, out CardAtom lower)
        {
            higher = null;
            lower = null;
            CardAtomGroup unseenGroup = this.unseenBySuit[(int)(card.Suit)];
            if (unseenGroup.NumCards < 1)
            {
                return;
            }
            unseenGroup.B(false);
            for (int i = 0; i < unseenGroup.NumCards; i++)
            {
                if (unseenGroup.Cards[i].Rank > card.Rank)
                {
                    higher = unseenGroup.Cards[i];
                    break;
                }
            }
            unseenGroup.B(true);
            for (int i = 0; i < unseenGroup.NumCards; i++)
            {
                if (unseenGroup.Cards[i].Rank < card.Rank)
                {
                    lower = unseenGroup.Cards[i];
                    break;
                }
            }
        }

        /// <summary>
        /// Sums penalty points inline: the queen 13 or 25, and hearts 1 each, or their rank cast to
        /// short in extended scoring. A null group is logged and counts as 0.
        /// </summary>
        private short CountPoints(CardAtomGroup source)
        {
            if (source == null)
            {
                Logger.K(null);
                return 0;
            }
            short total = 0;
            for (int i = 0; i < source.NumCards; i++)
            {
                CardAtom card = source.Cards[i];
                if (this.extendedScoring)
                {
                    if (card.a(Cards.Suit.Spades, Cards.Rank.Queen))
                    {
                        total += 25;
                    }
                    if (card.Suit == Cards.Suit.Hearts)
                    {
                        total += (short)(card.Rank);
                    }
                }
                else
                {
                    if (card.a(Cards.Suit.Spades, Cards.Rank.Queen))
                    {
                        total += 13;
                    }
                    if (card.Suit == Cards.Suit.Hearts)
                    {
                        total++;
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// True when the unseen cards still carry at least 13 points (standard) or 65 (extended).
        /// </summary>
        private bool ManyPointsOut()
        {
            int pointMinimum;
            if (this.extendedScoring)
            {
                pointMinimum = 16 * 4 + 1;
            }
            else
            {
                pointMinimum = 3 * 4 + 1;
            }
            if (this.CountPoints(this.unseenCards) >= pointMinimum)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Top of this seat's cards of the suit ranked below the given card, Cards[0] after
        /// B(true). It steps to the next card when that is the special card, and gives null when
        /// none is lower.
        /// </summary>
        private CardAtom HighestUnder(CardAtom card)
        {
            if (card == null)
            {
                Logger.K(null);
                return null;
            }
            CardAtomGroup suit = this.mySuits[(int)(card.Suit)];
            if (suit.A())
            {
                return null;
            }
            CardAtomGroup lowerCards = this.CardsBelow(suit, card);
            if (lowerCards.a())
            {
                lowerCards.B(true);
                if (this.specialCard != null && this.specialCard.a(lowerCards.Cards[0]) && lowerCards.NumCards > 1)
                {
                    return lowerCards.Cards[1];
                }
                return lowerCards.Cards[0];
            }
            return null;
        }

        private bool PreferHighSpades()
        {
            return false;
        }

        /// <summary>
        /// Spades may be led unless the first spade after B(false) is the queen. If the queen is
        /// still unseen, this seat also needs no king or ace, or only one unseen spade, or at least
        /// two spades beyond those queen or higher.
        /// </summary>
        private bool CanLeadSpades()
        {
            if (this.mySpades.NumCards == 0)
            {
                return false;
            }
            this.mySpades.B(false);
            if (this.mySpades.Cards[0].Rank == Cards.Rank.Queen)
            {
                return false;
            }
            if (CardAtomGroupExtensions.HasQueenOfSpades(this.unseenCards) == false)
            {
                return true;
            }
            if (this.Filter(this.mySpades, RankFilter.KingOrAce).NumCards == 0)
            {
                return true;
            }
            if (this.unseenSpades.NumCards == 1)
            {
                return true;
            }
            CardAtomGroup highSpades = this.Filter(this.mySpades, RankFilter.QueenOrAbove);
            if (this.mySpades.NumCards > highSpades.NumCards + 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// More than four spades, or more than two below the queen, count as protection. Exactly
        /// four, or exactly two low ones, set borderline without protecting.
        /// </summary>
        private bool HasSpadeProtection(out bool borderline)
        {
            borderline = false;
            if (this.mySpades.NumCards > 4)
            {
                return true;
            }
            if (this.mySpades.NumCards == 4)
            {
                borderline = true;
            }
            CardAtomGroup lowSpades = this.Filter(this.mySpades, RankFilter.BelowQueen);
            if (lowSpades.NumCards > 2)
            {
                return true;
            }
            if (lowSpades.NumCards == 2)
            {
                borderline = true;
            }
            return false;
        }

        /// <summary>
        /// The queen can be forced out when it is unplayed, this seat holds a queen-or-higher
        /// spade, and its spade count does not exceed the lower unseen spades minus the holders.
        /// Example: 3 spades, 6 lower, 3 holders gives 3 &gt; 3 false, so the result is true.
        /// </summary>
        private bool CanFlushQueen()
        {
            if (this.queenPlayed)
            {
                return false;
            }
            if (this.mySpades.NumCards <= 0)
            {
                return false;
            }
            if (this.CountHighSpades(this.mySpades) == 0)
            {
                return false;
            }
            if (this.mySpades.NumCards > this.CountLowerUnseen(Cards.Suit.Spades, Cards.Rank.Queen) - this.CountPossibleHolders(Cards.Suit.Spades))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts spades of queen rank or above in the group; a null group is logged and counts as
        /// 0.
        /// </summary>
        private short CountHighSpades(CardAtomGroup group)
        {
            if (group == null)
            {
                Logger.h(StringTable.sz());
                return 0;
            }
            CardAtomGroup spades = new CardAtomGroup(StringTable.BsU());
            for (int i = 0; i < group.NumCards; i++)
            {
                if (group.Cards[i].Suit == Cards.Suit.Spades)
                {
                    spades.A(group.Cards[i], false);
                }
            }
            return (short)(this.Filter(spades, RankFilter.QueenOrAbove).NumCards);
        }

        /// <summary>
        /// Counts spades of king rank or above in the group, used by ChooseDiscard's spade penalty;
        /// a null group is logged and counts as 0.
        /// </summary>
        private short CountTopSpades(CardAtomGroup group)
        {
            if (group == null)
            {
                Logger.h(StringTable.sz());
                return 0;
            }
            CardAtomGroup spades = new CardAtomGroup(StringTable.BsU());
            for (int i = 0; i < group.NumCards; i++)
            {
                if (group.Cards[i].Suit == Cards.Suit.Spades)
                {
                    spades.A(group.Cards[i], false);
                }
            }
            return (short)(this.Filter(spades, RankFilter.KingOrAce).NumCards);
        }

        /// <summary>
        /// More high hearts than low ones, or a lowest held low heart (after B(false)) that still
        /// outranks the first unseen heart.
        /// </summary>
        private bool HasHighHearts()
        {
            if (this.myHearts.NumCards <= 0)
            {
                return false;
            }
            CardAtomGroup highHearts = this.Filter(this.myHearts, RankFilter.HighRank);
            CardAtomGroup lowHearts = this.Filter(this.myHearts, RankFilter.LowRank);
            if (highHearts.NumCards > lowHearts.NumCards)
            {
                return true;
            }
            lowHearts.B(false);
            if (lowHearts.NumCards > 0 && this.unseenHearts.NumCards > 0 && lowHearts.Cards[0].Rank > this.unseenHearts.Cards[0].Rank)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// lowestCards counts bottom cards across the whole hand while remaining counts only this
        /// suit's LowRank cards; both must be zero.
        /// </summary>
        private bool IsSuitSafe(Cards.Suit suit)
        {
            int lowestCards = 0;
            int remaining = this.Filter(this.mySuits[(int)(suit)], RankFilter.LowRank).NumCards;
            foreach (CardAtom card in this.hands[this.mySeat].Cards)
            {
                if (this.CountHigherUnseen(card) > 0 && this.CountLowerUnseen(card) == 0)
                {
                    lowestCards++;
                }
            }
            if (lowestCards == 0 && remaining == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when no card in hand is the lowest of its suit among unseen cards and the hand
        /// has no LowRank cards at all.
        /// </summary>
        private bool IsHandSafe()
        {
            int lowestCards = 0;
            int remaining = 0;
            for (sbyte s = 0; s < 4; s++)
            {
                remaining += this.Filter(this.mySuits[s], RankFilter.LowRank).NumCards;
            }
            foreach (CardAtom card in this.hands[this.mySeat].Cards)
            {
                if (this.CountHigherUnseen(card) > 0 && this.CountLowerUnseen(card) == 0)
                {
                    lowestCards++;
                }
            }
            if (lowestCards == 0 && remaining == 0)
            {
                return true;
            }
            return false;
        }

        private bool HoldsHighDiamond()
        {
            CardAtomGroup hand = this.hands[this.mySeat];
            for (int i = 0; i < hand.NumCards; i++)
            {
                if (hand.Cards[i].Suit == Cards.Suit.Diamonds && (int)(hand.Cards[i].Rank) >= (int)(Cards.Rank.Jack))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsHighDiamond(CardAtom card)
        {
            if (card == null)
            {
                Logger.K(null);
                return false;
            }
            if (card.Suit == Cards.Suit.Diamonds && (int)(card.Rank) >= (int)(Cards.Rank.Jack))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// False when nothing has been led. True when this seat plays last, or when every seat
        /// still to play is marked as not holding the led suit.
        /// </summary>
        private bool RemainingAreVoid()
        {
            if (this.ledSuit == Cards.Suit.Unset)
            {
                return false;
            }
            if (this.currentTrick.NumCards == this.playerCount - 1)
            {
                return true;
            }
            foreach (sbyte player in this.SeatsYetToPlay())
            {
                if (this.mayHoldSuit[(int)player, (int)(this.ledSuit)])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Seats other than this one with no card on the table, in seat order.
        /// </summary>
        private List<sbyte> SeatsYetToPlay()
        {
            List<sbyte> output = new List<sbyte>();
            for (sbyte i = 0; i < this.playerCount; i++)
            {
                if (this.trickCards[i].NumCards == 0 && i != this.mySeat)
                {
                    output.Add(i);
                }
            }
            return output;
        }

        /// <summary>
        /// Highest card of the led suit on the table. Position i maps to seat (i + leadSeat) %
        /// playerCount; for example leadSeat 2, four players and i = 1 give seat 3. An empty table
        /// gives null.
        /// </summary>
        private sbyte? CurrentWinner()
        {
            if (this.currentTrick.NumCards == 0)
            {
                return null;
            }
            Cards.Rank greaterRank = Cards.Rank.Unset;
            sbyte? output = null;
            for (sbyte i = 0; i < this.currentTrick.NumCards; i++)
            {
                if (this.currentTrick.Cards[i].Rank > greaterRank && this.currentTrick.Cards[i].Suit == this.ledSuit)
                {
                    greaterRank = this.currentTrick.Cards[i].Rank;
                    output = (sbyte)((i + this.leadSeat) % this.playerCount);
                }
            }
            return output;
        }

        /// <summary>
        /// Guesses the trick winner. With later seats able to follow, it names this seat if its
        /// lowest or highest led-suit rank beats the table, or else the current winner. It then
        /// checks unseen cards and may clear contested.
        /// </summary>
        private sbyte? PredictWinner(out bool contested)
        {
            contested = true;
            if (this.currentTrick.NumCards == 0)
            {
                return null;
            }
            Cards.Rank greater = S.A(this.currentTrick, this.ledSuit).Value;
            sbyte playerIndex = this.CurrentWinner().Value;
            // toBeat is the number of seats, this one included, that have not yet played.
            int toBeat = this.playerCount - this.currentTrick.NumCards;
            List<sbyte> waitingSeats = this.SeatsYetToPlay();
            if (ListUtil.a(waitingSeats))
            {
                for (int i = 0; i < waitingSeats.Count; i++)
                {
                    // Removing an entry steps the index back, so the next seat is not skipped.
                    if (this.IsKnownVoid(waitingSeats[i], this.ledSuit))
                    {
                        waitingSeats.RemoveAt(i);
                        i--;
                    }
                }
            }
            if (ListUtil.A(waitingSeats))
            {
                bool lowestWins = false;
                bool highestWins = false;
                CardAtomGroup cardsOfSuit = this.mySuits[(int)(this.ledSuit)];
                if (cardsOfSuit.a())
                {
                    Cards.Rank? myHighest = S.A(cardsOfSuit);
                    Cards.Rank? myLowest = S.a(cardsOfSuit);
                    if (myLowest > greater)
                    {
                        lowestWins = true;
                    }
                    else if (myHighest > greater)
                    {
                        highestWins = true;
                    }
                    if (lowestWins || highestWins)
                    {
                        return this.mySeat;
                    }
                    return playerIndex;
                }
            }
            CardAtomGroup unseenSuit = this.unseenBySuit[(int)(this.ledSuit)];
            if (S.A(unseenSuit, greater, null).A())
            {
                return playerIndex;
            }

            // When the count from the unseen-card query is below toBeat, contested turns false and
            // the method returns null, leaving the caller to fall back on the current winner.
            int notGreater = S.A(S.a(unseenSuit, greater, null), true);
            if (notGreater < toBeat)
            {
                contested = false;
            }
            return null;
        }

        /// <summary>
        /// Rebuilt on every call from all history tricks whose card count equals playerCount; marks
        /// [suit, seat] for seats that did not follow the leader's suit. It gives null when
        /// CardListUtil.a reports no tricks.
        /// </summary>
        private bool[,] VoidMatrix()
        {
            if (CardListUtil.a(this.tricks, false) == false)
            {
                return null;
            }
            bool[,] output = new bool[4, this.playerCount];
            foreach (TrickInfo split in this.tricks)
            {
                if (S.A(split.trickCards, false) == this.playerCount)
                {
                    for (sbyte j = 0; j < this.playerCount; j++)
                    {
                        if (j != split.leaderSeat && split.trickCards.A((int)(j)).Suit != split.trickCards.A((int)(split.leaderSeat)).Suit)
                        {
                            output[(int)(split.trickCards.A((int)(split.leaderSeat)).Suit), (int)(j)] = true;
                        }
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Reads the void matrix; any exception from that read is logged and treated as not void.
        /// </summary>
        private bool IsKnownVoid(sbyte playerIndex, Cards.Suit suit)
        {
            bool[,] matrix = this.VoidMatrix();
            if (matrix == null)
            {
                return false;
            }
            try
            {
                return matrix[(int)(suit), playerIndex];
            }
            catch (Exception ex)
            {
                Logger.A(ex, null);
                return false;
            }
        }

        /// <summary>
        /// Names the seat treated as collecting points, as a one-entry list, or returns null. A
        /// sole holder is returned directly unless exclusive excludes this seat. Several holders
        /// return null. Otherwise the lead seat qualifies through strong leads, voids or the late
        /// game, credited only with its own points.
        /// </summary>
        private List<SeatPoints> GetPointHolders(bool exclusive)
        {
            bool showDebug = false;
            if (this.trace)
            {
                showDebug = true;
            }
            List<SeatPoints> output = new List<SeatPoints>();
            short leadTotal = 0;
            for (sbyte i = 0; i < this.playerCount; i++)
            {
                if (this.pointsTaken[i] > 0)
                {
                    output.Add(new SeatPoints(i, this.pointsTaken[i]));
                    if (i == this.leadSeat)
                    {
                        leadTotal += this.pointsTaken[i];
                    }
                }
            }
            // With exclusive set, a sole holder that is this seat falls through to the later
            // lead-seat checks instead.
            if (output.Count == 1 && (!exclusive || output[0].Seat != this.mySeat))
            {
                if (showDebug)
                {
                    Logger.b(StringTable.Bsu() + bk.b(exclusive) + StringTable.BsV());
                }
                return output;
            }
            if (output.Count > 1)
            {
                if (showDebug)
                {
                    Logger.b(StringTable.Bsv() + bk.b(exclusive) + StringTable.BsW());
                }
                return null;
            }
            if (output.Count == 1 && this.CurrentWinner() != output[0].Seat && this.CountPoints(this.currentTrick) > 0)
            {
                if (showDebug)
                {
                    Logger.b(StringTable.Bsv() + bk.b(exclusive) + StringTable.Bsw());
                }
                return null;
            }
            if (output.Count == 0 || (output[0].Seat == this.leadSeat && this.CurrentWinner() == this.leadSeat))
            {
                if (this.currentTrick.NumCards > 0)
                {
                    CardAtom leadingCard = this.currentTrick.Cards[0];
                    // Counts as strong: the queen led, a king or ace of spades before the queen is
                    // out, or a heart of eight or higher, and also a queen-or-higher card in a
                    // suit with fewer than six cards left between unseen and own.
                    if (leadingCard.a(Cards.Suit.Spades, Cards.Rank.Queen) || (this.queenPlayed == false && leadingCard.Suit == Cards.Suit.Spades && leadingCard.Rank >= Cards.Rank.King) || (leadingCard.Suit == Cards.Suit.Hearts && leadingCard.Rank >= Cards.Rank.Eight))
                    {
                        if (showDebug)
                        {
                            Logger.b(StringTable.BsX() + leadingCard?.ToString());
                        }
                        return new List<SeatPoints>() { new SeatPoints(this.leadSeat, leadTotal) };
                    }
                    if (this.unseenBySuit[(int)(leadingCard.Suit)].NumCards + this.mySuits[(int)(leadingCard.Suit)].NumCards < 6 && leadingCard.Rank >= Cards.Rank.Queen)
                    {
                        if (showDebug)
                        {
                            Logger.b(StringTable.Bsx() + leadingCard?.ToString());
                        }
                        return new List<SeatPoints>() { new SeatPoints(this.leadSeat, leadTotal) };
                    }
                }
            }

            if (this.CurrentWinner() == this.leadSeat)
            {
                // Starting at -1, the count is one less than the number of other seats that failed
                // to follow, so a value of 1 or more means two such seats.
                int opponentVoids = -1;
                for (sbyte i = 0; i < this.playerCount; i++)
                {
                    if (i != this.leadSeat && this.followedSuit[(int)i, (int)(this.ledSuit)] == false)
                    {
                        opponentVoids++;
                    }
                }
                if ((this.playerCount == 3 && opponentVoids == this.playerCount - 2) || opponentVoids >= 1)
                {
                    if (showDebug)
                    {
                        Logger.b(StringTable.BsY());
                    }
                    return new List<SeatPoints>() { new SeatPoints(this.leadSeat, leadTotal) };
                }
                if (output.Count == 1 && output[0].Points > 0)
                {
                    if (opponentVoids >= 0 || this.IsWinner(this.currentTrick.Cards[0]))
                    {
                        if (showDebug)
                        {
                            Logger.b(StringTable.Bsy());
                        }
                        return new List<SeatPoints>() { new SeatPoints(this.leadSeat, leadTotal) };
                    }
                }
            }
            // In the last third of the hand (8 of 13 tricks, or 11 of 17), a single holder that is
            // winning, or a pointless trick, credits the lead seat.
            if (output.Count == 1 && this.tricksPlayed >= this.tricksPerHand * 2 / 3)
            {
                if (this.CurrentWinner() == output[0].Seat || this.CountPoints(this.currentTrick) == 0)
                {
                    if (showDebug)
                    {
                        Logger.b(StringTable.BsZ());
                    }
                    return new List<SeatPoints>() { new SeatPoints(this.leadSeat, leadTotal) };
                }
            }
            if (showDebug)
            {
                Logger.b(StringTable.Bsv() + bk.b(exclusive) + StringTable.Bsz());
            }
            return null;
        }

        /// <summary>
        /// True unless penalty cards in completed trick cards went to two different winners; no
        /// penalty card at all also gives true.
        /// </summary>
        private bool PointsInOneHand()
        {
            int firstTaker = -1;
            int secondTaker = -1;

            for (int i = 0; i < this.tricksPlayed; i++)
            {
                TrickInfo split = this.tricks[i];
                for (int c = 0; c < this.playerCount; c++)
                {
                    if (split.trickCards.A(c).Suit == Cards.Suit.Hearts || split.trickCards.A(c).a(Cards.Suit.Spades, Cards.Rank.Queen))
                    {
                        if (firstTaker < 0)
                        {
                            firstTaker = split.winnerSeat;
                        }
                        else if (split.winnerSeat != firstTaker)
                        {
                            secondTaker = split.winnerSeat;
                        }
                    }
                }
            }
            if (firstTaker >= 0 && secondTaker >= 0)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BTA());
                }
                return false;
            }
            if (this.trace)
            {
                Logger.b(StringTable.BTa());
            }
            return true;
        }

        /// <summary>
        /// True when the point holder is winning, or has not played yet and the trick card can
        /// still be beaten by an unseen card.
        /// </summary>
        private bool LeaderTakesTrick()
        {
            List<SeatPoints> scores = this.GetPointHolders(false);
            if (ListUtil.A(scores))
            {
                return false;
            }
            if (scores[0].Seat == this.CurrentWinner())
            {
                return true;
            }
            if (this.HasPlayed(scores[0].Seat))
            {
                return false;
            }
            CardAtom topCard = this.currentTrick.A(this.ledSuit);
            if (this.CountHigherUnseen(topCard) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A seat has played when its table group is non-empty; an out-of-range seat is logged and
        /// gives false.
        /// </summary>
        private bool HasPlayed(sbyte seat)
        {
            if (seat < 0 || seat >= this.playerCount)
            {
                Logger.K(null);
                return false;
            }
            if (this.trickCards[seat].NumCards > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when a point holder exists, this seat is not winning, and either another seat is
        /// winning or others still to play could overtake. Non-strict mode ignores a low spade lead
        /// whose only higher unseen card is the queen.
        /// </summary>
        private bool ShouldBlockLeader(bool strict)
        {
            List<SeatPoints> scores = this.GetPointHolders(true);
            if (ListUtil.A(scores))
            {
                return false;
            }
            if (this.CurrentWinner() == this.mySeat)
            {
                return false;
            }
            if (this.CurrentWinner() != scores[0].Seat)
            {
                return true;
            }
            int othersToPlay = 0;
            for (sbyte j = 0; j < this.playerCount; j++)
            {
                if (j != scores[0].Seat && j != this.mySeat && !this.HasPlayed(j))
                {
                    othersToPlay++;
                }
            }
            if (othersToPlay == 0)
            {
                return false;
            }
            CardAtom theCard = this.currentTrick.A(this.ledSuit);
            if (this.CountHigherUnseen(theCard) > 0)
            {
                if (strict == false && this.ledSuit == Cards.Suit.Spades && theCard.Rank < Cards.Rank.Queen)
                {
                    CardAtomGroup higherUnseen = S.A(this.unseenCards, theCard, null);
                    if (higherUnseen.NumCards == 1 && higherUnseen.B().Rank == Cards.Rank.Queen)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides whether to block the point holder's attempt to take every point, checking in
        /// order. urgent marks cases such as a safe lowest leader, a Cautious-mode opponent near 90
        /// percent of the target, or this seat being high-risk.
        /// </summary>
        private bool ShouldStopMoon(out bool urgent)
        {
            bool showDebug = false;
            if (this.trace)
            {
                showDebug = true;
            }
            urgent = false;
            List<SeatPoints> scores = this.GetPointHolders(true);
            if (ListUtil.A(scores))
            {
                if (showDebug)
                {
                    Logger.b(StringTable.BTB());
                }
                return false;
            }
            sbyte bestPlayer = scores[0].Seat;
            SeatState me = this.seatStates[this.mySeat];
            SeatState leader = this.seatStates[bestPlayer];
            if (leader.isSafe)
            {
                if (showDebug)
                {
                    Logger.b(StringTable.BTb());
                }
                if (leader.isLowestScore)
                {
                    urgent = true;
                }
                return true;
            }
            if (me.isSafe)
            {
                if (showDebug)
                {
                    Logger.b(StringTable.BTC());
                }
                return true;
            }
            if (this.scoreMode == TrickPlayer.ScoreMode.Cautious)
            {
                int threshold = (int)((this.targetScore * 0.9f));
                for (sbyte j = 0; j < this.playerCount; j++)
                {
                    if (j != bestPlayer && this.seatStates[j].score + this.pointsInDeck >= threshold)
                    {
                        if (showDebug)
                        {
                            Logger.b(StringTable.BTc());
                        }
                        urgent = true;
                        return true;
                    }
                }
            }
            if (me.isHighRisk)
            {
                if (showDebug)
                {
                    Logger.b(StringTable.BTD());
                }
                urgent = true;
                return true;
            }
            // Example: leader on 70, lowest 10 and target 100 give a gap of 60 > 25. With this
            // seat on 20 and 26 points in the deck, 70 > 20 + 39, so there is no blocking.
            if ((leader.score - this.lowestScore) > this.targetScore / 4)
            {
                if (leader.score > me.score + this.pointsInDeck * 1.5f)
                {
                    if (showDebug)
                    {
                        Logger.b(StringTable.BTd());
                    }
                    return false;
                }
            }
            if (leader.isHighRisk && me.isSafe == false)
            {
                if (showDebug)
                {
                    Logger.b(StringTable.BTE());
                }
                return false;
            }
            if (leader.score > me.score + this.pointsInDeck * 2)
            {
                if (showDebug)
                {
                    Logger.b(StringTable.BTe());
                }
                return false;
            }
            if (showDebug)
            {
                Logger.b(StringTable.BTF());
            }
            return true;
        }

        /// <summary>
        /// Bidding-phase entry. It needs at least passCount cards, picks the moon pass or the
        /// normal pass from ShouldAttemptMoon, and returns null on any failure.
        /// </summary>
        public CardAtomGroup SelectPassCards()
        {
            if (this.phase != TrickPlayer.GamePhase.Bidding)
            {
                Logger.h(StringTable.Bqe());
                return null;
            }
            this.passCards = new CardAtomGroup(StringTable.BTf() + this.mySeat.ToString());
            this.SplitHand();
            if (this.hands[this.mySeat].NumCards < this.passCount)
            {
                Logger.h(StringTable.BTG());

                return null;
            }
            if (this.ShouldAttemptMoon())
            {
                if (!this.ChooseMoonPass())
                {
                    return null;
                }
            }
            else if (!this.ChooseNormalPass())
            {
                return null;
            }
            if (this.debug)
            {
                Logger.e(StringTable.BqH());
                Logger.e(StringTable.BTg());
                this.passCards?.A(StringTable.Ic());
                Logger.e(StringTable.BqH());
            }
            return this.passCards;
        }

        /// <summary>
        /// Hand strength counts ace 4, king 3, queen 2, jack 1. It must reach 13 with four players
        /// or 18 with three, and then all four suits must pass IsLongerThanHigher, or three with
        /// strength above 18.
        /// </summary>
        private bool ShouldAttemptMoon()
        {
            CardAtomGroup hand = this.hands[this.mySeat];
            int handStrength = 0;
            for (int i = 0; i < hand.NumCards; i++)
            {
                CardAtom card = hand.Cards[i];
                if (card.Rank == Cards.Rank.AceHigh)
                {
                    handStrength += 4;
                }
                if (card.Rank == Cards.Rank.King)
                {
                    handStrength += 3;
                }
                if (card.Rank == Cards.Rank.Queen)
                {
                    handStrength += 2;
                }
                if (card.Rank == Cards.Rank.Jack)
                {
                    handStrength += 1;
                }
            }
            if (this.debug)
            {
                Logger.b(StringTable.BTH() + handStrength.ToString());
            }
            if (this.playerCount == 4 && handStrength < 13)
            {
                return false;
            }
            if (this.playerCount == 3 && handStrength < 18)
            {
                return false;
            }
            if (this.debug)
            {
                Logger.b(StringTable.BTh() + (this.IsLongerThanHigher(this.myHearts) == true ? StringTable.BTI() : StringTable.GetString17()) + (this.IsLongerThanHigher(this.mySpades) == true ? StringTable.BTi() : StringTable.GetString17()) + (this.IsLongerThanHigher(this.myDiamonds) == true ? StringTable.BTJ() : StringTable.GetString17()) + (this.IsLongerThanHigher(this.myClubs) == true ? StringTable.BTj() : StringTable.GetString17()));
            }
            int suitsWithCount = 0;
            if (this.IsLongerThanHigher(this.myClubs))
            {
                suitsWithCount++;
            }
            if (this.IsLongerThanHigher(this.myDiamonds))
            {
                suitsWithCount++;
            }
            if (this.IsLongerThanHigher(this.myHearts))
            {
                suitsWithCount++;
            }
            if (this.IsLongerThanHigher(this.mySpades))
            {
                suitsWithCount++;
            }
            if (suitsWithCount == 4)
            {
                return true;
            }
            if (suitsWithCount == 3 && handStrength > 18)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the card to passCards only when hands[mySeat].a(card) returns true. Missing state
        /// or a null card is logged and gives false.
        /// </summary>
        private bool AddPass(CardAtom card)
        {
            if (this.passCards == null || this.hands == null || this.mySeat < 0)
            {
                Logger.R(null);
                return false;
            }
            if (card == null)
            {
                Logger.K(null);
                return false;
            }
            if (!this.hands[this.mySeat].a(card))
            {
                return false;
            }
            this.passCards.A(card, false);
            return true;
        }

        private bool AddPass(Cards.Suit suit, Cards.Rank rank)
        {
            return this.AddPass(new CardAtom(suit, rank));
        }

        /// <summary>
        /// Picks, with PickCard, one of the cards equivalent to the group's card at index i, logs
        /// the choice when tracing, and passes it through AddPass.
        /// </summary>
        private bool PassEquivalent(CardAtomGroup group, int i, string name)
        {
            CardAtomGroup equivalents = this.EquivalentCards(group, group.a(i));
            CardAtom chosen = CardAtomGroupExtensions.PickCard(equivalents, this.randomMode);
            if (this.trace)
            {
                if (equivalents.NumCards > 1)
                {
                    Logger.b(string.Format(StringTable.aDG(), name, chosen, equivalents.e()));
                }
                else
                {
                    Logger.b(string.Format(StringTable.aTb(), name, chosen));
                }
            }
            return this.AddPass(chosen);
        }

        /// <summary>
        /// Normal pass. Unprotected spades send the queen, king and ace; protected spades try to
        /// void clubs or diamonds. The rest is filled from hearts, short minors or low cards in up
        /// to three rounds, and the method fails if passCount is not reached.
        /// </summary>
        private bool ChooseNormalPass()
        {
            SeatState partner = null;
            sbyte? partnerSeat = this.seatStates[this.mySeat].partnerSeat;
            if (partnerSeat.HasValue)
            {
                partner = this.seatStates[partnerSeat.Value];
            }
            if (this.trace)
            {
                if (this.biasUsWin)
                {
                    Logger.b(StringTable.BTK());
                }
                else
                {
                    Logger.b(StringTable.BTk());
                }
                if (this.biasUsLose)
                {
                    Logger.b(StringTable.BTL());
                }
                else
                {
                    Logger.b(StringTable.BTl());
                }
                if (this.biasThemWin)
                {
                    Logger.b(StringTable.BTM());
                }
                else
                {
                    Logger.b(StringTable.BTm());
                }
                if (partner != null)
                {
                    Logger.b(string.Format(StringTable.BTN(), partnerSeat, partner));
                }
            }
            // meW is rolled with RollNonZero, using a larger range when biasUsWin is set and a
            // larger one again in extended scoring.
            bool meW = true;
            if (this.biasUsWin)
            {
                if (this.extendedScoring)
                {
                    meW = this.RollNonZero(7);
                }
                else
                {
                    meW = this.RollNonZero(5);
                }
            }
            else
            {
                if (this.extendedScoring)
                {
                    meW = this.RollNonZero(5);
                }
                else
                {
                    meW = this.RollNonZero(3);
                }
            }
            bool heartsPressure = false;
            if (this.biasThemWin && this.myHearts.NumCards > 0)
            {
                heartsPressure = true;
            }
            bool meDom = false;
            bool triedDom = false;
            // meDom: this seat is not lowest and not high-risk while its partner is high-risk.
            // triedDom: the partner is high-risk at all. Both relax spade protection and change
            // which hearts are passed.
            if (this.seatStates[this.mySeat].isLowestScore == false && partner != null && partner.isHighRisk && this.seatStates[this.mySeat].isHighRisk == false)
            {
                if (this.trace)
                {
                    Logger.b(string.Format(StringTable.BTn(), partnerSeat));
                }
                meDom = true;
                triedDom = true;
            }
            else if (partner != null && partner.isHighRisk)
            {
                if (this.trace)
                {
                    Logger.b(string.Format(StringTable.BTO(), partnerSeat));
                }
                triedDom = true;
            }
            CardAtomGroup hand = this.hands[this.mySeat];
            bool hasHighHeart = false;
            this.myHearts.B(true);
            CardAtomGroup sortList = this.GetLowCards(Cards.Suit.Hearts);
            int passIndex = 0;
            if (this.myHearts.NumCards > passIndex && !sortList.A(this.myHearts.Cards[passIndex]) && this.myHearts.Cards[passIndex].Rank > Cards.Rank.Six)
            {
                hasHighHeart = true;
            }

            bool protectedSpades = this.HasSpadeProtection(out bool borderline);
            if (protectedSpades == false)
            {
                if (meDom || triedDom && borderline)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BTo());
                    }
                    protectedSpades = true;
                }
            }
            if (protectedSpades == false)
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BTP());
                }
                // Without protection the queen is passed unless meDom, or unless triedDom with a
                // borderline holding; the king and ace are passed unless meDom.
                if (CardAtomGroupExtensions.HasQueenOfSpades(hand) && meDom == false)
                {
                    if (triedDom == false || borderline == false)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BTp());
                        }
                        this.AddPass(Cards.Suit.Spades, Cards.Rank.Queen);
                    }
                }
                if (hand.A(Cards.Suit.Spades, Cards.Rank.King) && meDom == false)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BTQ());
                    }
                    this.AddPass(Cards.Suit.Spades, Cards.Rank.King);
                }
                if (hand.A(Cards.Suit.Spades, Cards.Rank.AceHigh) && meDom == false)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BTq());
                    }
                    this.AddPass(Cards.Suit.Spades, Cards.Rank.AceHigh);
                }
            }
            else
            {
                if (this.trace)
                {
                    Logger.b(StringTable.BTR());
                }
                if (hasHighHeart == false || this.biasUsWin == false)
                {
                    // A club suit no longer than passCount is passed whole. Under heartsPressure
                    // the last slot is left free for a heart.
                    if (this.myClubs.NumCards > 0 && this.myClubs.NumCards <= this.passCount)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BTr());
                        }
                        for (int i = 0; i < this.myClubs.NumCards; i++)
                        {
                            if (heartsPressure == false || this.passCards.NumCards < this.passCount - 1)
                            {
                                this.AddPass(this.myClubs.Cards[i]);
                            }
                        }
                    }
                    else if (this.myDiamonds.NumCards > 0 && this.myDiamonds.NumCards <= this.passCount)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BTS());
                        }
                        for (int i = 0; i < this.myDiamonds.NumCards; i++)
                        {
                            // With a special card, diamonds of jack or higher are kept, and lower
                            // ones are passed only when more than two diamonds are held or no high
                            // diamond is held.
                            if (this.specialCard == null || this.myDiamonds.Cards[i].Rank < Cards.Rank.Jack)
                            {
                                if (this.specialCard == null || this.myDiamonds.NumCards > 2 || this.HoldsHighDiamond() == false)
                                {
                                    if (heartsPressure == false || this.passCards.NumCards < this.passCount - 1)
                                    {
                                        this.AddPass(this.myDiamonds.Cards[i]);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (hand.A(Cards.Suit.Spades, Cards.Rank.AceHigh) && triedDom == false)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BTq());
                            }
                            this.AddPass(Cards.Suit.Spades, Cards.Rank.AceHigh);
                        }
                        if (hand.A(Cards.Suit.Spades, Cards.Rank.King) && triedDom == false)
                        {
                            if (this.trace)
                            {
                                Logger.b(StringTable.BTQ());
                            }
                            this.AddPass(Cards.Suit.Spades, Cards.Rank.King);
                        }
                    }
                }
            }
            if (this.passCards.NumCards >= this.passCount)
            {
                return true;
            }
            if (this.trace)
            {
                Logger.b(StringTable.BTs());
            }
            // Each round re-splits the hand, so cards that AddPass accepted may no longer appear
            // in the suit groups. Each round adds at most one card, so at most three are added
            // here.
            for (int i = 1; this.passCards.NumCards < this.passCount && i < 4; i++)
            {
                this.SplitHand();
                this.myHearts.B(true);
                sortList = this.GetLowCards(Cards.Suit.Hearts);
                // Without biasUsLose the ace of hearts is kept by passing from index 1. A lone ace
                // of hearts with two or more cards in every other suit goes back to index 0.
                if (this.biasUsLose == false && this.myHearts.NumCards > 0 && this.myHearts.Cards[0].Rank == Cards.Rank.AceHigh)
                {
                    passIndex = 1;
                    if (this.myHearts.NumCards == 1 && this.mySpades.NumCards > 1 && this.myClubs.NumCards > 1 && this.myDiamonds.NumCards > 1)
                    {
                        if (this.trace)
                        {
                            Logger.b(StringTable.BTT());
                        }
                        passIndex = 0;
                    }
                }
                bool lastSlotNeedsHeart = false;
                if (heartsPressure && this.passCards.NumCards == this.passCount - 1 && CardAtomGroupExtensions.HasCardInSuitZero(this.passCards) == false)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BTt());
                    }
                    lastSlotNeedsHeart = true;
                }
                bool passOther = true;
                // Hearts are passed when biasUsWin and meW hold or the last slot needs a heart.
                // Partner cases pass the last or second-to-last heart; otherwise a heart above six
                // outside GetLowCards is passed.
                if (this.biasUsWin && meW || lastSlotNeedsHeart)
                {
                    if (triedDom && this.myHearts.NumCards >= 4)
                    {
                        if (meDom)
                        {
                            this.PassEquivalent(this.myHearts, this.myHearts.NumCards - 1, StringTable.BTU());
                        }
                        else
                        {
                            this.PassEquivalent(this.myHearts, this.myHearts.NumCards - 2, StringTable.BTu());
                        }
                        passOther = false;
                    }
                    else if (this.myHearts.NumCards > passIndex && !sortList.A(this.myHearts.Cards[passIndex]) && this.myHearts.Cards[passIndex].Rank > Cards.Rank.Six)
                    {
                        this.PassEquivalent(this.myHearts, passIndex, StringTable.BTV() + (this.biasUsLose ? StringTable.GetString17() : StringTable.BTv()) + StringTable.XK());
                        passOther = false;
                    }
                }
                if (passOther)
                {
                    this.myDiamonds.B(true);
                    if (this.myClubs.NumCards > 0 && this.myClubs.NumCards <= this.passCount - this.passCards.NumCards)
                    {
                        this.myClubs.B(true);
                        this.PassEquivalent(this.myClubs, 0, StringTable.BTW());
                    }
                    else
                    {
                        if (this.myDiamonds.NumCards > 0 && this.myDiamonds.NumCards <= this.passCount - this.passCards.NumCards)
                        {
                            if (this.specialCard == null || hand.A(this.specialCard) == false)
                            {
                                if (this.specialCard == null || this.myDiamonds.Cards[0].Rank < Cards.Rank.Jack)
                                {
                                    this.PassEquivalent(this.myDiamonds, 0, StringTable.BTw());
                                    continue;
                                }
                            }
                        }
                        if (this.myHearts.NumCards > passIndex && !sortList.A(this.myHearts.Cards[passIndex]) && meW && this.myHearts.Cards[passIndex].Rank > Cards.Rank.Six && triedDom == false)
                        {
                            this.PassEquivalent(this.myHearts, passIndex, StringTable.BTX());
                        }
                        else
                        {
                            // Otherwise the lowest minor card is passed, skipping past the last
                            // high diamond while a special card exists; when none is left, the
                            // same index rule is applied to the whole hand.
                            CardAtomGroup minorCards = this.Filter(hand, RankFilter.MinorSuit);
                            minorCards.B(true);
                            int minorIndex = 0;
                            if (this.specialCard != null && meDom == false)
                            {
                                for (int j = 0; j < minorCards.NumCards; j++)
                                {
                                    if (minorCards.Cards[j].Suit == Cards.Suit.Diamonds && minorCards.Cards[j].Rank >= Cards.Rank.Jack)
                                    {
                                        minorIndex = j + 1;
                                    }
                                }
                            }
                            if (minorIndex < minorCards.NumCards)
                            {
                                this.PassEquivalent(minorCards, minorIndex, StringTable.BTx());
                            }
                            else
                            {
                                hand.B(true);
                                int handIndex = 0;
                                if (this.specialCard != null && meDom == false)
                                {
                                    for (int j = 0; j < hand.NumCards; j++)
                                    {
                                        if (hand.Cards[j].Suit == Cards.Suit.Diamonds && hand.Cards[j].Rank >= Cards.Rank.Jack)
                                        {
                                            handIndex = j + 1;
                                        }
                                    }
                                }
                                if (handIndex >= hand.NumCards)
                                {
                                    handIndex = 0;
                                }
                                this.PassEquivalent(hand, handIndex, StringTable.BTY());
                            }
                        }
                    }
                }
            }
            if (this.passCards.NumCards < this.passCount)
            {
                Logger.h(StringTable.BTy());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moon pass. It repeats until three cards are in passCards, each time preferring an
        /// unduckable heart, then a spade below the queen, the two of clubs, and finally Cards[0]
        /// of the hand after B(false).
        /// </summary>
        private bool ChooseMoonPass()
        {
            if (this.debug)
            {
                Logger.b(StringTable.BTZ());
                Logger.b(StringTable.BTZ());
                Logger.b(StringTable.BTz());
                Logger.b(StringTable.BTZ());
                Logger.b(StringTable.BTZ());
            }
            CardAtomGroup hand = this.hands[this.mySeat];
            while (this.passCards.NumCards < 3)
            {
                this.SplitHand();
                this.myHearts.B(false);
                this.mySpades.B(false);
                if (this.myHearts.NumCards > 0 && this.CanDuckSuit(Cards.Suit.Hearts) == false)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BtA() + this.myHearts.Cards[0]?.ToString());
                    }
                    this.AddPass(this.myHearts.Cards[0]);
                }
                else if (this.mySpades.NumCards > 0 && this.mySpades.Cards[0].Rank < Cards.Rank.Queen)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.Bta() + this.mySpades.Cards[0]?.ToString());
                    }
                    this.AddPass(this.mySpades.Cards[0]);
                }
                else if (this.twoOfClubsLeads && hand.A(Cards.Suit.Clubs, Cards.Rank.Two) && this.myClubs.NumCards < 5)
                {
                    if (this.trace)
                    {
                        Logger.b(StringTable.BtB());
                    }
                    this.AddPass(Cards.Suit.Clubs, Cards.Rank.Two);
                }
                else
                {
                    hand.B(false);
                    if (this.trace)
                    {
                        Logger.b(StringTable.Btb() + hand.Cards[0]?.ToString());
                    }
                    this.AddPass(hand.Cards[0]);
                }
            }
            if (this.passCards.NumCards < this.passCount)
            {
                Logger.h(StringTable.BTy());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 or 1 from the scores and this round's points, or a RollBetween(0, 1) draw, or
        /// null when analysis fails or the round holds fewer than 26 points.
        /// </summary>
        public sbyte? DecideRoundType()
        {
            this.SplitHand();
            if (!this.AnalyzeTricks())
            {
                return null;
            }
            CardAtomGroup secondary = this.secondaryCards[this.mySeat];
            CardAtomGroup captured = this.capturedCards[this.mySeat];
            CardAtomGroup played = this.trickCards[this.mySeat];
            if (this.debug)
            {
                secondary.A(StringTable.GetString17());
                captured.A(StringTable.GetString17());
                played.A(StringTable.GetString17());
            }
            if (by.a() && this.debug)
            {
                for (int i = 0; i < this.playerCount; i++)
                {
                    this.hands[i].A(StringTable.GetString17());
                    this.secondaryCards[i].A(StringTable.GetString17());
                    this.trickCards[i].A(StringTable.GetString17());
                    this.capturedCards[i].A(StringTable.GetString17());
                    this.Trace(StringTable.BtC() + i.ToString() + StringTable.sP() + this.seatStates[i].score.ToString());
                }
            }
            // Points from the secondary and captured groups. With standard scoring a full deal
            // carries 26, so less than that is treated as incomplete.
            int roundPoints = this.GroupPoints(secondary) + this.GroupPoints(captured);
            if (roundPoints < 26)
            {
                Logger.h(StringTable.Btc() + roundPoints.ToString());
                return null;
            }
            if (this.debug)
            {
                this.Trace(StringTable.BtD() + this.targetScore.ToString() + StringTable.Btd() + roundPoints.ToString() + StringTable.BtE() + this.seatStates[this.mySeat].score.ToString());
            }
            int highestScore = 0;
            int lowestScore = 0;
            for (int i = 0; i < this.playerCount; i++)
            {
                if (i == 0 || this.seatStates[i].score > highestScore)
                {
                    highestScore = this.seatStates[i].score;
                }
                if (i == 0 || this.seatStates[i].score < lowestScore)
                {
                    lowestScore = this.seatStates[i].score;
                }
            }
            bool iHaveLowest = false;
            if (this.seatStates[this.mySeat].score == lowestScore)
            {
                iHaveLowest = true;
            }
            bool iHaveHighest = false;
            if (this.seatStates[this.mySeat].score == highestScore)
            {
                iHaveHighest = true;
            }
            if (this.debug)
            {
                this.Trace(StringTable.Bte() + highestScore.ToString() + StringTable.BtF() + lowestScore.ToString() + StringTable.Btf() + iHaveLowest.ToString() + StringTable.BtG() + iHaveHighest.ToString());
            }
            // With target 100 and 26 points, a leader on 74 or more makes the result 0 for the
            // lowest seat, and for any seat below lowest + 26.
            if (iHaveLowest && highestScore + roundPoints >= this.targetScore)
            {
                if (this.trace)
                {
                    this.Trace(StringTable.Btg());
                }
                return 0;
            }
            if (this.seatStates[this.mySeat].score < lowestScore + roundPoints && highestScore + roundPoints >= this.targetScore)
            {
                if (this.trace)
                {
                    this.Trace(StringTable.BtH());
                }
                return 0;
            }
            if (highestScore + roundPoints >= this.targetScore)
            {
                if (this.trace)
                {
                    this.Trace(StringTable.Bth());
                }
                return 1;
            }
            else if (!iHaveLowest && highestScore + roundPoints >= this.targetScore * 3 / 5)
            {
                if (this.trace)
                {
                    this.Trace(StringTable.BtI());
                }
                return 1;
            }
            else if (highestScore + roundPoints <= this.targetScore * 2 / 5)
            {
                if (this.trace)
                {
                    this.Trace(StringTable.Bti());
                }
                return 0;
            }
            else if (highestScore == lowestScore)
            {
                sbyte rdm = (sbyte)(this.RollBetween(0, 1));
                if (this.trace)
                {
                    this.Trace(StringTable.BtJ() + rdm.ToString() + StringTable.GetString39());
                }
                return rdm;
            }
            else if (iHaveHighest && highestScore + roundPoints > this.targetScore / 2)
            {
                if (this.trace)
                {
                    this.Trace(StringTable.Btj());
                }
                return 1;
            }
            else if (iHaveLowest)
            {
                if (this.trace)
                {
                    this.Trace(StringTable.BtK());
                }
                return 0;
            }
            else
            {
                sbyte rdm = (sbyte)(this.RollBetween(0, 1));
                if (this.trace)
                {
                    this.Trace(StringTable.Btk() + rdm.ToString() + StringTable.GetString39());
                }
                return rdm;
            }
        }

        /// <summary>
        /// Trace writes only while debug is on, so these messages ignore the trace flag.
        /// </summary>
        private void Trace(string message)
        {
            if (this.debug == false)
            {
                return;
            }
            Logger.b(StringTable.BtL() + message);
        }

        /// <summary>
        /// Near the target means at least 90 percent of it minus the deck's points;
        /// ShouldDumpOnLeader uses this to block seats still to play.
        /// </summary>
        private bool IsNearTarget(sbyte p)
        {
            return this.seatStates[p].score >= (this.targetScore * 0.9f) - this.pointsInDeck;
        }

        private bool IsHighRisk(sbyte p)
        {
            return this.seatStates[p].isHighRisk;
        }

        private bool IsSafe(sbyte p)
        {
            return this.seatStates[p].isSafe;
        }
    }
}
