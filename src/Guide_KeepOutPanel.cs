/*
 * A guide panel whose public Close asks the UI manager to close it.
 */
using UnityEngine;
using UnityEngine.Events;

public class Guide_KeepOutPanel : UIPanel
{
    public void Close()
    {
        SingletonBase<UIManager>.Instance.ClosePanel(GetType());
    }
}
