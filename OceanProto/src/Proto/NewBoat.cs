/*
 * Carries a new boat's client, object and item ids, its position, direction and hitbox, and three
 * optional numbers, health, weapon item id and spawn point id, under protobuf-net tags 1 to 9,
 * with the Opcode number paired with this type.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"NewBoat")]
    public partial class NewBoat : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"client_id")]
        public uint client_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"object_id")]
        public uint object_id { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"boat_item")]
        public uint boat_item { get; set; }

        /// <summary>
        /// position and hitbox have no initializer, so they hold their type's default until
        /// assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"position")]
        public Vector3 position { get; set; }

        /// <summary>
        /// direction is one float, written as four fixed bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"direction")]
        public float direction { get; set; }

        [global::ProtoBuf.ProtoMember(6, Name = @"hitbox")]
        public AABB3 hitbox { get; set; }

        /// <summary>
        /// health, weapon_item_id and spawn_point_id are optional; each reads 0 when unset, so use
        /// its Specified flag to tell absent from 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"health")]
        public uint health { get { return __pbn__health ?? 0; } set { __pbn__health = value; } }
        /// <summary>
        /// Assigning true to healthSpecified when no value is held sets health to 0 and marks it
        /// present; assigning false drops it, and an existing value such as 40 survives a true.
        /// </summary>
        public bool healthSpecified { get { return __pbn__health != null; } set { if (!value) __pbn__health = null; else if (__pbn__health == null) __pbn__health = 0; } }
        private uint? __pbn__health;

        [global::ProtoBuf.ProtoMember(8, Name = @"weapon_item_id")]
        public uint weapon_item_id { get { return __pbn__weapon_item_id ?? 0; } set { __pbn__weapon_item_id = value; } }
        public bool weapon_item_idSpecified { get { return __pbn__weapon_item_id != null; } set { if (!value) __pbn__weapon_item_id = null; else if (__pbn__weapon_item_id == null) __pbn__weapon_item_id = 0; } }
        private uint? __pbn__weapon_item_id;

        [global::ProtoBuf.ProtoMember(9, Name = @"spawn_point_id")]
        public uint spawn_point_id { get { return __pbn__spawn_point_id ?? 0; } set { __pbn__spawn_point_id = value; } }
        public bool spawn_point_idSpecified { get { return __pbn__spawn_point_id != null; } set { if (!value) __pbn__spawn_point_id = null; else if (__pbn__spawn_point_id == null) __pbn__spawn_point_id = 0; } }
        private uint? __pbn__spawn_point_id;

        public enum Opcode
        {
            OPCODE = 615,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
