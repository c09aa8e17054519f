/*
 * Keeps the in-memory history of finished card games for one table, loads it from a stored file or
 * a byte array, adds each newly played game and writes the sorted list back. The instance fields
 * sg, gameType and loadedType are shared by every method. TryLoadGames and LoadGamesFrom rebuild
 * sg, filter it by type and validity and drop repeats. SerializeGames turns sg into a SaveData for
 * TrySave or ExportSave. ImportLegacyFile converts a community-format store into the competitive
 * format before the competitive file is read. RecordPlayedGame calls these in order:
 * ImportLegacyFile, then TrySetGameType, then it appends the new game, then TrySave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Chat;
using App.Layouts;
using App.Packing;
using CardGame;
using Layouts;
using ProtoBuf;
using StringResources;
using GameContext = CardGame2.HeartsRules;

namespace CardGame2
{
    public partial class MatchHistory
    {
        /// <summary>
        /// Each GameRecord stores these numbers in its serialized Type field, so existing values
        /// must not be renumbered. LoadGamesFrom treats Unset as "every type" and accepts -1 up to
        /// MpPrivate, so a new member placed after MpPrivate would be rejected there.
        /// </summary>
        public enum GameType : sbyte
        {
            Unset = -1,
            Comp = 0,
            MpNormalOld = 1,
            MpCompetitive = 2,
            MpCasual = 3,
            MpPrivate = 4,
        }
        /// <summary>
        /// GetStorePath appends DefaultPath to the value of table.b().B() for every StoreKind other
        /// than Community.
        /// </summary>
        public static readonly string DefaultPath = StringTable.Bfr();
        /// <summary>
        /// ImportLegacyFile rewrites LegacyExtension to CurrentExtension in the community path
        /// before passing it to ResourceBinder.a.
        /// </summary>
        public static readonly string LegacyExtension = StringTable.BfS();
        public static readonly string CurrentExtension = StringTable.Bfs();
        /// <summary>
        /// IsGameValid and GameRecord.PlayerCount use the literal 5 rather than this constant, so
        /// the three must be kept in step.
        /// </summary>
        public const int MaxPlayers = 5;

        private readonly MainScreen screen;
        private readonly TableController table;
        /// <summary>
        /// sg is the working list of records; every load, add, save and clear operates on it.
        /// </summary>
        private readonly List<GameRecord> sg;

        private GameType gameType;
        /// <summary>
        /// Holds the type of the last load that produced at least one game, so TrySetGameType can
        /// skip a reload. LoadGamesFrom and SerializeGames set it back to null, so after any save
        /// the next TrySetGameType loads again.
        /// </summary>
        private GameType? loadedType = null;

        public int GameCount() => sg.Count;
        public List<GameRecord> GetGames() => sg;
        public GameType GetGameType() => gameType;

        public MatchHistory(TableController table)
        {
            this.table = table;
            screen = table.A();
            sg = new List<GameRecord>();
            gameType = GameType.Unset;
            loadedType = null;
        }


        /// <summary>
        /// Returns null when table.C() is false. Community selects LegacyExtension and every other
        /// kind selects DefaultPath; either suffix is appended to table.b().B(), and the combined
        /// string goes to screen.A.
        /// </summary>
        private string GetStorePath(StoreKind suf = StoreKind.Competitive)
        {
            string retStr = "";
            if (table.C() == false)
            {
                Logger.h(StringTable.BFZ());
                return null;
            }
            if (suf == StoreKind.Community)
            {
                retStr = screen.A(StringTable.GetString50(), table.b().B() + LegacyExtension, true);
            }
            else
            {
                retStr = screen.A(StringTable.GetString50(), table.b().B() + DefaultPath, true);
            }
            return retStr;
        }
        /// <summary>
        /// Returns true only when the competitive file passes the ResourceBinder.h check at the end
        /// and LoadSaveData accepts it. The conversion branch runs only when ResourceBinder.h is
        /// false for the competitive path and true for the community path. Each early exit inside
        /// that branch passes fiCm, together with its CurrentExtension form, to ResourceBinder.a
        /// before returning false.
        /// </summary>
        public bool ImportLegacyFile()
        {
            string fiAm = GetStorePath(StoreKind.Competitive);
            string fiCm = GetStorePath(StoreKind.Community);
            if (CardUtil.A(fiAm)) return false;

            Logger.czg op = new Logger.czg(null, null, false, 0, StringTable.BFz(), StringTable.BfA(), 376);
            if (!ResourceBinder.h(fiAm, false) && ResourceBinder.h(fiCm, false))
            {
                Logger.G(StringTable.Bfa());
                SaveLoader.SaveFile fG = SaveLoader.LoadFile(screen.SecondaryView(), fiCm);
                if (fG == null)
                {
                    Logger.D(StringTable.BfB() + fiCm);
                    ResourceBinder.a(fiCm, fiCm.Replace(LegacyExtension, CurrentExtension));
                    return false;
                }
                SaveData cI = SaveLoader.SaveFile.ToSettings(fG);
                if (cI == null || CardListUtil.A(cI.Games, false))
                {
                    Logger.D(StringTable.Bfb() + fiCm);
                    ResourceBinder.a(fiCm, fiCm.Replace(LegacyExtension, CurrentExtension));
                    return false;
                }
                // WriteSaveData rejects any version other than 3f, so the converted data is set to
                // 3f before it is written.
                cI.Version = 3f;

                // Game records are dropped when CardListUtil.A flags their player array or
                // CardUtil.A flags the first player's name. The keep filter at the second query
                // uses the lower-case a forms as the exact complement of this one.
                List<GameRecord> invalidGames = (from g in cI.Games where CardListUtil.A(g.Players, false) || CardUtil.A(g.Players[0].Name) select g).ToList<GameRecord>();
                if (ListUtil.a(invalidGames))
                {
                    // The value is the percentage of games dropped, taken before ba.a. For
                    // example, 3 dropped out of 12 gives 3 * 100f / 12 = 25f.
                    int invalidGamesPct = ba.a(invalidGames.Count * 100f / cI.Games.Length);
                    Logger.b(string.Format(StringTable.BfC(), invalidGames.Count, invalidGamesPct));
                    List<GameRecord> validGames = (from g in cI.Games where CardListUtil.a(g.Players, false) && CardUtil.a(g.Players[0].Name) select g).ToList<GameRecord>();
                    cI.Games = ArrayCopier.A<GameRecord>(validGames, true);
                }

                ushort? targetId = table.b()?.A();
                string targetName = table.b()?.A(true);
                if (targetId.HasValue)
                {
                    // The count that gets logged uses IsNotFocusedOn, but the games that are kept
                    // are chosen by HasTargetPlayer. A game whose focus seat belongs to someone
                    // else is therefore counted here, yet it is still kept if the target id sits
                    // in any seat.
                    List<GameRecord> otherPlayerGames = (from g in cI.Games where IsNotFocusedOn(g, targetId.Value, targetName) select g).ToList<GameRecord>();
                    if (ListUtil.a(otherPlayerGames))
                    {
                        int invalidGamesPct = ba.a(otherPlayerGames.Count * 100f / cI.Games.Length);
                        Logger.b(string.Format(StringTable.Bfc(), otherPlayerGames.Count, invalidGamesPct));
                        List<GameRecord> validGames = (from g in cI.Games where HasTargetPlayer(g, targetId.Value) select g).ToList<GameRecord>();
                        cI.Games = ArrayCopier.A<GameRecord>(validGames, true);
                    }
                }
                
                // Both filters can empty the array, so emptiness is checked again before anything
                // is written.
                if (CardListUtil.A(cI.Games, false))
                {
                    Logger.D(StringTable.Bfb() + fiCm);
                    ResourceBinder.a(fiCm, fiCm.Replace(LegacyExtension, CurrentExtension));
                    return false;
                }

                // The games are ordered by date before the first competitive write, just as
                // SerializeGames orders them on every later save.
                cI.SortGames();
                if (WriteSaveData(fiAm, cI) == false)
                {
                    return false;
                }
                Logger.G(StringTable.BfD());
                op.A(StringTable.Bfd(), null, 0, StringTable.BFz(), StringTable.BfA(), 455);
            }
            if (!ResourceBinder.h(fiAm, false)) return false;

            if (LoadSaveData(fiAm) == null)
            {
                Logger.D(StringTable.BfE() + fiAm);
                return false;
            }
            op.a(StringTable.Bfe(), null, 0, StringTable.BFz(), StringTable.BfA(), 472);
            return true;
        }

        /// <summary>
        /// A game is "not focused on" the target when FocusIndex is negative, or when the focused
        /// player's id differs from targetId and its name also fails CardUtil.A against targetName.
        /// For example, focus id 7 against target 7 gives false. Focus id 9 with a matching name
        /// also gives false.
        /// </summary>
        private static bool IsNotFocusedOn(GameRecord game, ushort targetId, string targetName)
        {
            if (game.FocusIndex < 0) return true;
            PlayerRecord focused = CardListUtil.a(game.Players, game.FocusIndex, true, true);
            // Because of the null-conditional, a null focused player fails this test and then
            // reaches the next line, which returns false, so the game does not count as belonging
            // to another player.
            if (focused?.Id == targetId) return false;
            if (focused == null) return false;
            return !CardUtil.A(focused.Name, targetName);
        }

        /// <summary>
        /// A game qualifies if at least one seat carries targetId. Games whose player array
        /// CardListUtil.a rejects are excluded.
        /// </summary>
        private static bool HasTargetPlayer(GameRecord game, ushort targetId)
        {
            if (CardListUtil.a(game.Players, false))
            {
                return game.Players.Count(p => p.Id == targetId) >= 1;
            }
            return false;
        }

        /// <summary>
        /// Loads from a path. It returns null when the ResourceBinder.h check fails, when reading
        /// fails, when the version is not 3f, or when CardListUtil.A flags Games.
        /// </summary>
        private SaveData LoadSaveData(string filename)
        {
            if (ResourceBinder.h(filename, false) == false)
            {
                return null;
            }
            SaveData sr = screen.PrimaryView().B<SaveData>(filename);

            if (sr == null)
            {
                return null;
            }
            if (FloatUtil.A(sr.Version, 3f) == false)
            {
                Logger.h(string.Format(StringTable.BfF(), sr.Version, 3f));
                return null;
            }
            if (CardListUtil.A(sr.Games, false))
            {
                Logger.D(StringTable.Bff());
                return null;
            }
            return sr;
        }

        /// <summary>
        /// Loads from bytes. Unlike the path overload it does not check Games, so a version-3 save
        /// with an empty game array is accepted here.
        /// </summary>
        private SaveData LoadSaveData(byte[] savedData)
        {
            if (savedData == null)
            {
                Logger.n(null);
                return null;
            }

            SaveData sr;
            bool ok;
            sr = screen.PrimaryView().A<SaveData>(savedData, out ok);
            // The out flag and the returned object are both checked. Either one failing makes the
            // load return null.
            if (ok == false || sr == null) return null;

            if (FloatUtil.A(sr.Version, 3f) == false)
            {
                Logger.h(string.Format(StringTable.BfF(), sr.Version, 3f));
                return null;
            }
            return sr;
        }

        /// <summary>
        /// Writing requires Version to equal exactly 3f. The loaders test the version through
        /// FloatUtil.A instead.
        /// </summary>
        private bool WriteSaveData(string filename, SaveData sd)
        {
            if (CardUtil.A(filename) || sd == null)
            {
                Logger.K(null);
                return false;
            }
            if (sd.Version != 3f)
            {
                Logger.h(StringTable.yG() + sd.Version.ToString());
                return false;
            }
            return screen.PrimaryView().a<SaveData>(filename, sd);
        }
        /// <summary>
        /// Adds the game that has just finished to the stored history. It returns early, without
        /// adding anything, when the HUD is missing, when the network game type is not mapped, when
        /// the rules state is invalid, when there is no store path, or when the game was already
        /// recorded.
        /// </summary>
        public void RecordPlayedGame()
        {
            GameType gtP = GameType.Comp;
            GameContext.MainVars mnV;
            Bt pageDTTime;
            GameRecord toAdd;

            // Local games stay Comp. During the passing phase the type comes from the HUD's
            // network type instead, and only Competitive, Casual and Private are mapped.
            if (table.IsPassingPhase())
            {
                if (table.GetHud() == null)
                {
                    Logger.h(StringTable.GetString345());
                    return;
                }
                Serializer2.GameType netVars = table.GetHud().b();
                switch (netVars)
                {
                    case Serializer2.GameType.Competitive:
                        gtP = GameType.MpCompetitive;
                        break;
                    case Serializer2.GameType.Casual:
                        gtP = GameType.MpCasual;
                        break;
                    case Serializer2.GameType.Private:
                        gtP = GameType.MpPrivate;
                        break;
                    default:
                        Logger.h(StringTable.BfG() + table.GetHud().b().ToString());
                        return;
                }
            }

            mnV = table.GetHeartsRules().b();
            ref readonly CardRules.GameState gpV = ref table.GetHeartsRules().d();
            if (mnV == null || gpV.Validate(true) == false)
            {
                Logger.h(StringTable.Bfg());
                return;
            }
            
            if (CardUtil.A(GetStorePath()))
            {
                return;
            }
            // GameAddedToStats is the duplicate guard. It is set before any load or save, so a
            // second call for the same game returns here even if the save below fails.
            if (mnV.GameAddedToStats)
            {
                Logger.h(StringTable.BfH());
                return;
            }
            
            mnV.GameAddedToStats = true;
            pageDTTime = Bt.K();

            table.GetDialogs().A(true);

            toAdd = new GameRecord()
            {
                Date = pageDTTime,
                Type = gtP,
                FocusIndex = table.GetHeartsRules().aQU,
                Players = new PlayerRecord[gpV.SeatCount],
                Stats = table.GetHeartsRules().aQO.A(false)
            };
            // Each seat of the rules state becomes one PlayerRecord, and Hits starts at zero so
            // the mark loop below can count into it.
            for (sbyte pI = 0; pI < gpV.SeatCount; pI++)
            {
                ref readonly CardRules.PlayerState gpV_Player = ref gpV.Players[pI];
                toAdd.Players[pI] = new PlayerRecord()
                {
                    Seat = gpV_Player.Level,
                    Team = gpV_Player.Seat,
                    Name = gpV_Player.GetName(),
                    Id = gpV_Player.Rank,
                    Score = gpV_Player.Weight,
                    Hits = 0
                };
            }
            toAdd.Turns = gpV.Limit;

            // The first Score entries of Marks are seat indexes, and each one adds a Hit to that
            // seat. For example, with Marks {2, 2, 0}, Score 3 and SeatCount 4, seat 2 gets 2 and
            // seat 0 gets 1. A mark of -1 or 4 is skipped.
            for (short i = 0; i < gpV.Score; i++)
            {
                if (gpV.Marks[i] >= 0 && gpV.Marks[i] < gpV.SeatCount)
                {
                    toAdd.Players[gpV.Marks[i]].Hits++;
                }
            }


            // The conversion has to run before the load so that the competitive file already holds
            // any converted community games.
            ImportLegacyFile();
            // Loading with Unset replaces sg with every stored type. When the load fails, sg is
            // cleared, so only the new game gets saved.
            TrySetGameType(GameType.Unset);
            sg.Add(toAdd);
            TrySave(null, null);
            table.h()?.b();
        }
        
        /// <summary>
        /// safeOnly only adds the Logger.B call with the range test. Both branches return null when
        /// num is out of range.
        /// </summary>
        public GameRecord GetGameAt(int num, bool safeOnly = true)
        {
            if (safeOnly)
            {
                Logger.B(num >= 0 && num < GameCount(), StringTable.GetString17());
                if (num < 0 || num >= GameCount()) return null;
                return sg[num];
            }
            else
            {
                if (num < 0 || num >= GameCount()) return null;
                return sg[num];
            }
        }

        public int PlayerCapacity() => MaxPlayers;

        public string GetGameTypeName(GameType gameTypeParam)
        {
            switch (gameTypeParam)
            {
                case GameType.MpNormalOld:
                    return StringTable.Bfh();
                case GameType.MpCompetitive:
                    return StringTable.BfI();
                case GameType.MpCasual:
                    return StringTable.Bfi();
                case GameType.MpPrivate:
                    return StringTable.BfJ();
                case GameType.Comp:
                    return StringTable.Bfj();
                default:
                    return StringTable.rF();
            }
        }
        
        /// <summary>
        /// Returns 1 for the lowest score and -1 for the highest, otherwise 0; invalid input
        /// returns 0 after logging. For example, with scores {20, 45, 100, 60}, seat 0 gets 1, seat
        /// 2 gets -1, and the others get 0. When all scores are equal the minimum test wins, so
        /// every seat gets 1.
        /// </summary>
        public sbyte GetRankAdjustment(GameRecord toEval, sbyte pI)
        {
            if (toEval == null)
            {
                Logger.K(null);
                return 0;
            }
            // The bound comes from PlayerCount, which is capped at 5, so seats beyond five are
            // treated as out of range.
            if (pI < 0 || pI >= toEval.PlayerCount())
            {
                Logger.M(null);
                return 0;
            }

            short minScore = (from sgp in toEval.Players select sgp.Score).Min();
            short maxScore = (from sgp in toEval.Players select sgp.Score).Max();
            PlayerRecord pToFind = toEval.Players[pI];

            if (pToFind.Score == minScore)
                return 1;
            else if (pToFind.Score == maxScore)
                return -1;
            return 0;
        }

        public void ResetState()
        {
            sg.Clear();
            gameType = GameType.Unset;
            loadedType = null;
        }

        /// <summary>
        /// Loads games through LoadGamesFrom and either replaces sg or appends to it. On failure sg
        /// is cleared and, when keepExisting held, refilled from the snapshot, so callers keep what
        /// they had. gameType is left at Unset after a failure because ResetState runs.
        /// </summary>
        public bool TryLoadGames(StoreKind hafSF, GameType mode, out string filename, bool keepExisting = false, string useSF = null, byte[] savedData = null,
            bool ignoreExisting = false, bool sameFileAsCommunity = false)
        {
            GameRecord[] sgBackup = null;
            // keepExisting on an empty list is treated as a replace, so no empty snapshot is
            // taken.
            if (keepExisting && GameCount() == 0) keepExisting = false;

            if (keepExisting)
            {
                int numBefore = GameCount();
                sgBackup = new GameRecord[numBefore];
                // The snapshot copies references only; the GameRecord objects themselves are
                // shared with sg.
                for (int i = 0; i < numBefore; i++)
                {
                    sgBackup[i] = sg[i];
                }
            }
            else
            {
                ResetState();
            }
            
            gameType = mode;
            // When existing games are kept, newly loaded games are checked against them by the
            // duplicate scan in LoadGamesFrom. ignoreExisting widens that scan to the whole list
            // and silences the log.
            if (!LoadGamesFrom(hafSF, mode, useSF, savedData, out filename, ignoreExisting, sameFileAsCommunity))
            {
                ResetState();
                if (keepExisting)
                {
                    for (int i = 0; i < sgBackup.Length; i++)
                    {
                        sg.Add(sgBackup[i]);
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when the load succeeds even if no games match. loadedType is set only when
        /// games were loaded, so an empty result is retried on the next call.
        /// </summary>
        public bool TrySetGameType(GameType mode)
        {
            // This shortcut requires games to be present as well as a matching type, because
            // ResetState elsewhere can empty sg while loadedType is unchanged.
            if (mode == loadedType && GameCount() > 0) return true;
            string filename;
            if (!TryLoadGames(StoreKind.Competitive, mode, out filename)) return false;

            if (GameCount() > 0)
            {
                loadedType = mode;
            }
            return true;
        }


        public bool TrySave(string customFilePath = null, string customFileName = null)
        {
            // An empty history counts as saved; nothing is written, so an existing file is left
            // unchanged.
            if (GameCount() == 0) return true;
            if (SerializeGames(true, customFilePath, customFileName) != null) return true;
            return false;
        }
        /// <summary>
        /// Returns the serialized SaveData bytes, or null when sg is empty or serialization fails.
        /// </summary>
        public byte[] ExportSave(string customFileName = null)
        {
            byte[] data = SerializeGames(false, null, customFileName);
            
            if (data == null)
            {
                Logger.n(null);
                return null;
            }
            return data;
        }
        /// <summary>
        /// Builds a SaveData from sg and either returns its bytes (saveAcross false) or writes it
        /// to disk (saveAcross true). In the disk case a successful write returns the one-byte
        /// array {1}, which serves only as a non-null success value for TrySave.
        /// </summary>
        private byte[] SerializeGames(bool saveAcross, string customFilePath, string customFileName)
        {
            Logger.czg op = new Logger.czg(null, null, false, 0, StringTable.BfK(), StringTable.BfA(), 890);

            loadedType = null;
            if (GameCount() == 0) return null;
            // The array holds the same GameRecord references as sg. Sorting it reorders only the
            // array, so the order of sg is not changed.
            SaveData sr = new SaveData() { Version = 3f, Games = new GameRecord[GameCount()] };

            for (int i = 0; i < sr.Games.Length; i++)
            {
                sr.Games[i] = sg[i];
            }
            op.A(StringTable.Bfk(), null, 0, StringTable.BfK(), StringTable.BfA(), 907);
            sr.SortGames();

            op.A(StringTable.BfL(), null, 0, StringTable.BfK(), StringTable.BfA(), 914);
            if (customFileName != null)
            {
                sr.Label = customFileName;
            }
            // Tricks data is attached only when CardListUtil.a accepts its entries. LoadGamesFrom
            // restores it from Profile when usingCommunityFile is set.
            SaveManager.SaveData cM = table.GetTricks()?.GetData();
            if (cM != null && CardListUtil.a<SaveManager.SaveEntry>(cM.Entries, false))
            {
                sr.Profile = new SaveManager.SaveData(cM);
            }
            op.A(StringTable.Bfl(), null, 0, StringTable.BfK(), StringTable.BfA(), 924);

            if (saveAcross == false)
            {
                byte[] onlyData = screen.PrimaryView().A<SaveData>(sr);
                if (onlyData == null) return null;
                op.a(StringTable.BfM(), null, 0, StringTable.BfK(), StringTable.BfA(), 937);
                return onlyData;
            }

            else
            {
                // A custom path replaces the store path only when CardUtil.a accepts it. With no
                // usable path the save returns null before any file is touched.
                string fi = CardUtil.a(customFilePath) ? customFilePath : GetStorePath();
                if (CardUtil.A(fi)) return null;
                string saveCurrAs = null;
                // saveCurrAs is fi plus the Bfm suffix. A file already at that name goes to
                // ResourceBinder.G first, and then fi and saveCurrAs are passed to
                // ResourceBinder.a. If that call returns false, saveCurrAs is cleared so the
                // failure path below leaves fi alone.
                if (ResourceBinder.h(fi, false))
                {
                    saveCurrAs = fi + StringTable.Bfm();
                    if (ResourceBinder.h(saveCurrAs, false))
                    {
                        ResourceBinder.G(saveCurrAs, true);
                    }
                    if (ResourceBinder.a(fi, saveCurrAs) == false)
                    {
                        saveCurrAs = null;
                    }
                }
                if (WriteSaveData(fi, sr) == false)
                {
                    // The backup is moved back so the previous history stays in place.
                    if (saveCurrAs != null)
                    {
                        if (ResourceBinder.h(fi, false))
                        {
                            ResourceBinder.G(fi, true);
                        }
                        ResourceBinder.a(saveCurrAs, fi);
                    }
                    return null;
                }
                op.a(StringTable.BfN(), null, 0, StringTable.BfK(), StringTable.BfA(), 982);
                return new byte[] { 1 };
            }
        }
        /// <summary>
        /// Accepts a record only when its year is 2000 or later, its month is 1 to 12, its day is 1
        /// to 31, it has 0 to 5 players, Turns is non-negative and Stats.Cell1 is 0 to 2. For
        /// example, Cell1 = 3 passes the first test but fails the second and is logged through
        /// Logger.g.
        /// </summary>
        private bool IsGameValid(in GameRecord sg)
        {
            if (sg == null)
            {
                Logger.K(null);
                return false;
            }
            if (sg.Date.Year < 2000 || sg.Date.Month < 1 || sg.Date.Month > 12 || sg.Date.Day < 1 || sg.Date.Day > 31 || sg.PlayerCount() < 0 || sg.PlayerCount() > 5 || sg.Turns < 0 || sg.Stats.Cell1 < 0)
            {
                Logger.h(string.Format(StringTable.Bfn(), sg.Date, sg.PlayerCount(), sg.Turns, sg.Stats.Cell1));
                return false;
            }
            if (sg.Stats.Cell1 >= 3)
            {
                Logger.g(string.Format(StringTable.BfO(), sg.Stats.Cell1));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads one competitive SaveData or one community SaveFile and appends the records that
        /// are valid, of the right type and not repeated to sg. It returns false on a bad type, a
        /// missing source, a failed read or a null game array. filename receives the save's Label
        /// or the community file's User.
        /// </summary>
        private bool LoadGamesFrom(StoreKind suf, GameType gT, string useFilename, byte[] useSavedData, out string filename, bool doNotClear = false, bool usingCommunityFile = false)
        {
            Logger.czg log = new Logger.czg(null, null, false, 0, StringTable.Bfo(), StringTable.BfA(), 1029);

            filename = null;

            // The valid range is -1 (Unset) through 4 (MpPrivate).
            if (gT < GameType.Unset || (sbyte)gT >= (sbyte)(GameType.MpPrivate + 1))
            {
                Logger.K(null);
                return false;
            }

            loadedType = null;
            string fiUse = null;
            // When bytes are supplied, no path is resolved and fiUse stays null. A custom filename
            // goes through ResourceBinder.h with true, while the store path uses false.
            if (useSavedData == null)
            {
                if (useFilename != null)
                {
                    if (!ResourceBinder.h(useFilename, true)) return false;
                    fiUse = useFilename;
                }
                else
                {
                    fiUse = GetStorePath(suf);
                    if (CardUtil.A(fiUse)) return false;
                    if (!ResourceBinder.h(fiUse, false)) return false;
                }
            }

            SaveData sda = null;
            SaveLoader.SaveFile sda2 = null;
            // Exactly one of sda and sda2 is non-null from here on. Every later branch relies on
            // that to choose between Games and SGames.
            if (suf == StoreKind.Competitive)
            {
                if (useSavedData != null)
                {
                    sda = LoadSaveData(useSavedData);
                }
                else
                {
                    sda = LoadSaveData(fiUse);
                }
                if (sda == null) return false;
            }
            else if (suf == StoreKind.Community)
            {
                if (useSavedData != null)
                {
                    sda2 = SaveLoader.Deserialize(useSavedData);
                }
                else
                {
                    sda2 = SaveLoader.LoadFile(screen.SecondaryView(), fiUse);
                }
                if (sda2 == null) return false;
            }
            else
            {
                // Any StoreKind value other than the two named members ends the load here.
                Logger.M(null);
                return false;
            }

            log.A(StringTable.BfP(), null, 0, StringTable.Bfo(), StringTable.BfA(), 1073);

            if (sda != null) filename = sda.Label;
            else filename = sda2.User;

            // The competitive Profile and the community CabinetFileData both feed the same tricks
            // store, and each one is applied only when CardListUtil.a accepts its entries.
            if (usingCommunityFile)
            {
                if ((sda != null && sda.Profile != null) && CardListUtil.a<SaveManager.SaveEntry>(sda.Profile.Entries, false))
                {
                    table.GetTricks()?.SetData(sda.Profile);
                    table.GetTricks()?.Save();
                }
                if ((sda2 != null && sda2.CabinetFileData != null) && CardListUtil.a<SaveManager.SaveEntry>(sda2.CabinetFileData.Entries, false))
                {
                    table.GetTricks()?.SetData(sda2.CabinetFileData);
                    table.GetTricks()?.Save();
                }
            }

            if (sda == null || sda.Games == null)
            {
                if (sda2 == null || sda2.SGames == null)
                {
                    Logger.h(StringTable.Bfp());
                    return false;
                }
            }
            
            int createdGamesCount = sda != null ? sda.Games.Length : sda2.SGames.Length;
            // An empty but non-null game array is a successful load that adds nothing.
            if (createdGamesCount == 0)
            {
                return true;
            }
            for (int i = 0; i < createdGamesCount; i++)
            {
                GameRecord validGame;
                if (sda != null)
                    validGame = sda.Games[i];
                else
                    validGame = SaveLoader.SavedGame.ToGame(sda2.SGames[i]);
                // Community entries are converted through SaveLoader.SavedGame.ToGame first. Null
                // conversions and records that IsGameValid rejects are skipped silently.
                if (validGame != null && IsGameValid(validGame))
                {
                    // Unset accepts every stored type; any other value keeps only records of that
                    // type.
                    if (gT == GameType.Unset || validGame.Type == gT)
                    {
                        bool sameDateTimeFoundInRecent = false;
                        if (sg.Count > 0)
                        {
                            // Only the last 20 entries of sg are scanned for a repeat. For
                            // example, with 50 entries only indexes 30 to 49 are scanned. Because
                            // sg grows inside this loop, repeats within the same file are also
                            // caught when they fall inside that window.
                            int compareFromNum = sg.Count - 20;
                            if (compareFromNum < 0) compareFromNum = 0;
                            // doNotClear comes from ignoreExisting in TryLoadGames. It makes the
                            // scan cover the whole list and suppresses the Logger.f message.
                            if (doNotClear) compareFromNum = 0;
                            for (int i1 = compareFromNum; i1 < sg.Count; i1++)
                            {
                                var oG = sg[i1];
                                // The day and month comparison is a quick filter that runs before
                                // GameRecord.A, which calls SameAs for the full comparison.
                                if (oG.Date.Day == validGame.Date.Day && oG.Date.Month == validGame.Date.Month && oG.A(validGame))
                                {
                                    if (!doNotClear)
                                        Logger.f(StringTable.BfQ());
                                    sameDateTimeFoundInRecent = true;
                                    break;
                                }
                            }
                        }

                        if (!sameDateTimeFoundInRecent)
                        {
                            sg.Add(validGame);
                        }
                        
                    }
                }
            }
            
            log.a(StringTable.Bfq(), null, 0, StringTable.Bfo(), StringTable.BfA(), 1153);
            return true;
        }

        /// <summary>
        /// Clears the in-memory history only. The store path is resolved just to decide whether
        /// Logger.h is called; the stored file is left in place.
        /// </summary>
        public void ClearStoredGames(sbyte onlyUpTo)
        {
            ResetState();
            if (CardUtil.A(GetStorePath()))
            {
                return;
            }
            Logger.h(StringTable.BfR());
        }
        /// <summary>
        /// Clears the in-memory history and passes the store path to ResourceBinder.G when the
        /// ResourceBinder.h check holds for it.
        /// </summary>
        public void DeleteSaveFile()
        {
            ResetState();
            string fi = GetStorePath();
            if (CardUtil.A(fi))
            {
                return;
            }
            if (ResourceBinder.h(fi, false))
            {
                ResourceBinder.G(fi, true);
            }
        }
        /// <summary>
        /// Clears only the in-memory list and the type state; nothing on disk changes.
        /// </summary>
        public void ClearGames()
        {
            ResetState();
        }

        /// <summary>
        /// GetStorePath treats every value except Community like Competitive.
        /// </summary>
        public enum StoreKind : sbyte { Competitive = 3, Community = 2 };
        
        [ProtoContract]
        public partial class GameRecord
        {
            /// <summary>
            /// A single finished game, serialized through protobuf-net. The member tags 1 to 6
            /// define the stored layout, so changing them would break reading existing files.
            /// </summary>
            [ProtoMember(1)]
            public Bt Date;
            [ProtoMember(2)]
            public GameType Type;
            [ProtoMember(3)]
            public sbyte FocusIndex;
            [ProtoMember(4)]
            public PlayerRecord[] Players;
            [ProtoMember(5)]
            public RecordSet.ByteBlock Stats;
            [ProtoMember(6)]
            public short Turns;

            /// <summary>
            /// Returns 0 for a null array and caps the count at 5 with a log entry, so callers
            /// never see more than five players.
            /// </summary>
            public sbyte PlayerCount()
            {
                if (Players == null) return 0;
                if (Players.Length > 5)
                {
                    Logger.h(StringTable.bka());
                    return 5;
                }
                return (sbyte)Players.Length;
            }
            /// <summary>
            /// IsLocal is not a ProtoMember, so after a load it is null on every player until this
            /// runs. With a negative FocusIndex every player is marked false.
            /// </summary>
            internal void MarkLocalPlayer()
            {
                if (Players != null)
                {                    
                    for (int i = 0; i < Players.Length; i++)
                    {
                        Players[i].IsLocal = (i == FocusIndex);
                    }
                }
            }

            /// <summary>
            /// Returns 0 when CardListUtil.A flags Players, so an empty game reads as having a top
            /// score of 0.
            /// </summary>
            internal short MinScore()
            {
                if (CardListUtil.A(Players, false))
                    return 0;
                return (from sgp in Players select sgp.Score).Min();
            }
            internal short MaxScore()
            {
                if (CardListUtil.A(Players, false))
                    return 0;
                return (from sgp in Players select sgp.Score).Max();
            }
            /// <summary>
            /// With scores {10, 10, 30, 50}, this returns both players with 10. The middle list
            /// holds the 30, and the maximum list holds the 50. When every score is equal, the
            /// minimum and maximum lists both hold every player.
            /// </summary>
            internal List<PlayerRecord> GetMinScorePlayers()
            {
                if (CardListUtil.A(Players, false))
                {
                    return null;
                }
                short minScore = this.MinScore();
                List<PlayerRecord> sgpPlayers = (from sgp in Players where sgp.Score == minScore select sgp).ToList<PlayerRecord>();
                if (ListUtil.A<PlayerRecord>(sgpPlayers)) { return null; } 
                return sgpPlayers;
            }            
            
            /// <summary>
            /// Holds players whose score is neither the minimum nor the maximum. It returns null
            /// instead of a list when ListUtil.A flags the result.
            /// </summary>
            internal List<PlayerRecord> GetMidScorePlayers() 
            {
                if (CardListUtil.A(Players, false))
                {
                    return null;
                }
                short minScore = this.MinScore();
                short maxScore = this.MaxScore();
                List<PlayerRecord> sgpPlayers = (from sgp in Players where sgp.Score != minScore && sgp.Score != maxScore select sgp).ToList<PlayerRecord>();
                if (ListUtil.A<PlayerRecord>(sgpPlayers)) { return null; }
                return sgpPlayers;
            }

            internal List<PlayerRecord> GetMaxScorePlayers()
            {               
                if (CardListUtil.A(Players, false))
                {
                    return null;
                }
                short maxScore = this.MaxScore();
                List<PlayerRecord> sgpPlayers = (from sgp in Players where sgp.Score == maxScore select sgp).ToList<PlayerRecord>();
                if (ListUtil.A<PlayerRecord>(sgpPlayers)) { return null; }
                return sgpPlayers;
            }  
            
            /// <summary>
            /// The same game: same date, type, focus seat, turns and players (PlayerRecord.SameAs, in
            /// seat order); Stats are not compared.
            /// </summary>
            public bool SameAs(GameRecord other)
            {
                if (other == null || Date.CompareTo(other.Date) != 0 || Type != other.Type || FocusIndex != other.FocusIndex || Turns != other.Turns)
                {
                    return false;
                }
                if (Players == null || other.Players == null)
                {
                    return Players == other.Players;
                }
                return Players.Length == other.Players.Length && Players.Zip(other.Players, (p, q) => p != null && p.SameAs(q)).All(same => same);
            }
            /// <summary>
            /// Duplicate detection in LoadGamesFrom calls this short form.
            /// </summary>
            public bool A(GameRecord other) => SameAs(other);

            /// <summary>
            /// The match uses PlayerRecord.MatchesKey, so it needs MarkLocalPlayer to have set
            /// IsLocal first. Otherwise no player matches.
            /// </summary>
            internal bool HasMinScorePlayer(PlayerKey key)
            {
                List<PlayerRecord> sgpToWin = GetMinScorePlayers();
                if (sgpToWin == null) return false;
                return sgpToWin.Any(sgp => sgp.MatchesKey(key, true));
            }
            internal bool HasMidScorePlayer(PlayerKey key)
            {
                List<PlayerRecord> sgpToWin = GetMidScorePlayers();
                if (sgpToWin == null) return false;
                return sgpToWin.Any(sgp => sgp.MatchesKey(key, true));
            }
            internal bool HasMaxScorePlayer(PlayerKey key)
            {
                List<PlayerRecord> sgpToWin = GetMaxScorePlayers();
                if (sgpToWin == null) return false;
                return sgpToWin.Any(sgp => sgp.MatchesKey(key, true));
            }
            /// <summary>
            /// The result is the first matching player's score divided by the highest score. For
            /// example, 13 against a maximum of 26 gives 0.5. It returns 0 when the maximum is 0 or
            /// below, or when no player matches the key.
            /// </summary>
            internal float GetPlayerScoreRatio(PlayerKey key)
            {
                if (Players == null) return 0;
                short wBest = this.MaxScore();
                if (wBest <= 0) return 0;
                PlayerRecord sg = Players.Where(sgp => sgp.MatchesKey(key, true)).FirstOrDefault();
                if (sg == null)
                {
                    Logger.h(String.Format(StringTable.bkB(), key, this));
                    return 0;
                }
                return (float)sg.Score / wBest;
            }
            /// <summary>
            /// Returns the Hits of the first player matching the key, or 0 with a log entry when
            /// none matches.
            /// </summary>
            internal byte GetPlayerHits(PlayerKey key) 
            {
                if (Players == null) return 0;
                PlayerRecord sg = Players.Where(sgp => sgp.MatchesKey(key, true)).FirstOrDefault();
                if (sg == null)
                {
                    Logger.h(String.Format(StringTable.bkB(), key, this));
                    return 0;
                }
                return sg.Hits;
            }
            
                
            /// <summary>
            /// Players are listed individually for one to four seats; five seats give only the
            /// count.
            /// </summary>
            public override string ToString()
            {
                string s = Date.a((string)null);
                if (CardListUtil.A(Players, false)) return s + StringTable.bkb();
                if (Players.Length == 1)
                    return string.Format(StringTable.BVg(), s, Players[0]);
                else if (Players.Length == 2)
                    return string.Format(StringTable.bjT(), s, Players[0], Players[1]);
                else if (Players.Length == 3)
                    return string.Format(StringTable.bkC(), s, Players[0], Players[1], Players[2]);
                else if (Players.Length == 4)
                    return string.Format(StringTable.bkc(), s, Players[0], Players[1], Players[2], Players[3]);
                return string.Format(StringTable.bkD(), s, Players.Length);
            }
        }
        internal class PlayerKey
        {
            public bool IsSelf;
            public ushort PlayerId;
            public string Name;
            /// <summary>
            /// On a null record or an unset IsLocal, the constructor logs and returns early,
            /// leaving IsSelf false, PlayerId 0 and Name null.
            /// </summary>
            public PlayerKey(PlayerRecord playerD)
            {
                if (playerD == null)
                {
                    Logger.K(null);
                    return;
                }
                if (playerD.IsLocal == null)
                {
                    Logger.R(null);
                    return;
                }
                IsSelf = playerD.IsLocal.Value;
                PlayerId = playerD.Id;
                Name = playerD.Name;
            }
            /// <summary>
            /// A self key prints one fixed string. Any other key prints both its name and its id.
            /// </summary>
            public override string ToString()
            {
                if (IsSelf) return StringTable.FA();
                return string.Format(StringTable.BVs(), Name, PlayerId);
            }
        }
        /// <summary>
        /// One seat of a game record; tags 1 to 6 define the stored layout. Because IsLocal carries
        /// no ProtoMember, it is never saved.
        /// </summary>
        [ProtoContract]
        public class PlayerRecord
        {
            [ProtoMember(1)]
            public sbyte Seat;
            [ProtoMember(2)]
            public sbyte Team;
            [ProtoMember(3)]
            public string Name;
            [ProtoMember(4)]
            public ushort Id;
            [ProtoMember(5)]
            public short Score;
            [ProtoMember(6)]
            public byte Hits;
            /// <summary>The times the player shot the moon (StatsScreen sums them per game type).</summary>
            public byte bUM => Hits;

            /// <summary>
            /// Null means MarkLocalPlayer has not run for this record. MatchesKey and PlayerKey
            /// both refuse to work from that state.
            /// </summary>
            internal bool? IsLocal = null;

            /// <summary>
            /// Compares the six serialized fields, including Hits, but not IsLocal, so the same
            /// seat loaded twice compares equal whatever its marking.
            /// </summary>
            public bool SameAs(in PlayerRecord sgp)
            {                
                if (sgp == null)
                {
                    Logger.K(null);
                    return false;
                }
                if (Seat != sgp.Seat)
                {
                    return false;
                }
                if (Team != sgp.Team)
                {
                    return false;
                }
                if (!CardUtil.A(Name, sgp.Name))
                {
                    return false;
                }
                if (Id != sgp.Id)
                {
                    return false;
                }
                if (Score != sgp.Score)
                {
                    return false;
                }
                if (Hits != sgp.Hits)
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// The local player matches any self key, whatever its id or name. A self key never
            /// matches a non-local player, and a non-self key never matches the local one. Two
            /// non-local sides match only when both the id and the name agree.
            /// </summary>
            internal bool MatchesKey(PlayerKey key, bool strict = true)
            {
                if (key == null)
                {
                    return false;
                }
                if (!IsLocal.HasValue)
                {
                    return false;
                }
                if (key.IsSelf && IsLocal.Value)
                {
                    return true;
                }
                if (key.IsSelf != IsLocal.Value)
                {
                    return false;
                }
                if (key.PlayerId != Id)
                {
                    return false;
                }
                if (!CardUtil.A(key.Name, Name))
                {
                    return false;
                }
                return true;
            }

            public override string ToString()
            {
                return string.Format(StringTable.BVg(), Name, Score); 
            }
        }
        
        /// <summary>
        /// The stored form of the whole history. Every writer sets Version to 3f, and both loaders
        /// turn away any other version.
        /// </summary>
        [ProtoContract]
        public class SaveData
        {
            [ProtoMember(1)]
            public float Version;
            [ProtoMember(2)]
            public GameRecord[] Games;
            [ProtoMember(3)]
            public string Label;
            [ProtoMember(4)]
            public SaveManager.SaveData Profile;
            /// <summary>
            /// Sorts Games in place by Date. A null array is logged and left alone, and a null
            /// entry compares as equal to the other entry in the pair.
            /// </summary>
            internal void SortGames()
            {
                if (Games == null)
                {
                    Logger.R(null);
                    return;
                }
                Array.Sort(Games, delegate (GameRecord sgp1, GameRecord sgp2)
                {
                    if (sgp1 == null || sgp2 == null)
                    {
                        Logger.n(null);
                        return 0;
                    }
                    return sgp1.Date.CompareTo(sgp2.Date);
                });
            }
        }
    }
}
