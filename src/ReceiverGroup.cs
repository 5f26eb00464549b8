/// <summary>Options for eventGroup broadcast targets.</summary>
/// <remarks>Taget options for events and property setting.</remarks>
public enum ReceiverGroup : byte
{
    /// <summary>Default value. All in room except the local client/player.</summary>
    Others = 0,

    /// <summary>Sends events to all, including the local client/player.</summary>
    All = 1,

    /// <summary>Sends events only to the current Master Client.</summary>
    MasterClient = 2,
}
