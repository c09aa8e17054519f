using System.Collections.Generic;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;

namespace App.Chat
{
    /// <summary>The versions of the online protocols the table speaks, by kind.</summary>
    public static class g
    {
        /// <summary>A protocol (the table gives its game's version under 1).</summary>
        public enum cbl : sbyte { }

        private static readonly Dictionary<cbl, float> versions = new Dictionary<cbl, float>();

        public static void SetVersion(cbl kind, float version) => versions[kind] = version;
        public static void A(cbl kind, float version) => SetVersion(kind, version);
    }

    /// <summary>What the side panel (the chat beside the table) shows and where: the online side fills it, the table places it.</summary>
    public class SidePanelContent
    {
        /// <summary>The panel's place: left, right and top edges, its size, the text's shadow offset and colour.</summary>
        public class cgg
        {
            public float BaS, Bas, BaT;
            public Size BaR;
            public Vector2 Bau;
            public ColourRGBA Bav;
        }

        public readonly cgg Placement = new cgg();

        public cgg GetPlacement() => Placement;
        public cgg A() => GetPlacement();
    }
}
