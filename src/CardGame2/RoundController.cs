/*
 * Drives one round of a Hearts-style card game through three nested states: playingVars.State
 * moves from Dealing through Playing and Finishing to Done, RoundState tracks the turn inside
 * Playing, and EndState tracks the end-of-round flow. BeginRound starts a round by building a
 * fresh PlayingVars from the validated game state, refreshing the cached playingVars and
 * passingVars references and arming the per-seat timers. Update is polled and dispatches on State.
 * HandleInput and PlayHoverCard turn a chosen hover card into a kind-11 card-entry message and a
 * hand-to-play move, and HandleCardPlayed reconciles incoming play messages with the local card
 * groups. Card moves are chained: handlers such as MoveCardToPile, DealNextCards and SkipPlayer
 * are passed as completion callbacks and re-enter this class when a move finishes.
 */
namespace CardGame2 {
    using GameContext = HeartsRules;
    using Microsoft.Xna.Framework;
    using System;

    public partial class RoundController {
        private readonly App.Packing.Logger2 logger;
        private readonly CardGame.TableController tableController;
        private readonly CardsCore.Cards cards;
        /// <summary>
        /// Shared game context; every seat's card groups are reached through context.aQt.Cay[seat]
        /// and its CaV, Caw, CaX and Cax members.
        /// </summary>
        private readonly GameContext context;
        private readonly PresetTable rules;
        /// <summary>
        /// Cached from context.b() by RefreshVars; once the PlayingVars object in context.b() is
        /// replaced, this field keeps pointing at the old one until RefreshVars runs again.
        /// </summary>
        private GameContext.PlayingVars playingVars;
        private CardRules.RoundState savedRoundState;
        private GameContext.PassingVars passingVars;
        /// <summary>
        /// Delay ranges set by ResetTimings; ScheduleTimers, PlayHeldCard and StartCollectTrick
        /// pass each min/max pair to FloatUtil.A.
        /// </summary>
        private float thinkDelayMin;
        private float thinkDelayMax;
        private float aiDelayMin;
        private float aiDelayMax;
        private float shortDelayMin;
        private float shortDelayMax;
        private double maxWaitTime;
        private float cardDelay;
        private double pauseMin;
        private double pauseMax;
        private float hoverDelay;
        private float nextActionMin;
        private float nextActionMax;
        private float nextHintMin;
        private float nextHintMax;
        private float playAnimMin;
        private float playAnimMax;
        private float collectAnimMin;
        private float collectAnimMax;
        private float wonAnimDuration;
        private float dealAnimDuration;
        /// <summary>
        /// Filled by ScheduleTimers(-1). nextActionTime and nextHintTime hold deviceProfile.yl plus
        /// a drawn offset, so they can be passed straight to IsTimeReached.
        /// </summary>
        private double aiDelay;
        private double shortDelay;
        private double nextActionTime;
        private double nextHintTime;
        /// <summary>
        /// Zero means the idle clock is not armed. CheckIdleTimeout sets it to deviceProfile.yl on
        /// its first non-reset call and measures from it afterwards.
        /// </summary>
        private double idleStartTime;
        /// <summary>
        /// Hover index waiting for a second tap, or -1 for none; pendingTapTime is set to
        /// deviceProfile.yl plus 0.7 at the same moment.
        /// </summary>
        private sbyte pendingTapCard;
        private double pendingTapTime;
        /// <summary>
        /// Counts play messages for seat aQU that arrive while another seat is current.
        /// HandleCardPlayed calls context.h() and zeroes it when it reaches 2, and BeginRound also
        /// zeroes it.
        /// </summary>
        private sbyte wrongTurnCount;
        private DateTime? lastActionTime;
        /// <summary>
        /// Idle limits compared in CheckIdleTimeout against deviceProfile.yl minus idleStartTime.
        /// The short one applies when the GetHud object's d() is true, the long one when its E() is
        /// true.
        /// </summary>
        private const double ShortIdleTimeout = 20.0;
        /// <summary>
        /// Per-seat arrays sized for five seats; ScheduleTimers indexes them by every seat below
        /// LocalNumPlayers, so a seat count above five would index past their end.
        /// </summary>
        private readonly double[] thinkStart = new double[5];
        private readonly double[] thinkDuration = new double[5];
        private readonly double[] thinkElapsed = new double[5];
        private readonly double[] lastSeen = new double[5];
        /// <summary>
        /// Passed by ref to logger.a together with a 1.0 argument; Update uses only slot 0.
        /// </summary>
        private readonly DateTime?[] logThrottle = new DateTime?[5];
        private const double LongIdleTimeout = 50.0;
        private readonly Layouts.DeviceProfile deviceProfile;

        public RoundController(GameContext gameContext) {
            // Fields are filled in dependency order: the table controller comes from the context,
            // and the deck and device profile come from the table controller, before ResetTimings
            // consults tableController.C().
            this.logger = new App.Packing.Logger2(gameContext.aQL.e() + StringResources.StringTable.BPz(), new App.Packing.Logger2.LogFormatter(gameContext.aQL.A().A), StringResources.StringTable.BpA(), 0, false);
            this.context = gameContext;
            this.tableController = this.context.A();
            this.cards = this.tableController.GetDeck();
            this.deviceProfile = this.tableController.A();
            this.rules = this.context.aQO;
            this.logger.B(this.rules != null, StringResources.StringTable.GetString17());
            this.RefreshVars();
            this.ResetTimings();
            // The arrays start zeroed already; this loop restates that for all five slots
            // regardless of the seat count.
            for (int i = 0; i < 5; i++) {
                this.thinkStart[i] = 0.0;
                this.thinkDuration[i] = 0.0;
                this.thinkElapsed[i] = 0.0;
                this.lastSeen[i] = 0.0;
            }
            this.aiDelay = 0.0;
            this.shortDelay = 0.0;
            this.nextActionTime = 0.0;
            this.nextHintTime = 0.0;
            this.idleStartTime = 0.0;
            // -1 marks that no second tap is pending.
            this.pendingTapCard = -1;
            this.pendingTapTime = 0.0;
            this.wrongTurnCount = 0;
        }

        internal void RefreshVars() {
            // Rereads both members from context.b(); call it after either one is replaced so that
            // the cached fields match.
            this.playingVars = this.context.b().PlayingVars;
            this.passingVars = this.context.b().PassingVars;
        }

        public void ResetTimings() {
            // When tableController.C() is false, the method returns before any assignment. The
            // fields keep their earlier values, which stay zero if no call has ever got past this
            // check.
            if (!this.tableController.C()) {
                return;
            }
            this.thinkDelayMin = 0.2f;
            this.thinkDelayMax = 1.5f;
            this.aiDelayMin = 0.7f;
            this.aiDelayMax = 1.2f;
            this.shortDelayMin = 0.1f;
            this.shortDelayMax = 0.3f;
            this.maxWaitTime = 10.0;
            this.cardDelay = 0.5f;
            this.pauseMin = 2.0;
            this.pauseMax = 3.0;
            this.hoverDelay = 0.3f;
            this.nextActionMin = 2f;
            this.nextActionMax = 3f;
            this.nextHintMin = 1f;
            this.nextHintMax = 1.5f;
            this.playAnimMin = 0.8f;
            this.playAnimMax = 1.8f;
            this.collectAnimMin = 0.6f;
            this.collectAnimMax = 1.2f;
            this.wonAnimDuration = 2.2f;
            this.dealAnimDuration = 2f;
        }

