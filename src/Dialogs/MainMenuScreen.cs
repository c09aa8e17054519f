/*
 * Builds a three-row screen around the presenter returned by bYg.G().G(), calling b() on it in
 * Enter and C() in Exit; Refresh just runs Enter again. BuildLayout sizes rows from the
 * presenter's bXQ dimension and layout metrics, creates a title box, a name box and a name editor
 * tied to the name box, puts a button row in row 2, and binds four presenter slots to ScreenState
 * handlers. UpdateLayout later fits the presenter inside the title box below the page's blT band
 * and moves the editor onto the name box. Editing the name resets the hearts phase and requests
 * bsU, while the row-2 button opens a Single-mode flow that ends in OnPromptClosed.
 */
using App.Display;
using App.Layouts;
using App.Layouts2;
using CardGame;
using CardGame2;
using Layouts;
using StringResources;
using TextBox = CardGame.TextBox;
using LayoutBuilder = CardGame.LayoutBuilder;

namespace Dialogs
{
    public class MainMenuScreen : PanelBase
    {
        const float LabelOffset = 5f;

        TextBox titleBox;
        TextBox nameBox;
        TextBox nameEditor;

        public MainMenuScreen(TableController table, FlowController scene, ActionArgs args)
            : base(table, scene, args )
        { 
        }

        internal override bool Enter()
        {
            bYg.G().G().b();

            return true;
        }

        internal override void Exit()
        {
            bYg.G().G().C();
        }

        /// <summary>
        /// Matches the three row heights set on rows 0 to 2 in BuildLayout.
        /// </summary>
        internal override int GetRowCount()
        {
            return 3;
        }

        /// <summary>
        /// Holds the presenter so the four slot handlers can reach it; each forwards the pressed
        /// TextBox to Presenter.A, so all four slots behave the same.
        /// </summary>
        private sealed class ScreenState
        {
            public EC Presenter;
            internal void OnFirstButton(TextBox button)
            {
                Presenter.A(button);
            }
            internal void OnSecondButton(TextBox button)
            {
                Presenter.A(button);
            }
            internal void OnThirdButton(TextBox button)
            {
                Presenter.A(button);
            }
            internal void OnFourthButton(TextBox button)
            {
                Presenter.A(button);
            }
        }

