/*
 * Message with opcode 627 describing one projectile by its owner, skill and effect ids, a position
 * vector and an optional expiration frame.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Projectile")]
    public partial class Projectile : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"owner_id")]
        public uint owner_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"skill_id")]
        public uint skill_id { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"effect_id")]
        public uint effect_id { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"position")]
        public Vector3 position { get; set; }

        /// <summary>
        /// expiration_frame is optional. When unset it reads as 0 and expiration_frameSpecified is
        /// false, so a real frame 0 and an absent value can only be told apart by that flag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"expiration_frame")]
        public uint expiration_frame { get { return __pbn__expiration_frame ?? 0; } set { __pbn__expiration_frame = value; } }
        /// <summary>
        /// Setting the flag true on an unset value stores 0. Setting it false discards any stored
        /// frame.
        /// </summary>
        public bool expiration_frameSpecified { get { return __pbn__expiration_frame != null; } set { if (!value) __pbn__expiration_frame = null; else if (__pbn__expiration_frame == null) __pbn__expiration_frame = 0; } }
        private uint? __pbn__expiration_frame;

        public enum Opcode
        {
            OPCODE = 627,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
