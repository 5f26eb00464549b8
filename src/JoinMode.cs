/// <summary>Defines the modes in which a room can be joined or created.</summary>
public enum JoinMode : byte
{
    /// <summary>Default. Joins or creates a new room.</summary>
    Default,

    /// <summary>A room with the given name is created if it does not exist.</summary>
    CreateIfNotExists,

    /// <summary>
    /// Value 2 as a byte. Member order sets each value.
    /// </summary>
    JoinOrRejoin,

    /// <summary>Only joins a room if it exists, no matter if currently active or inactive.</summary>
    RejoinOnly
}
