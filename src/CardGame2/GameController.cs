/*
 * Runs the host side of a trick-taking card game: it seats players, prepares and deals the deck,
 * collects passed cards, resolves tricks, scores hands and ends the game, reaching seats through
 * the SendHandler delegate. All game data lives in the session's GameState, reached by reference
 * through GetStateRef, and vars.Trump holds the phase that Update's switch reads. StartRound sets
 * PlayerCount to 1, which PlayCard, BeginGame and Update require, so the order is StartRound, then
 * PlayCard for each seat, then BeginGame. DispatchMessage routes incoming messages to handlers
 * that check, apply and broadcast them. Update, called periodically, advances the phase and
 * re-prompts seats when its progress total stalls.
 */
using System;
using System.Linq;
using App.Chat;
using App.Packing;
using CardsCore;
using StringResources;

namespace CardGame2
{
   #region GameController

   /// <summary>
   /// Seats are indexed from 0 to SeatCount - 1 everywhere. Per-seat arrays such as Players hold at
   /// least MaxPlayers entries and lastSendTimes exactly MaxPlayers, so loops bounded by MaxPlayers
   /// also touch slots that no seat uses.
   /// </summary>
   public class GameController
   {
      // ===============================================
      #region constants

      private const double     UpdateFrequencySecs      = 1.0;
      /// <summary>
      /// Initial value of stallWaitSecs: the number of seconds the progress total in Update may
      /// stay unchanged before HandleStall is called.
      /// </summary>
      private const double     WaitIfBlockedProcessSecs = 15.0;
      /// <summary>
      /// After Update applies a pending reset, RequestReset drops further requests until screen.yl
      /// is this many seconds past resetTime; a reset applied at 200 blocks requests until 207.
      /// </summary>
      private const double     ResetCooldownSecs        = 7.0;

      /// <summary>
      /// Base values of the progress total that Update builds for each phase. HandleStall picks a
      /// handler by the highest base the total reaches and passes on the remainder, so each phase's
      /// additions must stay below the next base.
      /// </summary>
      private const uint       WHILE_STATE_M0_FAIL      = 0;
      private const uint       WHILE_STATE_M1_PLYR_ADD  = 100;
      private const uint       WHILE_STATE_M2_PLYR_TRES = 200;
      private const uint       WHILE_STATE_M3_NEXT_RND  = 300;
      private const uint       WHILE_STATE_M4_DECIDE    = 400;
      private const uint       WHILE_STATE_M6_TRICK     = 600;
      private const uint       WHILE_STATE_M7_SCORE     = 700;
      private const uint       WHILE_STATE_M8_OVER      = 800;
      private const uint       WHILE_STATE_M9_ENDED     = 900;

      /// <summary>
      /// Bound for per-seat loops and the size of lastSendTimes. BeginGame accepts a SeatCount only
      /// from 1 to MaxPlayers - 1.
      /// </summary>
      private const int        MaxPlayers               = 5;
      /// <summary>
      /// Number of per-hand slots in Marks and in each player's Counters. Once Score reaches this
      /// value, TrimHistory shifts the oldest hand out.
      /// </summary>
      private const int        HistorySize              = 50;
      /// <summary>
      /// Largest MaxCards that SortGroup accepts. It is also the number of per-round Scores slots
      /// that ClearRoundState resets, and the value SortGroup assigns to its index after a swap.
      /// </summary>
      private const int        MaxHandCards             = 17;
      /// <summary>
      /// Deck size PrepareDeck asks for when no preset layout is used. ShuffleDeck and DealCards
      /// compare deck.a() against this value and against 51.
      /// </summary>
      private const int        DeckSize                 = 52;

      /// <summary>
      /// Kinds of outgoing messages given to SendToSeat and Broadcast, which write the kind as one
      /// byte. Incoming messages are matched in DispatchMessage by named GroupKind members instead.
      /// </summary>
      private const CardGroupCodes.GroupKind MsgPassStarted    = (CardGroupCodes.GroupKind)5;
      private const CardGroupCodes.GroupKind MsgPassCards      = (CardGroupCodes.GroupKind)7;
      private const CardGroupCodes.GroupKind MsgConfirmRequest = (CardGroupCodes.GroupKind)8;
      private const CardGroupCodes.GroupKind MsgRoundStarted   = (CardGroupCodes.GroupKind)10;
      private const CardGroupCodes.GroupKind MsgRoundUpdate    = (CardGroupCodes.GroupKind)12;
      private const CardGroupCodes.GroupKind MsgFullState      = (CardGroupCodes.GroupKind)14;
      private const CardGroupCodes.GroupKind MsgChoiceMade     = (CardGroupCodes.GroupKind)15;
      private const CardGroupCodes.GroupKind MsgReadyRequest   = (CardGroupCodes.GroupKind)16;
      private const CardGroupCodes.GroupKind MsgPassRequest    = (CardGroupCodes.GroupKind)17;
      private const CardGroupCodes.GroupKind MsgPlayRequest    = (CardGroupCodes.GroupKind)20;
      private const CardGroupCodes.GroupKind MsgClaimRequest   = (CardGroupCodes.GroupKind)21;
      private const CardGroupCodes.GroupKind MsgChoiceRequest  = (CardGroupCodes.GroupKind)22;

      /// <summary>
      /// Field mode handed to Serializer2.A for every outgoing packet, in both SendToSeat and
      /// Broadcast.
      /// </summary>
      private const Serializer2.FastFieldMode SendMode        = (Serializer2.FastFieldMode)3;

      #endregion

      // ===============================================
      #region private fields

      private App.Layouts.MainScreen            screen;
      /// <summary>
      /// Seconds per turn. StartRound stores it in Match.CAA as whole milliseconds, so 12.5 becomes
      /// 12500.
      /// </summary>
      private float                             turnSeconds;
      /// <summary>
      /// Rule table read by BeginGame, BeginTrick, ResolveTrick, PromptNextSeat, CompleteTurn,
      /// MarkWinners and ScoreCard; each of those uses notes how its result steers the game.
      /// </summary>
      private PresetTable                       presets;
      /// <summary>
      /// Called by PlayCard for First seats. When it returns true it supplies the name, Seat and
      /// Flags, and it may fill the player's Score by reference.
      /// </summary>
      private PlayCardHandler                   playCardHandler;
      /// <summary>
      /// Invoked at the end of every InitHand, after each seat has been sent its phase message.
      /// </summary>
      private RoundEndedHandler                 roundEndedHandler;
      /// <summary>
      /// Delivers one serialized packet to one seat. Its result is what SendToSeat returns and what
      /// Broadcast combines across seats.
      /// </summary>
      private SendHandler                       sendHandler;
      /// <summary>
      /// Called by CompleteTurn once MarkWinners has set IsFinished and the phase has become Rank6.
      /// </summary>
      private GameOverHandler                   gameOverHandler;
      /// <summary>
      /// Consulted by CompleteSkip after the seat has been switched to First and the phase cleanup
      /// has run. A false result makes CompleteSkip return false without broadcasting.
      /// </summary>
      private CanSkipHandler                    canSkipHandler;
      private CardRules.GameSession             session;
      /// <summary>
      /// Per seat, the screen.yl time of the last send. It is zeroed whenever a seat is sent a
      /// fresh phase message.
      /// </summary>
      private double[]                          lastSendTimes = new double[MaxPlayers];
      /// <summary>
      /// The screen.yl time at which Update treats an unchanged progress total as stalled. It moves
      /// forward by stallWaitSecs on each change of the total and after each stall.
      /// </summary>
      private double                            nextStallCheck;
      private double                            stallWaitSecs;
      /// <summary>
      /// Set by RequestReset and consumed by the next Update, which then resends the state to every
      /// seat.
      /// </summary>
      private bool                              resetPending;
      /// <summary>
      /// The screen.yl time at which the last pending reset was applied. A value of 0 means no
      /// reset has happened yet, which turns the cooldown in RequestReset off.
      /// </summary>
      private double                            resetTime;
      private sbyte                             baseLogLevel;
      /// <summary>
      /// Main log gate. Log prints a message only when this is at or above the message's level;
      /// level 2 adds message traces and throttled phase reports.
      /// </summary>
      private sbyte                             logLevel;
      /// <summary>
      /// Combined with trickLogLevel to gate the confirm and choice messages in HandleConfirm and
      /// HandleSwap.
      /// </summary>
      private sbyte                             confirmLogLevel;
      private sbyte                             choiceLogLevel;
      /// <summary>
      /// Trick-level reports in ResolveTrick, EvaluateEligibility, PromptNextSeat and CompleteTurn
      /// print only when both this and logLevel (or confirmLogLevel) are above 0.
      /// </summary>
      private sbyte                             trickLogLevel;
      /// <summary>
      /// Gates the extra logging in the stall handlers OfferCards, BroadcastPending and
      /// PromptNextPlay.
      /// </summary>
      private sbyte                             stallLogLevel;
      /// <summary>
      /// Seat index given to StartRound, -1 until then. PlayCard gives this seat Kind None.
      /// </summary>
      private sbyte                             hostSeat;
      /// <summary>
      /// Two throttle timestamps for logger.a: slot 0 for the Rank1 wait report, slot 1 shared by
      /// every other phase report.
      /// </summary>
      private DateTime?[]                       throttleTimes = new DateTime?[2];
      /// <summary>
      /// Last progress total that Update saw. A different total restarts the stall timer.
      /// </summary>
      private uint                              lastTotal;
      private Logger2                           logger;
      #endregion

      // ===============================================
      #region constructors

      public GameController(
         App.Layouts.MainScreen screen, 
         float                  turnSeconds, 
         PresetTable            presets, 
         PlayCardHandler        playCardHandler, 
         RoundEndedHandler      roundEndedHandler, 
         SendHandler            sendHandler, 
         GameOverHandler        gameOverHandler, 
         CanSkipHandler         canSkipHandler,
         sbyte                  baseLogLevel = 0, 
         sbyte                  logLevel = 0, 
         sbyte                  confirmLogLevel = 0,
         sbyte                  choiceLogLevel = 0,
         sbyte                  trickLogLevel = 0,
         sbyte                  stallLogLevel = 0)
      {
         this.screen = screen;
         this.turnSeconds = turnSeconds;
         this.presets = presets;
         this.playCardHandler = playCardHandler;
         this.roundEndedHandler = roundEndedHandler;
         this.sendHandler = sendHandler;
         this.gameOverHandler = gameOverHandler;
         this.canSkipHandler = canSkipHandler;
         this.baseLogLevel = baseLogLevel;
         this.logLevel = logLevel;
         this.confirmLogLevel = confirmLogLevel;
         this.choiceLogLevel = choiceLogLevel;
         this.trickLogLevel = trickLogLevel;
         this.stallLogLevel = stallLogLevel;
         logger = new Logger2(StringTable.BJo(), new Logger2.LogFormatter(this.screen.A), StringTable.BJP(), 0, false);

         // The session owns the GameState that every method works on through GetStateRef.
         session = new CardRules.GameSession(StringTable.BJp());
         // All MaxPlayers slots start as Invalid so that PlayCard's typeOption checks can tell an
         // empty slot from an occupied one.
         for (sbyte j = 0; j < MaxPlayers; ++j)
         {
            GetStateRef().Players[j].Kind = CardRules.GroupKind.Invalid;
            GetStateRef().Players[j].Partner = CardRules.GroupKind.Invalid;
         }

         // No seat is the host until StartRound supplies one.
         hostSeat = -1;
         for (int j = 0; j < MaxPlayers; ++j)
         {
            lastSendTimes[j] = 0;
         }

         lastTotal = 0;
         nextStallCheck = 0;
         // Stall timing starts at WaitIfBlockedProcessSecs, with no reset pending and no cooldown
         // running.
         stallWaitSecs = WaitIfBlockedProcessSecs;
         resetPending = false;
         resetTime = 0;

         // Logged at level 2, so this appears only when logLevel is at least 2.
         Log(StringTable.BJQ(), 2);
      }

      #endregion

      // ===============================================
      #region class properties

      /// <summary>
      /// Return the game session.
      /// </summary>
      public CardRules.GameSession GetGameState()
      {
         return session;
      }

      #endregion

      // ===============================================
      #region private properties

      /// <summary>
      /// Return reference to the local variables.
      /// </summary>
      public ref CardRules.GameState GetStateRef()
      {
         // Returns a reference, so callers that hold the result in a ref local change
         // session.State directly rather than a separate value.
         return ref session.State;
      }

      /// <summary>
      /// Pass in a reference to the local variables to use.
      /// </summary>
      public void ApplyState(in CardRules.GameState vars)
      {
         // With no session, the given state is not loaded and the call is only logged.
         if (session == null)
         {
            logger.S(null);
         }
         else
         {
            session.Load(in vars);
         }
      }

      #endregion

      // ===============================================
      #region public methods

      /// <summary>
      /// Return true if the current local variables make sense.
      /// </summary>
      public bool IsStateValid()
      {
         // A missing session counts as invalid. Validate is called with false here, while the
         // static score helpers call it with true.
         return session?.State.Validate(false) ?? false;
      }

      /// <summary>
      /// Set the log levels; levels left out keep their value.
      /// </summary>
      public void SetLevels(sbyte? logLevel = null, sbyte? confirmLogLevel = null, sbyte? choiceLogLevel = null,
         sbyte? trickLogLevel = null, sbyte? stallLogLevel = null)
      {
         if (logLevel.HasValue)
         {
            this.logLevel = logLevel.Value;
         }
         if (confirmLogLevel.HasValue)
         {
            this.confirmLogLevel = confirmLogLevel.Value;
         }
         if (choiceLogLevel.HasValue)
         {
            this.choiceLogLevel = choiceLogLevel.Value;
         }
         if (trickLogLevel.HasValue)
         {
            this.trickLogLevel = trickLogLevel.Value;
         }
         if (stallLogLevel.HasValue)
         {
            this.stallLogLevel = stallLogLevel.Value;
         }
      }

      /// <summary>
      /// Prepare the table for a new session with the given number of seats.
      /// </summary>
      public bool StartRound(sbyte numPlayers, sbyte numSeats, sbyte hostIdx)
      {
         Log(string.Format(StringTable.BJq(), numPlayers, numSeats, hostIdx));
         ref CardRules.GameState vars = ref GetStateRef();
         // Remembered here because PlayCard compares each added seat against it to give the host
         // Kind None.
         hostSeat = hostIdx;

         // Reset runs before the fields below are set, so their values survive it.
         vars.Reset();

         // Slots are marked Invalid again after Reset so that PlayCard's typeOption checks start
         // from empty seats.
         for (sbyte j = 0; j < MaxPlayers; ++j)
         {
            vars.Players[j].Kind = CardRules.GroupKind.Invalid;
            vars.Players[j].Partner = CardRules.GroupKind.Invalid;
         }

         // PlayerCount 1 is the gate that PlayCard, CompleteSkip, BeginGame and Update check; each
         // of them refuses any other value.
         vars.PlayerCount     = 1;
         // Turn length in milliseconds; a turnSeconds of 1.5 gives 1500. SwapStateBytes converts
         // CAA and CAa before the state is sent.
         vars.Match.CAA       = (int)(turnSeconds * 1000.0f);
         vars.Match.CAa       = 3000;
         vars.Match.CAB       = global::Layouts.Bu.d();
         vars.Match.CAb       = numPlayers;
         vars.Match.CAC       = hostIdx;
         // SeatCount bounds every later seat loop, and BeginGame refuses values outside 1 to 4.
         // StartRound has no failing path and returns true.
         vars.SeatCount       = numSeats;
         return true;
      }

      /// <summary>
      /// Return the replay cursor of the session.
      /// </summary>
      public CardGame.ReplayCursor GetObserver()
      {
         if (session == null)
         {
            logger.S(null);
            return null;
         }

         // Most callers use GetObserver()?., so when there is no replay cursor the replay updates
         // are skipped while the game goes on.
         if (session.Log == null)
         {
            logger.M(null);
            return null;
         }

         return session.Log;
      }
      
      /// <summary>
      /// Return true if the replay cursor is applying.
      /// </summary>
      public bool IsObserverReady()
      {
         if (session == null)
         {
            logger.S(null);
            return false;
         }

         if (session.Log == null)
         {
            logger.M(null);
            return false;
         }

         // This line is reached only when session.Log is set, so GetObserver returns that same
         // cursor here.
         CardGame.ReplayCursor controller = GetObserver();
         if (controller == null)
            return false;

         return controller.IsApplying();
      }

