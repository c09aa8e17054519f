using System;
using App.Chat;
using App.Packing;
using CardGame;
using Newtonsoft.Json;
using StringResources;

namespace CardGame2
{
    /// <summary>
    /// The table settings of a profile (did), kept in a file beside the profile, and the extra
    /// data the profile file itself carries (UserExtraData).
    /// </summary>
    public class RoundContext
    {
        /// <summary>
        /// The files of the table settings.
        /// </summary>
        public enum D : sbyte
        {
            btz
        }

        /// <summary>
        /// How the screen orientation is held: free, or locked one way (bTG) or the other (bTg).
        /// </summary>
        public enum dhz : sbyte
        {
            None,
            bTG,
            bTg
        }

        /// <summary>
        /// Carried in the profile file; stamped each time the profile is saved.
        /// </summary>
        public class UserExtraData
        {
            public DateTime LastSaved;

            public void Touch()
            {
                LastSaved = DateTime.UtcNow;
            }
            public void A() => Touch();
        }

        /// <summary>
        /// The preset and the statistics views chosen last.
        /// </summary>
        public class PresetData
        {
            public sbyte Index;
            public sbyte bTy;
            public string btc;
            public bool btD;
            public sbyte bTz;
            public sbyte bTZ;
            public sbyte btA;
            public sbyte bta;
            public sbyte btB;
            public sbyte btb;
            public sbyte btC;
        }

        /// <summary>
        /// The saved-games list: the file played last, the hand it was played to, the filter.
        /// </summary>
        public class SaveListSettings
        {
            public string lastFile;
            public int lastRound;
            public sbyte gType;
        }

        /// <summary>
        /// The display and sound options of the table.
        /// </summary>
        public class dia
        {
            public sbyte bTH;
            public bool bTh;
            public float bTI;
            public bool bTi;
            public float bTJ = 1f;
            public short bTj;
            public float bTK;
            public float bTk;
            /// <summary>
            /// The HUD shows the game time.
            /// </summary>
            public bool bTL;
            public bool bTl;
            public sbyte bTM;
            /// <summary>
            /// The HUD hides itself while the table plays.
            /// </summary>
            public bool bTm;
            public float bTn = 1f;
            /// <summary>
            /// The hand's result panel stays shown.
            /// </summary>
            public bool bTN;
            public sbyte bTO;
            public sbyte bTo;
            public sbyte bTP;
            public sbyte bTp;
            public bool bTQ;
            public float bTq;
            public Engine.IntHolder bTr;
            public sbyte bTS;
            public bool bTs;
            /// <summary>
            /// Touch play: 0 a tap plays, 1 a tap arms the card, 2 a tap on another card only
            /// selects it.
            /// </summary>
            public sbyte bTT;
            public dhz bTt;
            public float bTU = 1f;
            public float bTu = 1f;
            public bool bTV;
            public bool bTv = true;
            public float bTW = 1f;
            public bool bTx;

            [JsonIgnore]
            public sbyte TapMode => bTT;
        }

        /// <summary>
        /// The table settings of a profile.
        /// </summary>
        public class did
        {
            public float btT = SettingsVersion;
            public uint btt;
            public RecordSet.ByteBlock btU;
            public RecordSet.SampleBuffer btu = new RecordSet.SampleBuffer();
            public App.Display.MainMenuScreen.Options btV;
            public App.Display.OverlayController.CameraOptions btv = new App.Display.OverlayController.CameraOptions();
            public App.Display.SceneLighting.Options btW = new App.Display.SceneLighting.Options();
            public ZoomController.SetsOptions btw = new ZoomController.SetsOptions();
            public App.Display.CardPresenter.DecksOptions btX = new App.Display.CardPresenter.DecksOptions();
            public dia btx = new dia();
            public PresetData btY = new PresetData();
            public IdleTracker.Options bty = new IdleTracker.Options();
            public RecordSet.State2 btZ = new RecordSet.State2();
            public SaveListSettings settings = new SaveListSettings();
            /// <summary>The rules the player edited (PresetDialog's draft), as protobuf bytes.</summary>
            public byte[] CustomRules;

            public did()
            {
                PresetTable.Reset(ref btU);
            }

            [JsonIgnore]
            public PresetData Preset => btY;
            [JsonIgnore]
            public dia Options => btx;
        }

        public const float SettingsVersion = 2.84f;

        private readonly TableController table;
        private readonly SaveSlot slot;
        private did data;

        public RoundContext(TableController table, SaveSlot slot)
        {
            this.table = table;
            this.slot = slot;
        }

        public did GetData() => data;
        public did A() => GetData();
        public did GetSettings() => GetData();

        /// <summary>
        /// Reads the profile's settings; fresh (or no readable file) starts from the defaults,
        /// reset drops the file's values.
        /// </summary>
        public void Load(bool fresh, bool reset)
        {
            data = null;
            string path = GetPath();
            if (!fresh && !reset && CardUtil.a(path) && ResourceBinder.FileExists(path, false))
            {
                data = ResourceBinder.LoadJson<did>(null, path, out bool loaded, false);
                if (!loaded)
                {
                    data = null;
                }
            }
            if (data == null)
            {
                data = new did();
            }
            if (!PresetTable.IsValid(data.btU))
            {
                PresetTable.Reset(ref data.btU);
            }
            data.btT = SettingsVersion;
        }
        public void A(bool fresh, bool reset) => Load(fresh, reset);

        /// <summary>
        /// The extra data of the profile; with create a missing one is made.
        /// </summary>
        public UserExtraData GetExtraData(bool create)
        {
            if (slot == null)
            {
                return null;
            }
            if (slot.extraData is UserExtraData extra)
            {
                return extra;
            }
            if (!create && slot.extraData != null)
            {
                Logger.Warn(null);
            }
            slot.extraData = new UserExtraData();
            return (UserExtraData)slot.extraData;
        }
        public UserExtraData A(bool create) => GetExtraData(create);

        public bool Save()
        {
            return data != null && Save(GetPath(), data);
        }
        public bool c() => Save();
        public bool Save(bool log)
        {
            bool saved = Save();
            if (!saved && log)
                Logger.h(GetPath());
            return saved;
        }

        /// <summary>Reads the profile's settings from its file again (dropping the changes since).</summary>
        public void Reload() => Load(false, false);

        private string GetPath() => slot?.ResolvePath(GetFileName(D.btz));

        public static string GetFileName(D kind)
        {
            return StringTable.bKy();
        }
        public static string A(D kind) => GetFileName(kind);

        public static bool Save(string path, did settings)
        {
            if (CardUtil.A(path) || settings == null)
            {
                Logger.ReportNull(null);
                return false;
            }
            return ResourceBinder.SaveJson(null, path, settings);
        }
        public static bool A(string path, did settings) => Save(path, settings);
    }
}
