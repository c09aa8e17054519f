/*
 * Takes a snapshot of one client's pregame seating from a Board and routes the board's messages.
 * The constructor passes OnBoardMessage to the board as a Board.ciq delegate and copies the
 * selected slot, current slot, seat count, game type and lock flag. It then fills per-seat entries
 * and name labels and reads a slot limit from a session built from table state. HandleCommand,
 * reached through OnBoardMessage, sorts each message by code: to the board, to the owning
 * ActionManager's phase timer, or back through ActionManager to the Hearts rules. Getters return
 * the snapshot and log, returning 0 or null, while a value is still unset.
 */
using App.Chat;
using App.Packing;
using StringResources;
using System;
using GameContext = CardGame2.HeartsRules;

namespace CardGame2
{
    /// <summary>
    /// Client PreGame state machine.
    /// </summary>
    public class PendingAction
    {
        private CardGame.TableController table;
        private ActionManager manager;
        private Board board;
        private Serializer2.GameType gameType;
        /// <summary>
        /// Copied from the board at construction, and decides whether name labels are filled there.
        /// </summary>
        private bool isLocked;
        private readonly Logger2 logger;
        /// <summary>
        /// Starts at -1 until the constructor copies the board's value. The getters treat any
        /// negative value as unset.
        /// </summary>
        private sbyte selectedSlot;
        private int currentSlot;
        /// <summary>
        /// Seat count copied at construction. Later bounds checks use it rather than the board's
        /// live count.
        /// </summary>
        private int slotCount;
        /// <summary>
        /// Read from session.Primary.Samples at index slotCount.
        /// </summary>
        private int slotLimit;
        private Dialogs.GameScreen.SessionState session;
        public ActionManager GetManager()
        {
            return manager;
        }
        public Serializer2.GameType GetGameType()
        {
            return gameType;
        }
        public bool IsLocked()
        {
            return isLocked;
        }
        public Board GetUnit()
        {
            return board;
        }
        public Dialogs.GameScreen.SessionState GetPathData()
        {
            return session;
        }
        /// <summary>
        /// Sized for four seats. The constructor's seat loop indexes these arrays up to the board's
        /// seat count, so that count must not exceed four.
        /// </summary>
        private SlotEntry[] entries = new SlotEntry[4];
        private TextLine[] firstLabels = new TextLine[4];
        private TextLine[] secondLabels = new TextLine[4];
        /// <summary>
        /// Defaults are set first and then overwritten from the board. All four entries are created
        /// up front, so a seat with no name entry still holds an empty SlotEntry.
        /// </summary>
        public PendingAction(CardGame.TableController cXInstance, ActionManager preGameStateInstance, Board seatingPlanInput)
        {
            logger = new Logger2(cXInstance.E() + StringTable.Ber(), new Logger2.LogFormatter(cXInstance.Game.A), StringTable.BeS());

            table = cXInstance; logger.B(table != null, StringTable.eB());
            manager = preGameStateInstance; logger.B(manager != null, StringTable.Bes());
            board = seatingPlanInput; logger.B(board != null, StringTable.BeQ());
            logger.B(seatingPlanInput.D() >= 0 && seatingPlanInput.D() < seatingPlanInput.c(), StringTable.BeT());

            selectedSlot = -1; currentSlot = -1; slotCount = 0; slotLimit = -1;
            for (int i = 0; i < 4; i++) { entries[i] = new SlotEntry(); }
            seatingPlanInput.A(new Board.ciq(OnBoardMessage), new Board.cir(CardGroupCodes.ToName));
            selectedSlot = seatingPlanInput.D();
            currentSlot = seatingPlanInput.C();
            slotCount = seatingPlanInput.c();
            gameType = seatingPlanInput.E();
            isLocked = seatingPlanInput.H();

            for (sbyte index = 0; index < seatingPlanInput.c(); index++)
            {
                var seatingNameEntry = seatingPlanInput.a(index);
                if (seatingNameEntry != null)
                {
                    entries[index] = new SlotEntry
                    {
                        Owner = seatingPlanInput.A(index),
                        UnitInfo = new Board.ciy(seatingNameEntry),
                        Target = new Board.cjn(seatingPlanInput.D(index))
                    };
                    // Names go into the two label arrays only for a locked plan. Otherwise both
                    // stay null until SetLabelAt fills them.
                    if (isLocked)
                    {
                        firstLabels[index] = new TextLine(NullSafeExtensions.GetFirstCode(seatingNameEntry.BfV).ToString());
                        secondLabels[index] = new TextLine(NullSafeExtensions.GetSecondCode(seatingNameEntry.BfV).ToString());
                    }
                    else
                    {
                        firstLabels[index] = null; secondLabels[index] = null;
                    }
                }
            }
            session = new Dialogs.GameScreen.SessionState(table.G().j().b());
            // For example, with three seats slotLimit becomes Samples[3] of the session's primary
            // buffer.
            slotLimit = session.Primary.Samples[slotCount];
        }
        /// <summary>
        /// True only when the selected slot equals the current slot. An unset selection is logged
        /// and gives false.
        /// </summary>
        public bool IsConfirmed()
        {
            if (selectedSlot < 0)
            {
                logger.i(StringTable.LR());
                return false;
            }

            if (selectedSlot == currentSlot) { return true; }
            return false;
        }
        public int GetSlotCount()
        {
            if (slotCount <= 0)
            {
                logger.i(StringTable.LR());
                return 0;
            }

            return slotCount;
        }
        /// <summary>
        /// Checks the seat against both the snapshot count and the board's live count. With
        /// slotCount 4 and a board now reporting 3, position 3 passes the first check and fails the
        /// second.
        /// </summary>
        public bool TryUseSlot(sbyte remotePos)
        {
            if (board == null || slotCount <= 0)
            {
                logger.i(StringTable.LR());
                return false;
            }
            if (remotePos < 0 || remotePos >= slotCount)
            {
                logger.i(String.Format(StringTable.Bet(), remotePos, slotCount));
                return false;
            }
            if (remotePos >= board.c())
            {
                logger.i(String.Format(StringTable.BeU(), remotePos));
                return false;
            }
            return board.H(remotePos);
        }
        public int GetSlotLimit()
        {
            if (slotLimit < 0)
            {
                logger.i(StringTable.LR());
                return 0;
            }
            return slotLimit;
        }
        public RecordSet.SampleBuffer GetPathChoice()
        {
            return session.Secondary;
        }
        public sbyte GetSelectedSlot()
        {
            if (selectedSlot < 0)
            {
                logger.i(StringTable.LR());
                return 0;
            }
            return selectedSlot;
        }
        public int GetCurrentSlot()
        {
            if (currentSlot < 0)
            {
                logger.i(StringTable.LR());
                return 0;
            }
            return currentSlot;
        }
        /// <summary>
        /// Needs the current slot to be set already (not negative) and the new position to lie
        /// within the board's live seat count.
        /// </summary>
        public bool TrySetCurrentSlot(int position)
        {
            if (board == null)
            {
                logger.S(null);
                return false;
            }
            if (currentSlot < 0)
            {
                logger.i(StringTable.Beu());
                return false;
            }
            if (position < 0 || position >= board.c())
            {
                logger.i(String.Format(StringTable.BeV(), position, board.c()));
                return false;
            }
            currentSlot = position;
            return true;
        }
        public string GetSlotLabel(int remotePos)
        {
            return CardListUtil.a(entries, remotePos).UnitInfo?.BfS;
        }
        /// <summary>
        /// isSurname false reads firstLabels and true reads secondLabels. A position at or past
        /// slotCount returns null with no log entry, while a negative position is logged.
        /// </summary>
        public TextLine GetLabelAt(bool isSurname, int position)
        {
            if (slotCount <= 0) {
                logger.i(StringTable.LR());
                return null;
            }
            if (position < 0)
            {
                logger.i(String.Format(StringTable.lV(), position));
                return null;
            }
            if (position >= slotCount) {  return null; }
            if (!isSurname) { return firstLabels[position]; }
            return secondLabels[position];
        }
        /// <summary>
        /// Replaces both labels for the seat whether or not the plan is locked. A null notice is
        /// logged and leaves the labels as they were.
        /// </summary>
        public void SetLabelAt(int position, Serializer2.Notice names)
        {
            if (slotCount <= 0)
            {
                logger.i(StringTable.LR());
                return;
            }
            if (position < 0)
            {
                logger.i(String.Format(StringTable.lV(), position));
                return;
            }
            if (names == null)
            {
                logger.i(StringTable.Bev());
                return;
            }
            if (position >= slotCount) {  return; }
            firstLabels[position] = new TextLine(names.Bdx.ToString());
            secondLabels[position] = new TextLine(names.BdY.ToString());
        }
        public void OnClosed()
        {

        }

