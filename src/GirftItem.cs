/*
 * One gift slot on the beauty detail page that spends either a held gift or a fixed amount of
 * coins to add experience to one RedFace entry. Binding stores the gift and RedFace IDs and caches
 * that entry's data, so it must run before a click can be handled. A click checks the level cap
 * and the stock, then deducts the cost and adds experience. It then shows a floating number,
 * refreshes the slot, broadcasts a line of dialogue and plays a heart effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

	public class GirftItem : MonoBehaviour
	{
	    int GiftIndex;
	    int RedFaceIndex;
	    /// <summary>
	    /// Coin price and experience used when the player has no entry for this gift in
	    /// DicGiftCount; the slot then acts as a coin gift.
	    /// </summary>
	    int MoneyValue = 10000;
	    int MoneyExperience = 10;
	    float EffectTime = 2f;
	    [SerializeField]
	    Button ClickBT;
	    [SerializeField]
	    Text GiftCountLabel, GiftExperienceLabel;
	    [SerializeField]
	    Image Icon;
	    PlayerData PD;
	    PlayerData.RedFaceData redFaceData;
	    Vector3 EffectSize;
	    Vector2 TextHight;
	
	    ParticleSystem PS;
	    void Awake()
	    {
	        ClickBT.onClick.AddListener(Click);
	        PD = DataManager.GetSingleton().PlayerData;
	        EffectSize = new Vector3(0.8f, 0.8f, 1f);
	        // Y offset for the floating experience text, read from BeautyDetailPage.RoleHeight
	        // once at wake.
	        TextHight = new Vector2(0, SingletonBase<UIManager>.Instance.GetScript<BeautyDetailPage>().RoleHeight);
	    }
	
	    public void Binding(int giftID,int redFaceID)
	    {
	        GiftIndex = giftID;
	        RedFaceIndex = redFaceID;
	        redFaceData = PD.GetRedFaceData(RedFaceIndex.ToString());
	        RefreshUI();
	        Icon.SetNativeSize();
	    }
	    void RefreshUI()
	    {
	       
	
	        // A key with a count of 0 still shows as a gift; only a missing key switches the slot
	        // to coins.
	        if (PD.DicGiftCount.ContainsKey(GiftIndex.ToString()))
	        {
	            GiftCountLabel.text = PD.DicGiftCount[GiftIndex.ToString()].ToString();
	            GiftExperienceLabel.text = Gift.Instance[GiftIndex].GiftExperience + "";
	            Icon.sprite = AtlasMenager.GetSingleton().GetSprite(SpriteAtlaType.GiftAtlas, Gift.Instance[GiftIndex].GiftIcon);
	        }
	        else
	        {
	            GiftCountLabel.text = Utils.CoinToUnitCoin(MoneyValue);
	            GiftExperienceLabel.text = MoneyExperience + "";
	            Icon.sprite = AtlasMenager.GetSingleton().GetSprite(SpriteAtlaType.GiftAtlas, "钱");
	        }
	
	    }
	    void Click()
	    {
	        // Level 4 is treated as the cap: nothing is spent and no experience is added.
	        if (redFaceData.Level == 4)
	        {
	            UITip.Tip("该红颜已经满级了");
	            return;
	        }
	
	        if (PD.DicGiftCount.ContainsKey(GiftIndex.ToString()))
	        {
	            if(PD.DicGiftCount[GiftIndex.ToString()] <= 0)
	            {
	                UITip.Tip("礼物数量不足，快去获取礼物吧");
	                return;
	
	            }
	            else
	            {
	                //如果有礼物，减去一个礼物
	                PD.SubtractGift(GiftIndex.ToString());
	                // The experience cap argument is read from the level before MathExperience
	                // runs, e.g. a RedFace at level 2 uses RedFaceExperience[2][0].
	                AddExperience(Gift.Instance[GiftIndex].GiftExperience, RedFace.Instance[RedFaceIndex].RedFaceExperience[redFaceData.Level][0]);
	                UITip.PeelGoodFeeling(Gift.Instance[GiftIndex].GiftExperience, TextHight, SingletonBase<UIManager>.Instance.GetScript<BeautyDetailPage>().Layer + 5);
	            }
	        }
	        else
	        {
	            if (PD.MyAllMoney < MoneyValue)
	            {
	                UITip.Tip("铜钱不足，加油呀少年！");
	                return;
	
	            }
	            else
	            {
	                PD.SubtractMoney(MoneyValue);
	                AddExperience(MoneyExperience, RedFace.Instance[RedFaceIndex].RedFaceExperience[redFaceData.Level][0]);
	                UITip.PeelGoodFeeling(MoneyExperience, TextHight, SingletonBase<UIManager>.Instance.GetScript<BeautyDetailPage>().Layer + 5);
	                
	            }
	        }
	        Utils.PlayAudio(this, AudioName.红颜攻略进度音效);
	        RefreshUI();
	        EventCenterManager.GetSingleton().BroadCastEvent<string>(EventType.SendGiftSay, Utils.GetRankStr(RedFace.Instance[RedFaceIndex].RedFaceMessage));
	        EffectDo();
	    }
	
	    void EffectDo()
	    {
	        // Played on the same sorting layer as the floating text (page layer + 5); with
	        // EffectTime 2 the drift and the shrink to 0.8 each take 1 second.
	        PS=EffectManager.GetSingleton().PlayEffect(EffectName.送礼爱心, transform.position, EffectTime, SingletonBase<UIManager>.Instance.GetScript<BeautyDetailPage>().Layer + 5);
	        PS.transform.position = transform.position;
	        PS.transform.localScale = Vector3.one;
	        PS.transform.DOLocalMove(new Vector3(UnityEngine.Random.Range(-1,1) , UnityEngine.Random.Range(1.5f, 2.5f),0), EffectTime - 1, false);
	        PS.transform.DOScale(EffectSize, EffectTime - 1f);
	    }
	
	    void AddExperience(int experience, int currentExpMax)
	    {
	        redFaceData.MathExperience(experience, currentExpMax);
	        SingletonBase<UIManager>.Instance.GetScript<BeautyDetailPage>().RefreshUI();
	
        }
	}
