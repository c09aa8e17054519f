/*
 * Backs the login and connection options page. RefreshOptions seeds its checkboxes, sound sliders
 * and port field from the IdleTracker.Options the provider returns, and binds local setters that
 * write each change into that same instance. OnControlEvent routes events by control identity: to
 * hint popups, to port changes, to a refresh of the player panel, or to ClosePanel for an element
 * whose T().F() is itself. UpdatePort clamps the typed port, stores it and restarts the player
 * panel if it was running. The options and the player panel are fetched again through their
 * providers on each use rather than kept.
 */
using App.Chat;
using App.Display;
using App.Packing;
using StringResources;

namespace App.Layouts2
{
    public class LoginOptionsPanel : CardGame2.ResponsiveLayoutPage
    {
        private MainMenuScreen mainMenu;
        private PortState portState;
        /// <summary>
        /// Both providers are invoked on every use and may be null or return null; each caller goes
        /// through ?. or checks the result.
        /// </summary>
        private AppState.ccs playerPanelProvider;
        private AppState.cct optionsProvider;

        public LoginOptionsPanel(CardGame.HostContext host, MainMenuScreen mainMenu, PortState portState, AppState.ccs playerPanelProvider, AppState.cct optionsProvider) : base(host)
        {
            this.mainMenu = mainMenu;
            this.portState = portState;
            this.playerPanelProvider = playerPanelProvider;
            this.optionsProvider = optionsProvider;
        }

        public override void OnEvent(CardGame.InputEvent message)
        {
        }

        /// <summary>
        /// Builds the page, then its close control under both keys: the panel's cancel button
        /// (Panel.GetCancelButton, named after its PrimaryAction), at the bottom left as on the
        /// other pages; pressing it runs ClosePanel.
        /// </summary>
        public override bool TryBuildPage(CardGame.PageRequest request)
        {
            // A failed base build or a missing MainPanel returns false before anything is added to
            // the page.
            if (!base.TryBuildPage(request) || MainPanel == null)
            {
                return false;
            }
            MainPanel.Options.PrimaryAction = StringTable.GetString276();
            // The button sits at x 10, 38 above the panel's bottom edge, and is 60 by 25. With a
            // Height of 400 its top is at 362, leaving 13 below it. The trailing a(...) runs only
            // when A returns a control.
            MainPanel.Bm().A(StringTable.GetString276(), CardGame.TextBox.Slot.Slot1, StringTable.Lv(), StringTable.GetString276(), 10f, MainPanel.Options.Height - 38f, 60f, 25f)?.a(StringTable.GetString334());
            return true;
        }

        public override void OnDataChanged(object data)
        {
            // MainPanel is read again from Slot08 on every data change; without it nothing is
            // refreshed.
            MainPanel = Slot08?.T();
            if (MainPanel == null)
            {
                Logger.M(null);
                return;
            }

            // Called non-silently, so a refused refresh is logged.
            RefreshOptions(false);
            MainPanel.Z();
            MainPanel.Y();

            // Slot01 is handed to the port state's A(false) result only when both exist and
            // aJr.h() is not AppState.cb; otherwise MainPanel.aX() runs instead.
            if (Slot01 != null && portState != null && aJr.h() != AppState.cb)
            {
                portState.A(false).a(Slot01);
            }
            else
            {
                MainPanel.aX();
            }

            // The first argument is true only when the whole chain to Bpn exists and Bpn is true;
            // a null mainMenu or UserSettings gives false.
            MainPanel.A(mainMenu?.UserSettings?.Bpn == true, 0.1, false, 2f, false);
        }

        private PlayerPanel GetPlayerPanel()
        {
            return playerPanelProvider?.Invoke();
        }

        private App.Chat.l GetPlayerState()
        {
            return playerPanelProvider?.Invoke()?.b();
        }

