/*
 * Carries a rope between two ids as a protobuf-net message: rope, source and target ids, a nested
 * Params record of two masses and a pull strength, and start and end times, under tags 1 to 6.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"NewRope")]
    public partial class NewRope : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"rope_id")]
        public uint rope_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"source_id")]
        public uint source_id { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"target_id")]
        public uint target_id { get; set; }

        /// <summary>
        /// The @ prefix lets the C# keyword params serve as a property name; the wire name stays
        /// params, and the property is null until assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"params")]
        public Params @params { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"start_time")]
        public uint start_time { get; set; }

        /// <summary>
        /// start_time and end_time are separate plain uints, each reading 0 when unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"end_time")]
        public uint end_time { get; set; }

        [global::ProtoBuf.ProtoContract(Name = @"Params")]
        public partial class Params : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Params numbers its tags within itself, so its tags 1 to 3 do not clash with the
            /// outer message; its three floats are written as four bytes each.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name = @"source_mass")]
            public float source_mass { get; set; }

            [global::ProtoBuf.ProtoMember(2, Name = @"target_mass")]
            public float target_mass { get; set; }

            [global::ProtoBuf.ProtoMember(3, Name = @"pull_strength")]
            public float pull_strength { get; set; }

            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            }
        }

        public enum Opcode
        {
            OPCODE = 618,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
