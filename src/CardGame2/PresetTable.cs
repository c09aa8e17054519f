using CardsCore;

namespace CardGame2
{
    /// <summary>
    /// The rule set of a game, kept in a RecordSet.ByteBlock: Cell1 game length (0 to 2), Cell2
    /// scoring (0 one point a heart and 13 for the queen of spades, 1 hearts by rank and 25 for the
    /// queen), Cell3 hearts must be broken before they are led, Cell4 the queen of spades breaks
    /// hearts (only with Cell3), Cell5 bonus card (0 none, 1 jack of diamonds, 2 ten of diamonds,
    /// worth -10), Cell6 point cards allowed on the first trick, Cell7 who leads first (0 the two
    /// of clubs, 1 the player after the dealer), Cell8 passing (0 rotating, 1 always left, 2 always
    /// right), Cell9 shooting the moon (0 the others take the points, 1 the shooter loses them, 2
    /// the shooter chooses). Two blocks are held: the rules in use and a draft to edit.
    /// </summary>
    public class PresetTable
    {
        /// <summary>
        /// The named presets (Cell1 unused): standard, bonus jack, hearts by rank, always pass
        /// left, and a relaxed game.
        /// </summary>
        public static RecordSet.ByteBlock[] Presets = new RecordSet.ByteBlock[]
        {
            new RecordSet.ByteBlock(1, 0, 1, 1, 0, 0, 0, 0, 0),
            new RecordSet.ByteBlock(1, 0, 1, 1, 1, 0, 0, 0, 0),
            new RecordSet.ByteBlock(1, 1, 1, 1, 0, 0, 0, 0, 0),
            new RecordSet.ByteBlock(1, 0, 1, 1, 0, 0, 0, 1, 0),
            new RecordSet.ByteBlock(1, 0, 0, 0, 0, 1, 1, 0, 2)
        };

        /// <summary>
        /// The score that ends a game, by Cell1, for the two scorings (Cell2 0 and 1).
        /// </summary>
        private static readonly short[] DefaultLimits = new short[] { 50, 100, 150 };
        private static readonly short[] AlternateLimits = new short[] { 250, 500, 750 };

        public static readonly string[] DefaultCell1Labels = System.Array.ConvertAll(DefaultLimits, limit => limit.ToString());
        public static readonly string[] AlternateCell1Labels = System.Array.ConvertAll(AlternateLimits, limit => limit.ToString());

        private RecordSet.ByteBlock rules;
        private RecordSet.ByteBlock draft;

        public PresetTable()
        {
            Reset(ref rules);
            Reset(ref draft);
        }

        /// <summary>
        /// The standard rules, 100 points.
        /// </summary>
        public static void Reset(ref RecordSet.ByteBlock block)
        {
            block = Presets[0];
        }
        public static void A(ref RecordSet.ByteBlock block) => Reset(ref block);

        /// <summary>
        /// Every cell within its range.
        /// </summary>
        public static bool IsValid(in RecordSet.ByteBlock block)
        {
            return InRange(block.Cell1, 2) && InRange(block.Cell2, 1) && InRange(block.Cell3, 1) && InRange(block.Cell4, 1) && InRange(block.Cell5, 2)
                && InRange(block.Cell6, 1) && InRange(block.Cell7, 1) && InRange(block.Cell8, 2) && InRange(block.Cell9, 2);
        }
        public static bool B(in RecordSet.ByteBlock block) => IsValid(block);

        private static bool InRange(sbyte value, int max) => value >= 0 && value <= max;

        /// <summary>
        /// The rules in use, or (alternate) the draft block. Writes through the reference change
        /// the block itself.
        /// </summary>
        public ref RecordSet.ByteBlock GetRules(bool alternate)
        {
            if (alternate)
            {
                return ref draft;
            }
            return ref rules;
        }
        public ref RecordSet.ByteBlock A(bool alternate) => ref GetRules(alternate);

        /// <summary>
        /// Takes a rule set in use; an invalid one is replaced by the standard rules.
        /// </summary>
        public void SetRules(in RecordSet.ByteBlock block)
        {
            rules = block;
            if (!IsValid(rules))
            {
                App.Packing.Logger.Warn(null);
                Reset(ref rules);
            }
        }

        /// <summary>
        /// A number naming the rule set in use: its nine cells as digits.
        /// </summary>
        public int GetId()
        {
            int id = 0;
            foreach (sbyte cell in new sbyte[] { rules.Cell1, rules.Cell2, rules.Cell3, rules.Cell4, rules.Cell5, rules.Cell6, rules.Cell7, rules.Cell8, rules.Cell9 })
            {
                id = id * 10 + cell;
            }
            return id;
        }

        public short GetScoreLimit()
        {
            short[] limits = rules.Cell2 > 0 ? AlternateLimits : DefaultLimits;
            return limits[InRange(rules.Cell1, 2) ? rules.Cell1 : 1];
        }
        public int A() => GetScoreLimit();

        public sbyte GetScoring() => rules.Cell2;
        public sbyte a() => GetScoring();

        public sbyte GetHeartsMustBreak() => rules.Cell3;
        public sbyte b() => GetHeartsMustBreak();

        public sbyte GetQueenBreaksHearts() => rules.Cell3 > 0 ? rules.Cell4 : (sbyte)0;
        public sbyte C() => GetQueenBreaksHearts();

        public sbyte GetFirstTrickPoints() => rules.Cell6;
        public sbyte c() => GetFirstTrickPoints();

        public sbyte GetBonusCard() => rules.Cell5;
        public sbyte D() => GetBonusCard();

        public bool TwoOfClubsLeads() => rules.Cell7 == 0;
        public bool E() => TwoOfClubsLeads();

        public sbyte GetPassMode() => rules.Cell8;
        public sbyte e() => GetPassMode();

        public sbyte GetMoonMode() => rules.Cell9;
        public sbyte F() => GetMoonMode();

        /// <summary>
        /// The card worth -10 under the bonus-card rule, or null without it.
        /// </summary>
        public CardBasic? GetBonusCardValue()
        {
            if (rules.Cell5 == 1)
            {
                return new CardBasic { Suit = Cards.Suit.Diamonds, Rank = Cards.Rank.Jack };
            }
            if (rules.Cell5 == 2)
            {
                return new CardBasic { Suit = Cards.Suit.Diamonds, Rank = Cards.Rank.Ten };
            }
            return null;
        }

        public bool IsBonusCard(Cards.Suit suit, Cards.Rank rank)
        {
            CardBasic? bonus = GetBonusCardValue();
            return bonus.HasValue && bonus.Value.Suit == suit && bonus.Value.Rank == rank;
        }
        public bool A(in CardBasic card) => IsBonusCard(card.Suit, card.Rank);
        public bool A(Card card) => card != null && IsBonusCard(card.Suit, card.Rank);
    }
}
