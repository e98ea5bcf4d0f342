/*
 * Shows one dialogue step: a content text plus option buttons taken from the children of btnRoot.
 * Start wraps each child as an item numbered from 1, and a click forwards the config and that
 * number to DialogueModelManager. OnUpdateInfo hides all items, then shows one for each key in
 * config.EventCompletion, with the matching option text. Clicking btnRoot itself closes the panel
 * only when the step has no options.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

class TestDialogueViewItem
{
    private Transform tf;
    private int id;
    private Text text;

    public TestDialogueViewItem(Transform tf_,int id_, UnityEngine.Events.UnityAction<int> aciton)
    {
        tf = tf_;
        id = id_;
        tf.GetComponent<Button>().onClick.AddListener(
            ()=>{
                aciton(id);
            });
        text = tf.Find("Text").GetComponent<Text>();
    }

    public void ShowInfo(string str)
    {
        text.text = str;
        tf.gameObject.SetActive(true);
    }

    public void Close()
    {
        tf.gameObject.SetActive(false);
    }
}

public class TestDialogueViewDefault : DialogueViewBase
{
    List<TestDialogueViewItem> itemlist;
    Text text;
    public Transform btnRoot;

    void Start()
    {
        // init
        itemlist = new List<TestDialogueViewItem>();
        // Index 0 holds null so an option number reads its item directly. With three children,
        // options 1 to 3 sit at indexes 1 to 3.
        itemlist.Add(null);
        for (int i = 0; i < btnRoot.childCount; i++)
        {
            itemlist.Add(
                new TestDialogueViewItem(
                    btnRoot.GetChild(i),i+1, OnClick
            ));
        }
        text = transform.Find("Image/Text").GetComponent<Text>();

        // dialogue end.
        btnRoot.GetComponent<Button>().onClick.AddListener(
            ()=>{
                if(config.EventCompletion == null || config.EventCompletion.Count == 0)
                {
                    UIManager.Instance.ClosePanel<TestDialogueViewDefault>();
                }
            });


        isInit = true;
        OnUpdateInfo();
    }

    public void OnClick(int id)
    {
        DialogueModelManager.Instance.Click(config,id);
    }

    public override void OnUpdateInfo()
    {
        //change text
        for (int i = 0; i < itemlist.Count; i++)
        {
            if(itemlist[i]!=null)
            {
                itemlist[i].Close();
            }
        }

        text.text = config.content;

        if (config.EventCompletion == null)
        {
            return;
        }

        foreach(var item in config.EventCompletion)
        {
            // Each key must be no greater than the number of child buttons. Keys 1 to 4 receive
            // their optionTxt, and any other key leaves its item hidden.
            TestDialogueViewItem t = itemlist[item.Key];
            switch(item.Key)
            {
                case 1:
                    t.ShowInfo(config.optionTxt1);
                    break;
                case 2:
                    t.ShowInfo(config.optionTxt2);
                    break;
                case 3:
                    t.ShowInfo(config.optionTxt3);
                    break;
                case 4:
                    t.ShowInfo(config.optionTxt4);
                    break;
                default:break;
            }
        }

    }
}
