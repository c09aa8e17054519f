using System;
using System.IO;
using System.Linq;
using App.Chat;
using Layouts;
using StringResources;
using Xunit;

public class HostTests
{
    [Fact]
    public void MergeTakesTheNewestCopyOfEachFileAndWritesTheManifest()
    {
        string root = Directory.CreateTempSubdirectory().FullName;
        string first = Directory.CreateDirectory(Path.Combine(root, "first")).FullName;
        string second = Directory.CreateDirectory(Path.Combine(root, "second")).FullName;
        string output = Directory.CreateDirectory(Path.Combine(root, "output")).FullName;
        string suffix = StringTable.GetString93();
        File.WriteAllText(Path.Combine(first, "match" + suffix), "old");
        File.WriteAllText(Path.Combine(second, "match" + suffix), "new");
        File.SetLastWriteTimeUtc(Path.Combine(first, "match" + suffix), DateTime.UtcNow.AddHours(-1));
        File.WriteAllText(Path.Combine(first, "only" + suffix), "one");

        Assert.True(FileSynchronizer.MergeFiles(new[] { first, second }, output, null, "manifest"));

        Assert.Equal("new", File.ReadAllText(Path.Combine(output, "match" + suffix)));
        Assert.Equal("one", File.ReadAllText(Path.Combine(output, "only" + suffix)));
        Assert.True(File.Exists(Path.Combine(output, "manifest")));
        Assert.False(FileSynchronizer.MergeFiles(new[] { first, second }, output, null, "manifest"));
        Directory.Delete(root, true);
    }

    [Fact]
    public void EachLayoutHasItsOwnName()
    {
        var layouts = new[] { DeviceProfile.Layout.Desktop, DeviceProfile.Layout.PhonePortrait, DeviceProfile.Layout.PhoneLandscape, DeviceProfile.Layout.TabletPortrait, DeviceProfile.Layout.TabletLandscape };
        var names = layouts.Select(layout => layout.ToLayoutName()).ToList();

        Assert.Equal(names.Count, names.Distinct().Count());
        Assert.DoesNotContain(StringTable.UnknownLayoutName(), names);
        Assert.Equal(StringTable.UnknownLayoutName(), DeviceProfile.Layout.Unset.ToLayoutName());
    }
}
