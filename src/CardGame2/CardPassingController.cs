/*
 * Runs the card-passing round of a card game as a polled state machine. Each call to
 * RunStateMachine moves the round forward through Begin, Passing, Reveal and Sorting until it
 * reports Done. Round and per-seat state live in the session's PassingVars, which this controller
 * reloads whenever the session replaces it; per-seat timers and log throttles live in five-slot
 * arrays here. Locally controlled AI seats, the local human seat and remote seats each follow
 * their own sub-states, sending chosen cards over a channel or mirroring the server's bid entries.
 * Card moves are animated by the deck, and the completion callbacks ArrangeHand and then
 * OnHandArranged raise or lower the passed counts and advance seat stages. ResetPassing must run
 * before a round so the phase is Begin rather than the Idle set by the constructor.
 */
using System;
using App.Chat;
using App.Packing;
using CardGame;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;
using StringResources;
using GameContext = CardGame2.HeartsRules;

namespace CardGame2
{
    public class CardPassingController
    {
        #region Attributes

        /// <summary>
        /// RunStateMachine handles Begin through Done. Idle, which the constructor sets, has no
        /// case there, so calls made before ResetPassing do nothing and return false.
        /// </summary>
        public enum PassingPhase
        {
            Idle,
            Begin,
            Passing,
            Reveal,
            Sorting,
            Done,
        }

        /// <summary>
        /// Per-seat stages of the reveal step, walked by UpdateRevealState. The declared order
        /// matters: during the Reveal phase OnHandArranged advances a seat by adding one to its
        /// current value, so reordering the members changes which stage follows which.
        /// </summary>
        public enum PlayerPassState
        {
            Ready,
            WaitingForCards,
            SendingCards,
            AwaitingAck,
            Acknowledged,
            Confirming,
            Confirmed,
            Verifying,
            Verified,
            Finalizing,
            Finished,
        }

        public double TimeoutSeconds;

        #endregion // Attributes

        #region Member attributes

        #region Accesible attribute  

        #region Main variable

        /// <summary>
        /// The session's passing record, holding the phase, the hover card and the per-seat
        /// records. Anything that replaces the session's PassingVars must call LoadPassData
        /// afterwards, as ResetPassing does; otherwise this field and the session hold different
        /// records.
        /// </summary>
        private GameContext.PassingVars passing;
        #endregion

        #endregion // Accesible attribute   

        #region Readonly attributes
        private readonly DeviceProfile device;
        private readonly TableController table;
        private readonly CardsCore.Cards deck;
        private readonly GameContext context;
        private readonly Logger2 logger;
        #endregion // Readonly attributes   

        #region Variables   

        #region Counting down delay time variables
        /// <summary>
        /// Animation and think times in seconds. All are zero until ApplyTuning runs on a
        /// configured table. Each Min/Max pair goes to FloatUtil.RandomRange to draw one delay or
        /// move duration.
        /// </summary>
        private float receiveDuration, sortSwapDuration,
                      aiThinkMin, aiThinkMax,
                      aiAnimMin, aiAnimMax,
                      passMoveMin, passMoveMax,
                      deliverMin, deliverMax,
                      arrangeDuration, revealDelayMin,
                      revealDelayMax, finalizeDelayMin,
                      finalizeDelayMax;
        #endregion

        /// <summary>
        /// Device-seconds start of the local pass timeout. Zero means not started, so the first
        /// unforced CheckPassTimeout call starts it and later calls measure from it.
        /// </summary>
        private double timeoutStart;
        /// <summary>
        /// Device-seconds moment before which the local seat will not enter the Reveal phase, even
        /// with every count complete. PassHoveredCard sets it two seconds after each local pass,
        /// and ResetPassing sets it to zero.
        /// </summary>
        private double
            revealAt;
        /// <summary>
        /// Hand index of a card tapped in tap mode 1 whose pass is deferred, or -1 when there is
        /// none. It is paired with pendingTapTime, the device time at which UpdatePlayerPassing
        /// passes the card if it is still the hovered one.
        /// </summary>
        private sbyte pendingTapCard;
        private double
            pendingTapTime;
        /// <summary>
        /// Number of failed hand comparisons in ApplyPassMessage since the last resync request.
        /// Reaching two requests a resync and starts the count again from zero.
        /// </summary>
        private sbyte mismatchCount;

        /// <summary>
        /// Per-seat timing, indexed by seat. turnStart is the device time at which a seat's current
        /// wait began, and each delay array holds a random length in seconds added to it. For
        /// example, turnStart 40.0 with aiThinkDelay 0.8 keeps an AI seat idle until device time
        /// 40.8.
        /// </summary>
        private double[] turnStart = new double[5],
                         aiThinkDelay = new double[5],
                         aiAnimDelay = new double[5],
                         revealDelay = new double[5],
                         finalizeDelay = new double[5];
        /// <summary>
        /// Wall-clock deadline for re-sending a seat's passed cards when the server's count
        /// disagrees; null means not armed. Every SendPassedCards call disarms it, and ResetPassing
        /// clears it for all seats.
        /// </summary>
        private DateTime?[] resendAt = new DateTime?[5];
        /// <summary>
        /// Per-seat throttle times with four slots each, for repeated log lines. Slot [0,0] serves
        /// the overall status trace. The other slots are picked per message in the update methods,
        /// and several messages share a slot.
        /// </summary>
        private DateTime?[,] logThrottle = new DateTime?[5, 4];
        #endregion   

        #region Constants   

        /// <summary>
        /// LogRepeatSeconds spaces throttled log lines and also sets the five-second resend wait.
        /// StuckLogSeconds spaces the trace for a stuck AI seat.
        /// </summary>
        private const double LogRepeatSeconds = 5.0,
            StuckLogSeconds = 2.0;
        /// <summary>
        /// Elapsed limits used by CheckPassTimeout: it reports a timeout after 60 seconds while the
        /// HUD reports idle, and after 120 seconds while it reports away.
        /// </summary>
        private const double IdleTimeoutSeconds = 60.0,
                             AwayTimeoutSeconds = 120.0;
        /// <summary>
        /// Seconds after the local seat's turnStart at which that seat, still in Acknowledged while
        /// the table reports a passing phase, moves on to Confirming without a click.
        /// </summary>
        private const double AutoContinueSeconds = 10.0;
        /// <summary>
        /// Seconds, counted from turnStart, that an AI seat in CardsSent waits for the server's
        /// count to rise before it goes back to CardsChosen and sends again.
        /// </summary>
        private const float AiResendSeconds = 3f;
        #endregion // Constants   
        #endregion    

        #region Constructors   

        /// <summary>
        /// Builds the controller for one game context. LoadPassData must run before the phase is
        /// written, because the phase is stored in the session's record. ApplyTuning fills the
        /// durations only if the table is already configured; otherwise they stay zero until a
        /// later ResetPassing.
        /// </summary>
        public CardPassingController(GameContext gameContext)
        {
            logger = new Logger2(gameContext.Identity.GetName() + StringTable.GetPassLogSuffix(), new Logger2.LogFormatter(gameContext.Identity.GetOptions().Level), StringTable.GetPassLogCategory(), 0, false);
            context = gameContext;
            table = context.GetTable();
            deck = table.GetDeck();
            device = table.GetDeviceProfile();
            for (int p = 0; p < 5; p++)
            {
                turnStart[p] = 0.0;
                aiThinkDelay[p] = 0.0;
                aiAnimDelay[p] = 0.0;
                revealDelay[p] = 0.0;
                finalizeDelay[p] = 0.0;
            }
            timeoutStart = 0;

            // -1 marks that no deferred tap is waiting.
            pendingTapCard = -1;
            pendingTapTime = 0;
            mismatchCount = 0;

            LoadPassData();
            passing.State = PassingPhase.Idle;
            ApplyTuning();
        }
        #endregion // Constructors   

        #region Methods

        #region Internal methods   

        /// <summary>
        /// Re-reads the session's PassingVars into the field. It is called from the constructor and
        /// right after ResetPassing replaces the record.
        /// </summary>
        internal void LoadPassData()
        {
            passing = context.GetSession().PassingVars;
        }
        #region Animation timing
        #region Animation wait times
        /// <summary>
        /// Sets the animation timing values. Until the table reports it is configured, nothing is
        /// written and the earlier values stay, which are all zero on a new controller. With these
        /// values, AI seats wait 0.5 to 1.5 s before choosing and 0.1 to 1.2 s before animating
        /// each pass.
        /// </summary>
        public void ApplyTuning()
        {
            if (!table.IsConfigured())
            {
                return;
            }

            receiveDuration = 2f;
            sortSwapDuration = 4f;
            aiThinkMin = 0.5f;
            aiThinkMax = 1.5f;
            aiAnimMin = 0.1f;
            aiAnimMax = 1.2f;
            passMoveMin = 1f;
            passMoveMax = 2f;
            deliverMin = 0.4f;
            deliverMax = 1.2f;
            arrangeDuration = 2f;
            revealDelayMin = 0f;
            revealDelayMax = 0.1f;
            finalizeDelayMin = 0.1f;
            finalizeDelayMax = 0.1f;

            TimeoutSeconds = 2.0;
        }
        #endregion // Animation wait times
        #endregion // Animation timing

        public void ResetPassing()
        {
            // Starts a fresh round. A new PassingVars replaces the session's record, and the field
            // is reloaded at once so every later write in this method lands in the new record.
            context.GetSession().PassingVars = new GameContext.PassingVars();
            LoadPassData();
            ApplyTuning();
            // Begin lets the next RunStateMachine call decide whether this round passes at all.
            passing.State = PassingPhase.Begin;

            passing.HoverCard = -1;
            passing.SaveHoverCardPos = new Vector3(0, 0, 0);

            // Every seat record is cleared, including CardsToPass slots 0 to 2, so a round never
            // starts with leftover chosen cards, counts or AI state.
            for (sbyte p = 0; p < 5; p++)
            {
                GameContext.PassingPlayerVars player = passing.Players[p];
                player.PassState = PlayerPassState.Ready;
                player.SortingHandsState = 0;
                player.NumCardsPassed = 0;
                player.CompState = GameContext.AiPassState.Idle;
                player.UndoLastPassedCard = 0;
                for (int c = 0; c < 3; c++)
                {
                    player.CardsToPass[c].Clear();
                }
            }
            for (sbyte p = 0; p < 5; p++)
            {
                resendAt[p] = null;
            }
            // With revealAt at zero, the reveal wait is already met until a local pass sets it
            // again.
            revealAt = 0;

            passing.HoverCard = -1;
            context.DeactivateHand(-1);
            // Passing -1 redraws turnStart and every random delay for all seats, so AI think time
            // counts from now.
            ScheduleSortDelays(-1);
            // A forced reset zeroes the local timeout timer without any other check.
            CheckPassTimeout(true);
            
            pendingTapCard = -1;
            pendingTapTime = 0;
            mismatchCount = 0;

            LogPassMessage(StringTable.GetPassResetMessage(), -1);
        }

        /***** Updates ************************************************************************/

