/*
 * Fills one account-book row: the title sets both the label and the icon looked up by that title,
 * and the amount is shown per month, colored ColorRed above zero and ColorGreens at zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccountBookItem : MonoBehaviour
{
    [SerializeField]
    Text TitleLabel;
    [SerializeField]
    Text Content;
    [SerializeField]
    Image Icon;
    [SerializeField]
    Color ColorRed;
    [SerializeField]
    Color ColorGreens;

    public void Binding(string TitleStr, int value) 
    {
        TitleLabel.text = TitleStr;
        Icon.sprite = MonoSingleton<AtlasMenager>.GetSingleton().GetSprite(SpriteAtlaType.AccountIcon, TitleStr);
        Icon.SetNativeSize();
        Content.text = Utils.CoinToUnitCoin(value) + "/月";
        if (value > 0) {
            Content.color = ColorRed;
        }
        else {
            Content.color = ColorGreens;
        }
    }
}
