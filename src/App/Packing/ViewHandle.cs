using System;
using System.IO;

namespace App.Packing
{
    /// <summary>
    /// A store of protobuf objects in files: each is written compressed and, in a keyed store,
    /// scrambled with the store's key (PayloadCodec.OpenSignedBytes), and read back the same way.
    /// </summary>
    public class ViewHandle
    {
        readonly string key;
        readonly bool keyed;

        public ViewHandle(string key, bool keyed)
        {
            this.key = key;
            this.keyed = keyed;
        }

        /// <summary>Whether the store can be used: a keyed store needs its key.</summary>
        public bool IsAvailable() => !keyed || !string.IsNullOrEmpty(key);
        public bool A() => IsAvailable();

        /// <summary>The stored form of data.</summary>
        public byte[] Seal(byte[] data) => keyed ? PayloadCodec.OpenSignedBytes(key, data) : PayloadCodec.CompressBytes(data);
        /// <summary>The data in a stored form; null when it can't be read.</summary>
        public byte[] Open(byte[] stored) => stored == null ? null : keyed ? PayloadCodec.InflateVerified(key, stored) : PayloadCodec.InflateBytes(stored);
        public byte[] a(byte[] stored) => Open(stored);

        /// <summary>Types without a protobuf contract (the profile file, whose extra data is any object) are stored as JSON.</summary>
        public byte[] Encode<T>(T value) where T : new() => Seal(Attribute.IsDefined(typeof(T), typeof(ProtoBuf.ProtoContractAttribute)) ? CoreHelpers.ProtoSerialize(value) : CoreHelpers.ToJsonBytes(value));
        public byte[] A<T>(T value) where T : new() => Encode(value);
        /// <summary>An object from its protobuf bytes (not a stored form).</summary>
        public static T Deserialize<T>(byte[] data, out bool ok) where T : new() => CoreHelpers.ProtoTryDeserialize<T>(data, out ok, false);
        public static T B<T>(byte[] data, out bool ok) where T : new() => Deserialize<T>(data, out ok);
        public T Decode<T>(byte[] stored, out bool ok) where T : new()
        {
            if (Attribute.IsDefined(typeof(T), typeof(ProtoBuf.ProtoContractAttribute)))
                return Deserialize<T>(Open(stored), out ok);
            byte[] json = Open(stored);
            T value = json == null ? default(T) : Newtonsoft.Json.JsonConvert.DeserializeObject<T>(CoreHelpers.FromUtf8Bytes(json));
            ok = value != null;
            return value;
        }
        public T A<T>(byte[] stored, out bool ok) where T : new() => Decode<T>(stored, out ok);

        /// <summary>The object in the file at path (under folder, when given); loaded is false when there is none.</summary>
        public T Load<T>(string folder, string path, out bool loaded) where T : new()
        {
            string file = folder == null ? path : Path.Combine(folder, path);
            loaded = false;
            return File.Exists(file) ? Decode<T>(ResourceBinder.LoadBytes(file), out loaded) : default(T);
        }
        public T A<T>(string folder, string path, out bool loaded) where T : new() => Load<T>(folder, path, out loaded);
        public T Load<T>(string path) where T : new() => Load<T>(null, path, out _);
        public T B<T>(string path) where T : new() => Load<T>(path);
        /// <summary>
        /// Reads a fixed-layout file (the old edition's): a 16-byte header, then the struct's bytes.
        /// False when the file can't be read or is too short.
        /// </summary>
        public bool LoadStruct<T>(string path, ref T value) where T : struct
        {
            byte[] data = ResourceBinder.LoadBytes(path);
            return data != null && CoreHelpers.TryFillStruct(data, ref value, 16);
        }
        public bool A<T>(string path, ref T value) where T : struct => LoadStruct(path, ref value);

        public bool Save<T>(string folder, string path, T value) where T : new()
        {
            byte[] data = Encode(value);
            string file = folder == null ? path : Path.Combine(folder, path);
            return data != null && ResourceBinder.SaveBytes(file, data);
        }
        public bool a<T>(string folder, string path, T value) where T : new() => Save(folder, path, value);
        public bool a<T>(string path, T value) where T : new() => Save(null, path, value);
    }
}