      /// <summary>
      /// Add a new player into the game.
      /// </summary>
      public bool PlayCard(sbyte addIdx, bool isRemote, string name, ushort uGuid, sbyte colorIdx, sbyte typeOption, string aiPrincipality = null)
      {
         // Seats can be added only after StartRound has set PlayerCount to 1.
         if (GetStateRef().PlayerCount != 1)
         {
            logger.i(StringTable.BJR());
            return false;
         }

         // addIdx must be a seat below SeatCount, not merely below MaxPlayers.
         if (addIdx < 0 || addIdx >= GetStateRef().SeatCount)
         {
            logger.i(string.Format(StringTable.Oq(), addIdx, GetStateRef().SeatCount));
            return false;
         }

         ref CardRules.PlayerState p = ref GetStateRef().Players[addIdx];

         // typeOption 0 means a fresh add and any other value a re-add. A mismatch with the slot's
         // current Kind is only logged, and the add carries on.
         if (typeOption == 0 && p.Kind != CardRules.GroupKind.Invalid)
         {
            logger.i(StringTable.BJr() + addIdx + StringTable.BJS() + p.Kind + StringTable.GetString36());
         }

         if (typeOption != 0 && p.Kind == CardRules.GroupKind.Invalid)
         {
            logger.i(StringTable.BJr() + addIdx + StringTable.BJs());
         }

         // For a fresh add the slot's B() runs before any field is set, so every value below is
         // written after it.
         if (typeOption == 0)
         {
            GetStateRef().Players[addIdx].B();
         }

         // Kind is chosen with the host checked first: the host seat gets None even when isRemote
         // is true, other remote seats get Second, and the rest get First.
         if (addIdx == hostSeat)
         {
            p.Kind = CardRules.GroupKind.None;
         }
         else if (isRemote)
         {
            p.Kind = CardRules.GroupKind.Second;
         }
         else
         {
            p.Kind = CardRules.GroupKind.First;
         }

         // Partner follows Kind only on a fresh add; a re-add keeps the earlier Partner.
         if (typeOption == 0)
         {
            p.Partner = p.Kind;
         }

         // ShuffleDeck later casts the dealing seat's Pending to Cards.ShuffleMethod to pick the
         // shuffle.
         p.Pending = colorIdx;

         if (p.Kind == CardRules.GroupKind.First)
         {
            // typeOption 2 gives the lowest Level from 0 to MaxPlayers that no other First seat
            // among the SeatCount seats holds. If the others hold 0 and 2, this seat gets 1; if
            // all six values are taken, optionIdx stays 0.
            if (typeOption == 2)
            {
               sbyte   optionIdx = 0;
               bool  [] searchList = new bool[MaxPlayers + 1];
               for (sbyte sj = 0;
                    sj < MaxPlayers + 1;
                    ++sj)
               {
                  searchList[sj] = false;
               }

               for (sbyte si = 0;
                    si < GetStateRef().SeatCount;
                    ++si)
               {
                  if (si != addIdx)
                  {
                     if (GetStateRef().Players[si].Kind == CardRules.GroupKind.First)
                     {
                        if (GetStateRef().Players[si].Level >= 0)
                        {
                           if (GetStateRef().Players[si].Level < MaxPlayers + 1)
                           {
                              searchList[GetStateRef().Players[si].Level] = true;
                           }
                        }
                     }
                  }
               }
               for (sbyte si = 0;
                    si < MaxPlayers + 1;
                    ++si)
               {
                  if (!searchList[si])
                  {
                     optionIdx = si;
                     // Setting si past the bound ends the loop at the first free Level.
                     si        = MaxPlayers + 1;
                  }
               }

               p.Level = optionIdx;
            }
            else
            {
               // Without aiPrincipality, Level is the number of First seats at lower indexes: with
               // First seats at 0 and 2, adding seat 3 gives Level 2. With aiPrincipality, Level
               // is -1.
               if (aiPrincipality == null)
               {
                  /*  Get the number of previous players with same option.  */
                  sbyte found = 0;
                  for (sbyte i = 0; i < addIdx; ++i)
                  {
                     if (GetStateRef().Players[i].Kind == CardRules.GroupKind.First)
                     {
                        found += 1;
                     }
                  }

                  p.Level = found;
               }
               else
               {
                  p.Level = -1;
               }
            }
         }
         else
         {
            // Seats that are not First get Level -1.
            p.Level = -1;
         }

         // A name is stored only when it is non-null and CardUtil.a accepts it. Otherwise the slot
         // keeps its earlier name unless a default is set below.
         if (name != null && CardUtil.a(name))
         {
            p.SetName(name);
         }
         // Rank holds uGuid, which LookupSeat later passes with the name to FindPlayer.
         p.Rank = uGuid;

         // This branch tests Kind's numeric value 0. A missing name, or one that CardUtil.A flags,
         // is replaced by a default name, and Seat is set to 1.
         if ((sbyte) p.Kind == 0)
         {
            if (name == null || CardUtil.A(name))
            {
               logger.i(StringTable.BJT());
               p.SetName(StringTable.BBJ());
            }
            p.Seat = 1;
         }
         else if (p.Kind == CardRules.GroupKind.First)
         {
            // When the handler returns false, the seat keeps its current name, Seat and Flags, and
            // PlayCard still succeeds.
            if (playCardHandler(addIdx, aiPrincipality, session, out var pname, out var gameRule, out var aiType, ref p.Score))
            {
               p.SetName(pname);
               p.Seat = gameRule;
               p.Flags  = aiType;
            }
         }
         else if (p.Kind == CardRules.GroupKind.Second)
         {
            // A Second seat gets a default name when no usable one came in; its Seat and Flags are
            // left as they were.
            if (name == null || CardUtil.A(name))
            {
               logger.i(StringTable.BJT());
               p.SetName(StringTable.BJt());
            }
         }
         else
         {
            logger.i(StringTable.BJU() + p.Kind + StringTable.BJu() + addIdx + StringTable.GetString39());
            return false;
         }

         Log(string.Format(StringTable.BJV(), addIdx, p.GetName(), p.Kind, p.Seat, p.Level));
         return true;
      }

      /// <summary>
      /// Get a connecting player index.
      /// </summary>
      public sbyte? LookupSeat(ushort uGuid, string name)
      {
         // A zero uGuid, a null name, a name that CardUtil.A flags, or an invalid state each give
         // null. Otherwise the seat comes from FindPlayer.
         if (uGuid == 0 || name == null || CardUtil.A(name))
         {
            logger.L(null);
            return null;
         }

         if (!IsStateValid())
         {
            logger.S(null);
            return null;
         }

         return GetStateRef().FindPlayer(uGuid, name);
      }

      /// <summary>
      /// Hand the seat of a disconnected remote player over to the computer.
      /// </summary>
      public bool CompleteSkip(sbyte remIdx)
      {
         if (GetStateRef().PlayerCount != 1)
         {
            logger.i(StringTable.BJR());
            return false;
         }

         if (remIdx < 0 || remIdx >= GetStateRef().SeatCount)
         {
            logger.i(StringTable.Hs() + remIdx.ToString() + StringTable.FD()
               + GetStateRef().SeatCount.ToString() + StringTable.GetString36());
            return false;
         }

         ref CardRules.PlayerState p = ref GetStateRef().Players[remIdx];

         // Only a Second seat can be taken over. It becomes First before the steps below, so a
         // later false result from canSkipHandler leaves it First.
         if (p.Kind != CardRules.GroupKind.Second)
         {
            logger.i(StringTable.EM() + remIdx.ToString() + StringTable.BJv()
               + p.Kind.ToString() + StringTable.GetString39());
            return false;
         }

         p.Kind = CardRules.GroupKind.First;

         // Cleanup depends on the phase. In Rank2, ReturnPlayedCards handles every seat, not only
         // this one, so all seats pass again. Rank1 needs nothing, Rank4 and Rank6 are accepted as
         // they are, and any other phase is only logged.
         if (GetStateRef().Trump != CardRules.CardRank.Rank1)
         {
            if (GetStateRef().Trump == CardRules.CardRank.Rank2)
            {
               ReturnPlayedCards(ref GetStateRef());
            }
            else if (GetStateRef().Trump != CardRules.CardRank.Rank4 &&
                     GetStateRef().Trump != CardRules.CardRank.Rank6)
            {
               logger.p(null);
            }
         }

         // The handler may veto; in that case nothing is broadcast and the method returns false.
         if (!canSkipHandler(remIdx))
         {
            return false;
         }

         // Every seat is resent the state so that all clients see the new seat kind.
         BroadcastReset();

         Log(StringTable.EM() + remIdx.ToString()
            + StringTable.BJW());
         return true;
      }

      /// <summary>
      /// Send the current phase to every seat.
      /// </summary>
      public void BroadcastReset()
      {
         // Each seat gets a SlotPair whose First is the current phase value, sent with
         // fromOtherPlayer true. ApplyMode therefore skips its phase gate and replies with Group3.
         for (sbyte j = 0;
            j < GetStateRef().SeatCount; ++j)
         {
            lastSendTimes[j] = 0;

            CardGroupCodes.SlotPair msg1 = new CardGroupCodes.SlotPair();
            msg1.First = (sbyte) GetStateRef().Trump;

            ApplyMode(j, msg1, true);
         }
      }
      
      /// <summary>
      /// Initialize with an existing variables.
      /// </summary>
      public bool LoadState(in CardRules.GameState vars)
      {
         // Only a PlayerCount of 0 is rejected; any other value is accepted, even though
         // StartRound only ever sets 1.
         if (vars.PlayerCount == 0)
         {
            logger.i(StringTable.BJR());
            return false;
         }

         // The assignment is followed by CopyFrom from the same source, and then every seat is
         // resent the new state.
         session.State = vars;
         session.State.CopyFrom(in vars);

         BroadcastReset();
         return true;
      }

      /// <summary>
      /// Start a new game.
      /// </summary>
      public bool BeginGame()
      {
         Log(StringTable.BJw());

         ref CardRules.GameState vars = ref GetStateRef();

         if (vars.PlayerCount != 1)
         {
            logger.i(StringTable.BJR());
            return false;
         }

         // SeatCount must be from 1 to 4; MaxPlayers itself is refused.
         if (vars.SeatCount < 1 ||
             vars.SeatCount >= MaxPlayers)
         {
            logger.i(StringTable.BJX() + vars.SeatCount + StringTable.GetString39());
            return false;
         }

         // Trick holds the dealing seat. It starts at App.Packing.bD.B() modulo SeatCount, and
         // InitHand moves it on by one before the first deal.
         vars.Trick = (sbyte) (App.Packing.bD.B() % vars.SeatCount);
         // presets.e() picks the pass direction: 1 gives Suit0, 2 gives Suit1, and anything else
         // gives Suit5. InitHand turns Suit5 into Suit2 before the first deal.
         if (presets.e() == 1)
         {
            vars.Bids.Leader = CardRules.CardSuit.Suit0;
         }
         else if (presets.e() == 2)
         {
            vars.Bids.Leader = CardRules.CardSuit.Suit1;
         }
         else
         {
            vars.Bids.Leader = CardRules.CardSuit.Suit5;
         }

         // Dealer is the per-seat target that DealCards and ValidateTable check FirstSet.A()
         // against, and Declarer is the count every Bids entry must reach for passing to finish.
         // Four seats give 4 × 13 = 52, which is DeckSize; three seats give 3 × 17 = 51, the other
         // deck count that DealCards accepts.
         if (vars.SeatCount == 3)
         {
            vars.Dealer = 17;
            vars.Declarer = 3;
         }
         else if (vars.SeatCount == 4)
         {
            vars.Dealer = 13;
            vars.Declarer = 3;
         }
         else
         {
            vars.Dealer = 17;
            vars.Declarer = 3;
         }

         // -1 in a history slot marks a hand with no single point holder recorded.
         for (short j = 0; j < HistorySize; ++j)
         {
            vars.Marks[j] = -1;
         }

         // Weight is the running game score and Counters holds the per-hand scores; both restart
         // at zero.
         for (sbyte j = 0; j < MaxPlayers; ++j)
         {
            vars.Players[j].Weight = 0;
            for (short k = 0; k < HistorySize; ++k)
            {
               vars.Players[j].Counters[k] = 0;
            }
         }

         // When a replay cursor is present, it gets the fresh state before the first hand is
         // dealt.
         GetObserver()?.ApplyNew(in vars);
         
         InitHand();

         Log(StringTable.BJx());
         return true;
      }

      /// <summary>
      /// Initialize a new hand: move the dealer and the pass direction on, then shuffle and deal.
      /// </summary>
      private void InitHand()
      {
         ref CardRules.GameState vars = ref session.State;
         Log(StringTable.BJY());

         // Tricks 0 makes each seat report again through DispatchMessage before Update deals. The
         // Bids entries are rebuilt so that no pass from the last hand remains.
         for (int j = 0; j < vars.SeatCount; j++)
         {
            vars.Players[j].Tricks = 0;
            vars.Bids.Entries[j] = new CardRules.TrickEntry();
            vars.Bids.Entries[j].Init();
         }

         // IsScored false makes SendStateUpdate refuse until BeginTrick sets it again.
         vars.IsScored = false;
         // The dealing seat moves on with wrap-around; with four seats, Trick 3 becomes 0.
         vars.Trick = (sbyte) (vars.Trick + 1);

         if (vars.Trick >= vars.SeatCount)
         {
            vars.Trick = (sbyte) (vars.Trick - vars.SeatCount);
         }

         // A Leader with numeric value 0, or equal to Suit1, stays as it is. Suit5 becomes Suit2,
         // Suit3 with three seats becomes Suit5, and any other value steps to the next enum value.
         if ((sbyte) vars.Bids.Leader != 0 &&
             vars.Bids.Leader != CardRules.CardSuit.Suit1)
         {
            if (vars.Bids.Leader == CardRules.CardSuit.Suit5)
            {
               vars.Bids.Leader = CardRules.CardSuit.Suit2;
            }
            else if (vars.Bids.Leader == CardRules.CardSuit.Suit3 &&
                     vars.SeatCount == 3)
            {
               vars.Bids.Leader = CardRules.CardSuit.Suit5;
            }
            else
            {
               vars.Bids.Leader = (CardRules.CardSuit) ((sbyte) vars.Bids.Leader + 1);
            }
         }

         // Each seat's Bids entry stores in Suit the seat it passes to. Numeric 0 or Suit2 passes
         // to the next seat, Suit1 or Suit3 to the previous seat, and Suit4 with four seats two
         // seats on. With four seats and Suit1, seat 0 gets 0 - 1 + 4 = 3; with Suit4, seat 3 gets
         // 5 - 4 = 1. Any other case, Suit5 among them, gives -1.
         for (sbyte j = 0; j < vars.SeatCount; j++)
         {
            sbyte idx;
            if ((sbyte) vars.Bids.Leader == 0 ||
                vars.Bids.Leader == CardRules.CardSuit.Suit2)
            {
               idx = (sbyte) (j + 1);
            }
            else if (vars.Bids.Leader == CardRules.CardSuit.Suit1 ||
                     vars.Bids.Leader == CardRules.CardSuit.Suit3)
            {
               idx = (sbyte) (j - 1);
               if (idx < 0)
               {
                  idx += vars.SeatCount;
               }
            }
            else if (vars.Bids.Leader == CardRules.CardSuit.Suit4 &&
                     vars.SeatCount == 4)
            {
               idx = (sbyte) (j + 2);
            }
            else
            {
               idx = -1;
            }

            if (idx >= vars.SeatCount)
            {
               idx -= vars.SeatCount;
            }

            vars.Bids.Entries[j].Suit = idx;
         }

         // Rank0 covers deck preparation; if Update runs meanwhile, it logs and returns false.
         // Rank1 then waits for the seats to report before dealing.
         vars.Trump = CardRules.CardRank.Rank0;
         PrepareDeck(out bool presetUsed);
         ShuffleDeck(presetUsed);
         vars.Trump = CardRules.CardRank.Rank1;

         GetObserver()?.ApplyCurrent(in vars);

         // Each seat is sent phase 1 through ApplyMode's gate, which lets it through now that
         // Trump is Rank1.
         for (sbyte j = 0; j < vars.SeatCount; j++)
         {
            lastSendTimes[j] = 0;
            CardGroupCodes.SlotPair msg1 = new CardGroupCodes.SlotPair();
            msg1.First = 1;

            ApplyMode(j, msg1, false);
         }

         roundEndedHandler();
      }

      /// <summary>
      /// Fill the deck from a preset layout when one is available, otherwise with a full deck.
      /// </summary>
      private void PrepareDeck(out bool presetUsed)
      {
         ref CardRules.GameState vars = ref session.State;

         // A preset layout from the replay cursor is used only when the cursor validates, its
         // layout list yields a GameState that validates with true, and that state has at least
         // SeatCount target groups.
         if ((GetObserver()?.Validate(false) ?? false) &&
             ListUtil.a<CardGame.GameState>(GetObserver().GetLayout().aMD))
         {
            CardGame.GameState pTable = ListUtil.a<CardGame.GameState>(GetObserver().GetLayout().aMD, true);
            if (pTable?.Validate(true) == true &&
                CardListUtil.B<CardBasicGroup>(pTable.TargetGroups, false) >= vars.SeatCount)
            {
               // Every seat's preset group must give Dealer from App.Chat.s.A. All mismatches are
               // logged before the preset is dropped.
               bool passes = true;
               for (sbyte i = 0;
                    i < vars.SeatCount; ++i)
               {
                  CardBasicGroup pHand = pTable.TargetGroups[i];
                  if (App.Chat.s.A(pHand, false) != vars.Dealer)
                  {
                     logger.i(string.Format(StringTable.BJy(), i, App.Chat.s.A(pHand, false)));
                     passes = false;
                  }
               }

               if (passes)
               {
                  // After Deck.Group.B(true), the seat groups are passed to Deck.Group.A in seat
                  // order. presetUsed is set only when the final s.A check with SeatCount
                  // succeeds; otherwise control falls through to the default path below.
                  vars.Deck.Group.B(true);

                  for (sbyte i = 0; i < vars.SeatCount; ++i)
                  {
                     vars.Deck.Group.A(pTable.TargetGroups[i]);
                  }

                  if (App.Chat.s.A(vars.Deck.Group, true, (int?) vars.SeatCount))
                  {
                     presetUsed = true;
                     return;
                  }
               }
            }
         }

         // Default path: the deck is built with DeckSize through s.A and then checked with no seat
         // count.
         presetUsed = false;

         App.Chat.s.A(vars.Deck.Group, DeckSize, true);
         App.Chat.s.A(vars.Deck.Group, true, (int?) null);
      }
      
      /// <summary>
      /// Get the points each player has taken so far in this hand.
      /// </summary>
      public static short[] ComputeScores(in CardRules.GameState vars, PresetTable rules)
      {
         // The result has one entry per seat. All entries are zero when rules is null or the phase
         // is neither Rank4 nor Rank6.
         var startPts = new short[(int) vars.SeatCount];
         if (rules == null)
         {
            Logger.K(null);
            return startPts;
         }

         for (int i = 0; i < vars.SeatCount; ++i)
         {
            short points = 0;
            if (vars.Trump == CardRules.CardRank.Rank4 ||
                vars.Trump == CardRules.CardRank.Rank6)
            {
               // Each trick recorded below Current.Turn counts for the seat named in its Bonus,
               // summing ScoreCard over SeatCount cards. With rules.a() zero, a trick holding two
               // suit-0 cards and the queen of spades adds 1 + 1 + 13 = 15.
               for (int j = 0; j < vars.Current.Turn; ++j)
               {
                  ref CardRules.ScoreEntry entry = ref vars.Current.Scores[j];
                  if (i == entry.Bonus)
                  {
                     for (int k = 0; k < vars.SeatCount; ++k)
                     {
                        points += ScoreCard(rules, in entry.Group[k]);
                     }
                  }
               }
            }

            startPts[i] = points;
         }

         return startPts;
      }
      
