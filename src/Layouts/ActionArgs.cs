using System;

namespace Layouts
{
    /// <summary>
    /// The key of a screen or action: a 32-bit id, made from a name (FNV-1a hash of its characters) or
    /// given directly.
    /// </summary>
    public struct ActionArgs : IEquatable<ActionArgs>
    {
        public readonly uint Id;

        public ActionArgs(uint id)
        {
            Id = id;
        }

        public ActionArgs(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name ?? string.Empty)
                hash = (hash ^ c) * 16777619;
            Id = hash;
        }

        /// <summary>No screen: the options sub-screen id that opens the options' first page.</summary>
        public static readonly ActionArgs adH = new ActionArgs(0u);

        public static explicit operator ActionArgs(uint id) => new ActionArgs(id);
        public static explicit operator uint(ActionArgs args) => args.Id;
        public static bool operator ==(ActionArgs a, ActionArgs b) => a.Id == b.Id;
        public static bool operator !=(ActionArgs a, ActionArgs b) => a.Id != b.Id;
        public bool Equals(ActionArgs other) => Id == other.Id;
        public override bool Equals(object obj) => obj is ActionArgs other && Id == other.Id;
        public override int GetHashCode() => (int)Id;
        public override string ToString() => Id.ToString("x8");
    }
}
