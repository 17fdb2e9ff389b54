/*
 * Declares eight animation parameter identifiers, Stop through Death, with implicit values 0 to 7.
 */
using UnityEngine;

public enum AnimationParament
{
    Stop,
    Charge,
    ChargeCancel,
    Attack,
    KickBack,
    KickBackEnd,
    Reset,
    Death,
}
