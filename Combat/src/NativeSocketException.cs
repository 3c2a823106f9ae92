using System;

/// Exception class to be thrown on POSIX socket exceptions.
public class NativeSocketException : System.Exception
{
    public NativeSocketException(int errno)
        : base()
    {
        // The POSIX error number is cast straight to Errno, so Message reports that enum member's
        // name, or the bare number when no member matches.
        this.Errno = (Errno)errno;
    }

    public Errno Errno;
    public override string Message
    {
        get
        {
            return Errno.ToString();
        }
    }
}
