/*
 * Turns the drawn lines into a spin-and-shrink effect and then resets them. ChangeBT turns off
 * drawing on DrawLine, spins AllLineT with no end and shrinks it to zero over 5 seconds. When the
 * shrink completes, ReSetDrawLine clears the lines, turns drawing back on, kills both tweens and
 * puts back scale and rotation. closeState, set in ReturnBT, makes OnClose skip base.OnClose.
 */
using AssetBundles;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
public class GARLELIX_DrawPanel : UIPanel
{
	public static GARLELIX_DrawPanel Instance;
	public bool closeState = false;
	private bool openFirst = true;
	public Button ChangeBT;
	/// <summary>
	/// Kept as fields so that a later press or the reset can kill the running tweens.
	/// </summary>
	Tweener spinTweener;
	Tweener shrinkTweener;
	protected override void AddListener()
	{
		base.AddListener();
		ChangeBT.onClick.AddListener(EventChangeBT);
	}
	protected override void OnOpen()
	{
		base.OnOpen();
		Instance = this;
		closeState = false;
		if (openFirst)
		{
			openFirst = false;
		}
	}


	protected override void OnAndroidReturn()
	{
		base.OnAndroidReturn();

	}


	protected override void OnClose()
	{
		// closeState is true only when ReturnBT started the close, and OnOpen clears it again.
		if (!closeState)
		{
			base.OnClose();
		}
	}
	private void ReturnBT()
	{
		Debug.Log("DrawPanel====>ReturnBT");
		closeState = true;
		SingletonBase<UIManager>.GetSingleton().ClosePanel(this.GetType());
		// The reset runs after ClosePanel, so the lines are cleared even though the panel is gone.
		ReSetDrawLine();

	}

	private void EventChangeBT()

	{
		DrawLine.instance.CanDrawBool = false;
		// SetLoops(-1) repeats the spin forever, so only a Kill stops it; a second press kills the first tweens.
		spinTweener?.Kill();
		shrinkTweener?.Kill();
		spinTweener = GARLELIX_Main.Instance.AllLineT.transform.DOLocalRotate(new Vector3(0, 0, -360), 1, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
		// Z scale stays 1 while x and y shrink to 0.
		shrinkTweener = GARLELIX_Main.Instance.AllLineT.transform.DOScale(new Vector3(0, 0, 1), 5);
		shrinkTweener.onComplete = () =>
			{
				ReSetDrawLine();
			};
	}
	void ReSetDrawLine()
	{
		DrawLine.instance.ClearLines();
		DrawLine.instance.CanDrawBool = true;
		if (spinTweener != null)
		{
			spinTweener.Kill();
		}
		if (shrinkTweener != null)
		{
			shrinkTweener.Kill();
		}
		// Zero-duration tweens return AllLineT to unit scale and no rotation.
		GARLELIX_Main.Instance.AllLineT.transform.DOScale(Vector3.one,0);
		GARLELIX_Main.Instance.AllLineT.transform.DOLocalRotate(new Vector3(0, 0, 0),0);
	}
}
