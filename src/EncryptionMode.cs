/// <summary>
/// Defines the available encryption modes
/// </summary>
public enum EncryptionMode
{
    /// <summary>Encrypts all game data. Incurs payload overhead</summary>
    PayloadEncryption,

    /// <summary>Full encryption including UDP datagram headers. No payload OH is incurred</summary>
    DatagramEncryption = 10
}
