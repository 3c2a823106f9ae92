/*
 * Holds one outgoing datagram in a 1500-byte array with a writable MemoryStream over it, plus send
 * timestamps, a backoff count and attached message data. Alloc always creates a new instance and
 * Release does nothing, so Dispose has no effect.
 */
using System;
using System.IO;

/// A fixed-size buffer holding one outgoing datagram together with its send bookkeeping.
public class MessageBuffer : IDisposable
{
    public byte[] Data;
    public int Offset;
    public int? Length;
    public MemoryStream Stream;
    public long FirstSentAt;
    public long SentAt;
    public int Backoff;
    public object MessageData;

    private MessageBuffer()
    {
        Data = new byte[1500];
        Offset = 0;
        Length = null;
        Stream = new MemoryStream(Data, Offset, 1500, true, true);
        FirstSentAt = 0;
        SentAt = 0;
        Backoff = 0;
        MessageData = null;
    }

    public static MessageBuffer Alloc()
    {
        return new MessageBuffer();
    }

    public static void Release(MessageBuffer buf)
    {
    }

    public MessageBuffer Copy()
    {
        var copy = Alloc();
        // Length must already be set. A null Length makes .Value throw InvalidOperationException.
        Array.Copy(Data, Offset, copy.Data, 0, Length.Value);
        copy.Offset = Offset;
        copy.Length = Length;
        copy.SentAt = SentAt;
        copy.Backoff = Backoff;
        copy.FirstSentAt = FirstSentAt;
        copy.MessageData = MessageData;
        // The copy's stream covers only the copied message span, not the full 1500 bytes, so
        // writes to it cannot run past the copied length.
        copy.Stream = new MemoryStream(copy.Data, Offset, Length.Value, true, true);
        return copy;
    }

    public void Dispose()
    {
        Release(this);
    }
}
