using System.Collections.Generic;
using App.Packing;
using CardsCore;
using Layouts;
using StringResources;

namespace App.Chat
{
    public partial class d
    {
        /// <summary>
        /// Options of the computer players: auO lets them take over the seat of a player who left
        /// an online game.
        /// </summary>
        public class cai
        {
            public bool auO;
        }
    }
}

namespace CardGame2
{
    /// <summary>
    /// The computer players of the profile and the AI of the running game. For a seat it plays
    /// it builds TrickPlayer's view of the game (CardAtom groups) from the game state (CardBasic
    /// groups) and turns TrickPlayer's answer back into game cards: the three cards to pass, the
    /// card to play, the choice after shooting the moon. Its players (name and style per seat)
    /// are kept in a file of the profile.
    /// </summary>
    public class AiController
    {
        public enum CompetitionType : sbyte
        {
            Sprint,
            Standard,
            Marathon
        }

        public delegate ref CardRules.GameState cam();
        public delegate CardGame.TableController can();
        public delegate bool cap(bool log);
        public delegate void caq(HeartsRules.Mode mode);
        public delegate bool cas(bool final, string path);
        public delegate bool cat(sbyte seat, CardGroupCodes.GroupKind kind, byte[] body);
        public delegate bool cau(bool fill);
        public delegate bool cav(CardGroupCodes.GroupKind kind, byte[] body);
        public delegate App.Chat.SaveManager caw(AiController controller);

        /// <summary>
        /// The computer players: a name and a playing style per seat.
        /// </summary>
        public class Roster
        {
            public string[] Names;
            public TrickPlayer.ScoreMode[] Styles;
        }

        public CompetitionType Competition = CompetitionType.Standard;
        /// <summary>The rounds of a competition: 3 or 4, the choices of the competition setup (PageCacheController).</summary>
        public sbyte RoundCount = 4;

        /// <summary>The competition settings are ones the setup offers: a known type and 3 or 4 rounds.</summary>
        public bool CheckSettings()
        {
            bool ok = System.Enum.IsDefined(typeof(CompetitionType), Competition) && RoundCount >= 3 && RoundCount <= 4;
            if (!ok)
                Logger.Warn(null);
            return ok;
        }

        /// <summary>Every seat has a computer player: read from the profile, or made when there are none.</summary>
        public bool CheckPlayers()
        {
            if (roster == null && !Load())
                CreateDefaults();
            return roster?.Names != null && System.Array.TrueForAll(roster.Names, name => !string.IsNullOrEmpty(name));
        }

        /// <summary>There is a table to play the competition on.</summary>
        public bool CheckReady() => getTable?.Invoke() != null;

        /// <summary>Shows the computer players (their names, a line each) over the screen from.</summary>
        public void ShowOptions(CardGame.ScreenBase from, object unused)
        {
            CheckPlayers();
            from?.GetSession()?.ShowInfo(string.Join(StringTable.ty(), roster?.Names ?? new string[0]));
        }

        private readonly DeviceProfile device;
        private readonly object view;
        private readonly App.Chat.d.cai options;
        private readonly string folder;
        private readonly string fileName;
        private readonly cam getState;
        private readonly can getTable;
        private readonly cap hasGame;
        private readonly caq setMode;
        private readonly cas saveGame;
        private readonly cat sendAsSeat;
        private readonly cau fillSeats;
        private readonly cav sendLocal;
        private readonly caw getSaveManager;
        private Roster roster;

        public AiController(DeviceProfile device, object view, App.Chat.d.cai options, string folder, string fileName, cam getState, can getTable, cap hasGame, caq setMode, cas saveGame, cat sendAsSeat, cau fillSeats, cav sendLocal, caw getSaveManager)
        {
            this.device = device;
            this.view = view;
            this.options = options;
            this.folder = folder;
            this.fileName = fileName;
            this.getState = getState;
            this.getTable = getTable;
            this.hasGame = hasGame;
            this.setMode = setMode;
            this.saveGame = saveGame;
            this.sendAsSeat = sendAsSeat;
            this.fillSeats = fillSeats;
            this.sendLocal = sendLocal;
            this.getSaveManager = getSaveManager;
        }

        public bool AllowsTakeover => options?.auO ?? false;

        /// <summary>
        /// Reads the profile's computer players; false when there is no usable file.
        /// </summary>
        public bool Load()
        {
            Roster read = ResourceBinder.LoadJson<Roster>(folder, fileName, out bool loaded, false);
            if (!loaded || read?.Names == null || read.Styles == null || read.Names.Length != read.Styles.Length)
            {
                return false;
            }
            roster = read;
            return true;
        }
        public bool d() => Load();

        /// <summary>
        /// New computer players for every seat, saved with the profile.
        /// </summary>
        public void CreateDefaults()
        {
            roster = new Roster { Names = new string[5], Styles = new TrickPlayer.ScoreMode[5] };
            for (int seat = 0; seat < roster.Names.Length; seat++)
            {
                roster.Names[seat] = StringTable.BJt() + seat.ToString();
                roster.Styles[seat] = (TrickPlayer.ScoreMode)(seat % 3);
            }
            ResourceBinder.CreateDirectory(folder, false);
            ResourceBinder.SaveJson(folder, fileName, roster);
        }
        public void A() => CreateDefaults();

        public string GetPlayerName(sbyte seat)
        {
            return roster != null && seat >= 0 && seat < roster.Names.Length ? roster.Names[seat] : StringTable.BJt() + seat.ToString();
        }