        internal override bool BuildLayout(LayoutBuilder builder)
        {
            MainMenuScreen.ScreenState state = new MainMenuScreen.ScreenState();
            App.Display.MainMenuScreen.LayoutMetrics metrics = App.Display.MainMenuScreen.GetLayout((DeviceProfile)bYg.A());
            // Only the TabletLandscape layout gets b(2f), applied before any row is sized.
            if (((DeviceProfile)bYG).A(DeviceProfile.Layout.Unset) == DeviceProfile.Layout.TabletLandscape)
            {
                builder.b(2f);
            }
            state.Presenter = bYg.G().G();
            Panel.PanelOptions options = new Panel.PanelOptions();
            options.A(null, null, null, 640f, 480f, null);
            Panel panel = new Panel(this.I(), StringTable.bWm(), null, ((DeviceProfile)bYG).A(DeviceProfile.Layout.Unset), options);
            state.Presenter.A(((DeviceProfile)bYG).A(DeviceProfile.Layout.Unset), panel);
            // Read after the panel is handed to the presenter; its H sets row 0's height and its W
            // column 0's width.
            Engine.Dimension dimension = state.Presenter.bXQ.x();
            panel.Bm().h();
            state.Presenter.A();
            PageRequest.LayoutMetrics pageMetrics = this.I().M();
            // Editor and row-1 height come from 80% of the row height, e.g. RowHeight 50 gives 40.
            float y = metrics.RowHeight * 0.8f;
            // Example: COk 10, blT 20, H 100 gives row 0 = 130; with y 40, row 1 = 10+20+40+10 =
            // 80; with Margin 8, row 2 = 10+50+16 = 76.
            builder.B(0, builder.aLa.COk + pageMetrics.blT + dimension.H);
            builder.B(1, builder.aLa.COk + pageMetrics.blT + y + 10f);
            builder.B(2, builder.aLa.COk + metrics.RowHeight + metrics.Margin * 2f);
            // Uses COK, a different member from the COk used for the rows.
            builder.A(0, builder.aLa.COK + dimension.W);
            // The null-conditional leaves titleBox or nameBox null when builder.a returns null.
            this.titleBox = builder.a(0, 0, StringTable.BYh(), StringTable.Lv(), StringTable.GetString334(), StringTable.GetString335(), Font.Palette.Byg)
                              ?.bQs;
            this.nameBox =  builder.a(0, 1, StringTable.blh(), StringTable.Lv(), StringTable.GetString334(), StringTable.GetString335(), Font.Palette.Byg)
                               ?.bQs;
            // Created at a zero origin; UpdateLayout later moves it onto nameBox.
            this.nameEditor = ((ScreenBase)this).A(true).Bm().A(StringTable.blh(), StringTable.bWN()
                                     ,
                new Engine.Dimension(0.0f, 0.0f, metrics.PanelWidth, y), StringTable.Lv());
            this.nameEditor.A(this.nameBox);
            this.nameEditor.A(Font.Palette.ByH);
            this.nameEditor.A(new TextBox.ChangedHandler(OnTextChanged));
            // Row 2 becomes three columns: the outer two sized by bLQ, the middle one set through
            // a(1, 1f).
            LayoutBuilder buttonRow = builder.A(0, 2, 3, 1);
            buttonRow.A(0, pageMetrics.bLQ);
            buttonRow.a(1, 1f);
            buttonRow.A(2, pageMetrics.bLQ);
            WindowMetrics.A((DeviceProfile)bYG, buttonRow, 0, StringTable.bMa(), OpenPrompt, 1);
            WindowMetrics.A((DeviceProfile)bYG, buttonRow, 0, H, 2, StringTable.wG());
            state.Presenter.A(((DeviceProfile)bYG).A(DeviceProfile.Layout.Unset), ((ScreenBase)this).A(true));
            // The four slots are bound only after the presenter has been given the page.
            state.Presenter.bXR.A(state.OnFirstButton, false);
            state.Presenter.bXS.A(state.OnSecondButton, false);
            state.Presenter.bXt.A(state.OnThirdButton, false);
            state.Presenter.bXV.A(state.OnFourthButton, false);
            return true;
        }

        internal override void Refresh()
        {
            this.Enter();
        }

        /// <summary>
        /// Recomputes the presenter bounds between N() and at(): the title box area moves down by
        /// blt and shrinks by the same amount, e.g. Y 0, H 100, blt 20 gives Y 20, H 80, so its
        /// bottom edge stays put.
        /// </summary>
        internal override void UpdateLayout()
        {
           
            ((PageBase)bYg.G().G()).A((object)StringTable.bWn());
            EC ec = bYg.G().G();
            ec.bXQ?.N();
            ec.a();
            Engine.Dimension dimension = this.titleBox.am();
            float blt = this.I().M().blT;
            dimension.Y +=  blt;
            dimension.H -=  blt;
            ec.A(dimension);
            ec.bXQ?.at();
            this.nameEditor.h(this.nameBox.ag());
            // Places the editor 5 units before the name box's aG value.
            this.nameEditor.H(this.nameBox.aG() -  5f);
        }

        internal override void OnLeave()
        {
        }

        /// <summary>
        /// Calls A on the hearts rules first, then starts the Single-mode call on c(), passing
        /// OnPromptClosed as its callback.
        /// </summary>
        internal void OpenPrompt()
        {
            bYg.GetHeartsRules().A(true, null, false, false);
            bYg.G().c().A(HeartsRules.Mode.Single, false, null, OnPromptClosed);
        }

        /// <summary>
        /// Clears the screen's arguments first, then calls H() on c() and e() on h().
        /// </summary>
        private void OnPromptClosed()
        {
            this.a(default(ActionArgs?));
            bYg.G().c().H();
            bYg.h().e();
        }

        /// <summary>
        /// Runs on every change to the editor's text, so each edit resets the phase to Single and
        /// requests bsU.
        /// </summary>
        private void OnTextChanged()
        {
            bYg.SetHeartsPhase(HeartsRules.Mode.Single);
            this.A(FlowController.bsU);
        }

        /// <summary>
        /// Drops all three box references; BuildLayout must run again before UpdateLayout uses
        /// them.
        /// </summary>
        internal override void ResetState()
        {
            this.titleBox = null;
            this.nameBox = null;
            this.nameEditor = null;
        }
    }
}
