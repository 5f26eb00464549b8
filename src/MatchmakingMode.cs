/// <summary>
/// Modes for the matchmaking process that's sent on join by server (if master is configured for auto-join).
/// </summary>
public enum MatchmakingMode : byte
{
    /// <summary>Process moves to the next server after filling a room. This might leave the room joinable, if player count is below the joining player's MaxPlayers value.</summary>
    FillRoom,

    /// <summary>Keep filling a room, no matter if player would fit by his MaxPlayers value.</summary>
    SerialMatching,

    /// <summary>Finds any room with matching filter, no matter the room's player count.</summary>
    RandomMatching,
}
