/// <summary>POSIX error numbers that the socket code handles.</summary>
public enum Errno
{
    ENOTCONN = 107,
}
