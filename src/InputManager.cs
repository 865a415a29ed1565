/*
 * Turns mouse or touch input into menu button presses. Each frame, Update polls touches or the
 * mouse depending on useTouch, hit-tests the pointer against 2D colliders on the mask, and tracks
 * one held button at a time. A press on an object tagged Button enlarges it slightly, and the
 * release restores its scale and passes its GameObject name to GUIManager.ButtonPressed, which
 * performs the action.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    /// <summary>
    /// -1 sets every layer bit, so by default all layers are hit-tested.
    /// </summary>
    public LayerMask mask = -1;
    public GUIManager guiManager;
    public bool useTouch;
    RaycastHit2D hit;
    Vector3 inputPos;

    Vector3 tempScale;
    Transform button;
    /// <summary>
    /// fingerId of the touch holding the button, so other fingers cannot release it.
    /// </summary>
    int buttonFinger;

    void Update()
    {
        if (useTouch)
        {
            GetTouches();
        }
        else
        {
            GetClicks();
        }
    }

    void GetClicks()
    {
        inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        inputPos.z = 0;

        // A zero direction with a distance of 0.1 makes the raycast act as a point test at the
        // pointer.
        hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 0.1f, mask);

        if (Input.GetMouseButtonDown(0))
        {
            if (hit.collider != null)
            {
                if (!GUIManager.disableTouch)
                {
                    ButtonPressed(hit.transform);
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // Dragging off the held button counts as a release, so its action fires then as well.
            if (hit.collider == null)
            {
                if (button)
                {
                    ButtonReleased();
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (button)
            {
                ButtonReleased();
            }
        }
    }

    void GetTouches()
    {
        foreach (Touch touch in Input.touches)
        {
            inputPos = Camera.main.ScreenToWorldPoint(touch.position);
            inputPos.z = 0;

            if (touch.phase == TouchPhase.Began && touch.phase != TouchPhase.Canceled)
            {
                hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 0.1f, mask);
                // !button keeps a second finger from grabbing another button while one is held.
                if (hit.collider != null && !GUIManager.disableTouch && !button)
                {
                    ButtonPressed(hit.transform);
                    buttonFinger = touch.fingerId;
                }
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                hit = Physics2D.Raycast(inputPos, new Vector2(0, 0), 0.1f, mask);
                if (hit.collider == null)
                {
                    if (button && touch.fingerId == buttonFinger)
                    {
                        ButtonReleased();
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (button && touch.fingerId == buttonFinger)
                {
                    ButtonReleased();
                }
            }
        }
    }

    void ButtonPressed(Transform b)
    {
        // Anything not tagged Button is ignored, and button stays unset.
        if (b.tag != "Button")
        {
            return;
        }

        button = b.transform;

        tempScale = button.localScale;
        tempScale.x += 0.015f;
        tempScale.y += 0.015f;
        button.localScale = tempScale;

    }

    void ButtonReleased()
    {
        // Subtracts the same 0.015 added on press, so a scale of 1.0 goes to 1.015 and back to
        // 1.0.
        tempScale = button.localScale;
        tempScale.x -= 0.015f;
        tempScale.y -= 0.015f;
        button.localScale = tempScale;

        // The action runs on release, not on press.
        guiManager.ButtonPressed(button.gameObject.name);

        button = null;
    }
}
