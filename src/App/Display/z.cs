using System.Collections.Generic;
using App.Packing;
using Engine;
using Layouts;
using Microsoft.Xna.Framework;
using ProtoBuf;

namespace App.Display
{
    /// <summary>
    /// The player's achievements (StatsScreen's table): rows with four thresholds each, whose values
    /// a fill callback sets. A value reaching a threshold the row had not reached before shows a
    /// notice over the table for a few seconds (when notices are on). The levels reached are kept in
    /// a file through the view's storage.
    /// </summary>
    public class z
    {
        public enum cmy { Achievements, BKU = Achievements }

        /// <summary>Sets the rows' values; done is false when it could not.</summary>
        public delegate void cnd(out bool done);
        /// <summary>Hands the achievements to the platform.</summary>
        public delegate void cne();

        /// <summary>One achievement.</summary>
        public class cmz
        {
            public ActionArgs Id;
            public long[] Thresholds;
            public bool Hidden;
            public int Default;
            public int Max;
            public string Tag;
            public string Icon;
            public string Title;
            public string Subtitle;
            public string Description;
            public long Value;
            /// <summary>How many thresholds the value has reached (0 to 4).</summary>
            public int Level;
            internal z Owner;

            /// <summary>Sets the value; reaching a higher level than before shows a notice.</summary>
            public void SetValue(long value)
            {
                Value = Max >= 0 ? System.Math.Min(value, Max) : value;
                int level = 0;
                while (level < Thresholds.Length && Value >= Thresholds[level])
                    level++;
                if (level > Level)
                {
                    Level = level;
                    Owner?.Notify(this);
                }
            }
            public void A(long value) => SetValue(value);
        }

        [ProtoContract]
        public class SavedLevels
        {
            [ProtoMember(1)] public float Version;
            [ProtoMember(2)] public List<uint> Ids = new List<uint>();
            [ProtoMember(3)] public List<int> Levels = new List<int>();
        }

        private const double NoticeSeconds = 3d;

        private readonly DeviceProfile device;
        private readonly ViewHandle storage;
        private readonly bool showNotices;
        private readonly cmy kind;
        private readonly List<cmz> rows = new List<cmz>();
        private readonly Dictionary<ActionArgs, cmz> byId = new Dictionary<ActionArgs, cmz>();
        private readonly Queue<cmz> notices = new Queue<cmz>();
        private cmz shown;
        private double shownUntil;
        private bool hidden;
        private bool adding;
        private float volume = 1f;
        private SoundBank sounds;
        private cnd fill;
        private cne export;

        public z(DeviceProfile device, ViewHandle storage, string folder, bool showNotices, SoundBank sounds, cmy kind)
        {
            this.device = device;
            this.storage = storage;
            this.showNotices = showNotices;
            this.sounds = sounds;
            this.kind = kind;
        }

        /// <summary>Drops every row (before they are added again).</summary>
        public void Clear()
        {
            rows.Clear();
            byId.Clear();
            notices.Clear();
            shown = null;
            adding = true;
        }
        public void e() => Clear();

        /// <summary>Adds a row: its id, its four thresholds and its texts.</summary>
        public void AddRow(ActionArgs id, long first, long second, long third, long fourth, bool hiddenRow, int defaultValue, int max, string tag, string icon, string title, string subtitle, string description)
        {
            cmz row = new cmz { Id = id, Thresholds = new[] { first, second, third, fourth }, Hidden = hiddenRow, Default = defaultValue, Max = max, Tag = tag, Icon = icon, Title = title, Subtitle = subtitle, Description = description, Value = defaultValue, Owner = this };
            rows.Add(row);
            byId[id] = row;
        }
        public void A(ActionArgs id, long first, long second, long third, long fourth, bool hiddenRow, int defaultValue, int max, string tag, string icon, string title, string subtitle, string description)
            => AddRow(id, first, second, third, fourth, hiddenRow, defaultValue, max, tag, icon, title, subtitle, description);

        /// <summary>The rows are all added: values set from now on may show notices.</summary>
        public void EndRows() => adding = false;
        public void b() => EndRows();