      /// <summary>
      /// Shuffle the deck; with three players the two of diamonds is taken out.
      /// </summary>
      private void ShuffleDeck(bool presetUsed)
      {
         ref CardRules.GameState vars = ref session.State;
         // The dealing seat is Players[Trick] when CardListUtil.A accepts that index. Its Pending,
         // set from colorIdx in PlayCard, picks the shuffle method.
         if (CardListUtil.A<CardRules.PlayerState>(vars.Players, (int) vars.Trick, false, true))
         {
            ref CardRules.PlayerState dealer = ref vars.Players[vars.Trick];
            
            Cards.ShuffleMethod alg = (Cards.ShuffleMethod) dealer.Pending;
            Log(string.Format(StringTable.BJZ(), vars.Trick, alg, App.Packing.bk.B(presetUsed)));
            
            // !presetUsed is passed to the shuffle call, and the method actually used is kept in
            // the dealer's Wins.
            App.Chat.s.A(vars.Deck.Group, alg, out Cards.ShuffleMethod used, !presetUsed, 1, 4, 3, false, 0u, false);
            dealer.Wins   = (sbyte) used;
         }
         else
         {
            logger.i(StringTable.BJz());
            // Without a valid dealing seat, shuffle method 0 is used and the method reported back
            // is dropped.
            App.Chat.s.A(vars.Deck.Group, (Cards.ShuffleMethod) 0, out Cards.ShuffleMethod _, false, 1, 4, 3, false, 0u, false);
         }
         
         // With three seats and a full deck, the last two of diamonds found is swapped into the
         // last position before deck.Group.a(true) runs. Three seats are dealt 3 × 17 = 51 cards.
         if (vars.SeatCount == 3)
         {
            ref CardRules.PrimaryGroupSet deck = ref vars.Deck;
            if (deck.a() == DeckSize)
            {
               /*  Search for 2 of diamonds.  */
               sbyte foundIdx = -1;
               for (sbyte i = 0;
                    i < deck.a();
                    ++i)
               {
                  if (deck.Group[i].a(Cards.Suit.Diamonds,
                     Cards.Rank.Two))
                  {
                     foundIdx = i;
                  }
               }

               if (foundIdx >= 0)
               {
                  /*  Found 2 of diamonds, switch with last card.  */
                  if (foundIdx < deck.a() - 1)
                  {
                     // The swap copies Suit and Rank field by field through a ref to the last
                     // card.
                     ref CardBasic lastCard = ref deck.Group[deck.a() - 1];
                     deck.Group[foundIdx].Suit = lastCard.Suit;
                     deck.Group[foundIdx].Rank = lastCard.Rank;

                     lastCard.Suit = Cards.Suit.Diamonds;
                     lastCard.Rank = Cards.Rank.Two;
                  }

                  deck.Group.a(true);
                  return;
               }

               // A full deck without the two of diamonds is logged and left as it is.
               logger.i(StringTable.BjA());
               return;
            }

            // With three seats, a deck size that is neither 0 nor 51 is logged.
            if (deck.a() != 0 &&
                deck.a() != 51)
            {
               logger.i(StringTable.Bja() + deck.a());
            }
         }
      }
      
      /// <summary>
      /// Deal the deck out to the players.
      /// </summary>
      private bool DealCards()
      {
         if (GetStateRef().SeatCount < 0 && GetStateRef().SeatCount > MaxPlayers)
         {
            logger.i(StringTable.BJX() + GetStateRef().SeatCount + StringTable.GetString39());
            return false;
         }

         // A deck that is neither full nor 51 is accepted only when every seat already holds
         // Dealer; that case is treated as an earlier deal and returns true. Otherwise dealing
         // fails.
         if (GetStateRef().Deck.a() != DeckSize &&
             GetStateRef().Deck.a() != 51)
         {
            bool allMatch = true;
            for (int j = 0; j < GetStateRef().SeatCount; j++)
            {
               if (GetStateRef().Hands[j].FirstSet.A() != GetStateRef().Dealer)
               {
                  allMatch = false;
               }
            }

            if (allMatch)
            {
               logger.E(StringTable.BjB());
               return true;
            }
            logger.i(GetStateRef().Deck.a() + StringTable.Bjb());
            return false;
         }

         // The FirstSet, SecondSet, ThirdSet and FourthSet of every seat must all give 0 before
         // dealing.
         for (int j = 0; j < GetStateRef().SeatCount; j++)
         {
            ref CardRules.GroupSetPair p = ref GetStateRef().Hands[j];
            if (p.FirstSet.A() != 0)
            {
               logger.i(StringTable.BjC() + p.FirstSet.A() +
                                   StringTable.Bjc() + j + StringTable.GetString39());
               return false;
            }

            if (p.SecondSet.A() != 0)
            {
               logger.i(StringTable.BjD() + j + StringTable.Bjd() + p.SecondSet.A() +
                     StringTable.GetString36());
               return false;
            }

            if (p.ThirdSet.A() != 0)
            {
               logger.i(StringTable.BjE() + j + StringTable.Bjd() + p.ThirdSet.A() +
                     StringTable.GetString36());
               return false;
            }

            if (p.FourthSet.A() != 0)
            {
               logger.i(StringTable.Bje() + j + StringTable.Bjd() + p.FourthSet.A() +
                     StringTable.GetString36());
               return false;
            }
         }

         /*  Add cards here.  */
         sbyte pIdx = (sbyte) (GetStateRef().Trick + 1);
         // Dealing starts at the seat after Trick and takes the deck from its last index down.
         // With four seats and Trick 2, index 51 goes to seat 3, index 50 to seat 0, and so on
         // round the table.
         if (pIdx >= GetStateRef().SeatCount)
         {
            pIdx = 0;
         }

         for (int i = GetStateRef().Deck.a() - 1; i >= 0;
              --i)
         {
            GetStateRef().Hands[pIdx].FirstSet.Group.A(in GetStateRef().Deck.Group[i], false);
            pIdx++;
            if (pIdx >= GetStateRef().SeatCount)
            {
               pIdx = 0;
            }
         }

         /*  Validate results.  */
         for (int j = 0; j < GetStateRef().SeatCount; j++)
         {
            // Afterwards every seat must give Dealer from FirstSet.A().
            ref CardRules.GroupSetPair p = ref GetStateRef().Hands[j];
            if (p.FirstSet.A() != GetStateRef().Dealer)
            {
               logger.i(StringTable.BjC() + p.FirstSet.A() + StringTable.Bjc() +
                                   j + StringTable.GetString39());
               return false;
            }
         }

         // Deck.Group.B(true) runs only after every seat has passed that check.
         GetStateRef().Deck.Group.B(true);

         /*  Log cards?  */
         if (logLevel >= 2 && App.Packing.by.A())
         {
            // Hands are logged card by card only at logLevel 2 or more, and only when
            // App.Packing.by.A() is true.
            for (int j = 0; j < GetStateRef().SeatCount; j++)
            {
               ref CardRules.GroupSetPair p = ref GetStateRef().Hands[j];
               ref CardRules.PlayerState pPlyr = ref GetStateRef().Players[j];
               var dbgStr = StringTable.GetString17();
               if (dbgStr != null)
               {
                  dbgStr = StringTable.Ic();
                  Log(StringTable.EM() + j + StringTable.GetString200() + pPlyr.GetName() +
                    StringTable.BjF());

                  for (int k = 0;
                       k < p.FirstSet.A();
                       ++k)
                  {
                     dbgStr += p.FirstSet.Group[k].ToString();
                     if (k < p.FirstSet.A() - 1)
                     {
                        dbgStr += StringTable.GetString200();
                     }
                  }

                  Log(dbgStr);
               }
            }
         }

         return true;
      }
      
      /// <summary>
      /// Sort a group by suit, and within a suit by falling rank.
      /// </summary>
      public static bool SortGroup(CardBasicGroup pGroup)
      {
         if (pGroup == null)
         {
            Logger.K(null);
            return false;
         }
         if (!pGroup.A())
         {
            return false;
         }

         // Groups that allow more than MaxHandCards are refused, and an empty group counts as
         // sorted.
         if (pGroup.MaxCards > MaxHandCards)
         {
            Logger.h(string.Format(StringTable.Bjf(), pGroup.MaxCards));
            return false;
         }
         
         if (pGroup.NumCards == 0)
         {
            return true;
         }

         bool done = false;
         // Sorts by swapping neighbours. Each pass finds the first card out of order with its next
         // or previous neighbour, swaps the two and starts again, until a pass makes no swap. The
         // order is rising Suit value, and falling Rank value within a suit. A card followed by
         // one with a lower Suit value is swapped with it.
         while (!done)
         {
            done = true;
            for (sbyte j = 0; 
                 j < pGroup.NumCards; ++j)
            {
               var grpSuit = pGroup[j].Suit;
               var grpRank = pGroup[j].Rank;

               Cards.Suit pSuit = Cards.Suit.Unset;
               Cards.Rank pRank = Cards.Rank.Unset;

               Cards.Suit nSuit = Cards.Suit.Unset;
               Cards.Rank nRank = Cards.Rank.Unset;

               if (j > 0)
               {
                  pSuit = pGroup[j - 1].Suit;
                  pRank = pGroup[j - 1].Rank;
               }

               if (j < pGroup.NumCards - 1)
               {
                  nSuit = pGroup[j + 1].Suit;
                  nRank = pGroup[j + 1].Rank;
               }

               // A neighbour is compared only when its suit's numeric value is not negative; at
               // either end of the group the neighbour stays Unset.
               sbyte changeIdx = -1;
               if ((sbyte) nSuit >= 0 &&
                   grpSuit > nSuit)
               {
                  changeIdx = (sbyte) (j + 1);
               }
               else if ((sbyte) nSuit >= 0 &&
                        grpSuit == nSuit && grpRank < nRank)
               {
                  changeIdx = (sbyte) (j + 1);
               }
               else if ((sbyte) pSuit >= 0 &&
                        grpSuit < pSuit)
               {
                  changeIdx = (sbyte) (j - 1);
               }
               else if ((sbyte) pSuit >= 0 &&
                        grpSuit == pSuit && grpRank > pRank)
               {
                  changeIdx = (sbyte) (j - 1);
               }

               if (changeIdx >= 0)
               {
                  pGroup[j].Suit = pGroup[changeIdx].Suit;
                  pGroup[j].Rank = pGroup[changeIdx].Rank;
                  
                  pGroup[changeIdx].Suit = grpSuit;
                  pGroup[changeIdx].Rank = grpRank;

                  done = false;
                  // After a swap, j jumps to MaxHandCards and done is false, so the while loop
                  // starts a new pass from index 0 once the for loop exits.
                  j    = MaxHandCards;
               }
            }
         }

         return true;
      }

      /// <summary>
      /// Return the cards selected for passing to each player's hand.
      /// </summary>
      public static void ReturnPlayedCards(ref CardRules.GameState vars)
      {
         // Each card in a seat's SecondSet is passed to FirstSet.Group.A. Then
         // SecondSet.Group.B(true) runs and the seat's Bids count drops to 0, so Update's Rank2
         // check counts the seat as not yet passed.
         for (sbyte j = 0; j < vars.SeatCount; j++)
         {
            ref CardRules.GroupSetPair p = ref vars.Hands[j];
            for (int k = 0; k < p.SecondSet.A(); k++)
            {
               p.FirstSet.Group.A(in p.SecondSet.Group[k], false);
            }

            p.SecondSet.Group.B(true);
            vars.Bids.Entries[j].Count = 0;
         }
      }

      /// <summary>
      /// Return the played cards to the hands and check that the hand sizes match.
      /// </summary>
      public static bool CollectTricks(ref CardRules.GameState vars)
      {
         // Each seat's ThirdSet cards are passed to FirstSet.Group.A and every IsWinner is
         // cleared. The turn then returns to Current.Lead.
         bool passfail = true;

         for (sbyte j = 0;
              j < vars.SeatCount; ++j)
         {
            ref CardRules.GroupSetPair p = ref vars.Hands[j];
            
            for (int k = 0;
                 k < p.ThirdSet.A(); ++k)
            {
               p.FirstSet.Group.A(in p.ThirdSet.bZo[k], false);
            }

            p.ThirdSet.bZo.B(true);
            vars.Current.Entries[j].IsWinner = false;
         }

         vars.Current.Dealer = vars.Current.Lead;

         // When Trump's value is 4 or more, neighbouring seats must give the same FirstSet.A().
         // Each mismatch is logged and makes the result false, but every pair is still checked.
         if ((sbyte) vars.Trump >= 4 &&
             vars.SeatCount > 1)
         {
            for (sbyte j = 1; j < vars.SeatCount; ++j)
            {
               if (vars.Hands[j].FirstSet.A() != vars.Hands[j - 1].FirstSet.A())
               {
                  Logger.h(StringTable.BjG() +
                                  vars.Hands[j].FirstSet.A() + StringTable.Ej() +
                                  vars.Hands[j - 1].FirstSet.A() + StringTable.eR());
                  passfail = false;
               }
            }
         }
         return passfail;
      }

      /// <summary>
      /// Refresh; called periodically to kick state machine.
      /// </summary>
      public bool Update()
      {
         // Nothing runs until StartRound has set PlayerCount to 1.
         if (GetStateRef().PlayerCount != 1)
         {
            return false;
         }

         ref CardRules.GameState vars = ref GetStateRef();

         // A pending reset is applied here rather than in RequestReset. resetTime starts the
         // cooldown, and each seat is sent SlotPair First 8, which ApplyMode logs before sending
         // that seat the full state.
         if (resetPending)
         {
            Log(StringTable.Bjg());
            resetPending = false;

            resetTime = screen.yl;
            for (sbyte j = 0;
                 j < vars.SeatCount; ++j)
            {
               lastSendTimes[j] = 0;
               CardGroupCodes.SlotPair msg = new CardGroupCodes.SlotPair();
               msg.First = 8;
               ApplyMode(j, msg, false);
            }
         }

         // total is built per phase from a WHILE_STATE base value plus progress counts. It is
         // nullable because AdvanceCounter treats a null total differently.
         uint? total = 0;

         switch (vars.Trump)
         {
            // Rank0 is the deck preparation window inside InitHand.
            case CardRules.CardRank.Rank0:
               logger.i(StringTable.FZ());
               return false;
            case CardRules.CardRank.Rank1:
            {
               // Rank1 waits until AdvanceCounter finds that every seat has reported; total counts
               // the seats that have, so two of four gives 102.
               total = WHILE_STATE_M1_PLYR_ADD;
               if (AdvanceCounter(ref total))
               {
                  Log(StringTable.BjH());
                  // A failed deal moves to Rank8, where every later Update returns false.
                  if (!DealCards())
                  {
                     logger.i(StringTable.Bjh());
                     vars.Trump = CardRules.CardRank.Rank8;
                     return false;
                  }

                  // Tricks 2 marks the seats as dealt, so a late report in DispatchMessage is
                  // ignored. IsReady is cleared so that Rank3 can wait for it.
                  for (int j = 0;
                       j < vars.SeatCount; ++j)
                  {
                     vars.Players[j].Tricks = 2;
                     vars.Players[j].IsReady = false;
                  }

                  GetObserver()?.ApplyToPending(in vars);

                  // The phase changes before MsgPassStarted is built, so the message carries Rank2
                  // along with Bids.
                  vars.Trump = CardRules.CardRank.Rank2;

                  CardGroupCodes.CardLink msg1 = new CardGroupCodes.CardLink();
                  msg1.Kind = (sbyte) vars.Trump;
                  msg1.Card = vars.Bids;
                  msg1.Card.A(in vars.Bids);
                  Broadcast(MsgPassStarted, msg1);
               }
               else if (logLevel >= 2)
               {
                  logger.a(ref throttleTimes[0], UpdateFrequencySecs,
                     string.Format(StringTable.BjI(), total));
               }
            }
               break;
            case CardRules.CardRank.Rank2:
               // Rank2 adds every seat's Bids count to 200 and finishes once each count has
               // reached Declarer. Three seats with counts 3, 2 and 0 give 205 and keep waiting.
               // Suit5, whose seats get no receiver in InitHand, goes straight to Rank3.
               total = WHILE_STATE_M2_PLYR_TRES;
               if (vars.Bids.Leader != CardRules.CardSuit.Suit5)
               {
                  bool passesDone = true;

                  for (sbyte j = 0; j < vars.SeatCount; j++)
                  {
                     ref CardRules.TrickEntry x = ref vars.Bids.Entries[j];
                     total += (byte) x.Count;

                     if (x.Count < vars.Declarer)
                     {
                        passesDone = false;
                     }
                  }

                  if (passesDone)
                  {
                     Log(StringTable.Bji());
                     vars.Trump = CardRules.CardRank.Rank3;
                  }
                  else if (logLevel >= 2)
                  {
                     logger.a(ref throttleTimes[1], UpdateFrequencySecs,
                        string.Format(StringTable.BjJ(), total));
                  }
               }
               else
               {
                  Log(StringTable.Bjj());
                  vars.Trump = CardRules.CardRank.Rank3;
               }
               break;
            case CardRules.CardRank.Rank3:
               total = WHILE_STATE_M3_NEXT_RND;
               // Rank3 waits until every seat's IsReady has been set through ConfirmSeat.
               if (AllSeatsReady())
               {
                  // Unless Leader is Suit5, ValidateTable must then accept and carry out the
                  // passes; if it fails, the phase moves to Rank8.
                  Log(StringTable.BjK());

                  /*  Verify that the passes all match.  */
                  if (vars.Bids.Leader != CardRules.CardSuit.Suit5 &&
                      !ValidateTable())
                  {
                     logger.i(StringTable.Bjk());
                     vars.Trump = CardRules.CardRank.Rank8;
                     return false;
                  }

                  GetObserver()?.ApplyToLatest(in vars);

                  // Rank4 is set before BeginTrick because BeginTrick sends the phase along with
                  // the round.
                  vars.Trump = CardRules.CardRank.Rank4;
                  BeginTrick();
               }
               else if (logLevel >= 2)
               {
                  logger.a(ref throttleTimes[1], UpdateFrequencySecs,
                     string.Format(StringTable.BjL(), total));
               }
               break;
            case CardRules.CardRank.Rank4:
               // Rank4's total grows with every play: twice each seat's shortfall of FirstSet.A()
               // from Dealer, plus each seat's ThirdSet.A(). Four seats at 10 of 13, with one
               // ThirdSet at 1, give 400 + 4 × 6 + 1 = 425.
               total = WHILE_STATE_M4_DECIDE;

               for (sbyte j = 0; j < vars.SeatCount; j++)
               {
                  total += (uint)((vars.Dealer -
                                  vars.Hands[j].FirstSet.A()) * 2);
               }

               for (sbyte j = 0; j < vars.SeatCount; j++)
               {
                  total += (uint)vars.Hands[j].ThirdSet.A();
               }

               // A paused round is checked for a finished trick, and the round is broadcast when
               // CheckTrickComplete returns true.
               if (vars.Current.IsPaused &&
                   CheckTrickComplete())
               {
                  BroadcastRound();
               }

               // The phase is checked again because resolving a trick can end the hand and move
               // the phase on.
               if (logLevel >= 2 &&
                   vars.Trump == CardRules.CardRank.Rank4)
               {
                  logger.a(ref throttleTimes[1], UpdateFrequencySecs,
                     string.Format(StringTable.Bjl(), total));
               }
               break;
            case CardRules.CardRank.Rank5:
               // Rank5 waits for TryStartRound; a stall resends the full state through
               // ResendState.
               total = WHILE_STATE_M6_TRICK;
               if (logLevel >= 2)
               {
                  logger.a(ref throttleTimes[1], UpdateFrequencySecs,
                     string.Format(StringTable.BjM(), total));
               }
               break;
            case CardRules.CardRank.Rank6:
               // Rank6 and Rank7 use totals of 700 and 900, which HandleStall only logs.
               total = WHILE_STATE_M7_SCORE;
               if (logLevel >= 2)
               {
                  logger.a(ref throttleTimes[1], UpdateFrequencySecs,
                     string.Format(StringTable.Bjm(), total));
               }
               break;
            case CardRules.CardRank.Rank7:
               total = WHILE_STATE_M9_ENDED;
               if (logLevel >= 2)
               {
                  logger.a(ref throttleTimes[1], UpdateFrequencySecs,
                     string.Format(StringTable.BjN(), total));
               }
               break;
            // Rank8 returns before the stall check, so no reset is requested from here.
            case CardRules.CardRank.Rank8:
               if (logLevel >= 2)
               {
                  logger.a(ref throttleTimes[1], UpdateFrequencySecs,
                     string.Format(StringTable.Bjn(), total));
               }
               return false;
            default:
               logger.i(StringTable.BjO() + vars.Trump + StringTable.GetString39());
               return false;
         }

         /*  Check state stuff. */
         if (total != lastTotal)
         {
            // A changed total restarts the stall timer. An unchanged total that reaches
            // nextStallCheck calls HandleStall, and a false result requests a reset. The deadline
            // moves forward either way: with the 15-second default, a total stuck at 207 from time
            // 100 calls OfferCards(7) at 115 and again at 130.
            lastTotal = (uint)total;
            nextStallCheck = screen.yl + stallWaitSecs;
         }
         else if (screen.yl >= nextStallCheck)
         {
            if (!HandleStall(total.Value))
            {
               logger.i(StringTable.Bjo());
               RequestReset();
            }

            nextStallCheck = screen.yl + stallWaitSecs;
         }
         return true;
      }

