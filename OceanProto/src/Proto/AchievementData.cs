/*
 * Carries a list of Achievement messages and names its message number, 200, in the nested Opcode
 * enum.
 */
namespace Ocean.Proto
{
    [global::ProtoBuf.ProtoContract(Name = @"AchievementData")]
    public partial class AchievementData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts as an empty list, so code can iterate or Add without a null check when the
        /// message carried none; assigning null through the setter undoes that.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"achievements")]
        public global::System.Collections.Generic.List<Achievement> achievements { get; set; } = new global::System.Collections.Generic.List<Achievement>();

        public enum Opcode
        {
            OPCODE = 200,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
