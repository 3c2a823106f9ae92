namespace custom_proto
{
    public abstract class Message
    {
        public abstract void decode(byte[] buf, int offset, int len);

        // Writes the message at offset and returns the number of bytes written.
        public abstract int encode(byte[] buf, int offset);
    }
}
