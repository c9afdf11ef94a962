/*
 * Runs a room scene and its timed spawns. Open activates the room and sets every mushroom,
 * character and event shop slot to its saved purchase level. It then starts a coroutine that
 * places saved collection entities into stage slots, one per frame, and closes the random box.
 * Each frame, Update counts toward a chance to show the random box and toward a black seed spawn
 * in stage slot 0. Slot-based methods read roomStageSlot, which Find refills from the child
 * RoomStageSlot components. SetEffect plays a timed level effect on the shop model that matches
 * each purchase entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomStage : MonoBehaviour {
    public int skin = 0;

    public RoomShopSlot[] mushroomList = null;
    public RoomShopSlot[] charList = null;
    public RoomShopSlot[] eventList = null;

    public RoomStageSlot[] roomStageSlot = null;
    public RoomBox roombox = null;

    /// <summary>
    /// Seconds since the last random-box roll; it resets to 0 on each roll, whether or not the box
    /// opens.
    /// </summary>
    float m_boxSpawnTime = 0;

    /// <summary>
    /// m_blackSeedTime counts up toward m_maxBlackSeedTime. That threshold is 30 seconds for the
    /// first cycle (set in Start) and maxBlackSeedTime, 60 seconds, for every later cycle.
    /// </summary>
    float m_blackSeedTime = 0;
    float m_maxBlackSeedTime = 0;
    float maxBlackSeedTime = 60;

    // -------------------------------------------------------------------
    // Base
    // -------------------------------------------------------------------
    public void Find() {
        roomStageSlot = this.gameObject.GetComponentsInChildren<RoomStageSlot>();
    }

    /// <summary>
    /// Returns the first non-null slot in array order that has no roomEntity, or null when every
    /// slot is taken or the array is empty.
    /// </summary>
    public RoomStageSlot GetEmptyStageSlot() {
        for(int i = 0; i < roomStageSlot.Length; ++i) {
            if(null == roomStageSlot[i]) {
                continue;
            }
            if(null != roomStageSlot[i].roomEntity) {
                continue;
            }
            return roomStageSlot[i];
        }
        return null;
    }

    /// <summary>
    /// Calls SunshineUpdate on every collected entry that already has a placed roomEntity; null
    /// entries and unplaced ones are skipped.
    /// </summary>
    public void ResetCharSize() {
        for(int i = 0; i < XcSingleton<GameInfoMgr>.Instance.collectData.getCollectList.Count; ++i) {
            CollectSaveData saveData = XcSingleton<GameInfoMgr>.Instance.collectData.getCollectList[i];
            if(null == saveData) {
                continue;
            }
            if(null == saveData.roomEntity) {
                continue;
            }
            saveData.roomEntity.SunshineUpdate();
        }
    }

    /// <summary>
    /// Sends each purchase entry to the slot array for its shape type, with the entry's index and
    /// level; other shape types are ignored.
    /// </summary>
    public void SetEffect(List<RoomStageMgr.BuyShowData> _list) {
        for(int i = 0; i < _list.Count; ++i) {
            switch(_list[i].buyType) {
                case eSHAPE_TYPE.CHAR:
                    SetEffect_slot(charList, _list[i].buyIndex, _list[i].buyLevel);
                    break;
                case eSHAPE_TYPE.EVENT:
                    SetEffect_slot(eventList, _list[i].buyIndex, _list[i].buyLevel);
                    break;
                case eSHAPE_TYPE.MUSHROOM:
                    SetEffect_slot(mushroomList, _list[i].buyIndex, _list[i].buyLevel);
                    break;
            }
        }
    }

    /// <summary>
    /// Out-of-range indices and levels without a model do nothing. GetModel is one-based, so a
    /// level of 0 plays no effect. The effect is parented under the model and destroyed after 6
    /// seconds.
    /// </summary>
    void SetEffect_slot(RoomShopSlot[] _slot, int _index, int _level) {
        if(_index < 0) {
            return;
        }

        if(_slot.Length <= _index) {
            return;
        }

        GameObject obj = _slot[_index].GetModel(_level);

        if(null == obj) {
            return;
        }

        GameObject effect = ResUtil.CreateGameObject("FX/cr_lv_fx", obj.transform);

        if(null == effect) {
            return;
        }

        Destroy(effect, 6.0f);
    }

    /// <summary>
    /// The array position i is also the shop index passed to GetBuy_shape. A null entry is logged
    /// and skipped, so the other slots still open.
    /// </summary>
    public void Open() {
        this.gameObject.SetActive(true);
        for(int i = 0; i < mushroomList.Length; ++i) {
            if(null == mushroomList[i]) {
                Debug.LogError("RoomStage::Open()[ null == mushroomList[i] ] : " + i);
                continue;
            }
            mushroomList[i].Open(XcSingleton<GameInfoMgr>.Instance.shopData.GetBuy_shape(eSHAPE_TYPE.MUSHROOM, i));
        }

        for(int i = 0; i < charList.Length; ++i) {
            if(null == charList[i]) {
                Debug.LogError("RoomStage::Open()[ null == charList[i] ] : " + i);
                continue;
            }
            charList[i].Open(XcSingleton<GameInfoMgr>.Instance.shopData.GetBuy_shape(eSHAPE_TYPE.CHAR, i));
        }

        for(int i = 0; i < eventList.Length; ++i) {
            if(null == eventList[i]) {
                Debug.LogError("RoomStage::Open()[ null == eventList[i] ] : " + i);
                continue;
            }
            eventList[i].Open(XcSingleton<GameInfoMgr>.Instance.shopData.GetBuy_shape(eSHAPE_TYPE.EVENT, i));
        }

        // Entity creation runs as a coroutine so the placements are spread across frames instead
        // of all landing in Open.
        StartCoroutine(CreateChar());

        if(null != roombox) {
            roombox.Close();
        }
    }

    /// <summary>
    /// Entries with tableIdx 0 are skipped unless they are black seeds, because stage slot 0 is the
    /// one Update_blackSeed fills. A tableIdx beyond the slot array is logged and skipped.
    /// </summary>
    IEnumerator CreateChar() {
        for(int i = 0; i < XcSingleton<GameInfoMgr>.Instance.collectData.getCollectList.Count; ++i) {
            CollectSaveData _collectdata = XcSingleton<GameInfoMgr>.Instance.collectData.getCollectList[i];
            if(null == _collectdata) {
                continue;
            }
            if(0 == _collectdata.tableIdx && false == _collectdata.isBlackSeed) {
                continue;
            }
            if(roomStageSlot.Length <= _collectdata.tableIdx) {
                Debug.LogError("room stage slot count empty : " + roomStageSlot.Length);
                continue;
            }

            // Yields before each Create, so one entity appears per frame and the first appears one
            // frame after Open.
            yield return null;
            roomStageSlot[_collectdata.tableIdx].Create(_collectdata);
        }
    }

    /// <summary>
    /// Returns the placed entity object for a stage slot, or null when the index is past the array
    /// or the slot is empty.
    /// </summary>
    public GameObject GetCollectDataModel(int _tableIdx) {
        if(roomStageSlot.Length <= _tableIdx) {
            return null;
        }

        if(null == roomStageSlot[_tableIdx].roomEntity) {
            return null;
        }

        return roomStageSlot[_tableIdx].roomEntity.gameObject;
    }

    /// <summary>
    /// Checks the index against the chosen array, then defers to RoomShopSlot.GetModel with its
    /// one-based level. Unknown shape types return null.
    /// </summary>
    public GameObject GetModel(eSHAPE_TYPE _type, int _index, int _level) {
        switch(_type) {
            case eSHAPE_TYPE.CHAR:
                if(charList.Length <= _index) {
                    return null;
                }
                return charList[_index].GetModel(_level);
            case eSHAPE_TYPE.EVENT:
                if(eventList.Length <= _index) {
                    return null;
                }
                return eventList[_index].GetModel(_level);
            case eSHAPE_TYPE.MUSHROOM:
                if(mushroomList.Length <= _index) {
                    return null;
                }
                return mushroomList[_index].GetModel(_level);
        }
        return null;
    }

    void Start() {
        m_maxBlackSeedTime = 30;
    }

	// Update is called once per frame
	void Update() {
        m_boxSpawnTime += Time.deltaTime;

        // Without a box click, a roll happens about every 30 seconds; once isRandomBoxClick is
        // set, about every 180 seconds.
        float time = 30.0f;
        if(XcSingleton<GameInfoMgr>.Instance.isRandomBoxClick) {
            time = 180.0f;
        }

        if(m_boxSpawnTime > time) {
            m_boxSpawnTime = 0;

            // Random.Range(0, 100) yields 0 to 99, so values below 50 give an even chance of
            // opening the box.
            if(Random.Range(0, 100) < 50) {
                if(null != roombox) {
                    roombox.Open();
                }
            }
        }

        Update_blackSeed();
	}

    /// <summary>
    /// Each time the timer passes its threshold, the threshold is set to 60 and the timer resets
    /// before the roll. A skipped or failed attempt therefore waits a full cycle.
    /// </summary>
    void Update_blackSeed() {
        m_blackSeedTime += Time.deltaTime;

        if(m_blackSeedTime > m_maxBlackSeedTime) {
            m_maxBlackSeedTime = maxBlackSeedTime;
            m_blackSeedTime = 0;

            // A roll below the value from GetBlackSeedSpawnRate skips the spawn. With a value of
            // 70, the spawn goes ahead only on rolls 70 to 99.
            if(Random.Range(0, 100) < XcSingleton<GameInfoMgr>.Instance.GetBlackSeedSpawnRate()) {
                return;
            }

            // Collection entry 0 holds the black seed. If it is already flagged, nothing happens.
            // If it does not exist, it is added and then fetched again, so collectdata is the
            // stored instance.
            CollectSaveData collectdata = XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectData(0);
            if(null != collectdata) {
                // 이미 건설완료임
                if(collectdata.isBlackSeed) {
                    return;
                }
            } else {
                XcSingleton<GameInfoMgr>.Instance.collectData.AddCollectData(0);
                collectdata = XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectData(0);
            }

            // The flag is set before Create so the slot receives the entry already marked as a
            // black seed.
            collectdata.isBlackSeed = true;
            roomStageSlot[0].Create(collectdata);
        }
    }
}
