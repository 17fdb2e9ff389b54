/*
 * Declares two attack kinds: Single has value 0 and Range has value 1.
 */
using UnityEngine;

public enum AttackType
{
    Single,
    Range
}
