/*
 * Runs a match setup screen for a card game table. It registers its handlers on a Board and keeps
 * a SessionState holding the start seat, per-seat counts, a sample frame with its header, and a
 * sample buffer. That state is built and exchanged as protobuf bytes, and the screen's text
 * controls are laid out and refreshed from it. Control arrives through board callbacks and
 * overridden screen events, and most handlers first fetch the board through the table's HUD and
 * stop if it is missing. BindBoard must run first because it loads the rules the callbacks use;
 * OnMatchSetup seeds the state and PrepareMatch writes it back to the round data.
 */
using System;
using System.Threading.Tasks;
using App.Chat;
using App.Display;
using App.Layouts;
using App.Layouts2;
using App.Packing;
using CardGame;
using CardGame2;
using Engine;
using Layouts;
using ProtoBuf;
using StringResources;
using TextBox = CardGame.TextBox;
using CardRules = CardGame2.CardRules;


namespace Dialogs
{
    /// <summary>
    /// Controls game to game settings for a match.
    /// </summary>
    public class GameScreen : App.Layouts2.LayoutScreen
    {
        # region Constants

        /// <summary>
        /// Scale handed to the response handler in InitControls when AppEnvironment.u() is true;
        /// otherwise 1 is used.
        /// </summary>
        internal const float ReducedScale = 0.75f;
        internal const sbyte SlotCount = 4;
        /// <summary>
        /// Column index of the hover grid that carries the per-seat counts; ConfigureHover sizes
        /// and colours it, and GetCellText returns real content only for this column.
        /// </summary>
        private const int CountColumn = 6;

        # endregion

        # region Attributes, Private

        /// <summary>
        /// Reference to abstraction layer
        /// </summary>
        private readonly TableController table = null;

        /// <summary>
        /// Logger
        /// </summary>
        private readonly Logger2 log = null;

        /// <summary>
        /// Filled from the table by BindBoard and RefreshTurn and read without a null check by
        /// ProposeShuffle, Release, SubmitAsync and TryLaunchAsync, so one of those loaders must
        /// have succeeded before those run.
        /// </summary>
        private HeartsRules rules = null;

        /// <summary>
        /// Checked only for presence in BindBoard; a null value stops the board callbacks from
        /// being registered at all.
        /// </summary>
        private PlayerOptions playerOptions = null;

        /// <summary>
        /// Set to the list view by InitControls and cleared by OnMatchSetup, ClearHover and
        /// ResetState; RefreshControls does nothing unless it still refers to the list view.
        /// </summary>
        private HoverInfo activeHover = null;

        /// <summary>
        /// Local prop, current values
        /// </summary>
        private SessionState state = null;

        /// <summary>
        /// Current shuffle animation step
        /// </summary>
        private int shuffleStep = 0;

        /// <summary>
        /// Shuffle proposal seed (can be null)
        /// </summary>
        private System.Nullable<RecordSet.ByteBlock> pendingSeed = null;

        /// <summary>
        /// Immediate responses
        /// </summary>
        private Board.chc responses = null;

        # endregion


        /// <summary>
        /// Gets the current session state
        /// </summary>
        /// <returns></returns>
        public SessionState GetState()
        {
            return this.state;
        }
        /// <summary>
        /// These short-named members forward one-to-one to the named methods, so either name
        /// reaches the same behaviour.
        /// </summary>
        public SessionState b() => GetState();
        public void A(Board board) => BindBoard(board);
        public void H() => Advance();
        public void g() => Release();
        public void C() => RefreshTurn();
        public void j() => Reset();
        public void B(bool ready) => SetReady(ready);
        public void i() => Leave();
        public void J() => RequestExit();

        /// <summary>
        /// Reloads the rules from the table without the null check that BindBoard performs, so
        /// rules can become null here and later handlers that dereference it would then fail.
        /// </summary>
        public void RefreshTurn()
        {
            this.rules = this.table.GetHeartsRules();
        }

        /// <summary>
        /// Builds the logger from values taken from the table and then resets the session state, so
        /// a new screen starts with Cursor -1 and Rolled false.
        /// </summary>
        public GameScreen(TableController table, HostContext context) : base(context)
        {
            this.table = table;

            this.log = new Logger2(
                this.table.e() + StringTable.bVF(),
                new Logger2.LogFormatter(this.table.A().A),
                StringTable.bVf(), 0, false);
            this.log.B(this.table != null, StringTable.BEg());

            this.ResetState();
        }

        /// <summary>
        /// Resets state to default
        /// </summary>
        public void ResetState()
        {
            this.rules = null;
            this.playerOptions = null;
            this.activeHover = null;
            // A fresh state has Rolled false, four zero counts and Cursor -1, so the next build in
            // SaveOrLoadState rolls a new start seat and zeroes the counts.
            this.state = new SessionState() { Cursor = (sbyte)-1 };
            // Restarting the shuffle counter keeps a later PlayShuffle(false) from continuing an
            // old sequence.
            this.shuffleStep = 0;
        }

        /// <summary>
        /// Wires this screen into a board. It returns early, with no callbacks registered, when the
        /// board, the rules or the player options are missing, and the order of these checks
        /// decides what a partly configured table ends up with.
        /// </summary>
        public void BindBoard(Board board)
        {
            if (this.table.RoundSettings.aOd > 0)
            {
                this.log.g(StringTable.GetString39());
            }

            if (board == null)
            {
                this.log.N(null);
                return;
            }

            this.rules = this.table.GetHeartsRules();
            if (this.rules == null)
            {
                this.log.i(StringTable.bVG());
                return;
            }

            this.playerOptions = this.table.GetPlayerOptions();
            if (this.playerOptions == null)
            {
                this.log.i(StringTable.lI());
                return;
            }

            // register handlers
            board.A(new Board.cht(this.OnMatchSetup), new Board.chu(this.InitControls), new Board.chv(this.RefreshControls), new Board.chw(this.ClearHover), new Board.chx(this.ConfigureHover), new Board.chy(this.GetCellText), new Board.chz(this.BuildMeta), new Board.cia(this.PrepareMatch), new Board.cib(this.OnExit), new Board.cic(this.TryFindLowestRanked),
                new Board.cid(this.OnShowResults), new Board.cie(this.TryFillSeat), null, new Board.cig(this.OnSeatRequest), new Board.cih(this.OnDisconnect), null);

            // The second registration on the board passes 1 together with the visibility and state
            // callbacks; SaveOrLoadState is the callback that produces and consumes SessionState
            // bytes.
            board.A(1, new Board.cik(this.SetVisibility), new Board.cil(this.SaveOrLoadState));

            // If any one of the four chat text size or alpha values is below 1, all four are reset
            // to defaults together; for example, sizes of 100 with one alpha of 0 still resets
            // every value.
            if (this.table.GetRoundData(true).bty.ListsChatTextsSize_100 < 1 ||
                this.table.GetRoundData(true).bty.ListsChatTextsAlpha_100 < 1 ||
                this.table.GetRoundData(true).bty.AvatarChatTextsSize_100 < 1 ||
                this.table.GetRoundData(true).bty.AvatarChatTextsAlpha_100 < 1)
            {
                this.table.GetRoundData(true).bty.SetDefaultChatTextSizes();
            }
        }

