using System;
using App.Packing;
using CardGame;
using Engine;
using Layouts;
using ProtoBuf;
using StringResources;

namespace App.Display
{
    /// <summary>
    /// The application module: the settings kept between runs (Tn: the last profile, the language,
    /// sound and music; a file in the data folder, written through the module's store), the
    /// window the host opens (D), the notice shown once after the game was updated, and leaving.
    /// </summary>
    public class SoundInfo
    {
        /// <summary>How the module is set up (MainScreen.initContent).</summary>
        public struct RenderOptions
        {
            /// <summary>The advert's kind and place (ad).</summary>
            public ad.coy BQD;
            public ad.coz BQd;
            /// <summary>The game's version.</summary>
            public float BQE;
            /// <summary>The settings' version: a settings file of another version is not read.</summary>
            public float BQe;
            /// <summary>The settings file's name in the data folder.</summary>
            public string BQF;
            /// <summary>The window can be resized.</summary>
            public bool BQi;
            /// <summary>Alt+Enter toggles full screen.</summary>
            public bool BQj;
        }

        /// <summary>The settings kept between runs.</summary>
        [ProtoContract]
        public struct ResolutionSettings
        {
            [ProtoMember(1)] public float SettingsVersion;
            /// <summary>The game version that last ran.</summary>
            [ProtoMember(2)] public float GameVersion;
            [ProtoMember(3)] public string LastUserLoaded;
            [ProtoMember(4)] public string LanguageName;
            [ProtoMember(5)] public bool LanguageWasSet;
            [ProtoMember(6)] public bool SoundOn;
            [ProtoMember(7)] public bool MenuSoundsOn;
            [ProtoMember(8)] public float? MenuSoundsVolume;
            [ProtoMember(9)] public float MenuMusicVolume;
            [ProtoMember(10)] public float GameMusicVolume;
            [ProtoMember(11)] public bool PlayMusicWhenInactive;
            /// <summary>1 just after the player registered online, 2 once the table has taken note.</summary>
            [ProtoMember(12)] public sbyte JustRegistered;
            /// <summary>When a newer version was last asked for (MinValue: ask at the next start).</summary>
            [ProtoMember(13)] public DateTimeHolder LastVersionCheckDate;
            [ProtoMember(14)] public DateTime LastPlayed;
            /// <summary>The quality of the table's background textures (ZoomController.SetQuality).</summary>
            [ProtoMember(15)] public int BoardTexQuality;
        }

        public ResolutionSettings Tn;
        public RenderOptions Options;
        /// <summary>The advert settings of the running game.</summary>
        public ad.Request TO;
        readonly DeviceProfile device;
        readonly ViewHandle storage;

        /// <param name="talk">The speech-bubble dispatcher; the module itself has no use for it.</param>
        public SoundInfo(DeviceProfile device, ViewHandle storage, bh talk)
        {
            this.device = device;
            this.storage = storage;
        }

        public void Configure(in RenderOptions options)
        {
            Options = options;
            TO = new ad.Request { Kind = options.BQD, Placement = options.BQd };
        }
        public void A(in RenderOptions options) => Configure(in options);

        /// <summary>Reads the settings; without a file of this settings version they are the defaults.</summary>
        public void Load()
        {
            ResolutionSettings read = storage.Load<ResolutionSettings>(AppEnvironment.DataRoot, Options.BQF, out bool loaded);
            if (loaded && read.SettingsVersion == Options.BQe)
            {
                Tn = read;
                Tn.LastVersionCheckDate ??= new DateTimeHolder(DateTime.MinValue);
                return;
            }
            Tn = new ResolutionSettings { SettingsVersion = Options.BQe, GameVersion = Options.BQE, SoundOn = true, MenuSoundsOn = true, MenuMusicVolume = 1f, GameMusicVolume = 1f, LastVersionCheckDate = new DateTimeHolder(DateTime.MinValue) };
        }
        public void b() => Load();

        public bool Save(bool logFailure)
        {
            bool saved = ResourceBinder.CreateDirectory(AppEnvironment.DataRoot, logFailure) && storage.Save(AppEnvironment.DataRoot, Options.BQF, Tn);
            if (!saved && logFailure)
                Logger.Error("settings not saved: " + Options.BQF);
            return saved;
        }
        public bool a(bool logFailure) => Save(logFailure);

        /// <summary>Sets (null: clears) the profile loaded at the next start.</summary>
        public void SetLastUser(string name, bool save, bool logFailure)
        {
            Tn.LastUserLoaded = name;
            if (save)
                Save(logFailure);
        }
        public void A(string name, bool save, bool logFailure) => SetLastUser(name, save, logFailure);

        public void MarkPlayed() => Tn.LastPlayed = DateTime.Now;
        public void f() => MarkPlayed();

        /// <summary>
        /// Asks for a newer version when a day has passed since the last time (force: now). This
        /// build has no update service to ask, so only the time of the check is kept.
        /// </summary>
        public void CheckForUpdate(bool force)
        {
            if (force || DateTime.Now - Tn.LastVersionCheckDate.Value > TimeSpan.FromDays(1))
                Tn.LastVersionCheckDate.A(DateTime.Now);
        }
        public void A(bool force) => CheckForUpdate(force);

        /// <summary>The game was updated since it last ran: the notice is still to be shown.</summary>
        public bool HasUpdateNotice() => Tn.GameVersion < Options.BQE;
        public bool d() => HasUpdateNotice();
        /// <summary>Shows the notice of the update over view, once.</summary>
        public void ShowUpdateNotice(PageRequest view)
        {
            view.Ask(StringTable.GetString105(), StringTable.GetString108(), null);
            Tn.GameVersion = Options.BQE;
            Save(false);
        }
        public void A(PageRequest view) => ShowUpdateNotice(view);

        /// <summary>The window the host opens.</summary>
        public DeviceProfile.StartupSettings GetStartupSettings() => new DeviceProfile.StartupSettings { AllowResizing = Options.BQi, AllowToggle = Options.BQj };
        public DeviceProfile.StartupSettings D() => GetStartupSettings();

        /// <summary>Leaves the game (the host's back request at the top): saves the settings and quits.</summary>
        public void Exit()
        {
            Save(false);
            SettingsDialog.Quit(device, 0);
        }
        public void g() => Exit();
    }
}