        public void ScheduleSortDelays(int playerIndex)
        {
            // Stamps fresh timing for one seat, or for all seats when playerIndex is negative. A
            // copy of the game state is validated first, and nothing changes when that fails. Each
            // chosen seat gets turnStart set to the current device time plus new random think,
            // animation, reveal and finalize delays, so any wait in progress restarts from now.
            ref CardRules.GameState game = ref context.GetGameState();
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return;
            }
            for (sbyte p = 0; p < game.SeatCount; p++)
            {
                if (playerIndex >= 0 && p != playerIndex)
                {
                    continue;
                }
                turnStart[p] = device.TotalSeconds;
                aiThinkDelay[p] = FloatUtil.RandomRange(aiThinkMin, aiThinkMax, false);
                aiAnimDelay[p] = FloatUtil.RandomRange(aiAnimMin, aiAnimMax, false);
                revealDelay[p] = FloatUtil.RandomRange(revealDelayMin, revealDelayMax, false);
                finalizeDelay[p] = FloatUtil.RandomRange(finalizeDelayMin, finalizeDelayMax, false);
            }
        }
        /// <summary>
        /// True once device seconds reach the given time. It is used with turnStart plus a seat
        /// delay, and with revealAt.
        /// </summary>
        private bool IsTimeReached(double time)
        {
            if (device.TotalSeconds >= time)
            {
                return true;
            }
            return false;
        }

        /***** Game state functions ***********************************************************/

        public bool RunStateMachine()
        {
            // Moves the round forward one step for all seats. It returns true only when the phase
            // is Done, including straight after Begin finds a round without passing. A failed
            // validation or a missing local seat stops the step and returns false.
            ref CardRules.GameState game = ref context.GetGameState();
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return false;
            }

            if (context.LocalPlayerIndex < 0)
            {
                logger.Error(StringTable.GetNoLocalPlayerError());
                return false;
            }

            // At debug level 2 or higher, a status trace is written at most every five seconds
            // through slot [0,0].
            if (context.Debug.Level >= 2)
            {
                logger.TraceEvery(ref logThrottle[0, 0], LogRepeatSeconds, string.Format(StringTable.GetPassStatusFormat(),
                    context.LocalPlayerIndex, passing.State, passing.Players[context.LocalPlayerIndex].PassState));
            }

            switch (passing.State)
            {
                case PassingPhase.Begin:
                    // A bid direction of Suit5 is treated as a round with no passing: the phase
                    // jumps to Done, and true is returned in the same call.
                    if (game.Bids.Direction == CardRules.CardSuit.Suit5)
                    {
                        LogPassMessage(StringTable.GetNoPassRoundMessage(), -1);
                        passing.State = PassingPhase.Done;
                        return true;
                    }
                    else
                    {
                        // The instruction names game.Declarer, the count every seat must pass. It
                        // also names the seat at the local entry's Suit, which DeliverPassedCards
                        // later uses as the receiving seat.
                        context.ShowStatus(string.Format(StringTable.GetPassInstructionsFormat(), game.Declarer, game.Players[game.Bids.Entries[context.LocalPlayerIndex].Suit].GetName()), null);
                        context.ActivateHand(-1);
                        passing.State = PassingPhase.Passing;
                    }
                    break;
                case PassingPhase.Passing:
                    // Every seat is updated on every call, and each UpdatePlayerPassing call picks
                    // its branch from that seat's kind and control.
                    for (sbyte p = 0; p < game.SeatCount; p++)
                    {
                        UpdatePlayerPassing(p);
                    }
                    break;
                case PassingPhase.Reveal:
                    // When the game state is scored, the seats walk their reveal stages.
                    // Otherwise, any seat whose local pass list differs from its server entry gets
                    // its cards taken back, and the whole round returns to Passing. The false
                    // return stops the remaining seats from being checked in this call.
                    if (game.IsScored)
                    {
                        for (sbyte p = 0; p < game.SeatCount; p++)
                        {
                            UpdateRevealState(p);
                        }
                    }
                    else
                    {
                        for (sbyte p = 0; p < game.SeatCount; p++)
                        {
                            if (ReturnPassedCards(p))
                            {
                                LogPassMessage(string.Format(StringTable.GetPassUndoneFormat(), p), -1);
                                passing.State = PassingPhase.Passing;
                                return false;
                            }
                        }
                    }
                    break;
                case PassingPhase.Sorting:
                    // Sorting ends only when UpdateHandSorting reports every seat in its final
                    // sort state.
                    if (UpdateHandSorting())
                    {
                        passing.State = PassingPhase.Done;
                    }
                    break;
                case PassingPhase.Done:
                    return true;
            }

