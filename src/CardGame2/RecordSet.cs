/*
 * Defines protobuf-serialized record types: a Frame holding a ByteBlock header and five samples, a
 * SampleBuffer whose Mode picks which of its two five-element arrays reads and writes use, and
 * State2, which bundles one of each. The copy constructors duplicate arrays through ArrayCopier
 * and return early on a null source. State2 allocates its Frame and Buffer before calling Reset,
 * because Reset passes their fields by reference to helper routines.
 */
using System;
using ProtoBuf;
using App.Packing;
using StringResources;

namespace CardGame2
{
	/// <summary>
	/// RecordSet has no members of its own and only nests the record types below.
	/// </summary>
	public class RecordSet
	{
		[ProtoContract]
		public class Frame
		{
			[ProtoMember(1)]
			public ByteBlock Header;

			[ProtoMember(2)]
			public sbyte[] Samples = new sbyte[5];

			public Frame()
			{
			}

			public Frame(Frame e)
			{
				if (e == null)
				{
					Logger.K(null);
					return;
				}
				// ByteBlock is a struct, so this assignment copies all seventeen cells rather than
				// sharing them.
				Header = e.Header;
				Samples = ArrayCopier.A<sbyte>(e.Samples, false);
			}
		}

		[ProtoContract]
		public class SampleBuffer
		{
			[ProtoMember(1)]
			public sbyte Mode;

			[ProtoMember(2)]
			public sbyte[] Primary;

			[ProtoMember(3)]
			public sbyte[] Secondary;

			public SampleBuffer()
			{
				Mode = 0;
				Primary = new sbyte[5];
				Secondary = new sbyte[5];
			}

			/// <summary>
			/// On a null source this returns before any assignment, so Mode stays 0 and both arrays
			/// stay null, and ReadSample and WriteSample then reject every call.
			/// </summary>
			public SampleBuffer(SampleBuffer e)
			{
				if (e == null)
				{
					Logger.K(null);
					return;
				}
				Mode = e.Mode;
				Primary = ArrayCopier.A<sbyte>(e.Primary, true);
				Secondary = ArrayCopier.A<sbyte>(e.Secondary, true);
			}

			/// <summary>
			/// Only modes 3 and 4 are usable: mode 3 reads Primary and mode 4 reads Secondary. Mode
			/// 0, a null array, any other mode or an index outside 0..4 all give 0, which is also a
			/// valid sample, so 0 cannot signal failure. For example, with Mode 4 and e = 2 it
			/// returns Secondary[2].
			/// </summary>
			public sbyte ReadSample(int e)
			{
				if (Mode == 0 || Primary == null || Secondary == null)
				{
					Logger.R(null);
					return 0;
				}
				if (e < 0 || e >= 5)
				{
					Logger.h(StringTable.tk() + e);
					return 0;
				}
				if (Mode == 3)
				{
					return Primary[e];
				}
				if (Mode == 4)
				{
					return Secondary[e];
				}
				Logger.h(StringTable.bnr() + (int)Mode);
				return 0;
			}

			/// <summary>
			/// This runs the same checks as ReadSample and returns true only when f was stored in
			/// the array that Mode selects.
			/// </summary>
			public bool WriteSample(int e, sbyte f)
			{
				if (Mode == 0 || Primary == null || Secondary == null)
				{
					Logger.R(null);
					return false;
				}
				if (e < 0 || e >= 5)
				{
					Logger.h(StringTable.tk() + e);
					return false;
				}
				if (Mode == 3)
				{
					Primary[e] = f;
					return true;
				}
				if (Mode == 4)
				{
					Secondary[e] = f;
					return true;
				}
				Logger.h(StringTable.bnr() + (int)Mode);
				return false;
			}

			/// <summary>
			/// It returns false for a null argument, a null array on either side or unequal
			/// lengths, and only then compares Mode and each element in turn.
			/// </summary>
			public bool ContentEquals(SampleBuffer e)
			{
				if (e == null)
				{
					Logger.K(null);
					return false;
				}
				if (e.Primary == null || e.Secondary == null)
				{
					Logger.R(null);
					return false;
				}
				if (Primary == null || Secondary == null)
				{
					Logger.M(null);
					return false;
				}
				if (e.Primary.Length != Primary.Length)
				{
					Logger.h(StringTable.bnS());
					return false;
				}
				if (e.Secondary.Length != Secondary.Length)
				{
					Logger.h(StringTable.bns());
					return false;
				}
				if (e.Mode != Mode)
				{
					return false;
				}
				for (int i = 0; i < e.Primary.Length; i++)
				{
					if (e.Primary[i] != Primary[i])
					{
						return false;
					}
				}
				for (int j = 0; j < e.Secondary.Length; j++)
				{
					if (e.Secondary[j] != Secondary[j])
					{
						return false;
					}
				}
				return true;
			}

