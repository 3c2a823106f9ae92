/// <summary>
/// AssetEntry holds an asset's name, hash and URI; AssetsInfo pairs an integer status with an array
/// of such entries.
/// </summary>
public class AssetEntry
{
    public string Name
    {
        get;
        set;
    }

    public string Hash
    {
        get;
        set;
    }

    public string URI
    {
        get;
        set;
    }
}

public class AssetsInfo
{
    public int Status
    {
        get;
        set;
    }

    public AssetEntry[] AssetsIndex
    {
        get;
        set;
    }
}