        public void RefreshOptions(bool silent)
        {
            // Proceeds only when aJr.j() holds and aJR.J() is either AppState.cb, or PortState.To
            // with a portState whose A(false).C() is AppState.cD. For example, To with a null
            // portState returns here. silent hides only this log; the later failures always log.
            if (!aJr.j() || aJR.J() != AppState.cb && (aJR.J() != PortState.To || portState == null || portState.A(false).C() != AppState.cD))
            {
                if (!silent)
                {
                    Logger.h(StringTable.bob());
                }
                return;
            }

            if (Slot05 == null)
            {
                Logger.h(StringTable.boC());
                return;
            }

            // The port field is switched to integer input; UpdatePort reads it back through cJ().
            Slot05.b(new int?(6));
            Slot05.A(CardGame.TextBox.InputMode.Integer);
            GetPlayerState();

            // The local setters below capture this instance. Later control changes go to it even
            // if the provider would return another object afterwards.
            IdleTracker.Options options = optionsProvider?.Invoke();
            if (options == null)
            {
                Logger.R(null);
                return;
            }

            // Only Slot08 and Slot11 are optional here. The controls used after them have no null
            // check, so they must exist by the time this point is reached.
            if (Slot08 != null)
            {
                Slot08.a(2, StringTable.bOw());
                Slot08.A(options.OpenPortsAtLogin, new CardGame.TextBox.ValidatedHandler(SetOpenPortsAtLogin), false);
            }
            if (Slot11 != null)
            {
                Slot11.a(2, StringTable.bOw());
                Slot11.A(options.ClosePortsOnExit, new CardGame.TextBox.ValidatedHandler(SetClosePortsOnExit), false);
            }

            Slot03.a(2, StringTable.bOw());
            Slot03.A(options.AutoLogin, new CardGame.TextBox.ValidatedHandler(SetAutoLogin), false);
            Slot17.a(2, StringTable.bOw());
            Slot17.A(options.ShowComingOnline, new CardGame.TextBox.ValidatedHandler(SetShowComingOnline), false);
            Slot19.a(2, StringTable.bOw());
            Slot19.A(options.ShowGoingOffline, new CardGame.TextBox.ValidatedHandler(SetShowGoingOffline), false);
            Slot22.a(2, StringTable.bOw());
            Slot22.A(options.ShowNumberOnline, new CardGame.TextBox.ValidatedHandler(SetShowNumberOnline), false);

            Box.a(3, StringTable.boc());
            Box.G(true);
            Box.A(options.ConnSounds, new CardGame.TextBox.ValidatedHandler(SetConnSounds), false);
            // True only when the sound module reports SoundOn as false. A null mainMenu or Module
            // makes the lifted comparison false.
            Box.a(mainMenu?.Module?.Tn.SoundOn == false);

            // Both volume sliders use A(0.1f, 1f, 0f, 0f) and are read back through k(), unlike
            // the 0..100 chat sliders.
            Slot27.A(0.1f, 1f, 0f, 0f);
            Slot27.A(options.ConnSoundsVolume, new App.Layouts.TextBox.dec(SetConnSoundsVolume), false);

            Slot29.a(2, StringTable.boD());
            Slot29.A(options.ChatSoundsOn, new CardGame.TextBox.ValidatedHandler(SetChatSoundsOn), false);
            Slot29.a(mainMenu?.Module?.Tn.SoundOn == false);

            Slot31.A(0.1f, 1f, 0f, 0f);
            Slot31.A(options.ChatSoundsVolume, new App.Layouts.TextBox.dec(SetChatSoundsVolume), false);

            if (Slot29 != null)
            {
                Slot29.a(2, StringTable.boD());
                Slot29.A(options.ChatSoundsOn, new CardGame.TextBox.ValidatedHandler(SetChatSoundsOnAlt), false);
            }
            else
            {
                Logger.h(StringTable.bod());
            }

            // Without apply, UpdatePort only shows the stored port and its label and leaves the
            // player panel as it is; the player panel's i() runs afterwards.
            UpdatePort(false);
            GetPlayerPanel()?.i();

            // Each checkbox setter copies bd() into its field; ConnSounds takes bE() instead.
            void SetOpenPortsAtLogin(CardGame.TextBox element)
            {
                options.OpenPortsAtLogin = element.bd();
            }

            void SetClosePortsOnExit(CardGame.TextBox element)
            {
                options.ClosePortsOnExit = element.bd();
            }

            void SetAutoLogin(CardGame.TextBox element)
            {
                options.AutoLogin = element.bd();
            }

            void SetShowComingOnline(CardGame.TextBox element)
            {
                options.ShowComingOnline = element.bd();
            }

            void SetShowGoingOffline(CardGame.TextBox element)
            {
                options.ShowGoingOffline = element.bd();
            }

            void SetShowNumberOnline(CardGame.TextBox element)
            {
                options.ShowNumberOnline = element.bd();
            }

            void SetConnSounds(CardGame.TextBox element)
            {
                options.ConnSounds = element.bE();
            }

            void SetConnSoundsVolume(App.Layouts.TextBox slider)
            {
                options.ConnSoundsVolume = slider.k();
            }

            void SetChatSoundsOn(CardGame.TextBox element)
            {
                options.ChatSoundsOn = element.bd();
            }

            void SetChatSoundsVolume(App.Layouts.TextBox slider)
            {
                options.ChatSoundsVolume = slider.k();
            }

            void SetChatSoundsOnAlt(CardGame.TextBox element)
            {
                options.ChatSoundsOn = element.bd();
            }
        }

