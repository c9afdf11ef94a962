using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A hold button: while pressed it calls pressedActionEvent.
/// </summary>
public class UIButton : MonoBehaviour
{
    public UnityAction pressedActionEvent;
}
