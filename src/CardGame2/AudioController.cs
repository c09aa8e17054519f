/*
 * Plays sound effects and music for one table. A static sound bank is shared by every controller.
 * Initialize creates it and Release drops it. Each controller keeps its own mixer and a 24-slot
 * array of cue handles, which Play fills. Play must run after Initialize: it builds the mixer over
 * the shared bank, registers each cue, then applies volumes, menu sounds and music in that order.
 * PlayCue and StopCue map a cue index to its stored handle, and do nothing while sound is off,
 * nothing is loaded or no mixer exists. Stop discards the mixer and clears the loaded flag, so the
 * next Play registers every cue again.
 */
using Engine;

namespace CardGame2
{
    public class AudioController
    {
        /// <summary>
        /// Cue indices into sound_id, used by PlayCue, StopCue and UpdateVolumes. CueCount (24)
        /// sizes the array and is the exclusive upper bound that the range checks accept.
        /// </summary>
        public const int CueIntro = 1;
        public const int CueIntroLoop = 1;
        public const int CueRoundStart = 1;
        public const int CueSwipe = 5;
        public const int CueSelect = 5;
        public const int CueConfirm = 5;
        public const int CueCancel = 5;
        public const int CueTick = 5;
        public const int CueAlert = 5;
        public const int CueNone = 0;
        public const int CueReward = 5;
        public const int CueBell = 10;
        public const int CueLevelUp = 15;
        public const int CueChime = 16;
        public const int CueStinger = 17;
        public const int CueHit = 18;
        public const int CueCoin = 3;
        public const int CueFanfare = 21;
        public const int CueDefeat = 22;
        public const int CueWhoosh = 23;
        public const int CueCount = 24;

        /// <summary>
        /// Static, so one bank is held per process rather than per controller. Play and Stop both
        /// test it before touching the mixer.
        /// </summary>
        private static Layouts.SoundBank mysoundgroup;
        private CardGame.TableController Game;
        /// <summary>
        /// Set by Play only when at least one registered handle is positive. Stop clears it, and
        /// PlayCue, StopCue and UpdateVolumes refuse to run while it is false.
        /// </summary>
        private bool IsSoundsLoaded;
        private Layouts.CueMixer mysounddataloader;

        internal App.Chat.LayoutOptions musicPlayer;

        /// <summary>
        /// Creates the bank only on the first call. A repeat call logs and keeps the existing bank.
        /// The result is true on both paths.
        /// </summary>
        public static bool Initialize(Layouts.DeviceProfile app)
        {
            if (mysoundgroup != null)
            {
                App.Packing.Logger.S(null);
                return true;
            }

            mysoundgroup = new Layouts.SoundBank(app, Layouts.SoundBank.cwj.bCQ, false, false, false, null);
            return true;
        }

        /// <summary>
        /// Returns null after logging when Initialize has not run or Release has cleared the bank.
        /// </summary>
        public static Layouts.SoundBank GetSession()
        {
            if (mysoundgroup == null)
            {
                App.Packing.Logger.U(null);
                return null;
            }

            return mysoundgroup;
        }

        /// <summary>
        /// Clears only the static reference and leaves each controller's mixer as it is. After
        /// this, Stop returns at its first check without discarding a mixer.
        /// </summary>
        public static void Release()
        {
            if (mysoundgroup == null)
            {
                return;
            }

            mysoundgroup = null;
        }

        /// <summary>
        /// Handle per cue index. A value of -1 means not registered, and PlayCue and StopCue skip
        /// any negative entry.
        /// </summary>
        private int[] sound_id = new int[CueCount];

        public AudioController(CardGame.TableController game)
        {
            Game = game;

            App.Packing.Logger.B(Game != null,
                StringResources.StringTable.eB());

            IsSoundsLoaded = false;
            // Every handle starts at -1, so cue calls made before Play find nothing to play.
            for (int i = 0; i < CueCount; i++)
            {
                sound_id[i] = -1;
            }

            // GetOptions is handed over as a callback, so the music player reads round options
            // through it later rather than receiving a copy now.
            musicPlayer
                = new App.Chat.LayoutOptions(Game.A(), Game.a(),
                    this.GetOptions);
        }

        /// <summary>
        /// Reports the loaded flag set by Play, not whether any audio is currently sounding.
        /// </summary>
        public bool IsPlaying()
        {
            return IsSoundsLoaded;
        }