      /// <summary>
      /// A total is passed in by reference so that other state
      /// functions can update it as well; returns true when all players have additions.
      /// </summary>
      public bool AdvanceCounter(ref uint? total)
      {
         // With no seats the result is false, so Update does not deal.
         if (GetStateRef().SeatCount <= 0)
         {
            logger.i(StringTable.GetString106());
            return false;
         }

         bool allAdded = true;

         for (sbyte j = 0; j < GetStateRef().SeatCount; j++)
         {
            ref CardRules.PlayerState p = ref GetStateRef().Players[j];
            // A seat counts when Tricks is 1; with a null total, Tricks 2 counts as well and
            // nothing is added. With total 100 and three of four seats at 1, total becomes 103 and
            // the result is false.
            if (p.Tricks == 1 || (p.Tricks == 2 && total == null))
            {
               if (total != null)
               {
                  total += 1;
               }
            }
            else
            {
               allAdded = false;
            }
         }

         return allAdded;
      }

      /// <summary>
      /// Called when the state has not changed for a while; nudge the players for the current state.
      /// </summary>
      private bool HandleStall(uint total)
      {
         // The checks run from the highest base down, so a total lands on the highest base it
         // reaches; 425 calls PromptNextPlay(25).
         if (total >= WHILE_STATE_M8_OVER)
         {
            if (logLevel >= 2)
            {
               logger.c(string.Format(StringTable.BjP(), (total - WHILE_STATE_M8_OVER)));
            }
            return true;
         }

         if (total >= WHILE_STATE_M7_SCORE)
         {
            if (logLevel >= 2)
            {
               logger.c(string.Format(StringTable.Bjp(), (total - WHILE_STATE_M7_SCORE)));
            }
            return true;
         }
         if (total >= WHILE_STATE_M6_TRICK)
         {
            ResendState(total - WHILE_STATE_M6_TRICK);
            return true;
         }
         if (total >= WHILE_STATE_M4_DECIDE)
         {
            return PromptNextPlay(total - WHILE_STATE_M4_DECIDE);
         }
         if (total >= WHILE_STATE_M3_NEXT_RND)
         {
            return BroadcastPending(total - WHILE_STATE_M3_NEXT_RND);
         }

         if (total >= WHILE_STATE_M2_PLYR_TRES)
         {
            return OfferCards(total - WHILE_STATE_M2_PLYR_TRES);
         }

         if (total >= WHILE_STATE_M1_PLYR_ADD)
         {
            return RequestReady(total - WHILE_STATE_M1_PLYR_ADD);
         }

         // A total under 100 is logged and returns false, which makes Update request a reset.
         if (total >= WHILE_STATE_M0_FAIL)
         {
            logger.i(StringTable.BjQ() + total + StringTable.GetString36());
            return false;
         }
         
         logger.i(StringTable.Bjq() + total + StringTable.GetString39());
         return false;
      }

      /// <summary>
      /// Ask the players that have not reported ready yet.
      /// </summary>
      private bool RequestReady(uint total)
      {
         logger.E(StringTable.BjR() + total + StringTable.GetString36());

         // Only seats still at Tricks 0, which a Group4 message in DispatchMessage has not yet
         // marked, are asked again.
         for (sbyte j = 0;
              j < GetStateRef().SeatCount; ++j)
         {
            if (GetStateRef().Players[j].Tricks == 0)
            {
               SendToSeat(j, MsgReadyRequest);
            }
         }

         return true;
      }

      /// <summary>
      /// Resend the full state to all players.
      /// </summary>
      private bool ResendState(uint total)
      {
         logger.E(StringTable.Bjr() + total + StringTable.GetString36());

         // Follows the same sequence as CompleteTurn and PromptNextPlay: the state goes into
         // msg2.Value with CopyFrom, SwapStateBytes prepares it for sending, and MsgFullState goes
         // to every seat.
         CardGroupCodes.Wrapper msg2 = new CardGroupCodes.Wrapper();
         msg2.Value = GetStateRef();
         msg2.Value.CopyFrom(in GetStateRef());
         SwapStateBytes(ref msg2.Value, true);
         Broadcast(MsgFullState, msg2);
         return true;
      }

      /// <summary>
      /// Request that all players be brought back in step with the state.
      /// </summary>
      public void RequestReset()
      {
         // A second request made before Update has applied the first is dropped.
         if (resetPending)
         {
            if (logLevel >= 2)
            {
               logger.e(StringTable.BjS());
            }
            return;
         }

         // Requests made within ResetCooldownSecs of the last applied reset are dropped; a
         // resetTime of 0 means no reset has happened yet.
         if (resetTime > 0 &&
             screen.yl < resetTime + ResetCooldownSecs)
         {
            if (logLevel >= 2)
            {
               logger.e(StringTable.Bjs());
            }
            return;
         }

         Log(StringTable.BjT(), 2);
         // Requests come from failed stall handling, a hand-size mismatch in ResolveTrick,
         // RejectPass and Group23 messages.
         resetPending = true;
      }

      /// <summary>
      /// Maybe log this or not.
      /// </summary>
      public void Log(string msg, int lvl = 1)
      {
         // The default level of 1 means a plain Log call needs logLevel 1 or more.
         if (logLevel >= lvl)
         {
            logger.c(msg);
         }
      }

      /// <summary>
      /// Check the passed cards and move them over to the players receiving them.
      /// </summary>
      public bool ValidateTable()
      {
         ref CardRules.GameState vars = ref GetStateRef();

         // deck.a() must be 0 before any card is handed on.
         if (vars.Deck.a() != 0)
         {
            logger.i(StringTable.Bjt() + vars.Deck.a() +
                                StringTable.Bjb());
            return false;
         }

         // Each seat must give Dealer across FirstSet and SecondSet, 0 for ThirdSet and FourthSet,
         // and a Bids count of exactly Declarer.
         for (int j = 0; j < vars.SeatCount; j++)
         {
            ref CardRules.GroupSetPair p = ref vars.Hands[j];
            if (p.FirstSet.A() + p.SecondSet.A() != vars.Dealer)
            {
               logger.i(StringTable.BjC() + p.FirstSet.A() + StringTable.Sr() + p.SecondSet.A() +
                     StringTable.Bjc() + j + StringTable.GetString39());
               return false;
            }

            if (p.ThirdSet.A() != 0)
            {
               logger.i(StringTable.BjE() + j + StringTable.Bjd() + p.ThirdSet.A() +
                     StringTable.GetString36());
               return false;
            }

            if (p.FourthSet.A() != 0)
            {
               logger.i(StringTable.Bje() + j + StringTable.Bjd() + p.FourthSet.A() +
                     StringTable.GetString36());
               return false;
            }

            if (vars.Bids.Entries[j].Count != vars.Declarer)
            {
               logger.i(StringTable.BjU() + vars.Bids.Entries[j].Count + StringTable.Bju() + j +
                     StringTable.GetString39());
               return false;
            }
         }

         /*  Make sure the passed cards are set aside.  */
         for (int j = 0; j < vars.SeatCount; j++)
         {
            // For each card in the seat's Bids entry for which SecondSet.Group.A(card) is false,
            // FirstSet.Group.A(card) must be true or the table fails. That card then goes through
            // FirstSet.Group.A(card, true) and SecondSet.Group.A(in card, false).
            ref CardRules.GroupSetPair p = ref vars.Hands[j];
            ref CardRules.TrickEntry q = ref vars.Bids.Entries[j];
            for (int k = 0;
                 k < q.Count; k++)
            {
               CardBasic pCard = q.Cards[k];
               if (!p.SecondSet.Group.A(pCard))
               {
                  if (!p.FirstSet.Group.A(pCard))
                  {
                     logger.i(string.Format(StringTable.BjV(), pCard, j));
                     return false;
                  }
                  p.FirstSet.Group.A(pCard, true);
                  p.SecondSet.Group.A(in pCard, false);
               }
            }
         }

         /*  Verify the counts.  */
         for (int j = 0; j < vars.SeatCount; j++)
         {
            // After that step SecondSet must give exactly the Bids count and FirstSet the rest;
            // Dealer 13 with a count of 3 needs 3 and 10.
            ref CardRules.GroupSetPair p = ref vars.Hands[j];
            ref CardRules.TrickEntry q = ref vars.Bids.Entries[j];
            if (p.SecondSet.A() != q.Count)
            {
               logger.i(StringTable.Bjv() + j + StringTable.BjW() + p.SecondSet.A() + StringTable.GetString34()
                           + q.Count +
                     StringTable.GetString39());
               return false;
            }

            int num = vars.Dealer - q.Count;
            if (p.FirstSet.A() != num)
            {
               logger.i(StringTable.Bjw() + p.FirstSet.A() +
                     StringTable.BjX() + num +
                     StringTable.BJu() + j + StringTable.GetString39());
               return false;
            }
         }

         /*  Move cards to receivers. */
         for (int j = 0; j < vars.SeatCount; j++)
         {
            // Each listed card goes through SecondSet.Group.A(card, true) and then to the FirstSet
            // of the seat that InitHand stored in the entry's Suit. A card that SecondSet does not
            // report fails the table, possibly after earlier seats' cards have already been handed
            // on.
            ref CardRules.GroupSetPair p = ref vars.Hands[j];
            ref CardRules.TrickEntry q = ref vars.Bids.Entries[j];
            for (int k = 0;
                 k < q.Count; k++)
            {
               CardBasic pCard = q.Cards[k];
               if (!p.SecondSet.Group.A(pCard))
               {
                  logger.i(StringTable.Ts() + pCard + StringTable.Bjx() + j
                              + StringTable.BjY());
                  return false;
               }
               p.SecondSet.Group.A(pCard, true);
               int pIdx = q.Suit;
               vars.Hands[pIdx].FirstSet.Group.A(in pCard, false);
            }
         }

         /*  Verify cards match needed.  */
         for (int j = 0; j < vars.SeatCount; j++)
         {
            // Finally SecondSet must give 0 and FirstSet must give Dealer for every seat; this
            // holds when each seat sends and receives exactly Declarer cards.
            ref CardRules.GroupSetPair p = ref vars.Hands[j];
            if (p.SecondSet.A() != 0)
            {
               logger.i(StringTable.Bjt() + p.SecondSet.A() +
                           StringTable.Bjy() + j + StringTable.GetString39());
               return false;
            }

            if (p.FirstSet.A() != vars.Dealer)
            {
               logger.i(StringTable.Bjw() + p.FirstSet.A() +
                     StringTable.BjX() + vars.Dealer +
                     StringTable.BJu() + j + StringTable.GetString39());
               return false;
            }
         }
         
         return true;
      }

      /// <summary>
      /// A player is ready.
      /// </summary>
      public void NotifyReady(sbyte plyrIdx)
      {
         Log(string.Format(StringTable.BjZ(), plyrIdx));
         ConfirmSeat(plyrIdx);
      }

      /// <summary>
      /// All players ready?
      /// </summary>
      public bool AllSeatsReady()
      {
         // With SeatCount 0 the loop is empty and the result is true.
         for (sbyte j = 0; j < GetStateRef().SeatCount; j++)
         {
            if (!GetStateRef().Players[j].IsReady)
            {
               return false;
            }
         }

         return true;
      }
      
      /// <summary>
      /// Start the first trick of the hand and tell all players.
      /// </summary>
      public void BeginTrick()
      {
         ref CardRules.GameState vars = ref GetStateRef();
         // Both round records are cleared first, so the lead search below writes into a fresh
         // Current.
         ClearRoundState(ref vars);
         ref CardRules.RoundState round = ref vars.Current;

         // When presets.E() is true, the seat holding the two of clubs leads, found by scanning
         // each seat's FirstSet; if no seat has it, Lead stays 0. Otherwise the seat after Trick
         // leads, so Trick 3 with four seats gives seat 0.
         if (presets.E())
         {
            round.Lead = 0;
            for (sbyte p = 0; p < vars.SeatCount; ++p)
            {
               ref CardRules.GroupSetPair plyr = ref vars.Hands[p];

               for (int j = 0; j < plyr.FirstSet.A(); j++)
               {
                  CardBasic pCard = plyr.FirstSet.Group[j];
                  if (pCard.Suit == Cards.Suit.Clubs &&
                      pCard.Rank == Cards.Rank.Two)
                  {
                     round.Lead = p;
                     // Setting j and p to their bounds leaves both loops at the first match.
                     j        = plyr.FirstSet.A();
                     p        = vars.SeatCount;
                  }
               }
            }
         }
         else
         {
            round.Lead = (sbyte) (vars.Trick + 1);

            if (round.Lead >= vars.SeatCount)
            {
               round.Lead = (sbyte) (round.Lead - vars.SeatCount);
            }
         }

         // round.Dealer is the seat whose turn it is; HandlePlayCard accepts a play only from that
         // seat and then moves it on.
         round.Dealer = round.Lead;
         // Only the lead seat gets an Order from EvaluateEligibility; an Order of 1 makes
         // PromptNextPlay ask that seat for a claim.
         round.Entries[round.Dealer].Order = EvaluateEligibility();
         round.IsOver = false;
         // IsScored true lets SendStateUpdate serve the round from here on.
         vars.IsScored = true;

         // The round is sent together with the phase, which is already Rank4 when Update calls
         // this.
         CardGroupCodes.Holder msg1 = new CardGroupCodes.Holder();
         msg1.Flag = (sbyte) vars.Trump;
         msg1.Target = vars.Current;
         msg1.Target.A(in vars.Current);

         Broadcast(MsgRoundStarted, msg1);
      }

      /// <summary>
      /// Helper function for starting rounds of plays.
      /// </summary>
      public static void ClearRoundState(ref CardRules.GameState vars)
      {
         vars.Current = new CardRules.RoundState();
         vars.Current.A();
         vars.Previous = new CardRules.RoundState();
         vars.Previous.A();

         // The same reset runs on Current and then on Previous by re-pointing the ref local round.
         // Round -1 means no trick winner yet, Turn 0 empties the recorded tricks, and Order and
         // Priority -1 mean no claim check and no choice.
         for (int j = 0; j < 2; j++)
         {
            ref CardRules.RoundState round = ref vars.Current;
            if (j == 1)
            {
               round = ref vars.Previous;
            }
            round.Round = -1;
            round.Turn = 0;

            for (int k = 0; k < MaxHandCards; k++)
            {
               for (int l = 0; l < MaxPlayers; l++)
               {
                  round.Scores[k].Group.B(true);
               }
            }

            for (int k = 0; k < MaxPlayers; k++)
            {
               ref CardRules.BidEntry play = ref round.Entries[k];
               play.IsWinner = false;
               play.Card.A();
               play.Order = -1;
               play.Priority = -1;
            }
         }
      }

