using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using App.Chat;
using CardGame;
using CardGame2;
using CardsCore;
using Layouts;
using StringResources;
using Xunit;

[Collection("Headless")]
public class ScreensTests
{
    static MatchHistory.GameRecord PlayedGame() => new MatchHistory.GameRecord
    {
        Date = Bt.K(), Type = MatchHistory.GameType.Comp, Turns = 13,
        Players = new[] { new MatchHistory.PlayerRecord { Name = "alice", Id = 7, Score = 26, Hits = 1 }, new MatchHistory.PlayerRecord { Seat = 1, Name = "north", Score = 104 } }
    };

    // The statistics screen's export/import button, answered as the player does: go on, then export (First) or import (Second).
    static void ExportOrImport(TableController table, PageRequest.PopupResult choice)
    {
        table.GetView().ClosePopup();
        table.GetStatsScreen().ExportStats();
        table.GetView().Answer(PageRequest.PopupResult.First);
        table.GetView().Answer(choice);
    }

    static TableController TableWithStoredGame(MatchHistory.GameRecord game)
    {
        TableController table = Headless.StartTable();
        Headless.OpenProfile(table, "alice");
        table.GetScorekeeper().GetGames().Add(game);
        Assert.True(table.GetScorekeeper().TrySave());
        ExportOrImport(table, PageRequest.PopupResult.First);
        return table;
    }

    [Fact]
    public void ExportedStatisticsImportBack()
    {
        MatchHistory.GameRecord game = PlayedGame();
        TableController table = TableWithStoredGame(game);
        MatchHistory history = table.GetScorekeeper();
        history.DeleteSaveFile();

        ExportOrImport(table, PageRequest.PopupResult.Second);
        table.GetView().Answer(PageRequest.PopupResult.First);

        Assert.True(history.GetGames().Single().SameAs(game));
        Assert.True(history.TrySetGameType(MatchHistory.GameType.Unset));
        Assert.Equal(1, history.GameCount());
    }

    [Fact]
    public void StatisticsOfAnotherProfileAreRefused()
    {
        TableController table = TableWithStoredGame(PlayedGame());
        Headless.OpenProfile(table, "bob");

        ExportOrImport(table, PageRequest.PopupResult.Second);
        table.GetView().Answer(PageRequest.PopupResult.First);

        Assert.Equal(StringTable.bKE(), table.GetView().GetTextControl().GetText());
        Assert.Equal(0, table.GetScorekeeper().GameCount());
    }

    // The old edition's settings file: 16 header bytes, then its settings record.
    static byte[] OldSettingsFile(string name)
    {
        Type record = typeof(SettingsImporter).GetNestedType("RulesBlock", System.Reflection.BindingFlags.NonPublic);
        byte[] file = new byte[16 + Marshal.SizeOf(record)];
        void Put(string field, byte[] value) => value.CopyTo(file, 16 + (int)Marshal.OffsetOf(record, field));
        Put("Version", BitConverter.GetBytes(2f));
        Put("Seq", BitConverter.GetBytes(4321u));
        Put("Feedback", BitConverter.GetBytes(12u));
        Put("Day", Encoding.ASCII.GetBytes("fr"));
        Put("Password", Encoding.ASCII.GetBytes(name));
        Put("Time", Encoding.ASCII.GetBytes("2150"));
        return file;
    }

    [Fact]
    public void OldEditionSettingsBecomeTheNewProfileOnce()
    {
        TableController table = Headless.StartTable();
        UserFileManager files = table.GetMenuScreen().Screen;
        string oldFile = files.GetFilePath("dora", files.ProfileName);
        File.WriteAllBytes(oldFile, OldSettingsFile("dora"));

        SaveSlot slot = files.CreateSlot("dora", "dora", "de");

        Assert.Equal("fr", slot.Title);
        Assert.Equal(12u, slot.runCounter);
        Assert.Equal(4321, slot.GetUserId());
        Assert.Equal(2.15f, slot.gameVersion);
        Assert.False(files.Factory(table.GetGame(), table.GetMenuScreen(), files, files.PrimaryStorage, oldFile, files.GetFilePath("dora", files.ProfileSuffix)));
    }

