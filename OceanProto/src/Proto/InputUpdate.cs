/*
 * Input message with opcode 475. It holds two float lists, throttle and turning, each with an
 * optional int offset, plus turret orientation and pitch with optional velocities. The four
 * optional scalars use nullable backing fields and Specified flags, so an explicitly set 0 is sent
 * while an absent value is left off the wire.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"InputUpdate")]
    public partial class InputUpdate : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Repeated float written unpacked: each entry gets its own one-byte tag plus four fixed
        /// bytes, so 3 samples take 15 bytes. The list starts empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"throttle")]
        public global::System.Collections.Generic.List<float> throttle { get; set; } = new global::System.Collections.Generic.List<float>();

        /// <summary>
        /// The getter maps absent to 0; check throttle_offsetSpecified to tell a sent 0 from no
        /// value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"throttle_offset")]
        public int throttle_offset { get { return __pbn__throttle_offset ?? 0; } set { __pbn__throttle_offset = value; } }
        /// <summary>
        /// Example: a fresh message reads 0 with Specified false. Assigning throttle_offset = 0
        /// makes it true, so 0 is sent. Setting Specified to false clears the value again.
        /// </summary>
        public bool throttle_offsetSpecified { get { return __pbn__throttle_offset != null; } set { if (!value) __pbn__throttle_offset = null; else if (__pbn__throttle_offset == null) __pbn__throttle_offset = 0; } }
        private int? __pbn__throttle_offset;

        /// <summary>
        /// Same layout as throttle, with its own optional offset in field 4.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"turning")]
        public global::System.Collections.Generic.List<float> turning { get; set; } = new global::System.Collections.Generic.List<float>();

        [global::ProtoBuf.ProtoMember(4, Name = @"turning_offset")]
        public int turning_offset { get { return __pbn__turning_offset ?? 0; } set { __pbn__turning_offset = value; } }
        public bool turning_offsetSpecified { get { return __pbn__turning_offset != null; } set { if (!value) __pbn__turning_offset = null; else if (__pbn__turning_offset == null) __pbn__turning_offset = 0; } }
        private int? __pbn__turning_offset;

        /// <summary>
        /// No presence flag: orientation 0 and a missing field read alike. The same holds for
        /// turret_pitch.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"turret_orientation")]
        public float turret_orientation { get; set; }

        /// <summary>
        /// Optional, like the offsets: unset reads 0 and is not written until a value is assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"turret_angular_velocity")]
        public float turret_angular_velocity { get { return __pbn__turret_angular_velocity ?? 0; } set { __pbn__turret_angular_velocity = value; } }
        public bool turret_angular_velocitySpecified { get { return __pbn__turret_angular_velocity != null; } set { if (!value) __pbn__turret_angular_velocity = null; else if (__pbn__turret_angular_velocity == null) __pbn__turret_angular_velocity = 0; } }
        private float? __pbn__turret_angular_velocity;

        [global::ProtoBuf.ProtoMember(7, Name = @"turret_pitch")]
        public float turret_pitch { get; set; }

        [global::ProtoBuf.ProtoMember(8, Name = @"turret_pitch_velocity")]
        public float turret_pitch_velocity { get { return __pbn__turret_pitch_velocity ?? 0; } set { __pbn__turret_pitch_velocity = value; } }
        public bool turret_pitch_velocitySpecified { get { return __pbn__turret_pitch_velocity != null; } set { if (!value) __pbn__turret_pitch_velocity = null; else if (__pbn__turret_pitch_velocity == null) __pbn__turret_pitch_velocity = 0; } }
        private float? __pbn__turret_pitch_velocity;

        public enum Opcode
        {
            OPCODE = 475,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
