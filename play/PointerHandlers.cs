using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The scene's event trigger on an object: what a finger down, a finger up, a tap and a hold of
/// half a second call. The host hands the finger on to it.
/// </summary>
public class PointerHandlers : MonoBehaviour
{
    public const float LongPressSeconds = 0.5f;

    public UnityEvent down = new UnityEvent();
    public UnityEvent up = new UnityEvent();
    public UnityEvent tap = new UnityEvent();
    public UnityEvent longPress = new UnityEvent();

    float pressedAt = -1f;
    bool longPressed;

    public void Down()
    {
        pressedAt = Time.time;
        longPressed = false;
        down.Invoke();
    }

    public void Up()
    {
        bool held = pressedAt >= 0f && Time.time - pressedAt >= LongPressSeconds;
        pressedAt = -1f;
        up.Invoke();
        if (!held)
        {
            tap.Invoke();
        }
    }

    void Update()
    {
        if (pressedAt >= 0f && !longPressed && Time.time - pressedAt >= LongPressSeconds)
        {
            longPressed = true;
            longPress.Invoke();
        }
    }
}
