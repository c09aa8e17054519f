using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using App.Chat;
using CardGame;
using CardGame2;

// The program without a window. Its data folder (XDG data home) and the desktop (HOME) point into
// a temp folder before anything reads AppEnvironment; the folder goes when the run ends.
static class Headless
{
    static readonly string Root = Path.Combine(Path.GetTempPath(), "hearts-tests-" + Environment.ProcessId);

    [ModuleInitializer]
    internal static void UseTempFolders()
    {
        Directory.CreateDirectory(Path.Combine(Root, "data"));
        Directory.CreateDirectory(Path.Combine(Root, "Desktop"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
        Environment.SetEnvironmentVariable("HOME", Root);
        AppDomain.CurrentDomain.ProcessExit += (_, _) => Directory.Delete(Root, true);
        // A window of the host (DeviceProfile.Run) opens offscreen when there is no display.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            setenv("SDL_VIDEODRIVER", "offscreen", 0);
    }
    [DllImport("libc")]
    static extern int setenv(string name, string value, int overwrite);

    class Host : App.Layouts.MainScreen
    {
        public Host() : base(new string[0], true, null, null, null, true, null, null, false) { }
        public TableController Start() => TryStart() ? (TableController)typeof(App.Layouts.MainScreen).GetField("instance", Private).GetValue(this) : null;
    }
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    // The table as MainScreen.TryStart makes it once the device exists (MainScreen keeps it private).
    public static TableController StartTable() => new Host().Start();

    // A new profile and its settings become the table's, as the first lines of BeginGame do: the
    // rest of BeginGame sets the lights and the cursor and clears the frame, which needs the renderer.
    public static SaveSlot OpenProfile(TableController table, string name)
    {
        SaveSlot slot = table.GetMenuScreen().Screen.CreateSlot(name, name, "de");
        var settings = new RoundContext(table, slot);
        settings.A(false, false);
        typeof(TableController).GetField("saveSlot", Private).SetValue(table, slot);
        typeof(TableController).GetField("roundContext", Private).SetValue(table, settings);
        return slot;
    }

    // A table with a new profile and the computer seats' player, made as TableController.BeginGame makes it.
    public static TableController StartWithComputerPlayers(string name)
    {
        TableController table = StartTable();
        OpenProfile(table, name);
        HeartsRules rules = table.GetHeartsRules();
        var game = table.GetGame();
        var ai = new AiController(game, game.PrimaryView(), new App.Chat.d.cai { auO = true }, game.a(StringResources.StringTable.Bdq(), false), "hank",
            new AiController.cam(rules.d), new AiController.can(rules.A), new AiController.cap(rules.A), new AiController.caq(rules.A), new AiController.cas(rules.A),
            new AiController.cat(rules.A), new AiController.cau(rules.B), new AiController.cav(rules.A), new AiController.caw(_ => null));
        if (!ai.d()) { ai.A(); }
        typeof(TableController).GetField("aiController", Private).SetValue(table, ai);
        return table;
    }

    // A single game begun as the table's starter does, played frame by frame (the card view's
    // step, then the rules') until the hands are dealt.
    public static HeartsRules DealGame(TableController table)
    {
        HeartsRules rules = table.GetHeartsRules();
        table.GetInteractions().SetPhase(HeartsRules.Mode.Single);
        for (int frame = 0; frame < 400 && rules.d().Hands[0].FirstSet.Group.NumCards == 0; frame++)
            Step(table, rules, 1);
        return rules;
    }

    // One frame of a game against the computer seats: the player's clicks pass, take the passed
    // cards and go on after each hand, its cards are played for it.
    public static void PlayFrame(TableController table, HeartsRules rules)
    {
        HeartsRules.MainVars session = rules.GetSession();
        HeartsRules.PassingVars passing = session.PassingVars;
        bool pass = passing.State == CardPassingController.PassingPhase.Passing && passing.Players[0].NumCardsPassed < 3 && passing.Players[0].UndoLastPassedCard == 0 && !table.GetDeck().IsLaneActive(0);
        bool handOver = session.PlayingVars.EndRoundState == RoundController.EndState.Won || session.PlayingVars.EndRoundState == RoundController.EndState.Lost;
        if (pass)
            passing.HoverCard = 0;
        if (pass || passing.State == CardPassingController.PassingPhase.Reveal || handOver)
            rules.OnClick(0, true);
        rules.Play.PlayForPlayer();
        Step(table, rules, 1);
    }

    // A pointer or key event at a canvas point, as the host hands it to the table.
    public static void Send(TableController table, App.Display.az.A kind, float x = 0f, float y = 0f, Layouts.InputKey key = default)
    {
        float scale = table.GetGame().YO.GetScale();
        table.HandleInput(new App.Display.az.InputEvent { BZV = kind, BZv = new Microsoft.Xna.Framework.Vector2(x * scale, y * scale), BZw = kind == App.Display.az.A.PointerDown, BZX = key });
    }

    // Frames of 50 ms: the clock, the card view's step, then the rules'.
    public static void Step(TableController table, HeartsRules rules, int frames)
    {
        for (int frame = 0; frame < frames; frame++)
        {
            table.GetGame().TotalSeconds += 0.05;
            table.GetGame().FrameSeconds = 0.05f;
            table.GetDeck().Update();
            rules.Update();
        }
    }

    // The saved-games list opened (the table's menu asks for it) with its first row picked; its
    // page's controls come back, to press one of its buttons.
    public static List<TextBox> PickFirstSavedGame(TableController table, out App.Layouts.HoverInfo list)
    {
        Xunit.Assert.True(table.GetFlow().Open(App.Layouts.SavePages.SavedGames, null));
        var controls = table.GetView().GetFactory().Pages.Values.SelectMany(page => page.Panels).SelectMany(panel => panel.Items).ToList();
        list = controls.OfType<App.Layouts.HoverInfo>().Single();
        list.PressAt(list.Bounds.X + 1, list.Bounds.Y + 1);
        return controls;
    }
}