      /// <summary>
      /// A card has been played; error checking is done here.
      /// </summary>
      public bool HandlePlayCard(in CardGroupCodes.CardEntry msg)
      {
         ref CardRules.GameState vars = ref GetStateRef();
         ref CardRules.RoundState round = ref vars.Current;
         // msg.Count is the playing seat; ApplyPlay has already checked it against SeatCount and
         // the sender.
         ref CardRules.GroupSetPair p = ref vars.Hands[msg.Count];

         // A seat whose ThirdSet.A() is positive is ignored with true, as is a seat playing out of
         // turn, so duplicate plays do not count as errors.
         if (p.ThirdSet.A() > 0)
         {
            logger.i(string.Format(StringTable.Bjz(), msg.Count));
            return true;
         }

         if (msg.Count != round.Dealer)
         {
            logger.i(string.Format(StringTable.BKA(), round.Dealer, msg.Count));
            return true;
         }
         
         // When FirstSet.Group.A(card, true) is false, the card is searched for. If ThirdSet is
         // empty, every seat's sets are logged: the play is refused when any seat holds the card
         // and goes ahead when none does. Any other case is refused.
         if (!p.FirstSet.Group.A(msg.Card, true))
         {
            if (p.ThirdSet.A() == 1 &&
                p.ThirdSet.bZo.A(msg.Card))
            {
               logger.i(StringTable.BKa());
               logger.i(string.Format(StringTable.BKB(), msg.Card, msg.Count));
               p.ThirdSet.bZo.B(true);
            }
            else if (p.ThirdSet.A() == 0)
            {
               /*  Check all players for the card.  */
               logger.i(StringTable.BKa());
               for (int j = 0; j < vars.SeatCount; j++)
               {
                  ref CardRules.GroupSetPair pPlay = ref vars.Hands[j];
                  App.Chat.s.A(pPlay.FirstSet.Group, string.Format(StringTable.BKb(), j), true);
                  App.Chat.s.A(pPlay.ThirdSet.bZo, string.Format(StringTable.BKC(), j), true);
                  App.Chat.s.A(pPlay.FourthSet.bZP, string.Format(StringTable.BKc(), j), true);
               }

               bool found = false;
               for (int j = 0; j < vars.SeatCount; j++)
               {
                  ref CardRules.GroupSetPair pPlay = ref vars.Hands[j];

                  if (pPlay.FirstSet.Group.A(msg.Card))
                  {
                     found = true;
                  }
                  if (pPlay.ThirdSet.bZo.A(msg.Card))
                  {
                     found = true;
                  }
                  if (pPlay.FourthSet.bZP.A(msg.Card))
                  {
                     found = true;
                  }
               }
               if (found)
               {
                  logger.i(string.Format(StringTable.BKD(), msg.Card, msg.Count));
                  return false;
               }
               logger.i(string.Format(StringTable.BKd(), msg.Card, msg.Count));
            }
            else
            {
               logger.i(StringTable.BKE() + msg.Card
                           + StringTable.BKe() + msg.Count
                           + StringTable.BKF());
               App.Chat.s.A(p.FirstSet.Group, StringTable.BKf(), false);
               App.Chat.s.A(p.ThirdSet.bZo, StringTable.BKG(), false);
               return false;
            }
         }

         // The card is passed to ThirdSet and recorded in the round entry. IsWinner true marks
         // that this seat has played in this trick, which is how CheckTrickComplete and
         // PromptNextPlay read it.
         p.ThirdSet.bZo.A(in msg.Card, false);

         round.Entries[msg.Count].Card = msg.Card;
         round.Entries[msg.Count].IsWinner = true;
         
         GetObserver()?.PlaceCard(msg.Count, msg.Card, round.Lead);

         // The turn moves on with wrap-around, and once it is back at Lead every seat has played.
         // With lead seat 2 of four, the order is 2, 3, 0, 1, then back to 2.
         round.Dealer++;
         if (round.Dealer >= vars.SeatCount)
         {
            round.Dealer = 0;
         }

         if (round.Dealer == round.Lead)
         {
            CheckTrickComplete();
         }
         return true;
      }

      /// <summary>
      /// Return true if this last play results in another play.
      /// </summary>
      private bool CheckTrickComplete()
      {
         ref CardRules.GameState vars = ref GetStateRef();
         ref CardRules.RoundState round = ref vars.Current;
         // IsPaused is cleared on every call, so Update's Rank4 retry happens once per pause.
         round.IsPaused = false;

         if (round.Dealer != round.Lead)
         {
            logger.i(string.Format(StringTable.BKg(), round.Dealer, round.Lead));
            return false;
         }

         // Every seat must have played, and no recorded Card may satisfy B(); otherwise the result
         // is false.
         bool plysDone = true;
         for (sbyte j = 0; j < vars.SeatCount; j++)
         {
            if (!round.Entries[j].IsWinner ||
                round.Entries[j].Card.B())
            {
               plysDone = false;
               break;
            }
         }

         if (!plysDone)
         {
            logger.i(StringTable.BKH());
            return false;
         }

         return ResolveTrick();
      }

      /// <summary>
      /// Return true if this function results in another play.
      /// </summary>
      public bool ResolveTrick()
      {
         ref CardRules.GameState vars = ref GetStateRef();
         ref CardRules.RoundState pRound = ref vars.Current;

         // foundAce is true when any seat's ThirdSet.A() is positive, as after a completed trick.
         // It is false when a claim is confirmed before the leader has played.
         bool foundAce = false;
         for (int j = 0; j < vars.SeatCount; j++)
         {
            if (vars.Hands[j].ThirdSet.A() > 0)
            {
               foundAce = true;
               break;
            }
         }

         // done means nothing is left: no ThirdSet.A() is positive and every FirstSet.A() is 0.
         bool done = false;
         if (!foundAce)
         {
            done = true;
            for (int j = 0; j < vars.SeatCount; j++)
            {
               if (vars.Hands[j].FirstSet.A() > 0)
               {
                  done = false;
                  break;
               }
            }
         }

         if (!done)
         {
            // Unless this is a claim made before the lead, every seat must have ThirdSet.A() equal
            // to 1 and equal FirstSet.A() values; unequal hands request a reset.
            if (foundAce ||
                pRound.Entries[pRound.Lead].Order != 1)
            {
               for (int j = 0; j < vars.SeatCount; j++)
               {
                  if (vars.Hands[j].ThirdSet.A() != 1)
                  {
                     logger.i(vars.Hands[j].ThirdSet.A() +
                                 StringTable.BKh() + j +
                                 StringTable.BKI());
                     return false;
                  }
                  if (j > 0)
                  {
                     if (vars.Hands[j].FirstSet.A() !=
                         vars.Hands[j - 1].FirstSet.A())
                     {
                        logger.i(StringTable.BKi());
                        RequestReset();
                        return false;
                     }
                  }
               }
            }
         }

         bool isAce = false;

         if (done)
         {
            // When done, a trick winner must already be recorded in Round.
            if (pRound.Round < 0)
            {
               logger.i(StringTable.BKJ());
               return false;
            }
         }
         else
         {
            // A lead Order other than 0, as set by EvaluateEligibility, takes the claim path, in
            // which the claiming seat takes every remaining trick.
            if (pRound.Entries[pRound.Lead].Order != 0)
            {
               if (foundAce)
               {
                  /*  The trick on the table closes first: the claimer led it and takes it.  */
                  pRound.Round = pRound.Dealer;
                  // With cards in ThirdSet, that trick is recorded first, won by round.Dealer,
                  // which CheckTrickComplete required to equal Lead.
                  ref CardRules.ScoreEntry trick = ref pRound.Scores[pRound.Turn++];
                  trick.Points = pRound.Lead;
                  trick.Bonus = pRound.Round;
                  trick.Group.B(true);
                  for (sbyte j = 0; j < vars.SeatCount; j++)
                  {
                     trick.Group.A(in vars.Hands[j].ThirdSet.bZo[0], false);
                  }
                  GetObserver()?.ApplyWithFlags(in vars, false, false);
               }
               isAce = true;

               // Each index j of the claimer's FirstSet becomes one recorded trick holding the
               // j-th FirstSet card of every seat, with the claimer in both Points and Bonus.
               // Three cards each give three entries, and Turn grows by 3. This relies on all
               // FirstSet values matching, which was checked above.
               ref CardRules.SecondaryGroupSet playHand = ref vars.Hands[vars.Current.Dealer].FirstSet;
               for (int j = 0; j < playHand.A(); j++)
               {
                  ref CardRules.ScoreEntry mult = ref vars.Current.Scores[vars.Current.Turn];
                  mult.Points = vars.Current.Dealer;
                  mult.Bonus = vars.Current.Dealer;
                  mult.Group.B(true);
                  for (int k = 0; k < vars.SeatCount; k++)
                  {
                     CardBasic card = vars.Hands[k].FirstSet.Group[j];
                     mult.Group.A(in card, false);
                  }
                  vars.Current.Turn++;
               }

               // The ThirdSet cards of every seat, and then all of their FirstSet cards, are
               // passed to the claimer's FourthSet.bZP.A.
               if (foundAce)
               {
                  for (int j = 0; j < vars.SeatCount; j++)
                  {
                     ref CardRules.GroupSetPair pThrow = ref vars.Hands[j];
                     CardBasic pAce = pThrow.ThirdSet.bZo[0];
                     pThrow.ThirdSet.bZo.A(pAce, true);
                     vars.Hands[pRound.Dealer].FourthSet.bZP.A(in pAce, false);
                  }
               }

               for (int j = 0; j < vars.SeatCount; j++)
               {
                  ref CardRules.GroupSetPair pThrow = ref vars.Hands[j];
                  // The loop counts down from FirstSet.A() while reading index 0 each time.
                  for (int k = pThrow.FirstSet.A(); k > 0;)
                  {
                     CardBasic pAce = pThrow.FirstSet.Group[0];
                     pThrow.FirstSet.Group.A(pAce, true);
                     vars.Hands[pRound.Dealer].FourthSet.bZP.A(in pAce, false);
                     k--;
                  }
               }

               // The claimer is recorded as the winner.
               vars.Current.Round = vars.Current.Dealer;
            }
            else
            {
               /*  Regular play.  */
               Cards.Suit pSuit
                  = vars.Hands[pRound.Lead].ThirdSet.bZo[0].Suit;
               // In a regular trick, the winner is the seat whose ThirdSet card has the lead
               // seat's suit and the greatest Rank value; cards of other suits never win, whatever
               // their rank. If no winner is found, the call fails through logger.N.
               pRound.Round = -1;
               Cards.Rank pRank = Cards.Rank.Unset;
               for (sbyte j = 0; j < vars.SeatCount; j++)
               {
                  CardBasic pCard = vars.Hands[j].ThirdSet.bZo[0];
                  if (pCard.Suit == pSuit &&
                      pCard.Rank > pRank)
                  {
                     pRank = pCard.Rank;
                     pRound.Round = j;
                  }
               }

               if (pRound.Round < 0)
               {
                  logger.N(null);
                  return false;
               }

               // The trick is recorded at index Turn, with Lead in Points and the winner in Bonus,
               // which ComputeScores uses to credit points. Every seat's ThirdSet card is then
               // passed to the winner's FourthSet.
               ref CardRules.ScoreEntry mult = ref pRound.Scores[pRound.Turn];
               mult.Points = pRound.Lead;
               mult.Bonus = pRound.Round;
               mult.Group.B(true);

               for (sbyte j = 0; j < vars.SeatCount; j++)
               {
                  mult.Group.A(in vars.Hands[j].ThirdSet.bZo[0], false);
               }

               pRound.Turn++;
               for (int j = 0; j < vars.SeatCount; j++)
               {
                  ref CardRules.GroupSetPair pThrow = ref vars.Hands[j];
                  CardBasic pAce = pThrow.ThirdSet.bZo[0];
                  pThrow.ThirdSet.bZo.A(pAce, true);
                  vars.Hands[pRound.Round].FourthSet.bZP.A(in pAce, false);
               }
            }

            /*  Check whether any points are left in the hands.  */
            if (!isAce)
            {
               // After a regular trick, when seat 0's FirstSet.A() is at least 2, IsOver becomes
               // true unless some hand still holds a suit-0 card, the queen of spades or a card
               // that presets.A accepts. When the hand is over, each seat's remaining FirstSet
               // cards are passed to its own FourthSet.
               if (vars.Hands[0].FirstSet.A() >= 2)
               {
                  pRound.IsOver = true;
                  for (int j = 0; j < vars.SeatCount; j++)
                  {
                     for (int k = 0;
                          k < vars.Hands[j].FirstSet.A(); k++)
                     {
                        CardBasic pCard
                           = vars.Hands[j].FirstSet.Group[k];
                        bool pass = false;
                        if ((sbyte) pCard.Suit == 0)
                        {
                           pass = true;
                        }
                        else if (pCard.Suit == Cards.Suit.Spades &&
                                 pCard.Rank == Cards.Rank.Queen)
                        {
                           pass = true;
                        }
                        else if (presets.A(pCard))
                        {
                           pass = true;
                        }

                        if (pass)
                        {
                           pRound.IsOver = false;
                           k          = DeckSize;
                           j          = vars.SeatCount;
                        }
                     }
                  }
               }

               if (pRound.IsOver)
               {
                  if (logLevel > 0 &&
                      trickLogLevel > 0)
                  {
                     logger.F(StringTable.BKj());
                  }

                  for (int j = 0; j < vars.SeatCount; j++)
                  {
                     ref CardRules.GroupSetPair pThrow = ref vars.Hands[j];
                     for (sbyte k = pThrow.FirstSet.A(); k > 0;)
                     {
                        CardBasic pCard = pThrow.FirstSet.Group[0];
                        pThrow.FirstSet.Group.A(pCard, true);
                        pThrow.FourthSet.bZP.A(in pCard, false);
                        k--;
                     }
                  }
               }
            }
         }

         // The replay cursor learns whether this was a claim and whether the hand ended early.
         GetObserver()?.ApplyWithFlags(in vars, isAce, pRound.IsOver);

         if (done)
         {
            if (logLevel > 0 &&
                trickLogLevel > 0)
            {
               logger.F(StringTable.BKK() + pRound.Trump + StringTable.BKk());
            }
         }
         else if (isAce)
         {
            if (logLevel > 0 &&
                trickLogLevel > 0)
            {
               logger.F(StringTable.BKK() + pRound.Trump + StringTable.BKL() );
            }
         }
         else if (pRound.IsOver)
         {
            if (logLevel > 0 &&
                trickLogLevel > 0)
            {
               logger.F(StringTable.BKK() + pRound.Trump + StringTable.BKl() );
            }
         }
         else
         {
            if (pRound.Round < 0)
            {
               logger.i(StringTable.BKJ());
               RequestReset();
               return false;
            }

            // The hand continues: the finished trick becomes Previous, the winner leads and plays
            // first, Round resets to -1, and Current.Trump counts up to the trick number that
            // ApplyPlay expects in msg.Index.
            vars.Previous = vars.Current;
            vars.Previous.A( in vars.Current);
            pRound.Lead = pRound.Round;
            pRound.Dealer = pRound.Lead;
            pRound.Round = -1;

            pRound.Trump++;
            for (int j = 0; j < vars.SeatCount; j++)
            {
               ref CardRules.BidEntry pPlay = ref pRound.Entries[j];
               pPlay.IsWinner = false;
               pPlay.Card.A();
            }

            if (logLevel > 0 &&
                trickLogLevel > 0)
            {
               logger.F(string.Format(StringTable.BKM(),
                  pRound.Trump - 1, pRound.Lead));
            }
         }

         // The new lead gets its claim check only when the hand goes on normally.
         if (!done &&
             vars.Hands[0].FirstSet.A() > 0 &&
             !pRound.IsOver)
         {
            if (!isAce)
            {
               pRound.Entries[pRound.Lead].Order 
                  = EvaluateEligibility();
            }
         }

         /*  Start next round.  */
         if (done ||
             vars.Hands[0].FirstSet.A() <= 0 ||
             pRound.IsOver)
         {
            // A hand that is done, emptied or over goes to PromptNextSeat, and a false result
            // there makes ResolveTrick return false.
            if (!PromptNextSeat())
            {
               return false;
            }
         }

         return true;
      }

      /// <summary>
      /// For the opening play, check whether the leader is sure to take all remaining tricks;
      /// returns 1 if so, otherwise 0.
      /// </summary>
      public sbyte EvaluateEligibility()
      {
         ref CardRules.GameState vars = ref GetStateRef();
         ref CardRules.RoundState pRound = ref vars.Current;
         // The check applies only before the leader plays: Lead must be in range and equal to the
         // seat on turn.
         if (pRound.Lead < 0 || pRound.Lead >= vars.SeatCount)
         {
            logger.i(StringTable.BJH() + pRound.Lead + StringTable.FD()
                        + vars.SeatCount + StringTable.GetString36());
            return 0;
         }

         if (pRound.Lead != pRound.Dealer)
         {
            logger.i(StringTable.BKm() + pRound.Lead
                        + StringTable.BKN() + pRound.Dealer + StringTable.GetString39());
            return 0;
         }

         // Any queen of spades left in a hand rules a claim out.
         for (int j = 0; j < vars.SeatCount; j++)
         {
            ref CardRules.SecondaryGroupSet pHand = ref vars.Hands[j].FirstSet;
            for (int k = 0;
                 k < pHand.A(); k++)
            {
               if (pHand.Group[k].a(Cards.Suit.Spades,
                  Cards.Rank.Queen))
               {
                  return 0;
               }
            }
         }

         /*  Check whether points were already split.  */
         if (FindHighestSeat() >= 0)
         {
            // So does a single seat holding points in its FourthSet, because FindHighestSeat then
            // returns that seat; with no holder or several holders it returns -1.
            return 0;
         }

         ref CardRules.SecondaryGroupSet pLeader = ref vars.Hands[pRound.Lead].FirstSet;

         // The leader needs at least 3 cards, and for each of them no other seat may hold a card
         // of the same suit with a greater Rank value; suits the leader lacks are not checked. A
         // leader holding the top three remaining clubs and nothing else gets 1.
         if (pLeader.A() < 3)
         {
            return 0;
         }

         for (int j = 0;
              j < pLeader.A(); j++)
         {
            for (int k = 0; k < vars.SeatCount; k++)
            {
               if (k != pRound.Lead)
               {
                  ref CardRules.SecondaryGroupSet pPlyrHand = ref vars.Hands[k].FirstSet;
                  for (int l = 0; l < pPlyrHand.A(); l++)
                  {
                     if (pPlyrHand.Group[l].Suit
                         == pLeader.Group[j].Suit)
                     {
                        if (pPlyrHand.Group[l].Rank
                            > pLeader.Group[j].Rank)
                        {
                           return 0;
                        }
                     }
                  }
               }
            }
         }

         if (logLevel > 0 &&
             trickLogLevel > 0)
         {
            logger.F(StringTable.BKm() + pRound.Lead + StringTable.BKn());
         }
         return 1;
      }