        private void ConfigureHover(Board board, sbyte seat, HoverInfo hover)
        {
            // The count column's width is picked by the layout value from layoutInfo.A: index 0
            // gives 10, 1 or 2 give 15, and 3 or 4 give 20. Any value outside 0 to 4 would make
            // the array index throw.
            int[] widths = new int[] { 10, 15, 15, 20, 20 };
            hover.A(CountColumn, (int)widths[((int)this.layoutInfo.A(DeviceProfile.Layout.Unset))], true);
            hover.A(CountColumn, Font.Palette.Byh);
        }

        private string GetCellText(Board board, sbyte seat, HoverInfo hover, int row, int column)
        {
            // Negative rows are header cells: the count column gets its own title and every other
            // column the same text used for empty cells.
            if (row < 0)
            {
                if (column == CountColumn)
                {
                    return StringTable.bVg();
                }

                return StringTable.GetString17();
            }
            else if (row >= board.c())
            {
                // A row at or beyond board.c() is logged with both values and shown as an empty
                // cell rather than indexing Counts.
                this.log.i(string.Format(StringTable.bVH(), row, board.c()));
                return StringTable.GetString17();
            }

            if (column == CountColumn)
            {
                // Counts is indexed directly by the row, so row n shows the count stored for seat
                // n.
                return this.state.Counts[row].ToString();
            }

            return StringTable.GetString17();
        }

        /// <summary>
        /// Prepares state and texts when the match is set up.
        /// </summary>
        private void OnMatchSetup(Board board)
        {
            if (board == null)
            {
                this.log.S(null);
                return;
            }

            if (this.table.RoundSettings.aOd > 0)
            {
                this.log.g(StringTable.GetString39());
            }

            // Clearing activeHover makes RefreshControls skip work until InitControls sets the
            // list view again.
            this.activeHover = null;

            RecordSet.Frame frame = this.table.GetRoundData(true).btZ.Cbo;

            RecordSet.SampleBuffer buffer = this.table.GetRoundData(true).btZ.CbP;

            // A frame whose Samples[1] or Samples[2] is not positive is treated as unusable and
            // reset to defaults before it is copied into the state.
            if (frame.Samples[1] <= 0 || frame.Samples[2] <= 0)
            {
                this.log.i(StringTable.bVh());
                ProfileManager.ResetDefaults(ref frame);
            }

            // When CanStart passes, Samples[3], the entry read for a three-seat board, starts at
            // zero.
            if (this.CanStart(board))
            {
                frame.Samples[3] = 0;
            }

            // A header that PresetTable.B rejects is rebuilt with PresetTable.A; RefreshControls
            // checks the header again before it uses it.
            if (!PresetTable.B(in frame.Header))
            {
                this.log.i(StringTable.bVI());
                PresetTable.A(ref frame.Header);
            }

            // The state gets newly constructed Frame and SampleBuffer values built from the round
            // data; PrepareMatch later constructs new ones from the state and stores them back.
            this.state.Primary = new RecordSet.Frame(frame);
            this.state.Secondary = new RecordSet.SampleBuffer(buffer);

            // An empty nullable drops any earlier shuffle proposal, so Release logs and stops
            // until ProposeShuffle records a new one.
            this.pendingSeed = new System.Nullable<RecordSet.ByteBlock>();

            this.ApplyLayout(board);
            this.table.SetAutoPlay(true);


            ((HostContext)this.table.G()).A(FlowController.bsZ, (object)null);
        }

        /// <summary>
        /// Moves five RoundSettings values into a Board.chr value and passes it to the board by
        /// reference; a null board is ignored without logging.
        /// </summary>
        internal void ApplyLayout(Board board)
        {
            if (board == null)
            {
                return;
            }

            Board.chr settings = default(Board.chr);
            settings.BFC = this.table.RoundSettings.aOE;
            settings.BFc = this.table.RoundSettings.aOe;
            settings.BFd = this.table.RoundSettings.aOF;
            settings.BFE = this.table.RoundSettings.aOf;
            settings.BFe = this.table.RoundSettings.aOG;
            board.A(in settings);
        }

        /// <summary>
        /// Reacts to a data change by refreshing the rules, layout root, board, footer and response
        /// handler in that order, and then recomputes panel placement. Missing rules are logged and
        /// stop the refresh before any UI work is done.
        /// </summary>
        public override void OnDataChanged(object sender)
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            if (this.table?.GetHeartsRules() == null)
            {
                this.log.S(null);
                return;
            }

            this.table.GetHeartsRules().n();

            this.layoutRoot.aW();

            board.O();

            this.footerBar.at();

            // responses exists only after InitControls has run, so both calls use null-conditional
            // access.
            this.responses?.A(true);
            this.responses?.a();


            // Passing show true and animate false takes the immediate, non-animated display branch
            // of LayoutPanels.
            LayoutPanels(this.layoutInfo, this.searchBox, this.backButton, this.iconButton, this.menuButton, true, false);
        }

        /// <summary>
        /// Places four text boxes in a chain: the label near the top of its panel, the list under
        /// the label, the button after the list and the optional extra box after both. Sizes come
        /// from the main menu layout metrics and from Board.Hy and Board.HZ, indexed by the
        /// profile's layout value.
        /// </summary>
        internal static void LayoutPanels(DeviceProfile profile, TextBox label, TextBox list, TextBox button, TextBox extra, bool show, bool animate)
        {
            // Only the label's panel and the list are checked here; the button is used directly,
            // so callers must supply one, while extra may be null.
            if (label?.T() == null || list == null)
            {
                Logger.K(null);
                return;
            }

            Panel panel = label.T();

            App.Display.MainMenuScreen.LayoutMetrics metrics = App.Display.MainMenuScreen.GetLayout(profile);
            float buttonWidth = Board.Hy[(int)(sbyte)profile.A(DeviceProfile.Layout.Unset)];
            float gap = Board.HZ[(int)(sbyte)profile.A(DeviceProfile.Layout.Unset)];


            // 1) Position label
            float panelHeight = panel.aE();
            label.e(metrics.PanelWidth);
            label.F(metrics.RowHeight);
            // The label's vertical position is the panel height less the margin; for example, a
            // panel 600 high with a margin of 40 gives 560.
            label.H(panelHeight - metrics.Margin);

            // 2) Attach list under label
            list.e(metrics.ButtonWidth - button.ad() - gap);
            // The list's width, set just above, is the metric button width less the button's
            // current value and the gap, so the list leaves room for the button beside it.
            list.F(metrics.ButtonHeight);
            list.I(label.aH());

            // attach button under list
            button.e(buttonWidth);
            // The button takes the list's height and vertical position and is placed at the list's
            // edge plus the gap.
            button.F(list.aE());
            button.I(list.aH());
            button.d(list.af() + gap);

            // The extra box is sized to span the list, the button and the gap, and is then
            // anchored to the list with no offset.
            extra?.j(list.ad() + button.ad() + gap);

            extra?.a(list, 0f, 0f);

            // show decides whether the boxes are made visible. With animate, each box runs at()
            // and then N() around panel.a; without it, each box runs Cs() and the panel gets B().
            if (show)
            {
                if (animate)
                {
                    label.at();
                    list.at();
                    button.at();
                    extra?.at();
                    panel.a(true, false);

                    label.N();
                    list.N();
                    button.N();
                    extra?.N();
                }
                else
                {
                    label.Cs();
                    list.Cs();
                    button.Cs();
                    extra?.Cs();
                    panel.B(true, false);
                }
            }

            // These final steps run whether or not show is set: the label gets Cs() again, and the
            // list is moved to a fixed offset of 20 with the button chained after it again.
            label.Cs();

            const float ListOffset = 20f;

            list.d(ListOffset);
            button.d(list.af() + gap);
            // The extra box's value is the profile's COc less the same offset of 20.
            extra?.k(profile.M().COc - ListOffset);
        }

