using UnityEngine;

public class UIPlayMisstionList : MonoBehaviour
{
}
