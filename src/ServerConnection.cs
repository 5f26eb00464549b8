/// <summary>Used to identify server connections for some Photon work.</summary>
public enum ServerConnection
{
    /// <summary>Matches photon-server-config token "MasterServerConnection".</summary>
    MasterServer = 0,

    /// <summary>Matches photon-server-config token "GameServerConnection".</summary>
    GameServer = 1,

    /// <summary>Matches photon-server-config token "NameServerConnection".</summary>
    NameServer = 2
}
