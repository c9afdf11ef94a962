/*
 * Shows a shop board's purchased level by turning on one child object per owned level, and returns
 * the object that stands for a given level. Open treats missing save data as level 0, and SetLevel
 * activates the first N entries of levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomShopSlot : MonoBehaviour {
    public GameObject[] levels = null;

    // -------------------------------------------------------------------
    // Base
    // -------------------------------------------------------------------
    public void Open(ShopSaveData _shopData) {
        if(null == _shopData) {
            SetLevel(0);
            return;
        }
        SetLevel(_shopData.level);
    }

    public void SetLevel(int _level) {
        for(int i = 0; i < levels.Length; ++i) {
            //i 레벨 인덱스
            //_level 상점판의 레벨

            if(null == levels[i]) {
                Debug.LogError("RoomShopSlot::SetLevel()[ _level : " + _level);
                continue;
            }

            // Index i is zero-based and _level counts owned levels, so level 2 turns on entries 0
            // and 1 and turns off the rest.
            if(i < _level) {
                levels[i].SetActive(true);
                continue;
            }
            levels[i].SetActive(false);
        }
    }

    /// <summary>
    /// Levels are one-based here: level 1 maps to levels[0], and level 0, a negative level or one
    /// past the array returns null.
    /// </summary>
    public GameObject GetModel(int _level) {
        _level--;

        if(_level < 0) {
            return null;
        }

        if(levels.Length <= _level) {
            return null;
        }

        return levels[_level];
    }
}
