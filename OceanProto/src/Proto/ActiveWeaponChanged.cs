/*
 * Carries a player number and a weapon item id as a protobuf-net message, paired with an opcode
 * value in its nested enum.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ActiveWeaponChanged")]
    public partial class ActiveWeaponChanged : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"player")]
        public uint player { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"weapon_item_id")]
        public uint weapon_item_id { get; set; }

        public enum Opcode
        {
            OPCODE = 206,
        }

        /// <summary>
        /// Holds fields read from the wire whose tags this class doesn't declare, so they are
        /// written back out unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
