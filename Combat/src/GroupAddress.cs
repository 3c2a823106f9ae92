using System;

using Ocean;
using Ocean.Data;

/// <summary>
/// Equality, hashing and ordering use Repr alone. Because the type sits in the top bits, addresses
/// sort by type first and then by id.
/// </summary>
public struct GroupAddress : IEquatable<GroupAddress>, IComparable<GroupAddress>
{
    public UInt64 Repr;

    /// <summary>
    /// For example, type value 1 with id 5 gives Repr 0x0001000000000005.
    /// </summary>
    public GroupAddress(Group.Type type, UInt64 id)
    {
        // The top 16-bits metadata. The bottom 48-bits (6 bytes), is the id value.
        // For users and cliques, the lower 32-bits is the user ID; the remaining
        // space in those cases is for extra metadata about the group.
        // For channels we only need to store the channel ID in the lower 48-bits.
        Repr = (UInt64)type << 48 | id;
        // && binds tighter than ||, so CLIQUE ids must fit in 32 bits and every id must fit in 48.
        // Repr is set first so the error message shows the composed value.
        if (type == Group.Type.CLIQUE && id > UInt32.MaxValue ||
            id > 0x0000ffffffffffff)
        {
            throw new ArgumentException("group address value out of range (" + this + ")");
        }
    }

    public static GroupAddress FromRepr(UInt64 repr)
    {
        var addr  = new GroupAddress() { Repr=repr };
        // Applies the same range rule as the constructor.
        if (addr.Type == Group.Type.CLIQUE && addr.Id > UInt32.MaxValue || addr.Id > 0x0000ffffffffffff)
        {
            throw new ArgumentException("group address value out of range (" + addr + ")");
        }
        return addr;
    }

    public override string ToString()
    {
        return Type + ":" + Id;
    }

    public Group.Type Type
    {
        get
        {
            return (Group.Type)(Repr >> 48);
        }

    }

    public UInt64 Id
    {
        get
        {
            return Repr & 0x0000ffffffffffff;
        }
    }

    public UInt32 GetUserId()
    {
        var id = Id;
        // Only CLIQUE addresses carry a user id.
        if (Type != Group.Type.CLIQUE || id > UInt32.MaxValue)
        {
            throw new InvalidOperationException("Invalid user id (" + this + ")");
        }
        return (uint)id;
    }

    public override bool Equals(object obj)
    {
        return obj is GroupAddress && Equals((GroupAddress)obj);
    }

    public override int GetHashCode()
    {
        return Repr.GetHashCode();
    }

    public bool Equals(GroupAddress other)
    {
        return Repr == other.Repr;
    }

    public int CompareTo(GroupAddress other)
    {
        return Repr.CompareTo(other.Repr);
    }

    public static bool operator==(GroupAddress lhs, GroupAddress rhs)
    {
        return lhs.Repr == rhs.Repr;
    }

    public static bool operator!=(GroupAddress lhs, GroupAddress rhs)
    {
        return lhs.Repr != rhs.Repr;
    }

}
