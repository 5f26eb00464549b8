/*
 * Declares the same five states as CharacterState, Idle through Jumping, as a separate enum.
 */
using UnityEngine;

public enum PickupCharacterState
{
    Idle,
    Walking,
    Trotting,
    Running,
    Jumping,
}
