/*
 * Full-screen picker for houses: it shows one HouseRow with its scene prefab, name and monthly
 * cost, plus arrow buttons that step through HousePage.houseDataTmp. Show receives the row, its
 * index and the list size. Left and Right clamp the index and call RefreshUIData, which reloads
 * the prefab, the labels, the buy/using buttons and the arrow visibility. Buying sets the row as
 * the player's current house and updates the main panel background. Opening plays the effect list,
 * and closing hides it and refreshes WorkConditionPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

	public class HouseChoosePanel : UIPanel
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
    
        public HouseRow houseRow;
	    #region define UIPrefab
	    [SerializeField]
	    ParticleSystem[] m_EffectList;
		#endregion
    
        Image HouseImg;
        Text HouseName;
        Text HouseCost;
        Button LeftBtn;
        Button RightBtn;
        Button CostBtn;
        Button UsingBtn;
        /// <summary>
        /// Position of houseRow in HousePage.houseDataTmp and that list's length; Left and Right
        /// keep index within 0..Sum-1.
        /// </summary>
        int index = 0;
        int Sum = 0;

        [SerializeField] protected Transform BackGround;
        GameObject nameBG;
    
        [Header("购买特效")]
        public ParticleSystem buyEff;
        GameObject HouseObj;
    
	    #endregion
        protected override void OnInit()
        {
            HouseImg = GetComponent<Image>();
            HouseName = Misc.findChild(transform, "Name").GetComponent<Text>();
            HouseCost = Misc.findChild(transform, "CostNum").GetComponent<Text>();
            LeftBtn = Misc.findChild(transform, "LeftBtn").GetComponent<Button>();
            RightBtn = Misc.findChild(transform, "RightBtn").GetComponent<Button>();
            CostBtn = Misc.findChild(transform, "CostBtn").GetComponent<Button>();
            UsingBtn = Misc.findChild(transform, "UsingBtn").GetComponent<Button>();
            nameBG = Misc.findChild(transform, "NameIcon");
        }
        protected override void OnOpen()
        {
            base.OnOpen();

            // Effects are reactivated before Play because OnClose turns their GameObjects off.
            if (m_EffectList.Length != 0)
			{
                for (int i = 0; i < m_EffectList.Length; i++)
				{
                    m_EffectList[i].gameObject.SetActive(true);
                    m_EffectList[i].Play();
                }
            }
        }


        /// <summary>
        /// Entry point from HouseItem; _index must match the row's position in
        /// HousePage.houseDataTmp for the arrows to step through the right rows.
        /// </summary>
        public void Show(HouseRow row,int _index,int _Sum)
        {
            houseRow = row;
            index = _index;
            Sum = _Sum;
            SetBaseData();
            ButtonShow(row);
            // Arrows hide at the ends; with Sum 1 the first branch wins, so only the right arrow
            // shows and Right clamps back to 0.
            if(index == 0)
            {
                LeftBtn.gameObject.SetActive(false);
                RightBtn.gameObject.SetActive(true);
            }
            else if(index == Sum - 1)
            {
                LeftBtn.gameObject.SetActive(true);
                RightBtn.gameObject.SetActive(false);
            }
            else
            {
                LeftBtn.gameObject.SetActive(true);
                RightBtn.gameObject.SetActive(true);
            }
        }
        private void RefreshUIData(HouseRow row)
        {
            houseRow = row;
            SetBaseData();
            ButtonShow(houseRow);
            if (index == 0)
            {
                LeftBtn.gameObject.SetActive(false);
                RightBtn.gameObject.SetActive(true);
            }
            else if (index == Sum - 1)
            {
                LeftBtn.gameObject.SetActive(true);
                RightBtn.gameObject.SetActive(false);
            }
            else
            {
                LeftBtn.gameObject.SetActive(true);
                RightBtn.gameObject.SetActive(true);
            }
        }
        void ButtonShow(HouseRow row)
        {
            // The row already in use shows the Using button in place of the buy button.
            if(row.ID == MonoSingleton<DataManager>.GetSingleton().PlayerData.CurrentHouseID)
            {
                CostBtn.gameObject.SetActive(false);
                UsingBtn.gameObject.SetActive(true);
            }
            else
            {
                CostBtn.gameObject.SetActive(true);
                UsingBtn.gameObject.SetActive(false);
            }
        }
    
        protected override void AddListener()
        {
            base.AddListener();
            CostBtn.onClick.AddListener(ByeThis);
            foreach (Button pair in m_CloseButtonList)
            {
                // Any close button also tells HousePage to refresh its data.
                pair.onClick.AddListener(() =>
                {
                    HousePage.Instance.RefreUIData();
                });
            }
            LeftBtn.onClick.AddListener(Left);
            RightBtn.onClick.AddListener(Right);
        }
    
        void Left()
        {
            index--;
            if(index < 0)
            {
                index = 0;
            }
            if (index >= 0)
            {
                houseRow = HousePage.Instance.houseDataTmp[index];
                RefreshUIData(houseRow);
            }
                
            Utils.PlayAudio(this,AudioName.点击音效);
        }
        void Right()
        {
        
            index++;
            if (index > Sum-1)
            {
                index = Sum - 1;
            }
        
            // Index clamps at Sum - 1, e.g. with Sum 5 a click on the last house keeps index 4 and
            // reloads the same row.
            houseRow = HousePage.Instance.houseDataTmp[index];
            RefreshUIData(houseRow);
            Utils.PlayAudio(this, AudioName.点击音效);
        }
        void ByeThis()
        {
            // After this, ButtonShow sees the row as current, so RefreshUIData swaps the buy
            // button for Using.
            MonoSingleton<DataManager>.GetSingleton().PlayerData.SetCurrentHouse(houseRow);
            RefreshUIData(houseRow);
            MainPanel.Instance.SetMianPanelBackGround(houseRow.ID);
            Utils.PlayAudio(this, AudioName.点击音效);
            UITip.Tip("购买成功！");
            buyEff.Play();
        }
        void SetBaseData()
        {
            // The previously shown prefab goes back to the pool first, so each step replaces the
            // instance under BackGround instead of adding another one.
            if (HouseObj != null)
            {
                MonoSingleton<GameObjectPool>.GetSingleton().Release(HouseObj);
            }
        
            // The prefab path is Prefabs/Scenes/ plus HouseIcon; the event carries the player's
            // current house ID, not the ID of the previewed row.
            HouseObj = MonoSingleton<GameObjectPool>.GetSingleton().Get("Prefabs/Scenes/" + houseRow.HouseIcon, BackGround);
            MonoSingleton<EventCenterManager>.GetSingleton().BroadCastEvent<int>(EventType.HouseSelect, DataManager.GetSingleton().PlayerData.CurrentHouseID);
            Utils.Reset(HouseObj.transform);

            HouseName.text = houseRow.HouseName;
            HouseCost.text = houseRow.HouseExpend + "/月";

        }
        protected override void OpenTween()
        {
            base.OpenTween();
        
            m_CloseRect.anchoredPosition = new Vector2(-m_CloseRect.rect.width, m_CloseRect.anchoredPosition.y);
            m_TopBar.anchoredPosition = new Vector2(m_TopBar.anchoredPosition.x, m_TopBar.rect.height);
            // The top bar slides down to its UI_Adapter Y and the close button moves in to X 0,
            // both over 0.4 seconds.
            m_TopBar.DOAnchorPosY(m_TopBar.GetComponent<UI_Adapter>().Y, 0.4f);
            m_CloseRect.DOAnchorPosX(0f, 0.4f);
        
        }
        protected override void OnClose()
        {
            base.OnClose();
            // Closing refreshes WorkConditionPanel and deactivates the effects so that OnOpen can
            // reactivate and replay them.
            SingletonBase<UIManager>.Instance.GetScript<WorkConditionPanel>().RefreshUI();

            if (m_EffectList.Length != 0)
			{
                for (int i = 0; i < m_EffectList.Length; i++)
				{
                    m_EffectList[i].gameObject.SetActive(false);
                }

            }
        }
        public override void SetLayer(int layer)
        {
            base.SetLayer(layer);

			// Each effect and each of its direct children need a Renderer; all of them get the
			// panel layer, and the name badge Canvas goes one above so it draws over them.
			for (int i = 0; i < m_EffectList.Length; i++)
			{
                if (m_EffectList[i].transform.childCount > 0)
                {
                    for (int j = 0; j < m_EffectList[i].transform.childCount; j++)
					{
                        m_EffectList[i].transform.GetChild(j).GetComponent<Renderer>().sortingOrder = layer;
                    }
                   
                }
                m_EffectList[i].GetComponent<Renderer>().sortingOrder = layer;
			}
            nameBG.GetComponent<Canvas>().sortingOrder=layer+1;
		}
	}
