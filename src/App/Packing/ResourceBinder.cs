using System;
using System.IO;
using Newtonsoft.Json;

namespace App.Packing
{
	/// <summary>
	/// File system access. log (or logMissing) reports a failure or a missing file; a folder
	/// argument, where given, is put in front of the path (null: the path alone). Plain data
	/// classes are stored as JSON, protobuf contracts in their binary form.
	/// </summary>
	public static class ResourceBinder
	{
		static string At(string folder, string path) => folder == null ? path : Path.Combine(folder, path);
		static bool Try(Action work, bool log)
		{
			try
			{
				work();
				return true;
			}
			catch (Exception ex)
			{
				if (log)
					Logger.LogException(ex);
				return false;
			}
		}

		public static bool FileExists(string path, bool logMissing)
		{
			if (File.Exists(path))
				return true;
			if (logMissing)
				Logger.Warn(path);
			return false;
		}
		public static bool DirectoryExists(string path, bool logMissing)
		{
			if (Directory.Exists(path))
				return true;
			if (logMissing)
				Logger.Warn(path);
			return false;
		}
		public static bool CreateDirectory(string path, bool log) => Try(() => Directory.CreateDirectory(path), log);
		/// <summary>A file that is not there counts as deleted.</summary>
		public static bool DeleteFile(string path, bool log) => Try(() => { if (File.Exists(path)) File.Delete(path); }, log);
		public static bool CopyFile(string source, string target, bool log, bool overwrite) => Try(() => File.Copy(source, target, overwrite), log);
		public static bool MoveFile(string source, string target) => Try(() => File.Move(source, target), true);
		public static DateTime? GetLastWriteTime(string path) => File.Exists(path) ? File.GetLastWriteTimeUtc(path) : (DateTime?)null;
		public static long? GetFileLength(string path, bool logMissing) => FileExists(path, logMissing) ? new FileInfo(path).Length : (long?)null;
		public static byte[] LoadBytes(string path)
		{
			byte[] data = null;
			Try(() => data = File.ReadAllBytes(path), true);
			return data;
		}
		public static string LoadText(string path)
		{
			string text = null;
			Try(() => text = File.ReadAllText(path), true);
			return text;
		}
		public static T LoadJson<T>(string folder, string path, out bool loaded, bool logMissing)
		{
			T value = default(T);
			loaded = FileExists(At(folder, path), logMissing) && Try(() => value = JsonConvert.DeserializeObject<T>(File.ReadAllText(At(folder, path))), true);
			return value;
		}
		public static bool SaveJson<T>(string folder, string path, T value) => Try(() => File.WriteAllText(At(folder, path), JsonConvert.SerializeObject(value)), true);
		public static T LoadProto<T>(string path) where T : new() => CoreHelpers.ProtoDeserialize<T>(LoadBytes(path), false);
		public static bool SaveProto<T>(string path, T value) where T : new()
		{
			byte[] data = CoreHelpers.ProtoSerialize(value, true);
			return data != null && SaveBytes(path, data);
		}
		public static bool SaveBytes(string path, byte[] data) => Try(() => File.WriteAllBytes(path, data), true);

		public static bool h(string path, bool logMissing) => FileExists(path, logMissing);
		public static bool Exists(string path, bool logMissing) => FileExists(path, logMissing);
		public static bool TryContainsFile(string path, bool logMissing) => FileExists(path, logMissing);
		public static bool b(string folder, string path, bool logMissing) => FileExists(At(folder, path), logMissing);
		public static bool I(string path, bool logMissing) => DirectoryExists(path, logMissing);
		public static bool e(string path, bool log) => CreateDirectory(path, log);
		public static bool G(string path, bool log) => DeleteFile(path, log);
		public static bool g(string path, bool log) => DeleteFile(path, log);
		public static bool A(string folder, string path, bool log) => DeleteFile(At(folder, path), log);
		public static bool a(string folder, string path, bool log) => DeleteFile(At(folder, path), log);
		public static bool A(string source, string target, bool log, bool overwrite) => CopyFile(source, target, log, overwrite);
		public static bool a(string source, string target) => MoveFile(source, target);
		public static DateTime? L(string path) => GetLastWriteTime(path);
		public static long? f(string path, bool logMissing) => GetFileLength(path, logMissing);
		public static byte[] H(string path) => LoadBytes(path);
		public static string c(string path) => LoadText(path);
		public static T E<T>(string path, bool logMissing) => LoadJson<T>(null, path, out _, logMissing);
		public static T A<T>(string folder, string path, out bool loaded) => LoadJson<T>(folder, path, out loaded, true);
		public static bool A<T>(string folder, string path, T value) => SaveJson(folder, path, value);
		public static bool A<T>(string path, T value) => SaveJson(null, path, value);
		public static T K<T>(string path) where T : new() => LoadProto<T>(path);
		public static bool a<T>(string path, T value) where T : new() => SaveProto(path, value);
	}
}
