namespace Unity.IL2CPP.CompilerServices
{
    /// <summary>
    /// The runtime checks that Il2CppSetOptionAttribute can switch off.
    /// </summary>
    public enum Option
    {
        NullChecks = 1,
        ArrayBoundsChecks = 2,
    }
}