            return false;
        }

        private bool UpdatePlayerPassing(sbyte playerIndex)
        {
            // A deferred tap from tap mode 1 fires only if the same card is still hovered when its
            // time arrives. A hover change instead drops the tap and cancels the input press.
            if (AppEnvironment.IsTouchDevice() && pendingTapCard >= 0)
            {
                if (pendingTapCard == passing.HoverCard && pendingTapTime > 0)
                {
                    if (device.TotalSeconds >= pendingTapTime)
                    {
                        pendingTapCard = -1;
                        pendingTapTime = 0;
                        PassHoveredCard();
                    }
                }
                else
                {
                    pendingTapCard = -1;
                    pendingTapTime = 0;
                    if (passing.HoverCard >= 0)
                    {
                        context.Input.CancelPress();
                    }
                }
            }

            ref CardRules.GameState game = ref context.GetGameState();
            GameContext.PassingPlayerVars player;
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return false;
            }
            player = passing.Players[playerIndex];
            ref CardRules.PlayerState state = ref game.Players[playerIndex];
            // Handles a locally controlled seat whose Kind casts to 0 when its server count
            // differs from its local pass count. Cards flagged as unsent go out at once. Otherwise
            // a five-second wall-clock wait is armed, and the cards are sent again when it
            // expires. Example: armed at time T, the resend happens on the first update at or
            // after T plus 5 s.
            if ((sbyte)state.Kind == 0 && game.Bids.Entries[playerIndex].Count != player.NumCardsPassed && context.IsLocallyControlled(playerIndex))
            {
                if (context.Debug.Level >= 1)
                {
                    logger.TraceEvery(ref logThrottle[playerIndex, 0], 1.0, string.Format(StringTable.GetPassCountMismatchFormat(), game.Bids.Entries[playerIndex].Count, player.NumCardsPassed));
                }
                if ((bool)player.NeedToSendCardsToServer)
                {
                    LogPassMessage(StringTable.GetResendingCardsMessage(), playerIndex);
                    SendPassedCards(playerIndex, null);
                }
                else
                {
                    if (!resendAt[playerIndex].HasValue)
                    {
                        resendAt[playerIndex] = DateTime.Now.AddSeconds(LogRepeatSeconds);
                    }
                    else if (DateTime.Now >= resendAt[playerIndex])
                    {
                        LogPassMessage(StringTable.GetPassTimeoutMessage(), playerIndex);
                        SendPassedCards(playerIndex, null);
                    }
                }
            }
            else if (state.Kind == CardRules.GroupKind.First && context.IsLocallyControlled(playerIndex))
            {
                // Locally controlled AI seat (GroupKind.First). Its CompState runs Idle,
                // CardsChosen, CardsSent, AwaitingAnimation, Animating, Checking, and then either
                // CardsChosen again for the next card or Finished. Stuck is a dead end reached
                // after a failed choice with an empty hand.
                if (context.Debug.Level >= 2)
                    logger.TraceEvery(ref logThrottle[playerIndex, 1], LogRepeatSeconds, string.Format(StringTable.GetAiStateFormat(), playerIndex, player.CompState));
                // A seat that already has game.Declarer cards passed, but whose CompState has a
                // numeric value below 5 and is not Stuck, is forced into Checking so it can
                // finish.
                if (player.NumCardsPassed >= game.Declarer && (int)player.CompState < 5 && player.CompState != GameContext.AiPassState.Stuck)
                {
                    logger.Warning(StringTable.GetAiPlayerPrefix() + playerIndex + StringTable.GetAiAllPassedSuffix());
                    player.CompState = GameContext.AiPassState.Checking;
                }
                if (player.CompState == GameContext.AiPassState.Idle)
                {
                    // Idle waits for turnStart plus the think delay, and for the seat's own
                    // animation lane to be free, before asking the AI to fill CardsToPass.
                    if (IsTimeReached(turnStart[playerIndex] + aiThinkDelay[playerIndex]))
                    {
                        if (!deck.IsLaneActive(playerIndex))
                        {
                            // When the AI makes no choice and the hand is not empty, the seat
                            // stays Idle and tries again on the next call. Only an empty hand
                            // leads to Stuck and a resync request.
                            if (context.Ai.ChoosePassCards(playerIndex, false))
                            {
                                player.CompState = GameContext.AiPassState.CardsChosen;
                                LogPassMessage(string.Format(StringTable.GetAiChoseCardsFormat(), playerIndex, ArrayCopier.ToText(player.CardsToPass)), playerIndex);
                            }
                            else if (context.Seats.Groups[playerIndex].Hand.IsEmpty())
                            {
                                logger.Error(string.Format(StringTable.GetAiChoiceFailedFormat(), playerIndex));
                                context.RequestResync();
                                player.CompState = GameContext.AiPassState.Stuck;
                                return false;
                            }
                        }
                    }
                }
                else if (player.CompState == GameContext.AiPassState.Stuck)
                {
                    if (context.Debug.Level >= 1)
                    {
                        logger.TraceEvery(ref logThrottle[playerIndex, 2], StuckLogSeconds, string.Format(StringTable.GetAiStuckFormat(), playerIndex));
                    }
                }
                else if (player.CompState == GameContext.AiPassState.CardsChosen)
                {
                    // The announced count is one more than the cards already landed, so the server
                    // hears of the next card before its move animation starts. A failed send drops
                    // back to Idle, which asks the AI again after its think delay.
                    if (!SendPassedCards(playerIndex, (sbyte)(player.NumCardsPassed + 1)))
                    {
                        player.CompState = GameContext.AiPassState.Idle;
                        return false;
                    }
                    player.CompState = GameContext.AiPassState.CardsSent;
                    // Restarting the seat's timers here gives both the CardsSent resend wait and
                    // the animation delay a fresh start.
                    ScheduleSortDelays(playerIndex);
                    LogPassMessage(string.Format(StringTable.GetAiSentCardsFormat(), playerIndex,
                        player.NumCardsPassed), playerIndex, 2);
                }
                else if (player.CompState == GameContext.AiPassState.CardsSent)
                {
                    // The server's count rising above the local count confirms the send. Without
                    // that, once three seconds pass since turnStart, the seat goes back to
                    // CardsChosen and a group-kind 18 message goes out on the seat's channel.
                    // Example: with turnStart 20.0 and no reply, the resend path runs at device
                    // time 23.0.
                    if (game.Bids.Entries[playerIndex].Count > player.NumCardsPassed)
                    {
                        LogPassMessage(StringTable.GetServerCountPrefix() + game.Bids.Entries[playerIndex].Count +
                            StringTable.GetForPlayerText() + playerIndex + StringTable.GetString39(),
                            playerIndex);

                        player.CompState = GameContext.AiPassState.AwaitingAnimation;
                    }
                    else if (device.TotalSeconds >= turnStart[playerIndex] + AiResendSeconds)
                    {
                        LogPassMessage(StringTable.GetNoServerReplyPrefix() + playerIndex + StringTable.GetResendingSuffix(),
                            playerIndex);

                        player.CompState = GameContext.AiPassState.CardsChosen;
                        context.GetChannel(playerIndex)?.Send((CardGroupCodes.GroupKind)18);
                    }
                }
                else if (player.CompState == GameContext.AiPassState.AwaitingAnimation)
                {
                    // After the random animation delay, and with the lane free, the chosen card
                    // starts moving to the pass pile. OnHandArranged later moves the seat from
                    // Animating to Checking.
                    if (IsTimeReached(turnStart[playerIndex] + aiAnimDelay[playerIndex]))
                    {
                        if (!deck.IsLaneActive(playerIndex))
                        {
                            AnimatePassCard(playerIndex);
                            player.CompState = GameContext.AiPassState.Animating;
                        }
                    }
                }
                else if (player.CompState == GameContext.AiPassState.Animating)
                {
                    // While the move runs, turnStart keeps following device time, so the next wait
                    // measured from it starts only when the animation ends.
                    turnStart[playerIndex] = device.TotalSeconds;
                }
                else if (player.CompState == GameContext.AiPassState.Checking)
                {
                    // Checking waits for the lane to be free. Below game.Declarer passed, new
                    // delays are drawn and the seat returns to CardsChosen to send and move the
                    // next chosen card. At the full count, the hand is deactivated, the seat
                    // becomes Finished and the channel commits; for the local seat, the timeout is
                    // also reset.
                    if (!deck.IsLaneActive(playerIndex))
                    {
                        if (player.NumCardsPassed < game.Declarer)
                        {
                            ScheduleSortDelays(playerIndex);
                            player.CompState = GameContext.AiPassState.CardsChosen;
                        }
                        else
                        {
                            if (playerIndex == context.LocalPlayerIndex)
                            {
                                CheckPassTimeout(true);
                            }
                            context.DeactivateHand(playerIndex);
                            player.CompState = GameContext.AiPassState.Finished;
                            if (context.IsLocallyControlled(playerIndex))
                            {
                                context.GetChannel(playerIndex)?.Commit();
                            }
                        }
                        table.OnIdle();
                    }
                }
            }
            else if ((sbyte)state.Kind == 0)
            {
                // Local human seat whose Kind casts to 0. Nothing here runs while any animation
                // lane is busy, so undo, send and the move to Reveal each wait until the whole
                // table is still.
                if (!deck.HasActiveLane())
                {
                    if (player.UndoLastPassedCard != 0)
                    {
                        // UndoLastPassedCard is 1 when a click on the pass pile asked for a
                        // take-back, 2 while UndoPassCard's move is running, and 0 otherwise.
                        // Value 2 is left alone here; OnHandArranged clears it.
                        if (player.UndoLastPassedCard == 1)
                        {
                            player.UndoLastPassedCard = 0;
                            // Success only starts the move back. The passed count drops later in
                            // OnHandArranged, which also marks the pass as unsent again.
                            if (UndoPassCard(context.LocalPlayerIndex))
                            {
                                player.NeedToSendCardsToServer = (BoolOneByte)true;
                            }
                            else
                            {
                                logger.Error(StringTable.GetUndoFailedError());
                            }
                        }
                    }
                    else if ((bool)player.NeedToSendCardsToServer)
                    {
                        // Every slot up to the passed count must hold a card before anything is
                        // sent. An empty slot logs an error and nothing is sent in this call.
                        for (sbyte c = 0; c < player.NumCardsPassed; c++)
                        {
                            if (player.CardsToPass[c].IsEmpty())
                            {
                                logger.Error(StringTable.GetEmptyPassedCardPrefix() + c + StringTable.GetString36());
                                player.CompState = GameContext.AiPassState.Idle;
                                return false;
                            }
                        }
                        SendPassedCards(context.LocalPlayerIndex, null);
                        // With the full count passed, the local hand is deactivated. The status
                        // shows whether other seats still have fewer than game.Declarer cards in
                        // their pass piles.
                        if (player.NumCardsPassed >= game.Declarer)
                        {
                            if (table.IsPassingPhase())
                            {
                                CheckPassTimeout(true);
                                bool othersDone = true;
                                for (int p = 0; p < game.SeatCount; p++)
                                {
                                    if (p != context.LocalPlayerIndex)
                                    {
                                        if (context.Seats.Groups[p].PassPile.Info.NumCards < game.Declarer)
                                        {
                                            othersDone = false;
                                        }
                                    }
                                }

                                if (!othersDone)
                                {
                                    context.ShowStatus(StringTable.GetWaitingForOthersMessage(), null);
                                }
                                else
                                {
                                    context.ShowStatus(StringTable.GetString17(), null);
                                }
                            }
                            else
                            {
                                context.ShowStatus(StringTable.GetString17(), null);
                            }
                            context.DeactivateHand(context.LocalPlayerIndex);
                            if (playerIndex != context.LocalPlayerIndex && context.IsLocallyControlled(playerIndex))
                            {
                                context.GetChannel(playerIndex)?.Commit();
                            }
                        }
                    }
                    else
                    {
                        // Every seat must be complete, judged by its local passed count, before
                        // the round leaves Passing.
                        bool allPassed = true;
                        for (int p = 0; p < game.SeatCount; p++)
                        {
                            if (passing.Players[p].NumCardsPassed < game.Declarer)
                            {
                                allPassed = false;
                            }
                        }
                        if (allPassed)
                        {
                            // The reveal also waits for revealAt, two seconds after the last local
                            // pass. Every seat's PassState is then set to Ready and all timers are
                            // redrawn, so UpdateRevealState starts each seat from its first stage.
                            if (IsTimeReached(revealAt))
                            {
                                for (int p = 0; p < game.SeatCount; p++)
                                {
                                    passing.Players[p].PassState = PlayerPassState.Ready;
                                }
                                ScheduleSortDelays(-1);
                                context.ShowStatus(StringTable.GetString17(), null);
                                passing.State = PassingPhase.Reveal;
                                if (context.IsLocallyControlled(context.LocalPlayerIndex))
                                {
                                    context.GetChannel(context.LocalPlayerIndex)?.Commit();
                                }
                                LogPassMessage(StringTable.GetAllPassedMessage(), playerIndex);
                            }
                            else if (context.Debug.Level >= 2)
                            {
                                logger.TraceEvery(ref logThrottle[playerIndex, 3], 0.2f, StringTable.GetWaitingForDelayMessage());
                            }
                        }
                        else
                        {
                            if (context.Debug.Level > 0)
                            {
                                // This waiting report has its own five-second throttle on slot 2
                                // and lists each seat's kind and passed count.
                                if (!logThrottle[playerIndex, 2].HasValue || DateTime.Now >= logThrottle[playerIndex, 2])
                                {
                                    logThrottle[playerIndex, 2] = DateTime.Now.AddSeconds(LogRepeatSeconds);
                                    LogPassMessage(StringTable.GetWaitingForPlayersMessage(), playerIndex);
                                    for (int p = 0; p < game.SeatCount; p++)
                                    {
                                        LogPassMessage(StringTable.GetPlayerPrefix() + p +
                                            StringTable.GetKindLabel() + game.Players[p].Kind +
                                            StringTable.GetPassedLabel() + passing.Players[p].NumCardsPassed
                                            , playerIndex);
                                    }
                                }
                            }
                            if (player.NumCardsPassed < game.Declarer)
                            {
                                if (context.Debug.Level > 0)
                                {
                                    logger.TraceEvery(ref logThrottle[playerIndex, 3], 5.0, string.Format(StringTable.GetLocalPassPendingFormat(), playerIndex));
                                }

                                GameContext.PlayerCardGroups groups = context.Seats.Groups[playerIndex];
                                // While this seat's lane is idle, its pass pile must hold exactly
                                // as many cards as its passed count. Any difference logs an error
                                // and requests a resync.
                                if (!deck.IsLaneActive(playerIndex) && groups.PassPile.Count() != player.NumCardsPassed)
                                {
                                    logger.Error(StringTable.GetPassedPileMismatchError());
                                    context.RequestResync();
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            else if (state.Kind == CardRules.GroupKind.Second || (state.Kind == CardRules.GroupKind.First && !context.IsLocallyControlled(playerIndex)))
            {
                // Remote seats (GroupKind.Second), and AI seats controlled elsewhere, mirror the
                // server's entry. MpOppState 0 takes the next entry card or takes cards back, 1
                // waits for that move to finish, and 2 watches for a take-back after the seat has
                // passed all its cards.
                ref CardRules.TrickEntry entry = ref game.Bids.Entries[playerIndex];
                GameContext.PlayerCardGroups groups = context.Seats.Groups[playerIndex];
                if (player.MpOppState == 0)
                {
                    if (!deck.IsLaneActive(playerIndex))
                    {
                        // Before any mirroring, the local pass pile and passed count must agree;
                        // otherwise a resync is requested.
                        if (player.NumCardsPassed != groups.PassPile.Count())
                        {
                            logger.Error(StringTable.GetRemotePassCountPrefix() + player.NumCardsPassed +
                                StringTable.GetGroupCountLabel() + groups.PassPile.Count() +
                                StringTable.GetPlayerLabel() + playerIndex);
                            context.RequestResync();
                            return false;
                        }
                        // While the entry holds more cards than are passed, the next one is
                        // mirrored. Otherwise ReturnPassedCards takes back the whole pass if it
                        // differs from the entry, and does nothing if it matches.
                        if (player.NumCardsPassed < entry.Count)
                        {
                            LogPassMessage(string.Format(StringTable.GetRemotePassCardFormat(), player.NumCardsPassed,
                                entry.Cards[player.NumCardsPassed], playerIndex), playerIndex);
                            // The entry card is copied into the slot at the current count and then
                            // animated. The count itself rises only when OnHandArranged sees the
                            // move finish. Example: with one card passed and an entry count of 3,
                            // slot 1 receives entry card 1.
                            player.CardsToPass[player.NumCardsPassed].Suit = entry.Cards[player.NumCardsPassed].Suit;
                            player.CardsToPass[player.NumCardsPassed].Rank = entry.Cards[player.NumCardsPassed].Rank;
                            AnimatePassCard(playerIndex);
                            player.MpOppState++;
                        }
                        else if (ReturnPassedCards(playerIndex))
                        {
                            LogPassMessage(string.Format(StringTable.GetRemotePassUndoneFormat(), playerIndex), playerIndex);
                        }
                        else if (context.Debug.Level >= 2)
                        {
                            logger.TraceEvery(ref logThrottle[playerIndex, 3], 5.0, string.Format(StringTable.GetRemotePassWaitingFormat(), playerIndex,
                                player.NumCardsPassed, entry.Count));
                        }
                    }
                }
                else if (player.MpOppState == 1)
                {
                    if (!deck.IsLaneActive(playerIndex))
                    {
                        // Once the move is done, a full count moves the seat to state 2 and
                        // deactivates its hand. Fewer cards send it back to state 0 for the next
                        // entry card.
                        if (player.NumCardsPassed >= game.Declarer)
                        {
                            LogPassMessage(string.Format(StringTable.GetRemotePassDoneFormat(), playerIndex), playerIndex);
                            context.DeactivateHand(playerIndex);
                            player.MpOppState++;
                        }
                        else
                        {
                            player.MpOppState = 0;
                        }
                    }
                }
                else if (player.MpOppState == 2)
                {
                    if (!deck.IsLaneActive(playerIndex))
                    {
                        // In state 2, a server entry that no longer matches the local pass returns
                        // all the cards to the hand, and mirroring starts again from state 0.
                        if (ReturnPassedCards(playerIndex))
                        {
                            LogPassMessage(string.Format(StringTable.GetRemotePassResetFormat(), playerIndex), playerIndex);
                            player.MpOppState = 0;
                        }
                    }
                    else if (game.Players[playerIndex].IsReady)
                    {
                        LogPassMessage(string.Format(StringTable.GetRemoteReadyFormat(), playerIndex), playerIndex);
                        context.DeactivateHand(playerIndex);
                        player.MpOppState++;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Sends a seat's chosen cards to the server as a group-kind 6 message. The count sent is
        /// numOfCardsToSay when given, otherwise the passed count, so an AI can announce a card
        /// still in its hand. It fails without sending if the count is too large for the slots, a
        /// slot is empty, adding to the message group fails, or a card is in neither hand nor pass
        /// pile. Only a successful send clears the unsent flag.
        /// </summary>
        private bool SendPassedCards(sbyte playerIndex, sbyte? numOfCardsToSay = null)
        {
            GameContext.PassingPlayerVars
                player = passing.Players[playerIndex];
            sbyte count = numOfCardsToSay.HasValue ? numOfCardsToSay.Value : player.NumCardsPassed;
            // The resend deadline is disarmed on every attempt, including attempts that fail
            // below.
            resendAt[playerIndex] = null;

            // The count may be at most one past the last index CardListUtil.LastIndex reports.
            // With a last index of 1, counts 0 to 2 go through and 3 is refused.
            if (count > CardListUtil.LastIndex(player.CardsToPass, false) + 1)
            {
                logger.Error(string.Format(StringTable.GetTooManyCardsFormat(), count, CardListUtil.LastIndex(player.CardsToPass, false)));
                return false;
            }

            CardGroupCodes.GroupState message = new CardGroupCodes.GroupState();
            message.Reset();
            message.Level = playerIndex;
            message.Group = new CardsCore.CardBasicGroup(3, StringTable.GetPassGroupName(), false);
            if (count > 0)
            {
                for (sbyte c = 0; c < count; c++)
                {
                    CardsCore.CardBasic card = CardListUtil.GetAt(player.CardsToPass, c, true, true);
                    if (card.IsEmpty())
                    {
                        logger.Error(string.Format(StringTable.GetEmptyCardFormat(), c));
                        return false;
                    }
                    if (!message.Group.Add(card, false))
                    {
                        return false;
                    }
                }
            }
            GameContext.PlayerCardGroups groups = context.Seats.Groups[playerIndex];
            for (int k = 0; k < groups.Hand.Count(); k++)
            {
                // A card may be found in either group: an AI announces its next card before the
                // card leaves the hand, while cards that already landed are in the pass pile.
                for (sbyte c = 0; c < message.Group.NumCards; c++)
                {
                    if (!groups.Hand.Contains(message.Group[c]) && !groups.PassPile.Contains(message.Group[c]))
                    {
                        logger.Error(string.Format(StringTable.GetCardNotInHandFormat(), c, message.Group[c], playerIndex, groups.Hand, groups.PassPile));
                        return false;
                    }
                }
            }
            //. Only report if it succeeded
            if (context.GetChannel(playerIndex)?.Send((CardGroupCodes.GroupKind)6, message) != true)
            {
                // With no channel for the seat, the null-conditional call yields null, which is
                // not true, so the method reports failure.
                return false;
            }
            player.NeedToSendCardsToServer = (BoolOneByte)false;

            LogPassMessage(string.Format(StringTable.GetCardsSentFormat(), playerIndex, message.Group
                    .Describe(), player.NumCardsPassed), playerIndex);
            return true;
        }
        /// <summary>
        /// Takes back a seat's whole pass unless it already matches the server entry card for card,
        /// in the same order. It returns false when nothing needed undoing. Otherwise it moves
        /// every passed card back to the hand, removes it from the pass pile, clears its slot, sets
        /// the count to zero and returns true. Example: a local count of 0 against an entry count
        /// of 1 returns true with no card moved.
        /// </summary>
        private bool ReturnPassedCards(sbyte playerIndex)
        {
            ref CardRules.GameState game = ref context.GetGameState();
            GameContext.PassingPlayerVars player;
            GameContext.PlayerCardGroups groups;
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return false;
            }
            player = passing.Players[playerIndex];
            ref CardRules.TrickEntry entry = ref game.Bids.Entries[playerIndex];
            groups = context.Seats.Groups[playerIndex];
            if (player.NumCardsPassed == entry.Count)
            {
                bool same = true;
                for (sbyte c = 0; c < player.NumCardsPassed; c++)
                {
                    if (!player.CardsToPass[c].IsSameAs(entry.Cards[c], true))
                    {
                        same = false;
                    }
                }
                if (same)
                {
                    return false;
                }
            }
            for (int c = 0; c < player.NumCardsPassed; c++)
            {
                // A card is added back only when the hand lacks it. A duplicate is logged and is
                // still removed from the pass pile.
                if (!groups.Hand.Contains(player.CardsToPass[c]))
                {
                    groups.Hand.Add(new CardsCore.Card(player.CardsToPass[c], context.IsFaceUp(playerIndex)), false, false, true);
                }
                else
                {
                    logger.Error(string.Format(StringTable.GetCardAlreadyInHandFormat(), groups.Hand, player.CardsToPass[c]));
                }
                groups.PassPile.Remove(player.CardsToPass[c], 0, true);
                player.CardsToPass[c].Clear();
            }
            player.NumCardsPassed = 0;
            return true;
        }

        /// <summary>
        /// Sets a seat's reveal stage, tracing the new and old stages at debug level 2.
        /// </summary>
        private void SetPassState(sbyte playerIndex, PlayerPassState newState)
        {
            GameContext.PassingPlayerVars player;
            player = passing.Players[playerIndex];
            if (context.Debug.Level >= 2)
            {
                LogPassMessage(StringTable.GetPlayerStatePrefix() + playerIndex + StringTable.GetPassStateArrow() + newState + StringTable.GetPassStateFromLabel() + player.PassState + StringTable.GetString36(), playerIndex, 2);
            }

            player.PassState = newState;
        }

        /// <summary>
        /// Moves one seat through its reveal stages and returns true only on the call that moves
        /// the round to Sorting. Most stages wait for the seat's animation lane to be free. Several
        /// restart the seat's timers, so the next delay counts from that moment.
        /// </summary>
        private bool UpdateRevealState(sbyte playerIndex)
        {
            ref CardRules.GameState game = ref context.GetGameState();
            GameContext.PassingPlayerVars player;
            GameContext.PlayerCardGroups groups;
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return false;
            }
            player = passing.Players[playerIndex];
            ref CardRules.PlayerState state = ref game.Players[playerIndex];
            groups = context.Seats.Groups[playerIndex];
            switch (player.PassState)
            {
                case PlayerPassState.Ready:
                    SetPassState(playerIndex, PlayerPassState.WaitingForCards);
                    ScheduleSortDelays(playerIndex);
                    break;
                // Ready has just drawn fresh delays. WaitingForCards now holds for the random
                // reveal delay and a free lane.
                case PlayerPassState.WaitingForCards:
                    if (IsTimeReached(turnStart[playerIndex] + revealDelay[playerIndex]))
                    {
                        if (!deck.IsLaneActive(playerIndex))
                        {
                            SetPassState(playerIndex, PlayerPassState.SendingCards);
                        }
                    }
                    break;
                // The seat's pass pile is sent to the receiving seat, and AwaitingAck holds until
                // that move finishes.
                case PlayerPassState.SendingCards:
                    if (!deck.IsLaneActive(playerIndex))
                    {
                        DeliverPassedCards(playerIndex);
                        SetPassState(playerIndex, PlayerPassState.AwaitingAck);
                    }
                    break;
                // After delivery, the local seat's hand is activated so a click can acknowledge
                // the received cards.
                case PlayerPassState.AwaitingAck:
                    if (!deck.IsLaneActive(playerIndex))
                    {
                        ScheduleSortDelays(playerIndex);
                        SetPassState(playerIndex, PlayerPassState.Acknowledged);
                        if (playerIndex == context.LocalPlayerIndex)
                        {
                            context.ActivateHand(playerIndex);
                        }
                    }
                    break;
                // Other seats confirm at once. The local seat waits for HandleCardClick, or moves
                // on by itself ten seconds after its turnStart while the table reports a passing
                // phase.
                case PlayerPassState.Acknowledged:
                    if (playerIndex != context.LocalPlayerIndex)
                    {
                        SetPassState(playerIndex, PlayerPassState.Confirming);
                    }
                    else
                    {
                        if (table.IsPassingPhase() && device.TotalSeconds >= turnStart[context.LocalPlayerIndex] + AutoContinueSeconds)
                        {
                            if (context.Debug.Level > 0)
                                logger.Info(StringTable.GetAutoContinueMessage());
                            ScheduleSortDelays(playerIndex);
                            context.DeactivateHand(context.LocalPlayerIndex);
                            SetPassState(context.LocalPlayerIndex, PlayerPassState.Confirming);
                        }
                    }
                    break;
                case PlayerPassState.Confirming:
                    SetPassState(playerIndex, PlayerPassState.Confirmed);
                    break;
                case PlayerPassState.Confirmed:
                    if (!deck.IsLaneActive(playerIndex))
                    {
                        ScheduleSortDelays(playerIndex);
                        SetPassState(playerIndex, PlayerPassState.Verifying);
                    }
                    break;
                // A pass pile that still holds cards sends the seat back to WaitingForCards for
                // another delivery. Only an empty pile lets the seat reach Verified.
                case PlayerPassState.Verifying:
                    if (!deck.IsLaneActive(playerIndex))
                    {
                        if (groups.PassPile.Info.NumCards > 0)
                        {
                            SetPassState(playerIndex, PlayerPassState.WaitingForCards);
                        }
                        else
                        {
                            SetPassState(playerIndex, PlayerPassState.Verified);
                        }
                    }
                    break;
                // A seat whose Kind casts to 0 is complete when its received pile holds
                // game.Declarer cards; any other seat is complete when its hand holds game.Dealer
                // cards. Example: with Declarer 3, such a seat stays here until three cards are in
                // its received pile.
                case PlayerPassState.Verified:
                    if (((sbyte)state.Kind == 0 && groups.ReceivedPile.Count() == game.Declarer)
                        || ((sbyte)state.Kind != 0 && groups.Hand.Count() == game.Dealer))
                    {
                        SetPassState(playerIndex, PlayerPassState.Finalizing);
                    }
                    else
                    {
                        if (context.Debug.Level >= 2)
                        {
                            logger.TraceEvery(ref logThrottle[playerIndex, 1], 5.0,
                                string.Format(StringTable.GetPilesWaitingFormat(), state.Kind, groups.ReceivedPile.Count(), groups.Hand.Count())
                                );
                        }
                        // For the local seat of kind 0, a hand at game.Dealer cards with an empty
                        // received pile is accepted with a warning, so the round goes on without
                        // waiting for that pile.
                        if (playerIndex == context.LocalPlayerIndex)
                        {
                            if ((sbyte)state.Kind == 0 && groups.Hand.Count() == game.Dealer && groups.ReceivedPile.Count() == 0)
                            {
                                logger.Warning(StringTable.GetHandCompleteWarning());

                                SetPassState(playerIndex, PlayerPassState.Finalizing);
                            }
                        }
                    }
                    break;
                case PlayerPassState.Finalizing:
                    if (IsTimeReached(turnStart[playerIndex] + finalizeDelay[playerIndex]))
                    {
                        SetPassState(playerIndex, PlayerPassState.Finished);
                    }
                    break;
                // The round moves on once the local seat is Finished and every seat is Finished or
                // Acknowledged. Each seat's sort state is then reset to 0 and its timers redrawn.
                case PlayerPassState.Finished:
                    bool allFinished = true;
                    if (passing.Players[context.LocalPlayerIndex].PassState != PlayerPassState.Finished)
                    {
                        allFinished = false;
                    }
                    else
                    {
                        for (int p = 0; p < game.SeatCount; p++)
                        {
                            if (passing.Players[p].PassState != PlayerPassState.Finished && passing.Players[p].PassState != PlayerPassState.Acknowledged)
                            {
                                allFinished = false;
                            }
                        }
                    }

                    if (allFinished)
                    {
                        passing.State = PassingPhase.Sorting;
                        for (int p = 0; p < game.SeatCount; p++)
                        {
                            passing.Players[p].SortingHandsState = 0;
                            ScheduleSortDelays(p);
                        }
                        return true;
                    }
                    else
                    {
                        if (context.Debug.Level >= 2)
                        {
                            logger.TraceEvery(ref logThrottle[playerIndex, 1], LogRepeatSeconds, StringTable.GetWaitingForAllMessage());
                        }
                    }
                    break;
                default:
                    logger.Error(StringTable.GetUnknownPassStateError() + player.PassState);
                    break;
            }
            return false;
        }

        /// <summary>
        /// Runs the hand tidying after the pass and returns true once every seat reaches sort state
        /// 4. Each call starts at most one action and returns right after it. State 0 picks the
        /// next action, 1 compares the hand with SortedHand, 2 waits for a move and then
        /// re-arranges, 3 waits for the lane, and 4 is done.
        /// </summary>
        public bool UpdateHandSorting()
        {
            ref CardRules.GameState game = ref context.GetGameState();
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return false;
            }

            int sortedCount = 0;
            for (sbyte p = 0; p < game.SeatCount; p++)
            {
                GameContext.PassingPlayerVars player = passing.Players[p];
                ref CardRules.PlayerState state = ref game.Players[p];
                GameContext.PlayerCardGroups groups = context.Seats.Groups[p];
                if (player.SortingHandsState == 0)
                {
                    if (!deck.IsLaneActive(p))
                    {
                        // A seat whose Kind casts to 0 takes its received cards one at a time,
                        // last card first, and reaches state 4 once its received pile is empty.
                        // Other seats build a sorted copy and go to state 1.
                        if ((sbyte)state.Kind == 0)
                        {
                            if (groups.ReceivedPile.Count() > 0)
                            {
                                // The received card goes before the first hand card with a higher
                                // suit value, or with the same suit and a lower rank, which keeps
                                // hands ordered by suit ascending and rank descending. Example:
                                // hand suits 0,0,1 and a received suit-1 card; only index 2 can
                                // qualify, taking the card if index 2 has a lower rank, otherwise
                                // the card goes at the end.
                                int insertAt = -1;
                                for (int c = 0; c < groups.Hand.Info.NumCards; c++)
                                {
                                    CardsCore.Card card = groups.Hand.GetCard(c);
                                    CardsCore.Card received = groups.ReceivedPile.Last(true);
                                    if (card != null && received != null)
                                    {
                                        if ((sbyte)received.Suit < (sbyte)card.Suit || (received.Suit == card.Suit && (sbyte)received.Rank > (sbyte)card.Rank))
                                        {
                                            insertAt = c;
                                            // Setting c to 17 ends the scan for hands of up to 18
                                            // cards, keeping the first qualifying index.
                                            c = 17;
                                        }
                                    }
                                }

                                if (insertAt < 0)
                                {
                                    insertAt = groups.Hand.Count();
                                }

                                // RearrageHandNum tells the arrange callbacks which hand to lay
                                // out.
                                player.RearrageHandNum = p;
                                deck.SetActiveSlot(p);
                                bool showFace = context.IsFaceUp(p);
                                // For such seats outside the Standard game type, the moved card
                                // shows its face whatever IsFaceUp says.
                                if ((sbyte)state.Kind == 0 && context.GetSession().GameType != GameContext.GameType2.Standard)
                                {
                                    showFace = true;
                                }
                                deck.MoveCard(groups.ReceivedPile, groups.ReceivedPile.Count() - 1, groups.Hand, insertAt, showFace, receiveDuration, null);
                                context.Redraw(false, true);
                                // State 2 waits for the move. Its ArrangeHand call then returns
                                // the seat to state 0 for the next received card.
                                player.SortingHandsState = 2;
                                return false;
                            }
                            player.SortingHandsState = 4;
                            return false;
                        }
                        SortPlayerHand(p);
                        player.SortingHandsState = 1;
                        return false;
                    }
                }
                else if (player.SortingHandsState == 1)
                {
                    // Non-local seats have SortedHand's faces written straight onto their cards.
                    // The local seat is brought in line by animated swaps instead.
                    if (p != context.LocalPlayerIndex)
                    {
                        ApplySortedHand(p);
                    }

                    if (!deck.IsLaneActive(p))
                    {
                        for (short c = 0; c < groups.Hand.Info.NumCards; c++)
                        {
                            // The first position that differs from SortedHand is filled by moving
                            // the wanted card from where it now sits. One swap starts per call;
                            // state 2 then re-arranges the hand, and state 0 begins the check
                            // again.
                            if (!groups.Hand.Cards[c].Matches(player.SortedHand[c]))
                            {
                                short? found = groups.Hand.IndexOf(player.SortedHand[c], false);
                                if (found.HasValue)
                                {
                                    logger.Trace(string.Format(StringTable.GetSortSwapFormat(), c, groups.Hand.Cards[c], found, groups.Hand.Cards[found.Value]));
                                    deck.SetActiveSlot(p);
                                    deck.MoveWithinGroup(groups.Hand, c, found.Value, sortSwapDuration, null, false);
                                    context.Redraw(false, true);
                                    player.SortingHandsState = 2;
                                    return false;
                                }
                            }
                        }
                        // No differing position means the hand is in order. State 3 waits for the
                        // lane before the seat counts as done.
                        player.SortingHandsState = 3;
                        return false;
                    }
                }
                else if (player.SortingHandsState == 2)
                {
                    if (!deck.IsLaneActive(p))
                    {
                        ArrangeHand(p);
                        player.SortingHandsState = 0;
                        return false;
                    }
                }
                else if (player.SortingHandsState == 3)
                {
                    if (!deck.IsLaneActive(p))
                    {
                        player.SortingHandsState = 4;
                        return false;
                    }
                }
                else if (player.SortingHandsState == 4)
                {
                    // Equality with SeatCount below means every seat was found in state 4 during
                    // this call.
                    sortedCount++;
                }
            }

            if (sortedCount == game.SeatCount)
            {
                return true;
            }


            return false;
        }
        /// <summary>
        /// Copies the seat's hand into SortedHand. For seats whose Kind casts to 0, it then sorts
        /// that copy by suit ascending and rank descending; other kinds keep the hand's order. The
        /// sort swaps one adjacent pair and then restarts the scan, until a full scan makes no
        /// swap.
        /// </summary>
        public void SortPlayerHand(sbyte playerIndex)
        {
            ref CardRules.GameState game = ref context.GetGameState();
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return;
            }
            GameContext.PassingPlayerVars player = passing.Players[playerIndex];
            GameContext.PlayerCardGroups groups = context.Seats.Groups[playerIndex];
            for (int c = 0; c < groups.Hand.Info.NumCards; c++)
            {
                player.SortedHand[c].CopyFrom(groups.Hand.Cards[c]);
            }

            if ((sbyte)game.Players[playerIndex].Kind != 0)
            {
                return;
            }
            bool sorted = false;
            while (!sorted)
            {
                sorted = true;
                for (int c = 0; c < groups.Hand.Info.NumCards; c++)
                {
                    CardsCore.Cards.Suit suit = player.SortedHand[c].Suit;
                    CardsCore.Cards.Rank rank = player.SortedHand[c].Rank;
                    CardsCore.Cards.Suit prevSuit = CardsCore.Cards.Suit.Unset,
                                         nextSuit = CardsCore.Cards.Suit.Unset;
                    CardsCore.Cards.Rank prevRank = CardsCore.Cards.Rank.Unset,
                                         nextRank = CardsCore.Cards.Rank.Unset;
                    if (c > 0)
                    {
                        prevSuit = player.SortedHand[c - 1].Suit;
                    }
                    if (c > 0)
                    {
                        prevRank = player.SortedHand[c - 1].Rank;
                    }
                    if (c < groups.Hand.Info.NumCards - 1)
                    {
                        nextSuit = player.SortedHand[c + 1].Suit;
                    }
                    if (c < groups.Hand.Info.NumCards - 1)
                    {
                        nextRank = player.SortedHand[c + 1].Rank;
                    }
                    int swapWith = -1;
                    // A card moves toward the end when the next card has a lower suit value, or
                    // the same suit and a higher rank; it moves toward the start in the mirror
                    // cases. Examples: suits 1,0 swap at index 0, and same-suit ranks 3,7 become
                    // 7,3. Each neighbour test needs that neighbour's suit to have a non-negative
                    // sbyte value; at the ends the neighbour stays Unset.
                    if ((sbyte)nextSuit >= 0 && (sbyte)suit > (sbyte)nextSuit)
                    {
                        swapWith = c + 1;
                    }
                    else if ((sbyte)nextSuit >= 0 && suit == nextSuit && (sbyte)rank < (sbyte)nextRank)
                    {
                        swapWith = c + 1;
                    }
                    else if ((sbyte)prevSuit >= 0 && (sbyte)suit < (sbyte)prevSuit)
                    {
                        swapWith = c - 1;
                    }
                    else if ((sbyte)prevSuit >= 0 && suit == prevSuit && (sbyte)rank > (sbyte)prevRank)
                    {
                        swapWith = c - 1;
                    }

                    if (swapWith >= 0)
                    {
                        player.SortedHand[c].Suit = player.SortedHand[swapWith].Suit;
                        player.SortedHand[c].Rank = player.SortedHand[swapWith].Rank;
                        player.SortedHand[swapWith].Suit = suit;
                        player.SortedHand[swapWith].Rank = rank;
                        sorted = false;
                        // Setting c to 17 ends this scan for hands of up to 18 cards, so each
                        // outer pass makes at most one swap.
                        c = 17;
                    }
                }
            }
        }
        /// <summary>
        /// Writes SortedHand's suits and ranks onto the seat's existing card objects in place, with
        /// no animation.
        /// </summary>
        public void ApplySortedHand(sbyte playerIndex)
        {
            GameContext.PassingPlayerVars player;
            GameContext.PlayerCardGroups groups;
            CardRules.GameState game = context.GetGameState();
            if (!game.Validate(true))
            {
                return;
            }
            player = passing.Players[playerIndex];
            groups = context.Seats.Groups[playerIndex];
            for (int c = 0; c < groups.Hand.Info.NumCards; c++)
            {
                groups.Hand.Cards[c].SetFace(player.SortedHand[c].Suit, player.SortedHand[c].Rank);
            }
        }
        /// <summary>
        /// Starts moving the card in slot NumCardsPassed from the seat's hand to its pass pile. It
        /// fails when the lane is busy, the slot is empty or the hand lacks the card; the last case
        /// also requests a resync. The passed count is not raised here: the move ends in
        /// ArrangeHand, whose layout ends in OnHandArranged, and that is where the count rises.
        /// </summary>
        private bool AnimatePassCard(sbyte playerIndex)
        {
            CardRules.GameState game = context.GetGameState();
            if (!game.Validate(true))
            {
                return false;
            }
            if (deck.IsLaneActive(playerIndex))
            {
                logger.Error(StringTable.GetAnimationBusyError());
                return false;
            }
            GameContext.PassingPlayerVars player;
            GameContext.PlayerCardGroups groups;
            float duration;
            player = passing.Players[playerIndex];
            groups = context.Seats.Groups[playerIndex];
            CardsCore.CardBasic card = CardListUtil.GetAt(player.CardsToPass, player.NumCardsPassed, true, true);
            if (card.IsEmpty())
            {
                return false;
            }
            short? index = groups.Hand.IndexOf(card, true);
            if (!index.HasValue)
            {
                logger.Error(string.Format(StringTable.GetCardNotInGroupFormat(), card, groups.Hand, playerIndex, groups.Hand));
                context.RequestResync();
                return false;
            }

            // The hand index of the moving card is stored in the session, and ArrangeHand resets
            // it to -1. The hand's alignment is switched off while the card moves.
            context.GetSession().Players[playerIndex].SplitHandForAnimCardNum = (sbyte)index.Value;
            groups.Hand.Info.Align = CardsCore.CardGroup.AlignType.None;
            player.RearrageHandNum = playerIndex;

            deck.SetActiveSlot(playerIndex);
            duration = FloatUtil.RandomRange(passMoveMin, passMoveMax, false);
            bool
                showFace = context.IsFaceUp(playerIndex);
            // The local seat's passed card shows its face outside the Standard game type.
            if (playerIndex == context.LocalPlayerIndex && context.GetSession().GameType != GameContext.GameType2.Standard)
            {
                showFace = true;
            }
            deck.TransferCard(groups.Hand, groups.PassPile, (int)index.Value, showFace, duration, new CardsCore.Cards.MoveHandler(ArrangeHand), true);
            context.Redraw(false, true);
            return true;
        }
        /// <summary>
        /// Starts moving the seat's last passed card back into its hand. UndoLastPassedCard becomes
        /// 2, so OnHandArranged lowers the count instead of raising it; the count is not changed
        /// here. The card goes in at the same suit-and-rank position used for received cards, face
        /// up, over receiveDuration seconds.
        /// </summary>
        private bool UndoPassCard(sbyte playerIndex)
        {
            GameContext.PassingPlayerVars player;
            GameContext.PlayerCardGroups groups;
            CardsCore.CardBasic card;
            short? index;
            CardRules.GameState game = context.GetGameState();
            if (!game.Validate(true))
            {
                return false;
            }
            if (deck.IsLaneActive(playerIndex))
            {
                logger.Error(StringTable.GetAnimationBusyError());
                return false;
            }

            player = passing.Players[playerIndex];
            groups = context.Seats.Groups[playerIndex];
            // Asking for an undo with nothing passed logs an error and requests a resync.
            if (player.NumCardsPassed <= 0)
            {
                logger.Error(StringTable.GetNothingToUndoError());
                context.RequestResync();
                return false;
            }

            card = CardListUtil.GetAt(player.CardsToPass, player.NumCardsPassed - 1, true, true);
            if (card.IsEmpty())
            {
                return false;
            }
            index = groups.PassPile.IndexOf(card, true);
            if (!index.HasValue)
            {
                logger.Error(string.Format(StringTable.GetCardNotInPassPileFormat(), card, groups.PassPile, playerIndex, groups.PassPile));
                context.RequestResync();
                return false;
            }

            player.UndoLastPassedCard = 2;
            groups.Hand.Info.Align = CardsCore.CardGroup.AlignType.None;
            player.RearrageHandNum = playerIndex;

            int
                insertAt = -1;
            for (int c = 0; c < groups.Hand.Info.NumCards; c++)
            {
                CardsCore.Card handCard = groups.Hand.GetCard(c);
                CardsCore.Card passedCard = groups.PassPile.Last(true);
                if (handCard != null && passedCard != null)
                {
                    if ((sbyte)passedCard.Suit < (sbyte)handCard.Suit || (passedCard.Suit == handCard.Suit && (sbyte)passedCard.Rank > (sbyte)handCard.Rank))
                    {
                        insertAt = c;
                        c = 17;
                    }
                }
            }

            if (insertAt < 0)
            {
                insertAt = groups.Hand.Count();
            }

            deck.SetActiveSlot(playerIndex);
            FloatUtil.RandomRange(passMoveMin, passMoveMax, false);
            deck.MoveCard(groups.PassPile, groups.PassPile.Count() - 1, groups.Hand, insertAt, true, receiveDuration, new CardsCore.Cards.MoveHandler(ArrangeHand));
            context.Redraw(false, true);
            return true;
        }

        /// <summary>
        /// Lays out the hand whose move just ended. It is the move callback for passes and undos,
        /// and the sort step also calls it. The hand comes from RearrageHandNum, set by whoever
        /// started the move, while playerIndex picks the animation lane. It sets the lift of every
        /// card in all four piles of every seat to zero, chooses a layout, and runs ArrangeGroup
        /// with OnHandArranged as its callback.
        /// </summary>
        internal void ArrangeHand(int playerIndex)
        {
            ref CardRules.GameState game = ref context.GetGameState();
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return;
            }
            if (playerIndex < 0 || playerIndex >= game.SeatCount)
            {
                logger.Error(StringTable.GetInvalidPlayerError() + playerIndex);
                return;
            }
            GameContext.PassingPlayerVars player = passing.Players[playerIndex];
            if (player.RearrageHandNum < 0 || player.RearrageHandNum >= game.SeatCount)
            {
                logger.Error(StringTable.GetInvalidArrangeHandError() + player.RearrageHandNum);
                return;
            }
            LogPassMessage(string.Format(StringTable.GetArrangingHandFormat(), playerIndex), player.RearrageHandNum, 2);
            CardsCore.CardGroup hand = context.Seats.Groups[player.RearrageHandNum].Hand;
            context.GetSession().Players[player.RearrageHandNum].SplitHandForAnimCardNum = -1;
            for (int p = 0; p < game.SeatCount; p++)
            {
                foreach (CardsCore.Card card in context.Seats.Groups[p].Hand.Cards)
                {
                    card.SetLift(0);
                }
                foreach (CardsCore.Card card in context.Seats.Groups[p].PassPile.Cards)
                {
                    card.SetLift(0);
                }
                foreach (CardsCore.Card card in context.Seats.Groups[p].TrickPile.Cards)
                {
                    card.SetLift(0);
                }
                foreach (CardsCore.Card card in context.Seats.Groups[p].ScorePile.Cards)
                {
                    card.SetLift(0);
                }
            }
            // The local seat, unless observing, gets a centred row with a fan spread from
            // GetFanSpread for its card count. Other hands use the fan layout when UseFan is set.
            if (player.RearrageHandNum == context.LocalPlayerIndex && !context.IsObserving())
            {
                hand.Info.Align = CardsCore.CardGroup.AlignType.HorzFromCenter;
            }
            else
            {
                if (context.UseFan)
                {
                    hand.Info.Align = CardsCore.CardGroup.AlignType.HorzSpreadFan2;
                }
                else
                {
                    hand.Info.Align = CardsCore.CardGroup.AlignType.HorzFromCenter;
                }
            }
            deck.SetActiveSlot(playerIndex);
            if (player.RearrageHandNum == context.LocalPlayerIndex && !context.IsObserving())
            {
                LogPassMessage(StringTable.GetArrangingLocalHandMessage(), player.RearrageHandNum, 2);
                float spread = context.GetFanSpread(context.Seats.Groups[player.RearrageHandNum].Hand.Info.NumCards);
                deck.ArrangeGroup(hand, arrangeDuration, 0, new CardsCore.Cards.MoveHandler(OnHandArranged), false, true, spread, 0,
                    spread, 0);
            }
            else
            {
                deck.ArrangeGroup(hand, arrangeDuration, 0, new CardsCore.Cards.MoveHandler(OnHandArranged), false, false, 0, 0, 0, 0);
            }
            if (deck.IsLaneActive(playerIndex))
            {
                context.Redraw(false, false);
            }
            // In the Playing state, the seat's play is resumed once its hand layout has started.
            if (context.GetSession().State == GameContext.GameState.Playing)
            {
                context.Play.ResumePlayer(playerIndex);
            }
        }
        /// <summary>
        /// Runs when a hand layout finishes and applies what the finished move meant. In the
        /// session Passing state and the Passing phase, it lowers the owner's count after an undo
        /// or raises it after a pass. It reactivates the hand while cards remain to pass (the local
        /// hand stays active even at full count) and moves an animating AI seat to Checking. In the
        /// Reveal phase, it moves the seat's reveal stage on by one.
        /// </summary>
        private void OnHandArranged(int playerIndex)
        {
            ref CardRules.GameState game = ref context.GetGameState();
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return;
            }
            if (playerIndex < 0 || playerIndex >= game.SeatCount)
            {
                logger.Error(StringTable.GetInvalidPlayerError() + playerIndex);
                return;
            }
            GameContext.PassingPlayerVars player = passing.Players[playerIndex];
            if (player.RearrageHandNum < 0 || player.RearrageHandNum >= game.SeatCount)
            {
                logger.Error(StringTable.GetInvalidArrangeHandError() + player.RearrageHandNum);
                return;
            }
            LogPassMessage(string.Format(StringTable.GetHandArrangedFormat(), player.RearrageHandNum), player.RearrageHandNum, 2);

            if (context.GetSession().State == GameContext.GameState.Passing)
            {
                GameContext.PassingPlayerVars owner = passing.Players[player.RearrageHandNum];
                ref CardRules.PlayerState state = ref game.Players[player.RearrageHandNum];
                if (passing.State == PassingPhase.Passing)
                {
                    // Example: two cards passed with an undo move running (flag 2) leaves one card
                    // passed, the flag at 0, and the pass marked unsent so the next update tells
                    // the server.
                    if (owner.UndoLastPassedCard == 2 && owner.NumCardsPassed > 0)
                    {
                        owner.NumCardsPassed--;
                        owner.UndoLastPassedCard = 0;
                        owner.NeedToSendCardsToServer = (BoolOneByte)true;
                        LogPassMessage(StringTable.GetPlayerPassPrefix() + player.RearrageHandNum + StringTable.GetUndoCountLabel() +
                            owner.NumCardsPassed + StringTable.GetString39(),
                            player.RearrageHandNum, 2);

                    }
                    else if (owner.UndoLastPassedCard != 2 && owner.NumCardsPassed < game.Declarer)
                    {
                        // A forward pass landed (a take-back asked for meanwhile runs once the lanes are free). The count never rises above game.Declarer.
                        owner.NumCardsPassed++;
                        LogPassMessage(StringTable.GetPlayerPassPrefix() + player.RearrageHandNum + StringTable.GetPassCountLabel() +
                            owner.NumCardsPassed + StringTable.GetString39(),
                            player.RearrageHandNum, 2);
                    }
                    else
                    {
                        logger.Error(StringTable.GetUnexpectedUndoPrefix() + owner.UndoLastPassedCard +
                            StringTable.GetPassedCountLabel() + owner.NumCardsPassed + StringTable.GetClosingText());


                    }
                    if (owner.NumCardsPassed < game.Declarer)
                    {
                        context.ActivateHand(player.RearrageHandNum);
                    }
                    else if (player.RearrageHandNum == context.LocalPlayerIndex)
                    {
                        context.ActivateHand(player.RearrageHandNum);
                    }
                    else
                    {
                        context.DeactivateHand(player.RearrageHandNum);
                    }
                    if (state.Kind == CardRules.GroupKind.First && owner.CompState == GameContext.AiPassState.Animating)
                    {
                        owner.CompState = GameContext.AiPassState.Checking;
                    }
                }
                else if (passing.State == PassingPhase.Reveal)
                {
                    LogPassMessage(StringTable.GetRevealStepMessage(), player.RearrageHandNum, 1);
                    // Adds one to the seat's current reveal stage, which relies on the declared
                    // order of PlayerPassState.
                    SetPassState((sbyte)playerIndex, player.PassState + 1);
                }
                else if (passing.State != PassingPhase.Sorting)
                {
                    logger.Error(StringTable.GetUnexpectedPhasePrefix() + passing.State);
                }
            }
            else if (context.GetSession().State != GameContext.GameState.Playing)
            {
                logger.Error(StringTable.GetUnexpectedGameStatePrefix() + context.GetSession().State);
            }
            // On touch devices, the hint is refreshed after the local hand settles while its
            // received pile holds at most one card.
            if (AppEnvironment.IsTouchDevice() && player.RearrageHandNum == context.LocalPlayerIndex && context.Seats.Groups[context.LocalPlayerIndex].ReceivedPile.Count() <= 1)
            {
                context.RefreshHint();
            }
            table.OnIdle();
        }

        /// <summary>
        /// Starts moving a seat's whole pass pile to the seat named by its entry's Suit. Receivers
        /// whose Kind casts to 0 get the cards in their received pile; other receivers get them
        /// directly in their hand. It fails when validation fails, the lane is busy, the target
        /// seat is out of range or the pass pile is empty. RearrageHandNum is set to the receiver,
        /// so a later arrange acts on that hand.
        /// </summary>
        private bool DeliverPassedCards(sbyte playerIndex)
        {
            ref CardRules.GameState game = ref context.GetGameState();
            GameContext.PassingPlayerVars player;
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return false;
            }
            if (deck.IsLaneActive(playerIndex))
            {
                logger.Error(StringTable.GetAnimationBusyError());
                return false;
            }
            player = passing.Players[playerIndex];
            ref CardRules.TrickEntry entry = ref game.Bids.Entries[playerIndex];
            CardsCore.CardGroup passPile = context.Seats.Groups[playerIndex].PassPile;
            CardsCore.CardGroup target;
            if (entry.Suit < 0 || entry.Suit >= game.SeatCount)
            {
                logger.Error(StringTable.GetInvalidPassTargetPrefix() + entry.Suit);
                return false;
            }
            bool toReceivedPile;
            if ((sbyte)game.Players[entry.Suit].Kind == 0)
            {
                target = context.Seats.Groups[entry.Suit].ReceivedPile;
                toReceivedPile = true;
            }
            else
            {
                target = context.Seats.Groups[entry.Suit].Hand;
                toReceivedPile = false;
            }

            if (passPile.Info.NumCards <= 0)
            {
                logger.Error(StringTable.GetNoCardsToDeliverError());
                return false;
            }
            if (!toReceivedPile)
            {
                target.Reserve(target.Info.NumCards);
                target.Info.Align = CardsCore.CardGroup.AlignType.None;
            }
            player.RearrageHandNum = entry.Suit;
            deck.SetActiveSlot(playerIndex);
            bool showFace;
            // Faces show when all faces are shown, when IsFaceUp says so for the sender, or when
            // the cards go to the local seat.
            if (context.ShowAllFaces)
            {
                showFace = true;
            }
            else
            {
                showFace = context.IsFaceUp(playerIndex);
                if (entry.Suit == context.LocalPlayerIndex)
                {
                    showFace = true;
                }
            }
            float duration = FloatUtil.RandomRange(deliverMin, deliverMax, false);
            passPile.Select(-1, false, 0, 0, 0, 0, false);
            deck.TransferCards(passPile.Info.NumCards, passPile.Info.NumCards, 2, passPile, target, showFace, duration, null, true);
            // For the local receiver, each sprite in the sender's lane has its source card raised
            // three units from its rest position, the same offset used for hover.
            if (entry.Suit == context.LocalPlayerIndex)
            {
                CardsCore.Cards.CardPile pile = deck.Lanes[playerIndex];
                for (int s = 0; s < pile.Capacity(); s++)
                {
                    CardsCore.Cards.CardSprite sprite = pile.Sprites[s];
                    RaiseCard(sprite.SourceCard, sprite.SourceCard.RestPosition);
                }
            }
            context.Redraw(false, true);
            return true;
        }

        /// <summary>
        /// On pointer devices, keeps hover tracking running during Passing while the local seat may
        /// still pass. It acts only when interaction is allowed, the local lane is idle, no undo is
        /// pending, and both the pass pile and the passed count are below game.Declarer. On touch
        /// devices, HandleCardClick updates hover instead.
        /// </summary>
        public void AutoUndoPass()
        {
            if (!context.CanInteract(true))
            {
                return;
            }
            ref CardRules.GameState game = ref context.GetGameState();
            if (context.LocalPlayerIndex < 0)
            {
                return;
            }
            if (deck.IsLaneActive(context.LocalPlayerIndex))
            {
                return;
            }

            if (passing.State == PassingPhase.Passing)
            {
                if (context.Seats.Groups[context.LocalPlayerIndex].PassPile.Info.NumCards >= game.Declarer)
                {
                    return;
                }

                if (!AppEnvironment.IsTouchDevice() && passing.Players[context.LocalPlayerIndex].UndoLastPassedCard == 0 && passing.Players[context.LocalPlayerIndex].NumCardsPassed < game.Declarer)
                {
                    UpdateHoverCard();
                }
            }
        }
        /// <summary>
        /// Tracks which local hand card is under the pointer and keeps it raised. Each call first
        /// puts the previously hovered card back at its saved position. It then raises the same
        /// card again, or saves and raises a newly hovered card, or clears the hover. A change of
        /// hovered card records an action time on the table.
        /// </summary>
        public void UpdateHoverCard()
        {
            CardRules.GameState game = context.GetGameState();
            if (!game.Validate(true))
            {
                return;
            }

            CardsCore.CardGroup cardGroup = context.Seats.Groups[context.LocalPlayerIndex].Hand;
            sbyte
                hoverCard = passing.HoverCard;

            bool wasHoveringCardButNowHoveringOutsidegroup = false;
            // If the pointer's card is still the earlier hovered card, that card stays raised even
            // when GetHoveredIndex finds no card in the group.
            if (passing.HoverCard >= 0 && cardGroup.Cards[passing.HoverCard].Matches(context.PointerCard))
            {
                wasHoveringCardButNowHoveringOutsidegroup = true;
            }
            if (passing.HoverCard >= 0)
            {
                RestoreCardPosition(cardGroup.Cards[passing.HoverCard], passing.SaveHoverCardPos);
            }

            sbyte
                hoverNow = context.GetHoveredIndex(cardGroup);
            if ((hoverNow >= 0 && hoverNow == passing.HoverCard) || ((hoverNow < 0) & wasHoveringCardButNowHoveringOutsidegroup))
            {
                //. Still hovering over the earlier card
                RaiseCard(cardGroup.Cards[passing.HoverCard], passing.SaveHoverCardPos);
            }
            else if (hoverNow < 0)
            {
                //. Not hovering over any card
                passing.HoverCard = -1;
            }
            else
            {
                //. Hovering over a new card, save its position and raise it
                passing.HoverCard = hoverNow;
                CardsCore.Card cardHoveredOver = cardGroup.Cards[passing.HoverCard];
                passing.SaveHoverCardPos = cardHoveredOver.Position;
                RaiseCard(cardGroup.Cards[passing.HoverCard], passing.SaveHoverCardPos);
            }
            if (passing.HoverCard != hoverCard)
            {
                table.RecordActionTime();
            }
        }
        /// <summary>
        /// Draws the card three units along its own up direction from the saved position, so a
        /// rotated card rises along its tilt. Example: rotation 0 gives an offset of (0, 3);
        /// rotation π/2 gives (-3, 0).
        /// </summary>
        private void RaiseCard(CardsCore.Card card, in Vector3 savedPos)
        {
            if (card == null)
            {
                return;
            }
            float offsetX = -(float)Math.Sin(card.Rotation.Z) * 3f;
            float offsetY = (float)Math.Cos(card.Rotation.Z) * 3f;
            card.SetPosition(savedPos.X + offsetX, savedPos.Y + offsetY, savedPos.Z, true, false);
        }
        private void RestoreCardPosition(CardsCore.Card card, in Vector3 savedPos)
        {
            if (card == null)
            {
                return;
            }

            card.SetPosition(savedPos.X, savedPos.Y, savedPos.Z, true, false);
        }
        /// <summary>
        /// Handles a release of button 0 for the local seat and returns true when the click was
        /// used. During Passing, it cancels a pending tap, updates hover on touch, and passes the
        /// hovered card at once or 0.70 s later in tap mode 1. With no hovered card, it asks for an
        /// undo when the pointer is on the pass pile. During Reveal, it confirms the received cards
        /// once the local seat is Acknowledged and its lane is idle.
        /// </summary>
        public bool HandleCardClick(sbyte button, bool released, bool skipHover = false)
        {
            if (!released || button != 0)
            {
                return false;
            }
            ref CardRules.GameState game = ref context.GetGameState();
            GameContext.PassingPlayerVars player;
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return false;
            }
            if (!context.IsLocallyControlled(context.LocalPlayerIndex))
            {
                logger.Error(StringTable.GetNotLocalPlayerError());
                return false;
            }
            player = passing.Players[context.LocalPlayerIndex];
            if (passing.State == PassingPhase.Passing)
            {
                table.RecordActionTime();
                // A tap while another tap is pending only cancels the pending one.
                if (AppEnvironment.IsTouchDevice() && pendingTapCard >= 0)
                {
                    pendingTapCard = -1;
                    pendingTapTime = 0;
                    if (passing.HoverCard >= 0)
                    {
                        context.Input.CancelPress();
                    }
                    return true;
                }
                if (AppEnvironment.IsTouchDevice() && !skipHover)
                {
                    sbyte previousHover = passing.HoverCard;
                    if (player.UndoLastPassedCard == 0 && passing.Players[context.LocalPlayerIndex].NumCardsPassed < game.Declarer)
                    {
                        UpdateHoverCard();
                    }
                    // In tap mode 2, a tap that changes the hovered card only selects it and the
                    // click is consumed. A following tap on the same card passes it.
                    if (table.GetRoundData(true).Options.TapMode == 2 && passing.HoverCard != previousHover)
                    {
                        return true;
                    }
                }
                if (passing.HoverCard >= 0)
                {
                    if (AppEnvironment.IsTouchDevice() && table.GetRoundData(true).Options.TapMode == 1 && !skipHover)
                    {
                        pendingTapCard = passing.HoverCard;
                        // Example: a tap at device time 50.0 passes the card at 50.7 if it is
                        // still hovered then.
                        pendingTapTime = device.TotalSeconds + 0.70;
                    }
                    else
                    {
                        PassHoveredCard();
                    }
                    return true;
                }
                // An undo request is only recorded here. UpdatePlayerPassing acts on it once every
                // lane is idle.
                if (player.UndoLastPassedCard == 0 && player.NumCardsPassed > 0)
                {
                    CardsCore.CardGroup passPile = context.Seats.Groups[context.LocalPlayerIndex].PassPile;
                    if (context.GetHoveredIndex(passPile) >= 0)
                    {
                        LogPassMessage(StringTable.GetUndoRequestedMessage(), context.LocalPlayerIndex);
                        player.UndoLastPassedCard = 1;
                    }
                }
            }
            else if (passing.State == PassingPhase.Reveal)
            {
                GameContext.PassingPlayerVars localPlayer = passing.Players[context.LocalPlayerIndex];
                if (!deck.IsLaneActive(context.LocalPlayerIndex) && localPlayer.PassState == PlayerPassState.Acknowledged)
                {
                    table.RecordActionTime();
                    context.DeactivateHand(context.LocalPlayerIndex);
                    SetPassState(context.LocalPlayerIndex, PlayerPassState.Confirming);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Passes the hovered local card when every guard holds: a valid state, the Passing phase,
        /// a local seat, no pending undo, an idle lane, fewer than game.Declarer cards in the pass
        /// pile and a valid slot at the current count. The card is copied into that slot, flagged
        /// unsent, and its move is started. The hand stays inactive until OnHandArranged
        /// reactivates it.
        /// </summary>
        private bool PassHoveredCard()
        {
            ref CardRules.GameState game = ref context.GetGameState();
            GameContext.PassingPlayerVars player;
            CardsCore.CardGroup hand;
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return false;
            }
            if (passing.HoverCard < 0)
            {
                return false;
            }
            if (passing.State != PassingPhase.Passing)
            {
                return false;
            }
            if (context.LocalPlayerIndex < 0)
            {
                return false;
            }
            player = passing.Players[context.LocalPlayerIndex];
            hand = context.Seats.Groups[context.LocalPlayerIndex].Hand;
            if (player.UndoLastPassedCard != 0)
            {
                return false;
            }
            if (deck.IsLaneActive(context.LocalPlayerIndex))
            {
                return false;
            }
            if (context.Seats.Groups[context.LocalPlayerIndex].PassPile.Info.NumCards >= game.Declarer)
            {
                return false;
            }
            if (!CardListUtil.HasIndex(player.CardsToPass, player.NumCardsPassed, true, true))
            {
                logger.Error(StringTable.GetPassSlotInvalidError());
                return false;
            }
            if (!player.CardsToPass[player.NumCardsPassed].CopyFrom(CardListUtil.GetAt(hand.Cards, passing.HoverCard, true, true)))
            {
                logger.Error(StringTable.GetCopyCardFailedError());
                return false;
            }
            player.NeedToSendCardsToServer = (BoolOneByte)true;
            player.CompState++;
            AnimatePassCard(context.LocalPlayerIndex);
            context.DeactivateHand(context.LocalPlayerIndex);
            // Starts the two-second wait that UpdatePlayerPassing requires before the round may
            // move to Reveal.
            revealAt = device.TotalSeconds + 2;
            passing.HoverCard = -1;
            // On the first local pass, every locally controlled AI seat whose turnStart is below
            // now plus 0.5 s has it pushed back by half a second. Example: turnStart 9.0 at device
            // time 10.0 becomes 9.5, moving its think deadline 0.5 s later.
            if (player.NumCardsPassed == 0)
            {
                for (sbyte p = 0; p < game.SeatCount; p++)
                {
                    if (game.Players[p].Kind == CardRules.GroupKind.First && context.IsLocallyControlled(p))
                    {
                        if (turnStart[p] < device.TotalSeconds + 0.5)
                        {
                            turnStart[p] += 0.5;
                        }
                    }
                }
            }
            return true;
        }
        public bool IsPassingAllowed(int playerIndex)
        {
            return false;
        }
        /// <summary>
        /// Returns the hovered card to its saved position and forgets it. Does nothing when no card
        /// is hovered.
        /// </summary>
        public void ClearHoverCard()
        {
            if (passing.HoverCard < 0)
            {
                return;
            }
            CardsCore.CardGroup hand = context.Seats.Groups[context.LocalPlayerIndex].Hand;
            RestoreCardPosition(hand.Cards[passing.HoverCard], passing.SaveHoverCardPos);
            passing.HoverCard = -1;
        }
        public void CancelPress() => ClearHoverCard();
        public void E() => ClearHoverCard();
        public void D() => UpdateHoverCard();
        internal void a(int playerIndex) => ArrangeHand(playerIndex);
        /// <summary>
        /// Reconciles a server report of one seat's hand (Source) and pass pile (Destination), the
        /// seat given by msg.Mode. It refuses, returning false, when validation fails or the seat
        /// is out of range. It also refuses when trump is below 2, answering with a group-kind 1
        /// status carrying First = 2. A session state whose numeric value is below 3 is refused
        /// too, with a resync request when the state is Waiting. A mismatch overwrites the local
        /// groups. A match with passed cards re-sends them and returns true only if that send
        /// works.
        /// </summary>
        public bool ApplyPassMessage(in CardGroupCodes.Link msg)
        {
            ref CardRules.GameState game = ref context.GetGameState();
            GameContext.PassingPlayerVars player;
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true))
            {
                return false;
            }
            if (msg.Mode < 0 || msg.Mode >= game.SeatCount)
            {
                logger.Error(StringTable.GetInvalidSenderPrefix() + msg.Mode + StringTable.GetString39());
                return false;
            }
            if ((sbyte)game.Trump < 2)
            {
                logger.Warning(StringTable.GetTrumpNotReadyPrefix() + game.Trump + StringTable.GetString39());
                CardGroupCodes.SlotPair status = new CardGroupCodes.SlotPair();
                status.First = 2;
                if (context.IsLocallyControlled(context.LocalPlayerIndex))
                {
                    context.GetChannel(context.LocalPlayerIndex)?.Send((CardGroupCodes.GroupKind)1, status);
                }
                return false;
            }
            if ((int)context.GetSession().State < 3)
            {
                logger.Warning(StringTable.GetGameNotReadyPrefix() + context.GetSession().State + StringTable.GetString36());
                if (context.GetSession().State == GameContext.GameState.Waiting)
                {
                    logger.Warning(StringTable.GetResyncingMessage());
                    context.RequestResync();
                }
                return false;
            }

            player = passing.Players[msg.Mode];
            // The comparison runs at most twice. The first pass builds both card lists and compares
            // them without logging or repairing anything. Only when it finds a mismatch does the
            // second pass run: it opens the log, recomputes and reports the differences and
            // overwrites local groups with the server's.
            for (sbyte pass = 0; pass < 2; pass++)
            {
                if (pass == 1)
                {
                    context.ShowLog();
                }
                CardsCore.CardBasicGroup
                    serverCards = new CardsCore.CardBasicGroup(msg.Source.Count() + msg.Destination.Count(), null, false);
                int k;
                for (k = 0; k < msg.Source.Count(); k++)
                {
                    serverCards.Add(msg.Source.Cards[k], false);
                }
                for (k = 0; k < msg.Destination.Count(); k++)
                {
                    serverCards.Add(msg.Destination.Cards[k], false);
                }
                CardsCore.CardGroup
                    hand = context.Seats.Groups[msg.Mode].Hand;
                CardsCore.CardGroup
                    passPile = context.Seats.Groups[msg.Mode].PassPile;
                CardsCore.CardBasicGroup
                    localCards = new CardsCore.CardBasicGroup(hand.Count() + passPile.Count(), null, false);
                for (k = 0; k < hand.Count(); k++)
                {
                    localCards.AddCard(hand.GetCard(k));
                }
                for (k = 0; k < passPile.Count(); k++)
                {
                    localCards.AddCard(passPile.GetCard(k));
                }
                bool matches = true;
                // Card counts must be equal. Then every local card must appear among the server
                // cards, and every server card among the local ones.
                if (localCards.NumCards != serverCards.NumCards)
                {
                    if (pass == 1)
                    {
                        logger.Error(StringTable.GetCardCountMismatchPrefix() + localCards.NumCards + StringTable.GetVersusLabel() + serverCards.NumCards + StringTable.GetString316());
                    }
                    matches = false;
                }
                else
                {
                    for (int m = 0; m < localCards.NumCards; m++)
                    {
                        if (!serverCards.Contains(localCards[m]))
                        {
                            // In the report pass, only the first local card absent from the server
                            // list is logged, since matches turns false after it. Absent server
                            // cards are logged only once a difference is already known.
                            if (pass == 1 & matches)
                            {
                                logger.Error(string.Format(StringTable.GetMissingServerCardFormat(), m, localCards[m]));
                            }
                            matches = false;
                        }
                    }
                    for (int n = 0; n < serverCards.NumCards; n++)
                    {
                        if (!localCards.Contains(serverCards[n]))
                        {
                            if (pass == 1 && !matches)
                            {
                                logger.Error(string.Format(StringTable.GetMissingLocalCardFormat(), n, serverCards[n]));
                            }
                            matches = false;
                        }
                    }
                }
                if (!matches && pass == 1)
                {
                    bool isLocal;
                    if (msg.Mode == context.LocalPlayerIndex)
                    {
                        isLocal = true;
                    }
                    else
                    {
                        isLocal = false;
                    }
                    // The server's hand and pass pile overwrite the local groups; the hand is
                    // treated as local when the report is about the local seat. The server's pass
                    // cards are also copied into whichever CardsToPass slots exist.
                    GameContext.SyncGroup(hand, msg.Source.Cards, isLocal);
                    GameContext.SyncGroup(passPile, msg.Destination.Cards, false);
                    for (int n = 0; n < msg.Destination.Cards.NumCards; n++)
                    {
                        if (CardListUtil.HasIndex(player.CardsToPass, n, true, true))
                        {
                            player.CardsToPass[n] = msg.Destination.Cards[n];
                        }
                    }
                    logger.Error(StringTable.GetHandMismatchPrefix() + mismatchCount + StringTable.GetRetrySuffix());
                    mismatchCount++;
                    // A second mismatch since the last resync request asks for a fresh resync and
                    // resets the count.
                    if (mismatchCount >= 2)
                    {
                        mismatchCount = 0;
                        context.RequestResync();
                    }
                    return false;
                }
                if (matches)
                {
                    break;
                }
            }
            // If cards are passed, a matching report leads to the local choice being sent again.
            // With none passed, the report only produces warnings and false. For the local seat in
            // the session Passing state, a phase already at Sorting or Done is sent back to
            // Reveal.
            if (player.NumCardsPassed > 0)
            {
                if (!SendPassedCards(msg.Mode, null))
                {
                    return false;
                }
            }
            else
            {
                if (msg.Mode == context.LocalPlayerIndex)
                {
                    if (context.GetSession().State == GameContext.GameState.Passing)
                    {
                        logger.Warning(StringTable.GetLocalNoPassPrefix() + msg.Mode + StringTable.GetNoCardsPassedSuffix());
                        if (passing.State >= PassingPhase.Sorting)
                        {
                            logger.Warning(StringTable.GetSwitchingToRevealMessage());
                            passing.State = PassingPhase.Reveal;
                        }
                    }
                }
                else
                {
                    logger.Warning(StringTable.GetPlayerStatePrefix() + msg.Mode + StringTable.GetRemoteNoCardsSuffix());
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Tracks how long the local seat has taken to pass and returns true only on a timeout. A
        /// reset call zeroes the timer, and the first later call starts it. After that, it returns
        /// false once the server entry shows the full count. Otherwise it is true after 60 s while
        /// the HUD reports idle, or 120 s while it reports away; with no HUD it never times out.
        /// Example: started at 100.0, idle and checked at 165.0, 65 s have elapsed, so it returns
        /// true.
        /// </summary>
        public bool CheckPassTimeout(bool reset)
        {
            if (reset)
            {
                LogPassMessage(StringTable.GetTimerResetMessage(), context.LocalPlayerIndex, 2);
                timeoutStart = 0;
                return false;
            }
            if (timeoutStart == 0)
            {
                LogPassMessage(StringTable.GetTimerStartedMessage(), context.LocalPlayerIndex, 2);
                timeoutStart = device.TotalSeconds;
                return false;
            }
            ref CardRules.GameState game = ref context.GetGameState();
            CardRules.GameState snapshot = game;
            if (!snapshot.Validate(true) || context.LocalPlayerIndex < 0)
            {
                logger.ReportException(null);
                return false;
            }
            if (game.Bids.Entries[context.LocalPlayerIndex].Count >= game.Declarer)
            {
                LogPassMessage(StringTable.GetAlreadyPassedMessage(), context.LocalPlayerIndex, 2);

                return false;
            }
            double elapsed = device.TotalSeconds - timeoutStart;
            LogPassMessage(string.Format(StringTable.GetElapsedFormat(), elapsed), context.LocalPlayerIndex, 2);
            IdleTracker idleTracker = table.GetHud();
            if (idleTracker != null)
            {
                if (idleTracker.IsIdle() && elapsed >= IdleTimeoutSeconds)
                {
                    return true;
                }
                if (idleTracker.IsAway() && elapsed >= AwayTimeoutSeconds)
                {
                    return true;
                }
            }

            
            return false;
        }
        /// <summary>
        /// Writes the message to the trace log only when the debug level is at least the given
        /// level, which defaults to 1.
        /// </summary>
        public void LogPassMessage(string message, sbyte playerIndex, int level = 1)
        {
            if (context.Debug.Level >= level)
            {
                logger.Trace(message);
            }
        }
        #endregion // Public

        #endregion // Methods
    }
}
