using UnityEngine;


/// <summary>
/// GARLELIX_Main.Update notifies NewChat every frame.
/// </summary>
public enum RedDotType
{
    None = 0,
    NewChat = 1,
}
