/*
 * A guide panel that spotlights the first active role target under the main panel role root.
 * OnOpen moves that target under this panel's canvas and attaches the particle effect to it.
 * SetLayer sorts both the particles and the canvas one step above the panel. AddClick then turns
 * the target into a button that swaps this panel for the treasure panel, passing callbacks that
 * end the guide step and recheck the main UI guide.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Guide_YueGuangBoxPanel : UIPanel
{
    public ParticleSystem particleSystem;

    public Canvas canvas;

    private Transform target;

    public Sprite sprite;
    
    protected override void OnOpen()
    {
        base.OnOpen();
        var array = SingletonBase<BindTransformManager>.Instance.Get(BindTransformType.MainPanelRoleRoot).GetComponentsInChildren<Guide_YueGuang_RoleChuShi>();
        // The loop stops at the first instance that is active in the hierarchy, so inactive role
        // copies are skipped.
        foreach (var item in array)
        {
            if (item.gameObject.activeInHierarchy)
            {
                target = item.target;
                break;
            }
        }
        canvas.gameObject.SetActive(true);
        // With the target under the canvas, it draws at the canvas sorting order that SetLayer
        // overrides.
        target.parent = canvas.transform;
        particleSystem.transform.parent = target;
        particleSystem.transform.position = target.position;
        // Calling Stop before Play restarts the effect from the beginning on every open.
        particleSystem.Stop();
        particleSystem.Play();
    }

    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);
        Renderer[] renders = particleSystem.GetComponentsInChildren<Renderer>();
        foreach (var item in renders)
        {
            // For example, a layer of 10 puts the particle renderers and the canvas at 11, one
            // above the panel.
            item.sortingOrder = layer + 1;
        }
        canvas.overrideSorting = true;
        canvas.sortingOrder = layer + 1;
    }

    public void AddClick()
    {
        // Only the alpha changes, to fully opaque; the RGB channels of the image colour are kept.
        var co = GetComponent<Image>().color;
        co.a = 1;
        GetComponent<Image>().color = co;
        target.gameObject.AddComponent<Button>().onClick.AddListener(() =>
        {
            SingletonBase<UIManager>.Instance.ClosePanel<Guide_YueGuangBoxPanel>();
            SingletonBase<UIManager>.Instance.OpenPanel<TreasurePanel>().SetImage(sprite,"维密杂志",()=>
            {
                SingletonBase<GuideManager>.Instance.SetEnd(GuideType.第一次打开百宝袋贷);
            },true,()=>
            {
                SingletonBase<GuideManager>.Instance.CheckMainUIPanelGuide();
            });
        });

    }

    protected override void OnClose()
    {
        base.OnClose();
        // Only the canvas is hidden; the target and the particle effect stay where OnOpen
        // reparented them.
        canvas.gameObject.SetActive(false);
    }
}
