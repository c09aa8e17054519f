/*
 * Holds a fixed table of 17 KeyEntry records and static routines that fill or check sample rows,
 * frames and SuitCounts. RandomizeSlots writes new values into the Primary and Secondary rows of a
 * SampleBuffer, and ValidateSlots calls it when the mode or either row fails its checks. FindEntry
 * and ApplyEntryByName look up an entry by Label. LoadProfile fills a SuitCounts only when a
 * lookup succeeds. ApplyEntry builds an asset path from an entry's Key and hands it to an
 * ActionCooldown.
 */
using System.Linq;
using App.Packing;
using StringResources;

namespace CardGame2
{
	public static class ProfileManager
	{
		/// <summary>
		/// Bound passed to FloatUtil.A for each drawn slot value; it equals the entry count (17).
		/// </summary>
		public const int RandomUpperBound = 17;
		public const int DefaultSlotCount = 16;
		public const int SlotCount = 16;
#pragma warning disable format // @formatter:off
		public class KeyEntry {public char Key; public string Label, Description, Detail; public sbyte Weight, Priority, Cost;
		public KeyEntry(char key, string label, string description, string detail, sbyte weight, sbyte priority, sbyte cost) {
			this.Key = key;
			this.Label = label;
			this.Description = description;
			this.Detail = detail;
			this.Weight = weight;
			this.Priority = priority;
			this.Cost = cost;
		}}
#pragma warning restore format // @formatter:on
		/// <summary>
		/// ApplyEntry indexes this array directly, so reordering changes which Key a given index
		/// yields.
		/// </summary>
		public static readonly KeyEntry[] Entries = new KeyEntry[]
		{
			new KeyEntry('q', StringTable.BPJ(), StringTable.BPj(), StringTable.aGo(), 5,1,5),
			new KeyEntry('c', StringTable.BPK(), StringTable.BPk(), StringTable.age(), 5,1,6),
			new KeyEntry('a', StringTable.BPL(), StringTable.BPl(), StringTable.afZ(), 5,1,4),
			new KeyEntry('v', StringTable.BPM(), StringTable.BPm(), StringTable.aHQ(), 5,1,5),
			new KeyEntry('x', StringTable.BPN(), StringTable.BPn(), StringTable.aKB(), 5,1,3),
			new KeyEntry('k', StringTable.BPO(), StringTable.BPo(), StringTable.ahP(), 4,1,6),
			new KeyEntry('i', StringTable.BPP(), StringTable.BPp(), StringTable.agl(), 4,1,3),
			new KeyEntry('b', StringTable.BPQ(), StringTable.BPq(), StringTable.aHU(), 4,1,2),
			new KeyEntry('g', StringTable.BPR(), StringTable.BPr(), StringTable.ajI(), 4,1,3),
			new KeyEntry('t', StringTable.BPS(), StringTable.BPs(), StringTable.aGw(), 4,1,4),
			new KeyEntry('y', StringTable.BPT(), StringTable.BPt(), StringTable.aJE(), 4,1,7),
			new KeyEntry('h', StringTable.BPU(), StringTable.ahu(), StringTable.aKB(), 4,1,5),
			new KeyEntry('e', StringTable.BPu(), StringTable.BPV(), StringTable.afZ(), 3,1,4),
			new KeyEntry('n', StringTable.BPv(), StringTable.BPW(), StringTable.ahU(), 3,1,2),
			new KeyEntry('s', StringTable.BPw(), StringTable.BPX(), StringTable.ags(), 3,1,6),
			new KeyEntry('f', StringTable.BPx(), StringTable.BPY(), StringTable.ahS(), 3,1,7),
			new KeyEntry('l', StringTable.BPy(), StringTable.BPZ(), StringTable.aJS(), 3,1,5)
		};

		/// <param name="sc">In/Out</param>
		public static void RandomizeSlots(ref RecordSet.SampleBuffer sc)
		{
			if (sc == null)
			{
				Logger.K(null);
				return;
			}

			// Mode 4 is one of the two modes ValidateSlots accepts.
			sc.Mode = 4;
			// i = 3 selects Primary and i = 4 selects Secondary; a row needs at least five
			// elements.
			for (int i = 3; i <= 4; i++)
			{
				sbyte[] row = null;
				if (i == 3) row = sc.Primary; else row = sc.Secondary;
				if (row != null)
				{
					row[0] = (sbyte)FloatUtil.A(RandomUpperBound, false);
					// Each draw repeats until it differs from earlier ones, so row[0..2] are
					// pairwise distinct; this only ends if FloatUtil.A can return three distinct
					// values.
					do
					{
						row[1] = (sbyte)FloatUtil.A(RandomUpperBound, false);
					}
					while (row[1] == row[0]);

					do
					{
						row[2] = (sbyte)FloatUtil.A(RandomUpperBound, false);
					}
					while (row[2] == row[0] || row[2] == row[1]);

					// Positions 3 and 4 are always 8 and 9, whatever was drawn.
					row[3] = 8;
					row[4] = 9;
				}
				else
				{
					// A null row is logged while the other row is still filled.
					Logger.R(null);
				}
			}
		}

