/*
 * Sets Player to -1 and Enemy to 1, so the two values have opposite signs.
 */
using UnityEngine;

public enum CharacterType
{
    Player = -1,
    Enemy = 1,
}