      /// <summary>
      /// Finish the hand; the player who took all points may first be asked for a choice.
      /// </summary>
      public bool PromptNextSeat()
      {
         ref CardRules.GameState vars = ref GetStateRef();
         ref CardRules.RoundState pRound = ref vars.Current;

         // Unless the hand ended early, every FirstSet must be empty; otherwise the method fails
         // and the hand stays open.
         if (!pRound.IsOver)
         {
            for (int j = 0; j < vars.SeatCount; j++)
            {
               if (vars.Hands[j].FirstSet.A() > 0)
               {
                  logger.i(StringTable.BJj() + j + StringTable.BKO() +
                     vars.Hands[j].FirstSet.A() + StringTable.BKo());
                  return false;
               }
            }
         }

         if (logLevel > 0 && trickLogLevel > 0)
         {
            logger.F(StringTable.BKP());
            logger.F(StringTable.BKp());
            logger.F(StringTable.BKP());
         }

         sbyte winIdx = FindHighestSeat();

         // When exactly one seat holds points and presets.F() is 2, that seat must choose. Phase
         // becomes its index + 1, so 0 can mean no pending choice, and scoring waits for
         // HandleSwap. Otherwise scoring runs now.
         if (winIdx >= 0 && presets.F() == 2)
         {
            pRound.Entries[winIdx].Priority = -1;
            pRound.Phase = (sbyte) (winIdx + 1);

            if (logLevel > 0 && trickLogLevel > 0)
            {
               Log(StringTable.BKQ() + winIdx + StringTable.GetString39());
            }
            return true;
         }

         pRound.Phase = 0;
         CompleteTurn();
         return true;
      }

      /// <summary>
      /// The leader confirmed taking all remaining tricks.
      /// </summary>
      public bool HandleConfirm(int plyrIdx)
      {
         ref CardRules.RoundState pRound = ref GetStateRef().Current;
         // Only the lead seat, with an Order of 1 from EvaluateEligibility, can confirm.
         // ResolveTrick then takes the claim path, and its result is not passed back.
         if (plyrIdx != pRound.Lead)
         {
            logger.i(StringTable.BKq() + plyrIdx + StringTable.BKR() + pRound.Lead +
               StringTable.GetString36());
            return false;
         }

         if (pRound.Entries[pRound.Lead].Order != 1)
         {
            logger.i(string.Format(StringTable.BKr(), pRound.Lead, pRound.Entries[pRound.Lead].Order));
            return false;
         }

         if (confirmLogLevel > 0 && trickLogLevel > 0)
         {
            Log(StringTable.BKm() + pRound.Lead + StringTable.BKS());
         }

         ResolveTrick();
         return true;
      }

      /// <summary>
      /// The player who took all points made a choice.
      /// </summary>
      public bool HandleSwap(in CardGroupCodes.Triple msg)
      {
         ref CardRules.RoundState pRound = ref GetStateRef().Current;
         // msg.X must equal the current trick number or differ from it by one; otherwise the
         // message is ignored with true.
         if (msg.X != pRound.Trump && msg.X != pRound.Trump + 1 &&
             msg.X != pRound.Trump - 1)
         {
            logger.E(StringTable.BJl() + msg.X + StringTable.FD()
                        + pRound.Trump + StringTable.GetString36());
            return true;
         }

         if (pRound.Phase <= 0)
         {
            logger.i(StringTable.BKs());
            return false;
         }

         // Phase holds the choosing seat plus one, such as 3 for seat 2, so msg.Y must match it.
         if (pRound.Phase != msg.Y + 1)
         {
            logger.i(string.Format(StringTable.BKT(), pRound.Phase - 1, msg.Y));
            return false;
         }

         // The choice goes into Priority, which CompleteTurn reads when presets.F() is 2;
         // ValidateSwapMessage limits it to 0, 1 or 2.
         pRound.Entries[msg.Y].Priority = msg.Z;
         pRound.Phase  = 0;

         // A choice made against the previous trick number is mirrored into Previous.
         if (msg.X == pRound.Trump - 1)
         {
            GetStateRef().Previous.Entries[msg.Y].Priority = msg.Z;
            GetStateRef().Previous.Phase              = 0;
         }

         if (confirmLogLevel > 0 && trickLogLevel > 0)
         {
            logger.F(StringTable.BKt() + msg.Z + StringTable.BKU() + msg.Y + StringTable.GetString39());
         }
         CompleteTurn();
         return true;
      }

      /// <summary>
      /// Score the hand and move to the next state, telling all players.
      /// </summary>
      public bool CompleteTurn()
      {
         ref CardRules.GameState vars = ref GetStateRef();
         // TrimHistory runs first so that the slot at Score is free and zeroed.
         TrimHistory(ref vars);
         sbyte winIdx = FindHighestSeat();

         sbyte aceIdx = -1;

         short[] points;
         // With no single point holder, Marks records -1 and each seat scores the ScoreCard values
         // of its own FourthSet.
         if (winIdx < 0)
         {
            vars.Marks[vars.Score] = -1;
            for (int i = 0;
                 i < vars.SeatCount; ++i)
            {
               for (int k = 0;
                    k < vars.Hands[i].FourthSet.A(); k++)
               {
                  vars.Players[i].Counters[vars.Score] 
                     += ScoreCard(presets, in vars.Hands[i].FourthSet.bZP[k]);
               }
            }
         }
         else
         {
            if (logLevel > 0 &&
                trickLogLevel > 0)
            {
               Log(StringTable.BJj() + winIdx + StringTable.BKu());
            }

            // A single point holder is recorded in Marks, and presets.F() picks the outcome. A
            // value of 2 defers to the holder's choice in Priority, and a missing choice is taken
            // as 0.
            vars.Marks[vars.Score] = winIdx;
            aceIdx       = presets.F();

            if (aceIdx == 2)
            {
               aceIdx = vars.Current.Entries[winIdx].Priority;

               if (aceIdx < 0)
               {
                  logger.i(StringTable.BKV());
                  aceIdx = 0;
               }
            }

            // Outcome 0 adds the holder's card values to every other seat; any other outcome
            // subtracts them from the holder. Cards that presets.A accepts are left out here. With
            // rules.a() zero, thirteen suit-0 cards and the queen of spades, none of them accepted
            // by presets.A, give 13 + 13 = 26.
            if (aceIdx == 0)
            {
               for (int i = 0;
                    i < vars.SeatCount; ++i)
               {
                  if (i != winIdx)
                  {
                     for (int k = 0;
                          k < vars.Hands[winIdx].FourthSet.A(); ++k)
                     {
                        if (!presets.A(vars.Hands[winIdx].FourthSet.bZP[k]))
                        {
                           vars.Players[i].Counters[vars.Score] 
                              += ScoreCard(presets, in vars.Hands[winIdx].FourthSet.bZP[k]);
                        }
                     }
                  }
               }
            }
            else
            {
               for (int k = 0;
                    k < vars.Hands[winIdx].FourthSet.A(); ++k)
               {
                  if (!presets.A(vars.Hands[winIdx].FourthSet.bZP[k]))
                  {
                     vars.Players[winIdx].Counters[vars.Score] 
                        -= ScoreCard(presets, in vars.Hands[winIdx].FourthSet.bZP[k]);
                  }
               }
            }

            /*  Cards with their own value still count for their holders.  */
            if (presets.D() > 0)
            {
               // When presets.D() is positive, cards that presets.A accepts still score for
               // whoever holds them, at ScoreCard's -10 each.
               for (int i = 0;
                    i < vars.SeatCount; ++i)
               {
                  for (int k = 0;
                       k < vars.Hands[i].FourthSet.A(); k++)
                  {
                     if (presets.A(vars.Hands[i].FourthSet.bZP[k]))
                     {
                        vars.Players[i].Counters[vars.Score] 
                           += ScoreCard(presets, in vars.Hands[i].FourthSet.bZP[k]);
                     }
                  }
               }
            }
         }

         // The per-hand points are added to the running Weight, and the array goes to the replay
         // cursor.
         points = new short[vars.SeatCount];
         for (sbyte i = 0;
              i < vars.SeatCount; ++i)
         {
            points[i] = vars.Players[i].Counters[vars.Score];
            vars.Players[i].Weight += points[i];
         }

         // Score moves to the next history slot, and Limit is incremented along with it.
         vars.Score++;
         vars.Limit++;
         vars.Current.IsOver = false;

         GetObserver()?.ApplyWithRanges(in vars, winIdx >= 0 ? winIdx : (sbyte?) null, 
            aceIdx >= 0 ? aceIdx : (sbyte?) null, points);

         MarkWinners();

         // A finished game moves to Rank6 and calls gameOverHandler; otherwise Rank5 waits for
         // TryStartRound. The full state is sent after the phase is set, so clients receive the
         // new phase.
         if (vars.IsFinished)
         {
            GetObserver()?.ApplyToRoot(in vars);

            vars.Trump = CardRules.CardRank.Rank6;

            if (logLevel > 0 &&
                trickLogLevel > 0)
            {
               logger.F(StringTable.BKP());
               logger.F(StringTable.BKv());
               logger.F(StringTable.BKP());
            }

            gameOverHandler();
         }
         else
         {
            vars.Trump = CardRules.CardRank.Rank5;
         }

         CardGroupCodes.Wrapper msg2 = new CardGroupCodes.Wrapper();
         msg2.Value = vars;
         msg2.Value.CopyFrom(in vars);
         SwapStateBytes(ref msg2.Value, true);
         Broadcast(MsgFullState, msg2);

         return true;
      }

      /// <summary>
      /// Save last 50 hands.
      /// </summary>
      public static void TrimHistory(ref CardRules.GameState vars)
      {
         // Once Score reaches HistorySize, every slot moves down by one and the last slot is
         // cleared, for all MaxPlayers slots. Score 50 drops hand 0, moves hands 1 to 49 into
         // slots 0 to 48 and leaves Score at 49.
         if (vars.Score >= HistorySize)
         {
            vars.Score = HistorySize;
            for (int j = 1; j < HistorySize; j++)
            {
               vars.Marks[j - 1] = vars.Marks[j];

               for (int k = 0; k < MaxPlayers; k++)
               {
                  vars.Players[k].Counters[j - 1] = vars.Players[k].Counters[j];
               }
            }

            vars.Score = (HistorySize - 1);
            vars.Marks[HistorySize - 1] = -1;
            for (int j = 0; j < MaxPlayers; j++)
            {
               vars.Players[j].Counters[HistorySize - 1] = 0;
            }
         }

         /*  Init new hand.  */
         vars.Marks[vars.Score] = -1;
         // The current slot starts with no holder and zero points for the seated players.
         for (int j = 0;
              j < vars.SeatCount; ++j)
         {
            vars.Players[j].Counters[vars.Score] = 0;
         }
      }

      /// <summary>
      /// Returns the only player index holding points, or -1 if more than one holds points.
      /// </summary>
      public sbyte FindHighestSeat()
      {
         ref CardRules.GameState vars = ref GetStateRef();

         int nth = 0;
         sbyte winIdx = -1;

         // Counts the seats whose FourthSet holds a card with a positive ScoreCard value, stopping
         // at the first such card for each seat. The seat is returned only when exactly one
         // qualifies; -1 comes back both for none and for several. Negative values such as -10 do
         // not count.
         for (sbyte i = 0;
              i < vars.SeatCount; ++i)
         {
            for (int k = 0;
                 k < vars.Hands[i].FourthSet.A(); ++k)
            {
               if (ScoreCard(presets, in vars.Hands[i].FourthSet.bZP[k]) > 0)
               {
                  nth++;
                  winIdx = i;
                  k      = DeckSize;
               }
            }
         }

         if (nth > 1)
         {
            return -1;
         }

         return winIdx;
      }

      /// <summary>
      /// Get the points of a card.
      /// </summary>
      public static short ScoreCard(PresetTable rules, in CardBasic card)
      {
         if (rules == null)
         {
            Logger.K(null);
            return 0;
         }

         // Cards that presets.A accepts are checked first and score -10 in either rule mode.
         if (rules.A(card)) 
         {
            return -10;
         }

         // When rules.a() is positive, a suit-0 card scores its numeric Rank and the queen of
         // spades scores 25; otherwise they score 1 and 13. Every other card scores 0.
         if (rules.a() > 0)
         {
            if ((sbyte) card.Suit == 0) 
            {
               return (sbyte) card.Rank;
            }

            if (card.a(Cards.Suit.Spades, Cards.Rank.Queen)) 
            {
               return 25;
            }
         }
         else
         {
            if ((sbyte) card.Suit == 0) 
            {
               return 1;
            }
            
            if (card.a(Cards.Suit.Spades, Cards.Rank.Queen))
            {
               return 13;
            }
         }

         return 0;
      }

      /// <summary>
      /// Start the next hand once the hand has been scored.
      /// </summary>
      public bool TryStartRound(bool failFlag)
      {
         ref CardRules.GameState vars = ref GetStateRef();
         // A new hand can start only in Rank5, after a scored hand that did not end the game;
         // failFlag only decides whether a refusal is logged.
         if (vars.Trump != CardRules.CardRank.Rank5)
         {
            if (failFlag)
            {
               logger.i(StringTable.BKW() + vars.Trump + StringTable.GetString39());
               return false;
            }
            return false;
         }

         // FourthSet and Bids are cleared for all MaxPlayers slots before InitHand deals again.
         for (sbyte i = 0;
              i < MaxPlayers; ++i)
         {
            vars.Hands[i].FourthSet.bZP.B(true);
            vars.Bids.Entries[i] = new CardRules.TrickEntry();
            vars.Bids.Entries[i].Init();
         }

         InitHand();
         return true;
      }

      /// <summary>
      /// Mark the game as finished once a player reaches the score limit.
      /// </summary>
      public bool MarkWinners()
      {
         ref CardRules.GameState vars = ref GetStateRef();

         int gameScore = presets.A();
         bool aboveFlag = false;
         for (int j = 0;
              j < vars.SeatCount; ++j)
         {
            // The game ends once any seat's Weight reaches presets.A().
            if (vars.Players[j].Weight >= gameScore)
            {
               aboveFlag = true;
            }
         }

         if (!aboveFlag)
         {
            return false;
         }

         GetScoreRange(out int highScore, out int lowScore);

         // Seats lists the seats tied at the lowest Weight, with Leader as their count, and Teams
         // lists those at the highest, with Round as their count. Weights 40, 101, 40 and 77 give
         // Seats 0 and 2 (Leader 2) and Teams 1 (Round 1).
         vars.Leader = 0;
         vars.Round = 0;

         for (sbyte i = 0;
              i < vars.SeatCount; ++i)
         {
            if (vars.Players[i].Weight == lowScore)
            {
               vars.Seats[vars.Leader] = i;
               vars.Leader           = (sbyte) (vars.Leader + 1);
            }

            if (vars.Players[i].Weight == highScore)
            {
               vars.Teams[vars.Round] = i;
               vars.Round           = (sbyte) (vars.Round + 1);
            }
         }

         vars.IsFinished = true;
         return true;
      }

      /// <summary>
      /// Return the high and low scores.
      /// </summary>
      private void GetScoreRange(out int highScore, out int lowScore)
      {
         ref CardRules.GameState vars = ref GetStateRef();

         // The first seat seeds both values; with SeatCount 0 both stay 0.
         lowScore = 0;
         highScore = 0;
         for (int j = 0;
              j < vars.SeatCount; ++j)
         {
            if (j == 0 || vars.Players[j].Weight < lowScore)
            {
               lowScore = vars.Players[j].Weight;
            }
         }

         for (int j = 0;
              j < vars.SeatCount; ++j)
         {
            if (j == 0 || vars.Players[j].Weight > highScore)
            {
               highScore = vars.Players[j].Weight;
            }
         }
      }

      /// <summary>
      /// Return true if the player has the lowest score.
      /// </summary>
      public bool IsLowestSeat(sbyte plyrIdx)
      {
         return IsLowestSeat(in GetStateRef(), plyrIdx);
      }

