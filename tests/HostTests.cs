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
    public void BubbleSitsInItsSlotAndRaisedSlotsFollowTheBoxHeight()
    {
        var device = new DeviceProfile(false, null, null, null, false, null, null);
        var bubbles = new App.Packing.BubbleRenderer(device);
        var box = new CardGame.TextBox(null, "bubble", CardGame.TextBox.EditSlot, "style", "", new Engine.Dimension(0, 0, 100, 30));

        bubbles.PlaceBubble(box, default(App.Display.bh.TexCoordId), App.Packing.BubbleRenderer.BubbleSlot.Right, 0.5f);
        Assert.Equal(new Microsoft.Xna.Framework.Vector2(94, 50), box.TextAnchor);
        Assert.Equal(0.5f, box.Glyph.Opacity);

        bubbles.PlaceBubble(box, default(App.Display.bh.TexCoordId), App.Packing.BubbleRenderer.BubbleSlot.LeftRaised, 1f);
        Assert.Equal(new Microsoft.Xna.Framework.Vector2(6, 24), box.TextAnchor);

        var tall = new CardGame.TextBox(null, "tall", CardGame.TextBox.EditSlot, "style", "", new Engine.Dimension(0, 0, 100, 80));
        bubbles.PlaceBubble(tall, default(App.Display.bh.TexCoordId), App.Packing.BubbleRenderer.BubbleSlot.LeftRaised, 1f);
        Assert.Equal(new Microsoft.Xna.Framework.Vector2(6, 0), tall.TextAnchor);
        Assert.Equal(App.Display.Font.Alignment.ByI, tall.Glyph.Effect);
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
