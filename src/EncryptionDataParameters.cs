/// <summary>
/// These are byte keys, not the values. Each must stay distinct.
/// </summary>
public static class EncryptionDataParameters
{
    /// <summary>The encryption mode in use</summary>
    public const byte Mode = 0;

    /// <summary>The first encryption secret</summary>
    public const byte Secret1 = 1;

    /// <summary>The second encryption secret</summary>
    public const byte Secret2 = 2;
}
