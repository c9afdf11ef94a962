using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A hold button: while pressed it calls pressedActionEvent each frame.
/// </summary>
public class UIButton : MonoBehaviour
{
    public UnityAction pressedActionEvent;

    bool m_isPressed;

    public void OnPointerDown()
    {
        m_isPressed = true;
    }

    public void OnPointerUp()
    {
        m_isPressed = false;
    }

    void Update()
    {
        if (m_isPressed && null != pressedActionEvent)
            pressedActionEvent();
    }
}