        /// <summary>
        /// Needs a board and a selected slot. The extra log line is written only when
        /// RoundSettings.aOg is 2 or more.
        /// </summary>
        public bool TryPlaceAt(Serializer2.Destination card)
        {
            if (board == null || selectedSlot < 0)
            {
                logger.S(null);
                return false;
            }
            if (card == null)
            {
                logger.L(null);
                return false;
            }
            if (!board.A(card))
            {
                logger.i(String.Format(StringTable.BeW(), CardGroupCodes.FromRecord(card)));
                return false;
            }
            if (table.RoundSettings.aOg >= 2) { logger.g(String.Format(StringTable.Bew(), CardGroupCodes.FromRecord(card))); }
            return true;
        }
        public bool TryPlaceSlot(sbyte player, Serializer2.Destination card)
        {
            if (board == null || selectedSlot < 0)
            {
                logger.S(null);
                return false;
            }
            if (card == null)
            {
                logger.L(null);
                return false;
            }
            // A seat with no name entry is refused without logging.
            var namedPosition = board?.a(player);
            if (namedPosition == null)
            {
                return false;
            }
            if (!board.A(player, card))
            {
                logger.i(String.Format(StringTable.BeX(), CardGroupCodes.FromRecord(card), player, namedPosition.BfS, board.A(player)));
                return false;
            }
            if (table.RoundSettings.aOg >= 2) { logger.g(String.Format(StringTable.Bex(), CardGroupCodes.FromRecord(card), namedPosition.BfS, board.A(player))); }
            return true;
        }

