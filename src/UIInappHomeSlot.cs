using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the shop and purchase slots: btnClick plays the button sound and calls OnClick_Enter.
/// </summary>
public class UIInappHomeSlot : MonoBehaviour
{
    public Button btnClick = null;

    protected virtual void Awake()
    {
        if (null != btnClick)
        {
            btnClick.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClick.onClick.AddListener(OnClick_Enter);
        }
    }

    public virtual void Open()
    {
        gameObject.SetActive(true);
    }

    public virtual void ResetData()
    {
    }

    /// <summary>
    /// A disabled slot's button cannot be clicked.
    /// </summary>
    public virtual void SetDisable(bool _is)
    {
        if (null != btnClick)
        {
            btnClick.interactable = !_is;
        }
    }

    public virtual void OnClick_Enter()
    {
    }
}
