/*
 * Turns key input into table and host actions, keeps a round clock, builds a statistics table from
 * match history with export and import of that history, and sizes the board. Every class here is
 * built from the same TableController and reaches the device, page, rules, deck and round data
 * through it. InputController and GameTimer also cache the device, and InputController caches the
 * page, once at construction. InputController sends every host-bound action through SendAction,
 * which may finish the round through CompleteRound first. GameTimer writes elapsed time into the
 * round data that Resume later reads back. StatsScreen hands FillStats and ExportStats to its
 * table as callbacks.
 */
namespace CardGame
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using App.Chat;
    using App.Display;
    using App.Layouts;
    using App.Layouts2;
    using App.Packing;
    using CardGame2;
    using CardsCore;
    using Layouts;
    using StringResources;

    /// <summary>
    /// Routes numbered keys to hand-card choices, option choices, or deck and set selection,
    /// depending on the game's state. Host-bound requests go through SendAction, and round
    /// completion goes through CompleteRound.
    /// </summary>
    public class InputController
    {
        /// <summary>
        /// Read from the table once in the constructor and reused by ClearSelection and the refresh
        /// calls in CompleteRound.
        /// </summary>
        private DeviceProfile device;
        private TableController table;
        /// <summary>
        /// Cached from table.f() at construction and never replaced here. SendAction and
        /// CompleteRound test it for null, but SelectDeck and SelectSet call aN() on it directly.
        /// </summary>
        private PageRequest page;
        public InputController(TableController table)
        {
            this.table = table;
            this.device = table.A();
            this.page = this.table.f();
        }

        /// <summary>
        /// The action is forwarded only when a page exists and the host's j() is true; otherwise a
        /// log call is made and the action is dropped.
        /// </summary>
        private void SendAction(uint action)
        {
            if (this.page == null)
            {
                Logger.R(null);
            }
            else if (!((HostContext)this.table.G()).j())
            {
                Logger.M(null);
            }
            else
            {
                // When the host reports bsR, the round is completed before the action is
                // forwarded, so the host receives the action after the round's state has been
                // reset.
                if (((HostContext)this.table.G()).h() == FlowController.bsR)
                {
                    this.CompleteRound(true, true);
                }
                ((HostContext)this.table.G()).A((ActionArgs) action, (object)null);
            }
        }

        /// <summary>
        /// Returns true only when the key was consumed, so the caller can pass unhandled keys on.
        /// Exactly one of three branches is taken, chosen by Game.aI() and Game.aG(): hand-card
        /// keys, deck and set keys, or option keys.
        /// </summary>
        public bool HandleCommand(InputKey key)
        {
            // While V() is true, no key is handled and every key falls through to the caller.
            if (AppEnvironment.V())
            {
                return false;
            }
            if (this.table.Game.aI() && !this.table.Game.aG())
            {
                // All the numbered keys are ignored during the passing phase. The same ten keys
                // map to indices 0 to 9 here and in the option branch below, with wd as index 9.
                if (!this.table.IsPassingPhase())
                {
                    if (key == InputKey.wE)
                    {
                        this.ChooseHandCard(0);
                        return true;
                    }
                    if (key == InputKey.we)
                    {
                        this.ChooseHandCard(1);
                        return true;
                    }
                    if (key == InputKey.wF)
                    {
                        this.ChooseHandCard(2);
                        return true;
                    }
                    if (key == InputKey.wf)
                    {
                        this.ChooseHandCard(3);
                        return true;
                    }
                    if (key == InputKey.wG)
                    {
                        this.ChooseHandCard(4);
                        return true;
                    }
                    if (key == InputKey.wg)
                    {
                        this.ChooseHandCard(5);
                        return true;
                    }
                    if (key == InputKey.wH)
                    {
                        this.ChooseHandCard(6);
                        return true;
                    }
                    if (key == InputKey.wh)
                    {
                        this.ChooseHandCard(7);
                        return true;
                    }
                    if (key == InputKey.wI)
                    {
                        this.ChooseHandCard(8);
                        return true;
                    }
                    if (key == InputKey.wd)
                    {
                        this.ChooseHandCard(9);
                        return true;
                    }
                }
            }
            else if (this.table.Game.aG())
            {
                // This branch is taken whenever aG() is true, whatever aI() returns.
                if (!this.table.IsPassingPhase())
                {
                    if (key == InputKey.wD)
                    {
                        this.SelectDeck();
                        return true;
                    }
                    if (key == InputKey.WW)
                    {
                        this.SelectSet();
                        return true;
                    }
                }
            }
            else
            {
                if (!this.table.IsPassingPhase())
                {
                    if (key == InputKey.wE)
                    {
                        this.ChooseOption(0);
                        return true;
                    }
                    if (key == InputKey.we)
                    {
                        this.ChooseOption(1);
                        return true;
                    }
                    if (key == InputKey.wF)
                    {
                        this.ChooseOption(2);
                        return true;
                    }
                    if (key == InputKey.wf)
                    {
                        this.ChooseOption(3);
                        return true;
                    }
                    if (key == InputKey.wG)
                    {
                        this.ChooseOption(4);
                        return true;
                    }
                    if (key == InputKey.wg)
                    {
                        this.ChooseOption(5);
                        return true;
                    }
                    if (key == InputKey.wH)
                    {
                        this.ChooseOption(6);
                        return true;
                    }
                    if (key == InputKey.wh)
                    {
                        this.ChooseOption(7);
                        return true;
                    }
                    if (key == InputKey.wI)
                    {
                        this.ChooseOption(8);
                        return true;
                    }
                    if (key == InputKey.wd)
                    {
                        this.ChooseOption(9);
                        return true;
                    }
                    // Xu requests a skip, and like the numbered keys it is blocked during the
                    // passing phase.
                    if (key == InputKey.Xu)
                    {
                        this.RequestSkip();
                        return true;
                    }
                }
                // wm completes the round even during the passing phase, because this check sits
                // outside the IsPassingPhase guard.
                if (key == InputKey.wm)
                {
                    this.CompleteRound(true, true);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the table into state bRz before handing the phase to the rules. The dialogs and
        /// the rules' aQo are then updated in that order, after the new phase is set.
        /// </summary>
        public void SetPhase(HeartsRules.Mode phase)
        {
            this.table.SetState(TableController.TableState.bRz);
            this.table.GetHeartsRules().a(phase);
            this.table.GetDialogs().A();
            this.table.GetHeartsRules().aQo.A();
        }

        /// <summary>
        /// Same as CompleteRound with both refresh flags set, which CompleteRound clears again
        /// unless the page reports bsR.
        /// </summary>
        public void Reset()
        {
            this.CompleteRound(true, true);
        }

        public void ClearSelection()
        {
            SettingsDialog.A(this.device, 0, (SettingsDialog.cwa)null);
        }

        /// <summary>
        /// Forwards both flags unchanged to CompleteRound.
        /// </summary>
        public void A(bool refreshBefore, bool refreshAfter) => this.CompleteRound(refreshBefore, refreshAfter);

        /// <summary>
        /// Tears down whatever view the table state shows, then picks the next Hearts mode from the
        /// phase. It sets the table to bRZ, tells the page bsr, and triggers the host follow-up
        /// that matches the phase and the host state. The optional WindowMetrics calls bracket the
        /// work: C before and c after.
        /// </summary>
        public void CompleteRound(bool refreshBefore = true, bool refreshAfter = true)
        {
            if (this.page == null)
            {
                Logger.R(null);
            }
            else
            {
                // Both flags are cleared only when both are true and the page is not at bsR. A
                // caller passing (true, false) keeps its single refresh. Example: defaults with
                // J() != bsR give no refresh; defaults with J() == bsR give both.
                if (refreshBefore && refreshAfter && (this.page.J() != FlowController.bsR))
                {
                    refreshBefore = false;
                    refreshAfter = false;
                }
                if (refreshBefore)
                {
                    WindowMetrics.C(this.device);
                }
                // Runs page.aS() only while aN() is true.
                if (this.page.aN())
                {
                    this.page.aS();
                }
                // The three state checks are separate ifs rather than else-ifs. Only the bRz block
                // changes the state, and it returns when it does, so at most one of them acts.
                if (this.table.GetState() == TableController.TableState.bra)
                {
                    this.table.G().N().a().X();
                }
                if (this.table.GetState() == TableController.TableState.brA)
                {
                    this.table.G().N().A().r();
                }
                if (this.table.GetState() == TableController.TableState.bRz)
                {
                    // Host data is refreshed before the passing check, so it happens on both paths
                    // out of the bRz state.
                    if (((HostContext)this.table.G()).h() == FlowController.bsR)
                    {
                        this.table.G().C().OnDataChanged(null);
                    }
                    // In the passing phase the round is not finished here. The table moves to bRZ,
                    // the host's j() is told to run i() or J() depending on IsPhaseActive, and the
                    // method returns without touching the Hearts mode.
                    if (this.table.IsPassingPhase())
                    {
                        this.table.SetState(TableController.TableState.bRZ);
                        if (this.table.IsPhaseActive())
                        {
                            this.table.G().j().i();
                        }
                        else
                        {
                            this.table.G().j().J();
                        }
                        if (refreshAfter)
                        {
                            WindowMetrics.c(this.device);
                        }
                        return;
                    }
                    this.table.GetDialogs().A(true);
                    this.table.GetHeartsRules().A(false, null);
                    this.table.GetHeartsRules().ag();
                }
                // The flag is read before H().J() is called, so all the later branches use the
                // value from before that call.
                bool flag = this.table.G().H().i();
                this.table.G().H().J();
                this.table.GetGameInterface()?.A(false);
                // Playing wins over scoring. Tournament is used only in the scoring phase while
                // the flag is false, and Single covers every other case.
                if (this.table.IsPlayingPhase())
                {
                    this.table.SetHeartsPhase(HeartsRules.Mode.Playing);
                }
                else if (this.table.IsScoringPhase() && !flag)
                {
                    this.table.SetHeartsPhase(HeartsRules.Mode.Tournament);
                }
                else
                {
                    this.table.SetHeartsPhase(HeartsRules.Mode.Single);
                }
                // Set after the Hearts mode, so the table is in bRZ on every path that reaches the
                // host follow-ups below.
                this.table.SetState(TableController.TableState.bRZ);
                this.page.A(FlowController.bsr, null);
                this.table.GetHeartsRules().y();
                // The playing-phase call and the scoring chain below are independent, but a table
                // is not expected to be in both phases at once.
                if (this.table.IsPlayingPhase() && (((HostContext)this.table.G()).h() == FlowController.bsS))
                {
                    this.table.G().D().j();
                }
                // The host state picks which object receives A(true) or A(false). When the flag is
                // set, and the host is not at bsT and no reset was requested, c().B(true) runs
                // instead.
                if (this.table.IsScoringPhase() && ((((HostContext)this.table.G()).h() == FlowController.bsS) && !flag))
                {
                    ((de)this.table.G().D()).A(true);
                }
                else if (this.table.IsScoringPhase() && ((((HostContext)this.table.G()).h() == FlowController.bss) && !flag))
                {
                    ((de)this.table.G().d()).A(false);
                }
                else if (flag && ((((HostContext)this.table.G()).h() != FlowController.bsT) && !this.table.resetRequested))
                {
                    this.table.G().c().B(true);
                }
                // The reset request is consumed here, after it has suppressed the c().B(true) call
                // above, so it affects only one completion.
                if (this.table.resetRequested)
                {
                    this.table.resetRequested = false;
                }
                if (refreshAfter)
                {
                    WindowMetrics.c(this.device);
                }
            }
        }

        /// <summary>
        /// Option 10 is a special value that sends PortState.TP instead of storing a choice;
        /// HandleCommand itself only passes 0 to 9. Other non-negative values are written to the
        /// overlay's sj.Current. Either way the overlay gets A(-1, null) and is then cleared.
        /// Negative values do nothing.
        /// </summary>
        public void ChooseOption(sbyte option)
        {
            // No choice is made while V() is true, matching the guard at the top of HandleCommand.
            if (!AppEnvironment.V())
            {
                if (option == 10)
                {
                    this.SendAction((uint) PortState.TP);
                    this.table.GetOverlay()?.A(-1, null);
                    this.table.ClearOverlay(false);
                }
                else if (option >= 0)
                {
                    this.table.GetOverlay().sj.Current = option;
                    this.table.GetOverlay()?.A(-1, null);
                    this.table.ClearOverlay(false);
                }
            }
        }

        /// <summary>
        /// Works only when the table has a zoom object. The bounds check depends on the platform:
        /// under V() the index is checked against aX.Count, and under u() against aw. An index
        /// outside those bounds selects nothing.
        /// </summary>
        public void ChooseHandCard(sbyte index)
        {
            if (this.table.GetZoom() != null)
            {
                // This call runs before the bounds check, so it happens even for an index that is
                // then rejected.
                this.table.A().A(StringTable.BEF(), BG.cwb.bCh, 1f);
                if (AppEnvironment.V())
                {
                    // aX must exist and the index must be within its Count. Example: with 4
                    // entries, 0 to 3 are accepted and 4 is ignored.
                    if ((this.table.GetZoom().aX != null) && ((index >= 0) && (index < this.table.GetZoom().aX.Count)))
                    {
                        this.table.GetZoom().A((short) index);
                        this.table.G().n().A(false).K();
                    }
                }
                else if (AppEnvironment.u() && ((index >= 0) && (index < this.table.GetZoom().aw)))
                {
                    // The non-V path uses a(), not A(). Both paths then call A(false).K() on the
                    // host's n().
                    this.table.GetZoom().a((short) index);
                    this.table.G().n().A(false).K();
                }
            }
        }

        /// <summary>
        /// Pause and resume differ only in the FlowController value handed to SendAction.
        /// </summary>
        public void RequestPause()
        {
            this.SendAction((uint) FlowController.bsX);
        }

        public void RequestResume()
        {
            this.SendAction((uint) FlowController.bsY);
        }

        /// <summary>
        /// Sends aP.tN only when the presenter's current desktop deck name resolves to an item and
        /// that item is not read-only. Passing must also be allowed, and the page must not report
        /// aN(). A missing or read-only item does nothing.
        /// </summary>
        public void SelectDeck()
        {
            Cards.PendingItem item = this.table.GetDeck().b(this.table.GetPresenter().ty.CurDeckNameDesktop);
            if (item != null)
            {
                if (!item.IsReadOnly())
                {
                    if (!this.table.CanPassCards() || this.page.aN())
                    {
                        return;
                    }
                    this.SendAction((uint) aP.tN);
                }
            }
        }

        /// <summary>
        /// Sends G.bB only when V() is false, passing is allowed, the page does not report aN() and
        /// a zoom object exists.
        /// </summary>
        public void SelectSet()
        {
            if (!AppEnvironment.V())
            {
                if (this.table.CanPassCards() && (!this.page.aN() && (this.table.GetZoom() != null)))
                {
                    // The current set must be at least 9 and below the zoom's aw. Example: with aw
                    // = 12, sets 9, 10 and 11 pass and 8 and 12 do not. With aw of 9 or less, no
                    // set passes.
                    if ((this.table.GetZoom().ax.CurSetDesktop >= 9u) && (this.table.GetZoom().ax.CurSetDesktop < this.table.GetZoom().aw))
                    {
                        this.SendAction((uint) G.bB);
                    }
                }
            }
        }

        public void RequestSkip()
        {
            this.SendAction((uint) PortState.To);
        }
    }

    /// <summary>
    /// Holds a single copy helper for arrays of value types.
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>
        /// Copies element by element into an existing array of the same length and returns whether
        /// the copy happened. The struct constraint makes each assignment copy the value. Only
        /// Other is checked for null, so This must be non-null.
        /// </summary>
        public static bool CopyFrom<T>(this T[] This, T[] Other) where T: struct
        {
            // A null source is logged and leaves This unchanged.
            if (Other == null)
            {
                Logger.h(StringTable.BEf());
                return false;
            }
            // When the lengths differ, both lengths are logged and nothing is copied. Example:
            // copying 3 elements into a 4-element array returns false with This untouched.
            if (This.Length != Other.Length)
            {
                Logger.h(string.Format(StringTable.BEG(), This.Length, Other.Length));
                return false;
            }
            for (int i = 0; i < Other.Length; i++)
            {
                This[i] = Other[i];
            }
            return true;
        }
    }

    /// <summary>
    /// Measures round time from the device clock yl, keeps the result in the round data's btt, and
    /// renders it into a reusable TextLine. Start or Resume must run before GetTimeText shows a
    /// running value, and Finish freezes it.
    /// </summary>
    public class GameTimer
    {
        private DeviceProfile device;
        private TableController table;
        private bool running;
        private bool paused;
        /// <summary>
        /// While set, GetTimeText keeps moving the start forward to the current time, so counting
        /// begins only once the deck's h() returns false.
        /// </summary>
        private bool waitingForStart;
        /// <summary>
        /// Elapsed time is yl minus this value. Pauses are removed by moving this value forward
        /// rather than by subtracting separately.
        /// </summary>
        private double startTime;
        private double pauseTime;
        private bool finished;
        private double finishTime;
        private TextLine timeText;
        /// <summary>
        /// The last elapsed value written, so an unforced Update can skip rewriting the text when
        /// nothing changed.
        /// </summary>
        private double lastElapsed;

        /// <summary>
        /// Every flag starts false and every time starts at zero, so the clock does nothing until
        /// Start or Resume is called.
        /// </summary>
        internal GameTimer(TableController table)
        {
            Logger.B(table != null, StringTable.BEg());
            this.table = table;
            this.device = this.table.A();
            this.running = false;
            this.paused = false;
            this.waitingForStart = false;
            this.startTime = 0.0;
            this.pauseTime = 0.0;
            this.finished = false;
            this.finishTime = 0.0;
            this.timeText = new TextLine(StringTable.BEH());
            this.lastElapsed = 0.0;
        }

        public void A() => this.Start();

        /// <summary>
        /// Clears the stored round time and starts fresh. waitingForStart defers the real start to
        /// the first GetTimeText call where the deck's h() is false.
        /// </summary>
        public void Start()
        {
            this.table.GetRoundData(true).btt = 0;
            this.startTime = this.device.yl;
            this.paused = false;
            this.timeText.SetText(StringTable.GetString17());
            this.running = true;
            this.waitingForStart = true;
            this.finished = false;
        }

        /// <summary>
        /// Continues from the time already stored in the round data. Setting the start to yl minus
        /// btt makes the next elapsed value equal btt. Example: btt 95 at yl 1000 gives start 905,
        /// so elapsed reads 95.
        /// </summary>
        public void Resume()
        {
            this.timeText.SetText(StringTable.GetString17());
            this.running = true;
            this.waitingForStart = false;
            this.paused = false;
            this.finished = false;
            this.startTime = this.device.yl - this.table.GetRoundData(true).btt;
        }

        /// <summary>
        /// The text and btt are updated first, so they hold the value at the moment of pausing. The
        /// pause time is recorded only for a running, unfinished clock that is not already paused,
        /// so a second Pause does not move it.
        /// </summary>
        public void Pause()
        {
            this.Update(true);
            if (!this.finished)
            {
                if (this.running)
                {
                    if (!this.paused)
                    {
                        this.pauseTime = this.device.yl;
                        this.paused = true;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the paused span by moving the start forward. Example: start 100, paused at 130,
        /// resumed at 150 gives start 120, so at 160 elapsed is 40 rather than 60. It does nothing
        /// unless the clock is running, paused and not finished.
        /// </summary>
        public void Accumulate()
        {
            if (!this.finished)
            {
                if (this.running)
                {
                    if (this.paused)
                    {
                        double num = this.device.yl - this.pauseTime;
                        this.startTime += num;
                        this.paused = false;
                    }
                }
            }
        }

        /// <summary>
        /// finishTime is set before the forced Update, so the last text shows finishTime minus
        /// start and later updates stay frozen at that value.
        /// </summary>
        public void Finish()
        {
            this.finishTime = this.device.yl;
            this.finished = true;
            this.Update(true);
        }

        public TextLine c() => this.GetTimeText();

        /// <summary>
        /// Returns the same TextLine each time. It updates the text only while the clock runs
        /// unpaused and the start is no longer deferred.
        /// </summary>
        public TextLine GetTimeText()
        {
            if (!this.running)
            {
                return this.timeText;
            }
            if (this.paused)
            {
                return this.timeText;
            }
            if (this.waitingForStart)
            {
                // Each call made while waiting resets the start to now, so the time spent waiting
                // for the deck is not counted.
                this.startTime = this.device.yl;
                if (this.table.GetDeck().h())
                {
                    return this.timeText;
                }
                this.waitingForStart = false;
            }
            this.Update(false);
            return this.timeText;
        }

        public bool A(bool force) => this.Update(force);

        /// <summary>
        /// Returns true when the text was rewritten. A stopped clock is updated only when forced,
        /// and an unforced call with unchanged elapsed time returns false.
        /// </summary>
        public bool Update(bool force)
        {
            if (!this.running && !force)
            {
                return false;
            }
            double num = 0.0;
            if (this.finished)
            {
                // Once finished, elapsed is fixed at finishTime minus start, no matter how late
                // the call comes.
                num = this.finishTime - this.startTime;
            }
            else
            {
                num = this.device.yl - this.startTime;
            }
            if (!force && (num == this.lastElapsed))
            {
                return false;
            }
            // The cast drops the fractional part, so btt holds whole units. lastElapsed keeps the
            // unrounded double.
            this.table.GetRoundData(true).btt = (uint) num;
            this.FormatTime(this.table.GetRoundData(true).btt);
            this.lastElapsed = num;
            return true;
        }

        /// <summary>
        /// Splits the value by 3600 and then by 60 into the numbers formatted as hours, minutes and
        /// seconds. Example: 3725 gives 1, 2 and 5. The rendered TextLine is returned.
        /// </summary>
        private TextLine FormatTime(uint seconds)
        {
            uint num = seconds / 0xe10;
            if (num != 0)
            {
                seconds -= num * 0xe10;
            }
            uint num2 = seconds / 60;
            if (num2 != 0)
            {
                seconds -= num2 * 60;
            }
            uint num3 = seconds;
            // When the round data's btx.bTl is set, hours and minutes are shown. Otherwise hours,
            // minutes and seconds are shown when hours are non-zero, and minutes and seconds when
            // they are zero, using the same format string as the first case.
            if (this.table.GetRoundData(true).btx.bTl)
            {
                this.timeText.SetText(string.Format(StringTable.BEh(), num, num2));
            }
            else if (num > 0)
            {
                this.timeText.SetText(string.Format(StringTable.BEI(), num, num2, num3));
            }
            else
            {
                this.timeText.SetText(string.Format(StringTable.BEh(), num2, num3));
            }
            return this.timeText;
        }
    }

    /// <summary>
    /// Defines thirteen statistic rows, feeds them to a table widget, and fills their values from
    /// the match history on request through FillStats. It also offers export and import of that
    /// history through a chain of popups.
    /// </summary>
    public class StatsScreen
    {
        public static readonly string StatsFileName = StringTable.BeO();
        private readonly MainScreen screen;
        private readonly TableController table;
        private readonly z statsTable;
        /// <summary>
        /// Row i must carry rowIndex i. BuildStats checks this for each row and logs instead of
        /// adding a row whose index is wrong.
        /// </summary>
        private StatRow[] rows;
        /// <summary>
        /// Rows 0 to 5 hold solo statistics and rows 6 to 11 hold the matching online ones, in the
        /// same order. Row 12 holds the day count, and RowCount is the total.
        /// </summary>
        private const int RowSoloGames = 0;
        private const int RowSoloNotLost = 1;
        private const int RowSoloWins = 2;
        private const int RowSoloPoints = 3;
        private const int RowSoloNotLostStreak = 4;
        private const int RowSoloWinStreak = 5;
        private const int RowOnlineGames = 6;
        private const int RowOnlineNotLost = 7;
        private const int RowOnlineWins = 8;
        private const int RowOnlinePoints = 9;
        private const int RowOnlineNotLostStreak = 10;
        private const int RowOnlineWinStreak = 11;
        private const int RowDays = 12;
        private const int RowCount = 13;

        /// <summary>
        /// A log call checks that the table exists; the table is created in the constructor.
        /// </summary>
        public z GetStatsTable()
        {
            Logger.a(this.statsTable != null, Logger.czf.bGw);
            return this.statsTable;
        }

        public StatsScreen(TableController table)
        {
            // Each row carries four rising values and a min argument, which is -1 for solo rows
            // and for row 12, and 0 to 5 for online rows, pairing each with its solo row. The
            // display order equals the row index.
            this.rows = new StatRow[] {
                new StatRow(0, StringTable.BEi(), 1, 10, 50, 250, -1, 0, StringTable.BEJ(), StringTable.BEj()),
                new StatRow(1, StringTable.BEK(), 1, 5, 0x19, 100, -1, 1, StringTable.BEk(), StringTable.BEL()),
                new StatRow(2, StringTable.BEl(), 1, 3, 15, 50, -1, 2, StringTable.BEM(), StringTable.BEm()),
                new StatRow(3, StringTable.BEN(), 1, 3, 10, 0x19, -1, 3, StringTable.BEn(), StringTable.BEO()),
                new StatRow(4, StringTable.BEo(), 2, 5, 10, 0x19, -1, 4, StringTable.BEP(), StringTable.BEp()),
                new StatRow(5, StringTable.BEQ(), 2, 3, 5, 10, -1, 5, StringTable.BEq(), StringTable.BER()),
                new StatRow(6, StringTable.BEr(), 1, 10, 50, 250, 0, 6, StringTable.BES(), StringTable.BEs()),
                new StatRow(7, StringTable.BET(), 1, 5, 0x19, 100, 1, 7, StringTable.BEt(), StringTable.BEU()),
                new StatRow(8, StringTable.BEu(), 1, 3, 15, 50, 2, 8, StringTable.BEV(), StringTable.BEv()),
                new StatRow(9, StringTable.BEW(), 1, 3, 10, 0x19, 3, 9, StringTable.BEw(), StringTable.BEX()),
                new StatRow(10, StringTable.BEx(), 2, 5, 10, 0x19, 4, 10, StringTable.BEY(), StringTable.BEy()),
                new StatRow(11, StringTable.BEZ(), 2, 3, 5, 10, 5, 11, StringTable.BEz(), StringTable.BeA()),
                new StatRow(12, StringTable.Bea(), 7, 30, 180, 0x16d, -1, 12, StringTable.BeB(), StringTable.Beb())
            };
            this.table = table;
            Logger.B(this.table != null, StringTable.eB());
            this.screen = this.table.A();
            // The widget is created on the screen's secondary view, so building and filling stats
            // need this table to exist first.
            this.statsTable = new z(this.screen, this.screen.SecondaryView(), null, true, null, z.cmy.BKU);
        }

        /// <summary>
        /// Clears the widget with e(), adds every row, and closes the set with b(). It then applies
        /// the quality setting and passes the stats path to the widget when ResourceBinder.h
        /// accepts it. FillStats and, where supported, ExportStats are registered before the table
        /// is shown. It always returns true.
        /// </summary>
        public bool BuildStats()
        {
            this.statsTable.e();
            for (int i = 0; i < 13; i++)
            {
                StatRow row = this.rows[i];
                if (row.rowIndex == i)
                {
                    // The row's four values are widened to long, along with the fixed
                    // defaultValue, maxValue and tag set in the StatRow constructor.
                    this.statsTable.A(row.rowType, (long) row.values[0], (long) row.values[1], (long) row.values[2], (long) row.values[3], true, row.defaultValue, row.maxValue, row.tag, null, row.title, null, row.description);
                }
                else
                {
                    Logger.M(null);
                }
            }
            this.statsTable.b();
            this.ApplyQuality();
            // The path joins the prefix from table.b().B() with StatsFileName. The same prefix is
            // later passed as the expected hash when exporting and importing.
            string path = this.screen.A(StringTable.GetString50(), this.table.b().B() + StatsFileName, true);
            if (ResourceBinder.h(path, false))
            {
                this.statsTable.a(2.2f, path, true);
            }
            this.statsTable.A(new z.cnd(this.FillStats));
            this.ShowTable();
            // IsSupported returns true here, so export is offered exactly when i(), h() or c()
            // holds. On other platforms only a log line is written.
            if (IsSupported() && (((AppEnvironment.i() || AppEnvironment.h()) || AppEnvironment.c())))
            {
                this.statsTable.A(new z.cne(this.ExportStats));
            }
            else
            {
                Logger.h(StringTable.BeC());
            }
            this.statsTable.d();
            return true;
        }

        public void ApplyQuality()
        {
            this.statsTable.A(this.table.GetRoundData(true).btx.bTJ);
        }

        public bool ShowTable()
        {
            return this.statsTable.d();
        }

        public bool e() => this.ShowTable();

        public bool b() => this.ShowTable();

        public void B() => this.ApplyQuality();

        public void E() => this.ExportStats();

        /// <summary>
        /// Builds the same path as BuildStats and passes the load call, with the same 2.2f value,
        /// to bQ.A.
        /// </summary>
        public bool ShowTableAsync()
        {
            string fileName = this.screen.A(StringTable.GetString50(), this.table.b().B() + StatsFileName, true);
            return bQ.A<bool>(() => this.statsTable.A(2.2f, fileName, true));
        }

        /// <summary>
        /// Counts games, non-losses, wins, points and best streaks separately for solo (index 0)
        /// and online (index 1) games. It also finds the first and last game dates and writes the
        /// results into the table's cells. done is set true on every path, including a missing
        /// history.
        /// </summary>
        private void FillStats(out bool done)
        {
            done = true;
            MatchHistory history = this.table.GetScorekeeper();
            if (history == null)
            {
                Logger.M(null);
            }
            else
            {
                MatchHistory.GameType savedType = history.GetGameType();
                // The history's game type is set to -1 before reading games and restored
                // afterwards. The restore happens only when the saved type was non-negative.
                history.TrySetGameType((MatchHistory.GameType) (-1));
                uint[] games = new uint[2];
                uint[] wins = new uint[2];
                uint[] notLost = new uint[2];
                uint[] points = new uint[2];
                uint[] bestWinStreak = new uint[2];
                uint[] bestNotLostStreak = new uint[2];
                uint[] winStreak = new uint[2];
                uint[] notLostStreak = new uint[2];
                Bt firstDate = new Bt();
                Bt lastDate = new Bt();
                List<MatchHistory.GameRecord> list = history.GetGames();
                for (int i = 0; i < list.Count; i++)
                {
                    MatchHistory.GameRecord item = list[i];
                    int index = -1;
                    // Comp counts as solo; MpNormalOld, MpCasual and MpCompetitive count as
                    // online. Any other type updates only the date range.
                    if (item.Type == MatchHistory.GameType.Comp)
                    {
                        index = 0;
                    }
                    else if ((item.Type == MatchHistory.GameType.MpNormalOld) || ((item.Type == MatchHistory.GameType.MpCasual) || (item.Type == MatchHistory.GameType.MpCompetitive)))
                    {
                        index = 1;
                    }
                    if (index >= 0)
                    {
                        games[index]++;
                        sbyte rank = history.GetRankAdjustment(item, item.FocusIndex);
                        // A positive rank adjustment is a win and a non-negative one is a
                        // non-loss, so wins are also non-losses. Streaks follow list order.
                        // Example: +1, 0, +1, -1, +1 give 3 wins with best streak 1, and 4
                        // non-losses with best streak 3.
                        if (rank > 0)
                        {
                            wins[index]++;
                            winStreak[index]++;
                            if (winStreak[index] > bestWinStreak[index])
                            {
                                bestWinStreak[index] = winStreak[index];
                            }
                        }
                        else
                        {
                            winStreak[index] = 0;
                        }
                        if (rank >= 0)
                        {
                            notLost[index]++;
                            notLostStreak[index]++;
                            if (notLostStreak[index] > bestNotLostStreak[index])
                            {
                                bestNotLostStreak[index] = notLostStreak[index];
                            }
                        }
                        else
                        {
                            notLostStreak[index] = 0;
                        }
                        // Points come from the focused player's bUM in each counted game.
                        points[index] += item.Players[item.FocusIndex].bUM;
                    }
                    // A default date with Year 0 marks the range as unset, so the first game sets
                    // both ends.
                    if (firstDate.Year == 0)
                    {
                        firstDate = item.Date;
                        lastDate = item.Date;
                    }
                    else
                    {
                        if (item.Date < firstDate)
                        {
                            firstDate = item.Date;
                        }
                        if (item.Date > lastDate)
                        {
                            lastDate = item.Date;
                        }
                    }
                }
                if (savedType >= 0)
                {
                    history.TrySetGameType(savedType);
                }
                // Starts at 1 and adds one for each B(-1) step that the last date needs to reach
                // or pass the first. An empty history, or games all on one date, leaves 1. A range
                // three steps apart gives 4.
                uint days = 1;
                while (lastDate > firstDate)
                {
                    lastDate = lastDate.B(-1);
                    days++;
                }
                // Counts every write attempt, even when the cell lookup returned null, and
                // compares the total with the table's c().
                int filled = 0;
                z.cmz cell = this.statsTable.A(this.rows[0].rowType, true);
                if (cell != null)
                {
                    cell.A((long) games[0]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[1].rowType, true);
                if (cell != null)
                {
                    cell.A((long) notLost[0]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[2].rowType, true);
                if (cell != null)
                {
                    cell.A((long) wins[0]);
                }
                filled++;
                // Within each group, streaks are written before points, so the cells are filled in
                // the order 0, 1, 2, 4, 5, 3 and 6, 7, 8, 10, 11, 9, then 12.
                cell = this.statsTable.A(this.rows[4].rowType, true);
                if (cell != null)
                {
                    cell.A((long) bestNotLostStreak[0]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[5].rowType, true);
                if (cell != null)
                {
                    cell.A((long) bestWinStreak[0]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[3].rowType, true);
                if (cell != null)
                {
                    cell.A((long) points[0]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[6].rowType, true);
                if (cell != null)
                {
                    cell.A((long) games[1]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[7].rowType, true);
                if (cell != null)
                {
                    cell.A((long) notLost[1]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[8].rowType, true);
                if (cell != null)
                {
                    cell.A((long) wins[1]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[10].rowType, true);
                if (cell != null)
                {
                    cell.A((long) bestNotLostStreak[1]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[11].rowType, true);
                if (cell != null)
                {
                    cell.A((long) bestWinStreak[1]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[9].rowType, true);
                if (cell != null)
                {
                    cell.A((long) points[1]);
                }
                filled++;
                cell = this.statsTable.A(this.rows[12].rowType, true);
                if (cell != null)
                {
                    cell.A((long) days);
                }
                filled++;
                if (filled != this.statsTable.c())
                {
                    Logger.h(string.Format(StringTable.Bec(), filled, this.statsTable.c()));
                }
            }
        }

        public bool HideTable()
        {
            this.statsTable.F();
            return true;
        }

        public void ClearTable()
        {
            this.statsTable.f();
        }

        internal static bool IsSupported()
        {
            return true;
        }

        /// <summary>
        /// Requires the table, its C() check and the stats widget. It also requires a page whose
        /// p() is true and whose aN() is false. It then opens the first popup, whose answer leads
        /// to OnExportChoice.
        /// </summary>
        internal void ExportStats()
        {
            if ((this.table == null) || (!this.table.C() || (this.statsTable == null)))
            {
                Logger.R(null);
            }
            else if (((this.table.f() == null) || !this.table.f().p()) || this.table.f().aN())
            {
                Logger.k(null);
            }
            else
            {
                this.table.f().A(StringTable.BeD(), StringTable.Bed(), new PageRequest.PopupCallback(this.OnExportChoice));
            }
        }

        /// <summary>
        /// The popup's answer is not examined: any result repeats the same guards and then opens
        /// the storage popup that continues in OnStorageChoice.
        /// </summary>
        private void OnExportChoice(PageRequest.PopupResult result)
        {
            if ((this.table == null) || (!this.table.C() || (this.statsTable == null)))
            {
                Logger.R(null);
            }
            else if (((this.table.f() == null) || !this.table.f().p()) || this.table.f().aN())
            {
                Logger.k(null);
            }
            else
            {
                this.table.f().a(StringTable.BeE(), StringTable.Bee(), StringTable.GetString278());
                this.table.f().C(null, StringTable.BeF(), new PageRequest.PopupCallback(this.OnStorageChoice));
            }
        }

        /// <summary>
        /// bLF saves the history out and bLG looks for saved data to load back in; other results do
        /// nothing beyond the popup shown first. The closure keeps the store, paths, expected hash
        /// and any loaded payload for the confirmation step.
        /// </summary>
        private void OnStorageChoice(PageRequest.PopupResult result)
        {
            ImportClosure import = new ImportClosure {
                owner = this,
                statsStore = this.table.GetScorekeeper(),
                expectedHash = this.table.b().B()
            };
            string folderName = StringTable.GetString17();
            string message = StringTable.GetString17();
            import.localPath = null;
            import.cloudPath = null;
            string cloudName = null;
            string cloudBackupName = null;
            this.table.f().c(null, StringTable.Bef());
            // When i() holds, two file paths are built under the folder from
            // SpecialFolderOrNull(true). Otherwise two storage names are used through Bd instead.
            if (AppEnvironment.i())
            {
                object[] localParts = new object[] { PathResolver.SpecialFolderOrNull(true), StringTable.BeG() };
                import.localPath = string.Concat(localParts);
                object[] backupParts = new object[] { PathResolver.SpecialFolderOrNull(true), StringTable.Beg() };
                import.cloudPath = string.Concat(backupParts);
                folderName = StringTable.BeH();
            }
            else
            {
                cloudName = StringTable.Beh();
                cloudBackupName = StringTable.BeI();
            }
            if (result == PageRequest.PopupResult.bLF)
            {
                MatchHistory.GameType type = import.statsStore.GetGameType();
                import.statsStore.TrySetGameType((MatchHistory.GameType) (-1));
                // With no games to save, a message is shown and the game type is restored before
                // returning, so nothing is written.
                if (import.statsStore.GameCount() == 0)
                {
                    this.table.f().C(StringTable.Bei());
                    if (type >= 0)
                    {
                        import.statsStore.TrySetGameType(type);
                    }
                    return;
                }
                bool flag = false;
                if (AppEnvironment.i())
                {
                    ResourceBinder.g(import.localPath, true);
                    ResourceBinder.g(import.cloudPath, true);
                    // The save goes to the first path only. The second path is used only when
                    // loading.
                    if (import.statsStore.TrySave(import.localPath, import.expectedHash))
                    {
                        object[] doneParts = new object[] { StringTable.BeJ(), folderName, StringTable.GetString39() };
                        message = string.Concat(doneParts);
                        this.table.f().C(message);
                        flag = true;
                    }
                }
                else if (AppEnvironment.h() || AppEnvironment.c())
                {
                    // Under h() or c(), the history is exported to bytes and written under the
                    // first storage name. A null export counts as failure.
                    byte[] data = import.statsStore.ExportSave(import.expectedHash);
                    if ((data != null) && Bd.A(StringTable.Bej(), new Bd.cvm(cloudName, StringTable.BeK(), false, false, false, true), data))
                    {
                        this.table.f().C(StringTable.Bek());
                        flag = true;
                    }
                }
                // Covers both failed writes and platforms where none of i(), h() or c() holds.
                if (!flag)
                {
                    this.table.f().b(null, StringTable.BeL());
                }
                if (type >= 0)
                {
                    import.statsStore.TrySetGameType(type);
                }
            }
            else if (result == PageRequest.PopupResult.bLG)
            {
                bool flag2 = false;
                import.source = 0;
                import.payload = null;
                if (AppEnvironment.i())
                {
                    // The first path takes precedence. A hit there loads as Competitive, and a hit
                    // only at the second path loads as Community.
                    if (ResourceBinder.h(import.localPath, false))
                    {
                        flag2 = true;
                        import.source = MatchHistory.StoreKind.Competitive;
                    }
                    else if (ResourceBinder.h(import.cloudPath, false))
                    {
                        flag2 = true;
                        import.source = MatchHistory.StoreKind.Community;
                    }
                }
                // This check is not exclusive with the i() branch. The first storage name is tried
                // before the backup name, with the same Competitive and Community source values.
                if (AppEnvironment.h() || AppEnvironment.c())
                {
                    import.payload = Bd.A(StringTable.Bej(), new Bd.cvm(cloudName, StringTable.BeK(), false, false, false, true), true);
                    if (import.payload != null)
                    {
                        flag2 = true;
                        import.source = MatchHistory.StoreKind.Competitive;
                    }
                    else
                    {
                        import.payload = Bd.A(StringTable.Bej(), new Bd.cvm(cloudBackupName, StringTable.BeK(), false, false, false, true), true);
                        if (import.payload != null)
                        {
                            flag2 = true;
                            import.source = MatchHistory.StoreKind.Community;
                        }
                    }
                }
                // When data is found, loading waits for the user's answer in OnImportResolved.
                // Otherwise a not-found message names the folder when i() holds.
                if (flag2)
                {
                    this.table.f().B(StringTable.Bel(), StringTable.BeM(), new PageRequest.PopupCallback(import.OnImportResolved));
                }
                else
                {
                    if (AppEnvironment.i())
                    {
                        object[] missingParts = new object[] { StringTable.Bem(), folderName, StringTable.BeN() };
                        message = string.Concat(missingParts);
                        this.table.f().C(message);
                    }
                    else
                    {
                        this.table.f().C(StringTable.Ben());
                    }
                }
            }
        }

        public bool IsLocked()
        {
            return false;
        }

        /// <summary>
        /// Holds one statistic row's widget key, four values and texts. defaultValue, maxValue and
        /// tag are always fixed by the constructor.
        /// </summary>
        private class StatRow
        {
            public int rowIndex;
            public ActionArgs rowType;
            public int[] values;
            public int minValue;
            public int displayOrder;
            public string title;
            public string description;
            public int defaultValue;
            public int maxValue;
            public string tag;

            public StatRow(int index, string key, int value0, int value1, int value2, int value3, int min, int order, string rowTitle, string rowDescription)
            {
                this.rowIndex = index;
                // The key string becomes the ActionArgs used both to add the row and, in
                // FillStats, to look up its cell.
                this.rowType = new ActionArgs(key);
                this.values = new int[] { value0, value1, value2, value3 };
                this.minValue = min;
                this.displayOrder = order;
                this.title = rowTitle;
                this.description = rowDescription;
                this.defaultValue = 0;
                this.maxValue = -1;
                this.tag = null;
            }
        }

        /// <summary>
        /// Carries the state that OnStorageChoice gathers until the import confirmation popup
        /// answers.
        /// </summary>
        private class ImportClosure
        {
            public MatchHistory statsStore;
            public string localPath;
            public string cloudPath;
            public string expectedHash;
            public StatsScreen owner;
            public MatchHistory.StoreKind source;
            public byte[] payload;

            /// <summary>
            /// Acts only on bLF. A first TryLoadGames call with its flags false only yields a hash.
            /// The real load, the save and the table refresh follow only when that hash matches the
            /// expected one under CardUtil.A.
            /// </summary>
            internal void OnImportResolved(PageRequest.PopupResult result)
            {
                if (result == PageRequest.PopupResult.bLF)
                {
                    MatchHistory.GameType type = this.statsStore.GetGameType();
                    // Competitive reads the first path and Community the second. On the Bd
                    // platforms the path is null and the payload holds the data.
                    string path = (this.source == MatchHistory.StoreKind.Competitive) ? this.localPath : this.cloudPath;
                    this.statsStore.TryLoadGames(this.source, (MatchHistory.GameType)(-1), out string hash, false, path, this.payload, false, false);
                    if (CardUtil.A(hash, this.expectedHash))
                    {
                        bool flag = false;
                        this.statsStore.TrySetGameType((MatchHistory.GameType) (-1));
                        // A failed load or save does not stop the sequence. Both are attempted,
                        // the table is refreshed, and a single failure message is shown if either
                        // failed.
                        if (!this.statsStore.TryLoadGames(this.source, (MatchHistory.GameType) (-1), out string loadedHash, true, path, this.payload, true, true))
                        {
                            flag = true;
                        }
                        if (!this.statsStore.TrySave(null, null))
                        {
                            flag = true;
                        }
                        this.owner.ShowTable();
                        if (!flag)
                        {
                            this.owner.table.f().B(null, StringTable.bKD());
                        }
                        else
                        {
                            this.owner.table.f().b(null, StringTable.bKd());
                        }
                    }
                    else
                    {
                        this.owner.table.f().b(null, StringTable.bKE());
                    }
                    // The game type saved on entry is restored whether or not the hashes matched.
                    this.statsStore.TrySetGameType(type);
                }
            }
        }
    }

    /// <summary>
    /// Keeps the tile size computed for the current layout, and its halves, and passes layout
    /// changes on to the shuffler, deck and zoom.
    /// </summary>
    public class BoardLayout
    {
        private TableController table;
        /// <summary>
        /// Set once in the constructor and compared with the same constants by IsVersionValid.
        /// </summary>
        private byte layoutVersion;
        private byte layoutRevision;
        public float tileWidth;
        public float tileHeight;
        /// <summary>
        /// Zero until ApplyLayoutSize runs, because the constructor sets only the full tile size.
        /// </summary>
        public float halfWidth;
        public float halfHeight;

        public BoardLayout(TableController table)
        {
            this.table = table;
            Logger.B(this.table != null, StringTable.BEg());
            // These values must match the ones IsVersionValid checks, or that check logs and
            // returns false.
            this.layoutVersion = 11;
            this.layoutRevision = 0x16;
            this.tileWidth = 60f;
            this.tileHeight = 60f;
        }

        public bool IsVersionValid()
        {
            if ((this.layoutVersion != 11) || (this.layoutRevision != 0x16))
            {
                Logger.h(StringTable.Beo());
                return false;
            }
            return true;
        }

        /// <summary>
        /// The four-column test is registered with the shuffler before sizing. The deck gets 2
        /// under V() and 2.5 otherwise. Sizing runs with zero width and height, and the zoom
        /// receives the board texture quality last.
        /// </summary>
        public void ApplyLayout(DeviceProfile.Layout layout = DeviceProfile.Layout.Unset)
        {
            this.table.GetShuffler().A(new DealController.cso(this.IsFourColumnLayout), layout);
            this.table.GetDeck().C();
            if (AppEnvironment.V())
            {
                this.table.GetDeck().B(2f);
            }
            else
            {
                this.table.GetDeck().B(2.5f);
            }
            this.ApplyLayoutSize(0f, 0f, layout);
            this.table.GetZoom().A(this.table.B().BoardTexQuality);
        }

        /// <summary>
        /// The tile size comes back through f.A's out parameters, which replace the constructor's
        /// 60 by 60. The halves are recomputed right after, so they always match. Example: 80 by 64
        /// gives 40 and 32.
        /// </summary>
        public void ApplyLayoutSize(float width, float height, DeviceProfile.Layout layout = DeviceProfile.Layout.Unset)
        {
            this.table.GetShuffler().A(width, height, layout);
            f.A(this.table.A(), this.table.GetOverlay(), this.table.GetZoom(), layout, out this.tileWidth, out this.tileHeight, true);
            this.halfWidth = this.tileWidth * 0.5f;
            this.halfHeight = this.tileHeight * 0.5f;
            // The card error handler is registered again on every sizing call.
            this.table.GetDeck().A(new Cards.CardActionHandler(this.ReportCardError));
        }

        /// <summary>
        /// A missing table is logged and treated as not locked. Otherwise the presenter's
        /// LockFourCols setting decides.
        /// </summary>
        public bool IsFourColumnLayout()
        {
            if (this.table == null)
            {
                Logger.h(StringTable.eB());
                return false;
            }
            return this.table.GetPresenter().ty.LockFourCols;
        }

        /// <summary>
        /// Recomputes the layout size before acting. Action 0 refreshes the zoom, also calling a()
        /// under u(), and returns true. Action 1 returns the shuffler's a() result for the
        /// presenter. Any other action returns true.
        /// </summary>
        public bool HandleAction(int action)
        {
            this.ApplyLayoutSize(0f, 0f, DeviceProfile.Layout.Unset);
            if (action == 0)
            {
                if (AppEnvironment.u())
                {
                    this.table.GetZoom().a();
                }
                this.table.GetZoom().G();
                return true;
            }
            if (action == 1 && !this.table.GetShuffler().a(this.table.GetPresenter()))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The card argument is not used; each call writes the same log line.
        /// </summary>
        public void ReportCardError(Card card)
        {
            Logger.h(StringTable.BeP());
        }

        public void ClearLayout()
        {
            this.table.GetShuffler().c();
        }
    }
}
