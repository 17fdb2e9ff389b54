/*
 * Declares five animation kinds, Attack through Empty, with implicit values 0 to 4.
 */
using UnityEngine;

public enum AnimationType
{
    Attack,
    Damege,
    DamegeEnd,
    Death,
    Empty
}
