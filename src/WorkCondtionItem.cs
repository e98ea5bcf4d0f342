/*
 * Displays one work condition. BindingItem copies the key and values, gets the text from
 * ConditionFunc, and sets the color and on/off markers from passBool. Tapping the label passes the
 * stored key and values to ConditionFunc.GetBTdo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WorkCondtionItem : UIItem
{
    [SerializeField]
    private Text NeedLabel;
    [SerializeField]
    private Image Icon;
    [SerializeField]
    private Color PassColor;
    [SerializeField]
    private Color NoPassColor;
    [SerializeField]
    private GameObject OffBT;
    [SerializeField]
    private GameObject OnBT;

    List<int> CurrentValueInt = new List<int>();
    int CurrentKeyInt;

    private void Awake()
    {
        // Wired once per instance in Awake, so a pooled row that is rebound keeps a single
        // listener.
        NeedLabel.GetComponent<Button>().onClick.AddListener(BTevent);
    }

    public void BindingItem(int key, List<int> values, bool passBool)
    {
        // Clearing and then copying the values replaces the previous binding instead of adding to
        // it.
        CurrentValueInt.Clear();
        CurrentKeyInt = key;
        CurrentValueInt.AddRange(values);
        NeedLabel.text = ConditionFunc.GetTextMessage(CurrentKeyInt, CurrentValueInt);

        if (passBool)
        {
            NeedLabel.color = PassColor;
            OnBT.SetActive(true);
            OffBT.SetActive(false);
        }
        else
        {
            NeedLabel.color = NoPassColor;
            OnBT.SetActive(false);
            OffBT.SetActive(true);
        }
    }

    void BTevent()
    {
        ConditionFunc.GetBTdo(CurrentKeyInt, CurrentValueInt);
    }
}
