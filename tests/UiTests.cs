using System.Linq;
using CardGame;
using Layouts;
using Xunit;

public class UiTests
{
    static TextBox EditBox(TextBox.InputMode mode)
    {
        var box = new TextBox(null, "score", TextBox.EditSlot, "style", "", new Engine.Dimension(0, 0, 200, 30));
        box.SetInputMode(mode);
        box.BeginEdit(1);
        return box;
    }

    [Fact]
    public void IntegerBoxTakesDigitsRefusesLettersAndUndoes()
    {
        TextBox box = EditBox(TextBox.InputMode.Integer);

        Assert.True(box.TypeChar('4'));
        Assert.True(box.TypeChar('2'));
        Assert.False(box.TypeChar('a'));
        Assert.Equal("42", box.GetText());

        box.Undo();
        Assert.Equal("4", box.GetText());
    }

    [Fact]
    public void CaretKeysCopyPasteAndEscape()
    {
        TextBox box = EditBox(TextBox.InputMode.Any);
        foreach (char c in "moon") box.TypeChar(c);
        box.PressKey(InputKey.Home);
        box.TypeChar('>');
        Assert.Equal(">moon", box.GetText());

        box.PressKey(InputKey.End);
        box.PressKey(InputKey.Back);
        Assert.Equal(">moo", box.GetText());

        Keyboard.ControlDown = true;
        try
        {
            box.TypeChar('c');
            box.TypeChar('v');
        }
        finally { Keyboard.ControlDown = false; }
        Assert.Contains("moo", box.GetText().Substring(1));

        box.PressKey(InputKey.Escape);
        Assert.Equal("", box.GetText());
    }

    [Fact]
    public void DecimalBoxRefusesALeadingPointAMinusAndAFourthWholeDigit()
    {
        TextBox box = EditBox(TextBox.InputMode.Decimal);
        Assert.False(box.TypeChar('.'));
        Assert.False(box.TypeChar('-'));
        foreach (char c in "123") Assert.True(box.TypeChar(c));
        Assert.False(box.TypeChar('4'));
        Assert.True(box.TypeChar('.'));
        Assert.False(box.TypeChar('.'));
        Assert.Equal("123.", box.GetText());
    }

    [Fact]
    public void PageBuildsItsOwnPanelAndControlsForEachLayout()
    {
        var device = new DeviceProfile(false, null, null, null, false, null, null);
        var built = new[] { DeviceProfile.Layout.Desktop, DeviceProfile.Layout.PhonePortrait }.Select(layout =>
        {
            var request = new PageRequest(device, layout);
            var screen = new App.Layouts.LayoutScreen(request, new HostContext(request));
            Assert.True(screen.TryBuildPage(request));
            return request.GetFactory().Pages.Values.Single();
        }).ToList();

        Assert.Equal(DeviceProfile.Layout.Desktop, built[0].Layout);
        Assert.Equal(DeviceProfile.Layout.PhonePortrait, built[1].Layout);
        Assert.NotSame(built[0].Panels.Single(), built[1].Panels.Single());
        Assert.All(built, page => Assert.NotEmpty(page.Panels.Single().Items));
    }

    // One frame of the host's window: the name page (an edit box, two buttons) drawn through its
    // host with the skin loaded, the sprites drawn so far; then RoundHud's canvas pair (F, k, aL)
    // and one rectangle more.
    class OneFrame : DeviceProfile
    {
        public long Controls, PageSprites, LaterSprites;
        public OneFrame() : base(false, null, null, null, false, null, null) { }
        protected override void Render()
        {
            var request = new PageRequest(this);
            var host = new HostContext(request);
            CardGame2.SkinBuilder.LoadSkin(request, AudioAssets.ContentRootPath, StringResources.StringTable.BdN());
            new App.Layouts2.PlayerNamePage(request, host, null);
            host.Open(App.Layouts2.PlayerNamePage.PageKey, null);
            host.Draw();
            Controls = request.GetFactory().Pages.Values.SelectMany(page => page.Panels).Sum(panel => panel.Items.Count);
            Yo.k();
            PageSprites = GraphicsDevice.Metrics.SpriteCount;
            Yo.F(true);
            Yo.k();
            Yo.aL();
            Yo.DrawRectangle(new Engine.Dimension(0f, 0f, 10f, 10f), Microsoft.Xna.Framework.Color.White);
            Yo.k();
            LaterSprites = GraphicsDevice.Metrics.SpriteCount;
            Exit();
        }
    }

    [Fact]
    public void PageControlsDrawTheirSkinAndTheFrameOutlivesACanvasPair()
    {
        var frame = new OneFrame();
        frame.Run();
        frame.Dispose();

        Assert.True(frame.Controls > 0);
        Assert.Equal(frame.Controls, frame.PageSprites);
        Assert.Equal(frame.PageSprites + 1, frame.LaterSprites);
    }
}
