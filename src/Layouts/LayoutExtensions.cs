/*
 * Maps a DeviceProfile.Layout value to a display name from the StringResources.StringTable
 * accessors, so callers can write layout.ToLayoutName().
 */
namespace Layouts
{
    public static class LayoutExtensions
    {
        public static string ToLayoutName(this DeviceProfile.Layout layout)
        {
            switch (layout)
            {
                case DeviceProfile.Layout.Desktop:
                    return StringResources.StringTable.DesktopLayoutName();
                case DeviceProfile.Layout.PhonePortrait:
                    return StringResources.StringTable.PhonePortraitLayoutName();
                case DeviceProfile.Layout.PhoneLandscape:
                    return StringResources.StringTable.PhoneLandscapeLayoutName();
                case DeviceProfile.Layout.TabletPortrait:
                    return StringResources.StringTable.TabletPortraitLayoutName();
                case DeviceProfile.Layout.TabletLandscape:
                    return StringResources.StringTable.TabletLandscapeLayoutName();
                // Any layout not matched by the five cases above, including an integer cast to the
                // enum, returns the unknown-layout name instead of throwing.
                default:
                    return StringResources.StringTable.UnknownLayoutName();
            }
        }
    }
}
