/*
 * Turns byte arrays and strings into text tokens and back. Sealing signs a copy through
 * SignatureVerifier, zlib-compresses it, Base64-encodes it and swaps '+', '/' and '=' for '-', '.'
 * and '_'; opening runs the same steps in reverse: FromUrlSafe, Base64 decode, inflate, then
 * verify. Other methods leave out the signing, the compression or the text step, or work on a
 * slice of a buffer, placing zero bytes ahead of the data and verifying only what follows them.
 * Most public methods report failure by logging through ErrorLogger and returning null or false
 * rather than throwing. The text variants can add a trailing zero byte, and the opening side
 * checks for it and strips it.
 */
using Ionic.Zlib;
using System;
using System.IO;
using System.Text;
namespace App.Packing {
	public static class PayloadCodec {
		/// <summary>
		/// Order of work: copy, sign, compress, Base64, URL-safe swap; OpenBytes undoes it. Empty
		/// data and a missing key are rejected before the try, and any exception inside it becomes
		/// null.
		/// </summary>
		public static string SealBytes(string key, byte[] data, bool nullTerminated = true) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (data == null || data.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			try {
				// Signing works on this private copy, so the caller's array stays exactly as
				// passed.
				byte[] array = new byte[data.Length];
				Buffer.BlockCopy(data, 0, array, 0, data.Length);
				if (!SignatureVerifier.Sign(key, array, 0)) {
					ErrorLogger.LogError(StringResources.StringTable.SignFailedText());
					return null;
				}
				// Compression comes after signing, so any reader must inflate before it can
				// verify.
				byte[] array2 = Compress(array);
				if (array2 == null || array2.Length <= 0) {
					ErrorLogger.LogError(StringResources.StringTable.CompressFailedText());
					return null;
				}
				array = null;
				string text = Convert.ToBase64String(array2);
				if (text == null) {
					ErrorLogger.LogError(StringResources.StringTable.EncodeFailedText());
					return null;
				}
				// For example, Base64 "ab+/cd==" leaves here as "ab-.cd__".
				return ToUrlSafe(text);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// A null from ToUtf8Bytes is passed straight back with no further log here; nullTerminated
		/// goes to the helper.
		/// </summary>
		public static string SealText(string key, string text, bool nullTerminated = true) {
			byte[] array = CoreHelpers.ToUtf8Bytes(text, nullTerminated);
			if (array == null) {
				return null;
			}
			return SealBytes(key, array, nullTerminated);
		}

		public static string SealAsciiText(string key, string text, bool nullTerminated = true) {
			try {
				// With nullTerminated, the extra zero byte at the end of the array is the terminator
				// that OpenText and VerifyDecodeText check for and strip. Characters outside ASCII
				// are turned into '?' by Encoding.ASCII.
				byte[] array = new byte[text.Length + (nullTerminated ? 1 : 0)];
				Encoding.ASCII.GetBytes(text, 0, text.Length, array, 0);
				return SealBytes(key, array, nullTerminated);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// Encodes without signing or compressing. DecodeUrlSafe is its inverse.
		/// </summary>
		public static string EncodeBytes(byte[] data) {
			if (data == null || data.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			try {
				string text = Convert.ToBase64String(data);
				if (text == null) {
					ErrorLogger.LogError(StringResources.StringTable.EncodeFailedText());
					return null;
				}
				return ToUrlSafe(text);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		public static string EncodeText(string text) {
			// Always passes true for the helper's flag, whatever the caller wants.
			byte[] array = CoreHelpers.ToUtf8Bytes(text, true);
			if (array == null) {
				return null;
			}
			return EncodeBytes(array);
		}

		public static string EncodeAscii(string text) {
			try {
				// The array is one byte longer than the text, so a zero byte follows the ASCII
				// characters; "hi" becomes three bytes.
				byte[] array = new byte[text.Length + 1];
				Encoding.ASCII.GetBytes(text, 0, text.Length, array, 0);
				return EncodeBytes(array);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// Swaps the three Base64 characters that are awkward in URLs. "a+b/c==" becomes "a-b.c__".
		/// Null comes back as null without a log.
		/// </summary>
		public static string ToUrlSafe(string text) {
			if (text == null) {
				return null;
			}
			// Each swap is guarded by a Contains check against a string-table entry. The Replace
			// itself is character-based.
			if (text.Contains(StringResources.StringTable.PlusText())) {
				text = text.Replace('+', '-');
			}
			if (text.Contains(StringResources.StringTable.GetString48())) {
				text = text.Replace('/', '.');
			}
			if (text.Contains(StringResources.StringTable.EqualsText())) {
				text = text.Replace('=', '_');
			}
			return text;
		}

		/// <summary>
		/// Inverse of ToUrlSafe. It must run before Convert.FromBase64String, which throws
		/// FormatException on '-', '.' or '_'.
		/// </summary>
		public static string FromUrlSafe(string text) {
			if (text == null) {
				return null;
			}
			if (text.Contains(StringResources.StringTable.MinusText())) {
				text = text.Replace('-', '+');
			}
			if (text.Contains(StringResources.StringTable.GetString39())) {
				text = text.Replace('.', '/');
			}
			if (text.Contains(StringResources.StringTable.UnderscoreText())) {
				text = text.Replace('_', '=');
			}
			return text;
		}

		public static byte[] OpenBytes(string key, string encoded) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (StringGuard.IsNullOrEmpty(encoded)) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			try {
				// Malformed Base64 throws FormatException here. The catch below turns it into
				// null.
				byte[] array = Convert.FromBase64String(FromUrlSafe(encoded));
				if (array == null || array.Length <= 0) {
					ErrorLogger.LogError(StringResources.StringTable.DecodeFailedText());
					return null;
				}
				// Inflating must come before verifying, because sealing signed the uncompressed
				// bytes.
				byte[] array2 = Decompress(array);
				if (array2 == null || array2.Length <= 0) {
					ErrorLogger.LogError(StringResources.StringTable.InflateFailedText());
					return null;
				}
				array = null;
				// On success the same decompressed buffer that was verified is returned.
				if (!SignatureVerifier.Verify(key, array2)) {
					ErrorLogger.LogError(StringResources.StringTable.VerifyFailedText());
					return null;
				}
				return array2;
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// With nullTerminated, the last byte must be zero and is dropped before UTF-8 decoding.
		/// Bytes 'h','i',0 give "hi", while 'h','i' fail with a missing-terminator log. Without the
		/// flag, every byte is decoded.
		/// </summary>
		public static string OpenText(string key, string encoded, bool nullTerminated = true) {
			byte[] array = OpenBytes(key, encoded);
			if (array == null) {
				return null;
			}
			if (nullTerminated) {
				if (array.Length < 1) {
					ErrorLogger.LogError(StringResources.StringTable.TooShortText());
					return null;
				}
				if (array[array.Length - 1] != 0) {
					ErrorLogger.LogError(StringResources.StringTable.MissingTerminatorText());
					return null;
				}
			}
			try {
				return Encoding.UTF8.GetString(array, 0, array.Length - (nullTerminated ? 1 : 0));
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// Decodes and inflates like OpenBytes, but takes no key and does no signature check.
		/// </summary>
		public static byte[] UnpackBytes(string text) {
			if (StringGuard.IsNullOrEmpty(text)) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			try {
				byte[] array = Convert.FromBase64String(FromUrlSafe(text));
				if (array == null || array.Length <= 0) {
					ErrorLogger.LogError(StringResources.StringTable.DecodeFailedText());
					return null;
				}
				byte[] array2 = Decompress(array);
				if (array2 == null || array2.Length <= 0) {
					ErrorLogger.LogError(StringResources.StringTable.InflateFailedText());
					return null;
				}
				return array2;
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// Decodes every byte, so a trailing zero byte from the sender stays in the string as '\0'.
		/// </summary>
		public static string UnpackText(string encoded) {
			byte[] array = UnpackBytes(encoded);
			if (array == null) {
				return null;
			}
            try {
				return Encoding.UTF8.GetString(array, 0, array.Length);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// Cleans user-typed Base32 before decoding: it upper-cases letters, maps look-alike
		/// characters and drops anything outside the alphabet.
		/// </summary>
		public static string NormalizeBase32(string input) {
			if (input == null) {
				ErrorLogger.LogBadArgument(null);
				return null;
			}
			// The result starts from this string-table value, and each accepted character is
			// appended to it.
			string text = StringResources.StringTable.GetString17();
			for (int num = 0; num < input.Length; num++) {
				char c = input[num];
				if (c >= 'a' && c <= 'z') {
					// This shifts a–z to upper case by subtracting 97 and adding 65. For example,
					// 'q' (113) becomes 81, 'Q'.
					c = (char)(c - 97 + 65);
				}
				// This runs after upper-casing, so '1', 'l' and 'L' all become 'I'.
				if (c == '1' || c == 'L') {
					c = 'I';
				}
				// A character is kept only if it equals one of the first 32 Alphabet entries.
				// Setting i to 32 ends the scan after the first match, so each character is
				// appended at most once. Characters that match nothing, such as separators absent
				// from the alphabet, are silently dropped.
				for (int i = 0; i < 32; i++) {
					if (c == Base32Codec.Alphabet[i]) {
						text += c.ToString();
						i = 32;
					}
				}
			}
			return text;
		}

		/// <summary>
		/// This is the Base32 counterpart of OpenBytes: normalize, decode, inflate, verify. Like
		/// OpenBytes, it inflates before verifying.
		/// </summary>
		public static byte[] OpenBase32(string key, string encoded) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (encoded == null || StringGuard.IsNullOrEmpty(encoded)) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			string text = NormalizeBase32(encoded);
			// Normalizing yields nothing usable when no character matched. In that case the method
			// returns null without a log of its own.
			if (StringGuard.IsNullOrEmpty(text)) {
				return null;
			}
			byte[] array = null;
			try {
				array = Base32Codec.Decode(text);
			} catch (Exception ex) {
				// A throwing decode is logged here, and the empty-result check below logs again,
				// so one failure writes two entries.
				ErrorLogger.LogException(ex, null);
			}
			if (array == null || array.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.Base32DecodeFailedText());
				return null;
			}
			// Decompress logs its own exception, and this check logs a second message.
			byte[] array2 = Decompress(array);
			if (array2 == null || array2.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.DecompressFailedText());
				return null;
			}
			if (!SignatureVerifier.Verify(key, array2)) {
				ErrorLogger.LogError(StringResources.StringTable.VerifyFailedText());
				return null;
			}
			return array2;
		}

		/// <summary>
		/// Works like SealBytes without the compression step. VerifyDecodeBytes is its inverse.
		/// </summary>
		public static string SignAndEncode(string key, byte[] data) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (data == null || data.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			try {
				byte[] array = new byte[data.Length];
				Buffer.BlockCopy(data, 0, array, 0, data.Length);
				if (!SignatureVerifier.Sign(key, array, 0)) {
					ErrorLogger.LogError(StringResources.StringTable.SignFailedText());
					return null;
				}
                string text = Convert.ToBase64String(array);
				if (text == null) {
					ErrorLogger.LogError(StringResources.StringTable.EncodeFailedText());
					return null;
				}
				return ToUrlSafe(text);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		public static string SignAsciiText(string key, string text) {
			try {
				// The trailing zero byte here is the terminator that VerifyDecodeText insists on.
				byte[] array = new byte[text.Length + 1];
				Encoding.ASCII.GetBytes(text, 0, text.Length, array, 0);
				return SignAndEncode(key, array);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// Verifies the raw Base64-decoded bytes directly, with no inflate step, matching
		/// SignAndEncode.
		/// </summary>
		public static byte[] VerifyDecodeBytes(string key, string encoded) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (StringGuard.IsNullOrEmpty(encoded)) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			try {
				byte[] array = Convert.FromBase64String(FromUrlSafe(encoded));
				if (array == null || array.Length <= 0) {
					ErrorLogger.LogError(StringResources.StringTable.DecodeFailedText());
					return null;
				}
				if (!SignatureVerifier.Verify(key, array)) {
					ErrorLogger.LogError(StringResources.StringTable.VerifyFailedText());
					return null;
				}
				return array;
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// Unlike OpenText, the terminator is always required here. The final zero byte must be
		/// present and is removed before UTF-8 decoding.
		/// </summary>
		public static string VerifyDecodeText(string key, string encoded) {
			byte[] array = VerifyDecodeBytes(key, encoded);
			if (array == null) {
				return null;
			}
			if (array.Length < 1) {
				ErrorLogger.LogError(StringResources.StringTable.TooShortText());
				return null;
			}
			if (array[array.Length - 1] != 0) {
				ErrorLogger.LogError(StringResources.StringTable.MissingTerminatorText());
				return null;
			}
			try {
				return Encoding.UTF8.GetString(array, 0, array.Length - 1);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// Only Convert.ToBase64String sits in the try. ToUrlSafe runs after it and returns the
		/// final token.
		/// </summary>
		public static string ToBase64Text(byte[] data) {
			if (data == null || data.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			string text;
			try {
				text = Convert.ToBase64String(data);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
			return ToUrlSafe(text);
		}

		/// <summary>
		/// Converts the text to ASCII bytes through CoreHelpers, passing false for the helper's
		/// flag, and then encodes them with ToBase64Text.
		/// </summary>
		public static string ReencodeText(string text) {
			if (text == null || text.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyStringText());
				return null;
			}
			byte[] array = CoreHelpers.ToAsciiBytes(text, false);
			if (array == null || array.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.ConversionFailedText());
				return null;
			}
			return ToBase64Text(array);
		}

		/// <summary>
		/// Inverse of ToBase64Text and EncodeBytes. Base64 decoding skips whitespace, so an input
		/// of spaces decodes to an empty array. That array is logged but still returned, not null.
		/// </summary>
		public static byte[] DecodeUrlSafe(string encoded) {
			if (encoded == null || encoded.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			string text = FromUrlSafe(encoded);
			byte[] array;
			try {
				array = Convert.FromBase64String(text);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
			if (array == null || array.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.DecodedEmptyText());
				return array;
			}
			return array;
		}

		/// <summary>
		/// Rejects an empty decode result, then turns the bytes into text with
		/// CoreHelpers.FromAsciiBytes.
		/// </summary>
		public static string DecodeUrlSafeText(string encoded) {
			if (encoded == null || encoded.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyStringText());
				return null;
			}
			byte[] array = DecodeUrlSafe(encoded);
			if (array == null || array.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.ConversionFailedText());
				return null;
			}
			return CoreHelpers.FromAsciiBytes(array, false);
		}

		/// <summary>
		/// Signs through ProtectBytes at offset 0, then compresses, and returns raw compressed
		/// bytes rather than text. InflateVerified reverses this.
		/// </summary>
		public static byte[] OpenSignedBytes(string key, byte[] data, bool nullTerminated = true) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
                return null;
			}
			if (data == null || data.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			byte[] array = ProtectBytes(key, data, 0);
			if (array == null) {
				// ProtectBytes has already logged the reason, so nothing more is logged here.
				return null;
			}
			byte[] array2 = Compress(array);
			if (array2 == null || array2.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.CompressFailedText());
				return null;
			}
			return array2;
		}

		/// <summary>
		/// The try also covers the checks after Compress, although Compress catches its own
		/// exceptions.
		/// </summary>
		public static byte[] CompressBytes(byte[] data, bool nullTerminated = true) {
			if (data == null || data.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			try {
				byte[] array = Compress(data);
				if (array == null || array.Length <= 0) {
					ErrorLogger.LogError(StringResources.StringTable.CompressFailedText());
					return null;
                }
				return array;
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// Each failure, whether empty input or failed inflation, is logged once here with its own
		/// message.
		/// </summary>
		public static byte[] InflateBytes(byte[] data) {
			if (data == null || data.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			byte[] array = Decompress(data);
			if (array == null || array.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.DecompressFailedText());
				return null;
			}
			return array;
		}

		/// <summary>
		/// Despite the decode/inflate wording, this encodes the text as UTF-8 with the flag set to
		/// true and compresses it through CompressBytes. InflateText turns the result back into
		/// text.
		/// </summary>
		public static byte[] DecodeAndInflate(string text) {
			byte[] array = CoreHelpers.ToUtf8Bytes(text, true);
			if (array == null) {
				return null;
			}
			return CompressBytes(array, true);
		}

		/// <summary>
		/// Null is rejected with LogBadArgument here, so it is logged apart from the empty-array
		/// case that InflateBytes reports.
		/// </summary>
		public static string InflateText(byte[] data, bool nullTerminated = true) {
			if (data == null) {
				ErrorLogger.LogBadArgument(null);
				return null;
			}
			byte[] array = InflateBytes(data);
			if (array == null) {
				return null;
			}
			return CoreHelpers.FromUtf8Bytes(array, nullTerminated);
		}

		/// <summary>
		/// Inflates only buffer[offset, offset+length) and leaves prefix zero bytes ahead of the
		/// output. With a 12-byte buffer, offset 4 and length 10, the range reaches 14, which is
		/// over 12, so the call is rejected.
		/// </summary>
		public static byte[] SliceBytes(byte[] buffer, int offset, int length, int prefix = 0) {
			if (ArrayGuard.IsNullOrEmpty<byte>(buffer, false)) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			if (offset < 0 || length <= 0 || prefix < 0) {
				ErrorLogger.LogBadArgument(null);
				return null;
			}
			if (offset + length > buffer.Length) {
				ErrorLogger.LogError(StringResources.StringTable.OutOfRangeText());
				return null;
			}
			if (buffer == null || buffer.Length <= offset) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			byte[] array = DecompressRange(buffer, offset, length, prefix);
			if (array == null || array.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.DecompressFailedText());
				return null;
			}
			return array;
		}

		public static string InflateUtf8(byte[] data) {
			byte[] array = InflateBytes(data);
			if (array == null) {
				return null;
			}
			try {
				return Encoding.UTF8.GetString(array, 0, array.Length);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		public static byte[] InflateVerified(string key, byte[] data) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (data == null || data.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			byte[] array = Decompress(data);
			if (array == null || array.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.DecompressFailedText());
				return null;
			}
			if (!SignatureVerifier.Verify(key, array)) {
				ErrorLogger.LogError(StringResources.StringTable.VerifyFailedText());
				return null;
			}
			return array;
		}

		/// <summary>
		/// Inflates a slice and verifies only the part after the prefix. With prefix 8 and 100
		/// inflated bytes, the array is 108 long and VerifyRange checks from 8 for 100 bytes. A
		/// prefix of 0 verifies the whole output.
		/// </summary>
		public static byte[] OpenSlice(string key, byte[] data, int offset, int length, int prefix = 0) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (ArrayGuard.IsNullOrEmpty<byte>(data, false)) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			if (offset < 0 || length <= 0 || prefix < 0) {
				ErrorLogger.LogBadArgument(null);
				return null;
			}
			if (offset + length > data.Length) {
				ErrorLogger.LogError(StringResources.StringTable.OutOfRangeText());
				return null;
			}
			byte[] array = DecompressRange(data, offset, length, prefix);
			if (array == null || array.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.SliceDecompressFailedText());
				return null;
			}
			if (!SignatureVerifier.VerifyRange(key, array, prefix, array.Length - prefix)) {
				ErrorLogger.LogError(StringResources.StringTable.VerifyFailedText());
				return null;
			}
			return array;
		}

		/// <summary>
		/// Signs the array returned by ArrayCopier.Copy rather than data itself, starting at
		/// offset.
		/// </summary>
		public static byte[] ProtectBytes(string key, byte[] data, int offset = 0) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (data == null || data.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			if (offset < 0) {
				ErrorLogger.LogBadArgument(null);
				return null;
			}
			// Offset 0 always passes this check; any other offset must fall inside data. For 16
			// bytes, offset 15 is accepted and 16 is rejected.
			if (offset > 0 && data.Length <= offset) {
				ErrorLogger.LogError(StringResources.StringTable.OutOfRangeText());
				return null;
			}
			byte[] array = ArrayCopier.Copy<byte>(data, true);
			if (!SignatureVerifier.Sign(key, array, offset)) {
				ErrorLogger.LogError(StringResources.StringTable.SignFailedText());
				return null;
			}
			return array;
		}

		public static bool ValidateBytes(string key, byte[] data, int offset = 0) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return false;
			}
			if (data == null || data.Length <= 0) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return false;
			}
			if (offset < 0) {
				ErrorLogger.LogBadArgument(null);
				return false;
			}
			if (offset > 0 && data.Length <= offset) {
				ErrorLogger.LogError(StringResources.StringTable.OutOfRangeText());
				return false;
			}
			if (!SignatureVerifier.Sign(key, data, offset)) {
				ErrorLogger.LogError(StringResources.StringTable.SignFailedText());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Verifies the array returned by ArrayCopier.Copy and returns that array, not data.
		/// </summary>
		public static byte[] VerifyCopy(string key, byte[] data) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (ArrayGuard.IsNullOrEmpty<byte>(data, false)) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			byte[] array = ArrayCopier.Copy<byte>(data, true);
			if (array == null) {
				return null;
			}
			if (!SignatureVerifier.Verify(key, array)) {
				ErrorLogger.LogError(StringResources.StringTable.VerifyFailedText());
				return null;
			}
			return array;
		}

		/// <summary>
		/// Copies length bytes starting at offset and verifies the whole copy. No decompression
		/// happens here.
		/// </summary>
		public static byte[] OpenSliceRange(string key, byte[] data, int offset, int length) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (ArrayGuard.IsNullOrEmpty<byte>(data, false)) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			if (offset < 0 || length <= 0) {
				ErrorLogger.LogBadArgument(null);
				return null;
			}
			if (offset + length > data.Length) {
				ErrorLogger.LogError(StringResources.StringTable.OutOfRangeText());
				return null;
			}
			byte[] array = ArrayCopier.Copy<byte>(data, offset, length, true, 0);
			if (array == null) {
				return null;
			}
			if (!SignatureVerifier.Verify(key, array)) {
				ErrorLogger.LogError(StringResources.StringTable.VerifyFailedText());
				return null;
			}
			return array;
		}

		/// <summary>
		/// Like OpenSliceRange, but prefix must be at least 1. Verification skips the first prefix
		/// bytes of the copy.
		/// </summary>
		public static byte[] OpenSliceWithOffset(string key, byte[] data, int offset, int length, int prefix) {
			if (StringGuard.IsNullOrEmpty(key)) {
				ErrorLogger.LogError(StringResources.StringTable.MissingKeyText());
				return null;
			}
			if (ArrayGuard.IsNullOrEmpty<byte>(data, false)) {
				ErrorLogger.LogError(StringResources.StringTable.EmptyInputText());
				return null;
			}
			if (offset < 0 || length <= 0 || prefix <= 0) {
				ErrorLogger.LogBadArgument(null);
				return null;
			}
			if (offset + length > data.Length) {
				ErrorLogger.LogError(StringResources.StringTable.OutOfRangeText());
				return null;
			}
			byte[] array = ArrayCopier.Copy<byte>(data, offset, length, true, prefix);
			if (array == null) {
				return null;
			}
			if (!SignatureVerifier.VerifyRange(key, array, prefix, array.Length - prefix)) {
				ErrorLogger.LogError(StringResources.StringTable.VerifyFailedText());
				return null;
			}
			return array;
		}

		/// <summary>
		/// No guards or catch here, so any exception from VerifyRange reaches the caller.
		/// </summary>
		public static bool ValidateRange(string key, byte[] data, int offset, int length) {
			return SignatureVerifier.VerifyRange(key, data, offset, length);
		}

		/// <summary>
		/// Produces zlib-format data through DotNetZip. Any exception is logged and becomes null.
		/// </summary>
		private static byte[] Compress(byte[] data) {
			global::Ionic.Zlib.Extra.EnsureUsingCorrectVersion();
			try {
				return ZlibStream.CompressBuffer(data);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// Malformed or non-zlib input makes UncompressBuffer throw. That is caught, logged and
		/// returned as null.
		/// </summary>
		private static byte[] Decompress(byte[] data) {
			global::Ionic.Zlib.Extra.EnsureUsingCorrectVersion();
			try {
				return ZlibStream.UncompressBuffer(data);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		private static byte[] DecompressRange(byte[] buffer, int offset, int length, int prefix) {
			global::Ionic.Zlib.Extra.EnsureUsingCorrectVersion();
			try {
				return DecompressRangeCore(buffer, offset, length, prefix);
			} catch (Exception ex) {
				ErrorLogger.LogException(ex, null);
				return null;
			}
		}

		/// <summary>
		/// The MemoryStream wraps only the given range of buffer without copying it, so the zlib
		/// reader sees just those bytes.
		/// </summary>
		private static byte[] DecompressRangeCore(byte[] buffer, int offset, int length, int prefix) {
			using (MemoryStream baseStream = new MemoryStream(buffer, offset, length)) {
				Stream stream = new ZlibStream(baseStream, CompressionMode.Decompress);
				// A positive prefix takes the path that places zero bytes ahead of the output.
				if (prefix > 0) {
					return ReadWithPrefix(stream, prefix);
				}
				return ZlibBaseStream.UncompressBuffer(buffer, stream);
			}
		}

		/// <summary>
		/// Drains the stream in 1024-byte chunks until Read returns 0, then builds an array with
		/// prefix zero bytes followed by the inflated data.
		/// </summary>
		private static byte[] ReadWithPrefix(Stream stream, int prefix) {
			byte[] array = new byte[1024];
			using (MemoryStream memoryStream = new MemoryStream()) {
				// The using block disposes the zlib stream as soon as it has been drained.
				using (stream) {
					int count;
					while ((count = stream.Read(array, 0, array.Length)) != 0) {
						memoryStream.Write(array, 0, count);
					}
				}
				memoryStream.Flush();
				// The position must be rewound, or the Read below would start at the end and copy
				// nothing, leaving only zeros.
				memoryStream.Position = 0L;
				// For example, prefix 8 and 100 inflated bytes make an array of 108. Bytes 0–7
				// stay zero and the data fills 8–107.
				byte[] array2 = new byte[(int)(prefix + memoryStream.Length)];
				memoryStream.Read(array2, prefix, array2.Length - prefix);
				return array2;
			}
		}
	}
}
