// Stand-in for the game engine (Unity), not the engine itself: input, the camera and 2D ray casts,
// with only the members that the game's scripts and the example call.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    // What the host delivers for one frame; the frame loop clears it when the frame is over.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static bool mouseDown;
        public static bool mouseHeld;
        public static bool mouseUp;
        // Key and button events, such as "KeyUp Escape", "KeyDown b" or "ButtonUp B".
        public static readonly HashSet<string> events = new HashSet<string>();

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return events.Contains("KeyUp " + key);
        }

        public static bool GetKeyDown(string name)
        {
            return events.Contains("KeyDown " + name);
        }

        public static bool GetButtonUp(string name)
        {
            return events.Contains("ButtonUp " + name);
        }

        internal static void Clear()
        {
            touches = new Touch[0];
            mouseDown = false;
            mouseHeld = false;
            mouseUp = false;
            events.Clear();
        }
    }

    // An orthographic camera; the screen is pixelHeight pixels high and aspect times that wide.
    public class Camera : Component
    {
        public float aspect = 9f / 16f;
        public float orthographicSize = 5f;
        public float pixelHeight = 1920f;

        // The active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x * 2 - 1) * orthographicSize * aspect, p.y + (v.y * 2 - 1) * orthographicSize, p.z + v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(s.x / (pixelHeight * aspect), s.y / pixelHeight, s.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / (orthographicSize * aspect) + 1) / 2 * pixelHeight * aspect, ((w.y - p.y) / orthographicSize + 1) / 2 * pixelHeight, w.z - p.z);
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        // The scripts cast with no direction, a test of the point itself: the hit is the first box
        // collider, in scene order, on an active object whose box (size times scale, around its
        // position) holds the point. Objects here have no layers, so every mask takes them all.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            foreach (GameObject go in Engine.scene)
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box != null && go.activeInHierarchy)
                {
                    Vector3 p = go.transform.position;
                    Vector3 s = go.transform.localScale;
                    if (Mathf.Abs(origin.x - p.x) <= box.size.x * s.x / 2 && Mathf.Abs(origin.y - p.y) <= box.size.y * s.y / 2)
                    {
                        return new RaycastHit2D { collider = box };
                    }
                }
            }
            return new RaycastHit2D();
        }
    }
}
