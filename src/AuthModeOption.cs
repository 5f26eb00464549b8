/// <summary>
/// Lists three authentication mode options, with Auth documented as the default.
/// </summary>
public enum AuthModeOption
{
    /// <summary>Default.</summary>
    Auth,

    AuthOnce,
    
    AuthOnceWss
}
