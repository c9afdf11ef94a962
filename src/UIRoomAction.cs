/*
 * A button that plays the click sound and then asks the main dialog to open the room, doing
 * nothing when no UIMainDlg instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoomAction : MonoBehaviour
{
    public GameObject root;
    public Button btnEnter;

    void OnClick_Enter()
    {
        if (null == UIMainDlg.Instance)
            return;

        UIMainDlg.Instance.OpenRoom();
    }

    void Awake()
    {
        if (null != btnEnter)
        {
            btnEnter.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnEnter.onClick.AddListener(OnClick_Enter);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
