/*
 * A letter list entry whose button opens LetterContentPanel with fixed title, body and sender
 * text. When that panel closes, the entry shows its read flag and hides its new flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LetterItem : UIItem
{
    [SerializeField]
    private Button m_LetterButton;
    [SerializeField]
    private RectTransform m_NewLetterFlag;
    [SerializeField]
    private RectTransform m_ReadFlag;
    void Awake()
    {
        m_LetterButton.AddListener(() => 
        {
            SingletonBase<UIManager>.Instance.OpenPanel<LetterContentPanel>(LayerEnum.Panel, null).
                 ShowLetter("一封家书", "茶百道书亦烧仙草茶颜悦色奈雪的茶古茗蜜雪冰城贡茶CoCo", "王大妈", (panel) => 
                 {
                     m_ReadFlag.gameObject.SetActive(true);
                     m_NewLetterFlag.gameObject.SetActive(false);
                 });
        });
    }
}
