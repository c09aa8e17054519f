using System.Collections.Generic;
using App.Layouts2;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;

namespace App.Chat
{
    /// <summary>Which pages are the online ones (the table lets the player act on them outside a game).</summary>
    public static class E
    {
        public static bool IsOnlinePage(ActionArgs? key) => key == AppState.cb || key == AppState.cc || key == AppState.cC || key == AppState.cD || key == PortState.To;
        public static bool A(ActionArgs? key) => IsOnlinePage(key);
    }

    /// <summary>The versions of the online protocols the table speaks, by kind.</summary>
    public static class g
    {
        /// <summary>A protocol (the table gives its game's version under 1).</summary>
        public enum cbl : sbyte { }

        private static readonly Dictionary<cbl, float> versions = new Dictionary<cbl, float>();

        public static void SetVersion(cbl kind, float version) => versions[kind] = version;
        public static void A(cbl kind, float version) => SetVersion(kind, version);
    }

    /// <summary>The chat's sounds: the bank they play from, on or off, and the profile's online options they follow.</summary>
    public class LayoutOptions
    {
        private readonly DeviceProfile device;
        private readonly IdleTracker.OptionsCallback getOptions;
        private SoundBank sounds;
        private bool on;

        public LayoutOptions(DeviceProfile device, App.Display.MainMenuScreen menu, IdleTracker.OptionsCallback getOptions)
        {
            this.device = device;
            this.getOptions = getOptions;
        }

        public void SetSounds(SoundBank bank, bool on)
        {
            sounds = bank;
            this.on = on;
        }
        public void A(SoundBank bank, bool on) => SetSounds(bank, on);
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
