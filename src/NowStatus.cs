/*
 * Defines NowStatus with two values: Idel is 0, the default, and Action is 1.
 */
using System;
using UnityEngine;


public enum NowStatus
{
    Idel = 0,
    Action = 1
}
