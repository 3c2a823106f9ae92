/*
 * Message with no declared fields and no opcode. Any data it carries on the wire is held as
 * unknown fields by the extension hook and written back when serialized.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"ProjectileState")]
    public partial class ProjectileState : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
