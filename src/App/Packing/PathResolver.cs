/*
 * Resolves per-user and system folders to normalized paths and builds child paths beneath them.
 * Each getter queries Environment, returns null on an empty result and passes any other result
 * through PathHelper.B. The Join methods feed those results into CombinePath, which appends one or
 * two names with a separator from the string table and can create the result on request. Failures
 * show up as a null return plus a log entry, and reportError silences the empty-result message.
 * GetCurrentDirectory and SetCurrentDirectory wrap Directory's calls and turn exceptions into null
 * or false.
 */
using System;
using System.IO;
using StringResources;

namespace App.Packing
{
    public static class PathResolver
    {
        /// <summary>
        /// ~\Desktop
        /// </summary>
        public static string SpecialFolderOrNull(bool reportError = true)
        {
            // This gate logs and returns null regardless of reportError; only the empty-path
            // message below obeys that flag.
            if (!AppEnvironment.j())
            {
                Logger.N(null);
                return null;
            }
            string desktopFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (CardUtil.A(desktopFolderPath))
            {
                if (reportError)
                    Logger.h(StringTable.aUG());
                return null;
            }
            return PathHelper.B(desktopFolderPath);
        }
        /// <summary>
        /// ~\Desktop\<c>directoryName</c>
        /// </summary>
        public static string JoinWithDocuments(string directoryName, bool ensureExists = false)
        {
            // The base is the desktop folder from SpecialFolderOrNull, looked up with errors
            // reported. A null base makes CombinePath log and return null.
            return CombinePath(SpecialFolderOrNull(true), directoryName, ensureExists);
        }

        /// <summary>
        /// ~\Documents
        /// </summary>
        public static string GetPersonalFolder(bool reportError = true)
        {
            if (!AppEnvironment.K())
            {
                Logger.N(null);
                return null;
            }
            // SpecialFolder.Personal is the Documents folder on Windows.
            string documentsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (CardUtil.A(documentsFolderPath))
            {
                if (reportError)
                    Logger.h(StringTable.aUg());
                return null;
            }
            return PathHelper.B(documentsFolderPath);
        }
        /// <summary>
        /// ~\Documents\<c>directoryName</c>
        /// </summary>
        public static string JoinWithPersonal(string directoryName, bool ensureExists = false)
        {
            // The base is the Documents folder, and lookup errors are always reported because true
            // is passed.
            return CombinePath(GetPersonalFolder(true), directoryName, ensureExists);
        }
        /// <summary>
        /// ~\Documents\<c>subDirectoryName</c>\<c>directoryName</c>
        /// </summary>
        public static string JoinTwoWithDocuments(string subDirectoryName, string directoryName, bool ensureExists = false)
        {
            return CombinePath(GetPersonalFolder(true), subDirectoryName, directoryName, ensureExists);
        }

