/*
 * Tracks tutorial guides by GuideType and starts them in response to dialogue endings and UI
 * events. Progress is kept in the player's GuideData, keyed by the guide's enum value as a string,
 * where 2 means finished and 1 means executing. Only 2 stops a guide from starting again. A
 * DialogueEnd listener chains guides: some dialogue ids finish a guide, while others open a
 * blocking panel and continue after a delay, or open another dialogue through DialogueViewManager.
 * PopMask separately places a highlight mask over a button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 事物的推进类型类型
/// </summary>
public class GuideManager : SingletonBase<GuideManager>
{
    /// <summary>
    /// 驱动UI关闭时检查引导
    /// </summary>
    List<GuideType> mainUIPanelGuideList = new List<GuideType>() { GuideType.休书一封, GuideType.第一次打开百宝袋贷,GuideType.第一次打开百宝袋贷后 };

    public Dictionary<string, int> GuideData
    {
        get
        {
            return MonoSingleton<DataManager>.GetSingleton().PlayerData.GuideData;
        }
    }
    public Dictionary<string, int> GuideOtherData
    {
        get
        {
            return MonoSingleton<DataManager>.GetSingleton().PlayerData.GuideOtherData;
        }
    }


    public override void Init()
    {
        //此处使用引导可以实现对话框 与 某个物品的引导
        MonoSingleton<EventCenterManager>.GetSingleton().AddListener<DialogueInfoConfig>(EventType.DialogueEnd, (DialogueInfoConfig config) =>
        {
            // Ending dialogue 1 marks the letter guide finished.
            if (config.id == 1)
            {
                this.SetEnd(GuideType.休书一封);
            }

            if (config.id == 2 || config.id == 3)
            {
                // Dialogues 2 and 3 put up Guide_KeepOutPanel. After a delay of 2, they run the
                // first unfinished main-panel guide and close the panel.
                var panel = SingletonBase<UIManager>.Instance.OpenPanel<Guide_KeepOutPanel>();

                this.Delay(2, () =>
                   {
                       CheckMainUIPanelGuide();

                       panel.Close();
                   }
                    );
            }
            if (config.id == 10)
            {
                // Dialogue 10 opens the box panel with 98 as its argument and calls AddClick on
                // it.
                SingletonBase<UIManager>.Instance.OpenPanel<Guide_YueGuangBoxPanel>(98).AddClick();
            }
            if (config.id == 16)
            {
                // Dialogue 16 blocks input the same way, then opens dialogue 17.
                var panel = SingletonBase<UIManager>.Instance.OpenPanel<Guide_KeepOutPanel>();

                this.Delay(2, () =>
                   {
                       SingletonBase<DialogueViewManager>.Instance.CheckEvent(17);
                       panel.Close();
                   }
                    );
            }
            if (config.id == 18)
            {

                this.SetEnd(GuideType.第一次打开百宝袋贷后);

            }



        });
    }



    /// <summary>
    /// 检查驱动UI关闭 的引导完成情况
    /// </summary>
    public void CheckMainUIPanelGuide()
    {
        // List order decides priority, and only the first unfinished guide starts. With the letter
        // finished and the bag guide not, only the bag guide runs on this call.
        for (int i = 0; i < mainUIPanelGuideList.Count; i++)
        {
            if (CanGuide(mainUIPanelGuideList[i]))
            {
                CheckGuide(mainUIPanelGuideList[i]);
                return;
            }
        }

    }

    /// <summary>
    /// 检查引导情况 是否可以进行，如果可以则执行一下，需要物件则传入对应物件(但是按钮 因为GameObject 无法传递  就通过 界面来实现 方案冲突)
    /// </summary>
    /// <param name="type">引导类型  配表做成枚举</param>
    /// <param name="obj">物件</param>
    public void CheckGuide(GuideType type, GameObject obj = null)
    {
        if (!CanGuide(type))
        {
            return;
        }
        Start(type, obj);
    }

    /// <summary>
    /// 查看引导是否已经完成
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool CanGuide(GuideType type)
    {
        if (IsEnd(type))
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// 查看事物是否已经执行
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsEnd(GuideType type)
    {
        string key = GetKey(type);
        if (GuideData.ContainsKey(key))
        {
            // A missing key or a value of 1 counts as not finished.
            if (GuideData[key] == 2)
            {
                return true;
            }
        }
        return false;
    }



    /// <summary>
    /// 设置为完成状态
    /// </summary>
    /// <param name="type"></param>
    public void SetEnd(GuideType type)
    {
        GuideData[GetKey(type)] = 2;
    }
    /// <summary>
    /// 设置为执行中
    /// </summary>
    /// <param name="type"></param>
    public void SetExecuting(GuideType type)
    {
        GuideData[GetKey(type)] = 1;
    }
    public string GetKey(GuideType type)
    {
        return GetKey((int)type);
    }

    public string GetKey(int type)
    {
        // The key is the enum's integer in decimal, so a value of 3 is stored under "3".
        return type.ToString();
    }

    /// <summary>
    /// 开始执行引导
    /// </summary>
    /// <param name="type"></param>
    /// <param name="obj"></param>
    public void Start(GuideType type, GameObject obj)
    {
        switch (type)
        {
            case GuideType.休书一封:
                {
                    // The letter shows the player's name twice, and the callback passed to
                    // ShowLetter opens dialogue 0. This case does not mark the guide finished
                    // itself; that happens when dialogue 1 ends.
                    SingletonBase<UIManager>.Instance.OpenPanel<Guide_LetterContentPanel>().ShowLetter("一封休书", "因" + MonoSingleton<DataManager>.GetSingleton().PlayerData.PlayerName
                        + "亏欠钱老板纹银一千万两纹银无力偿还，今天将其妻婉青卖入长乐坊以抵债款。从此一别两宽再无干系\n " +
                        "\t\t立约人：" + MonoSingleton<DataManager>.GetSingleton().PlayerData.PlayerName + " 婉青\n" +
                        "   \t\t穿越元年：0年1月1日", "", a =>
                        {
                            SingletonBase<DialogueViewManager>.Instance.CheckEvent(0);
                        });
                    break;
                }
            case GuideType.第一次打开百宝袋贷:
                // GuideOtherData["1"] selects the dialogue: 1 opens dialogue 5, 2 opens dialogue
                // 4, and a missing key or any other value opens nothing.
                if (!GuideOtherData.ContainsKey("1")) return;


                if (GuideOtherData["1"] == 1)
                {
                    SingletonBase<DialogueViewManager>.Instance.CheckEvent(5);
                }
                else if (GuideOtherData["1"] == 2)
                {

                    SingletonBase<DialogueViewManager>.Instance.CheckEvent(4);

                }
                break;
            case GuideType.第一次打开百宝袋贷后:
                SingletonBase<DialogueViewManager>.Instance.CheckEvent(11);
                break;
        }
    }


    public void PopMask(GameObject button, MaskType maskType)
    {

        float exitTime = 0.2f;
        GameObject bgObj;
        RectTransform rectTf = button.GetComponent<RectTransform>();

        // The mask comes from GameObjectPool under UITipNode. It is aimed at the button's
        // RectTransform with an exit time of 0.2 and the given MaskType.
        bgObj = MonoSingleton<GameObjectPool>.GetSingleton().Get("UIPanelPrefabs/GuideMask", SingletonBase<UIManager>.Instance.UITipNode);
        bgObj.GetComponent<RectGuidanceController>().SetTarget(rectTf, exitTime, maskType);

        if (bgObj != null)
        {

            Canvas canvas = bgObj.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = bgObj.AddComponent<Canvas>();
            }

            // Its own Canvas with override sorting at order 100 draws it above UI on lower orders,
            // and the GraphicRaycaster lets it receive pointer events.
            canvas.overrideSorting = true;
            canvas.sortingOrder = 100;

            if (bgObj.GetComponent<GraphicRaycaster>() == null)
            {
                bgObj.AddComponent<GraphicRaycaster>();
            }
        }


    }

}