        public override void OnUpdate()
        {
        }

        public override bool OnControlEvent(CardGame.TextBox element, CardGame.TextBox.EditRecord record)
        {
            // Controls are matched by reference in this order. A handled element returns true;
            // anything else, including null, returns false.
            if (object.ReferenceEquals(element, Slot09))
            {
                ShowPortsAtLoginHint(aJR);
            }
            else if (object.ReferenceEquals(element, Slot12))
            {
                ShowPortsOnExitHint(aJR);
            }
            else if (object.ReferenceEquals(element, Slot06))
            {
                ShowPortNumberHint(aJR);
            }
            else if (object.ReferenceEquals(element, Slot20))
            {
                ShowOnlineNoticeHint(aJR);
            }
            else if (object.ReferenceEquals(element, Slot32))
            {
                ShowChatSoundsHint(aJR);
            }
            else if (object.ReferenceEquals(element, Slot03))
            {
                OnAutoLoginChanged();
            }
            else if (object.ReferenceEquals(element, Slot17))
            {
                // These branches only call i() on the player panel; the value itself is stored by
                // the setter bound in RefreshOptions.
                GetPlayerPanel()?.i();
            }
            else if (object.ReferenceEquals(element, Slot19))
            {
                GetPlayerPanel()?.i();
            }
            else if (object.ReferenceEquals(element, Slot22))
            {
                GetPlayerPanel()?.i();
            }
            else if (object.ReferenceEquals(element, Box))
            {
                GetPlayerPanel()?.i();
            }
            else if (object.ReferenceEquals(element, Slot29))
            {
                GetPlayerPanel()?.i();
            }
            else if (object.ReferenceEquals(element, Slot05))
            {
                // Editing the port field applies it, with clamping and a restart of a running
                // player panel.
                UpdatePort(true);
            }
            else if (element != null && element.T() != null && object.ReferenceEquals(element, element.T().F()))
            {
                // Reached for an element whose T().F() returns the element itself; both element
                // and T() are null-checked first.
                ClosePanel();
            }
            else
            {
                return false;
            }
            return true;
        }

