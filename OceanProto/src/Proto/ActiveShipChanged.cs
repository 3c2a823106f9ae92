/*
 * Carries a player id, a ship item id and an optional weapon item id under message number 205.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ActiveShipChanged")]
    public partial class ActiveShipChanged : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"player")]
        public uint player { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"ship_item_id")]
        public uint ship_item_id { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"weapon_item_id")]
        public uint weapon_item_id { get { return __pbn__weapon_item_id ?? 0; } set { __pbn__weapon_item_id = value; } }
        /// <summary>
        /// The getter of weapon_item_id gives 0 when unset, so check this first; setting this true
        /// on an unset field stores 0 and marks it present, setting it false clears it, and
        /// assigning any value, even 0, makes it true.
        /// </summary>
        public bool weapon_item_idSpecified { get { return __pbn__weapon_item_id != null; } set { if (!value) __pbn__weapon_item_id = null; else if (__pbn__weapon_item_id == null) __pbn__weapon_item_id = 0; } }
        private uint? __pbn__weapon_item_id;

        public enum Opcode
        {
            OPCODE = 205,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
