using ProtoBuf;

namespace Engine
{
    /// <summary>
    /// An opaque colour with channels from 0 to 1. Persisted with protobuf inside settings, so the
    /// member numbers are the wire identity.
    /// </summary>
    [ProtoContract]
    public struct ColourRGB
    {
        [ProtoMember(1)]
        public float Red;
        [ProtoMember(2)]
        public float Green;
        [ProtoMember(3)]
        public float Blue;

        public ColourRGB(float red, float green, float blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        /// <summary>
        /// Each channel multiplied by factor, so 1 keeps the colour and 0 gives black. For
        /// example, White scaled by 0.75 is a grey of 0.75.
        /// </summary>
        public ColourRGB Scale(float factor)
        {
            return new ColourRGB(Red * factor, Green * factor, Blue * factor);
        }
        public ColourRGB A(float factor) => Scale(factor);
        public ColourRGB B(float factor) => Scale(factor);

        /// <summary>
        /// True when all three channels are exactly equal.
        /// </summary>
        public bool a(in ColourRGB other)
        {
            return Red == other.Red && Green == other.Green && Blue == other.Blue;
        }

        /// <summary>
        /// This colour with the given alpha.
        /// </summary>
        public ColourRGBA C(float alpha)
        {
            return new ColourRGBA(in this, alpha);
        }

        public static explicit operator ColourRGBA(ColourRGB colour)
        {
            return new ColourRGBA(in colour, 1f);
        }
    }

    /// <summary>
    /// A colour with alpha, every channel from 0 to 1.
    /// </summary>
    public struct ColourRGBA
    {
        public float Red;
        public float Green;
        public float Blue;
        public float Alpha;
        public float dnc => Alpha;

        public ColourRGBA(float red, float green, float blue, float alpha)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        public ColourRGBA(in ColourRGB colour, float alpha)
        {
            Red = colour.Red;
            Green = colour.Green;
            Blue = colour.Blue;
            Alpha = alpha;
        }

        /// <summary>
        /// White with the given alpha.
        /// </summary>
        public static ColourRGBA a(float alpha)
        {
            return new ColourRGBA(1f, 1f, 1f, alpha);
        }

        /// <summary>
        /// An opaque grey with every colour channel at level: 1 is white, 0 is black.
        /// </summary>
        public static ColourRGBA B(float level)
        {
            return new ColourRGBA(level, level, level, 1f);
        }

        /// <summary>
        /// This colour with its alpha multiplied by fade, for fading in or out.
        /// </summary>
        public ColourRGBA ToFade(float fade)
        {
            return new ColourRGBA(Red, Green, Blue, Alpha * fade);
        }
    }

    /// <summary>
    /// Named opaque colours.
    /// </summary>
    public static class Colour
    {
        public static readonly ColourRGB White = new ColourRGB(1f, 1f, 1f);
        public static readonly ColourRGB Black = new ColourRGB(0f, 0f, 0f);
        public static readonly ColourRGB Gray4 = new ColourRGB(10f / 255f, 10f / 255f, 10f / 255f);
        public static readonly ColourRGB SlateGray = new ColourRGB(112f / 255f, 128f / 255f, 144f / 255f);
        public static readonly ColourRGB AeroBlue = new ColourRGB(201f / 255f, 1f, 229f / 255f);
        public static readonly ColourRGB BlueA2 = new ColourRGB(68f / 255f, 138f / 255f, 1f);
        public static readonly ColourRGB GreenC2 = new ColourRGB(165f / 255f, 214f / 255f, 167f / 255f);
        public static readonly ColourRGB GreenC3 = new ColourRGB(129f / 255f, 199f / 255f, 132f / 255f);
    }

    /// <summary>
    /// Named text colours with alpha, for highlighted rows.
    /// </summary>
    public static class Colours
    {
        public static readonly ColourRGBA GreenGlow = new ColourRGBA(0.4f, 1f, 0.4f, 1f);
        public static readonly ColourRGBA RedGlow = new ColourRGBA(1f, 0.35f, 0.35f, 1f);
        public static readonly ColourRGBA DarkGreyGlow = new ColourRGBA(0.3f, 0.3f, 0.3f, 1f);
    }

    /// <summary>
    /// Conversions to the framework's colour type.
    /// </summary>
    public static class ColourConverter
    {
        /// <summary>
        /// The same colour, fully opaque, as a framework Color.
        /// </summary>
        public static Microsoft.Xna.Framework.Color ToXna(in ColourRGB colour)
        {
            return new Microsoft.Xna.Framework.Color(colour.Red, colour.Green, colour.Blue, 1f);
        }
    }
}
