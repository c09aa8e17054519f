using System;
using System.IO;
using System.Linq;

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

        /// <summary>
        /// The names of an enum's values in value order (the labels of a choice that lists the enum);
        /// with splitWords a space goes before each inner capital ("HeadShape" gives "Head Shape").
        /// </summary>
        public static string[] EnumNames(Type enumType, bool splitWords = true)
        {
            return Enum.GetValues(enumType).Cast<object>().Select(v => Enum.GetName(enumType, v))
                .Select(n => splitWords ? string.Concat(n.Select((c, i) => i > 0 && char.IsUpper(c) && !char.IsUpper(n[i - 1]) ? " " + c : c.ToString())) : n).ToArray();
        }
        public static string[] A(Type enumType, bool splitWords = true) => EnumNames(enumType, splitWords);
    }
}
