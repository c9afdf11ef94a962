/*
 * Trigger handler for an entity that carries the black seed. When its trigger touches another
 * entity's collider that is not already black-seeded, the carrier's target is cleared and it
 * switches to come_back. The touched entity then receives the seed and switches to the black
 * state.
 */
using UnityEngine;

public class RoomBlackSeedCollier : MonoBehaviour
{
    public RoomEntity roomEntity;

    private void OnTriggerEnter(Collider other)
     {
        if (null == roomEntity)
        {
            return;
        }

        if (!roomEntity.isHostBlackSeed)
        {
            return;
        }

        RoomEntityCollier roomEntityCollier = other.gameObject.GetComponent<RoomEntityCollier>();
        if (null == roomEntityCollier)
        {
            return;
        }

        if(roomEntityCollier.roomEntity == null)
        {
            return;
        }

        if(roomEntityCollier.roomEntity.isBlackSeed)
        {
            return;
        }

        roomEntity.blackseed_target = null;
        roomEntity.fsmClass.SetState(RoomEntity.eFSM_STATE.come_back);

        roomEntityCollier.roomEntity.ApplyBlackSeed();
        roomEntityCollier.roomEntity.fsmClass.SetState(RoomEntity.eFSM_STATE.black);
    }
}
