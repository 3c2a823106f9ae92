/*
 * Message with opcode 629 naming one projectile by its unsigned id in field 1. The extension hook
 * keeps unknown fields so they are written back out.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ProjectileDestroy")]
    public partial class ProjectileDestroy : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public uint id { get; set; }

        public enum Reason
        {
        }

        public enum Opcode
        {
            OPCODE = 629,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
