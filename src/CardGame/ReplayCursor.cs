/*
 * Steps through a recorded game. BuildSteps lazily flattens the Tableau's games into an array of
 * StepPosition entries. Each navigation method moves stepIndex within that array, then ApplyStep
 * rebuilds the caller's GameState for that step. The Apply methods and PlaceCard edit the tableau
 * and drop the array so the next navigation rebuilds it; they are refused while applying is set.
 * ApplyStep sets applying and only Commit clears it, optionally cutting the recorded play back to
 * the shown step. Bookmarks stay sorted by position, and Snapshot and Restore carry the tableau
 * and bookmarks in a SavedState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Chat;
using App.Packing;
using StringResources;

namespace CardGame
{
    public class ReplayCursor
    {
        /// <summary>
        /// Logging level: above 0 logs applied steps and commits, 1 or more also logs Extra, Tail
        /// and End steps as they are built, and 2 or more logs every built step.
        /// </summary>
        public sbyte verbosity;
        internal sbyte showDebug => verbosity;
        private Tableau tableau;
        /// <summary>
        /// True from the first ApplyStep until Commit. While it is set, edits are refused and
        /// InvalidateSteps does nothing.
        /// </summary>
        private bool applying;
        /// <summary>
        /// Cached step list; null means BuildSteps must rebuild it before navigating.
        /// </summary>
        private StepPosition[] steps;
        /// <summary>
        /// Index into steps of the step last applied. Every rebuild sets it to the final step.
        /// </summary>
        private int stepIndex;
        private StepChangedHandler stepChangedHandler;
        private List<Bookmark> bookmarks;
        public delegate void StepChangedHandler(int current, int total);
        public ReplayCursor()
        {
            tableau = new Tableau(this);
        }
        /// <summary>
        /// Navigate compares kinds with &lt;, &gt;= and &lt;=, so the numbering must follow the
        /// order in which the steps occur within a game.
        /// </summary>
        public enum StepKind : sbyte
        {
            Initial = 0,
            FirstPhase = 1,
            SecondPhase = 2,
            ThirdPhase = 3,
            FourthPhase = 4,
            Extra = 5,
            Tail = 6,
            End = 7
        }
        public bool Validate(bool checkState = true)
        {
            if (tableau == null || !tableau.Validate(checkState, null, true))
            {
                Logger.InvalidState(null);
                return false;
            }
            return true;
        }
        public bool IsApplying()
        {
            return applying;
        }
        /// <summary>
        /// An invalid tableau is replaced rather than reset. The step list is left as is, so
        /// callers such as ApplyNew drop it themselves.
        /// </summary>
        public void Reset()
        {
            if (!Validate(false))
            {
                tableau = new Tableau(this);
                return;
            }
            tableau.Reset();
        }

        /// <summary>
        /// Resets or replaces the tableau, drops the steps, then loads vars into the tableau.
        /// </summary>
        internal void ApplyNew(in CardGame2.CardRules.GameState vars)
        {
            if (IsBlocked(in vars))
            {
                Logger.Warn(StringTable.ReplayBusy());
                return;
            }
            Reset();
            InvalidateSteps();
            tableau.Load(in vars);
        }
        internal void ApplyCurrent(in CardGame2.CardRules.GameState vars)
        {
            if (IsBlocked(in vars))
            {
                Logger.Warn(StringTable.ReplayBusy());
                return;
            }
            // Unlike the other Apply methods, this one also requires the tableau to validate
            // first.
            if (!Validate(true))
            {
                return;
            }
            tableau.Start(in vars);
            InvalidateSteps();
        }
        internal void ApplyToPending(in CardGame2.CardRules.GameState vars)
        {
            if (IsBlocked(in vars))
            {
                Logger.Warn(StringTable.ReplayBusy());
                return;
            }
            // Without a tableau, GetCurrentGame logs and yields null, so the edit is skipped but
            // the steps are still dropped.
            GetCurrentGame()?.Load(in vars);
            InvalidateSteps();
        }
        internal void ApplyToLatest(in CardGame2.CardRules.GameState vars)
        {
            if (IsBlocked(in vars))
            {
                Logger.Warn(StringTable.ReplayBusy());
                return;
            }
            GetCurrentGame()?.Start(in vars);
            InvalidateSteps();
        }
        /// <summary>
        /// No GameState is passed, so only the applying flag blocks this call.
        /// </summary>
        internal void PlaceCard(sbyte seat, CardsCore.CardBasic card, sbyte slot)
        {
            if (applying)
            {
                Logger.Warn(StringTable.ReplayBusy());
                return;
            }
            GetCurrentGame()?.MoveCard(seat, card, slot);
            InvalidateSteps();
        }
        internal void ApplyWithFlags(in CardGame2.CardRules.GameState vars, bool primary, bool secondary)
        {
            if (IsBlocked(in vars))
            {
                Logger.Warn(StringTable.ReplayBusy());
                return;
            }
            GetCurrentGame()?.ApplyMove(in vars, primary, secondary);
            InvalidateSteps();
        }
        internal void ApplyWithRanges(in CardGame2.CardRules.GameState vars, sbyte? low, sbyte? high, short[] values)
        {
            if (IsBlocked(in vars))
            {
                Logger.Warn(StringTable.ReplayBusy());
                return;
            }
            tableau?.SetLimits(in vars, low, high, values);
            InvalidateSteps();
        }

        internal void ApplyToRoot(in CardGame2.CardRules.GameState vars)
        {
            if (IsBlocked(in vars))
            {
                Logger.Warn(StringTable.ReplayBusy());
                return;
            }
            tableau?.LoadRoot(in vars);
            InvalidateSteps();
        }
        /// <summary>
        /// Gates every tableau edit that takes a GameState. The edit is refused while a replay is
        /// applying or when the state's Match.Mode is 4.
        /// </summary>
        private bool IsBlocked(in CardGame2.CardRules.GameState vars)
        {
            return applying || (vars.Match.Mode == 4);
        }
        internal Tableau GetLayout()
        {
            if (tableau == null)
            {
                Logger.NullReference(null);
                return null;
            }
            return tableau;
        }
        private GameState GetCurrentGame()
        {
            if (tableau == null)
            {
                Logger.NullReference(null);
                return null;
            }
            return tableau.CurrentGame(true);
        }
        private int GetStepTotal()
        {
            if (tableau == null)
            {
                Logger.NullReference(null);
                return 0;
            }
            return tableau.StepTotal();
        }
        /// <summary>
        /// Fills steps by walking a cursor of game (handNum), kind (gdirDir), run (gsetNum) and
        /// card (afterNum). Each loop index records the cursor, checks that tableau.GameAt resolves
        /// it, then advances it. A game runs Initial, FirstPhase, SecondPhase and ThirdPhase, then
        /// one FourthPhase step per card with PlayerCount cards per run, then Extra and Tail; the
        /// last game may end with End. The length comes from tableau.StepTotal and must match the
        /// walk, or the list is discarded and false returned.
        /// </summary>
        private bool BuildSteps()
        {
            // Already built: stepIndex is kept, which lets an index chosen by SeekTo survive into
            // Navigate.
            if (steps != null)
            {
                return true;
            }
            steps = new StepPosition[GetStepTotal()];
            if (steps.Length == 0)
            {
                Logger.Error(StringTable.NoReplaySteps());
                steps = null;
                return false;
            }
            // Example: 4 players and one game of 2 runs give Initial, three phases, 8 card steps,
            // Extra and Tail, which is 14 steps. With HasEnding, an End step makes 15.
            int number = 0;
            int handNum = 0;
            StepKind gdirDir = StepKind.Initial;
            sbyte gsetNum = 0;
            sbyte afterNum = 0;
            for (; number < steps.Length; number++)
            {
                ref StepPosition gameNew = ref steps[number];
                gameNew.GroupIndex = handNum;
                gameNew.Kind = gdirDir;
                gameNew.RunIndex = gsetNum;
                gameNew.CardIndex = afterNum;
                if (verbosity >= 2)
                {
                    Logger.Debug(string.Format(StringTable.StepTraceFormat(), number, steps.Length, gameNew));
                }
                GameState pass = tableau.GameAt(in gameNew);
                if (pass == null)
                {
                    Logger.Unexpected(null);
                    steps = null;
                    return false;
                }
                if (gdirDir == StepKind.Initial)
                {
                    // Suit5 games skip the three phase steps and go from Initial straight to card
                    // steps.
                    if (pass.Variant == CardGame2.CardRules.CardSuit.Suit5)
                    {
                        gdirDir = StepKind.FourthPhase;
                    }
                    else
                    {
                        gdirDir = StepKind.FirstPhase;
                    }
                }
                else if (gdirDir == StepKind.FirstPhase)
                {
                    gdirDir = StepKind.SecondPhase;
                }
                else if (gdirDir == StepKind.SecondPhase)
                {
                    gdirDir = StepKind.ThirdPhase;
                }
                else if (gdirDir == StepKind.ThirdPhase)
                {
                    gdirDir = StepKind.FourthPhase;
                }
                else if (gdirDir == StepKind.FourthPhase)
                {
                    // afterNum counts cards within the run. Reaching PlayerCount closes the run,
                    // moves to the next run and restarts at card 0.
                    afterNum++;
                    if (afterNum >= tableau.PlayerCount || number == steps.Length - 1)
                    {
                        bool addedDouble = false;
                        if (afterNum >= tableau.PlayerCount)
                        {
                            afterNum = 0;
                            gsetNum++;
                            addedDouble = true;
                        }
                        // The game ends once every run in pass.Moves is covered, or when the array
                        // runs out.
                        if (gsetNum >= pass.Moves.Count || number == steps.Length - 1)
                        {
                            // Extra and Tail follow only a game whose last run closed completely.
                            // Both point at that run with CardIndex equal to PlayerCount, and each
                            // is written only if slots remain: Extra needs two free slots, Tail
                            // needs one.
                            if (addedDouble && gsetNum >= pass.Moves.Count)
                            {
                                if (number < steps.Length - 2)
                                {
                                    number++;
                                    ref StepPosition extraStep = ref steps[number];
                                    extraStep.GroupIndex = handNum;
                                    extraStep.Kind = StepKind.Extra;
                                    extraStep.RunIndex = (sbyte)(gsetNum - 1);
                                    extraStep.CardIndex = tableau.PlayerCount;
                                    if (verbosity >= 1)
                                    {
                                        Logger.Debug(string.Format(StringTable.ExtraStepFormat(), number, extraStep));
                                    }
                                }
                                if (number < steps.Length - 1)
                                {
                                    number++;
                                    ref StepPosition tailStep = ref steps[number];
                                    tailStep.GroupIndex = handNum;
                                    tailStep.Kind = StepKind.Tail;
                                    tailStep.RunIndex = (sbyte)(gsetNum - 1);
                                    tailStep.CardIndex = tableau.PlayerCount;
                                    if (verbosity >= 1)
                                    {
                                        Logger.Debug(string.Format(StringTable.TailStepFormat(), number, tailStep));
                                    }
                                }

                            }

                            // The cursor moves to the next game's Initial step.
                            gdirDir = StepKind.Initial;
                            gsetNum = 0;
                            handNum++;
                            // Stops when no games remain, when the only remaining game has null
                            // TargetGroups, when the array is full, or when exactly one slot is
                            // left for End.
                            if (handNum >= tableau.Games.Count || (handNum == tableau.Games.Count - 1 && tableau.Games[tableau.Games.Count - 1].TargetGroups == null) ||
                                number == steps.Length - 1 || (number == steps.Length - 2 && tableau.HasEnding))
                            {
                                // Leftover slots mean StepTotal and the walk disagree. Without an
                                // ending the walk must stop on the last index; with one, it may
                                // also stop on the second-to-last.
                                if (number < steps.Length - 2 || (!tableau.HasEnding && (number < steps.Length - 1)))
                                {
                                    Logger.Error(string.Format(StringTable.StepMismatchFormat(), number, steps.Length, BoolUtil.ToText(tableau.HasEnding)));
                                    steps = null;
                                    return false;
                                }
                                else if (number == steps.Length - 2 && tableau.HasEnding)
                                {
                                    // The last slot becomes End, pointing at the final run of the
                                    // last game with CardIndex equal to PlayerCount.
                                    number++;
                                    ref StepPosition endStep = ref steps[number];
                                    endStep.GroupIndex = handNum - 1;
                                    endStep.Kind = StepKind.End;
                                    endStep.RunIndex = (sbyte)(ListUtil.Count(pass.Moves, false) - 1);
                                    endStep.CardIndex = tableau.PlayerCount;
                                    if (verbosity >= 1)
                                    {
                                        Logger.Debug(string.Format(StringTable.EndStepFormat(), number, endStep));
                                    }
                                } else if (tableau.HasEnding)
                                {
                                    // HasEnding is set but no slot is left for End; this is
                                    // logged, yet the build still succeeds.
                                    Logger.Error(StringTable.MissingEndStep());
                                }
                                // A fresh build always puts the cursor on the last step, so the
                                // first navigation after any edit starts from the end.
                                stepIndex = steps.Length - 1;
                                return true;
                            }
                        }
                    }

                }
            }
            // Reached when the loop used every slot without arriving at a stopping point.
            Logger.Error(string.Format(StringTable.StepsIncompleteFormat(), steps.Last()));
            steps = null;
            return false;
        }
        /// <summary>
        /// The public moves map to Navigate codes: -3 first step, -2 back by game, -1 previous
        /// step, 1 next step, 2 forward by game, 3 last step, 0 reapply the current step.
        /// </summary>
        public bool Rewind(ref CardGame2.CardRules.GameState state)
        {
            return Navigate(ref state, -3);
        }

        public bool StepBackward(ref CardGame2.CardRules.GameState state)
        {
            return Navigate(ref state, -2);
        }
        public bool MovePrevious(ref CardGame2.CardRules.GameState state)
        {
            return Navigate(ref state, -1);
        }
        public bool MoveNext(ref CardGame2.CardRules.GameState state)
        {
            return Navigate(ref state, 1);
        }
        public bool StepForward(ref CardGame2.CardRules.GameState state)
        {
            return Navigate(ref state, 2);
        }
        public bool FastForward(ref CardGame2.CardRules.GameState state)
        {
            return Navigate(ref state, 3);
        }
        public bool Refresh(ref CardGame2.CardRules.GameState state)
        {
            return Navigate(ref state, 0);
        }
        public int StepCount()
        {
            if (steps == null)
            {
                return 0;
            }
            return steps.Length;
        }
        public int CurrentIndex()
        {
            if (steps == null)
            {
                return 0;
            }
            return stepIndex;
        }
        /// <summary>
        /// Requires steps to be built already, because a rebuild inside Navigate would move
        /// stepIndex to the last step.
        /// </summary>
        public bool SeekTo(ref CardGame2.CardRules.GameState state, int index)
        {
            if (steps == null)
            {
                Logger.NullReference(null);
                return false;
            }
            if (index < 0)
            {
                Logger.BadArgument(null);
                return false;
            }
            if (index >= steps.Length)
            {
                Logger.Error(string.Format(StringTable.StepOutOfRangeFormat(), index, steps.Length));
                return false;
            }
            stepIndex = index;
            return Navigate(ref state, 0);
        }
        /// <summary>
        /// Clamps stepIndex into range instead of failing; returns null only when there are no
        /// steps.
        /// </summary>
        public StepPosition? CurrentStep()
        {
            if (CardListUtil.IsEmpty(steps, false))
            {
                return null;
            }
            if (stepIndex < 0)
            {
                return steps[0];
            }
            if (stepIndex >= steps.Length)
            {
                return steps[steps.Length - 1];
            }
            return steps[stepIndex];
        }
        /// <summary>
        /// Attaches name and value to the bookmark at the current step. If both are empty, an
        /// existing bookmark is removed (the list is dropped once empty), and nothing happens when
        /// there is none. A new bookmark triggers a resort by GroupIndex, then RunIndex, then
        /// CardIndex; Kind is not part of the order.
        /// </summary>
        public bool SetBookmark(string name, string value = null)
        {
            StepPosition? current = CurrentStep();
            if (current == null)
            {
                return false;
            }
            if (bookmarks == null)
            {
                bookmarks = new List<Bookmark>();
            }
            // Only the first bookmark whose four step fields match the current step is used.
            var pair = bookmarks.Where(mark => mark != null && mark.Position.MatchesStep(current.Value)).FirstOrDefault();
            if (pair == null)
            {
                if (CardUtil.IsNullOrEmpty(name) && CardUtil.IsNullOrEmpty(value))
                {
                    return true;
                }
                bookmarks.Add(new Bookmark { Position = current.Value, Name = name, Value = value });
                bookmarks.Sort((g, j) =>
                {
                    if (g.Position.GroupIndex == j.Position.GroupIndex)
                    {
                        if (g.Position.RunIndex == j.Position.RunIndex)
                        {
                            return g.Position.CardIndex.CompareTo(j.Position.CardIndex);
                        }
                        return g.Position.RunIndex.CompareTo(j.Position.RunIndex);
                    }
                    return g.Position.GroupIndex.CompareTo(j.Position.GroupIndex);
                });
            }
            else
            {
                if (CardUtil.IsNullOrEmpty(name) && CardUtil.IsNullOrEmpty(value))
                {
                    bookmarks.Remove(pair);
                    if (ListUtil.IsEmpty(bookmarks))
                    {
                        bookmarks = null;
                    }
                    return true;
                }
                pair.Name = name;
                pair.Value = value;
            }
            return true;
        }
        public Bookmark GetBookmark()
        {
            if (bookmarks == null)
            {
                return null;
            }
            StepPosition? position = CurrentStep();
            if (position == null)
            {
                return null;
            }
            return bookmarks.Where(mark => mark.Position.MatchesStep(position.Value)).FirstOrDefault();
        }
        /// <summary>
        /// index is a step index; the bookmark is looked up by that step's position.
        /// </summary>
        public Bookmark FindBookmark(int index)
        {
            if (bookmarks == null)
            {
                return null;
            }
            if (!CardListUtil.IsValidIndex(steps, index, true, true))
            {
                return null;
            }
            return bookmarks.Where(mark => mark.Position.MatchesStep(steps[index])).FirstOrDefault();
        }
        /// <summary>
        /// Validates, builds steps if needed, and moves stepIndex by direction. It then always
        /// applies the resulting step, even after a move refused with a warning. A direction not
        /// listed, such as 0, keeps stepIndex and just reapplies it.
        /// </summary>
        private bool Navigate(ref CardGame2.CardRules.GameState state, sbyte direction)
        {
            if (!Validate(true))
            {
                return false;
            }
            if (!BuildSteps())
            {
                return false;
            }
            if (direction == (-3))
            {
                if (stepIndex > 0)
                {
                    stepIndex = 0;
                }
                else
                {
                    Logger.Warn(StringTable.AlreadyAtStart());
                }
            }
            else if (direction == (-2))
            {
                // Back by game. From a card, Extra, Tail or End step, it goes to the start of the
                // same game; from Initial or the three phases, it goes to the previous game's
                // Tail. A backward search for SecondPhase or lower lands on SecondPhase, or on
                // Initial in a game without phases. With no earlier game this becomes Rewind; an
                // unmatched search stops at index 0.
                if (CardListUtil.IsValidIndex(steps, stepIndex, false, true))
                {
                    StepPosition gameOld = steps[stepIndex];
                    int oldHand;
                    bool isWhichWasSet;
                    if (gameOld.Kind >= StepKind.FourthPhase)
                    {
                        oldHand = gameOld.GroupIndex;
                        isWhichWasSet = false;
                    }
                    else
                    {
                        oldHand = gameOld.GroupIndex - 1;
                        isWhichWasSet = true;
                    }
                    if (oldHand < 0)
                    {
                        return Navigate(ref state, -3);
                    }
                    for (; stepIndex > 0; stepIndex--)
                    {
                        gameOld = steps[stepIndex];
                        if (gameOld.GroupIndex == oldHand)
                        {
                            if ((isWhichWasSet && gameOld.Kind == StepKind.Tail)
                                || (!isWhichWasSet && gameOld.Kind <= StepKind.SecondPhase))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else if (direction == (-1))
            {
                if (stepIndex > 0)
                {
                    stepIndex--;
                }
                else
                {
                    Logger.Warn(StringTable.NoPreviousStep());
                }
            }
            else if (direction == 1)
            {
                if (stepIndex < steps.Length - 1)
                {
                    stepIndex++;
                }
                else
                {
                    Logger.Warn(StringTable.NoNextStep());
                }
            }
            else if (direction == 2)
            {
                // Forward by game. From any step before Tail, it goes to this game's Tail. From
                // Tail or End, it goes to the next game, where the forward search first meets
                // Initial. Past the last game this becomes FastForward; an unmatched search stops
                // on the last step.
                if (CardListUtil.IsValidIndex(steps, stepIndex, false, true))
                {
                    StepPosition gameOld = steps[stepIndex];
                    int oldHand;
                    bool isWhichWasSet;
                    if (gameOld.Kind < StepKind.Tail)
                    {
                        oldHand = gameOld.GroupIndex;
                        isWhichWasSet = true;
                    }
                    else
                    {
                        oldHand = gameOld.GroupIndex + 1;
                        isWhichWasSet = false;
                    }
                    if (oldHand >= ListUtil.Count(tableau.Games, false))
                    {
                        return Navigate(ref state, 3);
                    }
                    for (; stepIndex < steps.Length - 1; stepIndex++)
                    {
                        gameOld = steps[stepIndex];
                        if (gameOld.GroupIndex == oldHand)
                        {
                            if ((isWhichWasSet && gameOld.Kind == StepKind.Tail)
                                || (!isWhichWasSet && gameOld.Kind <= StepKind.SecondPhase))
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else if (direction == 3)
            {
                if (stepIndex < steps.Length - 1)
                {
                    stepIndex = steps.Length - 1;
                }
                else
                {
                    Logger.Warn(StringTable.AlreadyAtEnd());
                }
            }
            if (!ApplyStep(ref state))
            {
                return false;
            }
            return true;
        }

        public void SetStepChangedHandler(StepChangedHandler handler)
        {
            stepChangedHandler = handler;
        }
        /// <summary>
        /// Does nothing while applying, so the step list used during a replay stays until Commit.
        /// </summary>
        private void InvalidateSteps()
        {
            if (applying)
            {
                Logger.Unexpected(null);
                return;
            }
            steps = null;
        }
        /// <summary>
        /// Rebuilds the caller's state from scratch for the current step: a reset GameState is
        /// filled by tableau.Apply, then assigned to state. applying is set before Apply and stays
        /// set even if Apply fails.
        /// </summary>
        private bool ApplyStep(ref CardGame2.CardRules.GameState state)
        {
            if (!Validate(true))
            {
                return false;
            }
            if (steps == null)
            {
                Logger.Unexpected(null);
                return false;
            }
            ref StepPosition gameNow = ref steps[stepIndex];
            if (verbosity > 0)
            {
                Logger.Debug(string.Format(StringTable.ApplyStepFormat(), stepIndex, steps.Length, gameNow));
            }
            applying = true;
            var var = state.Match.Mode; // to avoid changing line of play from the Logic step to the Helper step
            CardGame2.CardRules.GameState row;
            row = new CardGame2.CardRules.GameState();
            row.Reset();
            if (!tableau.Apply(ref row, in gameNow))
            {
                return false;
            }
            state = row;
            state.CopyFrom(in row);
            state.Count = 1;
            state.Match.Mode = var; // restore line of play
            // Reports the shown step's game index and the number of games, not step numbers.
            stepChangedHandler?.Invoke(gameNow.GroupIndex, ListUtil.Count(tableau.Games, false));
            return true;
        }

        /// <summary>
        /// Ends a replay. With truncate, recorded play after the current step is cut in this order:
        /// later games, later runs of the current game, then cards after CardIndex in the last run.
        /// For a phase step, the game's moves are also passed to TrimMoves.
        /// </summary>
        public void Commit(bool truncate)
        {
            if (!applying)
            {
                Logger.Warn(StringTable.NotApplying());
                return;
            }
            if (verbosity > 0)
            {
                Logger.Debug(StringTable.CommittingReplay());
            }
            if (truncate)
            {
                if ((tableau != null) && (steps != null) && stepIndex >= 0 && stepIndex < steps.Length)
                {
                    StepPosition gameOld = steps[stepIndex];
                    // hand removal 
                    if (ListUtil.HasItems(tableau.Games) && gameOld.GroupIndex >= 0 && gameOld.GroupIndex < tableau.Games.Count - 1)
                    {
                        // Example: with 3 games and GroupIndex 0, games 2 and 1 are removed,
                        // highest index first so the remaining indices stay valid.
                        for (int y = tableau.Games.Count - 1; y >= gameOld.GroupIndex + 1; y--)
                        {
                            tableau.Games.RemoveAt(y);
                        }
                        if (verbosity > 0)
                        {
                            Logger.Debug(string.Format(StringTable.TrimmedGroupsFormat(), gameOld.GroupIndex));
                        }
                    }
                    // sub-set removal
                    GameState game = tableau.CurrentGame(true);
                    // Example: with 4 runs and RunIndex 1, runs 3 and 2 are removed. A RunIndex of
                    // -1, or one pointing at the last run, removes nothing.
                    if ((game != null) && ListUtil.HasItems(game.Moves) && gameOld.RunIndex >= 0 && gameOld.RunIndex < game.Moves.Count - 1)
                    {
                        for (int y = game.Moves.Count - 1; y >= gameOld.RunIndex + 1; y--)
                        {
                            game.Moves.RemoveAt(y);
                        }
                        if (verbosity > 0)
                        {
                            Logger.Debug(string.Format(StringTable.TrimmedRunsFormat(), gameOld.RunIndex));
                        }
                    }
                    // post-set removal
                    CardRow lastRow = game?.LastMove();
                    if (lastRow != null)
                    {
                        int cardCount;
                        cardCount = lastRow.CountCards();
                        // Keeps cards 0 through CardIndex. Example: with 4 cards and CardIndex 2,
                        // only card 3 goes. CardIndex equal to PlayerCount, as in Extra, Tail and
                        // End, keeps every card.
                        if ((cardCount > 0) && gameOld.CardIndex >= 0 && gameOld.CardIndex < cardCount - 1)
                        {
                            for (int y = cardCount - 1; y >= gameOld.CardIndex + 1; y--)
                            {
                                lastRow.Cards.RemoveAt(y, true);
                            }
                            if (verbosity > 0)
                            {
                                Logger.Debug(string.Format(StringTable.TrimmedCardsFormat(), gameOld.CardIndex));
                            }
                        }
                        // Only closing steps, whose CardIndex is PlayerCount, keep the last row's
                        // winner; any card step clears it.
                        if (gameOld.CardIndex < tableau.PlayerCount)
                        {
                            lastRow.SelectedIndex = -1;
                        }
                    }
                    // pass or steal direction
                    if ((gameOld.Kind == StepKind.FirstPhase) ||
                        (gameOld.Kind == StepKind.SecondPhase) || (gameOld.Kind == StepKind.ThirdPhase))
                    {
                        game?.TrimMoves(gameOld.Kind == StepKind.ThirdPhase);
                    }
                }
                // Committing anywhere but the final step drops the ending flag.
                if (stepIndex < CardListUtil.Length(steps, false) - 1)
                {
                    tableau.HasEnding = false;
                }
            }
            // Clearing steps forces a rebuild from the trimmed tableau on the next navigation.
            applying = false;
            steps = null;
        }

        /// <summary>
        /// Builds a new Tableau from the current one. The snapshot refers to this cursor's bookmark
        /// list object itself rather than a new list.
        /// </summary>
        public SavedState Snapshot()
        {
            var sd = new SavedState();
            sd.Version = 1000;
            sd.Layout = new Tableau(tableau, this, false);
            sd.Bookmarks = bookmarks;

            return sd;
        }
        /// <summary>
        /// Rejects null, any version other than 1000 and a missing layout. If building the Tableau
        /// throws, the current tableau, steps and bookmarks are kept. On success the steps are
        /// dropped and bookmarks become a new list holding the saved Bookmark objects.
        /// </summary>
        public bool Restore(SavedState saved)
        {
            if (saved == null)
            {
                Logger.BadArgument(null);
                return false;
            }
            if (saved.Version != 1000)
            {
                Logger.Error(StringTable.UnknownVersion() + saved.Version.ToString());
                return false;
            }
            if (saved.Layout == null)
            {
                Logger.MissingData(null);
                return false;
            }
            try
            {
                tableau = new Tableau(saved.Layout, this, false);
                steps = null;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, null);
                return false;
            }
            bookmarks = null;
            if (saved.Bookmarks != null)
            {
                bookmarks = new List<Bookmark>();
                foreach (Bookmark mark in saved.Bookmarks)
                {
                    bookmarks.Add(mark);
                }
            }
            return true;
        }
        /// <summary>
        /// Identifies one replay step: game index, kind, run index within that game and card index
        /// within that run. Protect and Unprotect pass only GroupIndex through Serializer2, and
        /// MatchesStep ignores Label.
        /// </summary>
        [ProtoBuf.ProtoContractAttribute]
        public struct StepPosition
        {
            [ProtoBuf.ProtoMemberAttribute(1)]
            public int GroupIndex;
            [ProtoBuf.ProtoMemberAttribute(2)]
            public StepKind Kind;
            [ProtoBuf.ProtoMemberAttribute(3)]
            public sbyte RunIndex;
            [ProtoBuf.ProtoMemberAttribute(4)]
            public sbyte CardIndex;
            internal string Label;
            internal void Unprotect()
            {
                GroupIndex = Serializer2.Decode(GroupIndex);
            }
            internal void Protect()
            {
                GroupIndex = Serializer2.Encode(GroupIndex);
            }
            public bool MatchesStep(StepPosition other)
            {
                return (GroupIndex == other.GroupIndex) && (Kind == other.Kind) && (RunIndex == other.RunIndex) && (CardIndex == other.CardIndex);
            }
            public override string ToString()
            {
                return string.Format(StringTable.StepPositionFormat(), GroupIndex, Kind, RunIndex, CardIndex);
            }
        }
        [ProtoBuf.ProtoContractAttribute]
        public class SavedState
        {
            [ProtoBuf.ProtoMemberAttribute(1)]
            public int Version;
            [ProtoBuf.ProtoMemberAttribute(2)]
            public Tableau Layout;
            [ProtoBuf.ProtoMemberAttribute(3)]
            public string[] Labels;
            [ProtoBuf.ProtoMemberAttribute(4)]
            public CardGame2.RecordSet.ByteBlock Options;
            [ProtoBuf.ProtoMemberAttribute(5)]
            public List<Bookmark> Bookmarks;
            /// <summary>
            /// Position is a field of a class, so calling the struct's method here updates the
            /// stored position in place.
            /// </summary>
            public void Unprotect()
            {
                Version = Serializer2.Decode(Version);
                Layout?.Unprotect();
                if (Bookmarks != null)
                {
                    for (int i = 0; i < Bookmarks.Count; i++)
                    {
                        Bookmarks[i].Position.Unprotect();
                    }
                }
            }
            public void Protect()
            {
                Version = Serializer2.Encode(Version);
                Layout?.Protect();
                if (Bookmarks != null)
                {
                    for (int i = 0; i < Bookmarks.Count; i++)
                    {
                        Bookmarks[i].Position.Protect();
                    }
                }
            }
        }
        [ProtoBuf.ProtoContractAttribute]
        public class Bookmark
        {
            [ProtoBuf.ProtoMemberAttribute(1)]
            public StepPosition Position;
            [ProtoBuf.ProtoMemberAttribute(2)]
            public string Name;
            [ProtoBuf.ProtoMemberAttribute(3)]
            public string Value;
        }
    }
}
