/*
 * Builds a chat settings frame over a parent page and seeds it from one shared
 * IdleTracker.Options: five sliders set up with A(0, 100, 0, 0) and seeded from the _100 fields,
 * plus a chat-place list. Every control change is written straight back into that instance. Each
 * slider's changed handler then runs Close, which hands the same Options object to the owner's
 * applied callback. The frame is placed next to a given in-game chat panel, or by its own default
 * when none is given. End tears the frame down, clears MainFrame and fires the closed callback, so
 * any later End call only logs.
 */
using App.Packing;

namespace App.Chat
{
    public class ChatOptionsPanel
    {
        public delegate void OptionsAppliedHandler(IdleTracker.Options optionsSettings);
        public delegate void PanelClosedHandler();
        
        private CardGame.PageRequest mainWindow;
        private CardGame2.cx MainFrame;
        /// <summary>
        /// Shared with the caller, not copied: the setters change it in place and Close passes this
        /// same reference back.
        /// </summary>
        private IdleTracker.Options m_Settings;
        private bool LobbyChatSettingsVisibility;
        private OptionsAppliedHandler OnSettingsChanged;
        private PanelClosedHandler OnSettingsClosed;                   //  the delegate will be invoked when the settings frame is completely closed and removed

        public ChatOptionsPanel(CardGame.PageRequest ParentWindow, CardGame.TextBox inGameChatPanel, IdleTracker.Options ChatSettings, bool inLobby, OptionsAppliedHandler SettingsChangedCallback, PanelClosedHandler SettingsClosedCallback)
        {
            // On a null parent or null settings the constructor returns before any field or
            // handler is set, so the panel has no frame and none of its callbacks can fire.
            if (ParentWindow == null || ChatSettings == null)       //  parentWindow not null, Settings not null
            {
                Logger.K("");
                return;
            }

            mainWindow = ParentWindow;
            m_Settings = ChatSettings;
            LobbyChatSettingsVisibility = inLobby;
            OnSettingsChanged = SettingsChangedCallback;
            OnSettingsClosed = SettingsClosedCallback;

            MainFrame = new CardGame2.cx(mainWindow.I());
            MainFrame.A(mainWindow);
            mainWindow.N().A(null);
            MainFrame.Bny.Z();
            MainFrame.Bny.Y();

            // Without an in-game chat panel, the frame keeps its own placement through A(true,
            // true). With one, the frame's dimension is adjusted from that panel's rectangle
            // before being applied.
            if (inGameChatPanel == null)
            {
                MainFrame.Bny.A(true, true);
            }
            else
            {
                Engine.Dimension chatPanelFrameSize = MainFrame.Bny.aC();                                     //  the ChatPlace settings frame
                Engine.Dimension parentRectFrame = inGameChatPanel.x();                                       //  the parent frame provided
                // When the chat panel's X does not exceed the frame's COE, the frame's X is pinned
                // at 5; otherwise the frame takes the panel's COc.
                if( parentRectFrame.X <= chatPanelFrameSize.COE )
                {
                    chatPanelFrameSize.X = 5f;
                }
                else
                {
                    chatPanelFrameSize.COc = parentRectFrame.COc;
                }

                // For example, a panel COD of 200 and an aP() of 12 give COd = 200 - 5 + 12 = 207.
                // Any negative Y left after this is raised to 0 before the dimension is applied.
                chatPanelFrameSize.COd = parentRectFrame.COD - 5f + MainFrame.Bny.aP();
                if( chatPanelFrameSize.Y < 0f )
                {
                    chatPanelFrameSize.Y = 0f;
                }
                
                MainFrame.Bny.A(chatPanelFrameSize, true);
            }
            MainFrame.Bny.BQ();

            // The title string depends on where the panel was opened; the same flag later picks
            // the chat-place entries.
            if( LobbyChatSettingsVisibility == true )
            {
                MainFrame.Bny.d(StringResources.StringTable.GetString301());
            }
            else
            {
                MainFrame.Bny.d(StringResources.StringTable.GetString300());
            }

            MainFrame.Bny.a(new CardGame.TextBox.ElementHandler(this.OnChatLoaded));
            MainFrame.Bny.A(new CardGame.TextBox.ElementHandler(this.OnChatClosed));

            // End is bound to BnY and Close to each of the five sliders, so every slider change
            // pushes the shared settings to the owner.
            MainFrame.BnY.A(new CardGame.Page.dbv(this.End));
            ((CardGame.TextBox)MainFrame.BOA).A(new CardGame.TextBox.ChangedHandler(this.Close));
            ((CardGame.TextBox)MainFrame.BOa).A(new CardGame.TextBox.ChangedHandler(this.Close));
            ((CardGame.TextBox)MainFrame.BOB).A(new CardGame.TextBox.ChangedHandler(this.Close));
            ((CardGame.TextBox)MainFrame.BOC).A(new CardGame.TextBox.ChangedHandler(this.Close));
            ((CardGame.TextBox)MainFrame.BOc).A(new CardGame.TextBox.ChangedHandler(this.Close));

            // Each slider gets A(0, 100, 0, 0) before its seed value and callback, matching the
            // _100 fields it reads and writes.
            MainFrame.BOA.A(0, 100, 0, 0);
            MainFrame.BOA.A(m_Settings.AvatarChatTextsSize_100, new App.Layouts.TextBox.dec(this.SetAvatarTextSize), false);
            MainFrame.BOa.A(0, 100, 0, 0);
            MainFrame.BOa.A(m_Settings.AvatarChatTextsAlpha_100, new App.Layouts.TextBox.dec(this.SetAvatarTextAlpha), false );
            MainFrame.BOB.A(0, 100, 0, 0);
            MainFrame.BOB.A(m_Settings.AvatarChatTextsTimeShown_100, new App.Layouts.TextBox.dec(this.SetAvatarTextTimeShown), false );
            MainFrame.BOC.A(0, 100, 0, 0);
            MainFrame.BOC.A(m_Settings.ListsChatTextsSize_100, new App.Layouts.TextBox.dec(this.SetListTextSize), false );
            MainFrame.BOc.A(0, 100, 0, 0);
            MainFrame.BOc.A(m_Settings.ListsChatTextsAlpha_100, new App.Layouts.TextBox.dec(this.SetListTextAlpha), false );

            MainFrame.Bny.H().A(new CardGame.TextBox.ChangedHandler(this.SaveHost));

            // In the lobby the place list has two entries and Br() is called on the two list-text
            // sliders (BOc, BOC). In play the list has three entries and those sliders are left as
            // set above.
            if ( LobbyChatSettingsVisibility == true )                  //      Lobby
            {
                MainFrame.BnZ.A(new string[] { StringResources.StringTable.GetString302(), StringResources.StringTable.GetString303() });
                MainFrame.BnZ.A(m_Settings.ChatPlaceLobby, new CardGame.TextBox.ValidatedHandler(this.SetLobbyChatPlace), false );
                MainFrame.BOc.Br();
                MainFrame.BOC.Br();
            }
            else                                                    //      InPlay
            {
                MainFrame.BnZ.A(new string[] { StringResources.StringTable.GetString304(), StringResources.StringTable.GetString305(), StringResources.StringTable.GetString306() } );
                MainFrame.BnZ.A(m_Settings.ChatPlacePlay, new CardGame.TextBox.ValidatedHandler(this.SetPlayChatPlace), false );
            }
            
            UpdateControls();
        }
        
