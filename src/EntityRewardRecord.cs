/*
 * Holds one reward as a type plus a count, both set by the constructor.
 */
using UnityEngine;

public class EntityRewardRecord
{
    public eENTITY_REWARD_TYPE rewardType;
    public int rewardCount;

    public EntityRewardRecord(eENTITY_REWARD_TYPE _type, int _reward)
    {
        rewardType = _type;
        rewardCount = _reward;
    }
}