        /// <summary>
        /// Expands environment variables in a string-table value and accepts the result only when
        /// ResourceBinder.I(path, false) succeeds for it. The AppEnvironment.L gate logs even when
        /// reportError is false.
        /// </summary>
        public static string GetExpandedRootFolder(bool reportError = true)
        {
            if (!AppEnvironment.L())
            {
                Logger.N(null);
                return null;
            }
            string programFilesFolderPath = Environment.ExpandEnvironmentVariables(StringTable.aUH());
            if (CardUtil.A(programFilesFolderPath))
            {
                if (reportError)
                    Logger.h(StringTable.aUh());
                return null;
            }
            if (!ResourceBinder.I(programFilesFolderPath, false))
            {
                if (reportError)
                    Logger.h(StringTable.aUI());
                return null;
            }
            return PathHelper.B(programFilesFolderPath);
        }
        public static string JoinWithRoot(string directoryName, bool ensureExists = false)
        {
            return CombinePath(GetExpandedRootFolder(true), directoryName, ensureExists);
        }
        /// <summary>
        /// ~Program Files
        /// </summary>
        public static string GetProgramFilesFolder(bool reportError = true)
        {
            // Unlike the getters above, this getter and the AppData and Pictures getters have no
            // AppEnvironment gate.
            string programFilesFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (CardUtil.A(programFilesFolderPath))
            {
                if (reportError)
                    Logger.h(StringTable.aUi());
                return null;
            }
            return PathHelper.B(programFilesFolderPath);
        }
        /// <summary>
        /// ~\AppData\Roaming
        /// </summary>
        public static string GetAppDataFolder(bool reportError = true)
        {
            string roamingAppDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            if (CardUtil.A(roamingAppDataFolderPath))
            {
                if (reportError)
                    Logger.h(StringTable.aUJ());
                return null;
            }
            return PathHelper.B(roamingAppDataFolderPath);
        }
        /// <summary>
        /// ~\AppData\Roaming\<c>directoryName</c>
        /// </summary>
        public static string JoinWithAppData(string directoryName, bool ensureExists = false)
        {
            return CombinePath(GetAppDataFolder(true), directoryName, ensureExists);
        }
        /// <summary>
        /// ~\AppData\Roaming\<c>subDirectoryName</c>\<c>directoryName</c>
        /// </summary>
        public static string JoinTwoWithAppData(string subDirectoryName, string directoryName, bool ensureExists = false)
        {
            return CombinePath(GetAppDataFolder(true), subDirectoryName, directoryName, ensureExists);
        }
        /// <summary>
        /// ~\AppData\Local
        /// </summary>
        public static string GetLocalAppDataFolder(bool reportError = true)
        {
            string localAppDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (CardUtil.A(localAppDataFolderPath))
            {
                if (reportError)
                    Logger.h(StringTable.aUj());
                return null;
            }
            return PathHelper.B(localAppDataFolderPath);
        }
        /// <summary>
        /// ~\AppData\Local\<c>directoryName</c>
        /// </summary>
        public static string JoinWithLocalAppData(string directoryName, bool ensureExists = false)
        {
            return CombinePath(GetLocalAppDataFolder(true), directoryName, ensureExists);
        }
        /// <summary>
        /// ~\AppData\Local\<c>subDirectoryName</c>\<c>directoryName</c>
        /// </summary>
        public static string JoinTwoWithLocalAppData(string subDirectoryName, string directoryName, bool ensureExists = false)
        {
            return CombinePath(GetLocalAppDataFolder(true), subDirectoryName, directoryName, ensureExists);
        }
        /// <summary>
        /// ~\Pictures
        /// </summary>
        public static string GetPicturesFolder(bool reportError = true)
        {
            string myPicturesFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (CardUtil.A(myPicturesFolderPath))
            {
                if (reportError)
                    Logger.h(StringTable.aUK());
                return null;
            }
            return PathHelper.B(myPicturesFolderPath);
        }
        public static string GetGameFolder(bool ensureExists = false)
        {
            // The game folder sits two levels below roaming AppData, and both names come from the
            // string table; with ensureExists each level is created in turn. An empty result is
            // always logged, since this method has no reportError flag.
            string gameFolderPath = JoinTwoWithAppData(StringTable.aOC(), StringTable.aUk(), ensureExists);
            if (CardUtil.A(gameFolderPath))
            {
                Logger.h(StringTable.aUL());
                return null;
            }
            return gameFolderPath;
        }
        public static string JoinWithGameFolder(string directoryName, bool ensureExists = false)
        {
            // The game folder is looked up without ensureExists, so only the combined child path
            // is subject to the caller's ensureExists.
            return CombinePath(GetGameFolder(false), directoryName, ensureExists);
        }
        /// <summary>
        /// <see cref="Directory.GetCurrentDirectory"/>
        /// </summary>
        public static string GetCurrentDirectory(bool reportError = true)
        {
            // NotSupportedException gets its own string-table message, and any other exception is
            // logged as the exception itself. In both cases null is returned.
            try
            {
                string path = Directory.GetCurrentDirectory();
                if (CardUtil.A(path))
                {
                    if (reportError)
                        Logger.h(StringTable.aUl());
                    return null;
                }
                return path;
            }
            catch (NotSupportedException)
            {
                if (reportError)
                    Logger.h(StringTable.aUM());
                return null;
            }
            catch (Exception exc)
            {
                if (reportError)
                    Logger.A(exc, null);
                return null;
            }
        }
        /// <summary>
        /// Sets this process' current directory
        /// </summary>
        public static bool SetCurrentDirectory(string path)
        {
            // Any failure is always logged because there is no reportError flag; the exception is
            // swallowed and false is returned.
            try
            {
                Directory.SetCurrentDirectory(path);
                return true;
            }
            catch (NotSupportedException)
            {
                Logger.h(StringTable.aUM());
                return false;
            }
            catch (Exception exc)
            {
                Logger.A(exc, null);
                return false;
            }
        }
        /// <summary>
        /// If either part is empty per CardUtil.A, this logs and returns null. Otherwise the result
        /// is basePath, then the table separator, then directoryName, with neither side trimmed.
        /// </summary>
        private static string CombinePath(string basePath, string directoryName, bool ensureExists = false)
        {
            if (CardUtil.A(basePath) || CardUtil.A(directoryName))
            {
                Logger.K(null);
                return null;
            }
            string path = basePath + StringTable.GetString48() + directoryName;
            // With ensureExists, the path passes if ResourceBinder.I(path, false) succeeds or,
            // failing that, if ResourceBinder.e(path, true) does. Otherwise the path is logged and
            // null is returned. Without ensureExists the path is returned unchecked.
            if (ensureExists && !ResourceBinder.I(path, false) && !ResourceBinder.e(path, true))
            {
                Logger.h(StringTable.aUm() + path);
                return null;
            }
            return path;
        }
        private static string CombinePath(string basePath, string subDirectoryName, string directoryName, bool ensureExists = false)
        {
            if (CardUtil.A(basePath) || CardUtil.A(subDirectoryName) || CardUtil.A(directoryName))
            {
                Logger.K(null);
                return null;
            }
            // The parent is built first and, with ensureExists, made present first, so the leaf is
            // tried only after its parent passed. For base B, sub S and name D the result is B,
            // separator, S, separator, D.
            string subPath = CombinePath(basePath, subDirectoryName, ensureExists);
            if (CardUtil.A(subPath))
                return null;
            return CombinePath(subPath, directoryName, ensureExists);
        }
    }
}
