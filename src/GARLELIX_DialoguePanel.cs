/*
 * Runs a chain of dialogue rows in one panel. DialogueInit loads a row: it types the text out over
 * 0.6 seconds, puts the head at its stored spot or the mirrored one, shows or hides RunBT, and
 * picks the head texture. A tap in Update or a press of MessageBT calls NextDia, which loads the
 * row keyed by DialogueNext or closes the panel. Awake has to run before DialogueInit because it
 * records the head position that the mirroring uses.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class GARLELIX_DialoguePanel : UIPanel
{
	public static GARLELIX_DialoguePanel instance;
	public RawImage HeadImage;

	public List<Texture2D> Heads;

	public Button MessageBT;

	public Text MessageText;

	public DialogueRow dialogueData;

	public Button RunBT;

	bool IsFirst = true;
	/// <summary>
	/// Index into Heads, copied from the row.
	/// </summary>
	int DialogueIconPath; //头像
	/// <summary>
	/// Close type: 0 lets any tap advance and 1 allows only MessageBT; any other value advances
	/// neither way.
	/// </summary>
	int DialogueCloseTYype; //消失
	/// <summary>
	/// Anchored position recorded in Awake; rows with DialoguePoint 0 use it and all other rows
	/// flip its x.
	/// </summary>
	Vector2 HeadPosition; //人
	/// <summary>
	/// Row key of the following line; 0 ends the dialogue.
	/// </summary>
	int DialogueNext; //下一个
	int DialogueRun;
	protected override void AddListener()
	{
		base.AddListener();
		MessageBT.onClick.AddListener(MessageBTEvent);
		// RunBT closes the panel at once and skips any rows left.
		RunBT.onClick.AddListener(() => {
			SingletonBase<UIManager>.GetSingleton().ClosePanel(this.GetType());
		});
	}
	protected override void OnOpen()
	{
		base.OnOpen();

	}


	protected override void OnAndroidReturn()
	{

	}


	protected override void OnClose()
	{
		base.OnClose();


	}
	private void Awake ()
	{
		if (IsFirst)
		{
			instance = this;
			HeadPosition =HeadImage.GetComponent<RectTransform>().anchoredPosition;
		}
	}

	/// <summary>
	/// With close type 0, a new touch or left click anywhere advances the dialogue; type 1 advances
	/// only through MessageBT.
	/// </summary>
	private void Update ()
	{
		if(DialogueCloseTYype == 0)
		{
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
			{
				NextDia();
			}
		}
	}
	private void MessageBTEvent ()
	{
		if (DialogueCloseTYype == 1)
		{
			NextDia();
		}

	}
	private void NextDia()
	{
		if (DialogueNext != 0)
		{
			DialogueInit(Dialogue.Instance[DialogueNext]);
		}
		else
		{
			SingletonBase<UIManager>.GetSingleton().ClosePanel(this.GetType());

		}
	}

	public void DialogueInit(DialogueRow dialogueData)
	{
		DialogueCloseTYype = dialogueData.DialogueCloseType;
		DialogueNext = dialogueData.DialogueNext;
		// Clearing the text first makes the new line type out from empty.
		MessageText.text = "";
		MessageText.DOText(dialogueData.DialogueText, 0.6f);
		DialogueIconPath = dialogueData.DialogueIconPath;
		if (dialogueData.DialoguePoint == 0)
		{
			HeadImage.GetComponent<RectTransform>().anchoredPosition = HeadPosition;
		}
		else
		{

			// For example, a stored x of -300 becomes 300; y is unchanged.
			HeadImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1 * HeadPosition.x, HeadPosition.y);
		}
		if (dialogueData.DialogueRun == 0)
		{
			RunBT.gameObject.SetActive(false);
		}
		else
		{
			RunBT.gameObject.SetActive(true);
		}
			// DialogueIconPath must be a valid index into Heads.
			HeadImage.texture = Heads[DialogueIconPath];

	}
}
