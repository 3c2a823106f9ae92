/*
 * Message carrying one object's motion state: position and velocity vectors, hull, turret and
 * pitch angles, plus rates, throttle, latency and a timestamp. Fields 1 to 4, 6 and 8 are plain
 * properties. Fields 5, 7 and 9 to 12 are each backed by a nullable field with a matching
 * Specified flag, so a value never set can be told apart from an explicit zero. The opcode is 623.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"PhysUpdate")]
    public partial class PhysUpdate : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"object_id")]
        public uint object_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"position")]
        public Vector3 position { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"orientation")]
        public float orientation { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"velocity")]
        public Vector3 velocity { get; set; }

        /// <summary>
        /// Reading angular_velocity when it was never set yields 0, the same as an explicit zero.
        /// Check angular_velocitySpecified to tell the two apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"angular_velocity")]
        public float angular_velocity { get { return __pbn__angular_velocity ?? 0; } set { __pbn__angular_velocity = value; } }
        /// <summary>
        /// protobuf-net follows the Specified convention to decide whether field 5 is written.
        /// Setting the flag false clears the value to null. Setting it true fills in 0 only when
        /// nothing is stored, so an existing value such as 1.5 is kept.
        /// </summary>
        public bool angular_velocitySpecified { get { return __pbn__angular_velocity != null; } set { if (!value) __pbn__angular_velocity = null; else if (__pbn__angular_velocity == null) __pbn__angular_velocity = 0; } }
        /// <summary>
        /// Null here means field 5 is absent from the message.
        /// </summary>
        private float? __pbn__angular_velocity;

        [global::ProtoBuf.ProtoMember(6, Name = @"turret_orientation")]
        public float turret_orientation { get; set; }

        /// <summary>
        /// Follows the same nullable-plus-Specified pattern as field 5: an unset value reads as 0
        /// and is left out when serialized.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"turret_angular_velocity")]
        public float turret_angular_velocity { get { return __pbn__turret_angular_velocity ?? 0; } set { __pbn__turret_angular_velocity = value; } }
        public bool turret_angular_velocitySpecified { get { return __pbn__turret_angular_velocity != null; } set { if (!value) __pbn__turret_angular_velocity = null; else if (__pbn__turret_angular_velocity == null) __pbn__turret_angular_velocity = 0; } }
        private float? __pbn__turret_angular_velocity;

        [global::ProtoBuf.ProtoMember(8, Name = @"turret_pitch")]
        public float turret_pitch { get; set; }

        /// <summary>
        /// Same optional pattern, so a pitch velocity of 0 and a missing one differ only in
        /// turret_pitch_velocitySpecified.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name = @"turret_pitch_velocity")]
        public float turret_pitch_velocity { get { return __pbn__turret_pitch_velocity ?? 0; } set { __pbn__turret_pitch_velocity = value; } }
        public bool turret_pitch_velocitySpecified { get { return __pbn__turret_pitch_velocity != null; } set { if (!value) __pbn__turret_pitch_velocity = null; else if (__pbn__turret_pitch_velocity == null) __pbn__turret_pitch_velocity = 0; } }
        private float? __pbn__turret_pitch_velocity;

        /// <summary>
        /// throttle uses the same pattern. Assigning any value, including 0, marks it as specified,
        /// so it is written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"throttle")]
        public float throttle { get { return __pbn__throttle ?? 0; } set { __pbn__throttle = value; } }
        public bool throttleSpecified { get { return __pbn__throttle != null; } set { if (!value) __pbn__throttle = null; else if (__pbn__throttle == null) __pbn__throttle = 0; } }
        private float? __pbn__throttle;

        /// <summary>
        /// input_latency is unsigned, so it cannot hold negative values. With no value stored it
        /// reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"input_latency")]
        public uint input_latency { get { return __pbn__input_latency ?? 0; } set { __pbn__input_latency = value; } }
        public bool input_latencySpecified { get { return __pbn__input_latency != null; } set { if (!value) __pbn__input_latency = null; else if (__pbn__input_latency == null) __pbn__input_latency = 0; } }
        private uint? __pbn__input_latency;

        /// <summary>
        /// timestamp uses the same optional pattern. Clearing timestampSpecified drops it from the
        /// next serialized message and leaves the other fields untouched.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name = @"timestamp")]
        public uint timestamp { get { return __pbn__timestamp ?? 0; } set { __pbn__timestamp = value; } }
        public bool timestampSpecified { get { return __pbn__timestamp != null; } set { if (!value) __pbn__timestamp = null; else if (__pbn__timestamp == null) __pbn__timestamp = 0; } }
        private uint? __pbn__timestamp;

        public enum Opcode
        {
            OPCODE = 623,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
