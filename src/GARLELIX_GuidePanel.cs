/*
 * Runs a guide as a queue of highlight steps. GuidePlay turns each name in GuidePoints into a
 * queued action. The action waits DelayTime and then calls PopMask, which takes a pooled GuideMask
 * under the tip node and points it at the named object's RectTransform. Only the first step runs
 * right away, and each later step runs when DoNextGuide is called again. OnOpen has to run before
 * GuidePlay, because GuideQueue is created there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GARLELIX_GuidePanel : UIPanel
{
	public static GARLELIX_GuidePanel Instance;
	public Queue<Action> GuideQueue;
	float DelayTime = 0.5f;
	protected override void OnOpen()
	{
		Instance = this;
		GuideQueue = new Queue<Action>();
	}


	public void DoNextGuide()
	{
		if (GuideQueue != null && GuideQueue.Count > 0)
		{
			GuideQueue.Dequeue().Invoke();
		}
	}




	protected override void OnClose()
	{
		base.OnClose();

	}



	public void GuidePlay(GuideRow guideRow)
	{
		// A GuideMaskType equal to Rect selects Rect, and any other value falls back to Circle.
		MaskType maskType;
		if (GuideQueue != null)
		{
			// Clearing drops any steps left over from an earlier guide.
			GuideQueue.Clear();
		}

		if (guideRow.GuideMaskType == (int)MaskType.Rect)
		{
			maskType = MaskType.Rect;
		}
		else
		{
			maskType = MaskType.Circle;
		}
		if (guideRow.GuidePoints != null && guideRow.GuidePoints.Length != 0)
		{
			for (int i = 0; i < guideRow.GuidePoints.Length; i++)
			{
				// A local copy made in each pass, so every lambda captures its own name instead of
				// the shared loop index.
				string dat = guideRow.GuidePoints[i];
				GuideQueue.Enqueue(() => {
					Utils.Delay(this, DelayTime, () => {
						PopMask(dat, maskType);
					});
				});
			}
		}
		DoNextGuide();
	}
	public void PopMask(string btName, MaskType maskType)
	{
		GameObject go;
		float maskDur = 0.2f;
		// GameObject.Find matches only active objects by name, so the target has to be active when
		// the step runs.
		RectTransform rect = GameObject.Find(btName).GetComponent<RectTransform>();
		go = MonoSingleton<GameObjectPool>.GetSingleton().Get("UIPanelPrefabs/GuideMask", SingletonBase<UIManager>.Instance.UITipNode);
		go.GetComponent<RectGuidanceController>().SetTarget(rect, maskDur, maskType);
		if (go != null)
		{
			Canvas parentCanvas = go.GetComponent<Canvas>();
			if (parentCanvas == null)
			{
				parentCanvas = go.AddComponent<Canvas>();
			}

			// 启用对画布的排序设置
			parentCanvas.overrideSorting = true;
			// With overrideSorting on, order 20 draws the mask above canvases that have lower
			// sorting orders.
			parentCanvas.sortingOrder = 20;
			// 添加画布射线接收器，如果没有的话
			if (go.GetComponent<UnityEngine.UI.GraphicRaycaster>() == null)
			{
				go.AddComponent<UnityEngine.UI.GraphicRaycaster>();
			}
		}

	}
}
