/*
 * Scene-wide singleton whose Update fires keyboard shortcuts. S opens TreasurePanel with 20, W
 * shows a tip with prop 10001 x100, and R shows a feeling popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public static GameManager Instance
    {
        get
        {
            // Reuses an existing GameManager in the scene before creating a new GameObject, and
            // Init runs only when the cached field is first filled.
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<GameManager>();
                if (instance == null)
                {
                    instance = new GameObject().transform.Reset().gameObject.AddComponent<GameManager>();
                }
                instance?.Init();
            }
            return instance;
        }
    }

    private void Init()
    {

    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            UIManager.Instance.OpenPanel<TreasurePanel>(20);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            UITip.Tip("哇哈哈哈哈哈哈", new PropData[] { new PropData(10001, 100) });
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            // The integer Random.Range excludes its maximum, so the amount is 10 to 99.
            UITip.PeelGoodFeeling(Random.Range(10, 100), new Vector2(0, 0), 100);
        }
    }
}
