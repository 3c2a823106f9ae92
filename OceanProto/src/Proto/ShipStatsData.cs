/*
 * Declares a protobuf-net message of six ship values under fields 1 to 6: id and hp as uint, and
 * speed, agility and the two turret angular velocities as float. It is tagged Opcode 658.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ShipStatsData")]
    public partial class ShipStatsData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The ProtoMember numbers, not the property order, identify each value on the wire, so
        /// changing a number stops peers from matching that field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"speed")]
        public float speed { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"agility")]
        public float agility { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"hp")]
        public uint hp { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"turret_angular_velocity")]
        public float turret_angular_velocity { get; set; }

        [global::ProtoBuf.ProtoMember(6, Name = @"max_turret_angular_velocity")]
        public float max_turret_angular_velocity { get; set; }

        public enum Opcode
        {
            OPCODE = 658,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