        /// <summary>
        /// Reaches the board through the HUD. warn decides whether a missing board is logged;
        /// SetReady and Reset pass false so that case stays silent.
        /// </summary>
        private Board GetBoard(bool warn = true)
        {
            Board board = this.table.GetHud()?.H();
            if (board == null)
            {
                if (warn)
                    this.log.S(null);
                return null;
            }
            return board;
        }

        /// <summary>
        /// Binds the screen controls to the board
        /// </summary>
        private void InitControls(Board board)
        {
            if (board == null)
            {
                return;
            }

            // The board keeps references to these three screen controls for its own use.
            board.J().Bem = this.searchBox;
            board.J().BeN = this.dividerBar;
            board.J().Ben = this.backButton;

            board.A(this.listView);
            // RefreshControls requires this exact list view as the active hover before it updates
            // anything.
            this.activeHover = this.listView;

            float scale = AppEnvironment.u() ? ReducedScale : 1f;

            // The response handler wraps board.i() and the back button's panel and takes
            // GetFooterBounds as its bounds callback. It is kept here so OnDataChanged can refresh
            // it, and it is also handed to the board.
            this.responses = new Board.chc(board.i(), this.backButton.T(), true, scale, 1f, false, new Board.chc.chd(this.GetFooterBounds), null);
            board.A(this.responses);
        }

        /// <summary>
        /// When OK/cancel area is refreshed..
        /// </summary>
        private void RefreshControls(Board board)
        {
            if (board == null)
            {
                return;
            }

            // Skips the refresh unless InitControls has made the list view the active hover and
            // the badge label exists.
            if (this.activeHover == null || this.activeHover != this.listView)
            {
                this.log.i(StringTable.boC());
                return;
            }

            if (this.badgeLabel == null)
            {
                this.log.i(StringTable.bVi());
                return;
            }

            // Rolled is set when SaveOrLoadState builds a state or receives one; until then the
            // dependent texts, badge and map are hidden.
            if (this.state.Rolled)
            {
                ref RecordSet.ByteBlock header = ref this.state.Primary.Header;
                // An invalid header replaces the whole state with a new default one, filled with
                // default frame values and a rebuilt header. Because the new state has Rolled
                // false, the repeated call takes the hiding branch and ends there.
                if (!PresetTable.B(in header))
                {
                    this.log.i(StringTable.bVJ());

                    // remake all
                    this.state = new SessionState();

                    ProfileManager.ResetDefaults(ref this.state.Primary);
                    PresetTable.A(ref header);

                    // retry
                    this.RefreshControls(board);
                    return;
                }


                // ArrangeTexts decides from the primary frame which seat-dependent texts and which
                // toggle are shown.
                ArrangeTexts(this.table, this.state.Primary, this.subtitleLabel, this.titleLabel, this.dateLabel, this.listView);


                // set OK button text
                if (this.badgeLabel != null)
                {
                    this.badgeLabel.BR();

                    // The badge text depends on board.b(), the same test that gates building state
                    // in SaveOrLoadState and proposing a shuffle.
                    if (board.b())
                    {
                        this.badgeLabel.B(StringTable.bCJ());
                    }
                    else
                    {
                        this.badgeLabel.B(StringTable.BYH());
                    }
                }

                if (this.mapView != null)
                {
                    this.table.G().f().A(this.mapView);
                }
            }
            else
            {
                // hide these..
                this.subtitleLabel?.at();
                this.titleLabel?.at();
                this.dateLabel?.at();
                this.badgeLabel?.Br();
                this.mapView?.K();
            }
        }

        /// <summary>
        /// Shows or hides the count texts by seat count and then trims the hover bounds so the
        /// hover does not overlap them. Nothing changes when autoplay is off or no board is
        /// reachable. Four seats hide all three texts, and other positive counts show the primary
        /// choice with its labels and selection.
        /// </summary>
        public static void ArrangeTexts(TableController table, RecordSet.Frame frame, TextBox primaryText, TextBox secondaryText, TextBox toggleText, HoverInfo hover)
        {
            if (table == null || frame == null)
            {
                Logger.K(null);
                return;
            }

            // seats stays 0 unless autoplay is on and the HUD has a board, and a value of 0 makes
            // the method return before touching any text.
            int seats = 0;
            bool host = false;
            if (table.IsAutoPlayOn())
            {
                if (table.GetHud()?.H() != null)
                {
                    seats = table.GetHud().H().c();
                    host = table.GetHud().H().b();
                }
            }
            if (seats <= 0)
            {
                return;
            }

            if (seats == 4)
            {
                primaryText?.at();
                secondaryText?.at();
                toggleText?.at();
            }
            else
            {
                if (primaryText != null)
                {
                    string[] labels = new string[] { ResolveSlotText(table, 0, primaryText), ResolveSlotText(table, 1, primaryText) };
                    primaryText.A(labels);
                    // The shown selection is the stored sample minus (3 - seats), the inverse of
                    // SubmitCounts; for example, with 2 seats a stored 3 selects index 2, and with
                    // 3 seats the stored value is used as it is.
                    primaryText.b(frame.Samples[seats] - (3 - seats));
                    primaryText.A(host);
                    primaryText.N();
                }

                secondaryText?.N();

                if (toggleText != null)
                {
                    // The toggle is shown only when the board reports b() true, and it is set from
                    // whether the stored sample is positive.
                    if (host)
                    {
                        toggleText.N();
                        toggleText.A(frame.Samples[seats] > 0);
                    }
                    else
                    {
                        toggleText.at();
                    }
                }
            }

            // Both boxes receive the host flag again after either branch, so the four-seat case
            // also gets it.
            primaryText?.A(host); toggleText?.A(host);
            if (hover != null && primaryText != null)
            {
                // adjust dimension so text does not get out behind bar
                Dimension bounds = hover.x();
                // With four seats the hover reaches down to the bottom of the hidden primary text;
                // for example, text at Y 400 with height 50 and a hover at Y 100 gives a height of
                // 350.
                if (seats == 4)
                {
                    // no buttons visible only text
                    float bottom = primaryText.x().Y + primaryText.x().H;
                    bounds.H = bottom - bounds.Y;
                }
                else
                {
                    // buttons visible - cut just before
                    float limit = primaryText.x().Y - 10f;
                    // Otherwise the hover is cut to end 10 units above the primary text, but only
                    // if it would reach past that point; for example, text at Y 400 gives a limit
                    // of 390, so a hover at Y 100 with height 350 shrinks to 290.
                    if (bounds.Y + bounds.H > limit)
                        bounds.H = limit - bounds.Y;
                }
                hover.a(in bounds);
            }
        }

