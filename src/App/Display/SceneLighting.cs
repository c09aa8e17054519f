/*
 * Holds serializable scene lighting settings and the colour presets they use.
 * Options.ResetDefaults sets up a point light with the Yellow preset and derives MainColour from
 * that preset through ApplyPreset. Validate falls back to those defaults when the colour is black
 * or the intensity is below 0.1. ToString lists every setting except MainColour.
 */
using App.Packing;
using ProtoBuf;
using StringResources;

namespace App.Display
{
    public static class SceneLighting
    {
        /// <summary>
        /// The ProtoMember numbers used are 1 to 4 and 6 to 9, with no 5; they identify stored
        /// fields, so existing numbers should keep their meaning.
        /// </summary>
        [ProtoContract]
        public class Options
        {
            [ProtoMember(1)]
            public SceneLighting.System System;
            [ProtoMember(2)]
            public SceneLighting.ColourSet ColourSet;
            [ProtoMember(3)]
            public Engine.ColourRGB MainColour;
            [ProtoMember(4)]
            public float DirectionalAmbientLevel;
            [ProtoMember(6)]
            public float PointAmbientLevel;
            [ProtoMember(7)]
            public float PointIntensity;
            [ProtoMember(8)]
            public float PointYPos;
            [ProtoMember(9)]
            public float PointHeight;
            public Options()
            {
                this.ResetDefaults();
            }
            public void ResetDefaults()
            {
                this.System = SceneLighting.System.Point;
                this.ColourSet = SceneLighting.ColourSet.Yellow;
                this.DirectionalAmbientLevel = 0.2f;
                this.PointAmbientLevel = 0.6f;
                this.PointIntensity = 1.2f;
                this.PointYPos = 0f;
                this.PointHeight = 30f;
                // MainColour is set last from the preset, so it matches ColourSet after every
                // reset; Yellow gives (1, 0.996, 0.91) passed through A(0.95f).
                SceneLighting.ApplyPreset(this.ColourSet, ref this.MainColour);
            }
            /// <summary>
            /// Any failure resets every field, not just the bad one; for example, a PointIntensity
            /// of 0.05 also restores System, ColourSet and both ambient levels.
            /// </summary>
            public void Validate()
            {
                if (this.MainColour.a(Engine.Colour.Black) || this.PointIntensity < 0.1f)
                {
                    Logger.h(StringTable.Bzx());
                    this.ResetDefaults();
                }
            }
            public override string ToString()
            {
                return StringTable.BzY() + this.System.ToString() + StringTable.Bzy() + this.ColourSet.ToString() + StringTable.BzZ() + this.DirectionalAmbientLevel.ToString() + StringTable.Bzz() + this.PointAmbientLevel.ToString() + StringTable.bAA() + this.PointIntensity.ToString() + StringTable.bAa() + this.PointYPos.ToString() + StringTable.bAB() + this.PointHeight.ToString();
            }
        }
        public enum ColourSet : sbyte
        {
            White,
            Yellow,
            Blue,
            Red,
            Custom
        }
        public enum System : sbyte
        {
            Directional,
            Point
        }
        /// <summary>
        /// Writes through ref so that Custom can leave the caller's colour untouched; values
        /// outside the enum are logged and also leave it unchanged.
        /// </summary>
        public static void ApplyPreset(SceneLighting.ColourSet e, ref Engine.ColourRGB f)
        {
            switch (e)
            {
                case SceneLighting.ColourSet.White:
                    f = Engine.Colour.White;
                    return;
                case SceneLighting.ColourSet.Yellow:
                    f = new Engine.ColourRGB(1f, 0.996f, 0.91f).A(0.95f);
                    return;
                case SceneLighting.ColourSet.Blue:
                    f = new Engine.ColourRGB(0.85f, 0.89f, 1f);
                    return;
                case SceneLighting.ColourSet.Red:
                    f = new Engine.ColourRGB(1f, 0.92f, 0.9f);
                    return;
                case SceneLighting.ColourSet.Custom:
                    return;
                default:
                    Logger.h(StringTable.aKo() + e.ToString());
                    return;
            }
        }
    }
}
