/// <summary>Describes which types of properties opperations affect.</summary>
[System.Flags]
public enum PropertyTypeFlag : byte
{
    /// <summary>No PropertyTypeFlag is "None".</summary>
    None = 0x00,

    /// <summary>Properties associated with the game (list of players, etc.)</summary>
    Game = 0x01,

    /// <summary>Properties associated with an individual player (custom properties and similar values).</summary>
    Actor = 0x02,

    /// <summary>Affects both types of properties. This may affect properties of all players and the game itself, too.</summary>
    GameAndActor = Game | Actor
}
