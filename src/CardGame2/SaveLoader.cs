/*
 * Loads a match-history save from the older edition and converts it into the current MatchHistory
 * types. LoadFile reads the bytes for a path through the ViewHandle and hands them to Deserialize.
 * Deserialize decodes them into a SaveFile and keeps it only when FloatUtil.A accepts its version.
 * SaveFile.ToSettings then walks the games and players, calling SavedGame.ToGame and
 * SavedPlayer.ToPlayer for each one. Every stage returns null rather than throwing when its input
 * is missing or invalid.
 */
using System;

namespace CardGame2
{
    /// <summary>
    /// Converts saved match history from the older edition into the current MatchHistory records,
    /// rejecting files whose version differs from RequiredVersion. The older file is read like the
    /// current one (ViewHandle: inflated protobuf); its members are numbered in declaration order.
    /// </summary>
    static class SaveLoader
    {
        public const float RequiredVersion = 2.2f;

        /// <summary>
        /// Returns null when ResourceBinder.h rejects the path or reader.a yields no bytes;
        /// otherwise returns the result of Deserialize.
        /// </summary>
        internal static SaveFile LoadFile(App.Packing.ViewHandle reader, string path)
        {
            if (!App.Packing.ResourceBinder.h(path, false))
                return null;

            byte[] data = reader.a(App.Packing.ResourceBinder.H(path));
            if (data == null)
                return null;

            return Deserialize(data);
        }

        /// <summary>
        /// Null data, a failed or empty decode, or a version not accepted against 2.2 all give
        /// null; the mismatch message carries both versions.
        /// </summary>
        internal static SaveFile Deserialize(byte[] data)
        {
            if (data == null)
            {
                App.Packing.Logger.n(null);
                return null;
            }

            bool ok;
            SaveFile file = App.Packing.ViewHandle.B<SaveFile>(data, out ok);
            if (!ok || file == null)
                return null;

            if (!App.Packing.FloatUtil.A(file.Version, RequiredVersion))
            {
                App.Packing.Logger.h(string.Format(StringResources.StringTable.BfF(), file.Version, RequiredVersion));
                return null;
            }

            return file;
        }

        #region Read

        [ProtoBuf.ProtoContract]
        public class SaveFile
        {
            [ProtoBuf.ProtoMember(1)]
            public float Version;

            [ProtoBuf.ProtoMember(2)]
            public SavedGame[] SGames;
            [ProtoBuf.ProtoMember(3)]
            public string User;

            [ProtoBuf.ProtoMember(4)]
            public App.Chat.SaveManager.SaveData CabinetFileData;

            /// <summary>
            /// Version and User carry over directly. Games gets one slot per stored game in the
            /// same order, and a slot is null where ToGame rejected that game. Without SGames,
            /// Games is left unset, and the cabinet profile is copied through the SaveData
            /// constructor only when present.
            /// </summary>
            public static MatchHistory.SaveData ToSettings(SaveFile gp)
            {
                if (gp == null)
                {
                    App.Packing.Logger.K(null);
                    return null;
                }

                MatchHistory.SaveData reply = new MatchHistory.SaveData
                {
                    Version=gp.Version,
                    Label=gp.User
                };
                if (gp.SGames != null)
                {
                    reply.Games=new MatchHistory.GameRecord[gp.SGames.Length];
                    for (var i = 0; i<reply.Games.Length; i++)
                    {
                        reply.Games[i]=SavedGame.ToGame(gp.SGames[i]);
                    }
                }
                if(gp.CabinetFileData!=null)
                {
                    App.Packing.Logger.M(null);
                    reply.Profile=new App.Chat.SaveManager.SaveData(gp.CabinetFileData);
                }

                return reply;
            }
        }

        /// <summary>
        /// One stored game; Date holds a packed date and GroupCode's letters become Stats cells.
        /// </summary>
        [ProtoBuf.ProtoContract]
        public class SavedGame
        {
            [ProtoBuf.ProtoMember(1)]
            public int Date;
            [ProtoBuf.ProtoMember(2)]
            public int GameType;
            [ProtoBuf.ProtoMember(3)]
            public int PlayerCount;
            [ProtoBuf.ProtoMember(4)]
            public int Flags;
            [ProtoBuf.ProtoMember(5)]
            public int HandsPlayed;
            [ProtoBuf.ProtoMember(6)]
            public string GroupCode;
            [ProtoBuf.ProtoMember(7)]
            public SavedPlayer[] Players;

