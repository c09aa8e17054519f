using ProtoBuf;

namespace Engine
{
    // Each holder is a shared, mutable box around one value: code that keeps the same holder sees
    // every change made through it. Holders are persisted with protobuf inside settings, with the
    // value as member 1.
    [ProtoContract]
    public class BoolHolder
    {
        [ProtoMember(1)]
        public bool Value;

        public BoolHolder()
        {
        }

        public BoolHolder(bool value)
        {
            Value = value;
        }
    }

    [ProtoContract]
    public class SByteHolder
    {
        [ProtoMember(1)]
        public sbyte Value;

        public SByteHolder()
        {
        }

        public SByteHolder(sbyte value)
        {
            Value = value;
        }
    }

    [ProtoContract]
    public class ByteHolder
    {
        [ProtoMember(1)]
        public byte Value;

        public ByteHolder()
        {
        }

        public ByteHolder(byte value)
        {
            Value = value;
        }
    }

    [ProtoContract]
    public class ShortHolder
    {
        [ProtoMember(1)]
        public short Value;

        public ShortHolder()
        {
        }

        public ShortHolder(short value)
        {
            Value = value;
        }
    }

    [ProtoContract]
    public class UShortHolder
    {
        [ProtoMember(1)]
        public ushort Value;

        public UShortHolder()
        {
        }

        public UShortHolder(ushort value)
        {
            Value = value;
        }
    }

    [ProtoContract]
    public class IntHolder
    {
        [ProtoMember(1)]
        public int Value;

        public IntHolder()
        {
        }

        public IntHolder(int value)
        {
            Value = value;
        }

        public int A() => Value;
        public void A(int value) => Value = value;
    }

    [ProtoContract]
    public class UIntHolder
    {
        [ProtoMember(1)]
        public uint Value;

        public UIntHolder()
        {
        }

        public UIntHolder(uint value)
        {
            Value = value;
        }
    }

    [ProtoContract]
    public class LongHolder
    {
        [ProtoMember(1)]
        public long Value;

        public LongHolder()
        {
        }

        public LongHolder(long value)
        {
            Value = value;
        }
    }

    [ProtoContract]
    public class ULongHolder
    {
        [ProtoMember(1)]
        public ulong Value;

        public ULongHolder()
        {
        }

        public ULongHolder(ulong value)
        {
            Value = value;
        }
    }

    [ProtoContract]
    public class FloatHolder
    {
        [ProtoMember(1)]
        public float Value;

        public FloatHolder()
        {
        }

        public FloatHolder(float value)
        {
            Value = value;
        }

        public float Get() => Value;
    }

    [ProtoContract]
    public class StringHolder
    {
        [ProtoMember(1)]
        public string Value;

        public StringHolder()
        {
        }

        public StringHolder(string value)
        {
            Value = value;
        }
    }

    [ProtoContract]
    public class ColourRGBHolder
    {
        [ProtoMember(1)]
        public ColourRGB Value;

        public ColourRGBHolder()
        {
        }

        public ColourRGBHolder(ColourRGB value)
        {
            Value = value;
        }
    }

    [ProtoContract]
    public class DateTimeHolder
    {
        [ProtoMember(1)]
        public System.DateTime Value;

        public DateTimeHolder()
        {
        }

        public DateTimeHolder(System.DateTime value)
        {
            Value = value;
        }

        public void A(System.DateTime value) => Value = value;
    }
}
