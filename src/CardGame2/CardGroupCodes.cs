/*
 * Holds protobuf-net message contracts, each a small class with explicitly tagged fields, along
 * with the GroupKind enum and checks used on incoming values. GroupState checks its level against
 * a range and an optional limit, and checks its group through CardBasicGroup.A with the same size
 * of 3 that Reset uses to rebuild it. FromRecord turns a record's `BEb` value into a GroupKind,
 * and ToName turns a raw byte back into the enum's name.
 */
using System;
using ProtoBuf;
using CardsCore;
using App.Chat;
using App.Packing;
using StringResources;
using Microsoft.Xna.Framework;

namespace CardGame2
{
	public static class CardGroupCodes
	{
		[ProtoContract]
		public class SlotPair
		{
			/// <summary>
			/// ProtoMember numbers are the wire tags. Renumbering any field in these contracts
			/// stops older serialized data from reading back correctly.
			/// </summary>
			[ProtoMember((int)1)]
			public sbyte First;
			[ProtoMember((int)2)]
			public sbyte Second;
		}

		[ProtoContract]
		public class CardLink
		{
			[ProtoMember((int)1)]
			public sbyte Kind;
			[ProtoMember((int)2)]
			public CardRules.TrickSet Card;
		}

		[ProtoContract]
		public class GroupState
		{
			[ProtoMember((int)1)]
			public sbyte Level;
			[ProtoMember((int)2)]
			public CardBasicGroup Group;
			/// <summary>
			/// The size 3 here matches the size that IsValidFor checks with CardBasicGroup.A.
			/// </summary>
			public void Reset()
			{
				Group = new CardBasicGroup(3, null, false);
			}
			/// <summary>
			/// The sbyte limit always converts to a non-null value, so the upper bound is always
			/// checked here.
			/// </summary>
			public bool IsValidFor(sbyte limit)
			{
				if (!CardGroupCodes.IsLevelValid(Level, limit))
				{
					return false;
				}
				if (!CardBasicGroup.A(Group, 3))
				{
					return false;
				}
				return true;
			}
		}

		[ProtoContract]
		public class Holder
		{
			[ProtoMember((int)1)]
			public sbyte Flag;
			[ProtoMember((int)2)]
			public CardRules.RoundState Target;
		}

		[ProtoContract]
		public class Pair
		{
			[ProtoMember((int)1)]
			public sbyte Left;
			[ProtoMember((int)2)]
			public sbyte Right;
		}

		[ProtoContract]
		public class CardEntry
		{
			[ProtoMember((int)1)]
			public sbyte Index;
			[ProtoMember((int)2)]
			public sbyte Count;
			[ProtoMember((int)3)]
			public CardBasic Card;
		}

		[ProtoContract]
		public class Range
		{
			[ProtoMember((int)1)]
			public CardRules.RoundState Start;
			[ProtoMember((int)2)]
			public CardRules.RoundState End;
		}

		[ProtoContract]
		public class Wrapper
		{
			[ProtoMember((int)1)]
			public CardRules.GameState Value;
		}

		[ProtoContract]
		public class Triple
		{
			[ProtoMember((int)1)]
			public sbyte X;
			[ProtoMember((int)2)]
			public sbyte Y;
			[ProtoMember((int)3)]
			public sbyte Z;
		}

		[ProtoContract]
		public class Link
		{
			[ProtoMember((int)1)]
			public sbyte Mode;
			[ProtoMember((int)2)]
			public CardRules.SecondaryGroupSet Source;
			[ProtoMember((int)3)]
			public CardRules.TertiaryGroupSet Destination;
		}

		[ProtoContract]
		public class Route
		{
			[ProtoMember((int)1)]
			public sbyte From;
			[ProtoMember((int)2)]
			public sbyte To;
			[ProtoMember((int)3)]
			public CardRules.SecondaryGroupSet Target;
		}

		[ProtoContract]
		public class Single
		{
			[ProtoMember((int)1)]
			public sbyte Id;
			/// <summary>
			/// A parameterless constructor lets instances be created without an id.
			/// </summary>
			public Single()
			{
			}
			public Single(sbyte id)
			{
				Id = id;
			}
		}

		[ProtoContract]
		public class Flagged
		{
			[ProtoMember((int)1)]
			public bool Enabled;
		}

		[ProtoContract]
		public class Option
		{
			[ProtoMember((int)1)]
			public sbyte Slot;
			[ProtoMember((int)2)]
			public bool Active;
			[ProtoMember((int)3)]
			public sbyte Rank;
		}

		public enum GroupKind:byte
		{
			Group0 = 0,
			Group1 = 1,
			Group2 = 2,
			Group3 = 3,
			Group4 = 4,
			Group5 = 5,
			Group6 = 6,
			Group7 = 7,
			Group8 = 8,
			Group9 = 9,
			Group10 = 10,
			Group11 = 11,
			Group12 = 12,
			Group13 = 13,
			Group14 = 14,
			Group15 = 15,
			Group16 = 16,
			Group17 = 17,
			Group18 = 18,
			Group19 = 19,
			Group20 = 20,
			Group21 = 21,
			Group22 = 22,
			Group23 = 23,
			Group24 = 24,
			Group25 = 25,
		}
		public const int MinGroup = 1;
		public const int MaxGroup = 25;
		/// <summary>
		/// Level must be between 0 and 4 and, when a limit is given, below it. For example, level 3
		/// with limit 3 fails. Each failure is logged before returning false.
		/// </summary>
		private static bool IsLevelValid(sbyte level, sbyte? limit = null)
		{
			if (level < 0 || level >= 5)
			{
				Logger.h(StringTable.Hs() + level.ToString());
				return false;
			}
			if (limit.HasValue && level >= limit.Value)
			{
				Logger.h(string.Format(StringTable.BLg(), level, limit));
				return false;
			}
			return true;
		}
		/// <summary>
		/// A null record is logged and mapped to Group0.
		/// </summary>
		public static GroupKind FromRecord(Serializer2.Destination record)
		{
			if (record == null)
			{
				Logger.K(null);
				return GroupKind.Group0;
			}
			// Values out of range are only logged, and the cast still happens. A value of 30
			// becomes an unnamed GroupKind.
			if (record.BEb < 1 || record.BEb > MaxGroup)
			{
				Logger.h(StringTable.BLH() + record.BEb.ToString());
			}
			return (GroupKind)record.BEb;
		}
		/// <summary>
		/// A defined value gives its member name, such as "Group5". An undefined value gives its
		/// decimal digits, because Enum.ToString falls back to the number.
		/// </summary>
		public static string ToName(byte value)
		{
			return ((GroupKind)value).ToString();
		}
	}
}