        /// <summary>
        /// Returns true when already loaded and also when sound is switched off in settings; in the
        /// second case nothing is registered. It returns false only when the shared bank is
        /// missing.
        /// </summary>
        public bool Play()
        {
            if (IsSoundsLoaded)
            {
                App.Packing.Logger.h(StringResources.StringTable.BFK());
                return true;
            }

            if (!Game.B().SoundOn)
            {
                return true;
            }

            if (mysoundgroup == null)
            {
                App.Packing.Logger.h(StringResources.StringTable.BFk());
                return false;
            }

            mysounddataloader
                = new Layouts.CueMixer(Game.A(), mysoundgroup);

            // Clears handles left from an earlier load before the new registrations.
            for (int i = 0; i < CueCount; i++)
            {
                sound_id[i] = -1;
            }

            mysounddataloader.A();

            // Each cue name comes from the string table and is registered with a second argument
            // of 1. Slots 0 to 23 are each assigned once; the last three are written in the order
            // 23, 22, 21 through their named constants.
            sound_id[0]
                = mysounddataloader.A(
                    StringResources.StringTable.BFL(), 1);
            sound_id[1]
                = mysounddataloader.A(
                    StringResources.StringTable.BFl(), 1);
            sound_id[2]
                = mysounddataloader.A(
                    StringResources.StringTable.BFM(), 1);

            sound_id[3]
                = mysounddataloader.A(
                    StringResources.StringTable.BFm(), 1);
            sound_id[4]
                = mysounddataloader.A(
                    StringResources.StringTable.BFN(), 1);

            sound_id[5]
                = mysounddataloader.A(
                    StringResources.StringTable.BFn(), 1);
            sound_id[6]
                = mysounddataloader.A(
                    StringResources.StringTable.BFO(), 1);

            sound_id[7]
                = mysounddataloader.A(
                    StringResources.StringTable.BFo(), 1);
            sound_id[8]
                = mysounddataloader.A(
                    StringResources.StringTable.BFP(), 1);

            sound_id[9] = mysounddataloader.A(
                StringResources.StringTable.BFp(), 1);
            sound_id[CueBell] = mysounddataloader.A(
                StringResources.StringTable.BFQ(), 1);
            sound_id[11] = mysounddataloader.A(
                StringResources.StringTable.BFq(), 1);

            sound_id[12] = mysounddataloader.A(
                StringResources.StringTable.BFR(), 1);
            sound_id[13] = mysounddataloader.A(
                StringResources.StringTable.BFr(), 1);

            sound_id[14]
                = mysounddataloader.A(
                    StringResources.StringTable.BFS(), 1);
            sound_id[CueLevelUp]
                = mysounddataloader.A(
                    StringResources.StringTable.BFs(), 1);
            sound_id[CueChime]
                = mysounddataloader.A(
                    StringResources.StringTable.BFT(), 1);
            sound_id[CueStinger]
                = mysounddataloader.A(
                    StringResources.StringTable.BFt(), 1);
            sound_id[CueHit] = mysounddataloader.A(
                StringResources.StringTable.BFU(), 1);

            sound_id[19]
                = mysounddataloader.A(
                    StringResources.StringTable.BFu(), 1);

            sound_id[20]
                = mysounddataloader.A(
                    StringResources.StringTable.BFV(), 1);
            sound_id[CueWhoosh]
                = mysounddataloader.A(
                    StringResources.StringTable.BFv(), 1);

            sound_id[CueDefeat]
                = mysounddataloader.A(
                    StringResources.StringTable.BFW(), 1);
            sound_id[CueFanfare]
                = mysounddataloader.A(
                    StringResources.StringTable.BFw(), 1);

            // Scans for the first positive handle. Setting i to CueCount ends the loop as soon as
            // one is found.
            IsSoundsLoaded = false;
            for (int i = 0; i < CueCount; i++)
            {
                if (sound_id[i] <= 0)
                {
                    continue;
                }

                IsSoundsLoaded = true;
                i = CueCount;
            }

            // When nothing registered, only a log entry is written. Volumes, menu sounds and music
            // are still applied below.
            if (!IsSoundsLoaded)
            {
                App.Packing.Logger.D(StringResources.StringTable.BFX());
            }

            // UpdateVolumes depends on IsSoundsLoaded and mysounddataloader, both set above, so it
            // must come after the registrations.
            this.UpdateVolumes();
            this.PlayMenuSounds();

            musicPlayer.A(mysoundgroup, true);

            // Start-up music runs only when the host context's K() is false and CardUtil.a returns
            // true for the same string-table entry. UpdateMusic(false) then applies the stored
            // music settings.
            if (!((CardGame.HostContext)Game.G()).K() && App.Packing.CardUtil.a(
                    StringResources.StringTable.BFx()))
            {
                Game.G().A(mysoundgroup,
                    StringResources.StringTable.BFx(), 1f, 0f,
                    App.Packing.FloatUtil.A(1374.7, false),
                    App.Layouts.FlowController.bsR);
                this.UpdateMusic(false);
            }

            return true;
        }