        private void UpdateControls()
        {
        }
        
        /// <summary>
        /// Shows the confirmation prompt from ConfirmClose; it does not end the frame itself.
        /// </summary>
        void OnChatLoaded(CardGame.Panel sender)
        {
            ConfirmClose();
        }
        
        /// <summary>
        /// Ends the frame along the same path as the BnY handler; End's null guard turns any second
        /// call into a log only.
        /// </summary>
        void OnChatClosed(CardGame.Panel sender)
        {
            End();
        }
        
        /// <summary>
        /// Registered on Bny.H(); shows one StringTable text through the parent page's C call.
        /// </summary>
        void SaveHost()
        {
            mainWindow.C(StringResources.StringTable.Buu());
        }

        /// <summary>
        /// bE() is cast straight to ChatPlaceSetting, the same type the list was seeded from, so
        /// the list entries and the enum values must stay in step.
        /// </summary>
        void SetLobbyChatPlace(CardGame.TextBox sender)
        {
            m_Settings.ChatPlaceLobby = (IdleTracker.Options.ChatPlaceSetting)sender.bE();
        }
        
        void SetPlayChatPlace(CardGame.TextBox sender)
        {
            m_Settings.ChatPlacePlay = (IdleTracker.Options.ChatPlaceSetting)sender.bE();
        }

        /// <summary>
        /// Each of the five slider setters copies L() into its matching _100 field of the shared
        /// settings. Nothing reaches the owner here; that happens in Close.
        /// </summary>
        void SetAvatarTextSize(App.Layouts.TextBox MainSlider)
        {
            m_Settings.AvatarChatTextsSize_100 = MainSlider.L();
        }
        
        void SetAvatarTextAlpha(App.Layouts.TextBox MainSlider)
        {
            m_Settings.AvatarChatTextsAlpha_100 = MainSlider.L();
        }
        
        void SetAvatarTextTimeShown(App.Layouts.TextBox MainSlider)
        {
            m_Settings.AvatarChatTextsTimeShown_100 = MainSlider.L();
        }

        void SetListTextSize(App.Layouts.TextBox MainSlider)
        {
            m_Settings.ListsChatTextsSize_100 = MainSlider.L();
        }

        void SetListTextAlpha(App.Layouts.TextBox MainSlider)
        {
            m_Settings.ListsChatTextsAlpha_100 = MainSlider.L();
        }

        /// <summary>
        /// Leaves the frame open and reports the current shared settings through the applied
        /// callback once for each slider change event. A missing callback is skipped.
        /// </summary>
        void Close()
        {
            if (m_Settings == null)
            {
                Logger.R("");
                return;
            }
            OnSettingsChanged?.Invoke(m_Settings);
        }

        void ConfirmClose()
        {
            mainWindow.B(StringResources.StringTable.GetString307(), StringResources.StringTable.GetString308());
        }

        /// <summary>
        /// Passes BnY's aHP (null when BnY is null) to the parent's N().a and calls N().E(), but
        /// only when p() is true; otherwise it logs. It then calls MainFrame.A().
        /// </summary>
        void End()
        {
            if (MainFrame == null || mainWindow == null)
            {
                Logger.L("");
                return;
            }

            if (mainWindow?.p() ?? false)
            {
                mainWindow.N().a(MainFrame.BnY?.aHP);
                mainWindow.N().E();
            }
            else
            {
                Logger.k("");
            }
            
            // MainFrame is cleared before the closed callback fires. A repeated End, from either
            // the BnY handler or OnChatClosed, therefore stops at the null guard, and the callback
            // runs at most once.
            MainFrame.A();
            MainFrame = null;
          
            OnSettingsClosed?.Invoke();
        }

    }
}
