using System;
using System.Collections.Generic;
using System.IO;

namespace App.Packing
{
    /// <summary>Lists the entries of a folder: all at once, or one by one after Open and Begin.</summary>
    public class DirectoryReader
    {
        /// <summary>Which entries a reader returns.</summary>
        public delegate bool czj(string name);

        string folder;
        czj filter;
        bool filesOnly;
        IEnumerator<string> entries;

        /// <summary>The names of the files in folder ending with one of the suffixes; null (and error) when it can't be read.</summary>
        public static List<string> ListFiles(string folder, string[] suffixes, out string error)
        {
            error = null;
            try
            {
                List<string> names = new List<string>();
                foreach (string path in Directory.GetFiles(folder))
                {
                    string name = Path.GetFileName(path);
                    if (suffixes == null || Array.Exists(suffixes, s => name.EndsWith(s, StringComparison.OrdinalIgnoreCase)))
                        names.Add(name);
                }
                names.Sort(StringComparer.Ordinal);
                return names;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return null;
            }
        }
        public static List<string> A(string folder, string[] suffixes, out string error) => ListFiles(folder, suffixes, out error);

        /// <summary>Opens folder for reading; false when it doesn't exist.</summary>
        public bool Open(string folder, czj filter, bool filesOnly)
        {
            this.folder = folder;
            this.filter = filter;
            this.filesOnly = filesOnly;
            return Directory.Exists(folder);
        }
        public bool A(string folder, czj filter, bool filesOnly) => Open(folder, filter, filesOnly);

        /// <summary>Starts reading the entries; false when they can't be read.</summary>
        public bool Begin()
        {
            try
            {
                IEnumerable<string> paths = filesOnly ? Directory.EnumerateFiles(folder) : Directory.EnumerateFileSystemEntries(folder);
                entries = paths.GetEnumerator();
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, folder);
                return false;
            }
        }
        public bool B() => Begin();

        /// <summary>The next entry's name, or null after the last.</summary>
        public string Next()
        {
            while (entries != null && entries.MoveNext())
            {
                string name = Path.GetFileName(entries.Current);
                if (filter == null || filter(name))
                    return name;
            }
            return null;
        }
        public string b() => Next();

        public void End()
        {
            entries?.Dispose();
            entries = null;
        }
        public void C() => End();
        public void Close()
        {
            End();
            folder = null;
            filter = null;
        }
        public void c() => Close();
    }
}
