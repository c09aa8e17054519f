using App.Chat;
using CardGame;
using CardGame2;
using Xunit;

[Collection("Headless")]
public class TableTests
{
    [Fact]
    public void SavedGameIsRestoredEqual()
    {
        TableController table = Headless.StartTable();
        Headless.OpenProfile(table, "carol");
        HeartsRules rules = Headless.DealGame(table);
        CardGame2.CardRules.GameState dealt = rules.d();
        Assert.Equal(13, dealt.Hands[0].FirstSet.Group.NumCards);

        Assert.True(rules.SaveGame(false, null));
        rules.Reset();
        Assert.False(rules.HasGame(false));
        table.GetInteractions().SetPhase(HeartsRules.Mode.Single);

        Assert.True(rules.d().IsEqualTo(dealt));
    }

    [Fact]
    public void CreatedProfileIsFoundAgain()
    {
        UserFileManager files = Headless.StartTable().GetMenuScreen().Screen;
        SaveSlot made = files.CreateSlot("frank", "frank", "it");

        Assert.True(files.TryLoadProfile("frank", null, false, out string country, out bool failed, out _, out SaveSlot found));
        Assert.Equal("it", country);
        Assert.False(failed);
        Assert.Equal(made.GetUserId(), found.GetUserId());
        Assert.False(files.TryLoadProfile("nobody", null, false, out _, out _, out _, out _));
    }
}
