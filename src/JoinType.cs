/// <summary>
/// Internally used by PUN to differentiate the methods for joining rooms.
/// </summary>
internal enum JoinType
{
    /// <summary>
    /// Implicit values 0 to 3, so order defines each value.
    /// </summary>
    CreateRoom,
    JoinRoom,
    JoinRandomRoom,
    JoinOrCreateRoom,
}
