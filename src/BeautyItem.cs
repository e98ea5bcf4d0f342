/*
 * Shows one portrait slot in a grid in one of three looks: an unlocked entry with its pooled
 * portrait, heart and name, a locked entry with a lock icon and name, or a placeholder with an
 * unknown flag and fixed text. Binding and BlockState store the row so the click handler set up in
 * Awake can open the detail page for it; QiDaiState leaves the stored row as it was. Each state
 * method sets all five toggled objects and the label colour itself, so a reused slot can switch
 * between states in any order.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeautyItem : UIItem
{
    [Header("红颜")]
    [SerializeField]
    private Image m_BeautyIcon;
    [Header("红颜背景")]
    [SerializeField]
    private Image m_BackIcon;

    [Header("未解锁")]
    [SerializeField]
    private Image m_LockIcon;

    [Header("爱心")]
    [SerializeField]
    private Image m_HeartIcon;

    [Header("隐藏字体颜色")]
    [SerializeField]
    private UnityEngine.Color m_HideColor;
    [Header("显示字体颜色")]
    [SerializeField]
    private UnityEngine.Color m_ShowColor;

    [Header("Item按钮")]
    [SerializeField]
    private UnityEngine.UI.Button m_ItemButton;

    [SerializeField]
    private UnityEngine.GameObject m_NameGroup;

    [SerializeField]
    private UnityEngine.GameObject m_UnKnownFlag; 

    [SerializeField]
    private UnityEngine.UI.Text m_NameLabel;

    private RedFaceRow Current;


    private void Awake()
    {
        // The click only acts once a row has been stored; the detail page is opened with 14 first
        // and only then fetched and given the row, so it exists before it is bound.
        m_ItemButton.AddListener(() => {

            if (this.Current != null)
            {
                //打开对应的UI界面
                UIManager.Instance.OpenPanel<BeautyDetailPage>(14);
                UIManager.Instance.GetScript<BeautyDetailPage>().Binding(this.Current);
                Utils.PlayAudio(this, AudioName.点击音效);
            }


        });
    }



    public void Binding(RedFaceRow redFaceRow)
    {
        transform.GetComponent<Button>().interactable = true;
        this.Current = redFaceRow;
        this.m_BackIcon.gameObject.SetActive(true);

        // Returns any active portrait already under the background to the pool before fetching a
        // new one, so rebinding a reused slot does not stack portraits.
        for (int i = 0; i < m_BackIcon.transform.childCount; i++)
        {
            if (m_BackIcon.transform.GetChild(i).gameObject.activeInHierarchy)
            {
                MonoSingleton<GameObjectPool>.GetSingleton().Release(m_BackIcon.transform.GetChild(i).gameObject);
            }

        }
        // The portrait prefab path comes from the first RedFaceIcon entry; the pooled instance is
        // parented under the background and its local position reset.
        Utils.ResetLocalPosition(MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/BeautyRoles/" + redFaceRow.RedFaceIcon[0], this.m_BackIcon.transform).GetComponent<RectTransform>());

        this.m_NameGroup.SetActive(true);
        this.m_HeartIcon.gameObject.SetActive(true);
        this.m_LockIcon.gameObject.SetActive(false);
        this.m_UnKnownFlag.SetActive(false);


        this.m_NameLabel.text = this.Current.RedFaceName;
        this.m_NameLabel.color = this.m_ShowColor;




    }

    public void BlockState(RedFaceRow redFaceRow)
    {
        // Locked slots cannot be clicked, and the background with its portrait and the heart are
        // hidden, leaving only the lock and the name.
        transform.GetComponent<Button>().interactable = false;
        this.Current = redFaceRow;
        this.m_NameGroup.SetActive(true);
        this.m_LockIcon.gameObject.SetActive(true);
        this.m_UnKnownFlag.SetActive(false);
        this.m_NameLabel.text = this.Current.RedFaceName;
        this.m_NameLabel.color = this.m_ShowColor;

        this.m_BackIcon.gameObject.SetActive(false);
        this.m_HeartIcon.gameObject.SetActive(false);


    }

    /// <summary>
    /// 正在开发中
    /// </summary>
    public void QiDaiState()
    {
        // Placeholder slots are not clickable and show fixed text in the hide colour instead of a
        // row name.
        transform.GetComponent<Button>().interactable = false;
        this.m_NameGroup.SetActive(true);
        this.m_BackIcon.gameObject.SetActive(false);
        this.m_NameGroup.SetActive(true);
        this.m_LockIcon.gameObject.SetActive(false);
        this.m_UnKnownFlag.SetActive(true);
        this.m_HeartIcon.gameObject.SetActive(false);
        this.m_NameLabel.text = "开发中,敬请期待..";
        this.m_NameLabel.color = this.m_HideColor;

    }

}
