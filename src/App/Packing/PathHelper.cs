using System.IO;

namespace App.Packing
{
	/// <summary>
	/// Path text helpers. A trailing separator is added only where asked; an extension can be
	/// taken without its dot.
	/// </summary>
	public static class PathHelper
	{
		/// <summary>Uses the platform separator throughout and drops a trailing one.</summary>
		public static string Normalize(string path) => path == null ? null : Path.TrimEndingDirectorySeparator(path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar));
		public static string Combine(string folder, string name, bool normalize, bool trailingSeparator)
		{
			string path = Path.Combine(folder, name);
			if (normalize)
				path = Normalize(path);
			return trailingSeparator ? path + Path.DirectorySeparatorChar : path;
		}
		public static string GetDirectory(string path, bool trailingSeparator)
		{
			string folder = Path.GetDirectoryName(path);
			return trailingSeparator && folder != null ? folder + Path.DirectorySeparatorChar : folder;
		}
		public static string GetExtension(string path, bool withoutDot)
		{
			string extension = Path.GetExtension(path);
			return withoutDot && !string.IsNullOrEmpty(extension) ? extension.Substring(1) : extension;
		}
		public static string GetFileName(string path) => Path.GetFileName(path);
		/// <summary>The file's name without its folder and extension (a profile's name from one of its files).</summary>
		public static string GetNameWithoutExtension(string path) => Path.GetFileNameWithoutExtension(path);

		public static string B(string path) => Normalize(path);
		public static string a(string folder, string name, bool normalize, bool trailingSeparator) => Combine(folder, name, normalize, trailingSeparator);
		public static string B(string path, bool trailingSeparator) => GetDirectory(path, trailingSeparator);
		public static string c(string path) => GetNameWithoutExtension(path);
		public static string a(string path, bool withoutDot) => GetExtension(path, withoutDot);
	}
}
