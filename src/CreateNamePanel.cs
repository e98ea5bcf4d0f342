/*
 * Asks the player for a name, pre-filled with a random one from NameManager. Confirm rejects an
 * empty or whitespace-only name, saves it, closes the panel and then starts MainPanel's init; the
 * random button replaces the text with a new name.
 */
using UnityEngine;
using UnityEngine.UI;

//角色没有名字，进行一个命名窗口
public class CreateNamePanel : UIPanel
{
    [SerializeField]
    private InputField m_NameInput;

    [SerializeField]
    private Button m_ConfirmButton;

    [SerializeField]
    private Button m_RandomGetNameButton;

    protected override void OnOpen()
    {
        base.OnOpen();

        // The input is looked up by its child name on each open, replacing the serialized
        // reference.
        m_NameInput = Misc.findChild(this.transform, "NameInput").GetComponent<InputField>();

        //初始到名字库里面获取一个随机名字
        string RandomStr = MonoSingleton<NameManager>.GetSingleton().GetRandomName(); 

        m_NameInput.text = RandomStr;

        Debug.LogError(RandomStr);

    }




    protected override void AddListener()
    {
        m_ConfirmButton.AddListener(() => {

            if (string.IsNullOrWhiteSpace(m_NameInput.text))
            {
                //提示为空
                Debug.LogError("名称为空!");
                return;
            }

            MonoSingleton<DataManager>.GetSingleton().PlayerData.SetPlayerName(m_NameInput.text);

            UIManager.Instance.ClosePanel(this.GetType());

            // MainPanel's init runs only after the name is saved and this panel is closed.
            MainPanel.Instance.init();


        });

        m_RandomGetNameButton.AddListener(()=> {
            m_NameInput.text = MonoSingleton<NameManager>.GetSingleton().GetRandomName();
            Utils.PlayAudio(this, AudioName.点击音效);
        });




    }




}
