/*
 * Drives the client's pregame flow around one PendingAction. TryBeginAction checks a board, builds
 * the PendingAction and sets the refresh flag; a later ProcessPending call runs that player
 * refresh once the local board and rules allow it. A phase counter (0, 1, 2) is raised by
 * AdvancePhase against a deadline of PhaseDelay past a clock value read from the table.
 * ProcessPending drops the pending action and resets the counter once it reaches 2. Many other
 * public methods forward to the PendingAction, usually logging and returning 0, false or null when
 * none exists.
 */
using App.Chat;
using App.Packing;
using StringResources;
using System;
using GameContext = CardGame2.HeartsRules;

namespace CardGame2
{
    /// <summary>
    /// Pregame state machine for clients.
    /// </summary>
    public class ActionManager
    {
        private readonly CardGame.TableController table;
        private readonly GameContext context;
        private readonly Logger2 logger;

        /// <summary>
        /// Indicates the need for a refresh of the PlayerState of all players.
        /// </summary>
        private bool refreshPending;
        /// <summary>
        /// The action being set up. TryBeginAction replaces it, and ClearPending or ProcessPending
        /// in phase 2 sets it back to null.
        /// </summary>
        public PendingAction pending;
        /// <summary>
        /// 0 is idle, 1 is waiting for phaseDeadline, and 2 means the deadline has passed. Only
        /// AdvancePhase raises it, and only ProcessPending and TryBeginAction put it back to 0.
        /// </summary>
        public sbyte phase;
        /// <summary>
        /// Set to table.A().yl plus PhaseDelay when phase enters 1, and reset to 0 with the phase.
        /// </summary>
        public double phaseDeadline;
        private const double PhaseDelay = 10;
        public ActionManager(GameContext lobby)
        {
            logger = lobby.aqG;
            context = lobby;
            table = context.A();
        }
        /// <summary>
        /// The refresh flag is cleared only inside the branch where the local board exists and the
        /// rules check passes. A refresh that cannot run yet is therefore tried again on the next
        /// call rather than dropped.
        /// </summary>
        public void ProcessPending()
        {
            if (pending != null)
            {
                pending.OnClosed();
                if (refreshPending)
                {
                    Board user = GetLocalBoard();
                    if (user != null && table.GetHeartsRules().A(false))
                    {
                        table.G().j().A(user);
                        ref CardRules.GameState state = ref table.GetHeartsRules().d();
                        sbyte userIndex = user.c();
                        // Three and four seats are handled. Every seat index below the local
                        // user's index gets a call, and only the table's last seat gets Bjy
                        // instead of BjY. For example, with four seats and userIndex 2, seats 0
                        // and 1 get BjY and seats 2 and 3 get nothing.
                        if (state.SeatCount == 3)
                        {
                            if (userIndex > 0) { user.B(0)?.A(Presenter.cmp.BjY); }
                            if (userIndex > 1) { user.B(1)?.A(Presenter.cmp.BjY); }
                            if (userIndex > 2) { user.B(2)?.A(Presenter.cmp.Bjy); }
                        }
                        else if (state.SeatCount == 4)
                        {
                            if (userIndex > 0) { user.B(0)?.A(Presenter.cmp.BjY); }
                            if (userIndex > 1) { user.B(1)?.A(Presenter.cmp.BjY); }
                            if (userIndex > 2) { user.B(2)?.A(Presenter.cmp.BjY); }
                            if (userIndex > 3) { user.B(3)?.A(Presenter.cmp.Bjy); }
                        }
                        else { logger.i(StringTable.GetString107() + state.SeatCount); }
                        // Like the block above, this reaches only seats below userIndex.
                        for (sbyte x = 0; x < state.SeatCount; x++)
                        {
                            if (userIndex > x)
                            {
                                if (x == user.D())
                                {
                                    user.B(x)?.B(1.2f);
                                }
                                else
                                {
                                    user.B(x)?.B(1.2f);
                                }
                            }
                        }
                        refreshPending = false;
                    }
                }
            }
            // Checked whether or not an action is pending. It clears the action, phase and
            // deadline together before calling into the table's interactions.
            if (phase == 2)
            {
                logger.H(String.Format(StringTable.Bep(), phase));
                pending = null;
                phase = 0;
                phaseDeadline = 0;
                table.GetInteractions().A(true, true);
            }
        }

        /// <summary>
        /// Rejects a null board, or one whose D() lies outside 0 to c()-1; the PendingAction
        /// constructor checks the same range again. The previous action and phase are dropped
        /// before the new one is built.
        /// </summary>
        public bool TryBeginAction(Board seatingPlan)
        {
            if (seatingPlan == null)
            {
                logger.i(StringTable.BeQ());
                return false;
            }
            if (seatingPlan.D() < 0 || seatingPlan.D() >= seatingPlan.c())
            {
                logger.i(String.Format(StringTable.Beq(), seatingPlan.D()));
                return false;
            }

            pending = null; phase = 0;
            pending = new PendingAction(table, this, seatingPlan);
            if (pending == null)
            {
                logger.i(StringTable.aVS());
                return false;
            }
            MarkActionQueued();
            // The table begins the online game of the board on the next frame.
            table.G().c().A(GameContext.Mode.Online, false, null, null);
            table.G().c().G();
            return true;
        }

