using System;
using System.Security.Cryptography;
using System.Text;

namespace App.Packing
{
	/// <summary>
	/// Keys a byte range in place: Sign scrambles the bytes from an offset with a keystream drawn
	/// from the key, and Verify or VerifyRange turns them back. The length never changes, so a
	/// payload's layout (a trailing terminator, a zero prefix) stays where its caller put it.
	/// </summary>
	public static class SignatureVerifier
	{
		public static bool Sign(string key, byte[] data, int offset)
		{
			if (data == null || offset < 0 || offset > data.Length)
				return false;
			return Apply(key, data, offset, data.Length - offset);
		}

		public static bool Verify(string key, byte[] data)
		{
			return data != null && Apply(key, data, 0, data.Length);
		}

		public static bool VerifyRange(string key, byte[] data, int offset, int length)
		{
			if (data == null || offset < 0 || length < 0 || offset + length > data.Length)
				return false;
			return Apply(key, data, offset, length);
		}

		private static bool Apply(string key, byte[] data, int offset, int length)
		{
			if (string.IsNullOrEmpty(key))
				return false;
			using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
			{
				byte[] block = null;
				for (int i = 0; i < length; i++)
				{
					if (i % 32 == 0)
						block = hmac.ComputeHash(BitConverter.GetBytes(i / 32));
					data[offset + i] ^= block[i % 32];
				}
			}
			return true;
		}
	}
}
