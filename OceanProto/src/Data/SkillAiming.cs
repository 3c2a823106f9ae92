/*
 * Names the aiming modes 0 to 13 in the nested Type enum, with Arc, HighArc and MANUAL as aliases;
 * unknown wire fields are kept in the extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"SkillAiming")]
    public partial class SkillAiming : global::ProtoBuf.IExtensible
    {
        // Other names the code uses for a value are aliases of its first name.
        public enum Type
        {
            Ray = 0,
            ArcLow = 1,
            Arc = ArcLow,
            ArcHigh = 2,
            HighArc = ArcHigh,
            ArcLinked = 3,
            DropRay = 4,
            /// <summary>
            /// MANUAL equals Self, 5, so a value set as MANUAL compares equal to Self and may print
            /// as Self.
            /// </summary>
            Self = 5,
            MANUAL = Self,
            FIXED = 6,
            CurColOnWater = 7,
            Horizontal = 8,
            Vertical = 9,
            X__ALL_AROUND = 10,
            X_LEFT_RIGHT = 11,
            Y_UP_DOWN = 12,
            WRAPPING_UP_DOWN = 13,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
