// Stand-in: the two Ionic.Zlib members that PayloadCodec calls and DotNetZip 1.16.0 doesn't offer
// publicly. The work itself is handed to DotNetZip's ZlibStream.
using System.IO;

namespace Ionic.Zlib
{
	public static class Extra
	{
		/// <summary>
		/// The DotNetZip package referenced by the build is the version in use; nothing to switch.
		/// </summary>
		public static void EnsureUsingCorrectVersion()
		{
		}
	}

	public static class ZlibBaseStream
	{
		/// <summary>
		/// Reads the decompressing stream to its end; the compressed buffer is already behind it.
		/// </summary>
		public static byte[] UncompressBuffer(byte[] compressed, Stream decompressor)
		{
			using (MemoryStream output = new MemoryStream())
			using (decompressor)
			{
				decompressor.CopyTo(output);
				return output.ToArray();
			}
		}
	}
}
