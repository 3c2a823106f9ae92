/*
 * Declares a protobuf-net message with ship_id as field 1 and an optional source_player as field
 * 2, whose presence is tracked apart from its value; Opcode is 656.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ShipDeath")]
    public partial class ShipDeath : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"ship_id")]
        public uint ship_id { get; set; }

        /// <summary>
        /// Reading source_player while it is unset gives 0, so check source_playerSpecified to tell
        /// an absent field from an explicit 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"source_player")]
        public uint source_player { get { return __pbn__source_player ?? 0; } set { __pbn__source_player = value; } }
        /// <summary>
        /// Setting the flag true on an unset field stores 0, but a field already holding 7 keeps 7;
        /// setting it false clears the value.
        /// </summary>
        public bool source_playerSpecified { get { return __pbn__source_player != null; } set { if (!value) __pbn__source_player = null; else if (__pbn__source_player == null) __pbn__source_player = 0; } }
        /// <summary>
        /// A null here is what marks field 2 as absent.
        /// </summary>
        private uint? __pbn__source_player;

        public enum Opcode
        {
            OPCODE = 656,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
