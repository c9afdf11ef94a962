using UnityEngine;

public class UIPlayTimer : MonoBehaviour
{
}
