/*
 * Shared utility methods for the application, grouped in one static class: a per-frame value
 * adjuster driven by input keys, thread-locked random draws, reflection-based copying and diffing
 * of public members, string-to-byte conversions (ASCII and UTF-8, with optional terminators and
 * leading padding), marshaling of structs to and from raw bytes, protobuf and JSON serialization,
 * a base conversion over a custom alphabet, big-endian int packing, and working-directory and
 * environment checks. Most methods catch their own exceptions, log through Logger and return null,
 * default(T), false or 0 instead of throwing, so callers must test the result. The protobuf
 * helpers share one lazily built type model that EnsureProtoConfigured sets up on first use. The
 * JSON byte helpers are layered on the UTF-8 helpers, so padding, offsets and error handling
 * follow those rules.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using ProtoBuf;
using ProtoBuf.Meta;
using Layouts;
using StringResources;
using Newtonsoft.Json;
using Microsoft.Xna.Framework;

namespace App.Packing
{
	public static class CoreHelpers
	{
		/// <summary>
		/// Changes a float while its keys are held, rate limited, and registers itself for
		/// per-frame updates with the DeviceProfile it is given, so the instance stays active for
		/// as long as the device keeps the handler.
		/// </summary>
		public class ValueAdjuster
		{
			private DeviceProfile device;
			public string Label;
			/// <summary>
			/// Earliest device time, in seconds, at which the next change may be applied; it starts
			/// at zero, so the first press acts at once.
			/// </summary>
			double nextUpdateTime;

			/// <summary>
			/// Step is the change per second, because update multiplies it by the frame duration
			/// before adding it.
			/// </summary>
			public float InitialValue;
			public float Step;

			/// <summary>
			/// Either key may be null; when both are null, update never changes the value.
			/// </summary>
			public InputKey? IncreaseKey;
			public InputKey? DecreaseKey;

			/// <summary>
			/// These three flags gate update; RequiresAux and RequiresGrounded block every change
			/// unless the condition holds, and they have no constructor parameter, so callers set
			/// them after construction.
			/// </summary>
			public bool InvertOnAux;
			public bool RequiresAux;
			public bool RequiresGrounded;

			/// <summary>
			/// When set, the matching multiplier scales the change whenever its condition holds;
			/// both can apply in the same frame and multiply together.
			/// </summary>
			public float? AuxMultiplier;
			public float? GroundedMultiplier;

			float value;
			public float GetValue()
			{
				return value;
			}
			private void SetValue(float newValue)
			{
				value = newValue;
			}

			/// <summary>
			/// The handler is registered at the end, after every field is set, so the first update
			/// call sees a fully set up instance.
			/// </summary>
			public ValueAdjuster(DeviceProfile device, float initialValue = 0, float step = 60, InputKey? increaseKey = null, InputKey? decreaseKey = null, bool invertOnAux = false, string label = null)
			{
				this.device = device;
				this.InitialValue = initialValue;
				this.Step = step;
				this.IncreaseKey = increaseKey;
				this.DecreaseKey = decreaseKey;
				this.InvertOnAux = invertOnAux;
				this.Label = label;
				this.SetValue(this.InitialValue);

				this.device.AddUpdateHandler(new DeviceProfile.UpdateHandler(update));
			}

			/// <summary>
			/// Runs once per device update; the checks run in order (time gate, aux, grounded,
			/// keys), and the first one that fails ends the frame with no change.
			/// </summary>
			void update()
			{
				if (this.device.TotalSeconds < nextUpdateTime)
					return;

				if (RequiresAux && !this.device.IsAuxPressed())
					return;

				if (RequiresGrounded && !this.device.IsGrounded())
					return;

				// With both keys held, the decrease key is checked second and wins, so the change
				// becomes -Step.
				if (this.IncreaseKey != null || this.DecreaseKey != null)
				{
					float change = 0;

					if (this.IncreaseKey != null)
					{
						if (this.device.IsKeyPressed(this.IncreaseKey.Value))
							change = Step;
					}

					if (this.DecreaseKey != null)
					{
						if (this.device.IsKeyPressed(this.DecreaseKey.Value))
							change = -Step;
					}

					if (change != 0)
					{
						// Inverting and then applying AuxMultiplier both happen when aux is held,
						// so holding aux can flip the direction and also scale it.
						if (this.InvertOnAux)
						{
							if (this.device.IsAuxPressed())
								change = -change;
						}

						if (this.AuxMultiplier != null && this.device.IsAuxPressed())
							change *= this.AuxMultiplier ?? 0;

						if (this.GroundedMultiplier != null && this.device.IsGrounded())
							change *= this.GroundedMultiplier ?? 0;

						// Example: Step 60, FrameSeconds 0.016, AuxMultiplier 10 with aux held
						// gives 60 * 10 * 0.016 = 9.6 added to the value.
						this.SetValue(this.GetValue() + change * this.device.FrameSeconds);

						if (CardUtil.IsNotEmpty(Label))
							Logger.LogDebug(string.Format(StringTable.ValueAdjusterFormat(), this.Label, this.GetValue()));

						// After any change, further changes wait 0.1 s of device time, so holding
						// a key steps the value in bursts rather than every frame.
						nextUpdateTime = this.device.TotalSeconds + 0.1;
					}
				}
			}

			#region TO STRING

			public override string ToString()
			{
				return string.Format(StringTable.ValueAdjusterFormat(), this.Label, this.GetValue());
			}

			#endregion
		}

		/// <summary>
		/// One member that differs between two objects, as found by DiffMembers; OldValue comes
		/// from the object the method is called on and NewValue from the other.
		/// </summary>
		public class Difference
		{
			public string Name;
			public Type MemberType;
			public object OldValue;
			public object NewValue;

			public Difference(string fieldName, Type fieldType, object valueSource, object valueOther)
			{
				this.Name = fieldName;
				this.MemberType = fieldType;
				this.OldValue = valueSource;
				this.NewValue = valueOther;
			}
		}

		/// <summary>
		/// System.Random is not thread-safe, so every draw below takes randomLock around the shared
		/// instance.
		/// </summary>
		static readonly Random random = new Random();
		static readonly object randomLock = new object();
		/// <summary>
		/// Returns a value from minValue up to but not including maxValue; negative bounds or
		/// maxValue &lt;= minValue are logged, and minValue comes back unchanged.
		/// </summary>
		public static int RandomBetween(int minValue, int maxValue)
		{
			if (minValue < 0 || maxValue < 0 || maxValue <= minValue)
			{
				Logger.LogInvalidArgument();
				return minValue;
			}

			lock (randomLock)
				return random.Next(minValue, maxValue);
		}
		/// <summary>
		/// Returns 0 through maxValue - 1; a maxValue of 0 gives 0, and a negative one is logged
		/// and also gives 0.
		/// </summary>
		public static int RandomBelow(int maxValue)
		{
			if (maxValue < 0)
			{
				Logger.LogInvalidArgument();
				return 0;
			}

			lock (randomLock)
				return random.Next(maxValue);
		}
		public static int RandomInt()
		{
			lock (randomLock)
				return random.Next();
		}
		public static bool RandomBool()
		{
			lock (randomLock)
				return random.Next(2) == 1;
		}
		/// <summary>
		/// True unless the draw is a multiple of odds + 1, so the chance is about odds/(odds + 1):
		/// with odds 3, remainders 1, 2 and 3 succeed and only 0 fails, about 3 in 4; odds below 1
		/// always give false.
		/// </summary>
		public static bool RandomChance(int odds)
		{
			if (odds < 1)
				return false;

			if ((RandomInt() % (odds + 1)) > 0)
				return true;

			return false;
		}
		/// <summary>
		/// Copies each public field and property of source onto the target member of the same name,
		/// matched by name on the runtime types, so the two may be different subclasses; members
		/// missing on the target are skipped.
		/// </summary>
		public static void CopyMembersFrom<T>(this T target, T source) where T : class
		{
			if (source == null)
			{
				Logger.LogInvalidArgument();
				return;
			}

			Type sourceType = source.GetType();
			Type targetType = target.GetType();

			foreach (var sourceField in sourceType.GetFields())
			{
				var targetField = targetType.GetField(sourceField.Name);
				if (targetField != null)
				{
					// Constants report IsLiteral and cannot be set, so they are skipped.
					if (!targetField.IsLiteral)
						targetField.SetValue(target, sourceField.GetValue(source));
				}
			}

			foreach (var sourceProperty in sourceType.GetProperties())
			{
				var targetProperty = targetType.GetProperty(sourceProperty.Name);
				// Properties with no setter on the target are skipped instead of throwing.
				if (targetProperty != null && targetProperty.CanWrite)
					targetProperty.SetValue(target, sourceProperty.GetValue(source, null), null);
			}
		}
		/// <summary>
		/// Compares public fields, then public properties, by name; OldValue holds current's value
		/// and NewValue other's. Returns null both when other is null and when nothing differs,
		/// never an empty list. With stopAtFirst, the list returned holds exactly one entry.
		/// </summary>
		public static List<Difference> DiffMembers<T>(this T current, T other, bool stopAtFirst) where T : class
		{
			if (other == null)
			{
				Logger.LogInvalidArgument();
				return null;
			}

			Type currentType = current.GetType();
			Type otherType = other.GetType();

			var differences = new List<Difference>();

			foreach (var currentField in currentType.GetFields())
			{
				var otherField = otherType.GetField(currentField.Name);
				if (otherField != null)
				{
					if (!otherField.IsLiteral)
					{
						var otherValue = otherField.GetValue(other);
						var currentValue = currentField.GetValue(current);

						// When one side is null, reference inequality is true unless both are
						// null, so a null against any value counts as a difference.
						if (currentValue == null || otherValue == null)
						{
							if (currentValue != otherValue)
							{
								differences.Add(new Difference(currentField.Name, currentField.FieldType, currentValue, otherValue));
								if (stopAtFirst)
									return differences;
							}
						}
						else if (!otherValue.ToString().Equals(currentValue.ToString()))
						{
							// Values are compared by their ToString text, so two objects whose
							// ToString output matches count as equal even if their contents
							// differ.
							differences.Add(new Difference(currentField.Name, currentField.FieldType, currentValue, otherValue));
							if (stopAtFirst)
								return differences;
						}
					}
				}
			}
			foreach (var currentProperty in currentType.GetProperties())
			{
				var otherProperty = otherType.GetProperty(currentProperty.Name);
				if (otherProperty != null)
				{
					var otherValue = otherProperty.GetValue(other, null);
					var currentValue = currentProperty.GetValue(current, null);

					if (currentValue == null || otherValue == null)
					{
						if (currentValue != otherValue)
						{
							differences.Add(new Difference(currentProperty.Name, currentProperty.PropertyType, currentValue, otherValue));
							if (stopAtFirst)
								return differences;
						}
					}
					else if (!otherValue.ToString().Equals(currentValue.ToString()))
					{
						differences.Add(new Difference(currentProperty.Name, currentProperty.PropertyType, currentValue, otherValue));
						if (stopAtFirst)
							return differences;
					}
				}
			}

			// Returns null rather than an empty list, so callers check for null to learn that the
			// two objects match.
			if (differences.Count == 0)
				return null;

			return differences;
		}
		/// <summary>
		/// Encodes text as ASCII and appends StringTable.NullTerminator() before encoding when
		/// addTerminator is set; null text is logged and gives null.
		/// </summary>
		public static byte[] ToAsciiBytes(string text, bool addTerminator = false)
		{
			if (text == null)
			{
				Logger.LogError(StringTable.NullStringInput());
				return null;
			}

			try
			{
				if (addTerminator)
					return Encoding.ASCII.GetBytes(text + StringTable.NullTerminator());

				return Encoding.ASCII.GetBytes(text);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Decodes ASCII; with stripTerminator, exactly one trailing '\0' is removed.
		/// </summary>
		public static string FromAsciiBytes(byte[] data, bool stripTerminator = false)
		{
			if (data == null)
			{
				Logger.LogError(StringTable.NullBytesInput());
				return null;
			}

			try
			{
				if (stripTerminator)
				{
					var text = Encoding.ASCII.GetString(data);
					// Empty input or a missing terminator is logged, then the call falls back to
					// plain decoding; the recursive call passes no flag, so it cannot loop.
					if (text.Length < 1)
					{
						Logger.LogError(StringTable.EmptyStringDecoded());
						return FromAsciiBytes(data);
					}

					if (text[text.Length - 1] != '\0')
					{
						Logger.LogError(StringTable.MissingNullTerminator());
						return FromAsciiBytes(data);
					}

					return text.Substring(0, text.Length - 1);
				}

				return Encoding.ASCII.GetString(data);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Same as FromAsciiBytes but decodes only count bytes starting at index; range errors from
		/// the encoder end up in the catch block and give null.
		/// </summary>
		public static string FromAsciiBytesRange(byte[] data, int index, int count, bool stripTerminator = false)
		{
			if (data == null)
			{
				Logger.LogError(StringTable.NullBytesInput());
				return null;
			}

			try
			{
				if (stripTerminator)
				{
					var text = Encoding.ASCII.GetString(data, index, count);
					if (text.Length < 1)
					{
						Logger.LogError(StringTable.EmptyStringDecoded());
						return FromAsciiBytesRange(data, index, count);
					}

					if (text[text.Length - 1] != '\0')
					{
						Logger.LogError(StringTable.MissingNullTerminator());
						return FromAsciiBytesRange(data, index, count);
					}

					return text.Substring(0, text.Length - 1);
				}

				return Encoding.ASCII.GetString(data, index, count);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// UTF-8 counterpart of ToAsciiBytes, with the same null handling and terminator rule.
		/// </summary>
		public static byte[] ToUtf8Bytes(string text, bool addTerminator = false)
		{
			if (text == null)
			{
				Logger.LogError(StringTable.NullStringInput());
				return null;
			}

			try
			{
				if (addTerminator)
					return Encoding.UTF8.GetBytes(text + StringTable.NullTerminator());

				return Encoding.UTF8.GetBytes(text);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Returns a buffer that starts with offset zero bytes followed by the UTF-8 text, leaving
		/// room for a header. Example: "ab" with offset 4 gives 6 bytes, with bytes 0 to 3 zero and
		/// the text at 4 and 5.
		/// </summary>
		public static byte[] ToUtf8BytesWithOffset(string text, int offset, bool addTerminator = false)
		{
			if (text == null)
			{
				Logger.LogError(StringTable.NullStringInput());
				return null;
			}
			// An offset of zero is refused as well; callers with no header use ToUtf8Bytes.
			if (offset <= 0)
			{
				Logger.LogInvalidArgument();
				return null;
			}

			try
			{
				if (addTerminator)
					text += StringTable.NullTerminator();

				var buffer = new byte[Encoding.UTF8.GetByteCount(text) + offset];

				int written = Encoding.UTF8.GetBytes(text, 0, text.Length, buffer, offset);
				// The byte count from GetByteCount must match what GetBytes wrote; if they
				// disagree, the buffer is discarded and the call returns null.
				if (written + offset != buffer.Length)
				{
					Logger.LogError(string.Format(StringTable.EncodedLengthMismatchFormat(), written, offset, buffer.Length));
					return null;
				}

				return buffer;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// UTF-8 counterpart of FromAsciiBytes: strips one trailing '\0' when asked and falls back
		/// to plain decoding if the text is empty or has no terminator.
		/// </summary>
		public static string FromUtf8Bytes(byte[] data, bool stripTerminator = false)
		{
			if (data == null)
			{
				Logger.LogError(StringTable.NullBytesInput());
				return null;
			}

			try
			{
				if (stripTerminator)
				{
					var text = Encoding.UTF8.GetString(data);
					if (text.Length < 1)
					{
						Logger.LogError(StringTable.EmptyStringDecoded());
						return FromUtf8Bytes(data);
					}

					if (text[text.Length - 1] != '\0')
					{
						Logger.LogError(StringTable.MissingNullTerminator());
						return FromUtf8Bytes(data);
					}

					return text.Substring(0, text.Length - 1);
				}

				return Encoding.UTF8.GetString(data);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Unlike the ASCII range version, this one checks the range first and logs it: index must
		/// be non-negative and index + count must not exceed the array.
		/// </summary>
		public static string FromUtf8BytesRange(byte[] data, int index, int count, bool stripTerminator = false)
		{
			if (data == null)
			{
				Logger.LogError(StringTable.NullBytesInput());
				return null;
			}
			if (index < 0 || count > data.Length)
			{
				Logger.LogInvalidArgument();
				return null;
			}
			if (index + count > data.Length)
			{
				Logger.LogError(StringTable.RangeOutOfBounds());
				return null;
			}

			try
			{
				if (stripTerminator)
				{
					var text = Encoding.UTF8.GetString(data, index, count);
					if (text.Length < 1)
					{
						Logger.LogError(StringTable.EmptyStringDecoded());
						return FromUtf8BytesRange(data, index, count);
					}

					if (text[text.Length - 1] != '\0')
					{
						Logger.LogError(StringTable.MissingNullTerminator());
						return FromUtf8BytesRange(data, index, count);
					}

					return text.Substring(0, text.Length - 1);
				}

				return Encoding.UTF8.GetString(data, index, count);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Marshals a struct through a temporary unmanaged buffer and copies out its bytes in
		/// marshaled layout, which can differ from the managed layout; returns null on any failure.
		/// </summary>
		public static byte[] StructToBytes(object structure)
		{
			try
			{
				var size = Marshal.SizeOf(structure);
				var bytes = new byte[size];

				var pointer = Marshal.AllocHGlobal(size);

				Marshal.StructureToPtr(structure, pointer, false);
				Marshal.Copy(pointer, bytes, 0, size);
				Marshal.FreeHGlobal(pointer);
				return bytes;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Overwrites structure from data starting at offset; the remaining length must equal the
		/// marshaled size exactly. Example: a 12-byte array with offset 4 fits an 8-byte struct,
		/// and with offset 0 it is rejected.
		/// </summary>
		public static bool TryFillStruct<T>(byte[] data, ref T structure, int offset = 0) where T : struct
		{
			try
			{
				var size = Marshal.SizeOf(structure);
				if (size != (data.Length - offset))
				{
					Logger.LogError(string.Format(StringTable.StructSizeMismatchFormat(), size, data.Length - offset, offset));
					return false;
				}

				var pointer = Marshal.AllocHGlobal(size);

				Marshal.Copy(data, offset, pointer, size);
				// structure.GetType() on the boxed value is T itself, so PtrToStructure builds a
				// T.
				structure = (T)Marshal.PtrToStructure(pointer, structure.GetType());
				Marshal.FreeHGlobal(pointer);

				return true;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return false;
			}
		}
		/// <summary>
		/// Like TryFillStruct but builds a new T; failed reports a size mismatch or exception, and
		/// the return is default(T) in both cases.
		/// </summary>
		public static T ReadStructChecked<T>(byte[] data, out bool failed, int offset = 0) where T : struct
		{
			try
			{
				var structure = new T();

				var size = Marshal.SizeOf(structure);
				if (size != (data.Length - offset))
				{
					Logger.LogError(string.Format(StringTable.StructSizeMismatchFormat(), size, (data.Length - offset), offset));
					failed = true;
					return default(T);
				}

				var pointer = Marshal.AllocHGlobal(size);

				Marshal.Copy(data, offset, pointer, size);
				structure = (T)Marshal.PtrToStructure(pointer, structure.GetType());
				Marshal.FreeHGlobal(pointer);

				failed = false;
				return structure;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				failed = true;
				return default(T);
			}
		}
		/// <summary>
		/// Discards the failure flag, so a failed read cannot be told apart from a struct that
		/// really holds default values.
		/// </summary>
		public static T ReadStruct<T>(byte[] data, int offset = 0) where T : struct
		{
			return CoreHelpers.ReadStructChecked<T>(data, out bool _, offset);
		}
		/// <summary>
		/// Compares the marshaled bytes of the two values, padding included; if either cannot be
		/// marshaled, the result is false.
		/// </summary>
		public static bool StructsEqual<T>(T first, T second) where T : struct
		{
			var firstBytes = CoreHelpers.StructToBytes(first);
			var secondBytes = CoreHelpers.StructToBytes(second);

			if (firstBytes == null || secondBytes == null)
				return false;

			if (firstBytes.Length != secondBytes.Length)
			{
				Logger.LogError(StringTable.StructLengthMismatch());
				return false;
			}

			for (int i = 0; i < firstBytes.Length; i++)
			{
				if (firstBytes[i] != secondBytes[i])
					return false;
			}

			return true;
		}
		/// <summary>
		/// Returns the marshaled size, or null with the exception logged when the object cannot be
		/// marshaled.
		/// </summary>
		public static int? SizeOfOrNull(object structure)
		{
			try
			{
				return Marshal.SizeOf(structure);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return default(int?);
			}
		}
		/// <summary>
		/// Maps failure to 0, so a 0 result means either failure or a zero size.
		/// </summary>
		public static int SizeOf(object structure)
		{
			int? size = SizeOfOrNull(structure);
			if (!size.HasValue)
				return 0;

			return size.Value;
		}
		/// <summary>
		/// Reports at info level, not as an error, when the size is unknown or differs from
		/// expectedSize; true only on an exact match.
		/// </summary>
		public static bool CheckSize(object structure, string name, uint expectedSize, bool log = true)
		{
			int? size = SizeOfOrNull(structure);
			if (!size.HasValue)
			{
				Logger.LogInfo(StringTable.SizeUnknownPrefix() + name + StringTable.GetString63());
				return false;
			}

			if (size.Value != expectedSize)
			{
				Logger.LogInfo(string.Format(StringTable.SizeMismatchFormat(), name, size.Value, expectedSize));
				return false;
			}

			return true;
		}
		/// <summary>
		/// Serializes with protobuf-net into a byte array; the model is configured before the first
		/// use. Null values return null, and logging is controlled by logNull.
		/// </summary>
		public static byte[] ProtoSerialize<T>(T value, bool logNull = true) where T : new()
		{
			if (value == null)
			{
				if (logNull)
					Logger.LogInvalidArgument();

				return null;
			}

			EnsureProtoConfigured();

			try
			{
				using (var stream = new MemoryStream())
				{
					Serializer.Serialize(stream, value);
					return stream.ToArray();
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Returns default(T) for null input and for any deserialization failure, so the two cannot
		/// be told apart; use ProtoTryDeserialize when that matters.
		/// </summary>
		public static T ProtoDeserialize<T>(byte[] data, bool logNull = true) where T : new()
		{
			if (data == null)
			{
				if (logNull)
					Logger.LogInvalidArgument();

				return default(T);
			}

			EnsureProtoConfigured();

			try
			{
				using (MemoryStream stream = new MemoryStream(data))
				{
					return Serializer.Deserialize<T>(stream);
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return default(T);
			}
		}
		public static T ProtoTryDeserialize<T>(byte[] data, out bool success, bool logNull = true) where T : new()
		{
			success = false;

			if (data == null)
			{
				if (logNull)
					Logger.LogInvalidArgument();

				return default(T);
			}

			EnsureProtoConfigured();

			try
			{
				using (MemoryStream stream = new MemoryStream(data))
				{
					var result = Serializer.Deserialize<T>(stream);

					// success is set only after Deserialize returns, so any exception leaves it
					// false.
					success = true;

					return result;
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return default(T);
			}
		}
		/// <summary>
		/// Reads count bytes starting at index in data, for payloads embedded after a header.
		/// </summary>
		public static T ProtoDeserializeRange<T>(byte[] data, int index, int count, bool logNull = true) where T : new()
		{
			if (data == null)
			{
				if (logNull)
					Logger.LogInvalidArgument();

				return default(T);
			}

			EnsureProtoConfigured();

			try
			{
				using (MemoryStream stream = new MemoryStream(data, index, count))
				{
					return Serializer.Deserialize<T>(stream);
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return default(T);
			}
		}

		/// <summary>
		/// Set once and never cleared, so configuration happens at most once per process, even when
		/// it throws.
		/// </summary>
		static bool protoConfigured = false;
		public static void EnsureProtoConfigured()
		{
			if (protoConfigured)
				return;

			try
			{
				// The handler is attached before any type is added, so every type that gets
				// default behaviour applied afterward has all of its fields marked required
				// (always written) and has lists replaced rather than appended to on deserialize.
				RuntimeTypeModel.Default.AfterApplyDefaultBehaviour += (sender, e) => { foreach (ValueMember member in e.MetaType.GetFields()) { member.IsRequired = true; member.OverwriteList = true; } };
				// Vector types are added with default behaviour off and only their named members
				// mapped, in the order given here, which sets their field numbers.
				RuntimeTypeModel.Default.Add(typeof(Vector2), false).Add(StringTable.VectorMemberX(), StringTable.VectorMemberY());
				RuntimeTypeModel.Default.Add(typeof(Vector3), false).Add(StringTable.VectorMemberX(), StringTable.VectorMemberY(), StringTable.VectorMemberZ());
				RuntimeTypeModel.Default.Add(typeof(Vector4), false).Add(StringTable.VectorMemberX(), StringTable.VectorMemberY(), StringTable.VectorMemberZ(), StringTable.VectorMemberW());
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}

			// Set even after a failure, so later calls do not retry and run with whatever part of
			// the model was built.
			protoConfigured = true;
		}
		/// <summary>
		/// Produces exactly length bytes, with the unused tail left zero. Null text gives an
		/// all-zero buffer. Text longer than length bytes in UTF-8 is either truncated or refused with
		/// null, depending on truncate.
		/// </summary>
		public static byte[] ToUtf8BytesFixed(string text, int length, bool truncate)
		{
			try
			{
				var buffer = new byte[length];
				if (text == null)
					return buffer;

				if (Encoding.UTF8.GetByteCount(text) > length)
				{
					if (truncate)
					{
						Logger.LogWarning(StringTable.StringTooLongPrefix() + text + StringTable.TruncatedSuffix());
						// Each char takes at least one byte, so the cut starts at no more than
						// length chars and shrinks until the encoded prefix fits. Example: "aéé"
						// with length 4 encodes to 5 bytes; cut 3 is still 5 bytes and cut 2
						// ("aé") is 3, which fits.
						int cut = Math.Min(text.Length, length);
						while (cut > 0 && Encoding.UTF8.GetByteCount(text.Substring(0, cut)) > length)
							cut--;
						// Drops a trailing high surrogate so the cut does not split a surrogate
						// pair.
						if (cut > 0 && char.IsHighSurrogate(text[cut - 1]))
							cut--;
						text = text.Substring(0, cut);
					}
					else
					{
						Logger.LogError(StringTable.StringTooLongPrefix() + text);
						return null;
					}
				}

				byte[] encoded = Encoding.UTF8.GetBytes(text);

				for (int i = 0; i < encoded.Length; i++)
					buffer[i] = encoded[i];

				return buffer;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Decodes the whole buffer as UTF-8 and returns the text before the first NUL char, or all
		/// of it if none is present; null input gives null without logging.
		/// </summary>
		public static string ReadCString(byte[] data)
		{
			if (data == null)
				return null;

			try
			{
				string text = Encoding.UTF8.GetString(data, 0, data.Length);
				if (text == null)
					return null;

				for (int i = 0; i < text.Length; i++)
				{
					if (text[i] == 0)
						return text.Substring(0, i);
				}

				return text;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Serializes with Newtonsoft.Json default settings; returns null if serialization throws.
		/// </summary>
		public static string ToJson<T>(T value)
		{
			try
			{
				return JsonConvert.SerializeObject(value);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// On failure, verbose logs the offending JSON between header and footer lines plus the
		/// exception, while the default logs a single error line. JSON text "null" parses
		/// successfully to default(T).
		/// </summary>
		public static T FromJson<T>(string json, out bool success, bool verbose = false, bool unused = false)
		{
			try
			{
				var result = JsonConvert.DeserializeObject<T>(json);

				success = true;
				return result;
			}
			catch (Exception ex)
			{
				success = false;

				if (verbose)
				{
					Logger.LogInfo(StringTable.JsonParseFailedHeader());
					Logger.LogInfo(json);
					Logger.LogInfo(StringTable.JsonParseFailedFooter());
					Logger.LogException(ex);
				}
				else
					Logger.LogError(StringTable.JsonParseFailed());

				return default(T);
			}
		}
		/// <summary>
		/// Returns null both on parse failure and when the JSON itself is null.
		/// </summary>
		public static T FromJsonOrDefault<T>(string json, bool verbose = false, bool unused = false) where T : class
		{
			var result = CoreHelpers.FromJson<T>(json, out bool success, verbose, false);
			if (!success)
				return default(T);

			return result;
		}
		/// <summary>
		/// Produces UTF-8 JSON bytes with no terminator and no leading gap.
		/// </summary>
		public static byte[] ToJsonBytes<T>(T value)
		{
			try
			{
				if (value == null)
				{
					Logger.LogInvalidArgument();
					return null;
				}

				string json = JsonConvert.SerializeObject(value);
				if (json == null)
					return null;

				return ToUtf8Bytes(json);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Puts offset zero bytes before the JSON; offset must be positive, or
		/// ToUtf8BytesWithOffset returns null. FromJsonBytesAt with the same offset reads the
		/// result back.
		/// </summary>
		public static byte[] ToJsonBytesPadded<T>(T value, int offset)
		{
			try
			{
				if (value == null)
				{
					Logger.LogInvalidArgument();
					return null;
				}

				string json = JsonConvert.SerializeObject(value);
				if (json == null)
					return null;

				return CoreHelpers.ToUtf8BytesWithOffset(json, offset, false);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Decodes the whole array as UTF-8 JSON; null input, a decode failure or a parse failure
		/// gives null.
		/// </summary>
		public static T FromJsonBytes<T>(byte[] data) where T : class
		{
			if (data == null)
			{
				Logger.LogInvalidArgument();
				return default(T);
			}

			try
			{
				var json = FromUtf8Bytes(data);
				if (json == null)
					return default(T);

				return JsonConvert.DeserializeObject<T>(json);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return default(T);
			}
		}
		/// <summary>
		/// Skips offset leading bytes and parses the rest; offset 0 goes to FromJsonBytes, and an
		/// offset beyond the array fails the range check in FromUtf8BytesRange, which gives null.
		/// </summary>
		public static T FromJsonBytesAt<T>(byte[] data, int offset) where T : class
		{
			if (data == null)
			{
				Logger.LogInvalidArgument();
				return default(T);
			}
			if (offset < 0)
			{
				Logger.LogInvalidArgument();
				return default(T);
			}

			if (offset == 0)
				return FromJsonBytes<T>(data);

			try
			{
				var json = FromUtf8BytesRange(data, offset, data.Length - offset);
				if (json == null)
					return default(T);

				return JsonConvert.DeserializeObject<T>(json);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return default(T);
			}
		}
		/// <summary>
		/// For structs, where default(T) is a valid value, success separates real results from
		/// failures.
		/// </summary>
		public static T TryFromJsonBytes<T>(byte[] data, out bool success) where T : struct
		{
			if (data == null)
			{
				Logger.LogInvalidArgument();
				success = false;
				return default(T);
			}

			try
			{
				var json = FromUtf8Bytes(data);
				if (json == null)
				{
					success = false;
					return default(T);
				}

				// success is set before parsing, but a parse exception lands in the catch block,
				// which resets it to false.
				success = true;
				return JsonConvert.DeserializeObject<T>(json);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				success = false;
				return default(T);
			}
		}
		/// <summary>
		/// Offset counterpart of TryFromJsonBytes, with the same rules as FromJsonBytesAt.
		/// </summary>
		public static T TryFromJsonBytesAt<T>(byte[] data, int offset, out bool success) where T : struct
		{
			if (data == null)
			{
				Logger.LogInvalidArgument();
				success = false;
				return default(T);
			}
			if (offset < 0)
			{
				Logger.LogInvalidArgument();
				success = false;
				return default(T);
			}

			if (offset == 0)
				return CoreHelpers.TryFromJsonBytes<T>(data, out success);

			try
			{
				var json = FromUtf8BytesRange(data, offset, data.Length - offset);
				if (json == null)
				{
					success = false;
					return default(T);
				}

				success = true;
				return JsonConvert.DeserializeObject<T>(json);
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				success = false;
				return default(T);
			}
		}

		#region ALPHANUMERICAL

		/// <summary>
		/// Writes number in the base given by the length of StringTable.BaseAlphabet(), most
		/// significant digit first; the alphabet's first character stands for zero.
		/// </summary>
		public static string EncodeBase(ulong number)
		{
			char[] alphabet = StringTable.BaseAlphabet().ToCharArray();

			int radix = alphabet.Length;
			StringBuilder builder = new StringBuilder();

			ulong remaining = number;
			// The do-while emits at least one digit, so 0 encodes as a single alphabet[0] rather
			// than as an empty string.
			do
			{
				ulong digit = (remaining % (ulong)radix);
				remaining /= (ulong)radix;

				builder.Insert(0, alphabet[digit]);
			} while (remaining != 0);

			return builder.ToString();
		}

		/// <summary>
		/// Inverse of EncodeBase. Null is logged and gives null, an empty string gives 0, and any
		/// character not in the alphabet is logged and gives null.
		/// </summary>
		public static ulong? DecodeBase(string text)
		{
			if (text == null)
			{
				Logger.LogInvalidArgument();
				return default(ulong?);
			}

			if (text.Length == 0)
				return 0;

			ulong result = 0;
			int radix = StringTable.BaseAlphabet().Length;

			ulong multiplier = 1;

			// Walks from the last character, multiplying the place value by the radix at each
			// step; with radix r, two characters at alphabet indexes 1 and 2 give 1 * r + 2.
			for (int i = text.Length - 1; i >= 0; i--)
			{
				int digit = StringTable.BaseAlphabet().IndexOf(text[i]);
				if (digit < 0)
				{
					Logger.LogError(string.Format(StringTable.InvalidBaseCharFormat(), text[i], (int)text[i], text));
					return default(ulong?);
				}

				result = result + (multiplier * (ulong)digit);
				multiplier = multiplier * (ulong)radix;
			}

			return result;
		}

		#endregion

		#region BYTES

		/// <summary>
		/// Always returns the most significant byte first, whatever the platform's byte order.
		/// Example: 0x01020304 gives {1, 2, 3, 4}.
		/// </summary>
		public static byte[] IntToBytes(int value)
		{
			ByteUnion union = (ByteUnion)value;

			// On little-endian hardware, offset 3 (HighestByte) holds the most significant byte,
			// so reversing the union's bytes gives big-endian order.
			if (BitConverter.IsLittleEndian)
				return new byte[4] { union.HighestByte, union.ThirdByte, union.SecondByte, union.LowestByte };

			return new byte[4] { union.LowestByte, union.SecondByte, union.ThirdByte, union.HighestByte };
		}
		/// <summary>
		/// Inverse of IntToBytes: reads four bytes, most significant first; input that is null or
		/// not exactly 4 bytes is logged and gives 0.
		/// </summary>
		public static int BytesToInt(byte[] data)
		{
			if (data == null)
			{
				Logger.LogInvalidArgument();
				return 0;
			}

			if (data.Length != 4)
			{
				Logger.LogError(StringTable.InvalidIntByteLength() + data.Length.ToString());
				return 0;
			}

			var union = new ByteUnion();

			// Fills the union's bytes in the reverse of their memory order, so that IntValue reads
			// the array as a big-endian number.
			if (BitConverter.IsLittleEndian)
			{
				union.HighestByte = data[0];
				union.ThirdByte = data[1];
				union.SecondByte = data[2];
				union.LowestByte = data[3];
			}
			else
			{
				union.LowestByte = data[0];
				union.SecondByte = data[1];
				union.ThirdByte = data[2];
				union.HighestByte = data[3];
			}

			return union.IntValue;
		}

		#endregion

		/// <summary>
		/// Treats a file as binary if any of its first 1000 decoded characters is a control
		/// character outside NUL, backspace through carriage return, and substitute and above; an
		/// empty file counts as text.
		/// </summary>
		public static bool IsBinaryFile(string path)
		{
			try
			{
				FileInfo info = new FileInfo(path);
				if (info.Length == 0)
					return false;

				using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
				{
					using (StreamReader reader = new StreamReader(stream))
					{
						// StreamReader decodes the bytes (UTF-8 unless a byte order mark says
						// otherwise), so the count is in characters, not bytes.
						long checkedCount = 0;
						int character;
						while ((character = reader.Read()) != -1)
						{
							if (checkedCount >= 1000)
								break;

							if (isControlChar(character))
								return true;

							checkedCount++;
						}
					}
				}

				return false;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				// Any failure, including a missing or unreadable file, reports the file as binary.
				return true;
			}
		}
		/// <summary>
		/// Flags 1 to 7 and 14 to 25; NUL, 8 to 13 (backspace, tab, line feed, vertical tab, form
		/// feed, carriage return) and 26 and above pass.
		/// </summary>
		static bool isControlChar(int character)
		{
			return ((character > ControlChars.Null) && (character < ControlChars.Backspace)) || ((character > ControlChars.CarriageReturn) && (character < ControlChars.Substitute));
		}

		/// <summary>
		/// Returns the current directory normalized by PathHelper, or null on failure.
		/// </summary>
		public static string GetWorkingDirectory()
		{
			try
			{
				return PathHelper.Normalize(Directory.GetCurrentDirectory());
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Changes the process-wide current directory, then reads it back through
		/// GetWorkingDirectory to confirm the change; a mismatch is logged and gives false.
		/// </summary>
		public static bool SetWorkingDirectory(string path)
		{
			if (CardUtil.IsNullOrEmpty(path))
			{
				Logger.LogInvalidArgument();
				return false;
			}

			try
			{
				Directory.SetCurrentDirectory(path);

				if (!CardUtil.AreEqual(path, GetWorkingDirectory()))
				{
					Logger.LogError(StringTable.WorkingDirectoryNotSet());
					return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Turns the assembly's CodeBase URI into a local path: it unescapes %-encoded characters,
		/// takes the directory part and normalizes it.
		/// </summary>
		public static string GetExecutableDirectory()
		{
			try
			{
				UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);

				return PathHelper.Normalize(Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)));
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Points the working directory at the executable's directory; true if it already matched
		/// or the change succeeded, false if either directory cannot be found.
		/// </summary>
		public static bool SyncWorkingDirectory()
		{
			var executableDirectory = GetExecutableDirectory();
			if (CardUtil.IsNullOrEmpty(executableDirectory))
				return false;

			var workingDirectory = GetWorkingDirectory();
			if (CardUtil.IsNullOrEmpty(workingDirectory))
				return false;

			if (CardUtil.AreEqual(workingDirectory, executableDirectory))
				return true;

			return SetWorkingDirectory(executableDirectory);
		}

		/// <summary>
		/// Caches the result of the first IsLiveEnvironment call for the life of the process.
		/// </summary>
		static bool? isLiveEnvironment = null;
		/// <summary>
		/// The log flag only has an effect on the first call; later calls return the cached result
		/// without logging.
		/// </summary>
		public static bool IsLiveEnvironment(bool log)
		{
			if (isLiveEnvironment.HasValue)
				return isLiveEnvironment.Value;

			try
			{
				// The environment counts as not live only when MainScreen's type name equals
				// StringTable.DevelopmentTypeName(); any exception falls back to live.
				if (CardUtil.AreEqual(typeof(App.Layouts.MainScreen).Name, StringTable.DevelopmentTypeName()))
				{
					if (log)
						Logger.LogInfo(StringTable.NotLiveMessage());

					isLiveEnvironment = false;
					return false;
				}

				isLiveEnvironment = true;
				return true;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				isLiveEnvironment = true;
				return true;
			}
		}

		#region DEBUGNULL

		/// <summary>
		/// Logs the name of T when value is null and returns false; the attribute makes the
		/// debugger step over this method. A non-nullable value type always passes.
		/// </summary>
		[DebuggerStepThrough]
		public static bool RequireNotNull<T>(T value)
		{
			if (value == null)
			{
				Logger.LogError(string.Format(StringTable.NullValueFormat(), typeof(T)));
				return false;
			}
			return true;
		}

		#endregion

		/// <summary>
		/// Overlays an int with its four bytes at offsets 0 to 3; the byte names describe
		/// significance only on little-endian hardware.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		struct ByteUnion
		{
			[FieldOffset(0)]
			public int IntValue;

			[FieldOffset(0)]
			public byte LowestByte;

			[FieldOffset(1)]
			public byte SecondByte;

			[FieldOffset(2)]
			public byte ThirdByte;

			[FieldOffset(3)]
			public byte HighestByte;

			public ByteUnion(int value)
			{
				// All overlapping fields must be assigned before the constructor ends, so the
				// bytes are zeroed first and then IntValue sets the real contents.
				this.LowestByte = this.SecondByte = this.ThirdByte = this.HighestByte = 0;
				this.IntValue = value;
			}

			public static implicit operator int(ByteUnion union)
			{
				return union.IntValue;
			}
			public static implicit operator ByteUnion(int value)
			{
				return new ByteUnion(value);
			}
		}

		/// <summary>
		/// Bounds used by isControlChar, compared as exclusive limits.
		/// </summary>
		static class ControlChars
		{
			public static char Null = (char)0;
			public static char Backspace = (char)8;

			public static char CarriageReturn = (char)13;
			public static char Substitute = (char)26;
		}
	}

	/// <summary>
	/// The shared random draws under the names the game calls them by.
	/// </summary>
	public static class bD
	{
		/// <summary>
		/// Forwards to the shared locked generator: a non-negative int below int.MaxValue.
		/// </summary>
		public static int B() => CoreHelpers.RandomInt();
		/// <summary>
		/// Gives 0 through maxValue - 1; a zero maxValue gives 0, and a negative one is logged and
		/// also gives 0.
		/// </summary>
		public static int a(int maxValue) => CoreHelpers.RandomBelow(maxValue);
	}
}
