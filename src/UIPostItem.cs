/*
 * List row for one mailbox post. Open stores the PostData, and ResetData draws its description,
 * date and reward visuals according to rewardType. Clicking the reward button sends a receive
 * request, through UIMasterTool's postDelete coroutine when that tool exists and through HttpMgr
 * otherwise. Either path first returns if a request is already in flight, and opens a loading box
 * before sending. IsSame lets the list find a row by its postIdx.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPostItem : UIListItem {
    public Text textDest = null;
    public Text textDate = null;
    public Button btnReward = null;

    public GameObject gold = null;
    public GameObject seed = null;
    public Text textRewardCount = null;

    public Image user = null;
    public GameObject imgOnlyText;

    public PostData postData = null;

    public void Open(PostData _postData) {
        postData = _postData;
        ResetData();
    }

	/// <summary>
	/// A row without data never matches, even for an index of 0.
	/// </summary>
	public override bool IsSame(int _index) {
        if(null == postData) {
            return false;
        }
        if(postData.postIdx == _index) {
            return true;
        }
        return false;
	}

    public override void ResetData() {
        base.ResetData();

        if(null == postData) {
            return;
        }

        if(null != textDest) {
            textDest.text = postData.textDest;
        }

        if(null != textDate) {
            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read. Year, month, day and hour are printed without padding.
            DateTime date = DateTime.Parse(postData.textDate);

            // Minutes are zero-padded, so 9:05 shows as "9:05".
            textDate.text = string.Format("{0}.{1}.{2} {3}:{4:D2}",
                date.Year, date.Month, date.Day,
                date.Hour, date.Minute);
        }

        // rewardType decides the visuals: 0 text only, 1 seed, 2 gold, 3 an entity icon, 4 a shop
        // item icon. For types 3 and 4, rewardAmount is read as a table index rather than an
        // amount.
        if(null != gold) {
            gold.SetActive(postData.rewardType == 2); 
        }

        if(null != seed) {
            seed.SetActive(postData.rewardType == 1);
        }

        if(null != imgOnlyText) {
            imgOnlyText.SetActive(postData.rewardType == 0);
        }

        // A missing entity or shop record hides the icon instead of showing a stale sprite.
        if(null != user) {
            if(postData.rewardType == 3) {
                EntityRecord record = XcSingleton<TableMgr>.Instance.entityTable.GetRecord(postData.rewardAmount);
                if(null == record) {
                    user.gameObject.SetActive(false);
                } else {
                    user.gameObject.SetActive(true);
                    user.sprite = ResUtil.LoadSprite(record.icon);
                }
            } else if(postData.rewardType == 4) {
                ShopRecord record = XcSingleton<TableMgr>.Instance.shopTable.GetRecord(postData.rewardAmount);
                if(null == record) {
                    user.gameObject.SetActive(false);
                } else {
                    user.gameObject.SetActive(true);
                    user.sprite = ResUtil.LoadSprite(record.icon);
                }
            } else {
                user.gameObject.SetActive(false);
            }
        }

        // Only seed and gold rewards show a count, formatted by MathUtil.GetGoldString.
        if(null != textRewardCount) {
            if(postData.rewardType == 1 || postData.rewardType == 2) {
                textRewardCount.gameObject.SetActive(true);
                textRewardCount.text = MathUtil.GetGoldString(postData.rewardAmount);
            } else {
                textRewardCount.gameObject.SetActive(false);
            }
        }
    }

    private void OnClick_Reward() {
        if(null == postData) {
            return;
        }

        // With UIMasterTool present, the id and password are read from its input fields on every
        // click, and the post ID is set before the send coroutine starts on this row.
        if(null != UIMasterTool.instance) {
            if(UIMasterTool.instance.postDelete.isConnecting) {
                return;
            }
            UIMsgBoxMgr.instance.OpenLoading();
            UIMasterTool.instance.postDelete.id = UIMasterTool.instance.id.text;
            UIMasterTool.instance.postDelete.pass = UIMasterTool.instance.pass.text;
            UIMasterTool.instance.postDelete.PostID = postData.postIdx;
            StartCoroutine(UIMasterTool.instance.postDelete.Send());
        } else {
            // Without the tool, the request goes through HttpMgr's shared postReceive object, with
            // the post ID set just before sending.
            if(HttpMgr.Instance.isConnecting) {
                return;
            }
            UIMsgBoxMgr.instance.OpenLoading();
            HttpMgr.Instance.postReceive.postId = postData.postIdx;
            HttpMgr.Instance.SendHttp(HttpMgr.Instance.postReceive);
        }
    }

    // -------------------------------------------------------------------
    // Mono
    // -------------------------------------------------------------------
    void Awake() {
        // The reward handler is registered before the sound, so it runs first on each click.
        if(null != btnReward) {
            btnReward.onClick.AddListener(OnClick_Reward);
            btnReward.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }
    }
}
