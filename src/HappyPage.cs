/*
 * Panel that, on opening, resets its scroll view and slides its background, top bar and close
 * button into place. OnInit computes the background's target Y once, and OpenTween moves each
 * element from off-screen to its resting position over 0.4 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

public class HappyPage : UIPanel
{
	#region define UITransform
	/// <summary>
	/// close button
	/// </summary>
	[SerializeField] protected RectTransform m_CloseRect;
	/// <summary>
	/// top bar
	/// </summary>
	[SerializeField] protected RectTransform m_TopBar;
	[SerializeField]
	private UnityEngine.UI.ScrollRect m_ScrollRect;
	#endregion

	[SerializeField]
	private Transform Content;
	private RectTransform rc;
	private float moveY = 0;
	protected override void OnInit()
	{
		base.OnInit();

		 rc = Misc.findChild(transform, "BackGround").GetComponent<RectTransform>();

		// Target Y for the background slide: its laid-out position minus half of the CanvasManager
		// GetUnsafeAreaHeight() value.
		moveY = rc.anchoredPosition.y - MonoSingleton<CanvasManager>.GetSingleton().GetUnsafeAreaHeight() / 2;

		foreach (KeyValuePair<int, HappyRow> pair in Happy.Instance.GetAllRows())
		{
			

		}


	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		// Called every frame, so the back-key handling runs while the panel updates.
		OnAndroidReturn();
	}
    protected override void OnClose()
    {
        base.OnClose();
    }

    protected override void OnOpen()
    {

		Vector2 pos = m_ScrollRect.content.anchoredPosition;
		// Sets the content's Y to minus the viewport height each time the panel opens, e.g. a
		// 1200-unit viewport gives -1200.
		pos.y = -m_ScrollRect.viewport.rect.height;
		m_ScrollRect.content.anchoredPosition = pos;
	}

    protected override void OpenTween()
    {
        base.OpenTween();

		// Starts the close button one width to the left and the top bar one height up, so the
		// tweens below slide them in.
		m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
		m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);
		rc.DOAnchorPosY(moveY, 0.4f);
		m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);
		m_CloseRect.DOAnchorPosX(0f, 0.4f);

	}
    protected override void OnAndroidReturn()
    {
        base.OnAndroidReturn();
    }
}
