/*
 * Keeps a serializable record of one card deal: the hands at Load, the hands at Start, and a list
 * of rows, one per trick, that hold the card each seat played. Load fills ranks, phase and base
 * hands. Start fills target hands and opens the first row. MoveCard adds cards to the last row.
 * ApplyMove either closes that row and opens the next, or, when a pass completes or a run breaks,
 * plays out every remaining trick automatically. GetMergedGroup and BuildGroup rebuild a seat's
 * hand from the rows, and most methods call Validate first and return quietly when it fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CardsCore;

using ProtoBuf;

using App.Chat;
using App.Packing;
using StringResources;
using HeartsGame = CardGame2.CardRules;

namespace CardGame
{
	[ProtoContract]
	public class GameState
	{
		#region Public Fields
		/// <summary>
		/// Filled by Load from each player's Rank, one entry per seat; Pack and Unpack rewrite it
		/// in place.
		/// </summary>
		[ProtoMember(1)]
		public short[] CardValues = null;
		/// <summary>
		/// Stays at -1 until Load copies the trick value into it; Reset sets it back to -1.
		/// </summary>
		[ProtoMember(2)]
		public sbyte Phase;
		/// <summary>
		/// Each seat's hand as taken at Load.
		/// </summary>
		[ProtoMember(3)]
		public CardBasicGroup[] BaseGroups = null;
		/// <summary>
		/// Each seat's hand as taken at Start; it is null between Load and Start, which is how
		/// ComputeRating tells those two stages apart.
		/// </summary>
		[ProtoMember(4)]
		public CardBasicGroup[] TargetGroups = null;
		[ProtoMember(5)]
		public HeartsGame.CardSuit Variant;
		[ProtoMember(6)]
		public sbyte[] Tags = null;
		/// <summary>
		/// Row i holds, for each seat, the card that seat played in trick i.
		/// </summary>
		[ProtoMember(7)]
		public List<CardRow> Moves = null;
		/// <summary>
		/// Set together with UpperBound and AuxValues by SetLimits, and cleared by TrimMoves and
		/// Reset.
		/// </summary>
		[ProtoMember(8)]
		public sbyte? LowerBound = null;
		[ProtoMember(9)]
		public sbyte? UpperBound = null;
		[ProtoMember(10)]
		public short[] AuxValues = null;

		/// <summary>
		/// Has no ProtoMember, so it is not serialized and must be assigned again; Validate(true)
		/// fails while it is null.
		/// </summary>
		internal Tableau Config = null;
		#endregion // Public Fields

		#region Constructors
		/// <summary>
		/// When mgr or its settings is missing, Config and Moves stay null, so every later Validate
		/// call fails.
		/// </summary>
		public GameState(Tableau mgr)
		{
			if (mgr?.settings == null)
			{
				Logger.InvalidParam(null);
				return;
			}
			Config = mgr;
			Moves = new List<CardRow>();
			Phase = -1;
		}

		/// <summary>
		/// Deep copy: the groups and arrays are duplicated and each CardRow is rebuilt with this
		/// state as its owner. If either argument is null, all fields stay at their defaults.
		/// </summary>
		public GameState(GameState src, Tableau mgr)
		{
			if (src == null || mgr == null)
			{
				Logger.InvalidParam(null);
				return;
			}

			Config = mgr;
			Phase = src.Phase;
			if (src.BaseGroups != null)
			{
				BaseGroups = new CardBasicGroup[src.BaseGroups.Length];
				for (int i = 0; i < BaseGroups.Length; i++)
				{
					BaseGroups[i] = new CardBasicGroup(src.BaseGroups[i]);
				}
			}
			if (src.TargetGroups != null)
			{
				TargetGroups = new CardBasicGroup[src.TargetGroups.Length];
				for (int i = 0; i < TargetGroups.Length; i++)
				{
					TargetGroups[i] = new CardBasicGroup(src.TargetGroups[i]);
				}
			}
			Variant = src.Variant;
			Tags = ArrayCopier.Copy<sbyte>(src.Tags, false);
			Moves = new List<CardRow>();
			if (src.Moves != null)
			{
				foreach (CardRow dr in src.Moves)
				{
					Moves.Add(new CardRow(dr, this));
				}
			}
			CardValues = ArrayCopier.Copy<short>(src.CardValues, false);
			LowerBound = src.LowerBound;
			UpperBound = src.UpperBound;
			AuxValues = ArrayCopier.Copy<short>(src.AuxValues, false);
		}

		/// <summary>
		/// Parameterless form for the serializer; Moves and Config remain null until they are set.
		/// </summary>
		public GameState()
		{
		}
		#endregion // Constructors

		#region Internal Methods
		/// <summary>
		/// Passing pInfo false drops the Config requirement. Each row is checked against
		/// numPlayers, and the second flag is true only when numPlayers is positive. The first
		/// failing row ends the check with false.
		/// </summary>
		internal bool Validate(bool pInfo = true)
		{
			if (Moves == null)
			{
				Logger.NullRef(null);
				return false;
			}
			if (pInfo && (Config == null))
			{
				Logger.Error(StringTable.NoConfig());
				return false;
			}
			foreach (var dr in Moves)
			{
				if ((dr == null) || !dr.CheckCapacity(Config?.numPlayers,
					(Config?.numPlayers ?? 0) > 0, pInfo))
				{
					Logger.Error(StringTable.InvalidMove());
					return false;
				}
			}
			return true;
		}

		internal void Reset()
		{
			// The list object is kept rather than set to null, so Validate still passes after
			// Reset.
			Moves?.Clear();
			CardValues = null;
			Phase = -1;
			BaseGroups = null;
			TargetGroups = null;
			Variant = HeartsGame.CardSuit.Suit0;
			Tags = null;
			LowerBound = null;
			UpperBound = null;
			AuxValues = null;
		}

		/// <summary>
		/// With doRemap, only the first row is kept and its indices are reset; otherwise every row
		/// is dropped. In both cases the limit fields are cleared.
		/// </summary>
		internal void TrimMoves(bool doRemap)
		{
			if (ListUtil.HasItems(Moves))
			{
				if (doRemap)
				{
					while (Moves.Count > 1)
					{
						Moves.RemoveAt(Moves.Count - 1);
					}
					Moves[0].ResetIndices(false);
				}
				else
				{
					Moves?.Clear();
				}
			}

			LowerBound = null;
			UpperBound = null;
			AuxValues = null;
		}

		/// <summary>
		/// Logs and returns null when the list is null or empty; every caller treats null as a
		/// signal to stop.
		/// </summary>
		internal CardRow LastMove()
		{
			if (Moves == null)
			{
				Logger.NullRef(null);
				return null;
			}
			if (Moves.Count == 0)
			{
				Logger.Empty(null);
				return null;
			}
			return Moves[Moves.Count - 1];
		}

		internal void Load(in HeartsGame.GameState vars)
		{
			if (!Validate(true))
			{
				return;
			}
			CardValues = new short[vars.SeatCount];
			for (sbyte i = 0; i < vars.SeatCount; i ++)
			{
				CardValues[i] = (short)vars.Players[i].Rank;
			}
			Phase = vars.Trick;
			BaseGroups = new CardBasicGroup[vars.SeatCount];
			for (sbyte i = 0; i < vars.SeatCount; i++)
			{
				BaseGroups[i] = new CardBasicGroup(vars.Hands[i].FirstSet.Group);
			}
			// Clearing the targets puts the state back at the pre-Start stage.
			TargetGroups = null;
			if (Config?.settings?.showDebug >= 1)
			{
				Logger.Debug(string.Format(StringTable.DealerFormat(), Phase));
				for (sbyte i = 0; i < vars.SeatCount; i++)
				{
					Logger.Debug(string.Format(StringTable.InitialCardsFormat(), i, BaseGroups[i].ToDisplayString(true)));
				}
			}
			return;
		}

		internal void Start(in HeartsGame.GameState vars)
		{
			if (!Validate(true))
			{
				return;
			}
			TargetGroups = new CardBasicGroup[vars.SeatCount];
			for (int i = 0; i < vars.SeatCount; i++)
			{
				TargetGroups[i] = new CardBasicGroup(vars.Hands[i].FirstSet.Group);
			}
			if (Config?.settings?.showDebug >= 1)
			{
				Logger.Debug(StringTable.TransferHeader());
				for (sbyte i = 0; i < vars.SeatCount; i++)
				{
					Logger.Debug(string.Format(StringTable.MergedCardsFormat(), i, GetGroup(i).Encode()));
				}
				for (sbyte i = 0; i < vars.SeatCount; i++)
				{
					Logger.Debug(string.Format(StringTable.TargetCardsFormat(), i, TargetGroups[i].ToDisplayString(true)));
				}
			}
			// Any leftover rows are logged as an error and dropped, so the empty row added next is
			// always row 0.
			if (ListUtil.Count(Moves, false) > 0)
			{
				Logger.Error(StringTable.MovesNotEmpty());
				Moves.Clear();
			}
			Moves.Add(new CardRow(this));
			LastMove().ResetIndices(true);
		}

		internal void MoveCard(sbyte indexPlayer, CardBasic card, sbyte playerPassTo)
		{
			if (!Validate(true))
			{
				return;
			}
			var dr = LastMove();
			if (dr == null)
			{
				return;
			}
			// A seat may pass to itself only as the first card of a row, and a row accepts at most
			// numPlayers cards.
			if (indexPlayer == playerPassTo && dr.CountCards() != 0)
			{
				Logger.Error(StringTable.SelfPassNotFirst());
				return;
			}

			if (dr.CountCards() >= Config.numPlayers)
			{
				Logger.Error(StringTable.RowFull());
				return;
			}
			if (Config?.settings?.showDebug >= 2)
			{
				Logger.Debug(string.Format(StringTable.MoveCardFormat(), Moves.Count - 1, indexPlayer, playerPassTo, card));
			}
			dr.AddCard(indexPlayer, card, playerPassTo);
		}

		internal void ApplyMove(in HeartsGame.GameState vars, bool passComplete, bool breakRun)
		{
			if (!Validate(true))
			{
				return;
			}
			CardRow thdr = LastMove();
			if (thdr == null)
			{
				return;
			}
			if (Config?.settings?.showDebug >= 1)
			{
				Logger.Debug(string.Format(StringTable.ApplyMoveFormat(),
					Moves.Count - 1, vars.Current.indexPlayerTurn, CardListUtil.a(vars.Current.Entries, vars.Current.Dealer, false, false).Card, thdr.Cards?.Describe()) +
					(passComplete ? StringTable.PassCompleteSuffix() : StringTable.GetString17()) +
					(breakRun ? StringTable.BreakRunSuffix() : StringTable.GetString17()) +
					StringTable.GetString39()
					);
			}
			if (Config?.settings?.showDebug >= 2)
			{
				for (int i = 0; i < Moves.Count; i++)
				{
					Logger.Debug(string.Format(StringTable.MoveDumpFormat(),
						i, Moves[i]
						));
				}
			}
			// Either flag ends normal play. The rest of the tricks are then played out here, and
			// the method returns without reaching SelectIndex.
			if (passComplete || breakRun)
			{
				if (Config?.settings?.showDebug >= 1)
				{
					if (passComplete)
					{
						Logger.Debug(string.Format(StringTable.PassCompleteFormat(), vars.Current.indexPlayerTurn));
					}
					else
					{
						Logger.Debug(StringTable.BreakRunText());
					}
				}
				if (passComplete)
				{
					// A completed pass needs the open row to be empty; that row is removed so that
					// only finished tricks remain.
					if (thdr.Cards.NumCards > 0)
					{
						Logger.Error(StringTable.RowNotEmpty());
						return;
					}
					Moves.RemoveAt(Moves.Count - 1);
					thdr = null;
				}
				else
				{
					// Breaking a run needs the open row to hold exactly numPlayers cards, so that
					// its winner can be chosen.
					if (thdr.Cards.NumCards != Config.numPlayers)
					{
						Logger.Error(StringTable.RowCountMismatch());
						return;
					}
					if (!thdr.SelectHighest())
					{
						return;
					}
				}
				// Rebuilds each seat's remaining hand. With 13-card target hands and 5 rows, each
				// seat must hold 8 cards; otherwise the rebuild is abandoned.
				bool success = true;
				CardBasicGroup[] thpc = new CardBasicGroup[Config.numPlayers];
				for (sbyte i = 0; i < Config.numPlayers; i ++)
				{
					thpc[i] = GetMergedGroup(i);
					if (thpc[i] == null)
					{
						success = false;
					}
					else if (CardCounter.Count(thpc[i], false) != CardCounter.Count(TargetGroups[0], false) - Moves.Count)
					{
						Logger.Error(StringTable.CardCountMismatch() + CardCounter.Count(thpc[i], false));
						success = false;
					}
				}
				if (success)
				{
					for (sbyte i = 0; i < Config.numPlayers; i ++)
					{
						thpc[i].Sort(false);
					}
					// All hands passed the same count check, so seat 0's size gives the number of
					// tricks still to play.
					int numCards = thpc[0].NumCards;

					sbyte transferFrom;

					// After a pass, the current player leads; after a break, the winner of the
					// closed row leads.
					if (passComplete)
					{
						if (vars.Current.indexPlayerTurn < 0)
						{
							Logger.Error(StringTable.NoCurrentPlayer());
							return;
						}
						transferFrom = vars.Current.indexPlayerTurn;
					}
					else
					{
						if (thdr.StartIndex < 0)
						{
							Logger.Error(StringTable.NoStartIndex());
							return;
						}
						transferFrom = thdr.SelectedIndex;
					}

					// Plays one trick per remaining card, going round the seats from the leader:
					// with 4 players and leader 2, the order is 2, 3, 0, 1. The leader plays
					// StdPick. Each other seat plays its first card of the lead suit, or StdPick
					// when it has none. The winner of each trick leads the next one.
					for (int i = 0; i < numCards; i ++)
					{
						var thdr2 = new CardRow(this) { StartIndex = transferFrom };
						for (sbyte j = 0; j < Config.numPlayers; j ++)
						{
							sbyte transferTo = (sbyte)((transferFrom + j) % Config.numPlayers);
							CardBasicGroup src = thpc[transferTo];
							if (j == 0)
							{
								CardBasic stc = src.StdPick();
								thdr2.Cards.Add(in stc, true);
								src.Remove(stc, true);
							}
							else
							{
								CardBasic lead = thdr2.Cards.StdPick();
								if (src.AllCards.Count(x => x.IsSuit(lead.Suit)) > 0)
								{
									CardBasic stc = src.AllCards.Where(x => x.IsSuit(lead.Suit)).FirstOrDefault();
									thdr2.Cards.Add(in stc, true);
									src.Remove(stc, true);
								}
								else
								{
									CardBasic stc2 = src.StdPick();
									thdr2.Cards.Add(in stc2, true);
									src.Remove(stc2, true);
								}
							}
						}
						thdr2.SelectHighest();
						// After a pass, a trick taken by someone other than its leader is only
						// logged, not rejected.
						if (passComplete)
						{
							if (thdr2.StartIndex != thdr2.SelectedIndex)
							{
								Logger.Mismatch(null);
							}
						}
						Moves.Add(thdr2);
						transferFrom = thdr2.SelectedIndex;
						if (Config?.settings?.showDebug >= 1)
						{
							Logger.Debug(string.Format(StringTable.NewMoveFormat(), Moves.Count - 1, thdr2));
						}
					}
					return;
				}
				else
				{
					Logger.Error(StringTable.RebuildFailed());
					return;
				}
			}
			// Normal path: record the current player on the row, then open a copy of it for the
			// next trick while there are fewer than vars.Dealer rows.
			thdr.SelectIndex(vars.Current.indexPlayerTurn, passComplete);
			if (Moves.Count < vars.Dealer)
			{
				Moves.Add(new CardRow(thdr, this));
				LastMove().ResetIndices(true);
				if (Config?.settings?.showDebug >= 3)
				{
					Logger.Debug(string.Format(StringTable.AddedMoveFormat(), Moves.Count - 1));
				}
			}
		}

		internal void SetLimits(in HeartsGame.GameState vars, sbyte? lowerBound, sbyte? upperBound, short[] idGroup)
		{
			if (!Validate(true))
			{
				return;
			}
			// A row count that differs from vars.Dealer is logged, but the limits are stored
			// anyway.
			if (Moves.Count != vars.Dealer)
			{
				Logger.Error(string.Format(StringTable.MoveCountMismatchFormat(), Moves.Count, vars.Dealer));
			}
			LowerBound = lowerBound;
			UpperBound = upperBound;
			AuxValues = ArrayCopier.Copy<short>(idGroup, true);
		}
		#endregion // Internal Methods

		/// <summary>
		/// Combines a seat's Load-time and Start-time hands. Returns null before Start, or for a
		/// seat outside TargetGroups.
		/// </summary>
		public CardBasicGroup GetGroup(sbyte indexPlayer)
		{
			if (TargetGroups == null || BaseGroups == null)
			{
				return null;
			}
			if (indexPlayer < 0 || indexPlayer >= TargetGroups.Length)
			{
				Logger.InvalidParam(null);
				return null;
			}

			return CardBasicGroup.Merge(BaseGroups[indexPlayer], TargetGroups[indexPlayer], false, false);
		}

		/// <summary>
		/// Combines the Start-time hand with the cards the seat played across all rows; with no
		/// rows, it returns a copy of the Start-time hand. ApplyMove expects the result to be the
		/// cards still in hand.
		/// </summary>
		public CardBasicGroup GetMergedGroup(sbyte indexPlayer)
		{
			if (TargetGroups == null)
			{
				return null;
			}
			if (indexPlayer < 0 || indexPlayer >= TargetGroups.Length)
			{
				Logger.InvalidParam(null);
				return null;
			}

			CardBasicGroup gup = BuildGroup(indexPlayer);
			if (gup == null)
			{
				return new CardBasicGroup(TargetGroups[indexPlayer]);
			}
			return CardBasicGroup.Merge(TargetGroups[indexPlayer], gup, true, true);
		}

		/// <summary>
		/// Collects the seat's card from each row in order; if any row has no card for the seat,
		/// the whole result is null.
		/// </summary>
		public CardBasicGroup BuildGroup(sbyte indexPlayer)
		{
			if (ListUtil.IsNullOrEmpty(Moves))
			{
				return null;
			}
			if (indexPlayer < 0 || indexPlayer >= TargetGroups.Length)
			{
				Logger.InvalidParam(null);
				return null;
			}
			CardBasicGroup thpc = new CardBasicGroup(Moves.Count, null, false);
			for (int i = 0; i < Moves.Count; i ++)
			{
				CardBasic? rtuple = Moves[i].GetCardAt(indexPlayer);
				if (!rtuple.HasValue)
				{
					Logger.Error(string.Format(StringTable.MissingCardFormat(), indexPlayer, i));
					return null;
				}
				thpc.Add(rtuple.Value, false);
			}
			return thpc;
		}

		/// <summary>
		/// Returns 0 when the state is invalid, has no rounds or is not loaded, and 1 when it is
		/// loaded but not started. Otherwise: 2, plus 3 unless Variant is Suit5, plus the valid
		/// cards in all rows, plus 1 when every round row is full. For example, 10 valid cards in a
		/// partial game gives 2+3+10+0=15.
		/// </summary>
		internal int ComputeRating()
		{
			if (!Validate(true))
			{
				return 0;
			}
			if (Config.numRounds <= 0)
			{
				Logger.NullRef(null);
				return 0;
			}
			if (BaseGroups == null)
			{
				return 0;
			}
			if (TargetGroups == null)
			{
				return 1;
			}
			int numList = Moves.Sum(s => s.CountValidCards());
			bool isFull = (Moves.Count == Config.numRounds) &&
				(Moves.Last().CountCards() == Config.numPlayers);
			int numExtraPoints = (Variant == HeartsGame.CardSuit.Suit5) ? 0 : 3;
			return 2 + numExtraPoints + numList + BoolConverter.ToInt(isFull);
		}

		/// <summary>
		/// Rewrites CardValues and AuxValues element by element in place. Unpack runs DecodeId over
		/// the same arrays, so calling Pack twice without Unpack encodes the values twice.
		/// </summary>
		internal void Pack()
		{
			if (CardValues != null)
			{
				for (int i = 0; i < CardValues.Length; i++)
				{
					CardValues[i] = Serializer2.EncodeId(CardValues[i]);
				}
			}
			if (AuxValues != null)
			{
				for (int i = 0; i < AuxValues.Length; i++)
				{
					AuxValues[i] = Serializer2.EncodeId(AuxValues[i]);
				}
			}
		}

		internal void Unpack()
		{
			if (CardValues != null)
			{
				for (int i = 0; i < CardValues.Length; i++)
				{
					CardValues[i] = Serializer2.DecodeId(CardValues[i]);
				}
			}
			if (AuxValues != null)
			{
				for (int i = 0; i < AuxValues.Length; i++)
				{
					AuxValues[i] = Serializer2.DecodeId(AuxValues[i]);
				}
			}
		}

	}

}
