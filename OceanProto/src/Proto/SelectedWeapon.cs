/*
 * Message with opcode 644 pairing a player id with an unsigned weapon index.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"SelectedWeapon")]
    public partial class SelectedWeapon : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"player_id")]
        public uint player_id { get; set; }

        /// <summary>
        /// index is a plain uint starting at 0, so a default instance selects index 0. No bound is
        /// checked here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"index")]
        public uint index { get; set; }

        public enum Opcode
        {
            OPCODE = 644,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