        private void UpdatePort(bool apply = false)
        {
            IdleTracker.Options options = optionsProvider?.Invoke();
            if (options == null)
            {
                Logger.R(null);
                return;
            }

            if (apply)
            {
                // Clamped to 1024..64535: 80 becomes 1024, 65000 becomes 64535 and 5000 stays.
                // After clamping, the value fits the ushort cast below.
                int port = Slot05.cJ();
                if (port < 1024)
                {
                    port = 1024;
                }
                if (port > 64535)
                {
                    port = 64535;
                }

                // Read before I() and A(port) run, so that K() afterwards restarts only a panel
                // that was running before the change.
                bool wasRunning = false;
                if (GetPlayerPanel() != null)
                {
                    wasRunning = GetPlayerPanel().H();
                }

                options.PortNum = (ushort)port;

                if (GetPlayerPanel() != null)
                {
                    GetPlayerPanel().I();
                    GetPlayerPanel().A(options.PortNum);
                    if (wasRunning)
                    {
                        GetPlayerPanel().K();
                    }
                }
            }

            // Runs with or without apply, so a clamped value replaces what was typed. The label
            // gets the port and the one after it, for example 5000 and 5001.
            Slot05.i(options.PortNum);
            Slot14.B(string.Format(StringTable.boE(), options.PortNum, options.PortNum + 1));
        }

        private void ShowPortsAtLoginHint(CardGame.PageRequest page)
        {
            page.C(StringTable.boe());
        }

        private void ShowPortsOnExitHint(CardGame.PageRequest page)
        {
            page.C(StringTable.boF());
        }

        public void OnLoginChanged(CardGame.PageRequest.PopupResult result)
        {
            IdleTracker.Options options = optionsProvider?.Invoke();
            if (options == null)
            {
                Logger.R(null);
                return;
            }

            // Either popup result leaves AutoLogin false. bLF sets Slot03 through A(1, 0) with no
            // null check; any other result uses A(0, 0), and only when Slot03 exists. Both paths
            // refresh the player panel.
            if (result != CardGame.PageRequest.PopupResult.bLF)
            {
                options.AutoLogin = false;
                if (Slot03 != null)
                {
                    Slot03.A(0, (sbyte)0);
                }
                GetPlayerPanel()?.i();
                return;
            }

            options.AutoLogin = false;
            Slot03.A(1, (sbyte)0);
            GetPlayerPanel()?.i();
        }

        private void OnAutoLoginChanged()
        {
            IdleTracker.Options options = optionsProvider?.Invoke();
            if (options == null)
            {
                Logger.R(null);
                return;
            }

            // The checkbox state is stored first. The player panel is then refreshed, and K() runs
            // only when auto-login was turned on; UpdatePort uses the same K() call after a port
            // change.
            options.AutoLogin = Slot03.bd();
            if (GetPlayerPanel() != null)
            {
                GetPlayerPanel().i();
                if (Slot03.bd())
                {
                    GetPlayerPanel().K();
                }
            }
        }

        private void ShowChatSoundsHint(CardGame.PageRequest page)
        {
            page.C(StringTable.bof());
        }

        private void ShowPortNumberHint(CardGame.PageRequest page)
        {
            page.C(StringTable.boG());
        }

        private void ShowOnlineNoticeHint(CardGame.PageRequest page)
        {
            page.C(StringTable.bog());
        }

        public void TryConfirm(bool force, out bool confirmed)
        {
            // Never blocks: confirmed is always true and force is not read.
            confirmed = true;
        }

        private void ClosePanel()
        {
            // With a player panel, its list is hidden first. Then the host goes back from the page
            // (FlowController.Back): opened in play (PortState.To), the game goes on; opened on its
            // own (cb), the page that opened it shows again.
            if (GetPlayerPanel() != null)
            {
                GetPlayerPanel().f();
            }

            // Nothing more happens when aJR is null, i() is false or the state is neither value.
            // The player panel's f() has already run by then.
            if (aJR != null && aJR.i() && (aJR.J() == AppState.cb || aJR.J() == PortState.To))
            {
                aJr.Back();
            }
        }
    }
}
