/*
 * Declares six character states, Walk through Death, with implicit values 0 to 5.
 */
using UnityEngine;

public enum CharacterState
{
    Walk,
    Stop,
    Attack,
    AttackEnd,
    KickBack,
    Death
}
