/*
 * Describes one item as a protobuf-net message in which six scalar fields are optional and perk
 * numbers form a repeated list. Each optional scalar has a nullable backing field and a matching
 * Specified flag. Reading an unset scalar yields 0, so callers check the flag when absence and
 * zero must differ.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Item")]
    public partial class Item : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The getter maps a null backing value to 0 and the setter always marks the field present;
        /// for example assigning 0 still turns transient_idSpecified true, while a fresh Item
        /// reports false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"transient_id")]
        public uint transient_id { get { return __pbn__transient_id ?? 0; } set { __pbn__transient_id = value; } }
        /// <summary>
        /// Setting false clears the value; setting true keeps an existing value such as 7 and only
        /// turns null into 0.
        /// </summary>
        public bool transient_idSpecified { get { return __pbn__transient_id != null; } set { if (!value) __pbn__transient_id = null; else if (__pbn__transient_id == null) __pbn__transient_id = 0; } }
        private uint? __pbn__transient_id;

        [global::ProtoBuf.ProtoMember(2, Name = @"type")]
        public uint type { get { return __pbn__type ?? 0; } set { __pbn__type = value; } }
        public bool typeSpecified { get { return __pbn__type != null; } set { if (!value) __pbn__type = null; else if (__pbn__type == null) __pbn__type = 0; } }
        private uint? __pbn__type;

        /// <summary>
        /// context and index are signed ints without zigzag format, so a negative value such as -1
        /// takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"context")]
        public int context { get { return __pbn__context ?? 0; } set { __pbn__context = value; } }
        public bool contextSpecified { get { return __pbn__context != null; } set { if (!value) __pbn__context = null; else if (__pbn__context == null) __pbn__context = 0; } }
        private int? __pbn__context;

        [global::ProtoBuf.ProtoMember(4, Name = @"index")]
        public int index { get { return __pbn__index ?? 0; } set { __pbn__index = value; } }
        public bool indexSpecified { get { return __pbn__index != null; } set { if (!value) __pbn__index = null; else if (__pbn__index == null) __pbn__index = 0; } }
        private int? __pbn__index;

        [global::ProtoBuf.ProtoMember(5, Name = @"xp")]
        public uint xp { get { return __pbn__xp ?? 0; } set { __pbn__xp = value; } }
        public bool xpSpecified { get { return __pbn__xp != null; } set { if (!value) __pbn__xp = null; else if (__pbn__xp == null) __pbn__xp = 0; } }
        private uint? __pbn__xp;

        [global::ProtoBuf.ProtoMember(6, Name = @"output_xp")]
        public uint output_xp { get { return __pbn__output_xp ?? 0; } set { __pbn__output_xp = value; } }
        public bool output_xpSpecified { get { return __pbn__output_xp != null; } set { if (!value) __pbn__output_xp = null; else if (__pbn__output_xp == null) __pbn__output_xp = 0; } }
        private uint? __pbn__output_xp;

        /// <summary>
        /// Starts empty rather than null, and protobuf-net adds decoded perk numbers to this list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"perks")]
        public global::System.Collections.Generic.List<uint> perks { get; set; } = new global::System.Collections.Generic.List<uint>();

        public enum Opcode
        {
            OPCODE = 479,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Gives protobuf-net a place to keep fields whose tags this contract does not declare; the
        /// store is made only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
