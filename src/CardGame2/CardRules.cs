/*
 * Holds the state of a card game as protobuf-contract structs, nested from card-group wrappers up
 * to a whole GameState that GameSession owns. Most structs share one lifecycle. Init or Reset
 * allocates their arrays and groups. CopyFrom replaces only those reference members from another
 * instance, so the scalar fields must come from a prior whole-struct assignment. IsEqualTo
 * compares members in a fixed order and stops at the first mismatch. The private CheckEqual
 * overloads handle the scalar comparisons: they log the differing label and values and return
 * false. GameState.Reset builds the full tree, and GameSession.Load shows the assign-then-CopyFrom
 * order.
 */
using System;
using System.Runtime.CompilerServices;
using Layouts;
using ProtoBuf;

namespace CardGame2
{
	public static class CardRules
	{
		/// <summary>
		/// The structs below mostly use the literal 5 for players, hands, trick entries and bid
		/// entries, not this constant.
		/// </summary>
		public const int HandSize = 5;

		/// <summary>
		/// Capacity given to the groups in PrimaryGroupSet and QuinaryGroupSet.
		/// </summary>
		public const int DeckSize = 52;

		/// <summary>
		/// Capacity of the group in SecondaryGroupSet; RoundState also allocates 17 score entries
		/// as a literal.
		/// </summary>
		public const int GroupCount = 17;

		public const int MaxBidders = 3;

		public const int MinPlayers = 1;

		public const int DeckCapacity = 52;

		public const int TrickCount = 15;

		/// <summary>
		/// PlayerState.Counters and GameState.Marks are allocated with the literal 50.
		/// </summary>
		public const int ShortArraySize = 50;

		public const int TeamCount = 2;

		public const float DefaultWeight = 3f;

