namespace Layouts
{
    /// <summary>The host whose content is loaded: set when its content loads, cleared when it unloads.</summary>
    public static class ScreenRegistry
    {
        public static DeviceProfile Current { get; private set; }

        public static void Register(DeviceProfile device) => Current = device;
        public static void A(DeviceProfile device) => Register(device);
        public static void Clear() => Current = null;
        public static void A() => Clear();
    }
}
