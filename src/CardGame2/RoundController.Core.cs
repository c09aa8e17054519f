namespace CardGame2 {
    using System;

    /// <summary>
    /// The tricks and the end of a hand, frame by frame. The table plays each seat's card itself
    /// (the player's by input, a computer seat's by the AI, a remote seat's once the host has it)
    /// and follows the host's state for who took a trick and for the scores.
    /// </summary>
    public partial class RoundController {
        public void A() => this.ScheduleTimers(-1);

        /// <summary>
        /// One frame of trick play.
        /// </summary>
        private void b() {
            sbyte player = this.playingVars.LocalCurPlayer;
            switch (this.playingVars.RoundState) {
                case RoundController.RoundState.Idle:
                case RoundController.RoundState.Start:
                    this.ScheduleTimers(-1);
                    this.SetRoundState(RoundController.RoundState.Next);
                    break;
                case RoundController.RoundState.Next:
                    this.StartTurn(player);
                    break;
                case RoundController.RoundState.HoverReady:
                    // A touch tap armed in HandleInput plays once its window has passed.
                    if (this.pendingTapCard >= 0 && this.IsTimeReached(this.pendingTapTime)) {
                        bool same = this.pendingTapCard == this.passingVars.HoverCard;
                        this.pendingTapCard = -1;
                        this.pendingTapTime = 0.0;
                        if (same) {
                            this.PlayHoverCard();
                        }
                    } else if (this.CheckIdleTimeout(false)) {
                        this.PlayForPlayer();
                    }
                    break;
                case RoundController.RoundState.Played:
                    // The card's move ends in ResumePlayer; with the lane idle it is taken up here.
                    if (!this.cards.IsLaneActive((int)player)) {
                        this.ResumePlayer(player);
                    }
                    break;
                case RoundController.RoundState.Trick:
                    this.CollectWhenTaken();
                    break;
                case RoundController.RoundState.Collect:
                    if (this.playingVars.EndRoundState == RoundController.EndState.Skipped) {
                        this.EndTrick();
                    }
                    break;
            }
        }

        /// <summary>
        /// The seat's turn starts: the player chooses, a computer seat plays after its thinking
        /// time, a remote seat's card is shown once the host has it.
        /// </summary>
        private void StartTurn(sbyte player) {
            if (this.cards.IsLaneActive((int)player)) {
                return;
            }
            // A card of the seat already lies (the table was laid out again): the turn goes on.
            if (this.context.aQt.Cay[player].Caw.iB.NumCards > 0) {
                this.SetRoundState(RoundController.RoundState.Played);
                this.ResumePlayer(player);
                return;
            }
            ref CardRules.GameState state = ref this.context.d();
            if (!this.context.b(player)) {
                // The host may have taken the trick already: its cards are then the previous trick's.
                bool taken = state.Current.Trump > this.playingVars.LocalNumRounds && state.Previous.Trump == this.playingVars.LocalNumRounds;
                CardRules.BidEntry entry = (taken ? state.Previous : state.Current).Entries[player];
                if (entry.IsWinner && entry.Card.IsValid()) {
                    this.playingVars.Players[player].CardToPlay = entry.Card;
                    if (this.PlayHeldCard(player)) {
                        this.SetRoundState(RoundController.RoundState.Played);
                    }
                }
                return;
            }
            if (player == this.context.aQU && state.Players[player].Kind != CardRules.GroupKind.First) {
                this.context.c(player);
                this.context.A(player, (sbyte)1);
                this.CheckIdleTimeout(true);
                this.nextHintTime = this.deviceProfile.yl + App.Packing.FloatUtil.A(this.nextHintMin, this.nextHintMax, false);
                this.SetRoundState(RoundController.RoundState.HoverReady);
                return;
            }
            if (this.IsTimeReached(this.thinkStart[player] + this.thinkDuration[player])) {
                this.context.A(player, (sbyte)0);
                this.PlayChosenCard(player, this.context.Ai?.ChooseCard(player));
            }
        }

        /// <summary>
        /// Sends and plays the card chosen for a seat of this machine; without a choice the first
        /// card that follows suit is taken.
        /// </summary>
        private bool PlayChosenCard(sbyte player, CardsCore.CardBasic? choice) {
            if (!choice.HasValue) {
                choice = this.FirstLegalCard(player);
            }
            if (!choice.HasValue) {
                this.context.h();
                return false;
            }
            this.playingVars.Players[player].CardToPlay = choice.Value;
            var entry = new CardGroupCodes.CardEntry
            {
                Count = player,
                Index = this.playingVars.LocalNumRounds,
                Card = choice.Value
            };
            this.Log(string.Format(StringResources.StringTable.BQJ(), player, entry.Card), 1);
            this.context.C(player)?.A<CardGroupCodes.CardEntry>((CardGroupCodes.GroupKind)11, entry);
            if (!this.PlayHeldCard(player)) {
                return false;
            }
            if (player == this.context.aQU) {
                this.context.B((string)null);
                this.passingVars.HoverCard = -1;
            }
            this.SetRoundState(RoundController.RoundState.Played);
            this.context.D(player);
            return true;
        }

        private CardsCore.CardBasic? FirstLegalCard(sbyte player) {
            CardsCore.CardGroup hand = this.context.aQt.Cay[player].CaV;
            CardsCore.CardGroup lead = this.context.aQt.Cay[this.playingVars.LocalLeader].Caw;
            bool following = player != this.playingVars.LocalLeader && lead.iB.NumCards > 0;
            for (int k = 0; k < hand.iB.NumCards; k++) {
                if (!following || !hand.A(lead.Iz[0].IL) || hand.Iz[k].IL == lead.Iz[0].IL) {
                    return new CardsCore.CardBasic(hand.Iz[k]);
                }
            }
            return null;
        }

        /// <summary>
        /// The card of the seat whose turn it is has landed: its effects show and the turn passes
        /// on, or the trick is complete.
        /// </summary>
        public void ResumePlayer(int playerIndex) {
            if (this.playingVars.State != RoundController.GameState.Playing || this.playingVars.RoundState != RoundController.RoundState.Played || playerIndex != this.playingVars.LocalCurPlayer) {
                return;
            }
            if (this.context.aQt.Cay[playerIndex].Caw.iB.NumCards == 0) {
                return;
            }
            this.OnCardPlayed(playerIndex);
            int played = 0;
            for (int i = 0; i < this.playingVars.LocalNumPlayers; i++) {
                if (this.context.aQt.Cay[i].Caw.iB.NumCards > 0) {
                    played++;
                }
            }
            if (played >= this.playingVars.LocalNumPlayers) {
                this.nextActionTime = this.deviceProfile.yl + this.aiDelay;
                this.SetRoundState(RoundController.RoundState.Trick);
                return;
            }
            this.playingVars.LocalCurPlayer = (sbyte)((playerIndex + 1) % this.playingVars.LocalNumPlayers);
            this.ScheduleTimers(this.playingVars.LocalCurPlayer);
            this.SetRoundState(RoundController.RoundState.Next);
        }

        /// <summary>
        /// Once the host has taken the trick, the winner collects it after a short pause.
        /// </summary>
        private void CollectWhenTaken() {
            ref CardRules.GameState state = ref this.context.d();
            sbyte winner = -1;
            if (state.Current.Trump > this.playingVars.LocalNumRounds && state.Previous.Trump == this.playingVars.LocalNumRounds) {
                winner = state.Previous.Round;
            } else if ((sbyte)state.Trump >= (sbyte)CardRules.CardRank.Rank5 || state.Current.Phase > 0 || state.Current.IsOver) {
                winner = state.Current.Round;
            }
            if (winner < 0 || !this.IsTimeReached(this.nextActionTime) || this.cards.HasActiveLane()) {
                return;
            }
            this.playingVars.LocalRoundWinner = winner;
            this.SetEndRoundState(RoundController.EndState.None);
            this.context.A((sbyte)-1, (sbyte)0);
            if (this.StartCollectTrick(0)) {
                this.SetRoundState(RoundController.RoundState.Collect);
            }
        }

        /// <summary>
        /// The trick is collected: the winner leads the next one, or the hand is over.
        /// </summary>
        private void EndTrick() {
            this.SetEndRoundState(RoundController.EndState.None);
            this.playingVars.LocalNumRounds++;
            this.playingVars.LocalLeader = this.playingVars.LocalRoundWinner;
            this.playingVars.LocalCurPlayer = this.playingVars.LocalRoundWinner;
            bool handsEmpty = true;
            for (int i = 0; i < this.playingVars.LocalNumPlayers; i++) {
                this.playingVars.Players[i].CardToPlay.A();
                if (this.context.aQt.Cay[i].CaV.iB.NumCards > 0) {
                    handsEmpty = false;
                }
            }
            ref CardRules.GameState state = ref this.context.d();
            if (handsEmpty || (sbyte)state.Trump >= (sbyte)CardRules.CardRank.Rank5 || state.Current.Phase > 0) {
                this.SetState(RoundController.GameState.Finishing);
                return;
            }
            this.ScheduleTimers(this.playingVars.LocalCurPlayer);
            this.SetRoundState(RoundController.RoundState.Next);
        }

        /// <summary>
        /// One frame of the end of a hand: point cards to the score piles, the moon choice, the
        /// scores, the player's go-ahead, the cards back to the deck.
        /// </summary>
        private void C() {
            ref CardRules.GameState state = ref this.context.d();
            RoundHud hud = this.tableController.GetCardPassing();
            switch (this.playingVars.EndRoundState) {
                case RoundController.EndState.None:
                    if (this.cards.HasActiveLane()) {
                        return;
                    }
                    // Cards the host gave away at the end of the hand go to their piles first.
                    this.context.I();
                    this.MoveAllWonCards();
                    this.SetEndRoundState(RoundController.EndState.Collected);
                    break;
                case RoundController.EndState.Collected:
                    if (this.cards.HasActiveLane()) {
                        return;
                    }
                    if (state.Current.Phase > 0) {
                        this.SendMoonChoice((sbyte)(state.Current.Phase - 1));
                        return;
                    }
                    if ((sbyte)state.Trump < (sbyte)CardRules.CardRank.Rank5) {
                        return;
                    }
                    this.context.b().GameOver = state.Trump == CardRules.CardRank.Rank6;
                    this.context.ShowResults(false);
                    this.nextActionTime = this.deviceProfile.yl + App.Packing.FloatUtil.A((float)this.pauseMin, (float)this.pauseMax, false);
                    this.SetEndRoundState(RoundController.EndState.Dealt);
                    break;
                case RoundController.EndState.Dealt:
                    if (!this.IsTimeReached(this.nextActionTime)) {
                        return;
                    }
                    hud?.Layout();
                    hud?.StartSweep();
                    this.SetEndRoundState(this.TookFewestPoints() ? RoundController.EndState.Won : RoundController.EndState.Lost);
                    break;
                case RoundController.EndState.Passed:
                    hud?.EndSweep();
                    hud?.StartFlashOut();
                    if (this.context.b().GameOver) {
                        // The game-over page shows; its buttons play a new game or leave to the table's menu.
                        this.SetEndRoundState(RoundController.EndState.Closed);
                        this.tableController.GetView().RequestPage(App.Layouts.FlowController.bsS, null);
                        return;
                    }
                    this.SetEndRoundState(RoundController.EndState.Sorted);
                    this.DealNextCards(0);
                    break;
                case RoundController.EndState.Sorted:
                    if (this.cards.HasActiveLane()) {
                        return;
                    }
                    this.SetState(RoundController.GameState.Done);
                    break;
                case RoundController.EndState.Closed:
                    this.SetState(RoundController.GameState.Done);
                    break;
            }
        }

        /// <summary>
        /// The player took no more points in this hand than any other seat.
        /// </summary>
        private bool TookFewestPoints() {
            ref CardRules.GameState state = ref this.context.d();
            int hand = state.Score - 1;
            if (hand < 0 || this.context.aQU < 0) {
                return false;
            }
            for (int i = 0; i < state.SeatCount; i++) {
                if (state.Players[i].Counters[hand] < state.Players[this.context.aQU].Counters[hand]) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The seat that took every point card chooses how the moon counts (the computer's
        /// choice for a computer seat, and for the player as no prompt is shown) and tells the
        /// host once.
        /// </summary>
        public void SendMoonChoice(sbyte player) {
            if (player < 0 || player >= this.playingVars.LocalNumPlayers || !this.context.b(player)) {
                return;
            }
            var playerVars = this.playingVars.Players[player];
            if (playerVars.ShootType >= 0) {
                return;
            }
            playerVars.ShootType = this.context.Ai?.DecideShoot(player) ?? 0;
            this.SendShootChoice();
        }

        /// <summary>
        /// The points were already broken before this seat's card: a point card won in an earlier
        /// trick or played by another seat in this one.
        /// </summary>
        private bool a(int player) {
            for (int m = 0; m < this.playingVars.LocalNumPlayers; m++) {
                CardsCore.CardGroup won = this.context.aQt.Cay[m].CaX;
                for (int n = 0; n < won.iB.NumCards; n++) {
                    if (this.IsPointCard(won.Iz[n])) {
                        return true;
                    }
                }
                CardsCore.CardGroup played = this.context.aQt.Cay[m].Caw;
                if (m != player && played.iB.NumCards > 0 && this.IsPointCard(played.Iz[0])) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lifts the card the computer would play for the player, as the hover does.
        /// </summary>
        public void ShowHint() {
            sbyte local = this.context.aQU;
            if (this.playingVars.State != RoundController.GameState.Playing || this.playingVars.RoundState != RoundController.RoundState.HoverReady || this.playingVars.LocalCurPlayer != local) {
                return;
            }
            CardsCore.CardBasic? hint = this.context.Ai?.ChooseCard(local);
            CardsCore.CardGroup hand = this.context.aQt.Cay[local].CaV;
            short? index = hint.HasValue ? hand.A(hint.Value, true) : null;
            if (!index.HasValue) {
                return;
            }
            this.context.aQm.ClearHoverCard();
            this.passingVars.HoverCard = (sbyte)index.Value;
            this.passingVars.SaveHoverCardPos = hand.Iz[index.Value].Position;
            hand.Iz[index.Value].SetPosition(this.passingVars.SaveHoverCardPos.X, this.passingVars.SaveHoverCardPos.Y + 3f, this.passingVars.SaveHoverCardPos.Z, true, false);
        }

        /// <summary>
        /// The computer plays the player's card (auto-play, or the player idle too long).
        /// </summary>
        public void PlayForPlayer() {
            sbyte local = this.context.aQU;
            if (this.playingVars.State != RoundController.GameState.Playing || this.playingVars.RoundState != RoundController.RoundState.HoverReady || this.playingVars.LocalCurPlayer != local) {
                return;
            }
            this.context.aQm.ClearHoverCard();
            this.PlayChosenCard(local, this.context.Ai?.ChooseCard(local));
        }
    }
}
