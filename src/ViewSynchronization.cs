/// <summary>
/// Defines how PUN synchronizes the values of a PhotonView.
/// </summary>
public enum ViewSynchronization
{
    /// <summary>PhotonView is not synchronized at all.</summary>
    Off = 0,

    /// <summary>A state update sent ensures proper order (and minimal changes) by using delta compression.</summary>
    ReliableDeltaCompressed = 1,

    /// <summary>State updates to the object are sent using an unreliable datagram. Lost messages are simply omitted.</summary>
    Unreliable = 2,

    /// <summary>An optimized unreliable sync that only sends the data when it changed.</summary>
    UnreliableOnChange = 3,
}