        /// <summary>
        /// Only BeA messages are unpacked into HandleCommand; any other type is logged and refused.
        /// </summary>
        private bool OnBoardMessage(bool remote, Board.chh type, Board.chi input)
        {
            if (type == Board.chh.BeA) { return HandleCommand(remote, input.Bea, input.BeB, input.Beb); }
            logger.i(String.Format(StringTable.BeY(), type));
            return false;
        }
        /// <summary>
        /// Order matters here. Codes 115, 155 and 160 lie inside 100–199, so they must be tested
        /// before that range, or the phase timer or the general board path would take them.
        /// </summary>
        public bool HandleCommand(bool remote, sbyte reporter, byte mCode, byte[] rMessage)
        {
            if (board == null) { logger.S(null); return false; }
            if (mCode == 115) { return board.A(reporter, rMessage); }
            if (mCode == 155) { return board.a(rMessage); }
            // When P.A returns null the command fails. Otherwise the Hearts rules may be told
            // about the seat in BGv before the raw message goes to the board, and the board's
            // result is returned.
            if (mCode == 160)
            {
                var instructionValue = P.A(rMessage);
                if (instructionValue == null) { return false; }
                if (table.RoundSettings.aOg > 0) { logger.H(string.Format(StringTable.Bey(), instructionValue.BGv, instructionValue.BGw, instructionValue.BGW)); }
                if (board.b(instructionValue.BGv) && !board.H(instructionValue.BGv)) { table.GetHeartsRules().A(board.A(instructionValue.BGv).UserId, board.a(instructionValue.BGv), instructionValue.BGW, instructionValue.BGw); }
                return board.b(rMessage);
            }
            // Codes 200–214 are never accepted; they are only logged.
            if (mCode >= 200 && mCode <= 214)
            {
                logger.E(String.Format(StringTable.BeZ(), (l.ceb)mCode, reporter));
                return false;
            }
            // While the table phase is active, any code in this range is consumed and only
            // advances the manager's phase timer. Even 110 and 149 do not reach the board then.
            if (mCode >= 100 && mCode <= 199)
            {
                if (table.IsPhaseActive() && manager != null)
                {
                    if (table.RoundSettings.aOg > 0)
                    {
                        logger.g(String.Format(StringTable.Bez(), mCode, reporter));
                    }
                    manager.AdvancePhase();
                    return true;
                }
                // Outside an active phase, 110 and 149 go to the board and its result is returned.
                if (mCode == 110 || mCode == 149) { return board.A(remote, reporter, (Board.cis)mCode, rMessage); }

                var currentstate = table.GetHeartsRules().b().State;
                logger.E(table.E() + string.Format(StringTable.BFA(), (Board.cis)mCode, reporter, currentstate));
                // The condition reads Loading, or Waiting, or (Passing and the passing phase is
                // Begin), because && binds tighter than ||. Only in those states does 117 add an
                // extra log line.
                if (mCode == 117)
                {
                    if (currentstate == GameContext.GameState.Loading || currentstate == GameContext.GameState.Waiting || currentstate == GameContext.GameState.Passing && table.GetHeartsRules().b().PassingVars.State == CardPassingController.PassingPhase.Begin)
                    { logger.E(table.E() + string.Format(StringTable.BFa(), reporter)); }
                }
                // Other codes in the range still reach the board, but this call returns false
                // whatever the board returns.
                board.A(remote, reporter, (Board.cis)mCode, rMessage);
                return false;
            }
            // Codes that got past every earlier check and lie outside 1–25 (0, 26–99 and 215–255)
            // are logged and refused.
            if (mCode < 1 || mCode > 25)
            {
                logger.i(string.Format(StringTable.BFB(), mCode, reporter));
                return false;
            }
            var messageCode = (CardGroupCodes.GroupKind)mCode;
            if (table.RoundSettings.aOg >= 2)
            { logger.g(string.Format(StringTable.BFb(), messageCode, reporter)); }
            if (manager == null)
            {
                logger.N(null);
                return false;
            }

            // Remote messages keep the reporting seat; local messages go through SendRawAction
            // without it.
            if (remote)
            {
                return manager.SendAction(reporter, messageCode, rMessage);
            }
            else
            {
                return manager.SendRawAction(messageCode, rMessage);
            }
        }

        /// <summary>
        /// Per-seat data built in the constructor from the board's entries; GetSlotLabel reads
        /// UnitInfo from it.
        /// </summary>
        private class SlotEntry
        {
            public Serializer2.PlayerId Owner;
            public Board.ciy UnitInfo;
            public Board.cjn Target;
        }
    }
}
