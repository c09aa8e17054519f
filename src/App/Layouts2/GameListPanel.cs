/*
 * Lists the local player's save games, filtered by game type, as a grid with one row per file, and
 * lets the user load or delete them. Build creates the type combo box, the hover list and the
 * buttons. OnDataChanged and Relayout then call SetupCanvasDef and GetSaveGameList, which reads
 * the save directory once, turns each readable file into a GameEntry through Try, and caches the
 * list until a reload is requested. selectedFile tracks the chosen row and drives loading,
 * deleting, GetItemText and GetState. A pendingEntry set by TrySelect takes precedence over the
 * list in those two getters. Loading goes through StartSavedGame, and the paint handler draws each
 * player's board or preview and a coloured name and score into the row's cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Chat;
using App.Display;
using App.Layouts;
using App.Packing;
using CardGame;
using CardGame2;
using Engine;
using Layouts;
using StringResources;
using TextBox = CardGame.TextBox;
using LayoutBuilder = CardGame.LayoutBuilder;
using CardRules = CardGame2.CardRules;

namespace App.Layouts2
{
    /// <summary>
    /// Save game selection window.
    /// </summary>
    public class GameListPanel : ScreenBase
    {
        /// <summary>
        /// Maximum number of save games to list.
        /// </summary>
        private const int MaxWindowLength = 500;

        /// <summary>
        /// Additional user id that also identifies the local player's seat.
        /// </summary>
        private const int FallbackUserId = 30090;

        #region Types

        /// <summary>
        /// Which game type to load.
        /// </summary>
        public enum GameTypeSet : sbyte
        {
            /// <summary>
            /// Only single games.
            /// </summary>
            SingleGames = 0,

            /// <summary>
            /// Only tournament games.
            /// </summary>
            TournamentGames = 1,

            /// <summary>
            /// Only online games.
            /// </summary>
            OnlineGames = 2,
        }

        /// <summary>
        /// Retrieves the atlas used for the previews of a save game.
        /// </summary>
        public delegate SpriteAtlas PreviewFactory();

        /// <summary>
        /// Retrieves the board for a player name of a save game.
        /// </summary>
        /// <param name="name">The player name.</param>
        /// <param name="textureCoordinates">The coordinates within the texture atlas to use for visualization.</param>
        /// <param name="widthQuota">The width of the board in relation to its height.</param>
        /// <returns>A board to draw, or null, if not available.</returns>
        public delegate ActionCooldown TexCoordLookup(string name, out TexCoords textureCoordinates, out float widthQuota);

        /// <summary>
        /// One listed save game.
        /// </summary>
        private class GameEntry
        {
            /// <summary>
            /// File name only, taken with PathHelper.GetFileName; loading and deleting combine it
            /// with the save directory again.
            /// </summary>
            public string Key;
            /// <summary>
            /// Options copied from the save; GetState hands this field out by reference, so callers
            /// can change the stored copy.
            /// </summary>
            public RecordSet.ByteBlock Settings;
            /// <summary>
            /// Local time of saving; GetSaveGameList sorts by it, newest first, and shows it as the
            /// row text.
            /// </summary>
            public DateTime Timestamp;
            /// <summary>
            /// One slot per player of the layout, indexed by seat, which is also the column pair
            /// used when drawing.
            /// </summary>
            public Slot[] Slots;

            /// <summary>
            /// Marks the players with the lowest and the highest score.
            /// </summary>
            internal void ComputeHighlights()
            {
                // With no slots, the problem is reported and both flags stay false on every slot.
                if (CardListUtil.IsEmpty(Slots, false))
                {
                    Logger.ReportNotReady(null);
                    return;
                }

                short lowest = Slots.Min(x => x.Score);
                short highest = Slots.Max(x => x.Score);
                // When all scores are equal, nobody is highlighted. For scores 3, 10, 10, 26 the 3
                // is marked best, the 26 worst, and both 10s stay neutral.
                if (highest != lowest)
                {
                    foreach (Slot cur in Slots)
                    {
                        // The lowest score counts as best. Ties at either end mark every tied
                        // player.
                        cur.IsBest = cur.Score == lowest;
                        cur.IsWorst = cur.Score == highest;
                    }
                }
            }
        }

        /// <summary>
        /// One player of a listed save game.
        /// </summary>
        private class Slot
        {
            /// <summary>
            /// Copy of the player's seat data from the save layout.
            /// </summary>
            public PlayerSeat Unit;
            /// <summary>
            /// Stored score, or the running total from the last game state when the save has no
            /// final scores.
            /// </summary>
            public short Score;
            public TextLine NameLabel;
            public TextLine ScoreLabel;
            /// <summary>
            /// Only set when the save contains a label for this seat; the draw handler then prefers
            /// it over Renderer.
            /// </summary>
            public Presenter Preview;
            /// <summary>
            /// Only set for players of GroupKind.First, through the getGameBoard callback, which
            /// also fills Coords and Scale.
            /// </summary>
            public ActionCooldown Renderer;
            public TexCoords Coords;
            /// <summary>
            /// Board width per unit of height; the draw handler multiplies the cell height by it.
            /// </summary>
            public float Scale;
            public bool IsBest;
            public bool IsWorst;
        }

        #endregion

        /// <summary>
        /// Creates a new window that provides options to handle the save game files.
        /// </summary>
        /// <param name="owner">The table which maintains this window.</param>
        /// <param name="flow">The flow controller that contains this window.</param>
        /// <param name="args">The arguments of the window.</param>
        public GameListPanel(TableController owner, FlowController flow, ActionArgs args)
            : base(flow, args)
        {
            this.owner = owner;
            app = this.owner.GetMainScreen();
            // -1 means no row is selected; the OK, delete and getter paths all test for it.
            selectedFile = -1;
        }

        /// <summary>
        /// Assigns functions that are window-specific.
        /// </summary>
        /// <param name="getAtlas">The function to call to retrieve the atlas for the previews.</param>
        /// <param name="getGameBoard">The function to call to retrieve the gameboard for a player of a save game file.</param>
        public void SetCallbacks(PreviewFactory getAtlas, TexCoordLookup getGameBoard)
        {
            // Must be set before the list is built, because Try invokes both callbacks while
            // creating entries. A missing atlas callback passes null to each Presenter, and a
            // missing board callback leaves Renderer null.
            this.getAtlas = getAtlas;
            this.getGameBoard = getGameBoard;
        }

        /// <summary>
        /// Returns whether the window is available.
        /// </summary>
        /// <returns>Always true.</returns>
        public bool IsAvailable()
        {
            return true;
        }

        /// <summary>
        /// Initializes the window.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Returns the settings that control the background and the setup of this window.
        /// </summary>
        /// <returns>The window settings for this window.</returns>
        public override ScreenOptions GetOptions()
        {
            // Hides the bottom status bar and puts both status bars in board mode, titled for
            // loading.
            ScreenOptions bws = new ScreenOptions
            {
                drawBottomStatus = false,
                bottomStatusMenuMode = ScreenOptions.MenuModeInfo.Board,
                topStatusMenuMode = ScreenOptions.MenuModeInfo.Board,
                topStatusTitle = StringTable.LoadGameTitle(),
                topStatusSubTitle = StringTable.LoadGameSubTitle(),
            };
            return bws;
        }

        /// <summary>
        /// Writes the structure of the window into the given layout builder.
        /// </summary>
        /// <param name="defs">Layout builder that stores definitions and contains elements to be controlled by other objects.</param>
        /// <returns>True, if successful. False, otherwise.</returns>
        public override bool Build(LayoutBuilder defs)
        {
            // rS is the height of the combo row: the text scale plus a margin above and below,
            // e.g. 20 + 3 + 3 = 26.
            float textScale = GetWindowManager().GetWindowLayout().TextScale;
            const float m = 3f;
            const float m5 = 2f;
            float rS = textScale + m + m;

            // Outer grid: a fixed 620-wide centre column between two equal flexible columns, and a
            // flexible row above a 2-unit row.
            defs.Clear();
            defs.SetColumn(0, 0.5f);
            defs.SetColumnSize(1, 620f);
            defs.SetColumn(2, 0.5f);
            defs.SetRow(0, 1f);
            defs.SetRowSize(1, m5);

            LayoutBuilder? odefs;
            odefs = defs.SetCellDefinitions(1, 0, 1, 3, null);
            // Without the nested builder the window cannot be built, so Build reports failure.
            if (odefs == null)
            {
                return false;
            }

            odefs.Clear();
            odefs.SetAllCellOffset();
            odefs.SetColumn(0, 1f);

            // Inner rows: the combo box, a 5-unit gap, then the save list taking the remaining
            // height.
            odefs.SetRowSize(0, rS);
            odefs.SetRowSize(1, 5f);
            odefs.SetRow(2, 1f);
            odefs.SetTitle(StringTable.SavedGamesHeading(), null, false, null);

            // Keeps the stored game type within the three enum values before it is used as the
            // combo position and as a filter.
            ValueUtil.Clamp(ref owner.GetRoundData(true).settings.gType, (sbyte)0, (sbyte)2);

            // The path callback writes the chosen position back into the round settings. The
            // changed callback clears the selection and rereads the directory.
            gameTypeSetCombo = odefs.AddComboBox<sbyte>(0, 0, EnumUtil.GetNames(typeof(GameTypeSet), false), owner.GetRoundData(true).settings.gType, gameTypeSetCombo_OnPathCallbackModi, StringTable.GameTypeLabel(), StringTable.GetString334(), StringTable.GetString335(), null, gameTypeSetCombo_Changed, null, app.IsLayout(DeviceProfile.Layout.Unset))?.Control;
            if (AppEnvironment.UseLangHelper())
            {
                gameTypeSetCombo?.SetLangHelper(StringTable.GameTypeHelp());
            }

            // The mode-changed handler copies the selected row into selectedFile.
            saveGameSelList = (HoverInfo)odefs.AddHoverList(0, 2, null, null, null, null, null, StringTable.GetString334(), StringTable.GetString335(), null, saveGameSelList_ModeChanged, null)?.Control;
            if (AppEnvironment.UseLangHelper())
            {
                saveGameSelList?.SetLangHelper(StringTable.SaveListHelp());
            }

            LayoutBuilder? rdefs;
            // Button row: delete, load and back sit in columns 0, 2 and 4, and column 2 stretches.
            rdefs = defs.SetCellDefinitions(1, 2, 5, 1, null);
            if (rdefs == null)
            {
                return false;
            }

            rdefs.SetAllCellOffset();
            rdefs.SetColumn(2, 1f);

            deleteButton = WindowMetrics.AddAlignedButton(app, rdefs, 0, StringTable.DeleteLabel(), deleteButton_OnPathCallback, 0);
            okButton = WindowMetrics.AddButton(app, rdefs, 0, StringTable.LoadLabel(), okButton_OnPathCallback, 2);
            // Back calls ApplyFilter, which switches the table to single games before closing.
            exitButton = WindowMetrics.AddButton(app, rdefs, 0, ApplyFilter, 4, StringTable.BackLabel());
            return true;
        }

        /// <summary>
        /// Updates the window based on its arguments.
        /// </summary>
        public override void OnDataChanged(object? settings)
        {
            // Dropping the directly loaded entry makes GetItemText and GetState follow the list
            // selection again.
            pendingEntry = null;

            // Nothing to update before Build has created the list, or after ResetState has
            // released it.
            if (owner?.GetRoundData(true) == null || saveGameSelList == null)
            {
                Logger.ReportNotReady(null);
                return;
            }

            // Resets the fallback that GetState returns when no save is selected.
            PresetTable.Reset(ref defaultSettings);

            // update windows
            GetBaseWindow(true).OnUpdateWindow();

            // A bool argument forces the filter. true while online is selected switches to single
            // games, and false while it is not switches to online. Both clear the cached list so
            // GetSaveGameList below reads the directory again.
            if (settings is bool setting && gameTypeSetCombo != null)
            {
                if (setting && owner.GetRoundData(true).settings.gType == (sbyte)GameTypeSet.OnlineGames)
                {
                    saveGameList = null;
                    gameTypeSetCombo.SetPosition((sbyte)GameTypeSet.SingleGames);
                }
                else if (!setting && owner.GetRoundData(true).settings.gType != (sbyte)GameTypeSet.OnlineGames)
                {
                    saveGameList = null;
                    gameTypeSetCombo.SetPosition((sbyte)GameTypeSet.OnlineGames);
                }
            }

            SetupCanvasDef();
            GetSaveGameList(false);

            // The fade-in only runs when opened without settings or with the bool switch.
            if (settings == null || settings is bool)
            {
                GetBaseWindow(true).StartFade(owner.GetMainMenu().UserSettings.fadeTime, 0.1, false, 1f, false);
            }

            // Reaching the cap means some files were skipped; the message is only shown while the
            // window manager is idle.
            if (ListUtil.Count(saveGameList, false) >= MaxWindowLength && GetWindowManager().IsIdle(false))
            {
                GetWindowManager().ShowInfo(string.Format(StringTable.TooManySavesFormat(), MaxWindowLength));
            }
        }

        /// <summary>
        /// Rearranges the list and the buttons of the window.
        /// </summary>
        public override void Relayout()
        {
            SetupCanvasDef();
            GetSaveGameList(false);

            // Buttons are resized only when all three exist and the player panel has a view with
            // bounds.
            if (deleteButton != null && okButton != null && exitButton != null)
            {
                Dimension? bounds = owner.GetPlayerPanel()?.GetView()?.GetBounds();
                if (bounds.HasValue)
                {
                    MainMenuScreen.LayoutMetrics metrics = MainMenuScreen.GetLayout(app);
                    if (app.IsLayout(DeviceProfile.Layout.Unset))
                    {
                        // Widths derive from the main menu metrics, e.g. a PanelWidth of 800 gives
                        // the load button 400 in this branch.
                        okButton.SetWidth(metrics.PanelWidth * 0.5f);
                        exitButton.SetMinWidth(metrics.ButtonWidth * 0.7f);
                    }
                    else if (app.MatchesLayout(DeviceProfile.Layout.Unset))
                    {
                        okButton.SetWidth(metrics.PanelWidth * 0.7f);
                        exitButton.SetMinWidth(metrics.ButtonWidth * 0.8f);
                    }

                    okButton.ApplySize();
                    deleteButton.SetLangHelper(StringTable.SaveListHelp());
                    // The delete button is 90% of the back button's minimum width and is placed 15
                    // units left of it.
                    deleteButton.SetWidth(exitButton.GetMinWidth() * 0.9f);
                    deleteButton.SetX(exitButton.GetX() - 15f);
                }
            }
        }

        /// <summary>
        /// Handles the input events of the window.
        /// </summary>
        /// <param name="e">The input event.</param>
        public override void OnEvent(InputEvent e)
        {
            // Only the help event is handled; it opens the HUD help.
            if (e != InputEvent.Help)
            {
                return;
            }

            owner.GetHud()?.ShowHelp();
        }

        /// <summary>
        /// Stops the previews of all visible save games.
        /// </summary>
        public override void OnUpdate()
        {
            // Only entries whose rows are currently visible in the list are visited, and Stop is
            // called on each of their player previews.
            if (saveGameList != null && saveGameSelList != null)
            {
                for (int i = 0; i < saveGameList.Count; i++)
                {
                    if (saveGameSelList.IsRowVisible(i))
                    {
                        for (int j = 0; j < CardListUtil.Count(saveGameList[i].Slots, false); j++)
                        {
                            saveGameList[i].Slots[j].Preview?.Stop();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the window cease its changes.
        /// </summary>
        /// <param name="args">The arguments of the following window.</param>
        public override void ResetState(ActionArgs? args)
        {
            // Control references are released because the next Build creates new ones.
            gameTypeSetCombo = null;
            saveGameSelList = null;

            okButton = null;
            deleteButton = null;
            exitButton = null;

            // With KeepState the cached list and the selection survive, so coming back shows the
            // same row without rereading the directory.
            if (args != FlowController.KeepState)
            {
                saveGameList = null;
                selectedFile = -1;
            }

            Initialize();
        }

        /// <summary>
        /// Switches the table to single games and closes the window.
        /// </summary>
        public void ApplyFilter()
        {
            owner.SetHeartsPhase(HeartsRules.Mode.Single);
            Close();
        }

        #region Loading Functions

        /// <summary>
        /// Loads the given save game directly.
        /// </summary>
        /// <param name="path">The path of the save game.</param>
        /// <returns>True, if the save game was started. False, otherwise.</returns>
        public bool TrySelect(string path)
        {
            // Loads a save by path without the list. Try with no game type accepts any mode, and
            // the game starts for seat 0.
            ReplayCursor.SavedState? state = app.PrimaryView().Load<ReplayCursor.SavedState>(path);
            if (state == null)
            {
                return false;
            }

            // pendingEntry is set before starting, so GetItemText and GetState already see this
            // save during loading. It is cleared again if starting fails.
            pendingEntry = Try(state, path, null, out _);
            if (pendingEntry == null)
            {
                return false;
            }

            if (!StartSavedGame(state, 0))
            {
                pendingEntry = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns whether a save game was loaded directly.
        /// </summary>
        public bool HasPending()
        {
            return pendingEntry != null;
        }

        /// <summary>
        /// Forgets the directly loaded save game.
        /// </summary>
        public void ClearPending()
        {
            pendingEntry = null;
        }

        /// <summary>
        /// Returns the preview text of a player of the loaded or selected save game.
        /// </summary>
        /// <param name="seat">The player's seat.</param>
        /// <param name="logMissing">Whether to report a missing list.</param>
        /// <returns>The text, or null, if not available.</returns>
        internal string? GetItemText(sbyte seat, bool logMissing = true)
        {
            // A directly loaded save wins over the list selection.
            if (pendingEntry != null)
            {
                return GetSlotText(pendingEntry, seat);
            }

            if (saveGameList == null)
            {
                if (logMissing)
                {
                    Logger.ReportNotReady(null);
                }

                return null;
            }

            // Also reached when nothing is selected (-1), which is reported as out of range.
            if (!ListUtil.IsValidIndex(saveGameList, selectedFile, false, true))
            {
                Logger.ReportOutOfRange(null);
                return null;
            }

            return GetSlotText(saveGameList[selectedFile], seat);
        }

        /// <summary>
        /// Returns the settings of the loaded or selected save game, or the default settings.
        /// </summary>
        /// <param name="logMissing">Whether to report a missing list.</param>
        internal ref RecordSet.ByteBlock GetState(bool logMissing = true)
        {
            // Returns by reference, so callers read and write the live settings of the chosen
            // entry or of the default block.
            if (pendingEntry != null)
            {
                return ref pendingEntry.Settings;
            }

            if (saveGameList == null)
            {
                if (logMissing)
                {
                    Logger.ReportNotReady(null);
                }

                return ref defaultSettings;
            }

            if (!ListUtil.IsValidIndex(saveGameList, selectedFile, false, true))
            {
                Logger.ReportOutOfRange(null);
                return ref defaultSettings;
            }

            return ref saveGameList[selectedFile].Settings;
        }

        private static string? GetSlotText(GameEntry entry, sbyte seat)
        {
            if (entry == null)
            {
                Logger.ReportNull(null);
                return null;
            }

            // An unknown seat yields null without logging. A seat without a preview logs an error.
            Slot slot = CardListUtil.GetAt(entry.Slots, seat, true, true);
            if (slot == null)
            {
                return null;
            }

            if (slot.Preview == null)
            {
                Logger.WriteError(string.Format(StringTable.MissingPreviewFormat(), seat));
                return null;
            }

            // The preview content is serialized with Save(null), or null when there is no content.
            return slot.Preview.Content?.Save(null);
        }

        private void okButton_OnPathCallback()
        {
            // With nothing selected, a list of exactly one save picks that save; otherwise the
            // user gets a hint to select one.
            if (selectedFile < 0)
            {
                if (ListUtil.Count(saveGameList, false) == 1)
                {
                    selectedFile = 0;
                }
                else
                {
                    GetWindowManager().ShowMessage(StringTable.GetString17(), StringTable.SelectSaveHint(), 2d, false);
                    return;
                }
            }

            if (!ListUtil.IsValidIndex(saveGameList, selectedFile, false, true))
            {
                Logger.ReportInvalidSelection(null);
                return;
            }

            // The file is read again from disk rather than reusing the cached entry, so the
            // current file content is started.
            string path = owner.GetHeartsRules().GetSavePath(saveGameList[selectedFile].Key);
            ReplayCursor.SavedState? state = app.PrimaryView().Load<ReplayCursor.SavedState>(path);
            sbyte seat = -1;
            if (state?.Layout == null || !CardListUtil.HasItems(state.Layout.Players, false))
            {
                Logger.WriteError(StringTable.InvalidSaveText());
                return;
            }

            // Finds the local player's seat by resolved name and by user id or FallbackUserId. A
            // second match logs an error and the later seat wins.
            for (sbyte i = 0; i < state.Layout.Players.Length; i++)
            {
                PlayerSeat player = state.Layout.Players[i];
                if (CardUtil.AreEqual(player.Name, owner.GetSaveSlot().GetResolvedName(true)))
                {
                    if (player.UserId == owner.GetSaveSlot().GetUserId() || player.UserId == FallbackUserId)
                    {
                        if (seat >= 0)
                        {
                            Logger.WriteError(StringTable.DuplicateSeatText());
                        }

                        seat = i;
                    }
                }
            }

            // If no seat matches, the error is logged and play continues as seat 0.
            if (seat < 0)
            {
                Logger.WriteError(StringTable.SeatNotFoundText());
                seat = 0;
            }

            if (!StartSavedGame(state, seat))
            {
                return;
            }

            // Runs only after a successful start. Reloading the same file as last time resumes at
            // the stored round; a different file is recorded and its round reset to 0.
            string key = saveGameList[selectedFile].Key;
            if (CardUtil.AreEqual(owner.GetRoundData(true).settings.lastFile, key))
            {
                owner.GetHeartsRules().Execute(HeartsRules.Command.Resume, owner.GetRoundData(true).settings.lastRound);
                return;
            }

            owner.GetRoundData(true).settings.lastFile = key;
            owner.GetRoundData(true).settings.lastRound = 0;
        }

        private bool StartSavedGame(ReplayCursor.SavedState state, sbyte seat)
        {
            if (state == null)
            {
                Logger.ReportNull(null);
                return false;
            }

            // A failed load leaves the transition untouched and returns false, so the caller
            // stops.
            if (!owner.GetHeartsRules().LoadState(state, seat))
            {
                return false;
            }

            // Starts the transition into playing mode, with OnTransitionDone completing it, then
            // runs it before the rules begin the game.
            owner.GetFlow().GetTransition().Start(HeartsRules.Mode.Playing, false, null, OnTransitionDone);
            owner.GetFlow().GetTransition().Run();
            owner.GetHeartsRules().Begin();
            return true;
        }

        private void OnTransitionDone()
        {
            owner.GetFlow().GetTransition().Complete();
        }

        private void deleteButton_OnPathCallback()
        {
            if (saveGameSelList == null)
            {
                return;
            }

            // Offers three answers: delete the selected save, delete all listed saves, or a third
            // label that does nothing.
            GetWindowManager().SetButtonTexts(StringTable.DeleteSelectedLabel(), StringTable.DeleteAllLabel(), StringTable.GetString278());
            GetWindowManager().ShowQuestion(null, StringTable.DeleteQuestion(), deleteButton_OnAnswer);
        }

        private void deleteButton_OnAnswer(PageRequest.PopupResult result)
        {
            // Deleting the selected save requires the list row to match selectedFile, so the file
            // removed is the one the user sees highlighted.
            if (result == PageRequest.PopupResult.First)
            {
                int row = saveGameSelList.GetSelectedRow();
                if (row < 0)
                {
                    GetWindowManager().ShowWarning(StringTable.NothingSelectedText());
                    return;
                }

                if (!ListUtil.IsValidIndex(saveGameList, row, false, true) || row != selectedFile)
                {
                    Logger.ReportInvalidSelection(null);
                    return;
                }

                // The list is reread only when the file was actually deleted; afterwards
                // GetSaveGameList adjusts the selection to the shorter list.
                if (!ResourceBinder.DeleteFile(owner.GetHeartsRules().GetSavePath(ListUtil.GetAt(saveGameList, selectedFile, true)?.Key), true))
                {
                    return;
                }

                GetSaveGameList(true);
                return;
            }

            // Deleting everything asks for a second confirmation first.
            if (result == PageRequest.PopupResult.Second)
            {
                GetWindowManager().Confirm(StringTable.DeleteAllTitle(), StringTable.DeleteAllQuestion(), deleteAllButton_OnAnswer);
            }
        }

        private void deleteAllButton_OnAnswer(PageRequest.PopupResult result)
        {
            if (result == PageRequest.PopupResult.First)
            {
                string path = owner.GetHeartsRules().GetSaveDirectory();
                // Removes only the files in the current, type-filtered list, not every file in the
                // directory.
                for (int i = 0; i < ListUtil.Count(saveGameList, false); i++)
                {
                    ResourceBinder.DeleteFile(PathHelper.Combine(path, saveGameList[i].Key, false, false), true);
                }

                GetSaveGameList(true);
            }
        }

        private void saveGameSelList_ModeChanged()
        {
            if (saveGameSelList == null)
            {
                Logger.ReportNotReady(null);
                return;
            }

            // Can be -1 when the list has no selected row.
            selectedFile = saveGameSelList.GetSelectedRow();
        }

        private void gameTypeSetCombo_Changed()
        {
            // Row indices belong to the previous filter, so the selection is cleared before the
            // list is rebuilt for the new type.
            selectedFile = -1;
            GetSaveGameList(true);
        }

        private void gameTypeSetCombo_OnPathCallbackModi(TextBox sender)
        {
            // Stores the combo position as the game type used by the next directory scan.
            owner.GetRoundData(true).settings.gType = sender.GetPosition();
        }

        #endregion

        #region Canvas calls

        #region Canvas Calls - Other

        /// <summary>
        /// Sets up the columns and the drawing of the save game list.
        /// </summary>
        private void SetupCanvasDef()
        {
            if (saveGameSelList == null)
            {
                Logger.ReportNotReady(null);
                return;
            }

            saveGameSelList.SetSelectionMode(false, true, false, true, 0, false, null);
            saveGameSelList.SetStyle(true, 2f, 2f, 0f, false, null, null, true, 1f, true, null, null, null, null);
            // Nine columns: column 0 holds the timestamp, then one pair per player for up to four
            // players. Player k uses column 2k+1 for the board or preview and 2k+2 for name and
            // score, e.g. player 2 uses 5 and 6.
            saveGameSelList.SetColumnCount(9);
            saveGameSelList.SetRowHeight(HoverInfo.RowSizing.Fixed, null, 40f);
            saveGameSelList.SetColumnWidth(0, app.IsLayout(DeviceProfile.Layout.Unset) ? 30 : 25, true);
            for (sbyte i = 0; i < 4; i++)
            {
                saveGameSelList.SetColumnWidth(i * 2 + 1, 10, true);
                saveGameSelList.SetColumnWidth(i * 2 + 2, 15, true);
            }

            saveGameSelList.SetColumnAlignment(0, Font.Palette.Left);
            for (sbyte i = 0; i < 4; i++)
            {
                saveGameSelList.SetColumnAlignment(i * 2 + 1, Font.Palette.Center);
                saveGameSelList.SetColumnAlignment(i * 2 + 2, Font.Palette.Left);
            }

            // The paint handler draws the player columns, which rows themselves only carry as
            // empty cells.
            saveGameSelList.AddPaintHandler(saveGameSelList_DrawSaveGameStats, 0, null);
        }

        /// <summary>
        /// Fills the grid with the saved games; reads them from the save directory, if not known yet.
        /// </summary>
        /// <param name="reload">If true, the save directory is read again.</param>
        private void GetSaveGameList(bool reload = false)
        {
            if (saveGameSelList == null)
            {
                Logger.ReportNotReady(null);
                return;
            }

            // The placeholder row stays whenever the method returns early: no directory, or no
            // usable saves.
            saveGameSelList.ClearRows();
            saveGameSelList.AddRow(new string[] { StringTable.NoSavesText() }, false);

            // Dropping the cache forces the directory scan below.
            if (reload && saveGameList != null)
            {
                saveGameList = null;
            }

            if (saveGameList == null)
            {
                string path = owner.GetHeartsRules().GetSaveDirectory();
                if (!ResourceBinder.DirectoryExists(path, false))
                {
                    return;
                }

                // Unusable files are collected and deleted only after the directory reader has
                // been closed.
                List<string> remove = new List<string>();
                SaveGameDirectory gDir = new SaveGameDirectory();
                if (gDir.TryReadSaveDirectories(path, null, true))
                {
                    if (gDir.TryProgress())
                    {
                        string gameNameFindString = owner.GetSaveSlot().GetFileName();
                        saveGameList = new List<GameEntry>();
                        string curPath;
                        // Stops at the first empty entry or once MaxWindowLength entries were
                        // accepted.
                        while (CardUtil.HasText(curPath = gDir.Entry()) && saveGameList.Count < MaxWindowLength)
                        {
                            // Only files with the save extension whose names start with the save
                            // slot's file name belong to this player.
                            if (curPath.EndsWith(StringTable.SaveFileExtension()) && curPath.StartsWith(gameNameFindString))
                            {
                                string savegame = PathHelper.Combine(path, curPath, false, false);
                                if (ResourceBinder.TryContainsFile(savegame, false))
                                {
                                    ReplayCursor.SavedState? gsp = app.PrimaryView().Load<ReplayCursor.SavedState>(savegame);
                                    // Try filters by the current game type. A type mismatch is
                                    // skipped but kept on disk, while a structurally broken save
                                    // is marked for deletion.
                                    GameEntry? sgi = Try(gsp, savegame, (GameTypeSet)owner.GetRoundData(true).settings.gType, out bool deleteOnFail);
                                    if (sgi != null)
                                    {
                                        saveGameList.Add(sgi);
                                    }
                                    else if (deleteOnFail)
                                    {
                                        Logger.WriteError(StringTable.UnusableSaveText() + savegame);
                                        remove.Add(savegame);
                                    }
                                }
                            }
                        }

                        gDir.EndRead();
                        if (saveGameList.Count == 0) // unused, if no savegame is in the folder
                        {
                            saveGameList = null;
                        }
                    }

                    gDir.Close();
                }

                if (ListUtil.Exists(remove))
                {
                    foreach (string delFile in remove)
                    {
                        ResourceBinder.DeleteFile(delFile, true);
                    }
                }

                if (saveGameList == null)
                {
                    return;
                }

                if (saveGameList.Count > 1)
                {
                    // Newest save first, so row 0 is the latest game.
                    saveGameList.Sort((x, y) => y.Timestamp.CompareTo(x.Timestamp));
                }
            }

            saveGameSelList.ClearRows();
            foreach (GameEntry cur in saveGameList)
            {
                saveGameSelList.AddRow(new string[] { DateUtil.Format(in cur.Timestamp) }, false);
            }

            // After deleting the last row, selectedFile equals Count and moves to the new last
            // row. With 5 saves and row 4 selected, deleting leaves 4 saves and selects row 3.
            if (selectedFile == saveGameList.Count)
            {
                selectedFile = saveGameList.Count - 1;
            }

            if (selectedFile >= 0 && selectedFile < saveGameList.Count)
            {
                saveGameSelList.SelectRow(selectedFile, 1, false, 0);
                return;
            }

            // Any index still outside the list means nothing is selected.
            selectedFile = -1;
        }

        /// <summary>
        /// Attempts to analyse the save game and if successful, creates an index entry.
        /// </summary>
        /// <param name="pack">The save game information to analyse.</param>
        /// <param name="savegame">The save game path.</param>
        /// <param name="availableSystem">The game type to accept, or null for any.</param>
        /// <param name="deleteGame">If returning null, specifies whether to delete the save (true).</param>
        /// <returns>The save game list entry or null. If null, <paramref name="deleteGame"/> shows what to do of the save game.</returns>
        private GameEntry? Try(ReplayCursor.SavedState? pack, string savegame, GameTypeSet? availableSystem, out bool deleteGame)
        {
            // Starts true, so every structural failure below marks the file for deletion; only a
            // type mismatch and success reset it.
            deleteGame = true;
            if (pack == null)
            {
                Logger.ReportNull(null);
                return null;
            }

            if (pack.Layout == null)
            {
                Logger.ReportMissing(null);
                return null;
            }

            Tableau ghead = pack.Layout;
            if (!ghead.Validate(false, null, false))
            {
                return null;
            }

            if (!ghead.IsComplete())
            {
                return null;
            }

            // Without a game type, as from TrySelect, any mode is accepted.
            if (availableSystem.HasValue)
            {
                HeartsRules.Mode gameType = (HeartsRules.Mode)ghead.Header.gameMode;
                if (availableSystem == GameTypeSet.SingleGames && gameType != HeartsRules.Mode.Single)
                {
                    deleteGame = false;
                    return null;
                }

                if (availableSystem == GameTypeSet.TournamentGames && gameType != HeartsRules.Mode.Tournament)
                {
                    deleteGame = false;
                    return null;
                }

                if (availableSystem == GameTypeSet.OnlineGames && gameType != HeartsRules.Mode.Online)
                {
                    deleteGame = false;
                    return null;
                }
            }

            GameEntry gi = new GameEntry
            {
                Key = PathHelper.GetFileName(savegame),
                Settings = pack.Options,
                Timestamp = ghead.Header.SavedAt.ToDateTime().ToLocalTime(),
                Slots = new Slot[ghead.PlayerCount],
            };
            // The last recorded state supplies running scores when the save has no final scores.
            GameState? lastState = ListUtil.Last(ghead.States, true);
            for (sbyte j = 0; j < ghead.PlayerCount; j++)
            {
                gi.Slots[j] = new Slot
                {
                    Unit = new PlayerSeat(CardListUtil.GetAt(ghead.Players, j, true, true)),
                    Score = CardListUtil.GetAt(ghead.Players, j, true, true).Score,
                };
                Slot le = gi.Slots[j];
                if (!ghead.HasFinalScores && lastState != null)
                {
                    // Running score = card value + auxiliary value for this seat, e.g. 13 + 5 =
                    // 18, narrowed to short.
                    int total = CardListUtil.GetAt(lastState.CardValues, j, true, true) + CardListUtil.GetAt(lastState.AuxValues, j, true, true);
                    le.Score = (short)total;
                }

                le.ScoreLabel = new TextLine(StringTable.GetString200() + le.Score.ToString());
                le.NameLabel = new TextLine(le.Unit.Name);
                // A preview is built only when the save holds a label for this seat. It is loaded
                // and refreshed at once so it can be drawn.
                if (CardListUtil.HasIndex(pack.Labels, j, false, false))
                {
                    le.Preview = new Presenter(app, null, getAtlas?.Invoke());
                    le.Preview.Content.Load(pack.Labels[j]);
                    le.Preview.Refresh(null);
                }

                if (le.Unit.Kind == CardRules.GroupKind.First)
                {
                    le.Renderer = getGameBoard?.Invoke(le.Unit.Name, out le.Coords, out le.Scale);
                }
            }

            // Highlights need every slot's score, so they are computed after the loop.
            gi.ComputeHighlights();
            deleteGame = false;
            return gi;
        }
        #endregion

        #region Canvas Calls - Draw
        /// <summary>
        /// Draws the save game statistics (player boards, names and scores).
        /// </summary>
        /// <param name="sender">The grid object.</param>
        /// <param name="area">The pixel area, in which the grid lays.</param>
        /// <param name="state">The state of the grid.</param>
        /// <param name="bgColour">The specific colour of the drawing handle's buffer.</param>
        /// <param name="order">The order/set number.</param>
        /// <param name="param">The function parameter object.</param>
        private void saveGameSelList_DrawSaveGameStats(TextBox sender, in Dimension area, HudRenderer.State state, ColourRGBA? bgColour, int order, object? param)
        {
            // Ignores calls for other controls and draws nothing while no saves are listed.
            if (saveGameSelList == null || !ReferenceEquals(saveGameSelList, sender) || saveGameList == null)
            {
                return;
            }

            saveGameSelList.SetBorderVisibility(false);

            // A quota below 1 means the list is still fading in: boards and previews are not
            // placed yet, and text colours are faded by the quota.
            float visualsStateQuota = saveGameSelList.GUIVisualsStateQuota();
            Font? font = owner.GetChatPanel();
            for (int i = 0; i < saveGameList.Count; i++)
            {
                for (int j = 0; j < CardListUtil.Count(saveGameList[i].Slots, false); j++)
                {
                    Slot le = saveGameList[i].Slots[j];
                    // Column 2j+1 is the board or preview cell of player j; its rectangle shrinks
                    // by 8 or 2 units depending on the layout.
                    if (saveGameSelList.GetRectangle(i, j * 2 + 1, out Dimension cR))
                    {
                        cR = CoordinateInfo.DecMargin(in cR, app.IsLayout(DeviceProfile.Layout.Unset) ? 8f : 2f);
                        if (visualsStateQuota >= 1f)
                        {
                            if (le.Preview != null)
                            {
                                le.Preview.Control();
                                le.Preview.SetDimension(in cR, true, true, false, true);
                            }
                            else if (le.Renderer != null)
                            {
                                // Board width follows the cell height times Scale, e.g. a height
                                // of 36 and Scale 1.5 give 54, or 96 after the 16:9 widening. It
                                // is applied only when positive and different from the cell width.
                                float wMod = cR.H * le.Scale;
                                if (app.IsLayout(DeviceProfile.Layout.Unset))
                                {
                                    wMod *= 16f / 9f;
                                }

                                if (wMod > 0f && wMod != cR.W)
                                {
                                    cR = CoordinateInfo.SetWidth(in cR, wMod);
                                }

                                le.Renderer.SetRefTexTiles(in le.Coords, false);
                                le.Renderer.SetArea(in cR);
                            }
                        }
                    }

                    // Column 2j+2 holds the name and score. The best player is green, the worst
                    // red, and the others grey.
                    if (font != null && saveGameSelList.GetRectangle(i, j * 2 + 2, out cR))
                    {
                        if (visualsStateQuota >= 1f)
                        {
                            if (le.IsBest)
                            {
                                font.SetColour(in Colours.GreenGlow);
                            }
                            else if (le.IsWorst)
                            {
                                font.SetColour(in Colours.RedGlow);
                            }
                            else
                            {
                                font.SetColour(in Colours.DarkGreyGlow);
                            }
                        }
                        else
                        {
                            if (le.IsBest)
                            {
                                font.SetColour(Colours.GreenGlow.ToFade(visualsStateQuota));
                            }
                            else if (le.IsWorst)
                            {
                                font.SetColour(Colours.RedGlow.ToFade(visualsStateQuota));
                            }
                            else
                            {
                                font.SetColour(Colours.DarkGreyGlow.ToFade(visualsStateQuota));
                            }
                        }

                        // user name and score
                        font.SetFont(1, true);
                        font.SetScale(0.9f, false);
                        // The name sits at the cell top at scale 0.9, and the score a quarter of
                        // the cell height lower at scale 0.6.
                        font.DrawSimpleText2D(cR.X, cR.Top, Font.Palette.Left, Font.Alignment.Top, le.NameLabel, false);
                        font.SetScale(0.6f, false);
                        font.DrawSimpleText2D(cR.X, cR.Top + cR.H * 0.25f, Font.Palette.Left, Font.Alignment.Top, le.ScoreLabel, false);
                        font.ResetFontSettings();
                    }
                }
            }

            // Called once after all rows and players are drawn.
            saveGameSelList.Cleanup();
        }
        #endregion

        #endregion

        #region Canvases

        /// <summary>
        /// Created in Build and released in ResetState; Relayout sizes them only when all three
        /// exist.
        /// </summary>
        private TextBox? exitButton;
        private TextBox? okButton;
        private TextBox? deleteButton;
        #endregion

        #region Variables

        /// <summary>
        /// Main screen taken from the owner; used for layout checks, loading saves and creating
        /// previews.
        /// </summary>
        private readonly MainScreen app;
        private readonly TableController owner;
        private PreviewFactory? getAtlas;
        private TexCoordLookup? getGameBoard;

        private TextBox? gameTypeSetCombo;
        private HoverInfo? saveGameSelList;
        /// <summary>
        /// Sorted newest first once read, and null when no directory or no usable save exists.
        /// </summary>
        private List<GameEntry>? saveGameList; // save as is on the directory listing
        /// <summary>
        /// Index into saveGameList matching the hover list row, or -1 when nothing is selected.
        /// </summary>
        private int selectedFile;
        /// <summary>
        /// Returned by GetState when no save is selected; reset from the preset table in
        /// OnDataChanged.
        /// </summary>
        private RecordSet.ByteBlock defaultSettings;
        /// <summary>
        /// Entry of a save started through TrySelect; OnDataChanged and ClearPending drop it.
        /// </summary>
        private GameEntry? pendingEntry;
        #endregion
    }
}
