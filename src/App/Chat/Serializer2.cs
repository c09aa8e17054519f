using System;
using System.IO;
using App.Packing;

namespace App.Chat
{
    /// <summary>
    /// The message codec of the game: a message is its type number (CardGroupCodes.GroupKind) and
    /// its body, a protobuf image of the message object. A message without fields still carries a
    /// one-byte body, so an empty body always means a damaged message.
    /// </summary>
    public static partial class Serializer2
    {
        /// <summary>
        /// The body sent for a message without fields.
        /// </summary>
        private static readonly byte[] NoFields = new byte[] { 0 };

        /// <summary>
        /// Which members go into a body. Every message type is a protobuf contract, so all modes
        /// write the contract's members.
        /// </summary>
        public enum FastFieldMode : byte
        {
            None = 0,
            PublicFields = 1,
            Properties = 2,
            AllPublicFields = 3
        }

        /// <summary>
        /// The kind of an online game.
        /// </summary>
        public enum GameType : byte
        {
            None = 0,
            Competitive = 1,
            Casual = 2,
            Private = 3
        }

        /// <summary>
        /// The part of the online match that ended a connection.
        /// </summary>
        public enum DisconnectArea : sbyte
        {
            Lobby = 0,
            MatchSetup = 1,
            Match = 2
        }

        /// <summary>
        /// One message: its type and its body.
        /// </summary>
        public partial class Destination
        {
            public byte[] Payload;

            public Destination()
            {
            }

            public Destination(byte messageType, byte[] payload)
            {
                MessageType = messageType;
                Payload = payload;
            }
        }

        /// <summary>
        /// A player of the online service: user id and name.
        /// </summary>
        public class PlayerId
        {
            public ushort UserId;
            public string Name;
        }

        /// <summary>
        /// A pair of codes sent about a player (for example a rating and its change).
        /// </summary>
        public class Notice
        {
            public ushort Bdx;
            public ushort BdY;

            /// <summary>
            /// With strict both codes must match, otherwise only the first.
            /// </summary>
            public bool Matches(Notice other, bool strict)
            {
                return other != null && Bdx == other.Bdx && (!strict || BdY == other.BdY);
            }
            public bool A(Notice other, bool strict) => Matches(other, strict);
        }

        /// <summary>
        /// The reason a player left: where it happened and the reason code.
        /// </summary>
        public class X
        {
            public DisconnectArea Area;
            public sbyte Reason;

            public X(DisconnectArea area, sbyte reason)
            {
                Area = area;
                Reason = reason;
            }
        }

        /// <summary>
        /// The body of a message: the protobuf image of msg, or the one-byte body of a message
        /// without fields (msg null).
        /// </summary>
        public static byte[] ToBytes<T>(T msg)
        {
            if (msg == null)
            {
                return NoFields;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(stream, msg);
                return stream.Length == 0 ? NoFields : stream.ToArray();
            }
        }

        public static Destination Serialize<T>(T msg, byte messageType, FastFieldMode mode)
        {
            try
            {
                return new Destination(messageType, ToBytes(msg));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, null);
                return null;
            }
        }
        public static Destination A<T>(T msg, byte messageType, FastFieldMode mode) => Serialize(msg, messageType, mode);

        /// <summary>
        /// True for a missing or empty body.
        /// </summary>
        public static bool IsEmpty(byte[] body)
        {
            return body == null || body.Length == 0;
        }
        public static bool B(byte[] body) => IsEmpty(body);

        /// <summary>
        /// The message read from a body; ok is false (and the default returned) when the body is
        /// empty or does not decode.
        /// </summary>
        public static T TryDeserialize<T>(byte[] body, out bool ok)
        {
            ok = false;
            if (IsEmpty(body))
            {
                return default(T);
            }
            try
            {
                // The one-byte body of a message without fields reads as a message of defaults.
                bool noFields = body.Length == 1 && body[0] == 0;
                using (MemoryStream stream = noFields ? new MemoryStream() : new MemoryStream(body))
                {
                    T msg = ProtoBuf.Serializer.Deserialize<T>(stream);
                    ok = msg != null;
                    return msg;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, null);
                return default(T);
            }
        }

        public static T Deserialize<T>(byte[] body) where T : class
        {
            return TryDeserialize<T>(body, out _);
        }
        public static T a<T>(byte[] body) where T : class => Deserialize<T>(body);
    }
}
