/// <summary>
/// Options for PhotonView's OwnershipTransfer setting. It define how ownership requests are handled.
/// </summary>
public enum OwnershipOption
{
    /// <summary>Ownership is fixed and can't be taken away or requested.</summary>
    Fixed,

    /// <summary>Ownership can be taken away from the current owner without consulting him.</summary>
    Takeover,

    /// <summary>Ownership can be requested form the current owner but only he can decide and transfer it.</summary>
    Request
}
