/*
 * Frame values are compared, ordered, hashed and printed only by their Id; Time plays no part in
 * equality or ordering. Adding or subtracting an integer shifts the Id and moves Time by the same
 * number of frames through PlusFrames. Subtracting one frame from another gives the signed
 * difference of their Ids. FRAME_LENGTH is one frame in seconds, about 33.3 ms, which matches the
 * 33333 microseconds per frame that RTC uses.
 */
using System;

/// A simulation frame, identified by its number and carrying its synced time.
public struct Frame : IComparable<Frame>
{
    public uint Id;
    public SyncedTime Time;

    public static readonly float FRAME_LENGTH = 0.033333335f;

    public override bool Equals(object obj)
    {
        if (!(obj is Frame))
            return false;

        Frame other = (Frame)obj;
        return Id == other.Id;
    }

    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }

    public override string ToString()
    {
        return Id.ToString();
    }

    public int CompareTo(Frame other)
    {
        if (Id == other.Id)
            return 0;
        return Id < other.Id ? -1 : 1;
    }

    public static bool operator ==(Frame lhs, Frame rhs)
    {
        return lhs.Id == rhs.Id;
    }

    public static bool operator !=(Frame lhs, Frame rhs)
    {
        return !(lhs.Id == rhs.Id);
    }

    public static bool operator <(Frame lhs, Frame rhs)
    {
        return lhs.Id < rhs.Id;
    }

    public static bool operator <=(Frame lhs, Frame rhs)
    {
        return lhs.Id <= rhs.Id;
    }

    public static bool operator >(Frame lhs, Frame rhs)
    {
        return lhs.Id > rhs.Id;
    }

    public static bool operator >=(Frame lhs, Frame rhs)
    {
        return lhs.Id >= rhs.Id;
    }

    public static int operator -(Frame lhs, Frame rhs)
    {
        // The subtraction is done in uint and then cast to int, so the result can be negative. For
        // example, Id 5 minus Id 7 wraps to 4294967294, which the cast turns into -2.
        return (int)(lhs.Id - rhs.Id);
    }

    public static Frame operator +(Frame lhs, int rhs)
    {
        // Time is derived from lhs.Time, so the resulting frame keeps both Id and Time consistent
        // with the offset.
        var result = new Frame() { Time = lhs.Time.PlusFrames(rhs) };
        // A negative rhs is cast to a wrapping uint, which makes addition work as subtraction. For
        // example, Id 10 + (uint)(-3) wraps around to 7.
        result.Id = lhs.Id + (uint)rhs;
        return result;
    }

    public static Frame operator +(Frame lhs, uint rhs)
    {
        return lhs + (int)rhs;
    }

    public static Frame operator -(Frame lhs, int rhs)
    {
        return lhs + -rhs;
    }

    public static Frame operator -(Frame lhs, uint rhs)
    {
        return lhs + -(int)rhs;
    }
}
