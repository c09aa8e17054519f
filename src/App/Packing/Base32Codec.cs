using System.IO;

namespace App.Packing
{
	/// <summary>
	/// Base32 for hand-typed codes: 'L' and '1' are left out of the alphabet, since
	/// PayloadCodec.NormalizeBase32 reads both as 'I'.
	/// </summary>
	public static class Base32Codec
	{
		public const string Alphabet = "ABCDEFGHIJKMNOPQRSTUVWXYZ2345679";

		/// <summary>
		/// Five bits a character, most significant first; bits that don't fill a byte are dropped.
		/// </summary>
		public static byte[] Decode(string text)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				int buffer = 0, bits = 0;
				foreach (char c in text)
				{
					int value = Alphabet.IndexOf(c);
					if (value < 0)
						throw new InvalidDataException(c.ToString());
					buffer = (buffer << 5) | value;
					bits += 5;
					if (bits >= 8)
					{
						bits -= 8;
						stream.WriteByte((byte)(buffer >> bits));
						buffer &= (1 << bits) - 1;
					}
				}
				return stream.ToArray();
			}
		}
	}
}
