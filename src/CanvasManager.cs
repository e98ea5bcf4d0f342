using UnityEngine;

public class CanvasManager : MonoSingleton<CanvasManager>
{
    /// <summary>
    /// The screen height that the safe area leaves out, in canvas units (the canvas is 1080 wide);
    /// 0 when the safe area is the whole screen.
    /// </summary>
    public float GetUnsafeAreaHeight()
    {
        return (Screen.height - Screen.safeArea.height) * 1080f / Screen.width;
    }
}