        /// <summary>
        /// Chooses the label for option 0 or 1 from the board's seat count when autoplay is on.
        /// Three seats and two seats use different string pairs that share one string, and any
        /// other count, or autoplay off, gives the empty-cell text.
        /// </summary>
        public static string ResolveSlotText(TableController table, int index, TextBox text)
        {
            int seats = 0;
            if (table.IsAutoPlayOn())
            {
                if (table.GetHud()?.H() != null)
                {
                    seats = table.GetHud().H().c();
                }
            }
            if (seats <= 0)
                return StringTable.GetString17();

            if (seats == 3)
            {
                if (index == 0)
                {
                    return StringTable.GetString215();
                }
                return StringTable.GetString216();
            }
            else if (seats == 2)
            {
                if (index == 0)
                {
                    return StringTable.GetString216();
                }

                return StringTable.xe();
            }

            return StringTable.GetString17();
        }

        private void ClearHover(Board board)
        {
            this.activeHover = null;
        }

        /// <summary>
        /// Acts when cards can be passed or when force is set; the non-short-circuit | still calls
        /// CanPassCards when force is true. The board's chat placement option picks which call is
        /// made on board.i(), with board.D() passed for the lists-only and avatars-only settings.
        /// </summary>
        public void SetVisibility(Board board, bool force)
        {
            if (this.table.CanPassCards() | force)
            {
                if (board.M().ChatPlacePlay == IdleTracker.Options.ChatPlaceSetting.ListsOnly)
                {
                    board.i()?.A(false, board.D());
                }
                else if (board.M().ChatPlacePlay == IdleTracker.Options.ChatPlaceSetting.AvatarsOnly)
                {
                    board.i()?.a(false, board.D());
                }
                else
                {
                    board.i()?.A(false);
                }
            }
        }

        /// <summary>
        /// Returns serialized state or just reads the received one and returns null
        /// </summary>
        /// <returns></returns>
        public byte[] SaveOrLoadState(Board board, bool build, byte[] data)
        {
            // Building requires board.b() and every seat to pass board.b(seat, false). It rolls
            // the start seat once per state and serializes a clone whose counts are transformed by
            // Serializer2.A. Loading replaces the state with the received one, reverses the
            // transform with Serializer2.a and returns null on every path.
            if (board == null)
            {
                this.log.L(null);
                return null;
            }

            if (build)
            {
                // construct representation and return it..
                SessionState copy;
                if (!board.b())
                {
                    this.log.i(StringTable.NB());
                    return null;
                }

                // A failing seat stops the build and returns null before any state is changed.
                for (sbyte seat = 0; seat < board.c(); seat++)
                {
                    if (!board.b(seat, false))
                    {
                        this.log.i(string.Format(StringTable.bVj(), seat));
                        return null;
                    }
                }

                // Code is refreshed on every build, even after the start seat has already been
                // rolled.
                this.state.Code = board.a(board.C());

                // choose start seat, if not chosen yet..
                if (!this.state.Rolled)
                {
                    // Counts are zeroed only when a new start seat is rolled, so totals added by
                    // Advance survive later builds until Rolled is cleared.
                    for (int p = 0; p < 4; p++)
                    {
                        this.state.Counts[p] = 0;
                    }

                    if (board.b())
                    {
                        // With one seat or fewer the cursor is 0; otherwise the value from bD.B()
                        // is reduced modulo the seat count, so for example 7 with 3 seats gives
                        // cursor 1.
                        if (board.c() <= 1)
                        {
                            this.state.Cursor = (sbyte)0;
                        }
                        else
                        {
                            this.state.Cursor = (sbyte)(bD.B() % board.c());
                        }
                    }
                    else
                    {
                        this.state.Cursor = (sbyte)-1;
                    }

                    if (this.table.RoundSettings.aOd > 0)
                    {
                        this.log.H(string.Format(StringTable.bVK(), this.state.Cursor, board.c()));
                    }

                    this.state.Rolled = true;
                }

                // Only the clone is transformed and serialized, so this.state keeps its
                // untransformed counts for GetCellText and Advance.
                copy = new SessionState(this.state);

                for (int q = 0; q < 4; q++)
                {
                    copy.Counts[q] = Serializer2.A(copy.Counts[q]);
                }

                if (this.table.RoundSettings.aOd > 0)
                {
                    this.log.g(StringTable.bVk() + this.state?.ToString());
                }

                return CoreHelpers.ProtoSerialize<SessionState>(copy, true);
            }

            // deserialize from other side

            SessionState received = CoreHelpers.ProtoDeserialize<SessionState>(data, true);

            // Bytes that do not deserialize into a state leave the current state unchanged.
            if (received == null)
            {
                return null;
            }

            // The received state replaces the local one entirely, including Rolled, Cursor, Code
            // and the frame and buffer.
            this.state = received;

            for (int r = 0; r < 4; r++)
            {
                this.state.Counts[r] = Serializer2.a(this.state.Counts[r]);
            }

            if (this.table.RoundSettings.aOd > 0)
            {
                this.log.g(string.Format(StringTable.bVL(), this.state));
            }

            // A received state that is not rolled, or whose Code is flagged by CardUtil.A, is only
            // logged and is still kept.
            if (!this.state.Rolled || CardUtil.A(this.state.Code))
            {
                this.log.i(string.Format(StringTable.bVl(), this.state.Rolled, this.state.Code));
            }

            return null;
        }

        /// <summary>
        /// Returns serialized meta info for game
        /// </summary>
        /// <returns></returns>
        private byte[] BuildMeta(Board board)
        {
            // Returns meta bytes: null when board.D() is negative, a copy of seat 0's BGd bytes
            // when board.b() is false, and otherwise a serialized EmptyPayload with Flag left
            // false.
            if (board == null)
            {
                this.log.L(null);
                return null;
            }

            if (board.D() < 0)
            {
                this.log.i(StringTable.GetString115());
                return null;
            }

            if (!board.b())
            {
                if (board.c(0, true)?.BGd != null)
                {
                    return ArrayCopier.A<byte>(board.c(0, true).BGd, true);
                }

                this.log.h(StringTable.bVM());
                return null;
            }

            EmptyPayload payload = new EmptyPayload();
            return CoreHelpers.ProtoSerialize<EmptyPayload>(payload, true);
        }

