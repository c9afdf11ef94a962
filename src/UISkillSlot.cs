using UnityEngine;

public class UISkillSlot : MonoBehaviour
{
}
