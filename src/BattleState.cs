/*
 * Declares four battle phases, Start, Battle, Pause and End, with values 0 to 3.
 */
using UnityEngine;

public enum BattleState
{
    Start,
    Battle,
    Pause,
    End
}
