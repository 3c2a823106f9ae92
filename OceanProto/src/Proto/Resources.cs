/*
 * Message with opcode 638 holding two repeated fields: a list of resource types and a list of
 * signed int values.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"Resources")]
    public partial class Resources : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, Name = @"types")]
        public global::System.Collections.Generic.List<global::Ocean.Data.ResourceType.Type> types { get; set; } = new global::System.Collections.Generic.List<global::Ocean.Data.ResourceType.Type>();

        /// <summary>
        /// values is signed, unlike Resource.amount, so it can carry negative numbers. Nothing in
        /// this class keeps its length equal to that of types, so any pairing by index depends on
        /// the sender.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"values")]
        public global::System.Collections.Generic.List<int> values { get; set; } = new global::System.Collections.Generic.List<int>();

        public enum Opcode
        {
            OPCODE = 638,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