        /// <summary>
        /// Prefers the round's own settings. It falls back to the global settings when no round
        /// data exists, and only logs when neither is available.
        /// </summary>
        public void PlayMenuSounds()
        {
            if (Game.GetRoundData(false) != null)
            {
                if (Game.GetRoundData(true).btx.bTv)
                {
                    Game.f().A(mysoundgroup,
                        Game.GetRoundData(true).btx.bTW, true);
                }
                else if (Game.f().H())
                {
                    Game.f().h();
                }
            }
            else if (Game.GetSettings(true) != null)
            {
                // A missing volume means the value was never set. It is initialised to on at 0.1
                // and written back into the settings object, so later calls see a value.
                if (!Game.B().MenuSoundsVolume.HasValue)
                {
                    Game.B().MenuSoundsOn = true;
                    Game.B().MenuSoundsVolume = 0.1f;
                }

                if (Game.B().MenuSoundsOn)
                {
                    Game.f().A(mysoundgroup,
                        Game.B().MenuSoundsVolume.Value, true);
                }
                else if (Game.f().H())
                {
                    Game.f().h();
                }
            }
            else
            {
                App.Packing.Logger.M(null);
            }
        }

        public void StopAll()
        {
            this.Stop(true);
        }

        /// <summary>
        /// When Game.C() is true, the round's three music values overwrite the stored settings
        /// first. Either way, menu volume, game volume and the inactive-play flag are then pushed
        /// to the music in that order.
        /// </summary>
        public void UpdateMusic(bool immediate)
        {
            if (Game.GetSettings(true) == null)
            {
                App.Packing.Logger.M(null);
                return;
            }

            if (Game.C())
            {
                Game.B().MenuMusicVolume = Game.GetRoundData(true).btx.bTU;
                Game.B().GameMusicVolume = Game.GetRoundData(true).btx.bTu;
                Game.B().PlayMusicWhenInactive = Game.GetRoundData(true).btx.bTV;
                Game.GetSettings(true).a(false);
            }

            Game.G().A(Game.B().MenuMusicVolume, immediate);
            Game.G().a(Game.B().GameMusicVolume, immediate);
            Game.G().B(Game.B().PlayMusicWhenInactive);
        }

        /// <summary>
        /// Needs the table object b() with P set, sound switched on, a load done by Play and a live
        /// mixer; otherwise it does nothing. Volumes fall into four groups.
        /// </summary>
        public void UpdateVolumes()
        {
            if (Game.b() != null
                && Game.b().P)
            {
                if (Game.a().TD.Tn.SoundOn)
                {
                    if (IsSoundsLoaded
                        && mysounddataloader
                        != null)
                    {
                        // A negative handle in slot 15 aborts with a log entry before any volume
                        // is set.
                        if (sound_id[CueLevelUp] < 0)
                        {
                            App.Packing.Logger.h(StringResources.StringTable.BFY());
                            return;
                        }

                        // Slots 5 to 9 get the round's bTI times 0.9. Slots 0 to 4 below get 0.5
                        // of it, and slots 10 to 14 get 0.8. With bTI at 0.6 that gives 0.54, 0.3
                        // and 0.48.
                        for (int i = 0; i < 5; i++)
                        {
                            mysounddataloader.A(
                                sound_id[5 + i],
                                Game.GetRoundData(true)
                                    .btx.bTI
                                * 0.9f);
                        }

                        for (int j = 0; j < 5; j++)
                        {
                            mysounddataloader.A(
                                sound_id[j],
                                Game.GetRoundData(true)
                                    .btx.bTI
                                * 0.5f);
                        }

                        for (int k = 0; k < 5; k++)
                        {
                            mysounddataloader.A(
                                sound_id[CueBell + k],
                                Game.GetRoundData(true)
                                    .btx.bTI
                                * 0.8f);
                        }

                        // Slots 15 to 23 use bTJ unscaled.
                        mysounddataloader.A(
                            sound_id[CueLevelUp],
                            Game.GetRoundData(true)
                                .btx.bTJ);
                        mysounddataloader.A(
                            sound_id[CueChime],
                            Game.GetRoundData(true)
                                .btx.bTJ);
                        mysounddataloader.A(
                            sound_id[CueStinger],
                            Game.GetRoundData(true)
                                .btx.bTJ);

                        // CueHit plus 0, 1 and 2 covers slots 18, 19 and 20.
                        for (int l = 0; l < 3; l++)
                        {
                            mysounddataloader.A(
                                sound_id[CueHit + l],
                                Game.GetRoundData(true)
                                    .btx.bTJ);
                        }

                        mysounddataloader.A(
                            sound_id[CueWhoosh],
                            Game.GetRoundData(true)
                                .btx.bTJ);
                        mysounddataloader.A(
                            sound_id[CueDefeat],
                            Game.GetRoundData(true)
                                .btx.bTJ);
                        mysounddataloader.A(
                            sound_id[CueFanfare],
                            Game.GetRoundData(true)
                                .btx.bTJ);

                        Game.h()
                            .B();
                    }
                }
            }
        }

