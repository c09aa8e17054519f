namespace App.Chat
{
    /// <summary>
    /// The number scrambling of the message and save codec: values are stored and sent encoded
    /// and turned back on arrival. The scramble is an exclusive-or with a fixed key, so it is
    /// the same in every run and Decode undoes Encode.
    /// </summary>
    public static partial class Serializer2
    {
        private const int IntKey = 0x3A5C96E1;
        private const short ShortKey = 0x2D4B;

        public static int Encode(int value) => value ^ IntKey;
        public static int Decode(int value) => Encode(value);
        public static short Encode(short value) => (short)(value ^ ShortKey);
        public static short Decode(short value) => Encode(value);

        public static int A(int value) => Encode(value);
        public static int a(int value) => Decode(value);
        public static short A(short value) => Encode(value);
        public static short a(short value) => Decode(value);
        public static short EncodeId(short value) => Encode(value);
        public static short DecodeId(short value) => Decode(value);

        /// <summary>
        /// A message on its way: its type number (1 to 25, CardGroupCodes.GroupKind).
        /// </summary>
        public partial class Destination
        {
            public byte MessageType;
            public byte BEb => MessageType;
        }
    }
}
