using System;

namespace Layouts
{
    /// <summary>The record a file merge leaves in its output folder: when it ran, and by which build.</summary>
    public class FileManifest
    {
        public DateTime Created;
        public string Version;

        public static FileManifest Create() => new FileManifest { Created = DateTime.UtcNow, Version = typeof(FileManifest).Assembly.GetName().Version?.ToString() };
        public static FileManifest k() => Create();
    }
}