		/// <param name="sc">In/Out</param>
		public static void ValidateSlots(ref RecordSet.SampleBuffer sc)
		{
			if (sc == null)
			{
				Logger.K(null);
				return;
			}

			// Unlike RandomizeSlots, one null row stops the method without repair.
			if (sc.Primary == null || sc.Secondary == null)
			{
				Logger.R(null);
				return;
			}
			else
			{
				bool bf = false;
				// An unexpected mode, e.g. 7, is logged, set to 4, and the row checks are skipped
				// because both rows are regenerated anyway.
				if (sc.Mode != 3 && sc.Mode != 4)
				{
					Logger.h(StringTable.BPG() + sc.Mode.ToString());
					sc.Mode = 4;
					bf |= true;
				}
				if (!bf)
				{
					for (int i = 3; i <= 4; i++)
					{
						sbyte[] row = null;
						if (i == 3) row = sc.Primary; else row = sc.Secondary;
						// A row of all zeros, or with any negative value, is flagged; both rows
						// are checked and every problem logged before one regeneration.
						bool hasNonZero = row.Where(q => q != 0).Any();
						bool hasNeg = row.Where(q => q < 0).Any();
						if (!hasNonZero)
						{
							Logger.h(string.Format(StringTable.BPg(), sc.Mode));
							bf |= true;
						}
						if (hasNeg)
						{
							Logger.h(string.Format(StringTable.BPH(), sc.Mode));
							bf |= true;
						}
					}
				}
				// Regeneration rewrites both rows, including one that passed.
				if (bf)
					RandomizeSlots(ref sc);
			}
		}
		/// <returns>Returns it if it was found, null otherwise.</returns>
		public static KeyEntry FindEntry(string gameType)
		{
			if (CardUtil.A(gameType)) { Logger.K(null); return null; }
			var fL = Entries.Where(q => CardUtil.A(q.Label, gameType)).ToList();
			// No match, or any count other than 1 from ListUtil.B, yields null.
			if (ListUtil.B(fL, false) != 1)
			{
				Logger.h(StringTable.BPh() + gameType);
				return null;
			}
			return fL[0];
		}
		public static bool LoadProfile(string gametype, ref SuitCounts gr)
		{
			// Only the entry's existence matters; its fields do not affect the values written.
			KeyEntry sf = FindEntry(gametype);
			if (sf == null) return false;
			else
			{
#pragma warning disable format // @formatter:off
				gr.Value1 = (sbyte)FloatUtil.A(4, 7, false);
				gr.Value2 = (sbyte)FloatUtil.A(1, 5, false);

				gr.Value3 = (sbyte)FloatUtil.A(7, 11, false);
				gr.Value4 = (sbyte)FloatUtil.A(7, 11, false);
				// Value5 is fixed and Value6 keeps its old value.
				gr.Value5 = 10;
				gr.Value7 = (sbyte)FloatUtil.A(3, 7, false);
				gr.Value8 = (sbyte)FloatUtil.A(7, 11, false);
				// A Value9 of 2 is redrawn between 0 and 2 when FloatUtil.A(2) returns true.
				gr.Value9 = (sbyte)FloatUtil.A(0, 3, false);if(gr.Value9==2 && FloatUtil.A(2)) gr.Value9 = (sbyte)FloatUtil.A(0, 2, false);
#pragma warning restore format // @formatter:on
				return true;
			}
		}

		/// <param name="sc">In/Out</param>
		public static void ResetDefaults(ref RecordSet.Frame sc)
		{
			if (sc == null)
			{
				Logger.K(null);
				return;
			}
			else
			{
				// Samples must have at least five elements; they become 3, 2, 1, 0, 0.
				sc.Samples[0] = 3;
				sc.Samples[1] = 2;
				sc.Samples[2] = 1;
				sc.Samples[3] = 0;
				sc.Samples[4] = 0;
			}
		}

		public static bool ApplyEntry(int entryIndex, global::Layouts.ActionCooldown gl)
		{
			if (gl == null) { Logger.h(StringTable.GetString235()); return false; }
			// When gl.G() holds, gl.E() runs before the new path is loaded.
			if (gl.G())
			{
				Logger.D(StringTable.BPI());
				gl.E();
			}
			// entryIndex is not range-checked here; an out-of-range value throws
			// IndexOutOfRangeException.
			var prefix = global::CardGame.AudioAssets.ResolvedAssetPath7 + StringTable.GetString48() + Entries[entryIndex].Key.ToString() + StringTable.GetString246();
			// If loading the path fails, the second gl.A call is skipped.
			if (!gl.A(prefix, true, global::Layouts.ActionCooldown.SoundPriority.bCT)) return false;
			gl.A(Transformer.a(new Engine.TexCoords(true)), false);
			return true;
		}

		public static bool ApplyEntryByName(string cmd, global::Layouts.ActionCooldown gl)
		{
			int match = -1;
			// The first matching Label wins, so duplicate labels resolve to the earliest index,
			// unlike FindEntry.
			for (int re = 0; re < Entries.Length; re++)
				if (CardUtil.A(Entries[re].Label, cmd)) { match = re; break; }
			if (match < 0) { Logger.h(StringTable.BPi() + cmd); return false; }
			return ApplyEntry(match, gl);
		}
	}
}
