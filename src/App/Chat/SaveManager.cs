using System;
using System.Collections.Generic;
using App.Packing;
using Layouts;

namespace App.Chat
{
    /// <summary>
    /// The profile's cabinet: the entries (awards) the player has collected, kept in a file of
    /// the profile and carried along when the match history is exported or imported.
    /// </summary>
    public class SaveManager
    {
        [ProtoBuf.ProtoContract]
        public class SaveEntry
        {
            [ProtoBuf.ProtoMember(1)]
            public string Id;
            [ProtoBuf.ProtoMember(2)]
            public int Count;
            [ProtoBuf.ProtoMember(3)]
            public DateTime Date;
        }

        /// <summary>The cabinet's entries; also the Profile block of an exported match history (MatchHistory.SaveData, protobuf).</summary>
        [ProtoBuf.ProtoContract]
        public class SaveData
        {
            [ProtoBuf.ProtoMember(1)]
            public List<SaveEntry> Entries = new List<SaveEntry>();

            public SaveData()
            {
            }

            public SaveData(SaveData source)
            {
                if (source?.Entries == null)
                {
                    Logger.ReportNull(null);
                    return;
                }
                foreach (SaveEntry entry in source.Entries)
                {
                    Entries.Add(new SaveEntry { Id = entry.Id, Count = entry.Count, Date = entry.Date });
                }
            }
        }

        private static DeviceProfile defaultDevice;
        private static object defaultView;

        private readonly DeviceProfile device;
        private readonly object view;
        private readonly string folder;
        private readonly string fileName;
        private SaveData data = new SaveData();

        /// <summary>
        /// The program's device and storage, used by cabinets made without their own.
        /// </summary>
        public static void Initialize(DeviceProfile device, object view, UserFileManager files)
        {
            defaultDevice = device;
            defaultView = view;
        }

        public SaveManager(DeviceProfile device, object view, string folder, string fileName)
        {
            this.device = device ?? defaultDevice;
            this.view = view ?? defaultView;
            this.folder = folder;
            this.fileName = fileName;
        }

        /// <summary>
        /// Reads the cabinet; without a file it starts empty.
        /// </summary>
        public bool Load()
        {
            SaveData read = ResourceBinder.LoadJson<SaveData>(folder, fileName, out bool loaded, false);
            data = loaded && read?.Entries != null ? read : new SaveData();
            return loaded;
        }

        public bool Save()
        {
            ResourceBinder.CreateDirectory(folder, false);
            return ResourceBinder.SaveJson(folder, fileName, data);
        }

        public SaveData GetData() => data;

        public void SetData(SaveData value)
        {
            data = new SaveData(value);
        }
    }
}
