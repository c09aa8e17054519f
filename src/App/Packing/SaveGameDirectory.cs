namespace App.Packing
{
    /// <summary>
    /// Reads the saved-games folder entry by entry, under the names the saved-games list uses.
    /// </summary>
    public class SaveGameDirectory : DirectoryReader
    {
        public bool TryReadSaveDirectories(string folder, czj filter, bool filesOnly) => Open(folder, filter, filesOnly);
        public bool TryProgress() => Begin();
        public string Entry() => Next();
        public void EndRead() => End();
    }
}
