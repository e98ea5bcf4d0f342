/*
 * Plays a two-stage transition. Opening fires the animator's Open trigger, enables every effect
 * and shows two black covers. OpenDoorEvent invokes OpenDoorCallback, plays the first effect and
 * hides the covers. AnimationFinishEvent closes the panel and then runs the finish callbacks.
 * FinishCallback2 is cleared on each open, so it lasts a single showing, while the other callbacks
 * keep their values across openings.
 */
using UnityEngine;
using UnityEngine.Events;

public class TransitionPage : UIPanel
{
    private GameObject blackImg1;
    private GameObject blackImg2;

    public UnityAction<TransitionPage> FinishCallback { get; set; }
    public UnityAction FinishCallback2;
    public UnityAction<TransitionPage> OpenDoorCallback { get; set; }

    protected override void OnInit()
    {
        base.OnInit();

        blackImg1 = Misc.findChild(transform, "BlackTop");
        blackImg2 = Misc.findChild(transform, "BlackDown");
    }

    protected override void OnOpen()
    {
        FinishCallback2 = null;

        m_Animator.SetTrigger(ConstValue.HashID.Open);

        for (int i = 0; i < m_EffectList.Length; i++) {
            m_EffectList[i].gameObject.SetActive(true);
        }

        blackImg1.SetActive(true);
        blackImg2.SetActive(true);
    }

    protected override void OnClose()
    {
        base.OnClose();

        for (int i = 0; i < m_EffectList.Length; i++) {
            m_EffectList[i].gameObject.SetActive(false);
        }
    }

    public override void SetLayer(int layer)
    {
        base.SetLayer(layer);

        // Effects and their direct children draw one sorting order below the panel's layer, and
        // every such child needs a Renderer.
        for (int i = 0; i < m_EffectList.Length; ++i) {
            if (m_EffectList[i].transform.childCount > 0) {
                for (int j = 0; j < m_EffectList[i].transform.childCount; j++) {
                    m_EffectList[i].transform.GetChild(j).GetComponent<Renderer>().sortingOrder = layer - 1;
                }
            }

            m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer - 1;
        }
    }

    public void Play()
    {
        m_Animator.SetTrigger(ConstValue.HashID.Open);
    }
    public void AnimationFinishEvent()
    {
        // The panel is closed before either finish callback runs.
        SingletonBase<UIManager>.Instance.ClosePanel(GetType());

        FinishCallback?.Invoke(this);
        FinishCallback2?.Invoke();
    }
    public void OpenDoorEvent()
    {
        OpenDoorCallback?.Invoke(this);

        m_EffectList[0].Play();
        blackImg1.SetActive(false);
        blackImg2.SetActive(false);
    }

    [SerializeField]
    private Animator m_Animator;
    [SerializeField]
    private ParticleSystem[] m_EffectList;
}
