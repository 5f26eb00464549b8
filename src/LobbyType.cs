/// <summary>
/// Enumerates the available lobby types.
/// </summary>
public enum LobbyType : byte
{
    /// <summary>The default lobby type.</summary>
    Default = 0,

    /// <summary>
    /// No member has value 1. Explicit numbers fix the byte values.
    /// </summary>
    SqlLobby = 2,

    /// <summary>Used matchmaking lobby that uses random matching without lobby (no room list, no count of players/rooms on master server).</summary>
    AsyncRandomLobby = 3
}