		/// <summary>
		/// Returns true when the values match. On a mismatch it logs label, expected and actual
		/// through one shared format string and returns false, so callers can chain it with
		/// &amp;&amp; and only the first difference is logged.
		/// </summary>
		private static bool CheckEqual(int expected, int actual, string label)
		{
			if (expected != actual)
			{
				global::App.Packing.Logger.h(string.Format(StringResources.StringTable.BJO(), label, expected, actual));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Bool form of the same check, used for flags such as IsOver and IsFinished.
		/// </summary>
		private static bool CheckEqual(bool expected, bool actual, string label)
		{
			if (expected != actual)
			{
				global::App.Packing.Logger.h(string.Format(StringResources.StringTable.BJO(), label, expected, actual));
				return false;
			}
			return true;
		}

		/// <summary>
		/// CardRank form, used by GameState.IsEqualTo for Trump; the enum values are formatted into
		/// the log message.
		/// </summary>
		private static bool CheckEqual(CardRules.CardRank expected, CardRules.CardRank actual, string label)
		{
			if (expected != actual)
			{
				global::App.Packing.Logger.h(string.Format(StringResources.StringTable.BJO(), label, expected, actual));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Layouts.Bu form, used only for MatchInfo.Date; the comparison relies on Bu's !=
		/// operator.
		/// </summary>
		private static bool CheckEqual(global::Layouts.Bu expected, global::Layouts.Bu actual, string label)
		{
			if (expected != actual)
			{
				global::App.Packing.Logger.h(string.Format(StringResources.StringTable.BJO(), label, expected, actual));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Wraps the single group with capacity DeckSize (52) that GameState uses as Deck.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct PrimaryGroupSet
		{
			[ProtoBuf.ProtoMember(1)]
			public CardsCore.CardBasicGroup Group;

			/// <summary>
			/// Must run before Count or IsEqualTo. A default struct has a null Group, and ToString
			/// then falls back to a fixed string.
			/// </summary>
			public void Init()
			{
				this.Group = new CardsCore.CardBasicGroup(CardRules.DeckSize, StringResources.StringTable.bNl(), false);
			}

			/// <summary>
			/// Replaces the Group reference with a newly constructed group built from other's
			/// group. Any earlier group of this instance is dropped.
			/// </summary>
			public void CopyFrom(in CardRules.PrimaryGroupSet other)
			{
				this.Group = new CardsCore.CardBasicGroup(other.Group, null, null);
			}

			public bool IsEqualTo(in CardRules.PrimaryGroupSet other)
			{
				// Delegates to CardBasicGroup.A with other first and this second, with no label
				// (null).
				return CardsCore.CardBasicGroup.A(other.Group, this.Group, false, true, false, true, null);
			}

			public sbyte Count()
			{
				// Returns App.Chat.s.a for the group as an sbyte, so the result is limited to the
				// sbyte range.
				return global::App.Chat.s.a(this.Group, false);
			}

			public sbyte a() => this.Count();

			public override string ToString()
			{
				if (this.Group == null)
				{
					return StringResources.StringTable.bNM();
				}
				return this.Group.ToString();
			}
		}

		/// <summary>
		/// Group with capacity GroupCount (17). The caller supplies its name, which
		/// GroupSetPair.Init makes unique per hand index.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct SecondaryGroupSet
		{
			[ProtoBuf.ProtoMember(1)]
			public CardsCore.CardBasicGroup Group;

			public void Init(string name)
			{
				this.Group = new CardsCore.CardBasicGroup(CardRules.GroupCount, name, false);
			}

			public void CopyFrom(in CardRules.SecondaryGroupSet other)
			{
				this.Group = new CardsCore.CardBasicGroup(other.Group, null, null);
			}

			public bool IsEqualTo(in CardRules.SecondaryGroupSet other)
			{
				return CardsCore.CardBasicGroup.A(other.Group, this.Group, false, true, false, true, null);
			}

			public sbyte Count()
			{
				return global::App.Chat.s.a(this.Group, false);
			}

			public sbyte A() => this.Count();

			public CardsCore.CardBasicGroup bZn => this.Group;

			public CardsCore.CardBasicGroup Cards => this.Group;

			public override string ToString()
			{
				if (this.Group == null)
				{
					return StringResources.StringTable.bNm();
				}
				return this.Group.ToString();
			}
		}

		/// <summary>
		/// Group with a fixed capacity of 3.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct TertiaryGroupSet
		{
			[ProtoBuf.ProtoMember(1)]
			public CardsCore.CardBasicGroup Group;

			public void Init(string name)
			{
				this.Group = new CardsCore.CardBasicGroup(3, name, false);
			}

			public void CopyFrom(in CardRules.TertiaryGroupSet other)
			{
				this.Group = new CardsCore.CardBasicGroup(other.Group, null, null);
			}

			public bool IsEqualTo(in CardRules.TertiaryGroupSet other)
			{
				return CardsCore.CardBasicGroup.A(other.Group, this.Group, false, true, false, true, null);
			}

			public sbyte Count()
			{
				return global::App.Chat.s.a(this.Group, false);
			}

			public sbyte A() => this.Count();

			public CardsCore.CardBasicGroup Cards => this.Group;

			public override string ToString()
			{
				if (this.Group == null)
				{
					return StringResources.StringTable.bNN();
				}
				return this.Group.ToString();
			}
		}

		/// <summary>
		/// Group with a capacity of 1, checked by IsSingle.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct QuaternaryGroupSet
		{
			[ProtoBuf.ProtoMember(1)]
			public CardsCore.CardBasicGroup Group;

			public void Init(string name)
			{
				this.Group = new CardsCore.CardBasicGroup(1, name, false);
			}

			public void CopyFrom(in CardRules.QuaternaryGroupSet other)
			{
				this.Group = new CardsCore.CardBasicGroup(other.Group, null, null);
			}

			public bool IsEqualTo(in CardRules.QuaternaryGroupSet other)
			{
				return CardsCore.CardBasicGroup.A(other.Group, this.Group, false, true, false, true, null);
			}

			public sbyte Count()
			{
				return global::App.Chat.s.a(this.Group, false);
			}

			public sbyte A() => this.Count();

			public CardsCore.CardBasicGroup bZo => this.Group;

			/// <summary>
			/// Three outcomes from Count. Above 1 it logs through Logger.M and returns false, for
			/// example a count of 2 gives false plus a log entry. Exactly 1 returns true. Zero or a
			/// negative value returns false without logging.
			/// </summary>
			public bool IsSingle()
			{
				sbyte count = this.Count();
				bool result;
				if (count > 1)
				{
					global::App.Packing.Logger.M(null);
					result = false;
				}
				else
				{
					result = (count == 1);
				}
				return result;
			}

			public override string ToString()
			{
				if (this.Group == null)
				{
					return StringResources.StringTable.bNn();
				}
				return this.Group.ToString();
			}
		}

		/// <summary>
		/// Group with capacity DeckSize (52), named by the caller.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct QuinaryGroupSet
		{
			[ProtoBuf.ProtoMember(1)]
			public CardsCore.CardBasicGroup Group;

			public void Init(string name)
			{
				this.Group = new CardsCore.CardBasicGroup(CardRules.DeckSize, name, false);
			}

			public void CopyFrom(in CardRules.QuinaryGroupSet other)
			{
				this.Group = new CardsCore.CardBasicGroup(other.Group, null, null);
			}

			public bool IsEqualTo(in CardRules.QuinaryGroupSet other)
			{
				return CardsCore.CardBasicGroup.A(other.Group, this.Group, false, true, false, true, null);
			}

			public sbyte Count()
			{
				return global::App.Chat.s.a(this.Group, false);
			}

			public sbyte A() => this.Count();

			public CardsCore.CardBasicGroup bZP => this.Group;

			public override string ToString()
			{
				if (this.Group == null)
				{
					return StringResources.StringTable.bNO();
				}
				return this.Group.ToString();
			}
		}

		/// <summary>
		/// Bundles one group of each of the four sizes (17, 3, 1, 52). GameState keeps five of
		/// these in Hands, one per index.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct GroupSetPair
		{
			[ProtoBuf.ProtoMember(1)]
			public CardRules.SecondaryGroupSet FirstSet;

			[ProtoBuf.ProtoMember(2)]
			public CardRules.TertiaryGroupSet SecondSet;

			[ProtoBuf.ProtoMember(3)]
			public CardRules.QuaternaryGroupSet ThirdSet;

			[ProtoBuf.ProtoMember(4)]
			public CardRules.QuinaryGroupSet FourthSet;

			/// <summary>
			/// Each group's name is a string-table prefix followed by the index. For index 2 all
			/// four names end in "2" and differ only in their prefix.
			/// </summary>
			public void Init(int index)
			{
				this.FirstSet.Init(StringResources.StringTable.bNo() + index.ToString());
				this.SecondSet.Init(StringResources.StringTable.bNP() + index.ToString());
				this.ThirdSet.Init(StringResources.StringTable.bNp() + index.ToString());
				this.FourthSet.Init(StringResources.StringTable.bNQ() + index.ToString());
			}

			/// <summary>
			/// Copies each of the four groups through its own CopyFrom, so every group reference is
			/// replaced.
			/// </summary>
			public void CopyFrom(in CardRules.GroupSetPair other)
			{
				this.FirstSet.CopyFrom(other.FirstSet);
				this.SecondSet.CopyFrom(other.SecondSet);
				this.ThirdSet.CopyFrom(other.ThirdSet);
				this.FourthSet.CopyFrom(other.FourthSet);
			}

			/// <summary>
			/// Unlike the single-set IsEqualTo methods, this passes a label for each group. The
			/// &amp;&amp; chain stops at the first group that differs.
			/// </summary>
			public bool IsEqualTo(in CardRules.GroupSetPair other)
			{
				return CardsCore.CardBasicGroup.A(other.FirstSet.Group, this.FirstSet.Group, false, true, false, true, StringResources.StringTable.BFH()) && CardsCore.CardBasicGroup.A(other.SecondSet.Group, this.SecondSet.Group, false, true, false, true, StringResources.StringTable.bNq()) && CardsCore.CardBasicGroup.A(other.ThirdSet.Group, this.ThirdSet.Group, false, true, false, true, StringResources.StringTable.bNR()) && CardsCore.CardBasicGroup.A(other.FourthSet.Group, this.FourthSet.Group, false, true, false, true, StringResources.StringTable.bNr());
			}
		}

		/// <summary>
		/// Per-player record; GameState.Players holds five. Reset must run before Clear, SetName or
		/// GetName, because NameBytes starts null.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct PlayerState
		{
			[ProtoBuf.ProtoMember(1)]
			public CardRules.GroupKind Kind;

			[ProtoBuf.ProtoMember(2)]
			public CardRules.GroupKind Partner;

			[ProtoBuf.ProtoMember(3)]
			public sbyte Level;

			[ProtoBuf.ProtoMember(4)]
			public sbyte Seat;

			[ProtoBuf.ProtoMember(5)]
			public sbyte Flags;

			/// <summary>
			/// Fixed 20-byte buffer. GetName reads it back through CoreHelpers.ReadCString.
			/// </summary>
			[ProtoBuf.ProtoMember(6)]
			public byte[] NameBytes;

			[ProtoBuf.ProtoMember(7)]
			public ushort Rank;

			[ProtoBuf.ProtoMember(8)]
			public SuitCounts Score;

			[ProtoBuf.ProtoMember(9)]
			public short Weight;

			/// <summary>
			/// Allocated with 50 entries by Reset and again by Clear.
			/// </summary>
			[ProtoBuf.ProtoMember(10)]
			public short[] Counters;

			[ProtoBuf.ProtoMember(11)]
			public sbyte Tricks;

			[ProtoBuf.ProtoMember(12)]
			public bool IsReady;

			[ProtoBuf.ProtoMember(13)]
			public bool IsPassed;

			[ProtoBuf.ProtoMember(14)]
			public sbyte Bid;

			[ProtoBuf.ProtoMember(15)]
			public sbyte Pending;

			[ProtoBuf.ProtoMember(16)]
			public sbyte Wins;

			[ProtoBuf.ProtoMember(17)]
			public sbyte Losses;

			public string GetName()
			{
				return global::App.Packing.CoreHelpers.ReadCString(this.NameBytes);
			}

			public string A() => this.GetName();

			public CardRules.GroupKind bZr => this.Kind;

			public ushort bZu => this.Rank;

			public short bZv => this.Weight;

			public short[] bZW => this.Counters;

			public void SetName(string name)
			{
				// The buffer is produced by ToUtf8BytesFixed with length 20, the same size Reset
				// allocates.
				this.NameBytes = global::App.Packing.CoreHelpers.ToUtf8BytesFixed(name, 20, true);
			}

			/// <summary>
			/// Allocates only the two arrays. The scalar fields keep whatever values they had.
			/// </summary>
			public void Reset()
			{
				this.NameBytes = new byte[20];
				this.Counters = new short[50];
			}

			/// <summary>
			/// Replaces only NameBytes and Counters with what ArrayCopier.A returns for other's
			/// arrays. The scalar fields come from the caller's whole-struct assignment beforehand,
			/// as in GameState.CopyFrom.
			/// </summary>
			public void CopyFrom(in CardRules.PlayerState other)
			{
				this.NameBytes = global::App.Packing.ArrayCopier.A<byte>(other.NameBytes, true);
				this.Counters = global::App.Packing.ArrayCopier.A<short>(other.Counters, true);
			}

			/// <summary>
			/// Writes a zero into NameBytes[0], which throws if Reset has not run. The other 19
			/// name bytes are left as they were, while Counters gets a fresh 50-entry array.
			/// </summary>
			public void Clear()
			{
				this.Kind = CardRules.GroupKind.None;
				this.Partner = CardRules.GroupKind.None;
				this.Level = 0;
				this.Seat = 0;
				this.Flags = 0;
				this.NameBytes[0] = 0;
				this.Rank = 0;
				this.Score = default(SuitCounts);
				this.Weight = 0;
				this.Counters = new short[50];
				this.Tricks = 0;
				this.IsReady = false;
				this.IsPassed = false;
				this.Bid = 0;
				this.Pending = 0;
				this.Wins = 0;
				this.Losses = 0;
			}

			public void B() => this.Clear();

			/// <summary>
			/// Serializes both structs with protobuf and compares the byte arrays. Every proto
			/// member, arrays included, counts toward equality. Unlike the other IsEqualTo methods,
			/// no field label is logged here.
			/// </summary>
			public bool IsEqualTo(in CardRules.PlayerState other)
			{
				byte[] mine = global::App.Packing.CoreHelpers.ProtoSerialize<CardRules.PlayerState>(this, true);
				byte[] theirs = global::App.Packing.CoreHelpers.ProtoSerialize<CardRules.PlayerState>(other, true);
				return global::App.Packing.ArrayCopier.B(mine, theirs, null, false, false);
			}

			/// <summary>
			/// Shows only the name and Weight.
			/// </summary>
			public override string ToString()
			{
				return string.Format(StringResources.StringTable.BVg(), this.GetName(), this.Weight);
			}
		}

		/// <summary>
		/// One entry of a TrickSet. Init gives it a three-slot Cards array, while Count records how
		/// many slots Describe prints.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct TrickEntry
		{
			[ProtoBuf.ProtoMember(1)]
			public sbyte Suit;

			[ProtoBuf.ProtoMember(2)]
			public sbyte Count;

			[ProtoBuf.ProtoMember(3)]
			public CardsCore.CardBasic[] Cards;

			public void Init()
			{
				this.Cards = new CardsCore.CardBasic[3];
			}

			public void CopyFrom(in CardRules.TrickEntry other)
			{
				// Only Cards is replaced here. Suit and Count must already have come from a struct
				// assignment, as TrickSet.CopyFrom does.
				this.Cards = global::App.Packing.ArrayCopier.A<CardsCore.CardBasic>(other.Cards, true);
			}

			/// <summary>
			/// Suit is compared first and a mismatch is logged. The card arrays must then have the
			/// same length as reported by CardListUtil.B, and each pair must pass CardBasic.a.
			/// Count is not compared, and the length and card mismatches return false without
			/// logging.
			/// </summary>
			public bool IsEqualTo(in CardRules.TrickEntry other)
			{
				if (other.Suit != this.Suit)
				{
					global::App.Packing.Logger.h(string.Format(StringResources.StringTable.bNS(), other.Suit, this.Suit));
					return false;
				}
				if (global::App.Packing.CardListUtil.B<CardsCore.CardBasic>(other.Cards, false) != global::App.Packing.CardListUtil.B<CardsCore.CardBasic>(this.Cards, false))
				{
					return false;
				}
				for (int i = 0; i < global::App.Packing.CardListUtil.B<CardsCore.CardBasic>(other.Cards, false); i++)
				{
					if (!other.Cards[i].a(this.Cards[i]))
					{
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// Resets Count to 0 and calls A() on each card in a non-null Cards array. The array
			/// itself is kept.
			/// </summary>
			public void Clear()
			{
				this.Count = 0;
				if (this.Cards != null)
				{
					foreach (CardsCore.CardBasic cardBasic in this.Cards)
					{
						cardBasic.A();
					}
				}
			}

			/// <summary>
			/// When CardListUtil.A reports the array, it returns a fixed string. Otherwise it
			/// formats cards 0 to Count-1 through CardListUtil.a and trims trailing spaces. The
			/// loop is driven by Count, not by the array length.
			/// </summary>
			public string Describe()
			{
				if (global::App.Packing.CardListUtil.A<CardsCore.CardBasic>(this.Cards, false))
				{
					return StringResources.StringTable.bNs();
				}
				string text = StringResources.StringTable.GetString17();
				for (sbyte b = 0; b < this.Count; b += 1)
				{
					text += string.Format(StringResources.StringTable.bNT(), global::App.Packing.CardListUtil.a<CardsCore.CardBasic>(this.Cards, (int)b, true, true));
				}
				return text.TrimEnd(new char[]
				{
					' '
				});
			}

			public override string ToString()
			{
				return string.Format(StringResources.StringTable.bNt(), this.Suit, this.Describe());
			}
		}

		/// <summary>
		/// Five TrickEntry values plus a leader suit. GameState stores one as Bids.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct TrickSet
		{
			[ProtoBuf.ProtoMember(1)]
			public CardRules.TrickEntry[] Entries;

			[ProtoBuf.ProtoMember(2)]
			public CardRules.CardSuit Leader;

			/// <summary>
			/// Each slot is set to default first and then initialized in place. This works because
			/// array elements of a struct type are variables, so Init changes the stored entry.
			/// </summary>
			public void Init()
			{
				this.Entries = new CardRules.TrickEntry[5];
				for (int i = 0; i < 5; i++)
				{
					this.Entries[i] = default(CardRules.TrickEntry);
					this.Entries[i].Init();
				}
			}

			/// <summary>
			/// The element assignment copies Suit and Count, and CopyFrom then replaces Cards.
			/// Leader is not copied here, so it has to come from an outer struct assignment.
			/// </summary>
			public void CopyFrom(in CardRules.TrickSet other)
			{
				this.Entries = new CardRules.TrickEntry[5];
				for (int i = 0; i < 5; i++)
				{
					this.Entries[i] = other.Entries[i];
					this.Entries[i].CopyFrom(other.Entries[i]);
				}
			}

			public void A(in CardRules.TrickSet other) => this.CopyFrom(other);

			public CardRules.CardSuit Direction => this.Leader;

			/// <summary>
			/// Checks the arrays with ArrayCopier.A, then the entries pairwise, logging the first
			/// differing index, and finally Leader.
			/// </summary>
			public bool IsEqualTo(in CardRules.TrickSet other)
			{
				if (!global::App.Packing.ArrayCopier.A<CardRules.TrickEntry>(other.Entries, this.Entries, StringResources.StringTable.BYh(), false, true))
				{
					return false;
				}
				for (int i = 0; i < this.Entries.Length; i++)
				{
					if (!other.Entries[i].IsEqualTo(this.Entries[i]))
					{
						global::App.Packing.Logger.h(string.Format(StringResources.StringTable.bNU(), i));
						return false;
					}
				}
				if (other.Leader != this.Leader)
				{
					global::App.Packing.Logger.h(string.Format(StringResources.StringTable.bNu(), other.Leader, this.Leader));
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// One score slot: two sbyte values and a five-card group. RoundState holds 17 of these.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct ScoreEntry
		{
			[ProtoBuf.ProtoMember(1)]
			public sbyte Points;

			[ProtoBuf.ProtoMember(2)]
			public sbyte Bonus;

			[ProtoBuf.ProtoMember(3)]
			public CardsCore.CardBasicGroup Group;

			public void Init()
			{
				this.Group = new CardsCore.CardBasicGroup(5, null, false);
			}

			public void CopyFrom(in CardRules.ScoreEntry other)
			{
				this.Group = new CardsCore.CardBasicGroup(other.Group, null, null);
			}

			/// <summary>
			/// Points, then Bonus, then Group; the first mismatch ends the check.
			/// </summary>
			public bool IsEqualTo(in CardRules.ScoreEntry other)
			{
				return CardRules.CheckEqual((int)other.Points, (int)this.Points, StringResources.StringTable.bNV()) && CardRules.CheckEqual((int)other.Bonus, (int)this.Bonus, StringResources.StringTable.bNv()) && CardsCore.CardBasicGroup.A(other.Group, this.Group, false, true, false, true, StringResources.StringTable.BWX());
			}
		}

		/// <summary>
		/// Has no Init or CopyFrom. RoundState allocates these as default values and copies them
		/// through ArrayCopier.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct BidEntry
		{
			[ProtoBuf.ProtoMember(1)]
			public bool IsWinner;

			[ProtoBuf.ProtoMember(2)]
			public CardsCore.CardBasic Card;

			[ProtoBuf.ProtoMember(3)]
			public sbyte Order;

			[ProtoBuf.ProtoMember(4)]
			public sbyte Priority;

			/// <summary>
			/// Compares IsWinner, Card, Order and Priority in that order. It logs the first
			/// difference and returns false.
			/// </summary>
			public bool IsEqualTo(in CardRules.BidEntry other)
			{
				if (other.IsWinner != this.IsWinner)
				{
					global::App.Packing.Logger.h(string.Format(StringResources.StringTable.bNW(), other.IsWinner, this.IsWinner));
					return false;
				}
				CardsCore.CardBasic cardBasic = other.Card;
				if (!cardBasic.a(this.Card))
				{
					global::App.Packing.Logger.h(string.Format(StringResources.StringTable.bNw(), other.Card, this.Card));
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Order, (int)this.Order, StringResources.StringTable.bNX()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Priority, (int)this.Priority, StringResources.StringTable.bNx()))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// State of one round. GameState keeps a Current and a Previous instance.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct RoundState
		{
			[ProtoBuf.ProtoMember(1)]
			public CardRules.BidEntry[] Entries;

			[ProtoBuf.ProtoMember(2)]
			public sbyte Trump;

			[ProtoBuf.ProtoMember(3)]
			public sbyte Lead;

			[ProtoBuf.ProtoMember(4)]
			public sbyte Dealer;

			[ProtoBuf.ProtoMember(5)]
			public sbyte Turn;

			[ProtoBuf.ProtoMember(6)]
			public CardRules.ScoreEntry[] Scores;

			[ProtoBuf.ProtoMember(7)]
			public sbyte Round;

			[ProtoBuf.ProtoMember(8)]
			public sbyte Phase;

			[ProtoBuf.ProtoMember(9)]
			public bool IsOver;

			[ProtoBuf.ProtoMember(10)]
			public bool IsPaused;

			[ProtoBuf.ProtoMember(11)]
			public sbyte Winner;

			/// <summary>
			/// Entries starts as five default BidEntry values. Each of the 17 Scores is initialized
			/// in place so that its Group exists.
			/// </summary>
			public void Init()
			{
				this.Entries = new CardRules.BidEntry[5];
				this.Scores = new CardRules.ScoreEntry[17];
				for (int i = 0; i < 17; i++)
				{
					this.Scores[i].Init();
				}
			}

			/// <summary>
			/// After the arrays come from ArrayCopier.A, each score's Group is rebuilt from
			/// other's. Both Scores arrays therefore need at least 17 elements.
			/// </summary>
			public void CopyFrom(in CardRules.RoundState other)
			{
				this.Entries = global::App.Packing.ArrayCopier.A<CardRules.BidEntry>(other.Entries, true);
				this.Scores = global::App.Packing.ArrayCopier.A<CardRules.ScoreEntry>(other.Scores, true);
				for (int i = 0; i < 17; i++)
				{
					this.Scores[i].CopyFrom(other.Scores[i]);
				}
			}

			public void A(in CardRules.RoundState other) => this.CopyFrom(other);

			public void A() => this.Init();

			/// <summary>
			/// Despite the name, this returns Round.
			/// </summary>
			public sbyte indexPlayerTurn => this.Round;

			/// <summary>
			/// False when Entries is null or CardListUtil.B reports 0 for it. In that case it calls
			/// Logger.R(null) unless log is false.
			/// </summary>
			public bool HasEntries(bool log = true)
			{
				CardRules.BidEntry[] array = this.Entries;
				bool result;
				if (array == null)
				{
					result = false;
				}
				else
				{
					result = (global::App.Packing.CardListUtil.B<CardRules.BidEntry>(array, false) > 0);
				}
				if (result)
				{
					return true;
				}
				if (log)
				{
					global::App.Packing.Logger.R(null);
				}
				return false;
			}

			/// <summary>
			/// Order: entries, Trump, Lead, Dealer, Turn, scores with the first bad index logged,
			/// then Round, Phase, IsOver, IsPaused and Winner.
			/// </summary>
			public bool IsEqualTo(in CardRules.RoundState other)
			{
				if (!global::App.Packing.ArrayCopier.A<CardRules.BidEntry>(other.Entries, this.Entries, StringResources.StringTable.BYh(), false, true))
				{
					return false;
				}
				for (int i = 0; i < this.Entries.Length; i++)
				{
					if (!other.Entries[i].IsEqualTo(this.Entries[i]))
					{
						global::App.Packing.Logger.h(string.Format(StringResources.StringTable.bNU(), i));
						return false;
					}
				}
				if (!CardRules.CheckEqual((int)other.Trump, (int)this.Trump, StringResources.StringTable.bNY()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Lead, (int)this.Lead, StringResources.StringTable.bNV()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Dealer, (int)this.Dealer, StringResources.StringTable.bNy()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Turn, (int)this.Turn, StringResources.StringTable.bNZ()))
				{
					return false;
				}
				if (!global::App.Packing.ArrayCopier.A<CardRules.ScoreEntry>(other.Scores, this.Scores, StringResources.StringTable.bNz(), false, true))
				{
					return false;
				}
				for (int k = 0; k < this.Scores.Length; k++)
				{
					if (!other.Scores[k].IsEqualTo(this.Scores[k]))
					{
						global::App.Packing.Logger.h(string.Format(StringResources.StringTable.bnA(), k));
						return false;
					}
				}
				if (!CardRules.CheckEqual((int)other.Round, (int)this.Round, StringResources.StringTable.bna()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Phase, (int)this.Phase, StringResources.StringTable.bnB()))
				{
					return false;
				}
				if (!CardRules.CheckEqual(other.IsOver, this.IsOver, StringResources.StringTable.bnb()))
				{
					return false;
				}
				if (!CardRules.CheckEqual(other.IsPaused, this.IsPaused, StringResources.StringTable.bnC()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Winner, (int)this.Winner, StringResources.StringTable.bnc()))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Top-level game snapshot. Reset must run before use so that every array and group exists,
		/// and GameSession's constructor does this.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct GameState
		{
			[ProtoBuf.ProtoMember(1)]
			public sbyte PlayerCount;

			[ProtoBuf.ProtoMember(2)]
			public CardRules.MatchInfo Match;

			[ProtoBuf.ProtoMember(3)]
			public sbyte SeatCount;

			[ProtoBuf.ProtoMember(4)]
			public CardRules.PlayerState[] Players;

			[ProtoBuf.ProtoMember(5)]
			public sbyte Dealer;

			[ProtoBuf.ProtoMember(6)]
			public sbyte Declarer;

			[ProtoBuf.ProtoMember(7)]
			public CardRules.PrimaryGroupSet Deck;

			[ProtoBuf.ProtoMember(8)]
			public CardRules.GroupSetPair[] Hands;

			[ProtoBuf.ProtoMember(9)]
			public sbyte Trick;

			[ProtoBuf.ProtoMember(10)]
			public CardRules.CardRank Trump;

			[ProtoBuf.ProtoMember(11)]
			public CardRules.TrickSet Bids;

			[ProtoBuf.ProtoMember(12)]
			public bool IsScored;

			[ProtoBuf.ProtoMember(13)]
			public CardRules.RoundState Current;

			[ProtoBuf.ProtoMember(14)]
			public CardRules.RoundState Previous;

			[ProtoBuf.ProtoMember(15)]
			public bool IsFinished;

			[ProtoBuf.ProtoMember(16)]
			public sbyte Leader;

			[ProtoBuf.ProtoMember(17)]
			public sbyte Round;

			[ProtoBuf.ProtoMember(18)]
			public sbyte[] Seats;

			[ProtoBuf.ProtoMember(19)]
			public sbyte[] Teams;

			[ProtoBuf.ProtoMember(20)]
			public short Score;

			[ProtoBuf.ProtoMember(21)]
			public sbyte[] Marks;

			[ProtoBuf.ProtoMember(22)]
			public short Limit;

			[ProtoBuf.ProtoMember(23)]
			public bool IsStarted;

			[ProtoBuf.ProtoMember(24)]
			public sbyte Phase;

			[ProtoBuf.ProtoMember(25)]
			public sbyte Mode;

			[ProtoBuf.ProtoMember(26)]
			public sbyte Turn;

			[ProtoBuf.ProtoMember(27)]
			public sbyte Count;

			[ProtoBuf.ProtoMember(28)]
			public sbyte Index;

			/// <summary>
			/// Allocates five players, five hands named 0 to 4, the deck, bids, both round states,
			/// five seats, five teams and 50 marks. Scalar fields are left unchanged.
			/// </summary>
			public void Reset()
			{
				this.Players = new CardRules.PlayerState[5];
				for (int i = 0; i < 5; i++)
				{
					this.Players[i] = default(CardRules.PlayerState);
					this.Players[i].Reset();
				}
				this.Deck = default(CardRules.PrimaryGroupSet);
				this.Deck.Init();
				this.Hands = new CardRules.GroupSetPair[5];
				for (int j = 0; j < 5; j++)
				{
					this.Hands[j] = default(CardRules.GroupSetPair);
					this.Hands[j].Init(j);
				}
				this.Bids = default(CardRules.TrickSet);
				this.Bids.Init();
				this.Current = default(CardRules.RoundState);
				this.Current.Init();
				this.Previous = default(CardRules.RoundState);
				this.Previous.Init();
				this.Seats = new sbyte[5];
				this.Teams = new sbyte[5];
				this.Marks = new sbyte[50];
			}

			/// <summary>
			/// Rebuilds only reference members and does not copy this struct's own scalar fields
			/// such as PlayerCount. Callers assign the whole struct first, as GameSession.Load
			/// does. Every array in other must be allocated and hold at least five players and five
			/// hands.
			/// </summary>
			public void CopyFrom(in CardRules.GameState other)
			{
				this.Players = new CardRules.PlayerState[5];
				for (int i = 0; i < 5; i++)
				{
					this.Players[i] = other.Players[i];
					this.Players[i].CopyFrom(other.Players[i]);
				}
				this.Deck = default(CardRules.PrimaryGroupSet);
				this.Deck.CopyFrom(other.Deck);
				this.Hands = new CardRules.GroupSetPair[5];
				for (int j = 0; j < 5; j++)
				{
					this.Hands[j].CopyFrom(other.Hands[j]);
				}
				this.Bids.CopyFrom(other.Bids);
				this.Current.CopyFrom(other.Current);
				this.Previous.CopyFrom(other.Previous);
				this.Seats = global::App.Packing.ArrayCopier.A<sbyte>(other.Seats, true);
				this.Teams = global::App.Packing.ArrayCopier.A<sbyte>(other.Teams, true);
				this.Marks = global::App.Packing.ArrayCopier.A<sbyte>(other.Marks, true);
			}

			/// <summary>
			/// Walks the fields in declaration order and returns at the first difference. Players
			/// and Hands are compared element by element, with the failing index logged. Turn,
			/// Count and Index are not part of the comparison.
			/// </summary>
			public bool IsEqualTo(in CardRules.GameState other)
			{
				if (!CardRules.CheckEqual((int)other.PlayerCount, (int)this.PlayerCount, StringResources.StringTable.amF()))
				{
					return false;
				}
				CardRules.MatchInfo match = other.Match;
				if (!match.IsEqualTo(this.Match))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.SeatCount, (int)this.SeatCount, StringResources.StringTable.bln()))
				{
					return false;
				}
				if (!global::App.Packing.ArrayCopier.A<CardRules.PlayerState>(other.Players, this.Players, StringResources.StringTable.BYh(), false, true))
				{
					return false;
				}
				for (int j = 0; j < other.Players.Length; j++)
				{
					if (!other.Players[j].IsEqualTo(this.Players[j]))
					{
						global::App.Packing.Logger.h(string.Format(StringResources.StringTable.bnD(), j));
						return false;
					}
				}
				if (!CardRules.CheckEqual((int)other.Dealer, (int)this.Dealer, StringResources.StringTable.bnd()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Declarer, (int)this.Declarer, StringResources.StringTable.bnE()))
				{
					return false;
				}
				CardRules.PrimaryGroupSet deck = other.Deck;
				if (!deck.IsEqualTo(this.Deck))
				{
					return false;
				}
				// Unlike the other array checks here, this call passes true as its fourth
				// argument.
				if (!global::App.Packing.ArrayCopier.A<CardRules.GroupSetPair>(other.Hands, this.Hands, StringResources.StringTable.bne(), true, true))
				{
					return false;
				}
				for (int l = 0; l < other.Hands.Length; l++)
				{
					if (!other.Hands[l].IsEqualTo(this.Hands[l]))
					{
						global::App.Packing.Logger.h(string.Format(StringResources.StringTable.bnF(), l));
						return false;
					}
				}
				if (!CardRules.CheckEqual((int)other.Trick, (int)this.Trick, StringResources.StringTable.bnf()))
				{
					return false;
				}
				if (!CardRules.CheckEqual(other.Trump, this.Trump, StringResources.StringTable.bnG()))
				{
					return false;
				}
				CardRules.TrickSet bids = other.Bids;
				if (!bids.IsEqualTo(this.Bids))
				{
					return false;
				}
				CardRules.RoundState round = other.Current;
				if (!round.IsEqualTo(this.Current))
				{
					return false;
				}
				round = other.Previous;
				if (!round.IsEqualTo(this.Previous))
				{
					return false;
				}
				if (!CardRules.CheckEqual(other.IsFinished, this.IsFinished, StringResources.StringTable.bng()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Leader, (int)this.Leader, StringResources.StringTable.bnH()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Round, (int)this.Round, StringResources.StringTable.bnh()))
				{
					return false;
				}
				if (!global::App.Packing.ArrayCopier.a(other.Seats, this.Seats, StringResources.StringTable.bnI(), false, true))
				{
					return false;
				}
				if (!global::App.Packing.ArrayCopier.a(other.Teams, this.Teams, StringResources.StringTable.bni(), false, true))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Score, (int)this.Score, StringResources.StringTable.bnJ()))
				{
					return false;
				}
				if (!global::App.Packing.ArrayCopier.a(other.Marks, this.Marks, StringResources.StringTable.bnj(), false, true))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Limit, (int)this.Limit, StringResources.StringTable.bnK()))
				{
					return false;
				}
				if (!CardRules.CheckEqual(other.IsStarted, this.IsStarted, StringResources.StringTable.bnk()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Phase, (int)this.Phase, StringResources.StringTable.bnL()))
				{
					return false;
				}
				if (!CardRules.CheckEqual((int)other.Mode, (int)this.Mode, StringResources.StringTable.bnl()))
				{
					return false;
				}
				return true;
			}

			/// <summary>
			/// Passes only when Players is allocated and PlayerCount is exactly 1. For example,
			/// PlayerCount 2 logs the count and returns false, and a null Players array calls
			/// Logger.R instead.
			/// </summary>
			public bool Validate(bool log = true)
			{
				if (this.Players == null)
				{
					if (log)
					{
						global::App.Packing.Logger.R(null);
					}
					return false;
				}
				if (this.PlayerCount != 1)
				{
					if (log)
					{
						global::App.Packing.Logger.h(string.Format(StringResources.StringTable.bnM(), this.PlayerCount));
					}
					return false;
				}
				return true;
			}

			/// <summary>
			/// Returns the first seat below SeatCount whose name matches by CardUtil.A and whose
			/// Rank equals rank. When no seat matches, it logs the search and then every seat's
			/// name and rank, and returns null. SeatCount must not exceed Players.Length, or the
			/// indexing throws.
			/// </summary>
			public sbyte? FindPlayer(ushort rank, string name)
			{
				// A SeatCount of zero or less logs a message and returns null without scanning.
				if (this.SeatCount <= 0)
				{
					global::App.Packing.Logger.h(StringResources.StringTable.GetString106());
					return null;
				}
				for (sbyte seat = 0; seat < this.SeatCount; seat += 1)
				{
					ref CardRules.PlayerState player = ref this.Players[seat];
					if (global::App.Packing.CardUtil.A(player.GetName(), name) && player.Rank == rank)
					{
						return new sbyte?(seat);
					}
				}
				global::App.Packing.Logger.h(StringResources.StringTable.bnm() + name + StringResources.StringTable.XK() + rank.ToString() + StringResources.StringTable.bnN());
				for (int i = 0; i < (int)this.SeatCount; i++)
				{
					ref CardRules.PlayerState entry = ref this.Players[i];
					CardRules.PlayerState copy = entry;
					global::App.Packing.Logger.f(string.Concat(new string[]
					{
						StringResources.StringTable.bnn(),
						i.ToString(),
						StringResources.StringTable.bnO(),
						copy.GetName(),
						StringResources.StringTable.LT(),
						entry.Rank.ToString(),
						StringResources.StringTable.eR()
					}));
				}
				return null;
			}
		}

		/// <summary>
		/// Match metadata compared as part of GameState. The capitalized properties below read and
		/// write the matching fields directly.
		/// </summary>
		[ProtoBuf.ProtoContract]
		public struct MatchInfo
		{
			[ProtoBuf.ProtoMember(1)]
			public sbyte Kind;

			[ProtoBuf.ProtoMember(2)]
			public int Year;

			[ProtoBuf.ProtoMember(3)]
			public int Month;

			[ProtoBuf.ProtoMember(4)]
			public global::Layouts.Bu Date;

			[ProtoBuf.ProtoMember(5)]
			public sbyte Day;

			[ProtoBuf.ProtoMember(6)]
			public sbyte Version;

			public sbyte Mode { get => this.Kind; set => this.Kind = value; }

			public int CAA { get => this.Year; set => this.Year = value; }

			public int CAa { get => this.Month; set => this.Month = value; }

			public global::Layouts.Bu CAB { get => this.Date; set => this.Date = value; }

			public sbyte CAb { get => this.Day; set => this.Day = value; }

			public sbyte CAC { get => this.Version; set => this.Version = value; }

			/// <summary>
			/// Compares Year, Month, Date, Day and Version. Kind is not checked.
			/// </summary>
			public bool IsEqualTo(in CardRules.MatchInfo other)
			{
				return CardRules.CheckEqual(other.Year, this.Year, StringResources.StringTable.bno()) && CardRules.CheckEqual(other.Month, this.Month, StringResources.StringTable.bnP()) && CardRules.CheckEqual(other.Date, this.Date, StringResources.StringTable.bnp()) && CardRules.CheckEqual((int)other.Day, (int)this.Day, StringResources.StringTable.bnQ()) && CardRules.CheckEqual((int)other.Version, (int)this.Version, StringResources.StringTable.bnq());
			}

			/// <summary>
			/// Works on a copy of info, so the caller's value is unchanged. Year, Month and
			/// Date.Date.Year are passed through Serializer2.A, and all other fields are returned
			/// as they were.
			/// </summary>
			public static CardRules.MatchInfo ScaleUp(in CardRules.MatchInfo info)
			{
				CardRules.MatchInfo result = info;
				result.Year = global::App.Chat.Serializer2.A(info.Year);
				result.Month = global::App.Chat.Serializer2.A(info.Month);
				result.Date.Date.Year = global::App.Chat.Serializer2.A(info.Date.Date.Year);
				return result;
			}

			/// <summary>
			/// Same shape as ScaleUp, but it uses Serializer2.a on the same three values.
			/// </summary>
			public static CardRules.MatchInfo ScaleDown(in CardRules.MatchInfo info)
			{
				CardRules.MatchInfo result = info;
				result.Year = global::App.Chat.Serializer2.a(info.Year);
				result.Month = global::App.Chat.Serializer2.a(info.Month);
				result.Date.Date.Year = global::App.Chat.Serializer2.a(info.Date.Date.Year);
				return result;
			}
		}

		/// <summary>
		/// Owns one GameState and a ReplayCursor. The state is reset at construction, so its arrays
		/// exist before any call.
		/// </summary>
		public class GameSession
		{
			private readonly string name;

			public CardRules.GameState State;

			public global::CardGame.ReplayCursor Log;

			public GameSession(string name)
			{
				this.name = name;
				this.State = default(CardRules.GameState);
				this.State.Reset();
				this.Log = new global::CardGame.ReplayCursor();
			}

			public bool Validate(bool log = true)
			{
				return this.State.Validate(log);
			}

			/// <summary>
			/// The struct assignment brings over every scalar field and the references. CopyFrom
			/// then replaces the reference members, so the session's state does not keep the arrays
			/// or groups it was given. Reversing the order would let the assignment overwrite the
			/// rebuilt references.
			/// </summary>
			public void Load(in CardRules.GameState vars)
			{
				this.State = vars;
				this.State.CopyFrom(vars);
			}

			/// <summary>
			/// Reads the player at index 1. If Players is null, the null-conditional access yields
			/// null for both the name and Kind.
			/// </summary>
			public override string ToString()
			{
				return string.Format(StringResources.StringTable.bnR(), new object[]
				{
					this.name,
					this.State.PlayerCount,
					this.State.SeatCount,
					this.State.Players?[1].GetName(),
					this.State.Players?[1].Kind
				});
			}
		}

		/// <summary>
		/// Clear sets both PlayerState kinds to None (0); Invalid is -1.
		/// </summary>
		public enum GroupKind : sbyte
		{
			Invalid = -1,
			None,
			First,
			Second
		}

		/// <summary>
		/// Values 0 to 8 are consecutive. Rank98 is 98 and Rank99 follows at 99.
		/// </summary>
		public enum CardRank : sbyte
		{
			Rank0,
			Rank1,
			Rank2,
			Rank3,
			Rank4,
			Rank5,
			Rank6,
			Rank7,
			Rank8,
			Rank98 = 98,
			Rank99
		}

		/// <summary>
		/// Six consecutive values, 0 to 5.
		/// </summary>
		public enum CardSuit : sbyte
		{
			Suit0,
			Suit1 = 1,
			Suit2,
			Suit3,
			Suit4,
			Suit5
		}
	}
}