    [Fact]
    public void DeletedSaveLeavesTheSavedGamesList()
    {
        TableController table = Headless.StartTable();
        Headless.OpenProfile(table, "erin");
        HeartsRules rules = Headless.DealGame(table);
        Assert.True(rules.SaveGame(false, null));

        var controls = Headless.PickFirstSavedGame(table, out var list);
        Assert.True(rules.HasSavedGame(null, false));
        Assert.NotEqual(StringTable.NoSavesText(), Assert.Single(list.Rows)[0]);

        controls.Single(control => control.GetText() == StringTable.DeleteLabel()).Click();
        // The question dims the list under it, and its three buttons lie apart.
        Panel popup = table.GetView().Popup;
        Assert.True((bool)typeof(Panel).GetField("dimBehind", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(popup));
        var buttons = popup.Items.Skip(2).Select(button => button.Bounds).ToList();
        Assert.All(buttons.Zip(buttons.Skip(1)), pair => Assert.True(pair.First.X + pair.First.W < pair.Second.X));
        table.GetView().Answer(PageRequest.PopupResult.First);

        Assert.False(rules.HasSavedGame(null, false));
        Assert.Equal(StringTable.NoSavesText(), Assert.Single(list.Rows)[0]);
    }

    [Fact]
    public void SaveOnClosingLoadsFromTheSavedGamesList()
    {
        TableController table = Headless.StartTable();
        Headless.OpenProfile(table, "gina");
        HeartsRules rules = Headless.DealGame(table);
        CardGame2.CardRules.GameState dealt = rules.d();
        Assert.True(rules.SaveGame(true, null)); // as TableController.ResetSession saves when the window closes
        rules.Reset();

        Headless.PickFirstSavedGame(table, out _).Single(control => control.GetText() == StringTable.LoadLabel()).Click();

        Assert.True(rules.HasGame(false));
        Assert.True(rules.d().IsEqualTo(dealt));
    }

    [Fact]
    public void DecksPackStaysLockedUntilThePurchaseIsPaid()
    {
        TableController table = Headless.StartTable();
        var pack = new App.Layouts2.ItemBrowser.BrowserItem { Kind = App.Layouts2.ItemBrowser.DecksPack };

        Assert.False(CardGame.CardRules.CanPlayCard(table, pack));
        Assert.False(table.GetDeck().IsDlcActivated());
        DecksPackStore.SetPaid(true);
        try
        {
            Assert.True(CardGame.CardRules.CanPlayCard(table, pack));
            Assert.True(table.GetDeck().IsDlcActivated());
        }
        finally { DecksPackStore.SetPaid(false); }
    }

    [Fact]
    public void LoginOptionsKeepThePortBetween1024And64535()
    {
        var request = new PageRequest(new DeviceProfile(false, null, null, null, false, null, null), DeviceProfile.Layout.Desktop);
        var options = new IdleTracker.Options();
        var page = new App.Layouts2.LoginOptionsPanel(new HostContext(request), null, null, null, () => options);
        Assert.True(page.TryBuildPage(request));
        CardGame.TextBox port = page.Slot05;
        port.SetInputMode(CardGame.TextBox.InputMode.Integer);

        foreach (var (typed, kept) in new[] { ("80", 1024), ("65000", 64535), ("5000", 5000) })
        {
            port.BeginEdit(1);
            while (port.GetText().Length > 0) port.PressKey(InputKey.Back);
            foreach (char c in typed) port.TypeChar(c);
            port.PressKey(InputKey.Enter);
            Assert.Equal(kept, options.PortNum);
            Assert.Equal(kept.ToString(), port.GetText());
        }
    }

    // A left press at a canvas point and characters typed into the window, as the host hands them to the table.
    static void Press(TableController table, float x, float y) => Headless.Send(table, App.Display.az.A.PointerDown, x, y);
    static void TypeIntoWindow(TableController table, string text)
    {
        var typed = (Action<char>)typeof(DeviceProfile).GetField("TextInput", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(table.GetGame());
        foreach (char c in text) typed(c);
    }

    [Fact]
    public void NameTypedIntoTheClickedBoxMakesTheProfileOnStart()
    {
        TableController table = Headless.StartTable();
        UserFileManager files = table.GetMenuScreen().Screen;
        SaveSlot started = null;
        files.OnSlotSaved = (slot, created, flag) => (started = slot) != null; // the table's BeginGame needs the renderer
        Assert.True(table.GetFlow().Open(App.Layouts2.PlayerNamePage.PageKey, ""));

        Press(table, 320, 217);
        TypeIntoWindow(table, "ann");
        Press(table, 320, 317);

        Assert.Equal("ann", started?.GetFileName());
        Assert.True(files.DeleteProfile("ann")); // only tells that the profile file is there
    }
}
