/*
 * Declares four animation identifiers, GodsAnger through GodsBoomers, with implicit values 0 to 3.
 */
using UnityEngine;

public enum AnimationGod
{
    GodsAnger,
    GodSneeze,
    GodsCure,
    GodsBoomers,
}