			public override string ToString()
			{
				return string.Format(StringTable.BVw(), Mode, ArrayCopier.A<sbyte>(Primary), ArrayCopier.A<sbyte>(Secondary));
			}
		}

		[ProtoContract]
		public struct ByteBlock
		{
			[ProtoMember(1)]
			public sbyte Cell1;

			[ProtoMember(2)]
			public sbyte Cell2;

			[ProtoMember(3)]
			public sbyte Cell3;

			[ProtoMember(4)]
			public sbyte Cell4;

			[ProtoMember(5)]
			public sbyte Cell5;

			[ProtoMember(6)]
			public sbyte Cell6;

			[ProtoMember(7)]
			public sbyte Cell7;

			[ProtoMember(8)]
			public sbyte Cell8;

			[ProtoMember(9)]
			public sbyte Cell9;

			[ProtoMember(10)]
			public sbyte Cell10;

			[ProtoMember(11)]
			public sbyte Cell11;

			[ProtoMember(12)]
			public sbyte Cell12;

			[ProtoMember(13)]
			public sbyte Cell13;

			[ProtoMember(14)]
			public sbyte Cell14;

			[ProtoMember(15)]
			public sbyte Cell15;

			[ProtoMember(16)]
			public sbyte Cell16;

			[ProtoMember(17)]
			public sbyte Cell17;

			/// <summary>
			/// Only Cell1 to Cell9 come from the arguments; Cell10 to Cell17 are zeroed because a
			/// struct constructor must assign every field.
			/// </summary>
			public ByteBlock(sbyte e, sbyte f, sbyte g, sbyte h, sbyte i, sbyte j, sbyte k, sbyte l, sbyte m)
			{
				Cell1 = e;
				Cell2 = f;
				Cell3 = g;
				Cell4 = h;
				Cell5 = i;
				Cell6 = j;
				Cell7 = k;
				Cell8 = l;
				Cell9 = m;
				Cell10 = 0;
				Cell11 = 0;
				Cell12 = 0;
				Cell13 = 0;
				Cell14 = 0;
				Cell15 = 0;
				Cell16 = 0;
				Cell17 = 0;
			}

			/// <summary>
			/// This compares only Cell1 to Cell9, so differences in Cell10 to Cell17 never affect
			/// the result; `in` passes the struct by read-only reference, which avoids copying it.
			/// </summary>
			public bool MatchesPrimaryCells(in ByteBlock e)
			{
				if (Cell1 != e.Cell1)
				{
					return false;
				}
				if (Cell2 != e.Cell2)
				{
					return false;
				}
				if (Cell3 != e.Cell3)
				{
					return false;
				}
				if (Cell4 != e.Cell4)
				{
					return false;
				}
				if (Cell5 != e.Cell5)
				{
					return false;
				}
				if (Cell6 != e.Cell6)
				{
					return false;
				}
				if (Cell7 != e.Cell7)
				{
					return false;
				}
				if (Cell8 != e.Cell8)
				{
					return false;
				}
				if (Cell9 != e.Cell9)
				{
					return false;
				}
				return true;
			}
		}
		[ProtoContract]
		public class State2
		{
			[ProtoMember(1)]
			public Frame Frame;

			[ProtoMember(2)]
			public SampleBuffer Buffer;

			/// <summary>
			/// Cbo and CbP are plain aliases for the Frame and Buffer fields.
			/// </summary>
			public Frame Cbo { get => Frame; set => Frame = value; }
			public SampleBuffer CbP { get => Buffer; set => Buffer = value; }

			public State2()
			{
				Frame = new Frame();
				Buffer = new SampleBuffer();
				Reset();
			}

			/// <summary>
			/// Each helper receives its target by ref, so it may replace the Buffer or Frame object
			/// rather than just change it.
			/// </summary>
			public void Reset()
			{
				PresetTable.A(ref Frame.Header);
				ProfileManager.RandomizeSlots(ref Buffer);
				ProfileManager.ResetDefaults(ref Frame);
			}
		}
	}
}