        /// <summary>
        /// Initialize a match for a new game
        /// </summary>
        public void BeginRound(bool isNewGame) {
            // A failed Validate(true) aborts before anything is replaced, so the previous
            // PlayingVars, timers and tap state stay as they were.
            ref CardRules.GameState state = ref this.context.d();
            if (!state.Validate(true)) {
                return;
            }
            this.Log(StringResources.StringTable.Bpa(), 1);

            // Create the play vars
            this.context.b().PlayingVars = new GameContext.PlayingVars();
            // The refresh is what points the cached playingVars field at the PlayingVars just
            // created; without it, the assignments below would land on the previous object.
            this.RefreshVars();
            this.ResetTimings();
            this.playingVars.LocalNumPlayers = state.SeatCount;
            // LocalNumRounds is taken from state.Current.Trump. It is later sent as the index of
            // card entries and compared with route.From in HandleCardPlayed.
            this.playingVars.LocalNumRounds = state.Current.Trump;
            this.playingVars.LocalCurPlayer = state.Current.Dealer;
            this.playingVars.LocalLeader = state.Current.Lead;
            this.playingVars.LocalRoundWinner = state.Current.Round;
            // A valid lead seat overrides the dealer as the current player. For example, Dealer 0
            // and Lead 2 leave LocalCurPlayer at 2, while a Lead of -1 keeps the dealer.
            if (state.Current.Lead >= 0 && this.playingVars.LocalCurPlayer != state.Current.Lead) {
                this.playingVars.LocalCurPlayer = state.Current.Lead;
            }
            // Resets each seat's play data: CardToPlay.A() is called with no argument, and
            // CanTakeAllTricks and ShootType go back to -1. SendShootChoice later sends ShootType
            // as HandleShootChoice left it.
            for (int i = 0; i < this.playingVars.LocalNumPlayers; i++) {
                var player = this.playingVars.Players[i];
                player.NameNew = state.Players[i].A();
                player.Type = state.Players[i].bZr;
                player.CardToPlay.A();
                player.CanTakeAllTricks = -1;
                player.ShootType = -1;
            }
            this.playingVars.State = RoundController.GameState.Dealing;
            this.playingVars.RoundState = RoundController.RoundState.Start;
            this.playingVars.EndRoundState = RoundController.EndState.None;
            this.passingVars.HoverCard = -1;

            // This call must follow the LocalNumPlayers assignment, because ScheduleTimers only
            // loops over seats below that count. The -1 argument also redraws the shared delays
            // and the next-action and next-hint times.
            this.ScheduleTimers(-1);
            this.pendingTapCard = -1;
            this.pendingTapTime = 0.0;
            // Passing true clears idleStartTime, so the next non-reset call starts a fresh idle
            // measurement.
            this.CheckIdleTimeout(true);
            this.wrongTurnCount = 0;
            this.context.A((sbyte)-1, (sbyte)0);
            this.tableController.GetHeartsRules().a().B();
            this.context.A(false, false, false);
        }

        public void ScheduleTimers(int player) {
            // A negative player re-arms every seat; a seat index re-arms only that seat. For
            // example, 2 touches only index 2 and leaves the shared delays alone.
            for (int i = 0; i < this.playingVars.LocalNumPlayers; i++) {
                if (player < 0 || player == i) {
                    this.thinkStart[i] = this.deviceProfile.yl;
                    this.thinkDuration[i] = App.Packing.FloatUtil.A(this.thinkDelayMin, this.thinkDelayMax, false);
                    this.thinkElapsed[i] = 0.0;
                    this.lastSeen[i] = this.deviceProfile.yl;
                }
            }
            // The shared delays and next times are redrawn only for the all-seats call.
            if (player < 0) {
                this.aiDelay = App.Packing.FloatUtil.A(this.aiDelayMin, this.aiDelayMax, false);
                this.shortDelay = App.Packing.FloatUtil.A(this.shortDelayMin, this.shortDelayMax, false);
                this.nextActionTime = this.deviceProfile.yl + App.Packing.FloatUtil.A(this.nextActionMin, this.nextActionMax, false);
                this.nextHintTime = this.deviceProfile.yl + App.Packing.FloatUtil.A(this.nextHintMin, this.nextHintMax, false);
            }
        }

