using System.IO;

namespace App.Packing
{
    /// <summary>
    /// The platform's cloud storage (on the platforms with cloud saves: AppEnvironment.h()/c()):
    /// named files in containers. Here a folder per container under the data root stands in for it.
    /// </summary>
    public static class Bd
    {
        /// <summary>A file in a container: its name and extension (the platform's storage flags have no use in a folder).</summary>
        public class cvm
        {
            public readonly string Name;
            public readonly string Extension;

            public cvm(string name, string extension, bool shared, bool roaming, bool encrypted, bool overwrite)
            {
                Name = name;
                Extension = extension;
            }
        }

        private static string PathOf(string container, cvm file) => Path.Combine(AppEnvironment.DataRoot, container, file.Name + file.Extension);

        /// <summary>Writes the data to the file in the container.</summary>
        public static bool Save(string container, cvm file, byte[] data)
        {
            string path = PathOf(container, file);
            return ResourceBinder.CreateDirectory(Path.GetDirectoryName(path), true) && ResourceBinder.SaveBytes(path, data);
        }
        public static bool A(string container, cvm file, byte[] data) => Save(container, file, data);

        /// <summary>The data of the file in the container; null when there is none.</summary>
        public static byte[] Load(string container, cvm file, bool logMissing)
        {
            string path = PathOf(container, file);
            return ResourceBinder.FileExists(path, logMissing) ? ResourceBinder.LoadBytes(path) : null;
        }
        public static byte[] A(string container, cvm file, bool logMissing) => Load(container, file, logMissing);
    }
}