        /// <summary>
        /// The guards run in order: loaded, sound on, mixer present, index in range. An
        /// out-of-range id is logged together with its value.
        /// </summary>
        public void StopCue(int SoundID)
        {
            if (!IsSoundsLoaded)
            {
                return;
            }

            if (!Game.a().TD.Tn.SoundOn)
            {
                return;
            }

            if (mysounddataloader == null)
            {
                return;
            }

            if (SoundID < 0
                || SoundID >= CueCount)
            {
                App.Packing.Logger.h(StringResources.StringTable.BFy()
                       + SoundID.ToString()
                       + StringResources.StringTable.GetString39());
                return;
            }

            // An unregistered slot (-1) is ignored silently.
            if (sound_id[SoundID] >= 0)
            {
                mysounddataloader.A(
                    sound_id[SoundID], false);
            }
        }

        /// <summary>
        /// Same guards as StopCue, checking sound-on first, then passes true to the mixer instead
        /// of false.
        /// </summary>
        public void PlayCue(int SoundID)
        {
            if (!Game.a().TD.Tn.SoundOn)
            {
                return;
            }

            if (!IsSoundsLoaded)
            {
                return;
            }

            if (mysounddataloader == null)
            {
                return;
            }

            if (SoundID < 0
                || SoundID >= CueCount)
            {
                App.Packing.Logger.h(StringResources.StringTable.BFy()
                       + SoundID.ToString()
                       + StringResources.StringTable.GetString39());
                return;
            }

            if (sound_id[SoundID] >= 0)
            {
                mysounddataloader.A(
                    sound_id[SoundID], true);
            }
        }
        public void A(int SoundID) => PlayCue(SoundID);

        /// <summary>
        /// Adds bD.a(3) to CueHit (18). Any sum outside 0 to 23 is logged and rejected by StopCue's
        /// range check.
        /// </summary>
        public void StopRandomCue()
        {
            this.StopCue(
                CueHit + global::App.Packing.bD.a(3));
        }
        public void d() => StopRandomCue();

        /// <summary>
        /// Does nothing at all while the shared bank is null, including leaving any mixer in place.
        /// When playoff is true, Game.f().h() also runs.
        /// </summary>
        public void Stop(bool playoff)
        {
            if (mysoundgroup == null)
            {
                return;
            }

            if (mysounddataloader != null)
            {
                mysounddataloader.A();
                mysounddataloader = null;
            }

            if (playoff)
            {
                Game.f()
                    .h();
            }

            // Clearing the flag makes the next Play register every cue again.
            IsSoundsLoaded = false;
        }

        /// <summary>
        /// Callback given to the music player in the constructor. It returns the round's bty only
        /// when Game is non-null and Game.C() is true, and null otherwise.
        /// </summary>
        private App.Chat.IdleTracker.Options GetOptions()
        {
            if (Game?.C()
                ?? false)
            {
                return Game.GetRoundData(true)
                    .bty;
            }

            return null;
        }
    }
}
