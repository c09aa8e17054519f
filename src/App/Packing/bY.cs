using System.IO;

namespace App.Packing
{
    /// <summary>Checks on values handed in from outside.</summary>
    public static class bY
    {
        /// <summary>
        /// Whether path is a usable path: not empty (unless allowEmpty), without characters a path
        /// can't hold, and with mustExist, an existing file (isFolder: folder). Problems are logged with log.
        /// </summary>
        public static bool IsValidPath(string path, bool mustExist, bool isFolder, bool allowEmpty, bool log)
        {
            bool ok = string.IsNullOrEmpty(path) ? allowEmpty : path.IndexOfAny(Path.GetInvalidPathChars()) < 0 && (!mustExist || (isFolder ? Directory.Exists(path) : File.Exists(path)));
            if (!ok && log)
                Logger.Warn("not a usable path: " + path);
            return ok;
        }
        public static bool A(string path, bool mustExist, bool isFolder, bool allowEmpty, bool log) => IsValidPath(path, mustExist, isFolder, allowEmpty, log);
    }
}
