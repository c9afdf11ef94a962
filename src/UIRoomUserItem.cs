/*
 * Displays one collectible entity as an icon button, greyed out when the player has no collect
 * data for it. Open binds the record and the callback. Awake wires the button once, so each click
 * plays the button sound and then hands this item to the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoomUserItem : UIListItem
{

    public Button btnClick;
    public Image imgIcon;
    public GameObject imgDisable;

    public delegate void ClickEvent(UIRoomUserItem _item);
    public ClickEvent m_clickEvent;

    public EntityRecord entityrecord;


    public bool isDisable
    {
        get
        {
            // With no overlay assigned, the item always reports itself as enabled.
            if(null == imgDisable)
            {
                return false;
            }

            return imgDisable.activeSelf;
        }
    }
    

    public void SetDisable( bool _isDisable )
    {
        if(null == imgDisable)
        {
            return;
        }

        // Returns early when the state already matches, so SetActive isn't called again.
        if( imgDisable.activeSelf == _isDisable )
        {
            return;
        }

        imgDisable.SetActive(_isDisable);
    }



    public void Open( EntityRecord _userdata, ClickEvent _event )
    {
        entityrecord = _userdata;
        m_clickEvent = _event;

        imgIcon.sprite = ResUtil.LoadSprite(entityrecord.icon);

        // An item is disabled when the collect lookup for the record's index returns null, that
        // is, the player hasn't collected it.
        SetDisable(null == XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectData(entityrecord.index));
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }


    protected void OnClickEvent()
    {
        if (null != m_clickEvent)
        {
            m_clickEvent(this);
        }
    }

    // Use this for initialization
    void Awake()
    {
        if (null != btnClick)
        {
            // Added before OnClickEvent, so the sound listener runs first on each click.
            btnClick.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
            btnClick.onClick.AddListener(OnClickEvent);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
