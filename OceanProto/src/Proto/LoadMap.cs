/*
 * Carries a map id, a self client id, arena details and wave settings made of two vectors and two
 * floats, under protobuf-net tags 1 to 7, with the Opcode number paired with this type.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"LoadMap")]
    public partial class LoadMap : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"map_id")]
        public uint map_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"self_client_id")]
        public uint self_client_id { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"arena_info")]
        public ArenaInfo arena_info { get; set; }

        /// <summary>
        /// wave_velocity and wave_scale have no initializer, so they hold their type's default
        /// until assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"wave_velocity")]
        public Vector2 wave_velocity { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"wave_scale")]
        public Vector2 wave_scale { get; set; }

        /// <summary>
        /// wave_amplitude_add and wave_amplitude_mul are plain floats, so 0 cannot be told apart
        /// from unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"wave_amplitude_add")]
        public float wave_amplitude_add { get; set; }

        [global::ProtoBuf.ProtoMember(7, Name = @"wave_amplitude_mul")]
        public float wave_amplitude_mul { get; set; }

        public enum Opcode
        {
            OPCODE = 608,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
