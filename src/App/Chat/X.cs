using Engine;

namespace App.Chat
{
    /// <summary>
    /// The avatar's colour palettes (Presenter.Look): skin tones, hair colours, eye colours and
    /// clothes colours. A look keeps an index into MX, MY and My, but a hair colour by its Id, so
    /// the hair palette can be shown in an order of its own.
    /// </summary>
    public static class X
    {
        /// <summary>A hair colour and the id a look stores for it (Presenter.Look.mH).</summary>
        public struct HairColour
        {
            public ColourRGB Colour;
            public int Id;

            public HairColour(float red, float green, float blue, int id)
            {
                Colour = new ColourRGB(red, green, blue);
                Id = id;
            }

            public ColourRGB BKh => Colour;
            public int BKI => Id;
        }

        public static readonly ColourRGB[] SkinTones =
        {
            new ColourRGB(1f, 0.87f, 0.77f), new ColourRGB(0.96f, 0.8f, 0.69f), new ColourRGB(0.9f, 0.72f, 0.58f), new ColourRGB(0.8f, 0.6f, 0.45f),
            new ColourRGB(0.66f, 0.47f, 0.33f), new ColourRGB(0.52f, 0.36f, 0.25f), new ColourRGB(0.38f, 0.26f, 0.18f),
        };

        /// <summary>Lightest to darkest; the ids are those of the first palette, kept for saved looks.</summary>
        public static readonly HairColour[] HairColours =
        {
            new HairColour(0.98f, 0.94f, 0.75f, 3), new HairColour(0.9f, 0.78f, 0.47f, 0), new HairColour(0.85f, 0.5f, 0.25f, 5), new HairColour(0.7f, 0.7f, 0.7f, 6),
            new HairColour(0.55f, 0.35f, 0.2f, 1), new HairColour(0.42f, 0.26f, 0.15f, 4), new HairColour(0.2f, 0.14f, 0.1f, 2), new HairColour(0.08f, 0.07f, 0.07f, 7),
        };

        public static readonly ColourRGB[] EyeColours =
        {
            new ColourRGB(0.3f, 0.2f, 0.1f), new ColourRGB(0.55f, 0.4f, 0.2f), new ColourRGB(0.35f, 0.55f, 0.3f), new ColourRGB(0.3f, 0.5f, 0.8f), new ColourRGB(0.5f, 0.55f, 0.6f),
        };

        public static readonly ColourRGB[] ClothesColours =
        {
            new ColourRGB(0.85f, 0.15f, 0.15f), new ColourRGB(0.15f, 0.35f, 0.8f), new ColourRGB(0.15f, 0.6f, 0.25f), new ColourRGB(0.95f, 0.8f, 0.2f),
            new ColourRGB(0.5f, 0.25f, 0.6f), new ColourRGB(0.95f, 0.95f, 0.95f), new ColourRGB(0.15f, 0.15f, 0.15f), new ColourRGB(0.55f, 0.4f, 0.3f),
        };

        public static ColourRGB[] MX => SkinTones;
        public static HairColour[] Mx => HairColours;
        public static ColourRGB[] MY => EyeColours;
        public static ColourRGB[] My => ClothesColours;
    }
}