        public TrickPlayer.ScoreMode GetScoreMode(sbyte seat)
        {
            return roster != null && seat >= 0 && seat < roster.Styles.Length ? roster.Styles[seat] : TrickPlayer.ScoreMode.Cautious;
        }

        /// <summary>
        /// Chooses the three cards the seat passes and puts them in its pass slots.
        /// </summary>
        public bool ChoosePassCards(sbyte seat, bool log)
        {
            TrickPlayer player = NewPlayer(seat, TrickPlayer.GamePhase.Bidding);
            CardAtomGroup chosen = player?.SelectPassCards();
            HeartsRules rules = getTable()?.GetHeartsRules();
            if (chosen == null || rules == null)
            {
                return false;
            }
            CardBasic[] slots = rules.GetSession().PassingVars.Players[seat].CardsToPass;
            int count = getState().Declarer;
            if (chosen.NumCards < count || count > slots.Length)
            {
                if (log)
                {
                    Logger.Error(chosen.ToString());
                }
                return false;
            }
            for (int i = 0; i < count; i++)
            {
                slots[i] = ToBasic(chosen.Cards[i]);
            }
            return true;
        }

        /// <summary>
        /// The card the seat plays now, or null when the AI finds none.
        /// </summary>
        public CardBasic? ChooseCard(sbyte seat)
        {
            CardAtom card = NewPlayer(seat, TrickPlayer.GamePhase.Playing)?.ChooseCard();
            return card == null ? (CardBasic?)null : ToBasic(card);
        }

        /// <summary>
        /// After shooting the moon: 0 gives the points to the others, 1 takes them off the
        /// shooter's score.
        /// </summary>
        public sbyte DecideShoot(sbyte seat)
        {
            return NewPlayer(seat, TrickPlayer.GamePhase.Scoring)?.DecideRoundType() ?? (sbyte)0;
        }

        /// <summary>
        /// TrickPlayer's view of the game for the seat: every hand, the cards of the trick in
        /// progress, the cards each seat took, the tricks so far, the scores and the rules.
        /// </summary>
        private TrickPlayer NewPlayer(sbyte seat, TrickPlayer.GamePhase phase)
        {
            if (!hasGame(false))
            {
                return null;
            }
            ref CardRules.GameState state = ref getState();
            PresetTable rules = getTable()?.GetHeartsRules()?.Presets;
            if (rules == null || seat < 0 || seat >= state.SeatCount)
            {
                return null;
            }
            CardBasic? bonus = rules.GetBonusCardValue();
            TrickPlayer.DealInput data = new TrickPlayer.DealInput
            {
                playerCount = state.SeatCount,
                startSeat = (sbyte)System.Math.Max((sbyte)0, state.Current.Lead),
                cardsPerSeat = state.Dealer,
                rules = new TrickPlayer.RulesConfig { minimumTrickSize = state.Declarer },
                options = new TrickPlayer.OptionsConfig
                {
                    targetScoreOption = rules.GetScoreLimit(),
                    useExtendedScoringRule = rules.GetScoring() > 0,
                    allowSpecialDiscardRule = rules.GetHeartsMustBreak() > 0,
                    queenIsSpecialRule = rules.GetQueenBreaksHearts() > 0,
                    blockShortcutsRule = rules.GetFirstTrickPoints() == 0,
                    specialCardInfo = bonus.HasValue ? new CardAtom(bonus.Value.Suit, bonus.Value.Rank) : null,
                    hasBonusCardOption = rules.TwoOfClubsLeads(),
                    scoreModeOption = GetScoreMode(seat)
                },
                seatConfigs = new TrickPlayer.SeatInfo[state.SeatCount],
                dealtDeck = new CardAtomGroup(StringTable.BsF()),
                handsInput = new CardAtomGroup[state.SeatCount],
                wonInput = new CardAtomGroup[state.SeatCount],
                meldsInput = new CardAtomGroup[state.SeatCount],
                secondaryInput = new CardAtomGroup[state.SeatCount],
                capturedInput = new CardAtomGroup[state.SeatCount],
                trickHistory = new List<TrickPlayer.TrickInfo>()
            };
            for (int i = 0; i < state.SeatCount; i++)
            {
                data.seatConfigs[i] = new TrickPlayer.SeatInfo { seatName = state.Players[i].GetName(), seatBaseScore = state.Players[i].Weight };
                data.handsInput[i] = ToAtoms(state.Hands[i].FirstSet.Group);
                data.meldsInput[i] = ToAtoms(state.Hands[i].ThirdSet.Group);
                data.wonInput[i] = ToAtoms(state.Hands[i].FourthSet.Group);
                data.secondaryInput[i] = ToAtoms(state.Hands[i].FourthSet.Group);
                data.capturedInput[i] = new CardAtomGroup(StringTable.BsG());
            }
            for (int t = 0; t < state.Current.Turn; t++)
            {
                CardRules.ScoreEntry trick = state.Current.Scores[t];
                data.trickHistory.Add(new TrickPlayer.TrickInfo { leaderSeat = trick.Points, winnerSeat = trick.Bonus, trickCards = ToAtoms(trick.Group) });
            }
            return new TrickPlayer(data, phase, seat);
        }

        private static CardAtomGroup ToAtoms(CardBasicGroup group)
        {
            CardAtomGroup atoms = new CardAtomGroup(group?.Name);
            for (int i = 0; i < (group?.NumCards ?? 0); i++)
            {
                atoms.Add(new CardAtom(group[i].Suit, group[i].Rank), false);
            }
            return atoms;
        }

        private static CardBasic ToBasic(CardAtom card)
        {
            return new CardBasic { Suit = card.Suit, Rank = card.Rank };
        }
    }
}
