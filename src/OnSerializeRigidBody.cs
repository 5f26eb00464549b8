using UnityEngine;

/// <summary>
/// Implicit values 0 to 2, so member order defines each value.
/// </summary>
public enum OnSerializeRigidBody
{
    /// <summary>Send only Velocity.</summary>
    OnlyVelocity,

    /// <summary>Send only AngularVelocity.</summary>
    OnlyAngularVelocity,

    /// <summary>Send both velocities.</summary>
    All,
}
