/*
 * Message contract with three flags, items, perks and boxes, and two uint lists, rarity and evo,
 * on tags 1 to 5, plus an Opcode constant and unknown-field store.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"DebugCheatItems")]
    public partial class DebugCheatItems : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// False is the default value, so a reader cannot tell an explicit false from an absent
        /// field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"items")]
        public bool items { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"perks")]
        public bool perks { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"boxes")]
        public bool boxes { get; set; }

        /// <summary>
        /// Starts empty rather than null; decoding adds elements to whatever list is already here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"rarity")]
        public global::System.Collections.Generic.List<uint> rarity { get; set; } = new global::System.Collections.Generic.List<uint>();

        [global::ProtoBuf.ProtoMember(5, Name = @"evo")]
        public global::System.Collections.Generic.List<uint> evo { get; set; } = new global::System.Collections.Generic.List<uint>();

        public enum Opcode
        {
            OPCODE = 414,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
