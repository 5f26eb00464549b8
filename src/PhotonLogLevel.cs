/// <summary>Affects the number of logs made by PUN.</summary>
public enum PhotonLogLevel
{
    /// <summary>Show only errors. Minimal log output.</summary>
    ErrorsOnly,

    /// <summary>Logs some minimal information. Helpful during development.</summary>
    Informational,

    /// <summary>Log as much as possible. Only suggested for debugging of the PUN implementation.</summary>
    Full
}
