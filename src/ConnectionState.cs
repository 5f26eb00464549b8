public enum ConnectionState
{
   /// <summary>Not connected to a server.</summary>
    Disconnected,

    /// <summary>Transition from disconnected to connected state.</summary>
    Connecting,

    /// <summary>Connected to a server.</summary>
    Connected,

    /// <summary>Transition from connected to disconnected state.</summary>
    Disconnecting,

    /// <summary>
    /// Declared last with value 4. The other states keep 0 to 3.
    /// </summary>
    InitializingApplication
}