        /// <summary>
        /// Dispatches a control event by comparing the control with each field in turn; a matched
        /// control returns true, and an unmatched one returns false.
        /// </summary>
        public override bool OnControlEvent(TextBox control, TextBox.EditRecord record)
        {
            if (control == this.searchBox)
            {
                this.OnSearch();
            }
            else if (control == this.listView)
            {
                this.OnListTouched();
            }
            else if (control == this.badgeLabel)
            {
                this.ProposeShuffle();
            }
            else if (control == this.subtitleLabel)
            {
                this.ConfirmCounts();
            }
            else if (control == this.dateLabel)
            {
                this.PlayShuffle(true);
            }
            else if (control == this.backButton)
            {
                this.GetBoard(true)?.A(control, false);
            }
            else if (control == this.iconButton)
            {
                this.GetBoard(true)?.b(control);
            }
            else if (control == this.menuButton)
            {
                this.ConfirmLeave();
            }
            else if (control?.aX() == true)
            {
                this.ConfirmLeave();
            }
            else
            {
                return false;
            }
            return true;
        }

        public override void OnUpdate()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            board.p();

            this.table.G().c().f();
        }

        private void OnListTouched()
        {

        }

        private void ProposeShuffle()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            // When board.b() is true, the current seed from the rules is kept as pendingSeed so
            // Release can compare against it, and then board.W() and a flow change are triggered.
            // Otherwise a message is shown through aJR.C.
            if (board.b())
            {
                // send match seed
                this.pendingSeed = new System.Nullable<RecordSet.ByteBlock>(this.rules.B().A(false));
                board.W();
                ((HostContext)this.table.G()).A(FlowController.bsU, (object)null);
            }
            else
            {
                this.aJR.C(StringTable.bVm());
            }
        }

        /// <summary>
        /// Calls board.U() only when the rules' current seed no longer matches the one kept by
        /// ProposeShuffle. pendingSeed is cleared on both paths, so a second call without a new
        /// proposal logs and stops.
        /// </summary>
        public void Release()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            if (!board.b())
            {
                this.log.i(StringTable.NB());
                return;
            }

            if (!this.pendingSeed.HasValue)
            {
                this.log.N(null);
                return;
            }

            if (this.pendingSeed.Value.MatchesPrimaryCells(in this.rules.B().A(false)))
            {
                if (this.table.RoundSettings.aOd > 0)
                {
                    this.log.g(StringTable.bVN());
                }
                this.pendingSeed = new System.Nullable<RecordSet.ByteBlock>();

                // dont send back (is same..)
                return;
            }

            this.pendingSeed = new System.Nullable<RecordSet.ByteBlock>();
            board.U();
        }

        private void ConfirmCounts()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            // On a three-seat board that can start and has a nonzero selection, the user is asked
            // first and OnCountsAnswered either submits or clears the selection; in all other
            // cases counts are submitted at once.
            if (this.CanStart(board) && board.c() == 3 && this.subtitleLabel.bD() > 0)
            {
                this.aJR.B(StringTable.bVn(), StringTable.bVO(), new PageRequest.PopupCallback(this.OnCountsAnswered));
                return;
            }

            this.SubmitCounts();
        }

        private void SubmitCounts()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            // Stores the selection plus (3 - seats) in the sample for this seat count; for
            // example, selection 2 stores 3 on two seats and 2 on three seats. ArrangeTexts
            // subtracts the same offset when it reads the value back.
            this.state.Primary.Samples[board.c()] = (sbyte)(this.subtitleLabel.bD() + 3 - board.c());

            board.U();
        }

        /// <summary>
        /// Starts or continues the stepped shuffle. Starting needs a positive sample for the
        /// current seat count, resets shuffleStep and calls G().G().b(); continuing only increments
        /// the step. Each call passes the step, the secondary buffer and OnShuffleStep as the
        /// callback.
        /// </summary>
        private void PlayShuffle(bool start = true)
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            if (start)
            {
                // check first..
                if (this.state.Primary.Samples[board.c()] <= 0)
                {
                    this.log.i(StringTable.bVo());
                    this.aJR.C(StringTable.bVP());
                    return;
                }

                this.shuffleStep = 0;

                this.table.G().G().b();
            }
            else
            {
                this.shuffleStep++;
            }

            this.table.G().G().A(this.shuffleStep, this.state.Secondary, new EC.dja(this.OnShuffleStep));
        }

        private void OnShuffleStep(PageRequest.PopupResult result, int first, int second)
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            // Steps continue while shuffleStep is below the sample minus one, so a sample of 3
            // runs steps 0, 1 and 2 before finishing with C() and board.U().
            if (this.shuffleStep < this.state.Primary.Samples[board.c()] - 1)
            {
                this.aJR.A(StringTable.bVp(), 1d, false);
                this.PlayShuffle(false);
                return;
            }

            this.table.G().G().C();

            board.U();
        }

        private void OnSearch()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            board.V();
        }

        /// <summary>
        /// Returns false when the board or the card arrangement is missing or TryBeginAction
        /// refuses. When board.b() is true it first stores new frame and buffer values built from
        /// the state into the round data, the reverse of OnMatchSetup.
        /// </summary>
        private bool PrepareMatch(Board board)
        {
            if (board == null)
            {
                this.log.S(null);
                return false;
            }
            ActionManager actions = this.table.GetCardArrangement();
            if (actions == null)
            {
                return false;
            }

            if (board.b())
            {
                // prepare setup for host
                this.table.GetRoundData(true).btZ.Cbo = new RecordSet.Frame(this.state.Primary);
                this.table.GetRoundData(true).btZ.CbP = new RecordSet.SampleBuffer(this.state.Secondary);
            }

            if (!actions.TryBeginAction(board))
            {
                return false;
            }

            return true;
        }

        private void ConfirmLeave()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            // When board.t() is false the prompt is skipped and the leave proceeds as if the user
            // had answered bLF.
            if (!board.t())
            {
                this.OnLeaveAnswered(PageRequest.PopupResult.bLF);
                return;
            }

            this.aJR.B(null, StringTable.bVQ(), new PageRequest.PopupCallback(this.OnLeaveAnswered));
        }

        private void OnLeaveAnswered(PageRequest.PopupResult result)
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            // Only the bLF answer continues; board.A is then called with reason BGz and the
            // arrangement's OnUnitChanged as callback.
            if (result != PageRequest.PopupResult.bLF)
            {
                return;
            }

            board.A(Board.cju.BGz, true, new Board.cij(this.table.GetCardArrangement().OnUnitChanged));
        }

        private void OnExit(Board board)
        {
            if (board == null)
            {
                this.log.L(null);
                return;
            }

            if (this.table.RoundSettings.aOd > 0)
            {
                this.log.g(StringTable.bVq());
            }

            // The board's handler pair is cleared before board.m() runs and pending arrangement
            // actions are dropped, and the table state is set to bRZ before any flow change.
            board.A((Board.ciq)null, null);

            board.m();

            this.table.GetCardArrangement().ClearPending();
            this.table.SetState(TableController.TableState.bRZ);

            // When j() is true and the flow is not yet bsZ, bsR moves to bsZ through the current
            // screen and any other flow through the host context. When j() is false the flow
            // change is requested directly with an empty nullable, and a flow already at bsZ is
            // left alone.
            if (((HostContext)this.table.G()).j() && ((HostContext)this.table.G()).h() != FlowController.bsZ)
            {
                // between states
                if (((HostContext)this.table.G()).h() == FlowController.bsR)
                {
                    ((ScreenBase)this.table.G().C()).A(FlowController.bsZ, null);
                }
                else
                {
                    ((HostContext)this.table.G()).A(FlowController.bsZ, (object)null);
                }
            }
            else if (!((HostContext)this.table.G()).j())
            {
                this.table.G().A(FlowController.bsZ, new System.Nullable<bool>());
            }
        }

        /// <summary>
        /// Returns true only when exactly one seat holds the smallest bZv; for example, values 5,
        /// 2, 7 give seat 1's name and id, while 5, 2, 2 tie and return false with name null and id
        /// 0.
        /// </summary>
        private bool TryFindLowestRanked(Board board, out string name, out ushort id)
        {
            name = null;
            id = 0;

            // No lookup happens while j() is set and the flow is already bsZ.
            if (((HostContext)this.table.G()).j() && ((HostContext)this.table.G()).h() == FlowController.bsZ)
            {
                return false;
            }

            if (!this.table.GetHeartsRules().A(false))
            {
                return false;
            }

            // get player with lowest rank in the game..
            ref CardRules.GameState game = ref this.rules.d();

            int lowest = -1;
            for (sbyte seat = 0; seat < game.SeatCount; seat++)
            {
                // Seat 0 always seeds the minimum through the short-circuit, so the starting value
                // of -1 is never compared; with zero seats, found stays 0 and the method returns
                // false.
                if (seat == 0 || game.Players[seat].bZv < lowest)
                {
                    lowest = game.Players[seat].bZv;
                }
            }

            // only one may hold the lowest rank
            int found = 0;
            for (sbyte seat = 0; seat < game.SeatCount; seat++)
            {
                if (game.Players[seat].bZv == lowest)
                {
                    name = game.Players[seat].A();
                    id = game.Players[seat].bZu;
                    found++;
                }
            }
            if (found != 1)
            {
                name = null;
                id = 0;
                return false;
            }

            return true;
        }

        private void OnShowResults(Board board, bool mine)
        {
            if (this.table.RoundSettings.aOd > 0)
            {
                this.log.g(string.Format(StringTable.Btp(), mine));
            }

            // Its own results go to E(true), while others' results go to aB().
            if (mine)
            {
                this.table.GetHeartsRules().E(true);
                return;
            }

            this.table.GetHeartsRules().aB();
        }

        /// <summary>
        /// Fills one of the player places
        /// </summary>
        /// <param name="board"></param>
        /// <param name="fill"></param>
        /// <returns></returns>
        private bool TryFillSeat(Board board, bool fill)
        {
            // Nothing is filled without rules, an arrangement or a pending action; otherwise the
            // result comes from the rules' B(fill).
            if (this.rules == null || this.table.GetCardArrangement() == null)
            {
                this.log.N(null);
                return false;
            }

            if (this.table.GetCardArrangement().pending == null)
            {
                return false;
            }

            return this.table.GetHeartsRules().B(fill);
        }

        /// <summary>
        /// Rejects board.D()'s own seat and accepts when nothing is pending or a phase is active.
        /// It then rejects seats the rules refuse, and a probe stops there. Otherwise it may move
        /// the pending slot to board.C(), resolves the seat in the game controller and posts an
        /// announcement.
        /// </summary>
        private bool OnSeatRequest(Board board, sbyte seat, Board.cju reason, bool expectOwn, bool confirm, bool probe)
        {
            if (board == null)
            {
                this.log.L(null);
                return false;
            }

            if (seat == board.D())
            {
                this.log.i(StringTable.bVR());
                return false;
            }

            // A seat failing board.H is only logged and processing continues.
            if (!board.H(seat))
            {
                this.log.i(StringTable.bVr());
            }

            if (this.rules == null || this.table.GetCardArrangement() == null)
            {
                this.log.N(null);
                return false;
            }

            PendingAction pending = this.table.GetCardArrangement().pending;
            if (pending == null)
            {
                if (this.table.RoundSettings.aOd > 0)
                {
                    this.log.g(string.Format(StringTable.bVS(), seat));
                }
                // With no pending action every request is accepted without further checks.
                return true;
            }

            if (this.table.IsPhaseActive())
            {
                if (this.table.RoundSettings.aOd > 0)
                {
                    this.log.g(string.Format(StringTable.bVs(), seat));
                }
                return true;
            }

            if (!this.rules.a(seat))
            {
                if (probe)
                {
                    if (this.table.RoundSettings.aOd > 0)
                    {
                        this.log.g(string.Format(StringTable.bVT(), seat));
                    }
                }
                else
                {
                    this.log.i(StringTable.bVt());
                }
                return false;
            }

            // A probe returns here, and nothing has been changed before this point other than
            // logging.
            if (probe)
            {
                return true;
            }

            if (this.table.RoundSettings.aOd > 0)
            {
                this.log.g(string.Format(StringTable.bVU(), seat, reason));
                this.log.g(string.Format(StringTable.bVu(), board.C(), board.D(), pending.GetCurrentSlot()));
            }

            // A mismatch between expectOwn and whether the seat is the current slot is logged but
            // does not stop the request.
            if (expectOwn && seat != pending.GetCurrentSlot() || !expectOwn && seat == pending.GetCurrentSlot())
            {
                Logger.h(string.Format(StringTable.bVV(), expectOwn, seat, pending.GetCurrentSlot()));
            }

            // Only a request for the current slot moves it to board.C(); the confirm path
            // additionally requires rules.A(seat) to succeed after the move.
            if (seat == pending.GetCurrentSlot())
            {
                if (confirm)
                {
                    if (this.table.RoundSettings.aOd > 0)
                    {
                        this.log.g(string.Format(StringTable.bVv(), seat));
                    }

                    if (!pending.TrySetCurrentSlot((int)board.C()))
                    {
                        return false;
                    }

                    if (!this.rules.A((int)seat))
                    {
                        this.log.i(StringTable.bVW());
                        return false;
                    }
                }
                else
                {
                    if (this.table.RoundSettings.aOd > 0)
                    {
                        this.log.g(string.Format(StringTable.bVw(), seat, board.C()));
                    }

                    if (!pending.TrySetCurrentSlot((int)board.C()))
                    {
                        return false;
                    }
                }
            }

            Board.ciy player = board.a(seat, true);
            if (player == null)
            {
                return false;
            }

            Serializer2.PlayerId id = board.A(seat);

            // When a controller exists, the seat must resolve to a slot through the user id and
            // BfS and CompleteSkip must succeed on it; without a controller this step is skipped.
            if (this.rules.C() != null)
            {
                sbyte? slot = this.rules.C().LookupSeat(id.UserId, player.BfS);
                if (!slot.HasValue)
                {
                    this.log.i(string.Format(StringTable.bVX(), seat, player.BfS, id.UserId));
                    return false;
                }
                if (!this.rules.C().CompleteSkip(slot.Value))
                {
                    return false;
                }
            }

            // The announcement text is the player's BfS placed between two table strings.
            board.A(StringTable.bVx() + player.BfS + StringTable.GetString39(), null, Board.ckc.Bgi);

            return true;
        }

        private void OnDisconnect(Board board, Board.cju reason, string message)
        {
            if (board == null)
            {
                this.log.L(null);
                return;
            }

            if (this.table.RoundSettings.aOd > 0)
            {
                if (message != null)
                {
                    this.log.g(string.Format(StringTable.bVY(), reason, message));
                }
                else
                {
                    this.log.g(string.Format(StringTable.bVy(), reason));
                }
            }

            // The board is told the area and reason, cast to a signed byte, before the local state
            // is reset and the round is finished.
            board.A(new Serializer2.X(Serializer2.DisconnectArea.MatchSetup, (sbyte)reason));
            this.ResetState();
            this.table.FinishHeartsRound();
            this.table.GetInteractions().A(false, false);

            // A message reaches the table's display only when CardUtil.a accepts it.
            if (message != null && CardUtil.a(message))
            {
                this.table.f().C(message);
            }
        }

        public override void OnEvent(InputEvent input)
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }
            board.A(input);
        }

        /// <summary>
        /// Records the end of a turn after validating a copy of the rules' game state. When
        /// board.b() is true it credits the first Leader seats, advances the cursor and sends the
        /// joined names through the card arrangement; otherwise it only clears Rolled, so the next
        /// build rolls again.
        /// </summary>
        public void Advance()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            if (board.D() < 0)
            {
                this.log.i(StringTable.bVZ());
                return;
            }

            if (this.table.GetHeartsRules() == null)
            {
                this.log.i(StringTable.bVG());
                return;
            }

            ref CardRules.GameState game = ref this.table.GetHeartsRules().d();

            CardRules.GameState copy = game;
            if (!copy.Validate(true))
            {
                this.log.i(StringTable.Bfg());
                return;
            }

            if (board.b())
            {
                string names = StringTable.GetString17();
                if (names != null)
                {
                    names = StringTable.GetString17();
                }

                int count = 0;
                // The first Leader entries of game.Seats are credited; for example, Leader 2 with
                // Seats starting 3, 1 adds one to Counts[3] and one to Counts[1].
                for (int p = 0; p < game.Leader; p++)
                {
                    int seat = game.Seats[p];
                    string name = game.Players[seat].A();
                    if (this.table.RoundSettings.aOd > 0)
                    {
                        this.log.g(string.Format(StringTable.bVz(), seat, name));
                    }
                    if (names != null)
                    {
                        if (count == 0)
                        {
                            names = name;
                        }
                        else
                        {
                            names += StringTable.BMH();
                            names += name;
                        }
                    }

                    this.state.Counts[seat]++;
                    count++;
                }

                // The cursor wraps to 0 at the seat count; for example, with 3 seats it goes from
                // 2 to 0.
                this.state.Cursor++;
                if (this.state.Cursor >= board.c())
                {
                    this.state.Cursor = 0;
                }

                if (this.table.RoundSettings.aOd > 0)
                {
                    this.log.g(string.Format(StringTable.bvA(), this.state.Counts[0], this.state.Counts[1], this.state.Counts[2], this.state.Counts[3]));
                }


                // A different suffix string is appended when Leader is exactly 1 than when it is
                // larger, and nothing is sent when Leader is 0.
                if (names != null && game.Leader > 0)
                {
                    if (game.Leader == 1)
                    {
                        names += StringTable.bva();
                    }
                    else
                    {
                        names += StringTable.bvB();
                    }

                    this.table.GetCardArrangement().SendMessage(true, names);
                }
            }
            else
            {
                this.state.Rolled = false;
            }
        }

        /// <summary>
        /// Needs board.b(), a HUD, a controller whose state IsFinished, and CanStart. It passes the
        /// lowest-seat result to the HUD and tries a launch when the board and the controller both
        /// have 3 or 4 seats. Afterwards it broadcasts a replay snapshot if the observer validates.
        /// </summary>
        public async void SubmitAsync()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            if (!board.b())
            {
                this.log.i(StringTable.NB());
                return;
            }

            if (this.table.GetHud() == null)
            {
                this.log.i(StringTable.lN());
                return;
            }

            GameController controller = this.rules.C();
            if (controller == null)
            {
                this.log.i(StringTable.BLy());
                return;
            }

            if (!controller.GetStateRef().IsFinished)
            {
                this.log.i(StringTable.bvC());
                return;
            }

            if (!this.CanStart(board))
            {
                return;
            }

            bool? lowest = controller.IsLowestSeat(this.rules.aQU);
            this.table.GetHud().A(1f, lowest);

            bool launching = false;
            // A launch is tried only when the board has 3 or 4 seats and the controller's state
            // has the same count; other combinations are only logged when aOH is positive.
            if ((board.c() == 3 || board.c() == 4) && controller.GetStateRef().SeatCount == board.c())
            {
                launching = true;
                this.table.GetHud().A(lowest);

                for (int attempt = 0; attempt < 1; attempt++)
                {
                    if (await this.TryLaunchAsync())
                    {
                        if (this.table.RoundSettings.aOH > 0)
                        {
                            this.log.F(StringTable.bWY());
                        }
                        attempt = 99;
                    }
                    else if (attempt == 0)
                    {
                        // A failed first attempt is logged, and a timed message is shown when
                        // aJR.p() is true and aJR.aN() is false.
                        this.log.i(StringTable.bWy());
                        if (this.aJR?.p() == true && !this.aJR.aN())
                        {
                            this.aJR.A(StringTable.bWZ(), StringTable.bWz(), 2d, false);
                        }
                    }
                    else
                    {
                        this.log.i(string.Format(StringTable.bwA(), attempt));
                        FloatUtil.A(0.2);
                    }
                }
            }
            else if (this.table.RoundSettings.aOH > 0)
            {
                this.log.f(string.Format(StringTable.bwa(), board.E(), board.c()));
            }

            // OpenHud runs whenever a launch was tried, whether or not it succeeded.
            if (launching)
            {
                this.OpenHud();
            }

            // The snapshot is taken only when the observer validates, and Unprotect is called on
            // it before it is broadcast as Group24.
            if (this.rules?.aqC?.GetObserver()?.Validate(true) == true)
            {
                ReplayCursor.SavedState saved = this.rules.aqC.GetObserver().Snapshot();
                if (saved != null)
                {
                    saved.Unprotect();
                    this.rules.aqC.Broadcast<ReplayCursor.SavedState>(CardGroupCodes.GroupKind.Group24, saved);
                }
            }
        }

        /// <summary>
        /// Requires board.g(), and when board.f() is true it also requires IdleTracker.R().
        /// </summary>
        private bool CanStart(Board board)
        {
            if (board == null)
            {
                Logger.K(null);
                return false;
            }

            if (!board.g())
            {
                return false;
            }

            if (board.f() && !IdleTracker.R())
            {
                return false;
            }

            return true;
        }

        private async Task<bool> TryLaunchAsync()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return false;
            }

            GameController controller = this.rules.C();
            if (controller == null)
            {
                this.log.i(StringTable.BLy());
                return false;
            }

            // A launch needs a rolled state, because the code is built from state.Primary's
            // header.
            if (!this.state.Rolled)
            {
                this.log.i(StringTable.bwB());
                return false;
            }

            if (this.table.GetHud() == null)
            {
                this.log.i(StringTable.GetString345());
                return false;
            }

            RecordSet.ByteBlock header = this.state.Primary.Header;
            string code = string.Format(StringTable.bwb(), header.Cell1, header.Cell2, header.Cell3, header.Cell4)
                + string.Format(StringTable.bwC(), header.Cell5, header.Cell6, header.Cell7, header.Cell8, header.Cell9);
            // The nine header cells are formatted through two table patterns, and the joined text
            // must be exactly 11 characters long or the launch is refused.
            if (code.Length != 11)
            {
                this.log.i(StringTable.bwc());
                return false;
            }

            // ranks always has four entries, and seats beyond board.c() stay 0. The loop reads
            // controller Players for each board seat, so the controller needs at least that many
            // players.
            short[] ranks = new short[4];
            for (int seat = 0; seat < board.c(); seat++)
            {
                ranks[seat] = controller.GetStateRef().Players[seat].bZv;
            }

            return await this.table.GetHud().A(code, ranks, null, null, true);
        }

        private bool OpenHud()
        {
            if (this.table.GetHud() == null)
            {
                this.log.i(StringTable.bvb());
                return false;
            }

            // The result is whatever the HUD's A(6) returns; a missing HUD is logged and gives
            // false.
            return this.table.GetHud().A(6);
        }

        public void Leave()
        {
            Board board = this.GetBoard(true);
            if (board == null)
            {
                return;
            }

            // A phase that is not active is only logged; OnExit runs in both cases.
            if (!this.table.IsPhaseActive())
            {
                this.log.i(StringTable.bvC());
            }

            this.OnExit(board);
        }

        public void RequestExit()
        {
            if (this.table.RoundSettings.aOd > 0)
            {
                this.log.g(StringTable.GetString39());
            }

            ((HostContext)this.table.G()).A(FlowController.bsz, (object)null);
        }

        public void SetReady(bool ready)
        {
            // Passes warn false, so a missing board returns silently.
            Board board = this.GetBoard(false);
            if (board == null)
            {
                return;
            }

            board.A(ready, true, new Board.cij(this.table.GetCardArrangement().OnUnitChanged));
        }

        public void Reset()
        {
            if (this.GetBoard(false) == null)
            {
                return;
            }

            // Clears local state, and finishes the round only when autoplay is on.
            this.ResetState();
            this.log.v(null);

            if (this.table.IsAutoPlayOn())
            {
                this.table.FinishHeartsRound();
            }
        }

        /// <summary>
        /// Bounds callback for the response handler created in InitControls; it copies the footer
        /// bar's rectangle into the bounds passed by reference.
        /// </summary>
        private void GetFooterBounds(ref Dimension bounds)
        {
            Dimension footer = this.footerBar.x();
            bounds.A(in footer);
        }

        private void OnCountsAnswered(PageRequest.PopupResult result)
        {
            // The bLF answer submits the counts; any other answer sets the subtitle selection back
            // to 0.
            if (result == PageRequest.PopupResult.bLF)
            {
                this.SubmitCounts();
            }
            else
            {
                this.subtitleLabel?.A(0, (sbyte)0);
            }
        }

        /// <summary>
        /// Protobuf contract for the state that SaveOrLoadState exchanges. Members are matched on
        /// the wire by their field numbers, not by declaration order, so renumbering one breaks
        /// reading bytes written with the old numbers.
        /// </summary>
        [ProtoContract]
        public class SessionState
        {
            /// <summary>
            /// One count per seat for up to four seats, indexed by seat. Counts are transformed by
            /// Serializer2 before sending and after receiving.
            /// </summary>
            [ProtoMember(4)]
            public short[] Counts = new short[4];
            [ProtoMember(1)]
            public bool Rolled = false;
            [ProtoMember(2)]
            public string Code = default;
            /// <summary>
            /// -1 before a start seat is chosen; after rolling it ranges from 0 to the seat count
            /// minus one.
            /// </summary>
            [ProtoMember(3)]
            public sbyte Cursor = default;
            [ProtoMember(5)]
            public RecordSet.Frame Primary = default;
            [ProtoMember(6)]
            public RecordSet.SampleBuffer Secondary = default;

            /// <summary>
            /// Constructor
            /// </summary>
            public SessionState()
            {
            }

            /// <summary>
            /// Constructor from other, for cloning
            /// </summary>
            public SessionState(SessionState other)
            {
                // A null source is logged and leaves the field defaults: four zero counts, Rolled
                // false, and a null frame and buffer.
                if (other == null)
                {
                    Logger.K(null);
                    return;
                }

                // After the member-wise copy, Counts, Primary and Secondary are replaced with
                // values newly constructed from other's.
                CoreHelpers.CopyMembersFrom<SessionState>(this, other);
                this.Counts = ArrayCopier.A<short>(other.Counts, true);
                this.Primary = new RecordSet.Frame(other.Primary);
                this.Secondary = new RecordSet.SampleBuffer(other.Secondary);
            }

            public override string ToString()
            {
                // The detailed format needs four counts and a primary frame; otherwise only Rolled
                // and Code are printed.
                if (this.Counts?.Length == 4 && this.Primary != null)
                {
                    return string.Format(StringTable.bWw(), Rolled, Code, Counts[0], Counts[1], Counts[2], Counts[3])
                        + string.Format(StringTable.bWX(),
                        Primary.Header.Cell1, Primary.Header.Cell2, Primary.Header.Cell9);
                }

                return string.Format(StringTable.bWx(), Rolled, Code);
            }
        }

        /// <summary>
        /// Minimal protobuf message that BuildMeta returns when board.b() is true; only its default
        /// Flag is written.
        /// </summary>
        [ProtoContract]
        private class EmptyPayload
        {
            [ProtoMember(1)]
            public bool Flag = default;
        }
    }
}
