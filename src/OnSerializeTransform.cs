/// <summary>
/// Options to define how Transform data is synchronized by the PhotonTransformView.
/// </summary>
public enum OnSerializeTransform
{
    /// <summary>Sync only Position of this Transform.</summary>
    OnlyPosition,

    /// <summary>Sync only the Rotation of this Transform.</summary>
    OnlyRotation,

    /// <summary>Sync only the Scale of this Transform. Not that this is almost never useful.</summary>
    OnlyScale,

    /// <summary>Sync both Position and Rotation of this Transform.</summary>
    PositionAndRotation,

    /// <summary>Sync Position, Rotation and Scale. Not that Scale is rarely needed and this option should really just be used if you need all values.</summary>
    All
}
