using CardGame;
using Layouts;

namespace App.Display
{
    /// <summary>Fits the device's font to the session's skin.</summary>
    public static class aO
    {
        /// <summary>The device's font is scaled so that a line of text is as high as the session's layout asks (its metrics' TextScale).</summary>
        public static void FitFont(DeviceProfile device, PageRequest view)
        {
            float line = view?.GetMetrics()?.TextScale ?? 0f;
            if (device?.YN != null && line > 0f)
                device.YN.SetScale(line / Font.LineHeight, false);
        }
        public static void A(DeviceProfile device, PageRequest view) => FitFont(device, view);
    }

    /// <summary>The options of the online tables, given before the game interface is made (the online side reads them).</summary>
    public static class aS
    {
        public struct Values
        {
            public bool First, Second, Third, Fourth, Fifth, Sixth;
            public int MinSeats, MidSeats, MaxSeats;
        }

        public static Values Current;

        public static void Configure(bool first, bool second, int minSeats, int midSeats, bool third, bool fourth, bool fifth, int maxSeats, bool sixth)
        {
            Current = new Values { First = first, Second = second, MinSeats = minSeats, MidSeats = midSeats, Third = third, Fourth = fourth, Fifth = fifth, MaxSeats = maxSeats, Sixth = sixth };
        }
        public static void A(bool first, bool second, int minSeats, int midSeats, bool third, bool fourth, bool fifth, int maxSeats, bool sixth)
            => Configure(first, second, minSeats, midSeats, third, fourth, fifth, maxSeats, sixth);
    }

    /// <summary>The sound bank of the table's notices, kept from loading the content to unloading it.</summary>
    public static class ae
    {
        public static DeviceProfile Device;
        public static SoundBank Sounds;

        public static void Load(DeviceProfile device, SoundBank sounds)
        {
            Device = device;
            Sounds = sounds;
        }
        public static void A(DeviceProfile device, SoundBank sounds) => Load(device, sounds);

        public static void Unload()
        {
            Device = null;
            Sounds = null;
        }
        public static void a() => Unload();
    }
}
