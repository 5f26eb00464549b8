/*
 * Declares five character states, Idle through Jumping, as plain enum values.
 */
using UnityEngine;

public enum CharacterState
{
    Idle,
    Walking,
    Trotting,
    Running,
    Jumping,
}
