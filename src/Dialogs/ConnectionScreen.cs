/*
 * Builds a six-row button panel and routes each press by two checks: whether
 * bYg.GetPlayerOptions()?.e() is true and whether PlayerOptions.d() holds. BuildLayout fills rows
 * 0 to 5 and keeps only the row-1 button, so UpdateLoginLabel can swap its text between two
 * string-table entries as that state changes. Refresh calls E() on the player options at most once
 * per instance, relabels the button, and hands UpdateLoginLabel on as a callback.
 * OnCheckConnection and OnBackPressed fall back to ShowSetupPrompt, whose popup result goes to
 * OnPromptResult.
 */
using App.Chat;
using App.Display;
using App.Layouts;
using App.Layouts2;
using App.Packing;
using CardGame;
using Layouts;
using StringResources;
using TextBox = CardGame.TextBox;
using LayoutBuilder = CardGame.LayoutBuilder;

namespace Dialogs
{
    public class ConnectionScreen : PanelBase
    {
        private TextBox loginButton;
        private bool refreshRequested;

        public ConnectionScreen(TableController table, FlowController scene, ActionArgs back)
            : base(table, scene, back )
        {
        }

        /// <summary>
        /// Must equal the number of rows BuildLayout fills, indices 0 through 5.
        /// </summary>
        internal override int GetRowCount()
        {
            return 6;
        }

        internal override bool BuildLayout(LayoutBuilder panelList)
        {
            WindowMetrics.A((DeviceProfile)bYG, panelList, 0, StringTable.blv(), OnCheckConnection, 0);
            // Only this button is kept, because its label depends on state that can change after
            // the layout is built.
            this.loginButton = WindowMetrics.A((DeviceProfile)bYG, panelList, 1, StringTable.BXh(), OnLoginPressed, 0);
            WindowMetrics.A((DeviceProfile)bYG, panelList, 2, StringTable.bIa(), OnBackPressed, 0);
            WindowMetrics.A((DeviceProfile)bYG, panelList, 3, StringTable.Bmi(), OnOptionsPressed, 0);
            WindowMetrics.A((DeviceProfile)bYG, panelList, 4, StringTable.bbu(), base.g, 0);
            WindowMetrics.A((DeviceProfile)bYG, panelList, 5, base.H, 0, StringTable.wG());
            // Labels the button at once, so it is correct before the first Refresh.
            this.UpdateLoginLabel();
            return true;
        }

        internal override void Refresh()
        {
            // refreshRequested limits E() to one call for the lifetime of this instance, since
            // ResetState does not clear it; the null check keeps E() from running on missing
            // options.
            if (PlayerOptions.d()
                && !this.refreshRequested && bYg.GetPlayerOptions() != null)
            {
                this.refreshRequested = true;
                bYg.GetPlayerOptions().E();
            }
            this.UpdateLoginLabel();
            if (PlayerOptions.d())
            {
                // With no player options the whole call is skipped, and a null pending snapshot
                // turns the second argument into null.
                bYg.GetPlayerOptions()
                    ?.A(bYh,
                        bYg.GetPendingSnapshot(true)?.Mi.A(default(int?)),
                        this.UpdateLoginLabel);
            }
        }

        private void UpdateLoginLabel()
        {
            // loginButton is null before BuildLayout and after ResetState, so a late callback from
            // Refresh changes nothing then.
            if (this.loginButton != null)
            {
                if (bYg.GetPlayerOptions()?.e() ?? false)
                {
                    this.loginButton.B(StringTable.bWO());
                }
                else
                {
                    this.loginButton.B(StringTable.bWo());
                }
            }
        }

        internal override void OnLeave()
        {
        }

        public bool IsOnline()
        {
            return bYg.G().c().A(false);
        }

        /// <summary>
        /// When e() is false and PlayerOptions.d() holds, the press does nothing; when d() is
        /// false, it skips the popup and acts as if bLF had been chosen.
        /// </summary>
        internal void OnLoginPressed()
        {
            if (bYg.GetPlayerOptions()?.e() ?? false)
            {
                base.A(NavigationRequest.uA);
            }
            else if (!PlayerOptions.d())
            {
                this.OnPromptResult(PageRequest.PopupResult.bLF);
            }
        }

        internal void OnBackPressed()
        {
            if (bYg.GetPlayerOptions()?.e() ?? false)
            {
                base.A(NavigationRequest.ua);
            }
            else
            {
                this.ShowSetupPrompt();
            }
        }

        /// <summary>
        /// With d() true only a message goes to bYh.c; otherwise a popup is shown whose result
        /// comes back through OnPromptResult.
        /// </summary>
        private void ShowSetupPrompt()
        {
            if (PlayerOptions.d())
            {
                bYh.c(StringTable.bWP());
            }
            else
            {
                bYh.B(
                    null,
                    StringTable.bWp(),
                    new PageRequest.PopupCallback(this.OnPromptResult));
            }
        }

        /// <summary>
        /// Only bLF with d() false goes on; the text is read before the K() and MusicController.b()
        /// calls and is passed with UX.
        /// </summary>
        private void OnPromptResult(PageRequest.PopupResult result)
        {
            if (PlayerOptions.d())
            {
                Logger.M(null);
                return;
            }
            if (result != PageRequest.PopupResult.bLF)
            {
                return;
            }
            string text = bYg.b().B();
            bYg.G().c().K();
            MusicController.b();
            this.A(NavigationRequest.UX, text);
        }

        /// <summary>
        /// Mirrors OnLoginPressed: the setup prompt when e() is false or options are missing,
        /// otherwise continue online.
        /// </summary>
        internal void OnCheckConnection()
        {
            if (!(bYg.GetPlayerOptions()?.e() ?? false))
            {
                this.ShowSetupPrompt();
            }
            else
            {
                this.ContinueOnline();
            }
        }

        private void ContinueOnline()
        {
            // h().e() runs only on the cc path, before the switch to that state; a null panel
            // counts as false and leads to cC.
            if (bYg.GetPlayerPanel()?.H() ?? false)
            {
                bYg.h().e();
                base.A(AppState.cc);
            }
            else
            {
                base.A(AppState.cC);
            }
        }

        internal override void ResetState()
        {
            this.loginButton = null;
        }

        private void OnOptionsPressed()
        {
            base.A(false);
        }
    }
}
