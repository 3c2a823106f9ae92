/*
 * Names map kinds in the nested Type enum, None being 0 and the default, with several aliases per
 * value; unknown wire fields are kept in the extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"MapType")]
    public partial class MapType : global::ProtoBuf.IExtensible
    {
        // Other names the code uses for a value are aliases of its first name.
        public enum Type
        {
            None = 0,
            Hub = 1,
            Sea = Hub,
            /// <summary>
            /// ARENA, CHAPTER, PVP, CapturePoints and KOTH are all 2, so code can't tell them apart
            /// once read: a check for PVP is true for any of them.
            /// </summary>
            Arena = 2,
            ARENA = Arena,
            CHAPTER = Arena,
            PVP = Arena,
            CapturePoints = Arena,
            KOTH = Arena,
            Tutorial = 3,
            TUTORIAL = Tutorial,
            FREE_FOR_ALL = 4,
            IslandPvP = 5,
            PVPBot = 6,
            TypeLost_Temple = 7,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