      /// <summary>
      /// Static version.
      /// </summary>
      public static bool IsLowestSeat(in CardRules.GameState vars, sbyte plyrIdx)
      {
         // Validate(true) must pass on vars2, which is assigned from vars. A seat tied for the
         // lowest Weight counts as lowest.
         CardRules.GameState vars2 = vars;

         if (!vars2.Validate(true))
         {
            Logger.M(null);
            return false;
         }

         if (plyrIdx < 0 ||
             plyrIdx >= vars.SeatCount)
         {
            Logger.h(StringTable.BKw() + plyrIdx);
            return false;
         }

         int lowestScore = 0;
         for (sbyte i = 0;
              i < vars.SeatCount; ++i)
         {
            if (i == 0 || vars.Players[i].Weight < lowestScore)
            {
               lowestScore = vars.Players[i].Weight;
            }
         }

         if (vars.Players[plyrIdx].Weight == lowestScore)
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// Return true if the player has the highest score.
      /// </summary>
      public bool IsHighestSeat(sbyte plyrIdx)
      {
         return IsHighestSeat(in GetStateRef(), plyrIdx);
      }

      /// <summary>
      /// Static version.
      /// </summary>
      public static bool IsHighestSeat(in CardRules.GameState vars, sbyte plyrIdx)
      {
         // Validate(true) must pass on vars2, which is assigned from vars. A seat tied for the
         // highest Weight counts as highest.
         CardRules.GameState vars2 = vars;

         if (!vars2.Validate(true))
         {
            Logger.M(null);
            return false;
         }

         if (plyrIdx < 0 ||
             plyrIdx >= vars.SeatCount)
         {
            Logger.h(StringTable.BKw() + plyrIdx);
            return false;
         }

         int winningScore = 0;
         for (sbyte i = 0;
              i < vars.SeatCount; ++i)
         {
            if (i == 0 || vars.Players[i].Weight > winningScore)
            {
               winningScore = vars.Players[i].Weight;
            }
         }

         if (vars.Players[plyrIdx].Weight == winningScore)
         {
            return true;
         }

         return false;
      }

      /// <summary>
      /// Get the highest score as a fraction of the score limit.
      /// </summary>
      public float GetFillRatio()
      {
         return GetFillRatio(in GetStateRef(), presets.A());
      }

      /// <summary>
      /// Static version.
      /// </summary>
      public static float GetFillRatio(in CardRules.GameState vars, int scoreMax)
      {
         CardRules.GameState vars2 = vars;
         if (!vars2.Validate(true))
         {
            Logger.M(null);
            return 0;
         }

         // A non-positive limit gives 0. Otherwise the result is the highest Weight divided by the
         // limit: 75 of 100 gives 0.75, and the result can go above 1.
         if (scoreMax <= 0)
         {
            Logger.h(StringTable.BKX());
            return 0;
         }

         int highScore = 0;
         for (sbyte j = 0;
              j < vars.SeatCount; ++j)
         {
            if (j == 0 || vars.Players[j].Weight > highScore)
            {
               highScore = vars.Players[j].Weight;
            }
         }

         return (float) highScore / scoreMax;
      }

      /// <summary>
      /// Resend the passes made so far and ask the first player who has not passed.
      /// </summary>
      public bool OfferCards(uint total)
      {
         ref CardRules.GameState vars = ref GetStateRef();
         ref CardRules.TrickSet rules = ref vars.Bids;
         if (stallLogLevel > 0)
         {
            logger.E(StringTable.BKx() + total + StringTable.GetString36());
         }

         // With Suit5 there is no pass to offer, and the false result makes Update request a
         // reset.
         if (rules.Leader == CardRules.CardSuit.Suit5)
         {
            logger.i(StringTable.BKY());
            return false;
         }

         // Only the first seat short of Declarer is handled per stall. The passes of all lower
         // seats are rebroadcast, and then that seat gets MsgPassRequest with its FirstSet and
         // SecondSet. Counts of 3, 3, 0 and 1 rebroadcast seats 0 and 1 and ask seat 2.
         for (sbyte j = 0;
              j < vars.SeatCount; j++)
         {
            if (rules.Entries[j].Count < vars.Declarer)
            {
               if (stallLogLevel > 0)
               {
                  logger.E(StringTable.BKy() + j +
                     StringTable.BKZ() + rules.Entries[j].Count +
                     StringTable.BKz());
               }

               if (j > 0)
               {
                  for (sbyte sj = 0;
                       sj < j; ++sj)
                  {
                     CardGroupCodes.GroupState msg1 = new CardGroupCodes.GroupState();
                     msg1.Reset();
                     msg1.Level = sj;
                     msg1.Group = new CardBasicGroup(rules.Entries[sj].Cards, (int?) rules.Entries[sj].Count,
                        (int?) null, (string) null, false);
                     Broadcast(MsgPassCards, msg1);
                  }
               }

               CardGroupCodes.Link msg2 = new CardGroupCodes.Link();
               msg2.Mode = j;
               msg2.Source.Group = new CardBasicGroup(vars.Hands[j].FirstSet.Group, (string) null, (bool?) null);
               msg2.Destination.Group = new CardBasicGroup(vars.Hands[j].SecondSet.Group, (string) null, (bool?) null);
               SendToSeat(j, MsgPassRequest, msg2);
               return true;
            }
         }

         // If every seat has finished passing while the phase is still Rank2, this is logged and
         // false is returned.
         logger.i(StringTable.BkA());
         return false;
      }
      
      /// <summary>
      /// Ask the players that are not ready yet.
      /// </summary>
      public bool BroadcastPending(uint total)
      {
         if (stallLogLevel > 0)
         {
            logger.E(StringTable.Bka() + total + StringTable.GetString36());
         }
         logger.E(StringTable.BkB());
         // Seats whose IsReady is still false get MsgConfirmRequest; ConfirmSeat sets IsReady when
         // they answer.
         for (sbyte j = 0;
              j < GetStateRef().SeatCount; j++)
         {
            if (!GetStateRef().Players[j].IsReady)
            {
               SendToSeat(j, MsgConfirmRequest);
            }
         }

         return true;
      }

      /// <summary>
      /// Send the passes made so far to a player.
      /// </summary>
      public bool OfferSeat(sbyte plyrIdx)
      {
         ref CardRules.GameState vars = ref GetStateRef();
         ref CardRules.TrickSet rules = ref vars.Bids;
         if (rules.Leader == CardRules.CardSuit.Suit5)
         {
            logger.i(StringTable.BKY());
            return false;
         }

         if (logLevel > 0)
         {
            Log(StringTable.Bkb() + plyrIdx + StringTable.BkC());
         }

         bool passes = true;
         // Sends one seat the passes in seat order, stopping at the first seat short of Declarer;
         // counts of 3, 3, 1 and 3 send seats 0 and 1 only. A failed send makes the result false,
         // but the loop continues.
         for (sbyte j = 0;
              j < vars.SeatCount; ++j)
         {
            if (rules.Entries[j].Count >= vars.Declarer)
            {
               CardGroupCodes.GroupState msg1 = new CardGroupCodes.GroupState();
               msg1.Reset();
               msg1.Level = j;
               msg1.Group = new CardBasicGroup(rules.Entries[j].Cards,
                  (int?) null, (int?) null, (string) null, false);

               if (!SendToSeat(plyrIdx, MsgPassCards, msg1))
               {
                  passes = false;
               }
            }
            else
            {
               return passes;
            }
         }

         return passes;
      }

      /// <summary>
      /// Ask the player whose turn it is to act.
      /// </summary>
      public bool PromptNextPlay(uint total)
      {
         if (stallLogLevel > 0)
         {
            logger.E(StringTable.Bkc() + total + StringTable.GetString36());
         }
         ref CardRules.GameState vars = ref GetStateRef();
         ref CardRules.RoundState pRound = ref vars.Current;

         // A pending choice comes first: the seat at Phase - 1 is asked.
         if (pRound.Phase > 0)
         {
            if (stallLogLevel > 0)
            {
               logger.E(StringTable.BkD());
            }

            SendToSeat((sbyte) (pRound.Phase - 1), MsgChoiceRequest);
            return true;
         }

         if (pRound.Lead < 0)
         {
            logger.i(StringTable.Bkd());
            return false;
         }

         // When the trick number has reached Dealer, or the hand ended early, clients get the full
         // state and false is returned, which makes Update request a reset.
         if (pRound.Trump >= vars.Dealer ||
             pRound.IsOver)
         {
            if (stallLogLevel > 0)
            {
               logger.E(StringTable.BkE() + pRound.IsOver + StringTable.dx());
            }

            CardGroupCodes.Wrapper msg2 = new CardGroupCodes.Wrapper();
            msg2.Value = vars;
            msg2.Value.CopyFrom(in vars);
            SwapStateBytes(ref msg2.Value, true);
            Broadcast(MsgFullState, msg2);
            return false;
         }

         // A leader eligible to claim is asked to confirm the claim instead of to play.
         if (pRound.Entries[pRound.Lead].Order == 1)
         {
            if (stallLogLevel > 0)
            {
               logger.E(StringTable.Bke());
            }
            SendToSeat(pRound.Lead, MsgClaimRequest);
            return true;
         }

         // Otherwise the first seat from Lead onward that has not played in this trick is chosen.
         // It gets the round and the previous trick, then a MsgPlayRequest with the trick number
         // and its FirstSet. With lead seat 3 of four, and seat 3 already played, seat 0 is asked.
         for (sbyte j = 0;
              j < vars.SeatCount; j++)
         {
            sbyte plyrIdx = (sbyte) (pRound.Lead + j);
            if (plyrIdx >= vars.SeatCount)
            {
               plyrIdx -= vars.SeatCount;
            }

            if (!pRound.Entries[plyrIdx].IsWinner)
            {
               if (stallLogLevel > 0)
               {
                  logger.E(StringTable.BkF() + plyrIdx +
                     StringTable.Bkf() + pRound.Trump + StringTable.GetString39());
               }

               CardGroupCodes.Range msg1 = new CardGroupCodes.Range();
               msg1.Start = vars.Current;
               msg1.Start.A(in vars.Current);
               msg1.End = vars.Previous;
               msg1.End.A(in vars.Previous);
               Broadcast(MsgRoundUpdate, msg1);

               CardGroupCodes.Route msg2 = new CardGroupCodes.Route();
               msg2.From = pRound.Trump;
               msg2.To = plyrIdx;
               msg2.Target.Group = new CardBasicGroup(vars.Hands[plyrIdx].FirstSet.Group, (string) null, (bool?) null);
               SendToSeat(plyrIdx, MsgPlayRequest, msg2);
               return true;
            }
         }

         logger.i(StringTable.BkG());
         return false;
      }

      /// <summary>
      /// Send the current round to a player.
      /// </summary>
      public bool SendStateUpdate(sbyte plyrIdx)
      {
         ref CardRules.GameState round = ref GetStateRef();
         // Refused until BeginTrick has set IsScored for the hand.
         if (!round.IsScored)
         {
            logger.i(StringTable.Bkg());
            return false;
         }

         CardGroupCodes.Holder msg1 = new CardGroupCodes.Holder();
         msg1.Flag = (sbyte) round.Trump;
         msg1.Target = round.Current;
         msg1.Target.A(in round.Current);
         SendToSeat(plyrIdx, MsgRoundStarted, msg1);

         if (logLevel > 0)
         {
            Log(StringTable.BkH() + plyrIdx + StringTable.BkC());
         }
         return true;
      }

      /// <summary>
      /// Check the hands; returns false with brokenHands set when the hands are beyond repair.
      /// </summary>
      private bool CheckHands(out bool brokenHands)
      {
         ref CardRules.GameState vars = ref GetStateRef();
         // An invalid state is reported as broken.
         if (!IsStateValid())
         {
            logger.S(null);
            brokenHands = true;

            return false;
         }

         bool passed = true;
         brokenHands = false;
         // When Trump's value is from 2 to 5, a seat whose FirstSet, ThirdSet and FourthSet values
         // sum to 0 or less is broken, unless the FourthSet values of all seats together reach 51.
         if ((sbyte) vars.Trump >= 2 &&
             (sbyte) vars.Trump <= 5)
         {
            for (int j = 0; j < vars.SeatCount; j++)
            {
               ref CardRules.GroupSetPair p = ref vars.Hands[j];

               if (p.FirstSet.A() + p.ThirdSet.A() + p.FourthSet.A() <= 0)
               {
                  int sum2 = vars.Hands.Sum(
                     l => l.FourthSet.A());

                  if (sum2 < 51)
                  {
                     logger.i(string.Format(StringTable.Bkh(), j));
                     brokenHands = true;
                     return false;
                  }
               }
            }
         }

         if (vars.Trump == CardRules.CardRank.Rank2)
         {
            for (int j = 0;
                 j < vars.SeatCount; j++)
            {
               ref CardRules.GroupSetPair p = ref vars.Hands[j];
               ref CardRules.TrickEntry h = ref vars.Bids.Entries[j];

               // In Rank2, a Bids count that differs from SecondSet is repaired when
               // FirstSet.Group.A accepts every listed card; each is then passed to
               // FirstSet.Group.A with true and to SecondSet.Group.A. Otherwise the result is
               // false, but brokenHands stays false, and brokenHands is all that ApplyMode acts
               // on.
               if (h.Count != p.SecondSet.A() && h.Count > 0)
               {
                  bool fixable = true;
                  for (int k = 0;
                       k < h.Count; k++)
                  {
                     CardBasic pCard = h.Cards[k];
                     if (!p.FirstSet.Group.A(pCard))
                     {
                        fixable = false;
                     }
                  }

                  if (fixable)
                  {
                     logger.E(StringTable.BkI() + h.Count +
                                 StringTable.Bki() + j + StringTable.GetString39());
                     for (int k = 0; k < h.Count; k++)
                     {
                        CardBasic pCard = h.Cards[k];
                        if (p.FirstSet.Group.A(pCard, true))
                        {
                           p.SecondSet.Group.A(in pCard, false);
                        }
                     }
                  }
                  else
                  {
                     logger.E(StringTable.BkJ() + j +
                           StringTable.BKZ() + h.Count +
                           StringTable.Bkj() + p.SecondSet.A() + StringTable.BkK());
                     passed = false;
                  }
               }

               // Card-by-card mismatches between Bids and SecondSet are only logged.
               bool pFlag = true;
               if (h.Count == p.SecondSet.A())
               {
                  for (int k = 0;
                       k < h.Count; k++)
                  {
                     if (!h.Cards[k].a(in p.SecondSet.Group[k]))
                     {
                        logger.E(string.Format(StringTable.Bkk(), 
                                    k, 
                                    h.Cards[k], 
                                    p.SecondSet.Group[k]));
                        pFlag = false;
                     }
                  }
               }
               else
               {
                  pFlag = false;
               }

               if (!pFlag)
               {
                  logger.E(StringTable.BkL() + j + StringTable.GetString39());
               }
            }
         }

         return passed;
      }
      
      /// <summary>
      /// Handle a message that came in from a player.
      /// </summary>
      public bool DispatchMessage(sbyte plyrIdx, CardGroupCodes.GroupKind msgType, byte[] data)
      {
         ref CardRules.GameState vars = ref GetStateRef();
         // Out-of-range seats are refused before the payload is read.
         if (plyrIdx < 0 ||
             plyrIdx >= vars.SeatCount)
         {
            logger.i(
               string.Format(StringTable.Bkl(), plyrIdx, vars.SeatCount,
                  msgType));
            return false;
         }

         if (logLevel >= 2)
         {
            Log(string.Format(StringTable.BkM(), msgType, plyrIdx));
         }

         // Each case decodes its payload with Serializer2.a, or, for kinds without a payload,
         // requires Serializer2.B(data) to be false. A failed decode breaks out of the switch to
         // the final log and returns false.
         switch (msgType)
         {
            case CardGroupCodes.GroupKind.Group1:
               var addMsg = Serializer2.a<CardGroupCodes.SlotPair>(data);
               if (addMsg != null)
               {
                  ApplyMode(plyrIdx, addMsg, false);
                  return true;
               }
               break;

            case CardGroupCodes.GroupKind.Group4:
               if (!Serializer2.B(data))
               {
                  // A ready report sets Tricks to 1 only from 0. A repeat at 1 is logged, and any
                  // other value, such as 2 after dealing, is logged and ignored.
                  if (vars.Players[plyrIdx].Tricks == 1)
                  {
                     Log(StringTable.Bkm() + plyrIdx +
                       StringTable.BkN());
                     return true;
                  }
                  if (vars.Players[plyrIdx].Tricks != 0)
                  {
                     logger.i(
                        string.Format(StringTable.Bkn(), plyrIdx,
                           vars.Players[plyrIdx].Tricks));
                     return true;
                  }

                  vars.Players[plyrIdx].Tricks = 1;
                  return true;
               }
               break;

            case CardGroupCodes.GroupKind.Group6:
               var passMsg = Serializer2.a<CardGroupCodes.GroupState>(data);
               if (passMsg != null)
               {
                  ApplyHandCards(plyrIdx, in passMsg);
                  return true;
               }
               break;
            
            case CardGroupCodes.GroupKind.Group9:
               if (!Serializer2.B(data))
               {
                  ConfirmSeat(plyrIdx);
                  return true;
               }
               break;
            
            case CardGroupCodes.GroupKind.Group11:
               var playMsg = Serializer2.a<CardGroupCodes.CardEntry>(data);
               if (playMsg != null)
               {
                  ApplyPlay(plyrIdx, in playMsg);
                  return true;
               }
               break;

            case CardGroupCodes.GroupKind.Group13:
               if (!Serializer2.B(data))
               {
                  HandleConfirm((int)plyrIdx);
                  return true;
               }
               break;
            
            case CardGroupCodes.GroupKind.Group15:
               var choiceMsg = Serializer2.a<CardGroupCodes.Triple>(data);
               if (choiceMsg != null)
               {
                  ApplySwap(plyrIdx, in choiceMsg);
                  return true;
               }
               break;

            case CardGroupCodes.GroupKind.Group18:
               if (!Serializer2.B(data))
               {
                  OfferSeat(plyrIdx);
                  return true;
               }
               break;

            case CardGroupCodes.GroupKind.Group19:
               if (!Serializer2.B(data))
               {
                  SendStateUpdate(plyrIdx);
                  return true;
               }
               break;

            case CardGroupCodes.GroupKind.Group25:
               var countMsg = Serializer2.a<CardGroupCodes.Single>(data);
               if (countMsg != null)
               {
                  // The seat that gets counted is msg.Id, not the sender.
                  BumpCardCount(plyrIdx, in countMsg);
                  return true;
               }
               break;

            case CardGroupCodes.GroupKind.Group23:
               if (Serializer2.a<CardGroupCodes.Flagged>(data) != null)
               {
                  RequestReset();
                  return true;
               }
               break;

            default:
               // Unknown kinds with values from 100 to 199 are logged through logger.E, and others
               // through logger.i; all of them return false.
               if ((byte) msgType >= WHILE_STATE_M1_PLYR_ADD &&
                   (byte) msgType <= 199)
               {
                  logger.E(string.Format(StringTable.BkO(), msgType, plyrIdx));
               }
               else
               {
                  logger.i(string.Format(StringTable.Bko(), msgType, plyrIdx));
               }
               return false;
         }

         logger.i(string.Format(StringTable.BkP(), msgType, plyrIdx));
         return false;
      }

      /// <summary>
      /// Send a message to one player.
      /// </summary>
      public bool SendToSeat<T>(sbyte plyrIdx, CardGroupCodes.GroupKind msgType, T msg) where T : new()
      {
         if (logLevel >= 2)
         {
            Log(string.Format(StringTable.Bkp(), msgType, plyrIdx));
         }

         lastSendTimes[plyrIdx] = screen.yl;

         if (plyrIdx < 0 ||
             plyrIdx >= GetStateRef().SeatCount)
         {
            logger.i(StringTable.BkQ() + plyrIdx
                        + StringTable.FD() + GetStateRef().SeatCount
                        + StringTable.Bkq() + msgType + StringTable.GetString39());
            return false;
         }
         
         // Each packet carries msgType as its kind byte and uses SendMode. A null packet or a
         // false from sendHandler means the send failed.
         Serializer2.Destination p = Serializer2.A(msg, (byte) msgType, SendMode);
         if (p == null)
         {
            return false;
         }

         return sendHandler(plyrIdx, p);
      }

      /// <summary>
      /// Send messages without data.
      /// </summary>
      public bool SendToSeat(sbyte plyrIdx, CardGroupCodes.GroupKind msgType)
      {
         // Messages without a payload serialize a null object.
         return SendToSeat<object>(plyrIdx, msgType, null);
      }

      /// <summary>
      /// To all players.
      /// </summary>
      public bool Broadcast<T>(CardGroupCodes.GroupKind msgType, T msg) where T : new()
      {
         if (logLevel >= 2)
         {
            Log(string.Format(StringTable.BkR(), msgType));
         }

         // Each seat gets its own freshly serialized packet. A failure for one seat makes the
         // result false without stopping the others.
         bool passed = true;
         for (sbyte i = 0;
              i < GetStateRef().SeatCount; ++i)
         {
            lastSendTimes[i] = screen.yl;

            Serializer2.Destination p = Serializer2.A(msg, (byte) msgType, SendMode);
            if (p == null)
            {
               passed = false;
            }
            else
            {
               if (!sendHandler(i, p))
               {
                  passed = false;
               }
            }
         }

         return passed;
      }

      /// <summary>
      /// Send without data, to all players.
      /// </summary>
      public bool Broadcast(CardGroupCodes.GroupKind msgType)
      {
         return Broadcast<object>(msgType, null);
      }
      
      /// <summary>
      /// Send the game variables to a player.
      /// </summary>
      public bool ApplyMode(sbyte plyrIdx, CardGroupCodes.SlotPair msg, bool fromOtherPlayer)
      {
         ref CardRules.GameState vars = ref GetStateRef();

         if (plyrIdx < 0 ||
             plyrIdx >= vars.SeatCount)
         {
            logger.i(StringTable.BkQ() + plyrIdx
                  + StringTable.FD() + vars.SeatCount +
                  StringTable.GetString36());
            return false;
         }
         
         // Unless fromOtherPlayer is set, requests pass a gate. Phases 1, 2 and 4 are answered
         // with true and nothing sent while Trump is still below that value, as with First 4
         // during Rank2. Values 8 and 99 are logged and served, 98 is served silently, and any
         // other value fails.
         if (!fromOtherPlayer)
         {
            if (msg.First == 1)
            {
               if ((sbyte) vars.Trump < 1)
               {
                  if (logLevel >= 2)
                  {
                     logger.e(StringTable.Bkr() + plyrIdx
                                 + StringTable.dx());
                  }
                  return true;
               }
            }
            else if (msg.First == 2)
            {
               if ((sbyte) vars.Trump < 2)
               {
                  if (logLevel >= 2)
                  {
                     logger.e(StringTable.BkS() + plyrIdx
                                 + StringTable.dx());
                  }
                  return true;
               }
            }
            else if (msg.First == 4)
            {
               if ((sbyte) vars.Trump < 4)
               {
                  if (logLevel >= 2)
                  {
                     logger.e(StringTable.Bks() + plyrIdx
                                 + StringTable.dx());
                  }
                  return true;
               }
            }
            else if (msg.First == 8)
            {
               if (logLevel > 0)
               {
                  logger.e(StringTable.BkT() + plyrIdx
                              + StringTable.dx());
               }
            }
            else if (msg.First == 99)
            {
               if (logLevel > 0)
               {
                  logger.e(StringTable.Bkt() + plyrIdx
                              + StringTable.dx());
               }
            }
            else if (msg.First != 98)
            {
               logger.i(string.Format(StringTable.BkU(), msg.First, plyrIdx));
               return false;
            }
         }

         // CheckHands runs before the state is read, so repairs it makes in Rank2 are included in
         // what is sent; only brokenHands stops the send.
         CheckHands(out bool fail);
         if (fail)
         {
            logger.i(StringTable.Bku());
            return false;
         }

         // The outgoing state has Turn set to msg.Second and goes through SwapStateBytes, as every
         // full-state send does.
         CardRules.GameState newVars = session.State;
         newVars.CopyFrom(in session.State);
         newVars.Turn = msg.Second;
         SwapStateBytes(ref newVars, true);

         bool result = true;

         CardGroupCodes.GroupKind msgType;
         // fromOtherPlayer chooses Group3 instead of Group2 as the reply kind.
         if (fromOtherPlayer)
         {
            msgType = CardGroupCodes.GroupKind.Group3;
         }
         else
         {
            msgType = CardGroupCodes.GroupKind.Group2;
         }

         if (!SendToSeat<CardRules.GameState>(plyrIdx,
            msgType, newVars))
         {
            result = false;
         }

         if (logLevel >= 2)
         {
            Log(string.Format(StringTable.BkV(), plyrIdx));
         }

         return result;
      }

      /// <summary>
      /// Convert the numeric fields before sending (send true) or after receiving (send false).
      /// </summary>
      public static void SwapStateBytes(ref CardRules.GameState vars, bool send)
      {
         // Both branches must handle the same fields in the same order: Match.CAA, Match.CAa, the
         // match year, Score and Limit, then for each of the MaxPlayers slots its Weight and all
         // HistorySize Counters. The send branch uses Serializer2.A and the receive branch
         // Serializer2.a.
         if (send)
         {
            vars.Match.CAA   = Serializer2.A(vars.Match.CAA);
            vars.Match.CAa   = Serializer2.A(vars.Match.CAa);
            vars.Match.Date.Date.Year = Serializer2.A(vars.Match.Date.Date.Year);

            vars.Score = Serializer2.A(vars.Score);
            vars.Limit = Serializer2.A(vars.Limit);

            for (sbyte i = 0;
                 i < MaxPlayers; ++i)
            {
               ref CardRules.PlayerState p = ref vars.Players[i];
               p.Weight = Serializer2.A(p.Weight);

               for (short j = 0;
                    j < HistorySize; ++j)
               {
                  p.Counters[j] = Serializer2.A(p.Counters[j]);
               }
            }
         }
         else
         {
            vars.Match.CAA = Serializer2.a(vars.Match.CAA);
            vars.Match.CAa = Serializer2.a(vars.Match.CAa);
            vars.Match.Date.Date.Year = Serializer2.a(vars.Match.Date.Date.Year);

            vars.Score = Serializer2.a(vars.Score);
            vars.Limit = Serializer2.a(vars.Limit);

            for (sbyte i = 0;
                 i < MaxPlayers; ++i)
            {
               ref CardRules.PlayerState p = ref vars.Players[i];
               p.Weight = Serializer2.a(p.Weight);

               for (short j = 0;
                    j < HistorySize; ++j)
               {
                  p.Counters[j] = Serializer2.a(p.Counters[j]);
               }
            }
         }
      }

      /// <summary>
      /// Process the cards a player passes.
      /// </summary>
      public bool ApplyHandCards(sbyte plyrIdx, in CardGroupCodes.GroupState msg)
      {
         ref CardRules.GameState vars = ref GetStateRef();
         // The pass must be valid and must name the sender's own seat in Level.
         if (!ValidateHandMessage(in msg, vars.SeatCount, logger) || msg.Level != plyrIdx)
         {
            logger.i(StringTable.BJB());
            return false;
         }

         if (CardListUtil.A<CardRules.BidEntry>(vars.Current.Entries, (int)plyrIdx, false, true)
             && vars.Players[plyrIdx].IsReady)
         {
            logger.i(string.Format(StringTable.Bkv(), plyrIdx));
         }

         // A pass that arrives in Rank3 reopens passing by returning the phase to Rank2. Outside
         // Rank1 and Rank2 a pass is ignored with true.
         if (vars.Trump == CardRules.CardRank.Rank3)
         {
            logger.h(StringTable.BkW());
            GetStateRef().Trump = CardRules.CardRank.Rank2;
         }
         else if (vars.Trump != CardRules.CardRank.Rank1 &&
                  vars.Trump != CardRules.CardRank.Rank2)
         {
            logger.i(
               StringTable.Bkw() + vars.Trump + StringTable.GetString39());
            return true;
         }

         ref CardRules.GroupSetPair p = ref vars.Hands[msg.Level];
         ref CardRules.SecondaryGroupSet pHand = ref p.FirstSet;

         /*  Verify cards exist.  */
         {
            // Each passed card must satisfy the seat's FirstSet.Group.A check; otherwise the pass
            // is rejected and a reset is requested.
            for (sbyte sj = 0;
                 sj < msg.Group.NumCards; ++sj)
            {
               if (!pHand.Group.A(msg.Group[sj]))
               {
                  logger.i(
                     string.Format(StringTable.BkX(), 
                        sj, msg.Group[sj], msg.Level, pHand.Group));
                  RejectPass(msg.Level, msg.Group);
                  return false;
               }
            }
         }
         
         // The check against SecondSet sits inside a loop over SecondSet's entries, so it runs
         // once per entry, and only when SecondSet is not empty.
         ref CardRules.TertiaryGroupSet pPlsHand = ref p.SecondSet;
         for (int j = 0;
              j < pPlsHand.A(); ++j)
         {
            for (sbyte sj = 0;
                 sj < msg.Group.NumCards; ++sj)
            {
               if (!pPlsHand.Group.A(msg.Group[sj]))
               {
                  logger.i(
                     string.Format(StringTable.Bkx(), 
                        sj,
                        msg.Group[sj],
                        msg.Group.E(),
                        msg.Level, 
                        pPlsHand.Group.E()));
                  RejectPass(msg.Level, msg.Group);
                  return false;
               }
            }
         }

         // Only the Bids entry is filled here; ValidateTable changes the hand sets later, and
         // Update's Rank2 compares the new Count with Declarer.
         ref CardRules.TrickEntry pRemHand 
            = ref vars.Bids.Entries[msg.Level];
         pRemHand.Count = (sbyte) msg.Group.NumCards;
         for (int j = 0;
              j < msg.Group.NumCards; j++)
         {
            if (CardListUtil.A<CardBasic>(pRemHand.Cards, j, true, true))
            {
               pRemHand.Cards[j].A(in msg.Group[j]);
            }
         }

         if (logLevel >= 1)
         {
            var cardStr 
               = string.Format(StringTable.BkY(), 
                  msg.Group, msg.Level, plyrIdx);
            Log(cardStr);
         }

         // The accepted pass is echoed to every seat.
         Broadcast(MsgPassCards, msg);
         return true;
      }

      /// <summary>
      /// Called when a player's pass can't be accepted; the pass is undone.
      /// </summary>
      private void RejectPass(sbyte plyrIdx, CardBasicGroup removedCards)
      {
         logger.E(string.Format(StringTable.Bky(), plyrIdx));

         ref CardRules.GameState vars = ref GetStateRef();
         ref CardRules.GroupSetPair p = ref vars.Hands[plyrIdx];
         ref CardRules.TrickEntry h = ref vars.Bids.Entries[plyrIdx];

         // SecondSet's group is passed to FirstSet.Group.A, then SecondSet.Group.B(true) and
         // h.Clear() run. IsScored is cleared and a reset is requested.
         p.FirstSet.Group.A(p.SecondSet.Group);

         p.SecondSet.Group.B(true);

         h.Clear();

         vars.IsScored = false;

         RequestReset();
      }

      /// <summary>
      /// Check a pass message.
      /// </summary>
      public static bool ValidateHandMessage(in CardGroupCodes.GroupState msg, sbyte plyrCnt, Logger2 print)
      {
         // Level must be a seat below plyrCnt, the group must pass its A() check, and each card
         // must pass A(true, true, true).
         if (!msg.IsValidFor(plyrCnt))
         {
            return false;
         }

         if (msg.Level < 0 ||
             msg.Level >= plyrCnt)
         {
            print.i(StringTable.Hs() + msg.Level + StringTable.FD()
                          + plyrCnt + StringTable.GetString36());
            return false;
         }

         if (msg.Group?.A() != true)
         {
            print.i( StringTable.BkZ());
            return false;
         }

         for (sbyte j = 0; j < msg.Group.NumCards; j++)
         {
            CardBasic pCard = msg.Group[j];
            if (!pCard.A(true, true, true))
            {
               print.i(string.Format(StringTable.Bkz(), 
                  j, pCard));
               return false;
            }
         }

         return true;
      }
      
      /// <summary>
      /// A player is ready for play.
      /// </summary>
      public bool ConfirmSeat(sbyte plyrIdx)
      {
         ref CardRules.GameState vars = ref GetStateRef();
         // Readiness counts only in Rank2 and Rank3, and repeats are logged. A confirm during
         // trick 0 of Rank4 is logged through logger.e, and every other case through logger.i. All
         // paths return true.
         if (vars.Trump == CardRules.CardRank.Rank2 ||
             vars.Trump == CardRules.CardRank.Rank3)
         {
            if (!vars.Players[plyrIdx].IsReady)
            {
               Log(
                  string.Format(StringTable.BLA(), plyrIdx));
               vars.Players[plyrIdx].IsReady = true;
            }
            else
            {
               Log(
                  string.Format(StringTable.BLa(), plyrIdx));
            }

            return true;
         }

         if (vars.Trump == CardRules.CardRank.Rank4 && vars.Current.Trump == 0)
         {
            logger.e(
               string.Format(StringTable.BLB(), plyrIdx));
            return true;
         }

         logger.i(string.Format(StringTable.BLb(), plyrIdx, vars.Trump));
         return true;
      }

      /// <summary>
      /// A player played a card.
      /// </summary>
      public bool ApplyPlay(sbyte plyrIdx, in CardGroupCodes.CardEntry msg)
      {
         ref CardRules.GameState vars = ref GetStateRef();
         if (!ValidatePlayMessage(in msg, (int)vars.SeatCount, logger) || msg.Count != plyrIdx)
         {
            return false;
         }

         // Outside Rank4, a play for another trick number or a play out of turn is logged and
         // ignored with true.
         if (vars.Trump != CardRules.CardRank.Rank4)
         {
            logger.i(
               string.Format(StringTable.BLC(), plyrIdx, vars.Trump));
            return true;
         }

         if (msg.Index != vars.Current.Trump)
         {
            logger.i(
               string.Format(StringTable.BLc(), plyrIdx, msg.Index, vars.Current.Trump));
            return true;
         }

         if (msg.Count != vars.Current.Dealer)
         {
            logger.i(
               string.Format(StringTable.BLD(), plyrIdx, msg.Count, vars.Current.Dealer));
            return true;
         }

         // The round goes to every seat whenever HandlePlayCard returns true, including when it
         // ignored the play; a refusal sends nothing.
         if (!HandlePlayCard(in msg))
         {
            return false;
         }

         BroadcastRound();
         return true;
      }

      /// <summary>
      /// Helper send function.
      /// </summary>
      private void BroadcastRound()
      {
         ref CardRules.GameState vars = ref GetStateRef();
         // Previous carries the last completed trick, set in ResolveTrick, alongside the current
         // round.
         CardGroupCodes.Range msg1 = new CardGroupCodes.Range();
         msg1.Start = vars.Current;
         msg1.Start.A(in vars.Current);
         msg1.End = vars.Previous;
         msg1.End.A(in vars.Previous);

         Broadcast(MsgRoundUpdate, msg1);
      }
      
      /// <summary>
      /// Check a play message.
      /// </summary>
      public static bool ValidatePlayMessage(in CardGroupCodes.CardEntry msg, int maxPlyrs, Logger2 print)
      {
         // msg.Count is the seat and must be below maxPlyrs; the card must pass A(true, true,
         // true).
         if (msg.Count < 0 ||
             msg.Count >= maxPlyrs)
         {
            print.i(StringTable.Hs() + msg.Count + StringTable.FD() + maxPlyrs +
                    StringTable.GetString36());
            return false;
         }

         if (!msg.Card.A(true, true, true))
         {
            print.i(
               string.Format(StringTable.BLd(), (int) msg.Card.Suit, (int) msg.Card.Rank, msg.Count));
            return false;
         }

         return true;
      }
      
      /// <summary>
      /// A choice came in; check it, apply it and pass it on to all players.
      /// </summary>
      public bool ApplySwap(sbyte plyrIdx, in CardGroupCodes.Triple msg)
      {
         // The chooser must be the sender. The choice is broadcast once HandleSwap returns true,
         // which includes HandleSwap ignoring an out-of-range trick number.
         if (!ValidateSwapMessage(in msg, (int)GetStateRef().SeatCount, logger) || msg.Y != plyrIdx)
         {
            return false;
         }

         if (!HandleSwap(in msg))
         {
            return false;
         }

         Broadcast(MsgChoiceMade, msg);
         return true;
      }
      
      /// <summary>
      /// Check a choice message.
      /// </summary>
      public static bool ValidateSwapMessage(in CardGroupCodes.Triple msg, int maxPlyrs, Logger2 print)
      {
         if (msg.X < 0)
         {
            print.i(StringTable.BLE() + msg.X + StringTable.GetString39());
            return false;
         }

         if (msg.Y < 0 ||
             msg.Y >= maxPlyrs)
         {
            print.i(StringTable.BLe() + msg.Y + StringTable.FD() + maxPlyrs
               + StringTable.GetString36());
            return false;
         }

         // Z, the choice, is limited to 0, 1 or 2.
         if (msg.Z < 0 ||
             msg.Z >= 3)
         {
            print.i(StringTable.BLF() + msg.Z + StringTable.BLf() + msg.Y
               + StringTable.GetString36());
            return false;
         }

         return true;
      }
      
      /// <summary>
      /// Count a report for a player.
      /// </summary>
      public bool BumpCardCount(sbyte plyrIdx, in CardGroupCodes.Single msg)
      {
         ref CardRules.GameState vars = ref GetStateRef();
         if (!CardListUtil.A<CardRules.PlayerState>(vars.Players, (int)msg.Id, false, true))
         {
            return false;
         }

         ref CardRules.PlayerState pPlyr = ref vars.Players[msg.Id];

         // Losses stops at sbyte.MaxValue, 127, instead of wrapping.
         if (pPlyr.Losses < sbyte.MaxValue)
         {
            pPlyr.Losses++;
         }

         if (logLevel >= 1)
         {
            Log(string.Format(StringTable.BLG(), msg.Id, pPlyr.Losses));
         }

         return true;
      }

      #endregion

      // ===============================================
      #region delegates

      public delegate bool PlayCardHandler(sbyte seat, string principality, CardRules.GameSession session,
         out string name, out sbyte gameRule, out sbyte aiType, ref SuitCounts score);

      /// <summary>
      /// Returns whether the packet went out; SendToSeat passes this result on unchanged.
      /// </summary>
      public delegate bool SendHandler(sbyte seat, Serializer2.Destination packet);

      /// <summary>
      /// A false result vetoes CompleteSkip.
      /// </summary>
      public delegate bool CanSkipHandler(sbyte seat);

      public delegate void RoundEndedHandler();

      public delegate void GameOverHandler();

      public delegate bool ResultHandler();

      #endregion
   }
   #endregion
}