            /// <summary>
            /// Date packs the year, month and day as year × 416 + month × 32 + day. For example,
            /// 832111 divided by 416 gives year 2000 with remainder 111, and 111 divided by 32
            /// gives month 3 with day 15.
            /// </summary>
            internal static MatchHistory.GameRecord ToGame(SavedGame gp)
            {
                if (gp == null)
                {
                    App.Packing.Logger.K(null);
                    return null;
                }

                MatchHistory.GameRecord reply = new MatchHistory.GameRecord();
                var date = gp.Date;
                reply.Date.Year=date/416;
                date-=reply.Date.Year*416;
                reply.Date.Month=(sbyte)(date/32);
                date-=reply.Date.Month*32;
                reply.Date.Day=(sbyte)date;
                reply.Type=(MatchHistory.GameType)(sbyte)gp.GameType;
                reply.FocusIndex=(sbyte)gp.Flags;
                reply.Turns=(short)gp.HandsPlayed;
                // Each of the first eight group-code characters is stored as its offset from 'A',
                // so 'C' becomes 2; a null or shorter code leaves Stats untouched.
                if(gp.GroupCode?.Length>=8)
                {
                    reply.Stats.Cell1=(sbyte)(gp.GroupCode[0]-65);
                    reply.Stats.Cell2=(sbyte)(gp.GroupCode[1]-65);
                    reply.Stats.Cell3=(sbyte)(gp.GroupCode[2]-65);
                    reply.Stats.Cell4=(sbyte)(gp.GroupCode[3]-65);
                    reply.Stats.Cell5=(sbyte)(gp.GroupCode[4]-65);
                    reply.Stats.Cell6=(sbyte)(gp.GroupCode[5]-65);
                    reply.Stats.Cell8=(sbyte)(gp.GroupCode[6]-65);
                    reply.Stats.Cell9=(sbyte)(gp.GroupCode[7]-65);
                }
                // A game with no player array, a count outside 0..5, or fewer players than the
                // count is rejected as a whole; players past the count are ignored.
                if (gp.Players == null)
                {
                    App.Packing.Logger.h(StringResources.StringTable.bkd());
                    return null;
                }
                if(gp.PlayerCount<0||gp.PlayerCount>5)
                {
                    App.Packing.Logger.h(StringResources.StringTable.GetString107()+gp.PlayerCount.ToString());
                    return null;
                }
                if(gp.Players.Length<gp.PlayerCount)
                {
                    App.Packing.Logger.h(StringResources.StringTable.bkE());
                    return null;
                }
                reply.Players=new MatchHistory.PlayerRecord[gp.PlayerCount];
                for (sbyte i = 0; i<reply.Players.Length; i++)
                    reply.Players[i]=SavedPlayer.ToPlayer(gp.Players[i]);

                return reply;
            }
        }

        [ProtoBuf.ProtoContract]
        public class SavedPlayer
        {
            [ProtoBuf.ProtoMember(1)]
            public int Position;
            [ProtoBuf.ProtoMember(2)]
            public int AiLevel;
            [ProtoBuf.ProtoMember(3)]
            public string UserName;
            [ProtoBuf.ProtoMember(4)]
            public int UID; // user id
            [ProtoBuf.ProtoMember(5)]
            public int Score;
            [ProtoBuf.ProtoMember(6)]
            public int ShootMoon;

            /// <summary>
            /// Every field is narrowed with a plain cast, which keeps only the low bits in C#'s
            /// default unchecked context: a UID of 70000 becomes 4464, and a Score of 40000 becomes
            /// −25536.
            /// </summary>
            internal static MatchHistory.PlayerRecord ToPlayer(SavedPlayer gp)
            {
                if (gp == null)
                {
                    App.Packing.Logger.K(null);
                    return null;
                }

                return new MatchHistory.PlayerRecord
                {
                    Seat=(sbyte)gp.Position,
                    Team=(sbyte)gp.AiLevel,
                    Name=gp.UserName,
                    Id=(ushort)gp.UID,
                    Score=(short)gp.Score,
                    Hits=(byte)gp.ShootMoon,
                };
            }
        }

        #endregion
    }
}
