/*
 * Keeps one seat's copy of a card match in step with the other side over a message channel.
 * Outgoing requests go through SendMessage, which serializes a message tagged with a GroupKind,
 * passes it to the send callback and stamps lastSendTime. Incoming bytes go through Dispatch,
 * which decodes them by kind and calls a private handler that either edits the GameState held in
 * session or forwards to one of the constructor's callbacks. While any message sits in the queue,
 * new arrivals are appended behind it, and each ProcessQueue call replays one of them;
 * ProcessQueue does nothing until BeginTurn or EndTurn has set started. While PlayerCount is not
 * 1, ProcessQueue re-sends the phase request after a timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Chat;
using App.Layouts;
using App.Packing;
using CardGame;
using CardsCore;
using StringResources;

namespace CardGame2 {
	/// <summary>
	/// Each instance is bound to one seat, asserted in the constructor to lie in 0 to 4, and every
	/// callback it makes passes that seat.
	/// </summary>
	public class MatchController {
		private const double ResendTimeout = 2*2;
		private const double AutoAcceptDelay = 1 << 1;
		private const int MaxQueuedMessages = 100;

		/// <summary>
		/// A message Dispatch deferred, holding its kind and body bytes; ProcessQueue replays these
		/// in arrival order.
		/// </summary>
		private struct QueuedMessage {
			public CardGroupCodes.GroupKind Command;
			public byte[] Payload;
		}

		/// <summary>
		/// Callbacks supplied to the constructor. sendHandler is checked for null and resultHandler
		/// is invoked with ?., but the rest are called directly, so a null one throws
		/// NullReferenceException when its message arrives.
		/// </summary>
		public delegate void SeatOpenedHandler(sbyte seat);
		public delegate bool SeatQueryHandler(sbyte seat);
		public delegate bool PassHandler(sbyte seat);
		public delegate void ZoneUpdateHandler(sbyte seat, in CardGroupCodes.Route msg);
		public delegate void ResetHandler(sbyte seat);
		public delegate void CardRefreshHandler(sbyte seat, ref CardRules.PlayerState player);
		public delegate void DelayHandler(float elapsedSeconds, float allowedLagDuration);
		public delegate void ActionSentHandler(sbyte seat, CardGroupCodes.GroupKind kind);
		public delegate bool CheckHandler(sbyte seat, in CardGroupCodes.Range msg);
		public delegate void ActionHandler(sbyte seat, in CardGroupCodes.Link msg);
		public delegate void CloseHandler(sbyte seat);
		public delegate bool SendHandler(sbyte seat, Serializer2.Destination destination);
		public delegate void ResultHandler(ReplayCursor.SavedState state);

		private MainScreen mainScreen;
		private DelayHandler delayHandler;
		private SeatOpenedHandler seatOpenedHandler;
		private ActionSentHandler actionSentHandler;
		private SeatQueryHandler seatQueryHandler;
		private CheckHandler checkHandler;
		private PassHandler passHandler;
		private ActionHandler actionHandler;
		private ZoneUpdateHandler zoneUpdateHandler;
		private CloseHandler closeHandler;
		private ResetHandler resetHandler;
		private SendHandler sendHandler;
		private CardRefreshHandler cardRefreshHandler;
		private ResultHandler resultHandler;

		private sbyte localSeat;
		private string sessionName;
		private bool started;
		private CardRules.GameSession session;
		/// <summary>
		/// Backlog of deferred incoming messages. While it is non-empty, Dispatch appends new
		/// arrivals here instead of handling them, so they keep their arrival order.
		/// </summary>
		private List<QueuedMessage> queue;
		/// <summary>
		/// Set by QueuePhase and cleared by ProcessQueue once it sends queuedPhase; a later
		/// QueuePhase call overwrites an unsent earlier one.
		/// </summary>
		private bool hasQueuedPhase;
		private CardRules.CardRank queuedPhase;
		/// <summary>
		/// ElapsedSeconds of the latest send. ProcessQueue retries after 4 seconds measured from
		/// it, and the Rank5 auto-accept paths wait 2 seconds from it.
		/// </summary>
		private double lastSendTime;
		/// <summary>
		/// ElapsedSeconds at which HandleState last loaded a state; zero turns off the Group2
		/// discard window in Dispatch.
		/// </summary>
		private double stateLoadedTime;

		/// <summary>
		/// logLevel gates Log, syncLogLevel gates send, receive and state traces, and verboseLevel
		/// and detailLevel add further gating to some of those traces.
		/// </summary>
		private sbyte logLevel;
		private sbyte syncLogLevel;
		private sbyte verboseLevel;
		private sbyte detailLevel;
		private Logger2 logger;

		public CardRules.GameSession GetStateHolder() {
			return session;
		}

		/// <summary>
		/// Returns a reference into session, so writes through it change the held state in place;
		/// most handlers below rely on this.
		/// </summary>
		public ref CardRules.GameState GetState() {
			return ref session.State;
		}

		public bool HasState() {
			// False when session is null, because the null-conditional then yields null and null
			// == true is false.
			return session?.State.Validate(false) == true;
		}

		public string GetSessionName() {
			return sessionName;
		}

		/// <summary>
		/// One slot, passed by ref to logger.Throttled in ProcessQueue so the logger can track its
		/// last write of the waiting message.
		/// </summary>
		private DateTime?[] throttleTimes = new DateTime?[1];

		public MatchController(MainScreen screen, sbyte seat, DelayHandler onDelay, SeatOpenedHandler onSeatOpened, ActionSentHandler onActionSent, SeatQueryHandler onSeatQuery, CheckHandler onCheck, PassHandler onPass, ActionHandler onAction, ZoneUpdateHandler onZoneUpdate, CloseHandler onClose, ResetHandler onReset, SendHandler onSend, CardRefreshHandler onCardRefresh, ResultHandler onResult, sbyte debugLevel = 0, sbyte sw_debugLevel = 0, sbyte onlyImportantMsgs = 0, sbyte metaMsgSeqnrBehaviour = 0) {
			mainScreen = screen;
			delayHandler = onDelay;
			seatOpenedHandler = onSeatOpened;
			actionSentHandler = onActionSent;
			seatQueryHandler = onSeatQuery;
			checkHandler = onCheck;
			passHandler = onPass;
			actionHandler = onAction;
			zoneUpdateHandler = onZoneUpdate;
			closeHandler = onClose;
			resetHandler = onReset;
			sendHandler = onSend;
			cardRefreshHandler = onCardRefresh;
			resultHandler = onResult;

			logLevel = debugLevel;
			syncLogLevel = sw_debugLevel;
			verboseLevel = onlyImportantMsgs;
			detailLevel = metaMsgSeqnrBehaviour;

			sessionName = StringTable.SessionNamePrefix() + seat.ToString();
			logger = new Logger2(sessionName, new Logger2.LogFormatter(mainScreen.GetStartupSettings), StringTable.LogFormat(), 0);

			localSeat = seat;
			// Seats outside 0 to 4 are reported through the logger's assertion; the controller is
			// still built.
			logger.Assert(localSeat >= 0 && localSeat < 5, StringTable.InvalidSeat());

			session = new CardRules.GameSession(StringTable.SessionPrefix() + seat.ToString());
			queue = new List<QueuedMessage>();
			hasQueuedPhase = false;
			queuedPhase = CardRules.CardRank.Rank0;
			lastSendTime = 0;
			stateLoadedTime = 0;
			started = false;
			for (int i = 0; i < 1; i++) {
				throttleTimes[i] = null;
			}

			Log(StringTable.ControllerCreated(), 2);
		}

		/// <summary>
		/// Only arguments that are supplied change; a null argument leaves that level as it was.
		/// </summary>
		public void SetLevels(sbyte? debugLevel = null, sbyte? sw_debugLevel = null, sbyte? onlyImportantMsgs = null, sbyte? metaMsgSeqnrBehaviour = null) {
			if (debugLevel.HasValue) logLevel = debugLevel.Value;
			if (sw_debugLevel.HasValue) syncLogLevel = sw_debugLevel.Value;
			if (onlyImportantMsgs.HasValue) verboseLevel = onlyImportantMsgs.Value;
			if (metaMsgSeqnrBehaviour.HasValue) detailLevel = metaMsgSeqnrBehaviour.Value;
		}

		/// <summary>
		/// RequestPhase is skipped if PlayerCount is already 1. Otherwise it stamps lastSendTime
		/// with now, and the stamp is then moved 3 seconds back so ProcessQueue's 4-second retry
		/// comes one second later: at 10 s, lastSendTime becomes 7 and a retry may go out from 11
		/// s.
		/// </summary>
		public void BeginTurn() {
			Log(StringTable.TurnStarted(), 1);
			started = true;

			RequestPhase(CardRules.CardRank.Rank1, true, 0);
			lastSendTime = mainScreen.ElapsedSeconds + 1 - 4;
		}

		/// <summary>
		/// Also sets started, so ProcessQueue keeps running. needsInstantAction is false, so the
		/// Rank99 request goes out even when PlayerCount is 1, with the same one-second retry
		/// offset as BeginTurn.
		/// </summary>
		public void EndTurn() {
			Log(StringTable.TurnEnded(), 1);
			started = true;

			RequestPhase(CardRules.CardRank.Rank99, false, 0);
			lastSendTime = mainScreen.ElapsedSeconds + 1 - 4;
		}

		/// <summary>
		/// With needsInstantAction set, the request is dropped when PlayerCount is already 1.
		/// Otherwise PlayerCount is cleared and a Group1 pair of phase and target is sent.
		/// </summary>
		public void RequestPhase(CardRules.CardRank phase, bool needsInstantAction, sbyte target = 0) {
			if (needsInstantAction && GetState().PlayerCount == 1) return;

			// Zeroing PlayerCount makes IsReadyToAct return false and ProcessQueue wait and retry.
			// Within this class, only replacing the whole state in HandleState, HandleWrapper or
			// SetState can make it 1 again.
			GetState().PlayerCount = 0;

			var msg = new CardGroupCodes.SlotPair();
			msg.First = (sbyte) phase;
			msg.Second = target;
			SendMessage(CardGroupCodes.GroupKind.Group1, msg);
		}

		/// <summary>
		/// Like RequestPhase, but it only records the phase; ProcessQueue sends it once PlayerCount
		/// is 1.
		/// </summary>
		public void QueuePhase(CardRules.CardRank phase, bool needsInstantAction) {
			if (needsInstantAction && GetState().PlayerCount == 1) return;

			hasQueuedPhase = true;
			queuedPhase = phase;
		}

		/// <summary>
		/// Not ready while PlayerCount is not 1. When Trump's numeric value exceeds 1, only Rank2
		/// counts as ready, and Rank5 triggers an automatic Rank1 request once 2 seconds have
		/// passed since the last send. Below that, readiness also needs an empty backlog.
		/// </summary>
		public bool IsReadyToAct() {
			if (GetState().PlayerCount != 1) {
				return false;
			}
			if ((sbyte) GetState().Trump > 1) {
				// RequestPhase restamps lastSendTime, so repeated calls at most resend once per 2
				// seconds.
				if (GetState().Trump == CardRules.CardRank.Rank5 && mainScreen.ElapsedSeconds >= lastSendTime+2) {
					Log(StringTable.AutoAccepted(), 1);
					RequestPhase(CardRules.CardRank.Rank1, false, 0);
				}

				if (GetState().Trump == CardRules.CardRank.Rank2) {
					logger.Info(StringTable.ReadyToAct());
					return true;
				}

				return false;
			}
			if (queue.Count > 0) {
				return false;
			}

			return true;
		}

		public void SendPass()
		{
			Log(StringTable.PassSent(), 1);
			SendKind(CardGroupCodes.GroupKind.Group4);
		}

		public void SendReady()
		{
			Log(StringTable.ReadySent(), 1);
			SendKind(CardGroupCodes.GroupKind.Group9);
		}

		/// <summary>
		/// Returns 0 when not started or when PlayerCount is not 1, 2 after replaying one queued
		/// message, and 1 when ready, after sending any queued phase.
		/// </summary>
		public sbyte ProcessQueue() {
			if (!started) {
				return 0; // Nothing to do
			}

			if (queue.Count > 0) {
				CardGroupCodes.GroupKind kind;
				byte[] body = Dequeue(out kind);

				// Dequeue reports Group0 only for an empty queue, which the Count check above
				// already excludes.
				if (kind != CardGroupCodes.GroupKind.Group0) {
					Log(StringTable.QueuedDispatchBegin() + kind.ToString() + StringTable.QueuedDispatchBeginSuffix(), 1);
					// bypassSequentialBacklog is true so the replayed message is handled now
					// instead of going back behind the rest of the backlog.
					Dispatch(kind, body, true);
					Log(StringTable.QueuedDispatchEnd() + kind.ToString() + StringTable.SentenceEnd(), 1);
					return 2;
				}
			}

			if (GetState().PlayerCount != 1)
			{
				if (logLevel >= 2) {
					logger.Throttled(ref throttleTimes[0], 3, StringTable.WaitingForPeer());
				}

				// Retries the Rank1 request every 4 seconds from the last send until PlayerCount
				// becomes 1; RequestPhase's own stamp spaces out the retries.
				if (mainScreen.ElapsedSeconds >= lastSendTime + 4) {
					RequestPhase(CardRules.CardRank.Rank1, true, 0);
				}

				return 0; // Nothing to do
			}

			// The flag is cleared before sending, so the queued phase goes out once even if the
			// send fails.
			if (hasQueuedPhase) {
				hasQueuedPhase = false;
				RequestPhase(queuedPhase, false, 0);
				queuedPhase = CardRules.CardRank.Rank0;
			}

			return 1;
		}

		/// <summary>
		/// Returns false without sending when there is no send callback. Otherwise it returns
		/// whatever the callback reports.
		/// </summary>
		public bool SendMessage<TMessage>(CardGroupCodes.GroupKind kind, TMessage msg) where TMessage: class, new() {
			if (sendHandler == null) {
				logger.InvalidCall();
				return false;
			}

			if (syncLogLevel >= 2) {
				logger.Debug(StringTable.SendingPrefix() + kind.ToString() + StringTable.SendingSuffix());
			}

			// Stamped before the send and whatever its result, so failed sends also postpone
			// retries and auto-accepts.
			lastSendTime = mainScreen.ElapsedSeconds;
			return sendHandler(localSeat, Serializer2.Serialize<TMessage>(msg, (byte) kind, Serializer2.FastFieldMode.AllPublicFields));
		}

		public bool SendKind(CardGroupCodes.GroupKind kind) {
			// Sends the kind alone, with a null message serialized under that kind.
			return SendMessage<object>(kind, null);
		}

		/// <summary>
		/// Returns true when the message was handled, queued or discarded on purpose. Returns false
		/// for an unknown kind, a body that fails to decode, or a handler that rejects it (Group5,
		/// Group12 and Group15 through Group17), although several other handlers return false and
		/// Dispatch still reports true.
		/// </summary>
		public bool Dispatch(CardGroupCodes.GroupKind kind, byte[] msgBody, bool bypassSequentialBacklog = false) {
			if (syncLogLevel >= 2) {
				logger.Debug(StringTable.ReceivingPrefix() + kind.ToString() + StringTable.MessageSuffix());
			}

			// Within 4 seconds after a state load, a Group2 state whose Turn is 0 is dropped.
			// ResetResolveTime ends this window early by zeroing stateLoadedTime.
			if (kind == CardGroupCodes.GroupKind.Group2 && stateLoadedTime > 0 && mainScreen.ElapsedSeconds < stateLoadedTime + 4) {
				bool ok;
				var state = Serializer2.TryDeserialize<CardRules.GameState>(msgBody, out ok);
				if (ok && state.Turn == 0) {
					logger.Info(StringTable.StateAlreadyFinished());
					return true;
				}
			}

			// The first message to arrive while a backlog exists is queued behind it, so a
			// deferred state is applied before anything that came after it.
			if (!bypassSequentialBacklog && queue.Count > 0) {
				logger.Info(StringTable.QueuingPrefix() + kind.ToString() + StringTable.Separator() + queue.Count.ToString() + StringTable.Period());
				Enqueue(kind, msgBody);
				return true;
			}

			switch (kind) {
				case CardGroupCodes.GroupKind.Group2:
				case CardGroupCodes.GroupKind.Group3: {
						bool ok;
						var state = Serializer2.TryDeserialize<CardRules.GameState>(msgBody, out ok);
						if (ok) {
							HandleState(kind, state);
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group5: {
						var msg = Serializer2.Deserialize<CardGroupCodes.CardLink>(msgBody);
						if (msg != null) {
							HandleCardLink(msg);
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group7: {
						var msg = Serializer2.Deserialize<CardGroupCodes.GroupState>(msgBody);
						if (msg != null) {
							HandleGroupState(msg);
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group8: {
						// Group8, Group16, Group21 and Group22 carry nothing to decode; they act
						// only when Serializer2.IsEmpty reports the body as non-empty.
						if (!Serializer2.IsEmpty(msgBody)) {
							HandleCloseRequest();
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group10: {
						var msg = Serializer2.Deserialize<CardGroupCodes.Holder>(msgBody);
						if (msg != null) {
							HandleHolder(msg);
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group12: {
						var msg = Serializer2.Deserialize<CardGroupCodes.Range>(msgBody);
						if (msg != null) {
							HandleRange(msg);
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group14: {
						var msg = Serializer2.Deserialize<CardGroupCodes.Wrapper>(msgBody);
						if (msg != null) {
							HandleWrapper(msg);
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group15: {
						var msg = Serializer2.Deserialize<CardGroupCodes.Triple>(msgBody);
						if (msg != null) {
							HandleTriple(msg);
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group16: {
						if (!Serializer2.IsEmpty(msgBody)) {
							HandlePassRequest();
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group17: {
						var msg = Serializer2.Deserialize<CardGroupCodes.Link>(msgBody);
						if (msg != null) {
							HandleLink(msg);
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group20: {
						var msg = Serializer2.Deserialize<CardGroupCodes.Route>(msgBody);
						if (msg != null) {
							HandleRoute(msg);
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group21: {
						if (!Serializer2.IsEmpty(msgBody)) {
							OnClose();
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group22: {
						if (!Serializer2.IsEmpty(msgBody)) {
							OnReset();
							return true;
						}
						break;
					}
				case CardGroupCodes.GroupKind.Group24: {
						var msg = Serializer2.Deserialize<ReplayCursor.SavedState>(msgBody);
						if (msg != null) {
							HandleSavedState(msg);
							return true;
						}
						break;
					}
				default: {
						logger.Error(StringTable.UnknownMessage() + kind.ToString() + StringTable.MessageSuffix());
						return false;
					}
			}

			// Reached only when a known kind failed to decode, or when a body-less kind came with
			// an empty body.
			logger.Error(StringTable.MalformedMessage() + kind.ToString() + StringTable.MessageSuffix());
			return false;
		}

		/// <summary>
		/// Rejects only when more than MaxQueuedMessages entries are already held; the stored
		/// payload comes from ArrayCopier.Copy.
		/// </summary>
		private bool Enqueue(CardGroupCodes.GroupKind kind, byte[] msgBody) {
			if (queue.Count > MaxQueuedMessages) {
				logger.Error(StringTable.QueueOverflow());
				return false;
			}

			queue.Add(new QueuedMessage() {Command=kind, Payload=ArrayCopier.Copy<byte>(msgBody, false)});
			return true;
		}

		/// <summary>
		/// Removes the front entry whether or not it has usable bytes. An empty queue gives Group0
		/// and null, and a null or zero-length payload gives the real kind with a null body.
		/// </summary>
		private byte[] Dequeue(out CardGroupCodes.GroupKind kind) {
			if (queue.Count == 0) {
				logger.Error(StringTable.QueueEmpty());
				kind=CardGroupCodes.GroupKind.Group0; return null;
			}

			kind = queue[0].Command;
			byte[] msgBody = null;
			if (queue[0].Payload != null) {
				msgBody = ArrayCopier.Copy<byte>(queue[0].Payload, 0, queue[0].Payload.Length, true, 0);
			}
			queue.RemoveAt(0);

			if (msgBody == null || msgBody.Length == 0) {
				logger.Error(string.Format(StringTable.EmptyPayload(), kind));
				return null;
			}

			return msgBody;
		}

		/// <summary>
		/// Loads a full state from the peer. On a lag-buffer mismatch the message is consumed
		/// without loading; if the local seat or its player is not usable, the state is re-queued
		/// at the back of the backlog, and each time returns true so Dispatch treats the message as
		/// handled.
		/// </summary>
		private bool HandleState(CardGroupCodes.GroupKind kind, in CardRules.GameState vars) {
			{
				// Validate runs on a local copy instead of on the in parameter.
				var copy = vars;
				if (!copy.Validate(true)) {
					return false;
				}
			}

			{
				// The decoded field is divided by 1000 and compared with 3. For example, a decoded
				// 2500 gives 2.5, which is not near 3, so delayHandler receives (2.5, 3) and the
				// state is not loaded.
				var secs = Serializer2.Decode(vars.Match.CAa) / 1000f;
				if (!FloatUtil.NearlyEqual(secs, 3f)) {
					logger.Error(StringTable.LagBufferMismatch() + secs.ToString() + StringTable.LagBufferExpected() + 3f.ToString() + StringTable.LagBufferSuffix());
					delayHandler(secs, 3f);
					return true;
				}
			}

			// Because this state is queued again, ProcessQueue retries it on a later call, and the
			// backlog meanwhile holds back all other arrivals.
			if (localSeat < 0 || localSeat >= vars.SeatCount) {
				logger.Error(string.Format(StringTable.SeatOutOfRange(), localSeat, vars.SeatCount));
				Enqueue(kind, Serializer2.ToBytes<CardRules.GameState>(vars));
				return true;
			}

			ref var player = ref vars.Players[localSeat];
			// A seat without a name or with an Invalid kind is treated like an out-of-range seat
			// and re-queued.
			if (CardUtil.IsNullOrEmpty(player.GetName()) || player.Kind == CardRules.GroupKind.Invalid) {
				logger.Error(StringTable.PlayerMismatch());
				Enqueue(kind, Serializer2.ToBytes<CardRules.GameState>(vars));
				return true;
			}

			// Opens the seat and starts the Group2 discard window before the state is stored.
			seatOpenedHandler(localSeat);
			stateLoadedTime = mainScreen.ElapsedSeconds;

			// Assignment followed by CopyFrom; SwapStateBytes then runs on the stored copy, not on
			// vars.
			session.State = vars;
			session.State.CopyFrom(vars);

			GameController.SwapStateBytes(ref session.State, false);

			// sessionName changes here, but the logger keeps the name it was built with.
			sessionName = string.Format(StringTable.SessionNameFormat(), player.GetName(), localSeat);
			if (syncLogLevel > 0) {
				logger.Debug(StringTable.StateLoaded());
			}

			RefreshCards();

			actionSentHandler(localSeat, kind);
			return true;
		}

		/// <summary>
		/// Applies the new Trump and Bids only if seatQueryHandler approves the local seat; either
		/// way the message counts as handled.
		/// </summary>
		private bool HandleCardLink(in CardGroupCodes.CardLink msg) {
			if (seatQueryHandler(localSeat)) {
				GetState().Trump = (CardRules.CardRank) msg.Kind;
				GetState().Bids = msg.Card;
				if (syncLogLevel > 0) {
					logger.Debug(StringTable.PhaseChanged());
				}
			}

			return true;
		}

		/// <summary>
		/// Records a hand for the seat msg.Level in its Bids entry. Each card must be in that
		/// seat's held set. A locked card is rejected too, except in one case that accepts the
		/// message without touching Bids. Any rejection sends a Group23 Flagged reply.
		/// </summary>
		private bool HandleGroupState(in CardGroupCodes.GroupState msg) {
			ref var vars = ref this.GetState();
			if (!vars.Validate(true)) {
				logger.InvalidCall();
				return false;
			}

			if (!GameController.ValidateHandMessage(msg, vars.SeatCount, logger)) {
				logger.Error(StringTable.InvalidHandMessage());
				return false;
			}

			ref var held = ref vars.Hands[msg.Level].FirstSet;
			ref var locked = ref vars.Hands[msg.Level].SecondSet;

			{
				// The loop leaves at the first card that is neither held nor an accepted locked
				// case.
				for (sbyte j=0; j < msg.Group.NumCards; j++) {
					if (held.Group.Contains(msg.Group[j])) {
						continue;
					}

					if (locked.Group.Contains(msg.Group[j])) {
						logger.Warning(string.Format(StringTable.CardLocked(), msg.Group[j], locked.Group, msg.Level));
						ref var slot = ref GetState().Bids.Entries[msg.Level];
						// Accepted only when Declarer is 3, the message has exactly 3 cards, the
						// Bids slot holds 3, and the message contains all three slot cards. This
						// then returns before Bids is written.
						if (vars.Declarer == 3 && msg.Group.NumCards == vars.Declarer && slot.Count == vars.Declarer && msg.Group.Contains(slot.Cards[0]) && msg.Group.Contains(slot.Cards[1]) && msg.Group.Contains(slot.Cards[2])) {
							logger.Debug(StringTable.SwapAccepted());
							return true;
						}

						// A locked card with any other Declarer value is also reported as an
						// anomaly, then still rejected below.
						if (vars.Declarer != 3) {
							logger.Anomaly();
						}
					}
					logger.Error(string.Format(StringTable.CardNotHeld(), j, msg.Group[j], msg.Level, held));
					SendMessage(CardGroupCodes.GroupKind.Group23, new CardGroupCodes.Flagged());
					return false;
				}
			}


			{
				// Count takes the full NumCards even when the index check skips writing some
				// cards.
				ref var slot = ref vars.Bids.Entries[msg.Level];

				slot.Count = (sbyte) msg.Group.NumCards;
				for (int i=0; i < msg.Group.NumCards; i=i+1) {
					if (CardListUtil.IsValidIndex<CardBasic>(slot.Cards, i, true, true)) {
						slot.Cards[i].Assign(msg.Group[i]);
					}
				}
			}

			if (syncLogLevel > 0 && verboseLevel > 0) {
				logger.Debug(StringTable.HandUpdatedPrefix()+msg.Group.NumCards.ToString()+StringTable.HandUpdatedSeat() + msg.Level.ToString() + StringTable.MessageSuffix());
			}
			return true;
		}

		/// <summary>
		/// Always returns true. With Trump at Rank2, a ready local player answers Group9 and
		/// anything else is ignored. With Rank3 or Rank4, it answers Group9 without checking.
		/// </summary>
		private bool HandleCloseRequest() {
			ref var vars = ref this.GetState();
			if (syncLogLevel > 0) {
				if (verboseLevel > 0 || detailLevel > 0) {
					logger.Debug(string.Format(StringTable.CloseReceived(), vars.Trump));
				}
			}

			if (vars.Trump == CardRules.CardRank.Rank2) {
				if (CardListUtil.IsValidIndex<CardRules.BidEntry>(vars.Current.Entries, (int) localSeat, false, true) && vars.Players[localSeat].IsReady) {
					if (syncLogLevel > 0 && detailLevel > 0) {
						logger.Debug(StringTable.CloseAccepted());
					}
					SendKind(CardGroupCodes.GroupKind.Group9);
					return true;
				}

				if (syncLogLevel > 0 && detailLevel > 0) {
					logger.Debug(StringTable.CloseIgnored());
				}
				return true;
			} else if (vars.Trump == CardRules.CardRank.Rank3 || vars.Trump == CardRules.CardRank.Rank4) {
				if (syncLogLevel > 0 && detailLevel > 0) {
					logger.Debug(StringTable.CloseAfterAbort());
				}
				SendKind(CardGroupCodes.GroupKind.Group9);
				return true;
			}

			// Any other Trump value is only logged.
			logger.Unexpected(string.Format(StringTable.CloseUnexpected(), vars.Trump));
			return true;
		}

		/// <summary>
		/// Dealer and Lead must fall in 0 to SeatCount-1. After that, an out-of-sequence round is
		/// logged but the message still counts as handled.
		/// </summary>
		private bool HandleHolder(in CardGroupCodes.Holder msg) {
			ref var round = ref msg.Target;

			if (round.Dealer < 0 || round.Dealer >= this.GetState().SeatCount) {
				logger.Error(StringTable.InvalidDealer() + round.Dealer + StringTable.Separator() + this.GetState().SeatCount + StringTable.Period());
				return false;
			}

			if (round.Lead < 0 || round.Lead >= this.GetState().SeatCount) {
				logger.Error(StringTable.InvalidLead() + round.Lead + StringTable.Separator() + this.GetState().SeatCount + StringTable.Period());
				return false;
			}

			// Accepts when the local Trump is Rank2, or when the round's Trump equals the current
			// one or the next one: with Current.Trump 4, a round Trump of 4 or 5 is taken and 6 is
			// refused.
			if (this.GetState().Trump == CardRules.CardRank.Rank2 || round.Trump == this.GetState().Current.Trump || round.Trump == this.GetState().Current.Trump + 1) {
				this.GetState().IsScored = true;
				this.GetState().Trump = (CardRules.CardRank) msg.Flag;
				this.GetState().Current = round;
				if (syncLogLevel > 0) {
					logger.Debug(StringTable.RoundResultPrefix() + this.GetState().Current.Lead + StringTable.RoundResultSeparator() + this.GetState().Current.Dealer + StringTable.Period());
				}
			} else {
				logger.Error(string.Format(StringTable.RoundMismatch(), round.Trump, this.GetState().Current.Trump));
			}

			return true;
		}

		/// <summary>
		/// Applies the same Dealer and Lead bounds as HandleHolder; a refusal from checkHandler
		/// leaves the state unchanged but still returns true.
		/// </summary>
		private bool HandleRange(in CardGroupCodes.Range msg) {
			ref var setup = ref msg.Start;

			if (setup.Dealer < 0 || setup.Dealer >= this.GetState().SeatCount) {
				logger.Error(StringTable.InvalidDealer() + setup.Dealer + StringTable.Separator() + this.GetState().SeatCount + StringTable.Period());
				return false;
			}

			if (setup.Lead < 0 || setup.Lead >= this.GetState().SeatCount) {
				logger.Error(StringTable.InvalidLead() + setup.Lead + StringTable.Separator() + this.GetState().SeatCount + StringTable.Period());
				return false;
			}

			if (!checkHandler(localSeat, msg)) {
				return true;
			}

			this.GetState().Current = setup;
			this.GetState().Previous = msg.End;
			return true;
		}

		/// <summary>
		/// Replaces the whole state like HandleState, but without opening the seat, starting the
		/// discard window or calling actionSentHandler. Only Rank5 or Rank6 states are taken, and
		/// any other sends Group23 Flagged.
		/// </summary>
		private bool HandleWrapper(in CardGroupCodes.Wrapper msg) {
			if (msg.Value.Trump != CardRules.CardRank.Rank5 && msg.Value.Trump != CardRules.CardRank.Rank6) {
				logger.Error(StringTable.InvalidPhase() + msg.Value.Trump.ToString() + StringTable.Period());
				SendMessage(CardGroupCodes.GroupKind.Group23, new CardGroupCodes.Flagged());
				return false;
			}

			// While the current round is not over, every seat's FirstSet must be empty, or the
			// state is rejected.
			if (!msg.Value.Current.IsOver) {
				for (int seat = 0; seat < msg.Value.SeatCount; seat=seat + 1) {
					if (msg.Value.Hands[seat].FirstSet.Count() != 0) {
						logger.Error(StringTable.PendingCardsPrefix() + seat + StringTable.PendingCardsCount() + msg.Value.Hands[seat].FirstSet.Count().ToString() + StringTable.SentenceEnd());
						return false;
					}
				}
			}

			session.State = msg.Value;
			session.State.CopyFrom(msg.Value);
			GameController.SwapStateBytes(ref session.State, false);
			RefreshCards();

			return true;
		}

		/// <summary>
		/// &amp;&amp; binds tighter than ||. With Current.Trump 4, Y 2 and Phase 3, an X of 4, or
		/// an X of 5, updates Current's entry 2; an X of 5 with any other Phase updates Previous's
		/// entry 2; any other X is only logged.
		/// </summary>
		private bool HandleTriple(in CardGroupCodes.Triple msg) {
			if (!GameController.ValidateSwapMessage(msg, (int) this.GetState().SeatCount, logger)) {
				return false;
			}

			if (msg.X == this.GetState().Current.Trump || msg.X == this.GetState().Current.Trump + 1 && this.GetState().Current.Phase == msg.Y + 1) {
				if (this.GetState().Current.Entries[msg.Y].Priority != msg.Z) {
					this.GetState().Current.Entries[msg.Y].Priority = msg.Z;
					if (syncLogLevel > 0 && detailLevel > 0) {
						logger.Debug(StringTable.PriorityPrefix() + msg.Y + StringTable.PrioritySeparator() + msg.Z + StringTable.SentenceEnd());
					}
				}
			} else if (msg.X == this.GetState().Current.Trump + 1) {
				if (this.GetState().Previous.Entries[msg.Y].Priority != msg.Z) {
					this.GetState().Previous.Entries[msg.Y].Priority = msg.Z;
					if (syncLogLevel > 0 && detailLevel > 0) {
						logger.Debug(StringTable.PriorityPrefix() + msg.Y + StringTable.PrioritySeparator()+ msg.Z + StringTable.PriorityNextRound());
					}
				}
			} else {
				logger.Info(StringTable.IgnoredUpdate() + msg.X + StringTable.Separator() + this.GetState().Current.Trump + StringTable.Period());
			}

			return true;
		}

		/// <summary>
		/// Replies Group4 if passHandler grants the pass; otherwise it applies the same Rank5
		/// two-second auto-accept as IsReadyToAct.
		/// </summary>
		private bool HandlePassRequest() {
			if (passHandler(localSeat)) {
				if (syncLogLevel > 0 && detailLevel > 0) {
					logger.Debug(StringTable.ResetGranted());
				}
				SendPass();
				return true;
			}

			if (GetState().Trump == CardRules.CardRank.Rank5 && mainScreen.ElapsedSeconds >= lastSendTime + 2)
			{
				Log(StringTable.ResetAutoAccepted(), 1);
				RequestPhase(CardRules.CardRank.Rank1, false, 0);
			}

			return true;
		}

		/// <summary>
		/// Only a message whose Mode equals the local seat reaches actionHandler.
		/// </summary>
		private bool HandleLink(in CardGroupCodes.Link msg) {
			if (msg.Mode != localSeat) {
				logger.Error(StringTable.ActionSeatMismatch() + msg.Mode + StringTable.Separator() + localSeat + StringTable.Period());
				return false;
			}

			actionHandler(localSeat, msg);
			return true;
		}

		/// <summary>
		/// Only a message addressed to the local seat reaches zoneUpdateHandler.
		/// </summary>
		private bool HandleRoute(in CardGroupCodes.Route msg) {
			if (msg.To != localSeat) {
				logger.Error(StringTable.RouteSeatMismatch() + msg.To + StringTable.Separator() + localSeat + StringTable.Period());
				return false;
			}

			zoneUpdateHandler(localSeat, msg);
			return true;
		}

		private void OnClose() {
			closeHandler(localSeat);
		}

		private void OnReset() {
			resetHandler(localSeat);
		}

		/// <summary>
		/// A missing state or Layout is reported and dropped. Otherwise Protect runs before the
		/// result callback, which may be null.
		/// </summary>
		private void HandleSavedState(ReplayCursor.SavedState t) {
			if (t?.Layout == null) {
				logger.MissingData();
				return;
			}

			t.Protect();
			resultHandler?.Invoke(t);
		}

		/// <summary>
		/// Loads through session.Load and does not call RefreshCards, unlike the handlers that
		/// replace the state.
		/// </summary>
		public void SetState(in CardRules.GameState vars) {
			if (session == null) {
				logger.InvalidCall();
				return;
			}

			session.Load(vars);
		}

		/// <summary>
		/// Passes each seat's player by ref, so the callback can edit the held state directly.
		/// </summary>
		public void RefreshCards() {
			for (sbyte seat = 0; seat < GetState().SeatCount; seat++) {
				cardRefreshHandler(seat, ref this.GetState().Players[seat]);
			}
		}

		/// <summary>
		/// Turns off the Group2 discard window in Dispatch until the next state load.
		/// </summary>
		public void ResetResolveTime() {
			stateLoadedTime = 0;
		}

		/// <summary>
		/// Written only when logLevel is at least minSwDebugLevel; the constructor logs at 2 and
		/// turn and pass messages at 1.
		/// </summary>
		public void Log(string msg, int minSwDebugLevel = 1) {
			if (logLevel >= minSwDebugLevel) {
				logger.Debug(msg);
			}
		}

	}
}
