/*
 * Shows one line of guided dialogue at a time, typing it out with a DOTween text tween under
 * either a continue button or up to four numbered option buttons. Start builds the option wrappers
 * and role lookups, then OnUpdateInfo renders the current config: it picks the speaker side, swaps
 * the visible role portrait and starts the typing tween. Clicks made while text is still typing
 * only finish the tween. After that, continue closes the panel, or, when an option 0 exists, it
 * goes through OnClick, which broadcasts DialogueEnd and hands the choice to DialogueModelManager.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Wraps one option button: its click reports the fixed id given at construction, and its first
/// child's Text holds the option label.
/// </summary>
internal class GuideDialogViewItem
{
	private Transform tf;
	private int id;
	Text text;
	public GuideDialogViewItem(Transform tf_,int id_, UnityAction<int> aciton)
    {
		tf = tf_;
		id = id_;
		tf.GetComponent<Button>().onClick.AddListener(()=>{aciton.Invoke(id);});
		text = tf.GetChild(0).GetComponent<Text >();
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
public class GuideDialogPanel : DialogueViewBase
{
	private List<GuideDialogViewItem> itemlist;
	public Text text;
	public Transform btnRoot;
	public Transform nameRoot;
	public Transform headPart;
	public Button enterButton;
	public Button enterButton1;

	Text name1, name2;


	private bool isNewDialog = false;

	Dictionary<int, Transform> leftRole = new Dictionary<int, Transform>();
	Dictionary<int, Transform> rightRole = new Dictionary<int, Transform>();
	int lastShowRoleID;

	List<Transform> leftTf;
	List<Transform> rightTf;
	List<Transform> pangbaiList;
	private bool isLeftActivate = true;

	Tween m_tween;
	bool isAniEnd = false;
	void Start()
    {
		itemlist = new List<GuideDialogViewItem>();
		// Slot 0 stays null so option key n maps straight to itemlist[n]; button child i gets id i
		// + 1.
		itemlist.Add(null);
		for(int i = 0; i < btnRoot.childCount;i++)
        {
			itemlist.Add(new GuideDialogViewItem(btnRoot.GetChild(i), i + 1, OnClick));
        }
		name1 = nameRoot.GetChild(0).GetChild(0).GetComponent<Text>();
		name2 = nameRoot.GetChild(1).GetChild(0).GetComponent<Text>();

		leftTf = new List<Transform>();
		rightTf = new List<Transform>();
		leftTf.Add(nameRoot.Find("Left"));
		leftTf.Add(headPart.Find("Left"));

		rightTf.Add(nameRoot.Find("Right"));
		rightTf.Add(headPart.Find("Right"));

		initRole(leftRole, headPart.Find("Left/Role"));
		initRole(rightRole, headPart.Find("Right/Role"));

		pangbaiList = new List<Transform>();

		pangbaiList.Add(headPart.Find("Left/Decorates/Tree"));
		pangbaiList.Add(headPart.Find("Right/Decorates/Tree"));

		isNewDialog = true;
		isLeftActivate = true;

		isInit = true;
		// Starting at 0 means the first UpdatewRole hides role 0, so both Role roots need a child
		// named 0.
		lastShowRoleID = 0;
		OnUpdateInfo();

	}
	void initRole(Dictionary<int, Transform> RoleList , Transform root)
    {
		for(int i = 0; i < root.childCount; i++)
        {
			Transform tf = root.GetChild(i);
			// Child names must parse as integers; these keys are the config roleid values.
			RoleList.Add(int.Parse(tf.name),tf);
        }
    }

	protected override void AddListener()
	{
		base.AddListener();
		enterButton.onClick.AddListener(ClickToContinue);
		enterButton1.onClick.AddListener(ClickToContinue);
	}
	void ClickToContinue()
	{
		if (!isAniEnd)
		{
			m_tween.Complete();
			return;
		}

		if (!NotSelect())
			return;
		if (config.EventCompletion.ContainsKey(0))
		{
			OnClick(0);
			return;
		}

		SingletonBase<UIManager>.Instance.ClosePanel<GuideDialogPanel>();

		MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent<DialogueInfoConfig>(EventType.DialogueEnd, config);

	}

	public void OnClick(int id)
	{

		if (!isAniEnd)
		{
			m_tween.Complete();
			return;
		}

		MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent<DialogueInfoConfig>(EventType.DialogueEnd, config);
		SingletonBase<DialogueModelManager>.Instance.Click(config, id);
	}

	public void ChackLeftActivate()
	{
		if (isNewDialog)
		{
			isNewDialog = false;
			isLeftActivate = true;
		}
		else if (config.name != name1.text)
		{
			isLeftActivate = !isLeftActivate;
		}



		for (int i = 0; i < leftTf.Count; i++)
		{
			leftTf[i].gameObject.SetActive(isLeftActivate);
		}
		for (int i = 0; i < rightTf.Count; i++)
		{
			rightTf[i].gameObject.SetActive(!isLeftActivate);
		}
	}
	bool NotSelect()
    {
		// True when there are no choices to show: either no entries at all or an entry keyed 0.
		return config.EventCompletion.ContainsKey(0) || config.EventCompletion.Count == 0;
	}
	void SetPangbaiList(bool f)
    {
		for (int i = 0; i < pangbaiList.Count; i++)
		{
			pangbaiList[i].gameObject.SetActive(f);
		}
	}
	public void UpdatewRole()
    {
		// A roleid of -1 marks a line with no role; the Tree decorations are hidden during such
		// lines and restored when the next line has a role.
		if (lastShowRoleID == -1)
        {
			SetPangbaiList(true);
		}
        else
        {
			leftRole[lastShowRoleID].gameObject.SetActive(false);
			rightRole[lastShowRoleID].gameObject.SetActive(false);

		}

		lastShowRoleID = config.roleid;

		if(lastShowRoleID == -1)
        {
			SetPangbaiList(false);
			return;
        }
		leftRole[lastShowRoleID].gameObject.SetActive(true);
		rightRole[lastShowRoleID].gameObject.SetActive(true);

	}
	public override void OnUpdateInfo()
	{
		for (int i = 0; i < itemlist.Count; i++)
		{
			if (itemlist[i] != null)
				itemlist[i].Close();
		}
		enterButton.gameObject.SetActive(false);
		enterButton1.gameObject.SetActive(true);
		ChackLeftActivate();

		UpdatewRole();

		name1.text = config.name;
		name2.text = config.name;
		text.text = "";

		isAniEnd = false;
		// Duration is content length / 10 in whole seconds, e.g. 35 characters take 3 seconds, and
		// fewer than 10 characters give a duration of 0.
		m_tween =text.DOText(config.content, config.content.Length / 10, true).SetEase(Ease.Linear).OnComplete(()=> { isAniEnd = true; });
		if (NotSelect())
		{
			enterButton.gameObject.SetActive(true);
		}
		else
		{
			foreach (KeyValuePair<int, Dictionary<int, List<int>>> pair in config.EventCompletion)
			{
				// Keys must lie between 1 and the number of buttons under btnRoot to index
				// itemlist.
				GuideDialogViewItem item = itemlist[pair.Key];
				
				switch (pair.Key)
				{
					case 1:
						item.ShowInfo(config.optionTxt1);
						break;
					case 2:
						item.ShowInfo(config.optionTxt2);
						break;
					case 3:
						item.ShowInfo(config.optionTxt3);
						break;
					case 4:
						item.ShowInfo(config.optionTxt4);
						break;
				}
            }
		}

	}
	protected override void OnClose()
	{
		base.OnClose();
		// Makes the next opened dialogue put its first speaker on the left.
		isNewDialog = true;
	}
}
