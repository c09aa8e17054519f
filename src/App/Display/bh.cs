namespace App.Display
{
    /// <summary>The speech-bubble talk dispatcher.</summary>
    public class bh
    {
        /// <summary>A tile of the speech-bubble sheet, 0 to 21 (see BubbleRenderer).</summary>
        public enum TexCoordId : sbyte { }
    }
}