        private bool IsTimeReached(double time) {
            // Equality counts as reached: true as soon as deviceProfile.yl is at or past the given
            // value.
            if (this.deviceProfile.yl >= time) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Advance the state of the game for one update/draw
        /// </summary>
        public bool Update() {
            // A current seat outside 0 to LocalNumPlayers minus 1 is logged and stops the update
            // with false, since the later steps index Players by it.
            if (this.playingVars.LocalCurPlayer < 0 || this.playingVars.LocalCurPlayer >= this.playingVars.LocalNumPlayers) {
                this.logger.i(StringResources.StringTable.BpB() + this.playingVars.LocalCurPlayer.ToString() + StringResources.StringTable.FD() + this.playingVars.LocalNumPlayers.ToString() + StringResources.StringTable.GetString36());
                return false;
            }
            // At trace level 2 or higher, a snapshot of the three states, the current seat and its
            // type goes to logger.a with logThrottle[0].
            if (this.context.aQv.aQD >= 2) {
                this.logger.a(ref this.logThrottle[0], 1.0, string.Format(StringResources.StringTable.Bpb(), new object[]
                {
                    this.playingVars.State,
                    this.playingVars.RoundState,
                    this.playingVars.EndRoundState,
                    this.playingVars.LocalCurPlayer,
                    this.playingVars.Players[this.playingVars.LocalCurPlayer].Type,
                    this.playingVars.LocalNumRounds
                }));
            }
            // Dealing and Passing both move straight to Playing within one call, with Passing
            // first calling context.c for the current seat. Playing and Finishing delegate to b()
            // and C() and report false, and only Done reports true, so a caller can poll until
            // true. Init falls through to false unchanged.
            switch (this.playingVars.State) {
                case RoundController.GameState.Dealing:
                    this.SetState(RoundController.GameState.Playing);
                    break;
                case RoundController.GameState.Passing:
                    this.Log(StringResources.StringTable.BpC(), 1);
                    this.context.c(this.playingVars.LocalCurPlayer);
                    this.SetState(RoundController.GameState.Playing);
                    break;
                case RoundController.GameState.Playing:
                    this.b();
                    return false;
                case RoundController.GameState.Finishing:
                    this.C();
                    return false;
                case RoundController.GameState.Done:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Send the shoot choice of the only player who has taken points
        /// </summary>
        private bool SendShootChoice() {
            // The call ends here with false when there is no single scorer, which covers both no
            // scorer and several.
            sbyte player = this.FindSoleScorer();
            if (player < 0) {
                this.logger.i(StringResources.StringTable.BpY());
                return false;
            }
            // A null playingVars or Players list gives a null result, and the != true test treats
            // that the same as a failed CardListUtil.A check.
            System.Nullable<bool> hasPlayer = this.playingVars?.Players == null
                ? default(System.Nullable<bool>)
                : App.Packing.CardListUtil.A<GameContext.PlayingPlayerVars>(this.playingVars.Players, (int)player, false, true);
            if (hasPlayer != true) {
                this.logger.N(null);
                return false;
            }
            // context.b(player) must pass before context.C(player) is used; the later ?. still
            // skips the send if C returns null.
            if (!this.context.b(player)) {
                this.logger.i(string.Format(StringResources.StringTable.BQb(), new object[]
                {
                    player
                }));
                return false;
            }
            // The kind-15 message packs the round value, the scoring seat and that seat's
            // ShootType, which stays -1 from BeginRound unless HandleShootChoice set it.
            CardGroupCodes.Triple shoot = new CardGroupCodes.Triple
            {
                X = this.playingVars.LocalNumRounds,
                Y = player,
                Z = this.playingVars.Players[player].ShootType
            };
            this.context.C(player)?.A((CardGroupCodes.GroupKind)15, shoot);
            return true;
        }

        /// <summary>
        /// Handle GameUpdate from game server
        /// </summary>
        public bool HandleMessage(sbyte sender, string name, in CardGroupCodes.Range msg) {
            // The message is not inspected; every call reports true.
            return true;
        }

        /// <summary>
        /// Handle the shoot choice popup result
        /// </summary>
        /// <param name="result">Shoot button click type</param>
        private void HandleShootChoice(CardGame.PageRequest.PopupResult result) {
            // aQU indexes Players here, so a value outside the seat range is logged and the result
            // is ignored.
            if (this.context.aQU < 0 || this.context.aQU >= this.playingVars.LocalNumPlayers) {
                this.logger.i(string.Format(StringResources.StringTable.BQC(), this.context.aQU));
                return;
            }
            // bLF maps to ShootType 0 and every other popup result maps to 1.
            if (result == CardGame.PageRequest.PopupResult.bLF) {
                this.playingVars.Players[this.context.aQU].ShootType = 0;
            } else {
                this.playingVars.Players[this.context.aQU].ShootType = 1;
            }
            this.Log(string.Format(StringResources.StringTable.BQc(), this.context.aQU, this.playingVars.Players[this.context.aQU].ShootType), 1);
        }

        /// <summary>
        /// Handle a card play message from the game host.
        /// </summary>
        public bool HandleCardPlayed(CardGroupCodes.Route route) {
            // The checks run in a fixed order, and any of them can end the call: state validity,
            // target seat range, the scored flag, the Trump value, the context game state, and
            // only then route.From against LocalNumRounds.
            ref CardRules.GameState state = ref this.context.d();
            if (!state.Validate(true)) {
                return false;
            }
            if (route.To < 0 || route.To >= this.playingVars.LocalNumPlayers) {
                this.logger.i(StringResources.StringTable.Box() + route.To.ToString() + StringResources.StringTable.GetString39());
                return false;
            }
            // While state.IsScored is false, the play is not applied. A kind-19 message goes to
            // seat aQU instead, and the call still reports true.
            if (!state.IsScored) {
                if (this.context.aQv.aQC >= 1) {
                    this.logger.E(StringResources.StringTable.BQD());
                }
                if (this.context.b(this.context.aQU)) {
                    this.context.C(this.context.aQU).A((CardGroupCodes.GroupKind)19);
                }
                return true;
            }
            // A Trump value below 4 gets the same kind-19 reply and also reports true.
            if ((sbyte)state.Trump < 4) {
                if (this.context.aQv.aQC >= 1) {
                    this.logger.E(string.Format(StringResources.StringTable.BQd(), (object)state.Trump));
                }
                if (this.context.b(this.context.aQU)) {
                    this.context.C(this.context.aQU).A((CardGroupCodes.GroupKind)19);
                }
                return true;
            }
            // Values below 5 of the context's own GameState are handled without touching cards.
            // Passing replies with kind 18 and reports true; any other value logs and reports
            // false.
            if ((int)this.context.b().State < 5) {
                if (this.context.b().State == GameContext.GameState.Passing) {
                    // A play addressed to seat aQU needs context.b(aQU) to pass, or the call
                    // fails. A play for another seat sends kind 18 to aQU when it can, and reports
                    // true either way.
                    if (route.To == this.context.aQU) {
                        var passing = this.context.b().PassingVars;
                        var passingPlayer = passing.Players[this.context.aQU];
                        if (this.context.aQv.aQC >= 1) {
                            this.logger.E(string.Format(StringResources.StringTable.BQE(), passing.State, passingPlayer.PassState));
                        }

                        if (this.context.b(route.To)) {
                            this.context.C(route.To).A((CardGroupCodes.GroupKind)18);
                        } else {
                            this.logger.i(StringResources.StringTable.BQe() + route.To.ToString() + StringResources.StringTable.GetString39());
                            return false;
                        }
                    } else if (this.context.b(this.context.aQU)) {
                        this.context.C(this.context.aQU).A((CardGroupCodes.GroupKind)18);
                    }
                    return true;
                }
                if (this.context.aQv.aQC >= 1) {
                    this.logger.E(string.Format(StringResources.StringTable.BQF(), this.context.b().State));
                }
                return false;
            }
            // Same round: route.Target.bZn is compared with this seat's CaV hand group and with
            // the held CardToPlay.
            if (route.From == this.playingVars.LocalNumRounds) {
                var player = this.playingVars.Players[route.To];
                var cardGroup1 = this.context.aQt.Cay[route.To].CaV;
                // needsSync starts true, so context.I() runs on every pass through this branch and
                // the flag is then recomputed from the two checks; the checks before that only add
                // log lines.
                bool needsSync = true;
                if (route.To == this.context.aQU) {
                    // For seat aQU, the incoming target is sorted before it is compared with the
                    // group.
                    GameController.SortGroup(route.Target.bZn);
                }
                if (!cardGroup1.A(route.Target.bZn)) {
                    this.logger.E(StringResources.StringTable.BQf() + route.To.ToString() + StringResources.StringTable.BQG());
                    needsSync = true;
                }
                if (player.CardToPlay.a() && this.context.A(player.CardToPlay)) {
                    this.logger.E(StringResources.StringTable.BQg());
                    needsSync = true;
                }
                if (needsSync) {
                    this.context.I();
                    needsSync = false;
                    if (!cardGroup1.A(route.Target.bZn)) {
                        needsSync = true;
                    }
                    if (player.CardToPlay.a() && this.context.A(player.CardToPlay)) {
                        needsSync = true;
                    }
                }
                // If a mismatch remains after context.I(), the hand group is rebuilt from the
                // target, CardToPlay is cleared and Caw.t() is called. A seat stuck in Finishing
                // returns to Playing, and the rebuilt seat has its timers re-armed and RoundState
                // set to Next so it can choose again.
                if (needsSync) {
                    this.logger.c(string.Format(StringResources.StringTable.BQH(), route.To));
                    GameContext.A(cardGroup1, route.Target.bZn, this.context.E(route.To));
                    player.CardToPlay.A();
                    this.context.aQt.Cay[route.To].Caw.t();
                    // Only a rebuild for aQU pulls Finishing back to Playing; the next check then
                    // sees Playing and resets that seat's turn.
                    if (this.playingVars.State == RoundController.GameState.Finishing && route.To == this.context.aQU) {
                        this.logger.c(StringResources.StringTable.BQh());
                        this.SetState(RoundController.GameState.Playing);
                    }
                    if (this.playingVars.State == RoundController.GameState.Playing) {
                        if (route.To == this.context.aQU) {
                            this.logger.c(string.Format(StringResources.StringTable.BQI(), this.context.aQU));
                            this.ScheduleTimers(this.playingVars.LocalCurPlayer);
                            this.SetRoundState(RoundController.RoundState.Next);
                        } else if ((int)route.To == this.playingVars.LocalCurPlayer) {
                            this.logger.c(string.Format(StringResources.StringTable.BQi(), route.To));
                            this.ScheduleTimers(route.To);
                            this.SetRoundState(RoundController.RoundState.Next);
                        }
                    }
                    return true;
                }
                // When the groups match, a held card with Suit at least 0 and Rank at least 1 is
                // resent as a kind-11 entry for the seat. A failed context.b(route.To) logs and
                // falls through to false.
                if ((sbyte)player.CardToPlay.Suit >= 0 && (sbyte)player.CardToPlay.Rank >= 1) {
                    var entry = new CardGroupCodes.CardEntry
                    {
                        Count = route.To,
                        Index = this.playingVars.LocalNumRounds,
                        Card = new CardsCore.CardBasic(player.CardToPlay)
                    };
                    this.Log(string.Format(StringResources.StringTable.BQJ(), this.context.aQU, entry.Card), 1);
                    if (this.context.b(route.To)) {
                        this.context.C(route.To).A<CardGroupCodes.CardEntry>((CardGroupCodes.GroupKind)11, entry);
                        return true;
                    }
                    this.logger.i(string.Format(StringResources.StringTable.BQj(), route.To));
                } else {
                    // With no held card, the current seat in Playing whose RoundState is past Next
                    // but not HoverReady gets its turn reset to Next, and the call returns true.
                    if (route.To == this.playingVars.LocalCurPlayer && this.playingVars.State == RoundController.GameState.Playing && this.playingVars.RoundState > RoundController.RoundState.Next && this.playingVars.RoundState != RoundController.RoundState.HoverReady) {
                        this.logger.E(string.Format(StringResources.StringTable.BQK(), (object)route.To));
                        this.SetRoundState(RoundController.RoundState.Next);
                        return true;
                    }
                    // A play for aQU while another seat is current counts as a wrong turn. The
                    // first one logs and raises the count to 1; the second reaches 2, calls
                    // context.h() and zeroes the count.
                    if (route.To == this.context.aQU && this.playingVars.LocalCurPlayer != this.context.aQU) {
                        this.logger.i(StringResources.StringTable.BPB() + this.wrongTurnCount.ToString() + StringResources.StringTable.BQk() + this.playingVars.LocalCurPlayer.ToString() + StringResources.StringTable.GetString39());
                        this.wrongTurnCount++;
                        if (this.wrongTurnCount >= 2) {
                            this.wrongTurnCount = 0;
                            this.context.h();
                        }
                        return false;
                    }
                    if (this.context.aQv.aQD > 0) {
                        this.logger.e(string.Format(StringResources.StringTable.BQL(), (object)route.To));
                    }
                    return false;
                }
            }
            // One round behind: route.From minus 1 equals LocalNumRounds, and the hand card that
            // the target lacks is taken as the hover card.
            if (this.playingVars.LocalNumRounds == route.From - 1) {
                var cardGroup2 = this.context.aQt.Cay[route.To].CaV;
                // The group's f() must equal route.Target.A() plus 1. The loop does not break, so
                // it keeps the last index whose card route.Target.bZn.A rejects.
                if ((int)cardGroup2.f() == route.Target.A() + 1) {
                    System.Nullable<short> nullable = null;
                    for (short index = 0; index < cardGroup2.f(); index++) {
                        if (!route.Target.bZn.A(cardGroup2.B(index))) {
                            nullable = index;
                        }
                    }
                    if (nullable.HasValue) {
                        // The index is applied only in Playing with RoundState HoverReady;
                        // otherwise the three states are logged and nothing changes.
                        if (this.playingVars.State == RoundController.GameState.Playing && this.playingVars.RoundState == RoundController.RoundState.HoverReady) {
                            this.logger.E(string.Format(StringResources.StringTable.BQl(), nullable));
                            this.passingVars.HoverCard = (sbyte)nullable.Value;
                        } else {
                            this.logger.i(string.Format(StringResources.StringTable.BQM(), (object)this.playingVars.State, (object)this.playingVars.RoundState, (object)this.playingVars.EndRoundState));
                        }
                    } else {
                        this.logger.i(StringResources.StringTable.BQm());
                    }
                } else {
                    this.logger.i(StringResources.StringTable.BQN());
                }
            } else {
                this.logger.E(string.Format(StringResources.StringTable.BQn(), (object)this.playingVars.LocalNumRounds, (object)route.From));
            }
            return false;
        }

        /// <summary>
        /// Handle click for done / next round button
        /// </summary>
        public bool TryEndPassing(sbyte button) {
            // A null context.b() ends the call with false before its State is read.
            if (this.context.b() == null) {
                return false;
            }
            // Accepted only when the context is Playing and the local state is Finishing or later,
            // and in Finishing only with EndRoundState at Passed or beyond. These tests rely on
            // enum order: EndState.Won is past Passed and passes, while Scoring does not.
            if (this.context.b().State != GameContext.GameState.Playing || this.playingVars.State < RoundController.GameState.Finishing || (this.playingVars.State == RoundController.GameState.Finishing && this.playingVars.EndRoundState < RoundController.EndState.Passed)) {
                if (this.context.aQv.aQD > 0) {
                    this.logger.E(string.Format(StringResources.StringTable.BQO(), this.context.b().State, (object)this.playingVars.State, (object)this.playingVars.EndRoundState));
                }
                return false;
            }
            this.Log(StringResources.StringTable.BQo(), 1);
            this.SetEndRoundState(RoundController.EndState.Passed);
            return true;
        }

        /// <summary>
        /// Play the card the player has chosen
        /// </summary>
        private bool PlayHeldCard(sbyte player) {
            // The play is refused while this seat's lane is active, so a second move for the seat
            // is not started while one is running.
            if (this.cards.IsLaneActive((int)player)) {
                this.logger.i(StringResources.StringTable.BoN());
                return false;
            }
            var playingPlayerVar = this.playingVars.Players[player];
            var playerGroups = this.context.aQt.Cay[player];
            // A null index from CaV.A for CardToPlay is logged, logged again when Caw.A accepts
            // the card, and followed by context.h() and a refused play.
            System.Nullable<short> splitHandCardNum = playerGroups.CaV.A(playingPlayerVar.CardToPlay, true);
            if (!splitHandCardNum.HasValue) {
                this.logger.i(string.Format(StringResources.StringTable.BQP(), playingPlayerVar.CardToPlay, player));
                if (playerGroups.Caw.A(playingPlayerVar.CardToPlay)) {
                    this.logger.E(string.Format(StringResources.StringTable.BQp(), playingPlayerVar.CardToPlay, player));
                }
                this.context.h();
                return false;
            }
            // Remove from group
            this.context.b().Players[player].SplitHandForAnimCardNum = (sbyte)splitHandCardNum.Value;
            // The index is stored on the player entry in context.b() and CaV alignment is set to
            // None before the move starts.
            playerGroups.CaV.iB.Align = CardsCore.CardGroup.AlignType.None;
            this.passingVars.Players[player].RearrageHandNum = player;
            this.cards.SetActiveSlot((int)player);
            // The duration is drawn from the playAnim pair. The move takes the card at that index
            // from CaV to Caw and calls context.aQm.a when it finishes.
            float duration = App.Packing.FloatUtil.A(this.playAnimMin, this.playAnimMax, false);
            this.cards.A(playerGroups.CaV, playerGroups.Caw, (int)(sbyte)splitHandCardNum.Value, new System.Nullable<bool>(true), duration, new CardsCore.Cards.MoveHandler(this.context.aQm.a), true);
            this.context.b(false);
            return true;
        }

        /// <summary>
        /// Is the card provided a scoring Heart or a Queen of Spades?
        /// </summary>
        private bool IsPointCard(CardsCore.Card card) {
            // Hearts always count. The Queen of Spades counts only when rules.C() is positive, so
            // with C() at 0 it is treated like any other spade.
            if (card == null) {
                this.logger.i(StringResources.StringTable.BQQ());
                return false;
            }
            if (card.IL == CardsCore.Cards.Suit.Hearts) {
                return true;
            }
            if (this.rules.C() > 0 && card.a(CardsCore.Cards.Suit.Spades, CardsCore.Cards.Rank.Queen)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is the card provided a planned scoring Heart or a Queen of Spades?
        /// </summary>
        public bool IsBasicCardValid(in CardsCore.CardBasic tc) {
            // Works on a local copy of the in parameter. A card failing cardBasic.a() is logged
            // and rejected before the suit tests, which mirror IsPointCard.
            var cardBasic = tc;
            if (!cardBasic.a()) {
                this.logger.i(StringResources.StringTable.sF());
                return false;
            }
            if (tc.Suit == CardsCore.Cards.Suit.Hearts) {
                return true;
            }
            if (this.rules.C() > 0) {
                cardBasic = tc;
                if (cardBasic.a(CardsCore.Cards.Suit.Spades, CardsCore.Cards.Rank.Queen)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Show the effects of the card in the play area
        /// </summary>
        public void OnCardPlayed(int player) {
            // The play group must hold exactly one card; any other count is logged and context.h()
            // is called instead of showing effects.
            if (this.context.aQt.Cay[player].Caw.iB.NumCards != 1) {
                this.logger.i(StringResources.StringTable.BQr());
                this.context.h();
                return;
            }
            CardsCore.Card card = this.context.aQt.Cay[player].Caw.Iz[0];
            // The effect checks are independent, so one card can trigger several. For example, a
            // Queen of Spades that counts as a point card, with rules.b() positive and
            // this.a(player) false, fires both the point effect and its own angled effect.
            if (this.IsPointCard(card) && this.rules.b() > 0 && !this.a(player)) {
                this.context.aQP.A(card.O());
            }
            if (card.a(CardsCore.Cards.Suit.Spades, CardsCore.Cards.Rank.Queen)) {
                this.context.aQP.A(card.O(), this.context.aQt.Cay[player].Caw.iB.Angle);
            }
            // rules.D() chooses which diamond gets the aQP.a effect: 1 for the Jack, 2 for the
            // Ten, and any other value for neither.
            if (card.a(CardsCore.Cards.Suit.Diamonds, CardsCore.Cards.Rank.Jack) && this.rules.D() == 1) {
                this.context.aQP.a(card.O());
            }
            if (card.a(CardsCore.Cards.Suit.Diamonds, CardsCore.Cards.Rank.Ten) && this.rules.D() == 2) {
                this.context.aQP.a(card.O());
            }
        }

        /// <summary>
        /// Collect the played cards to the round winner
        /// </summary>
        private bool StartCollectTrick(int slot) {
            // A winner outside the seat range is logged, and the collect is abandoned with false.
            if (this.playingVars.LocalRoundWinner < 0 || this.playingVars.LocalRoundWinner >= this.playingVars.LocalNumPlayers) {
                this.logger.i(StringResources.StringTable.BQS() + this.playingVars.LocalRoundWinner.ToString());
                return false;
            }
            // Scans seats starting after the winner and wrapping: with 4 seats and winner 2, the
            // order is 3, 0, 1, 2. Setting i to the seat count ends the loop at the first seat
            // holding exactly one played card.
            sbyte seat = this.playingVars.LocalRoundWinner;
            int found = -1;
            for (int i = 0; i < (int)this.playingVars.LocalNumPlayers; i++) {
                seat += 1;
                if (seat >= this.playingVars.LocalNumPlayers) {
                    seat = 0;
                }
                if (this.context.aQt.Cay[seat].Caw.iB.NumCards == (sbyte)1) {
                    found = (int)seat;
                    i = (int)this.playingVars.LocalNumPlayers;
                }
            }
            // found is only used as a flag; the moves below walk all seats again in the same
            // wrapped order.
            if (found >= 0) {
                this.cards.SetActiveSlot(0);
                float duration = App.Packing.FloatUtil.A(this.collectAnimMin, this.collectAnimMax, false);
                // SkipPlayer is given as the completion handler here, and the loop then calls
                // cards.A for every seat's Caw card with the winner's CaX group as the target.
                this.cards.A((int)this.playingVars.LocalNumPlayers, 1, duration, new CardsCore.Cards.MoveHandler(this.SkipPlayer));
                seat = this.playingVars.LocalRoundWinner;
                for (sbyte step = 0; step < (sbyte)this.playingVars.LocalNumPlayers; step += 1) {
                    seat += 1;
                    if (seat >= this.playingVars.LocalNumPlayers) {
                        seat = 0;
                    }
                    this.cards.A(this.context.aQt.Cay[seat].Caw, 0, this.context.aQt.Cay[this.playingVars.LocalRoundWinner].CaX, -1, new System.Nullable<bool>(false), false);
                }
                this.cards.b(true);
                this.context.b(true);
            } else {
                // With no played card on the table, SkipPlayer runs at once, so timers are still
                // re-armed and EndState still becomes Skipped; the method returns true in both
                // cases.
                this.SkipPlayer(slot);
            }
            return true;
        }

        public void SkipPlayer(int slot) {
            // Completion step of a collect: redraws every seat's timers and the shared delays,
            // then sets EndState.Skipped.
            this.ScheduleTimers(-1);
            this.SetEndRoundState(RoundController.EndState.Skipped);
        }

        /// <summary>
        /// Move all end round cards to cards won by player
        /// </summary>
        private void MoveAllWonCards() {
            // context.A(false, false, false) runs before any move starts, and then each seat's
            // pile chain is begun in seat order.
            this.context.A(false, false, false);
            for (int i = 0; i < this.playingVars.LocalNumPlayers; i++) {
                this.MoveCardToPile(i);
            }
        }

        /// <summary>
        /// Move one set of end round cards to cards won by player
        /// </summary>
        public void MoveCardToPile(int player) {
            // Moves at most one card per call: the first card in CaX with a non-zero GetCardValue
            // goes to Cax. Because this method is its own completion handler, each finished move
            // starts the next, until CaX holds no scoring card; zero-value cards stay in CaX.
            CardsCore.CardGroup cardGroup = this.context.aQt.Cay[player].CaX;
            for (int i = 0; i < cardGroup.iB.NumCards; i++) {
                if (this.GetCardValue(cardGroup.Iz[i]) != 0) {
                    CardsCore.CardGroup cardGroup2 = this.context.aQt.Cay[player].Cax;
                    // cardGroup2.A is called with one more than Cax's current count before the
                    // card is moved into it.
                    cardGroup2.A((short)(cardGroup2.iB.NumCards + 1));
                    this.cards.SetActiveSlot(player);
                    this.cards.A(cardGroup, cardGroup2, i, new System.Nullable<bool>(true), this.wonAnimDuration, new CardsCore.Cards.MoveHandler(this.MoveCardToPile), true);
                    this.context.b(false);
                    return;
                }
            }
        }

        private sbyte FindSoleScorer() {
            // Counts seats whose Cax group holds cards; when rules.D() is non-zero, a seat with
            // exactly one card that rules.A accepts is not counted. The result is -1 for several
            // seats or none: only seat 2 qualifying gives 2, while seats 1 and 3 both qualifying
            // give -1.
            int count = 0;
            sbyte scorer = -1;
            for (sbyte player = 0; player < this.playingVars.LocalNumPlayers; player++) {
                if (this.context.aQt.Cay[player].Cax.iB.NumCards > 0 && (this.rules.D() == 0 || this.context.aQt.Cay[player].Cax.iB.NumCards > 1 || !this.rules.A(this.context.aQt.Cay[player].Cax.Iz[0]))) {
                    count++;
                    scorer = player;
                }
            }
            if (count > 1) {
                return -1;
            }
            return scorer;
        }

        public int GetCardValue(CardsCore.Card card) {
            // Null scores 0. Otherwise the card is converted to a CardBasic and scored by
            // GameController.ScoreCard under the current rules, which is how MoveCardToPile
            // chooses the cards to move.
            if (card == null) {
                return 0;
            }
            int result;
            var cardBasic = new CardsCore.CardBasic(card);
            result = GameController.ScoreCard(this.rules, in cardBasic);
            return result;
        }

        /// <summary>
        /// Pass to the next player
        /// </summary>
        public void DealNextCards(int slot) {
            // Every call, including each completion callback, advances the trick counter once
            // before moving cards, so a chain of moves advances it once per move.
            ref CardRules.GameState state = ref this.context.d();
            if (!state.Validate(true)) {
                return;
            }
            // thisPlayer keeps the value from before the increment, and that value is passed to
            // context.A after context.r().
            sbyte thisPlayer = state.Trick;
            this.context.A((sbyte)(state.Trick + 1));
            // state.Trick is read again through the ref. At or past the seat count, Trick minus
            // the count is passed, so with 4 seats a value of 4 leads to 0.
            if (state.Trick >= (int)this.playingVars.LocalNumPlayers) {
                this.context.A((sbyte)(state.Trick - this.playingVars.LocalNumPlayers));
            }
            this.context.r();
            this.context.A(thisPlayer);

            // Cax groups go first, one seat per call, each sending all its cards to CaY with this
            // method as the handler. The CaX groups follow the same way only once every Cax is
            // empty, and the chain ends when both kinds are empty.
            for (sbyte player = 0; player < this.playingVars.LocalNumPlayers; player++) {
                var cardGroup = this.context.aQt.Cay[player].Cax;
                if (cardGroup.iB.NumCards > 0) {
                    this.cards.SetActiveSlot((int)player);
                    this.cards.A(cardGroup.iB.NumCards, cardGroup.iB.NumCards, false, 0, cardGroup, this.context.aQt.CaY, -1, new bool?(this.context.d(player)), this.dealAnimDuration, new CardsCore.Cards.MoveHandler(this.DealNextCards), true);
                    this.context.b(false);
                    return;
                }
            }
            for (sbyte player = 0; player < this.playingVars.LocalNumPlayers; player++) {
                var cardGroup = this.context.aQt.Cay[player].CaX;
                if (cardGroup.iB.NumCards > 0) {
                    this.cards.SetActiveSlot((int)player);
                    this.cards.A(cardGroup.iB.NumCards, cardGroup.iB.NumCards, false, 0, cardGroup, this.context.aQt.CaY, -1, new bool?(this.context.d(player)), this.dealAnimDuration, new CardsCore.Cards.MoveHandler(this.DealNextCards), true);
                    this.context.b(false);
                    return;
                }
            }
        }

        /// <summary>
        /// Validate selected card
        /// </summary>
        public bool CanPlayCard(int cardIndex, bool showMessage, int playerIndex = -1) {
            // A playerIndex from 0 up to LocalNumPlayers selects that seat's hand; any other value
            // falls back to seat aQU.
            CardsCore.CardGroup cardGroup;
            if (playerIndex >= 0 && playerIndex <= this.playingVars.LocalNumPlayers) {
                cardGroup = this.context.aQt.Cay[playerIndex].CaV;
            } else {
                cardGroup = this.context.aQt.Cay[this.context.aQU].CaV;
            }
            if (cardGroup == null) {
                return false;
            }
            // A null card from CardListUtil.a refuses the play without any message.
            CardsCore.Card card = App.Packing.CardListUtil.a<CardsCore.Card>(cardGroup.Iz, cardIndex, true, true);
            if (card == null) {
                return false;
            }
            // Rules are tested in order and the first decisive one wins. With rules.E() set, the
            // Two of Clubs is always playable, and any other card is refused while the hand still
            // holds it.
            if (this.rules.E() && card.a(CardsCore.Cards.Suit.Clubs, CardsCore.Cards.Rank.Two)) {
                return true;
            }
            if (this.rules.E() && cardGroup.A(CardsCore.Cards.Suit.Clubs, CardsCore.Cards.Rank.Two)) {
                if (showMessage) {
                    this.context.B(StringResources.StringTable.BQs());
                }
                return false;
            }
            // Follow suit: when the leader is not seat aQU and the hand holds the suit of the
            // leader's first Caw card, that suit is required. If a club was led and the hand has a
            // club, a heart is refused.
            if (this.playingVars.LocalLeader != this.context.aQU && cardGroup.A(this.context.aQt.Cay[this.playingVars.LocalLeader].Caw.Iz[0].IL) && card.IL != this.context.aQt.Cay[this.playingVars.LocalLeader].Caw.Iz[0].IL) {
                if (showMessage) {
                    this.context.B(StringResources.StringTable.BQT());
                }
                return false;
            }
            // When LocalNumRounds is 0 and rules.c() is 0, Hearts and the Queen of Spades are
            // refused unless every card in the hand is one of them.
            if (this.playingVars.LocalNumRounds == 0 && this.rules.c() == 0 && (card.IL == CardsCore.Cards.Suit.Hearts || card.a(CardsCore.Cards.Suit.Spades, CardsCore.Cards.Rank.Queen))) {
                bool onlyPointCards = true;
                for (int k = 0; k < cardGroup.iB.NumCards; k++) {
                    if (cardGroup.Iz[k].IL != CardsCore.Cards.Suit.Hearts && !cardGroup.Iz[k].a(CardsCore.Cards.Suit.Spades, CardsCore.Cards.Rank.Queen)) {
                        onlyPointCards = false;
                    }
                }
                if (!onlyPointCards) {
                    if (showMessage) {
                        this.context.B(StringResources.StringTable.BQt());
                    }
                    return false;
                }
            }
            // When aQU leads under rules.b() > 0, a point card is allowed if the hand holds only
            // point cards or if any seat's CaX group already has one. The nested loop stops at the
            // first point card found by pushing both indices to their limits.
            if (this.rules.b() > 0 && this.playingVars.LocalLeader == this.context.aQU && this.IsPointCard(card)) {
                bool allPointCards = true;
                for (int l = 0; l < cardGroup.iB.NumCards; l++) {
                    if (!this.IsPointCard(cardGroup.Iz[l])) {
                        allPointCards = false;
                    }
                }
                if (allPointCards) {
                    return true;
                }
                bool pointsBroken = false;
                for (int m = 0; m < (int)this.playingVars.LocalNumPlayers; m++) {
                    CardsCore.CardGroup cardGroup2 = this.context.aQt.Cay[m].CaX;
                    for (int n = 0; n < cardGroup2.iB.NumCards; n++) {
                        if (this.IsPointCard(cardGroup2.Iz[n])) {
                            pointsBroken = true;
                            n = cardGroup2.iB.NumCards;
                            m = (int)this.playingVars.LocalNumPlayers;
                        }
                    }
                }
                if (!pointsBroken) {
                    if (showMessage) {
                        this.context.B(StringResources.StringTable.BQU());
                    }
                    return false;
                }
            }
            return true;
        }

        public void TryHoverPlay(bool force = false) {
            // Nothing happens while seat aQU has a move running, and nothing happens on
            // AppEnvironment.V() unless force is set, which is how HandleInput calls it.
            if (this.cards.IsLaneActive((int)this.context.aQU)) {
                return;
            }
            if (!force && App.Packing.AppEnvironment.V()) {
                return;
            }
            // Only in Playing, on aQU's turn and in HoverReady: aQm.D() runs, then a playable
            // hover card clears the message with B(null), while an unplayable one calls aQm.E()
            // after CanPlayCard shows its own message.
            if (this.playingVars.State == RoundController.GameState.Playing && (int)this.playingVars.LocalCurPlayer == (int)this.context.aQU && this.playingVars.RoundState == RoundController.RoundState.HoverReady) {
                this.context.aQm.D();
                if (this.passingVars.HoverCard >= (sbyte)0) {
                    if (this.CanPlayCard((int)this.passingVars.HoverCard, true, -1)) {
                        this.context.B((string)null);
                    } else {
                        this.context.aQm.E();
                    }
                }
            }
        }

        /// <summary>
        /// Handle mouse clicks and taps
        /// </summary>
        /// <param name="button">Mouse button</param>
        /// <param name="isDown">Is down</param>
        /// <param name="skipTouchCheck">Skip touch handling</param>
        public bool HandleInput(sbyte button, bool isDown, bool skipTouchCheck = false) {
            // Only a press of button 0 is handled; releases and other buttons return false.
            if (!isDown || (int)button != 0) {
                return false;
            }
            switch (this.playingVars.State) {
                case RoundController.GameState.Playing:
                    // Any press consumes a pending second tap: the pending card is cleared and
                    // aQm.E() is called when a hover card exists, without a card being played
                    // here.
                    if (App.Packing.AppEnvironment.V() && (int)this.pendingTapCard >= 0) {
                        // Doing second tap
                        this.tableController.RecordActionTime();
                        this.pendingTapCard = -1;
                        this.pendingTapTime = 0.0;

                        if (this.passingVars.HoverCard >= (sbyte)0) {
                            this.context.aQm.E();
                        }
                        return true;
                    }
                    if ((int)this.playingVars.LocalCurPlayer == (int)this.context.aQU) {
                        this.tableController.RecordActionTime();
                        // On AppEnvironment.V(), a tap first moves the hover through TryHoverPlay.
                        // When GetRoundData(true).btx.bTT is 2 and the hover card changed, that
                        // tap only selects.
                        if (App.Packing.AppEnvironment.V() && this.playingVars.RoundState == RoundController.RoundState.HoverReady && !skipTouchCheck) {
                            // Touch select hover cursor
                            sbyte hoverCard = this.passingVars.HoverCard;
                            this.TryHoverPlay(true);
                            if (this.tableController.GetRoundData(true).btx.bTT == 2 && this.passingVars.HoverCard != hoverCard) {
                                return true;
                            }
                        }
                        // A playable hover card is either played now or, when V() holds and bTT is
                        // 1, parked as pendingTapCard with a 0.7 deadline. True is returned even
                        // when CanPlayCard refuses, so the press still counts as handled.
                        if (this.playingVars.RoundState == RoundController.RoundState.HoverReady && this.passingVars.HoverCard >= (sbyte)0 && !this.cards.IsLaneActive((int)this.context.aQU)) {
                            if (this.CanPlayCard((int)this.passingVars.HoverCard, true, -1)) {
                                if (App.Packing.AppEnvironment.V() && this.tableController.GetRoundData(true).btx.bTT == 1 && !skipTouchCheck) {
                                    // Start second tap
                                    this.pendingTapCard = this.passingVars.HoverCard;
                                    this.pendingTapTime = this.deviceProfile.yl + 0.7;
                                } else {
                                    this.PlayHoverCard();
                                }
                            }
                            return true;
                        }
                    }
                    break;
                case RoundController.GameState.Finishing:
                    // In Finishing after game over, a V() press on Won or Lost closes the round.
                    // Before game over, a Won or Lost press ends the sweep and moves to Passed
                    // unless the table is in its passing phase, and returns true either way.
                    if (this.context.b().GameOver) {
                        if (App.Packing.AppEnvironment.V() && (this.playingVars.EndRoundState == RoundController.EndState.Won || this.playingVars.EndRoundState == RoundController.EndState.Lost)) {
                            this.SetEndRoundState(RoundController.EndState.Closed);
                            this.tableController.GetInteractions().A(true, true);
                            return true;
                        }
                    } else if (this.playingVars.EndRoundState == RoundController.EndState.Won || this.playingVars.EndRoundState == RoundController.EndState.Lost) {
                        if (!this.tableController.IsPassingPhase()) {
                            this.tableController.GetCardPassing().EndSweep();
                            this.SetEndRoundState(RoundController.EndState.Passed);
                        }
                        return true;
                    }
                    break;
            }
            return false;
        }

        private bool PlayHoverCard() {
            // Repeats the HandleInput guards, including CanPlayCard with messages, and also
            // requires a non-negative aQU.
            if (this.context.aQU < 0 || this.playingVars.State != RoundController.GameState.Playing || (int)this.playingVars.LocalCurPlayer != (int)this.context.aQU || !this.CanPlayCard((int)this.passingVars.HoverCard, true, -1)) {
                return false;
            }
            var playingPlayerVar = this.playingVars.Players[this.context.aQU];
            var cardGroup = this.context.aQt.Cay[this.context.aQU].CaV;
            if (this.playingVars.RoundState != RoundController.RoundState.HoverReady) {
                return false;
            }
            if (this.passingVars.HoverCard < (sbyte)0) {
                return false;
            }
            if (this.cards.IsLaneActive((int)this.context.aQU)) {
                return false;
            }
            this.context.B((string)null);
            // CardToPlay must be set first, because PlayHeldCard finds its index in CaV by this
            // card. The kind-11 entry carries the current seat, the round value and the card.
            playingPlayerVar.CardToPlay.A(cardGroup.Iz[this.passingVars.HoverCard]);
            var entry = new CardGroupCodes.CardEntry
            {
                Count = this.playingVars.LocalCurPlayer,
                Index = this.playingVars.LocalNumRounds,
                Card = new CardsCore.CardBasic(cardGroup.Iz[this.passingVars.HoverCard])
            };
            if (this.context.b(this.playingVars.LocalCurPlayer)) {
                this.context.C(this.playingVars.LocalCurPlayer).A<CardGroupCodes.CardEntry>((CardGroupCodes.GroupKind)11, entry);
            }
            this.PlayHeldCard(this.context.aQU);
            // After the move starts, RoundState becomes Played, context.D(aQU) runs and HoverCard
            // is cleared to -1.
            this.SetRoundState(RoundController.RoundState.Played);
            this.context.D(this.context.aQU);
            this.passingVars.HoverCard = -1;
            return true;
        }

        /// <summary>
        /// Players who have already played in this trick, in play order from the leader
        /// </summary>
        public System.Collections.Generic.List<sbyte> GetPlayerOrder() {
            // Returns null after logger.N when playingVars is missing, aQU is negative or there
            // are no seats.
            if (this.playingVars == null || this.context.aQU < 0 || this.playingVars.LocalNumPlayers <= 0) {
                this.logger.N(null);
                return null;
            }
            var list = new System.Collections.Generic.List<sbyte>();
            // Walks seats from the leader and stops at the current player: 4 seats, leader 1 and
            // current 3 give 1, 2. When the leader is current, nothing is added and null is
            // returned rather than an empty list.
            for (sbyte player = 0; player < this.playingVars.LocalNumPlayers; player++) {
                sbyte seat = (sbyte)(((int)this.playingVars.LocalLeader + (int)player) % (int)this.playingVars.LocalNumPlayers);
                if ((int)seat == (int)this.playingVars.LocalCurPlayer || ((int)player > 0 && (int)seat == (int)this.playingVars.LocalLeader)) {
                    break;
                }
                list.Add(seat);
            }
            if (list.Count == 0) {
                return null;
            }
            return list;
        }

        public bool CanAct(int player) {
            return false;
        }
        public bool CheckIdleTimeout(bool reset) {
            // Three phases: a reset clears the clock, the next call arms it at deviceProfile.yl
            // and returns false, and later calls measure from that value.
            if (reset) {
                this.Log(StringResources.StringTable.BPE(), 2);
                this.idleStartTime = 0.0;
                return false;
            }
            if (this.idleStartTime == 0.0) {
                this.Log(StringResources.StringTable.BPe(), 2);
                this.idleStartTime = this.deviceProfile.yl;
                return false;
            }
            // Idle time only counts while the game is not over, in Playing, on seat aQU's turn
            // with RoundState HoverReady; otherwise false is returned and the start value is kept.
            if (this.context.b().GameOver) {
                return false;
            }
            if (this.playingVars.State != RoundController.GameState.Playing) {
                return false;
            }
            if ((int)this.playingVars.LocalCurPlayer != (int)this.context.aQU) {
                return false;
            }
            if (this.playingVars.RoundState != RoundController.RoundState.HoverReady) {
                return false;
            }
            double idleTime = this.deviceProfile.yl - this.idleStartTime;
            this.Log(string.Format(StringResources.StringTable.BQu(), (object)idleTime), 1);
            var idleTracker = this.tableController.GetHud();
            if (idleTracker != null) {
                // A start of 100.0 and deviceProfile.yl of 125.0 give 25.0, which is past the
                // short limit but not the long one. A null GetHud result never reports a timeout.
                if (idleTracker.d() && idleTime >= ShortIdleTimeout) {
                    return true;
                }
                if (idleTracker.E() && idleTime >= LongIdleTimeout) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The three setters log the new and old values before assigning when context.aQv.aQD is
        /// above 0, so routing every change through them keeps the transition trace complete.
        /// </summary>
        internal void SetState(RoundController.GameState state) {
            if (this.context.aQv.aQD > 0) {
                this.Log(string.Format(StringResources.StringTable.BQV(), state, this.playingVars.State), 1);
            }
            this.playingVars.State = state;
        }

        internal void SetRoundState(RoundController.RoundState state) {
            if (this.context.aQv.aQD > 0) {
                this.Log(string.Format(StringResources.StringTable.BQv(), state, this.playingVars.RoundState), 1);
            }
            this.playingVars.RoundState = state;
        }

        internal void SetEndRoundState(RoundController.EndState state) {
            if (this.context.aQv.aQD > 0) {
                this.Log(string.Format(StringResources.StringTable.BQW(), state, this.playingVars.EndRoundState), 1);
            }
            this.playingVars.EndRoundState = state;
        }

        /// <summary>
        /// Writes through logger.c only when context.aQv.aQD is at least level, so level-2 messages
        /// need a higher setting than the default level 1.
        /// </summary>
        public void Log(string message, int level = 1) {
            if (this.context.aQv.aQD >= level) {
                this.logger.c(message);
            }
        }

        #region Nested Types

        /// <summary>
        /// Order matters: TryEndPassing tests against Finishing with &lt;, so Done counts as past
        /// Finishing.
        /// </summary>
        public enum GameState {
            Init,
            Dealing,
            Passing,
            Playing,
            Finishing,
            Done
        }

        /// <summary>
        /// Order matters: in Finishing, TryEndPassing requires Passed or later, which includes
        /// Sorted, Won, Lost and Closed.
        /// </summary>
        public enum EndState {
            None,
            Waiting,
            Confirmed,
            Scoring,
            Skipped,
            Ready,
            Paused,
            Resumed,
            Countdown,
            Dealt,
            Collected,
            Passed,
            Sorted,
            Revealed,
            Won,
            Lost,
            Drawn,
            Abandoned,
            Closed
        }

        /// <summary>
        /// Order matters: HandleCardPlayed resets a current seat whose state is past Next, such as
        /// Played or Select, back to Next, but leaves HoverReady untouched.
        /// </summary>
        public enum RoundState {
            Idle,
            Start,
            Lead,
            Follow,
            Wait,
            Trick,
            Resolve,
            Collect,
            Score,
            Next,
            Played,
            Pause,
            Resume,
            Select,
            HoverReady,
            Finish
        }
        #endregion
    }
}
