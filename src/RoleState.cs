/*
 * Role display states: Show is 0, the default, Idle is 1 and Click is 2.
 */
using UnityEngine;

public enum RoleState
{
    Show = 0,
    Idle = 1,
    Click =2
}