        public int GetRowCount() => rows.Count;
        public int c() => GetRowCount();

        /// <summary>The row under the id; null (logged when log is set) when there is none.</summary>
        public cmz GetRow(ActionArgs id, bool log)
        {
            if (byId.TryGetValue(id, out cmz row))
                return row;
            if (log)
                Logger.L(null);
            return null;
        }
        public cmz A(ActionArgs id, bool log) => GetRow(id, log);

        public void SetVolume(float value) => volume = value;
        public void A(float value) => SetVolume(value);

        public void SetSounds(SoundBank bank) => sounds = bank;
        public void A(SoundBank bank) => SetSounds(bank);

        public void SetFillHandler(cnd handler) => fill = handler;
        public void A(cnd handler) => SetFillHandler(handler);

        public void SetExportHandler(cne handler) => export = handler;
        public void A(cne handler) => SetExportHandler(handler);

        /// <summary>Has the fill callback set the rows' values; notices show again. False when it could not.</summary>
        public bool Refresh()
        {
            hidden = false;
            if (fill == null)
                return false;
            fill(out bool done);
            return done;
        }
        public bool d() => Refresh();

        /// <summary>No notices are shown until the next Refresh.</summary>
        public void Hide()
        {
            hidden = true;
            shown = null;
        }
        public void F() => Hide();

        /// <summary>Drops the notices and the sounds (when the content goes).</summary>
        public void Release()
        {
            Hide();
            notices.Clear();
            sounds = null;
        }
        public void f() => Release();

        /// <summary>Reads the levels reached from the file (written by Save with the same version).</summary>
        public bool Load(float version, string path, bool log)
        {
            SavedLevels saved = storage.Decode<SavedLevels>(ResourceBinder.LoadBytes(path), out bool ok);
            if (!ok || saved == null || saved.Version != version)
            {
                if (log)
                    Logger.h(path);
                return false;
            }
            for (int i = 0; i < saved.Ids.Count && i < saved.Levels.Count; i++)
                if (byId.TryGetValue(new ActionArgs(saved.Ids[i]), out cmz row))
                    row.Level = saved.Levels[i];
            return true;
        }
        public bool a(float version, string path, bool log) => Load(version, path, log);

        /// <summary>Writes the levels reached.</summary>
        public bool Save(float version, string path, bool log)
        {
            SavedLevels saved = new SavedLevels { Version = version };
            foreach (cmz row in rows)
            {
                saved.Ids.Add(row.Id.Id);
                saved.Levels.Add(row.Level);
            }
            bool written = ResourceBinder.SaveBytes(path, storage.Encode(saved));
            if (!written && log)
                Logger.h(path);
            return written;
        }
        public bool A(float version, string path, bool log) => Save(version, path, log);

        internal void Notify(cmz row)
        {
            if (!adding && showNotices && !row.Hidden)
                notices.Enqueue(row);
        }

        /// <summary>Once a frame: the notice shown goes after its time and the next one comes (with the row's sound).</summary>
        public void Update()
        {
            if (hidden)
                return;
            if (shown != null && device.yl < shownUntil)
                return;
            shown = notices.Count > 0 ? notices.Dequeue() : null;
            if (shown == null)
                return;
            shownUntil = device.yl + NoticeSeconds;
            sounds?.Get(shown.Tag)?.Play(volume, 0f, 0f);
        }
        public void G() => Update();

        /// <summary>Draws the notice shown: a bar at the top of the canvas with the achievement's title.</summary>
        public void Draw()
        {
            if (hidden || shown == null || device.Yo == null)
                return;
            Dimension bar = new Dimension(170f, 10f, 300f, 40f);
            device.Yo.DrawRectangle(in bar, new Color(0f, 0f, 0f, 0.7f));
            device.YN.DrawSimpleText2D(bar.X + 10f, bar.Y + 8f, Font.Palette.Left, Font.Alignment.Top, new TextLine(shown.Title), false);
        }
        public void g() => Draw();
    }
}