        /// <summary>
        /// Marks the beginning of a loop to refresh the players.
        /// Call <see cref="ProcessPending"/> subsequently.
        /// </summary>
        internal void MarkActionQueued()
        {
            refreshPending = true;
        }

        Board GetLocalBoard()
        {
            var user = this.table.GetHud()?.H();
            return user;
        }

        public void OnUnitChanged(Board board)
        {
        }
        public void CommitTurn()
        {
            table.G().j().H();
        }

        public void ClearPending()
        {
            pending = null;
        }

        public bool HasPending()
        {
            if (pending != null) { return true; }

            return false;
        }

        /// <summary>
        /// Called from PendingAction.HandleCommand for codes 100–199 while the table phase is
        /// active. The first call arms the deadline: with table.A().yl at 50, phaseDeadline becomes
        /// 60. Later calls move to 2 only once that clock reaches 60, and calls in phase 2 change
        /// nothing.
        /// </summary>
        public void AdvancePhase()
        {
            if (phase == 0)
            {
                phase = 1;
                phaseDeadline = table.A().yl + PhaseDelay;
            }
            else if (phase == 1 && table.A().yl >= phaseDeadline)
            {
                phase = 2;
            }
        }

        /// <summary>
        /// Works on the local HUD board and passes -1 for both sbyte arguments.
        /// </summary>
        public bool SendMessage(bool isready, string playname)
        {
            Board board = null;
            if (table.GetHud() != null) { board = table.GetHud().H(); }
            if (board == null)
            {
                logger.i(StringTable.BeQ());
                return false;
            }
            return board.A(isready, (sbyte)(-1), (sbyte)(-1), playname);
        }

        /// <summary>
        /// Returns 0 both when nothing is pending and when the pending seat count is not positive.
        /// </summary>
        public int GetPendingSlots()
        {
            if (pending == null)
            {
                logger.i(StringTable.BeR());
                return 0;
            }
            else { return pending.GetSlotCount(); }
        }

        public bool TrySelectSlot(sbyte remotePos)
        {
            if (pending == null)
            {
                logger.i(StringTable.BeR());
                return false;
            }
            return pending.TryUseSlot(remotePos);
        }

        public int GetPendingTarget()
        {
            if (pending == null)
            {
                logger.i(StringTable.BeR());
                return 0;
            }
            return pending.GetSlotLimit();
        }

        public RecordSet.SampleBuffer GetPendingChoice()
        {
            if (pending == null)
            {
                logger.i(StringTable.BeR());
                return null;
            }
            return pending.GetPathChoice();
        }

        /// <summary>
        /// 0 is also a valid slot, so the value alone does not tell a missing action apart from
        /// slot 0.
        /// </summary>
        public sbyte GetPendingStatus()
        {
            if (pending == null)
            {
                logger.i(StringTable.BeR());
                return 0;
            }
            return pending.GetSelectedSlot();
        }

        /// <summary>
        /// No pending action counts as not locked.
        /// </summary>
        public bool IsPendingReady() => (pending == null) ? false : pending.IsLocked();

        /// <summary>
        /// Returns null without logging, unlike the getters around it.
        /// </summary>
        public TextLine GetPendingLabel(bool surName, int position)
        {
            return (pending == null) ? null : pending.GetLabelAt(surName, position);
        }

        /// <summary>
        /// Does nothing and logs nothing when no action is pending.
        /// </summary>
        public void SetPendingLabel(int position, Serializer2.Notice names)
        {
            if (pending == null)
            {
                return;
            }
            pending.SetLabelAt(position, names);
        }

        public Board GetPendingUnit()
        {
            if (pending == null)
            {
                logger.i(StringTable.BeR());
                return null;
            }
            return pending.GetUnit();
        }

        /// <summary>
        /// With no pending action, readiness comes from the local HUD board. With one, the selected
        /// slot must equal the current slot.
        /// </summary>
        public bool IsReadyToAct()
        {
            if (pending == null)
            {
                var humanuser = GetLocalBoard();
                if (humanuser == null) { return false; }
                else { return humanuser.b(); }
            }
            return pending.IsConfirmed();
        }

        public void FlushActions()
        {
            table.G().j().g();
        }

        public bool TryMoveTo(Serializer2.Destination card)
        {
            if (pending == null) { logger.i(StringTable.BeR()); return false; }

            return pending.TryPlaceAt(card);
        }
        public bool TryAssignTarget(sbyte player, Serializer2.Destination card)
        {
            if (pending == null) { logger.i(StringTable.BeR()); return false; }

            return pending.TryPlaceSlot(player, card);
        }

        /// <summary>
        /// Used by PendingAction.HandleCommand for remote group messages and carries the reporting
        /// seat. SendRawAction serves local messages, which have no seat.
        /// </summary>
        public bool SendAction(sbyte reporter, CardGroupCodes.GroupKind message, byte[] rMessage)
        {
            return table.GetHeartsRules().A(reporter, message, rMessage);
        }
        public bool SendRawAction(CardGroupCodes.GroupKind message, byte[] rMessage) => table.GetHeartsRules().A(message, rMessage);
    }
}
