// Replacement for NGUI 3's UICamera (the event camera that delivers clicks and drags to the object
// under the touch) and NGUITools, written from what the game calls. The host names the object a
// player touches; the click or drag goes to it with the touch state the scripts read.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { None, Always }

    public class MouseOrTouch
    {
        public ClickNotification clickNotification = ClickNotification.Always;
        public Vector2 pos, delta;
    }

    public static Camera currentCamera;
    public static Vector2 lastTouchPosition;
    public static RaycastHit lastHit;
    public static MouseOrTouch currentTouch;

    void Awake() { if (currentCamera == null) currentCamera = GetComponent<Camera>(); }

    /// <summary>False, with nothing delivered, for an object a player cannot touch: inactive, or
    /// behind a disabled collider or button.</summary>
    public static bool click(GameObject target) { return touch(target, "OnClick", null); }

    public static bool drag(GameObject target, Vector2 delta) { return touch(target, "OnDrag", delta); }

    static bool touch(GameObject target, string message, object arg)
    {
        Collider c = target.GetComponent<Collider>();
        UIButton b = target.GetComponent<UIButton>();
        if (!target.activeInHierarchy || (c != null && !c.enabled) || (b != null && !b.isEnabled)) return false;
        UICamera[] ui = target.transform.root.GetComponentsInChildren<UICamera>();
        currentCamera = ui.Length > 0 ? ui[0].GetComponent<Camera>() : Camera.main;
        Vector3 screen = currentCamera != null ? currentCamera.WorldToScreenPoint(target.transform.position) : Vector3.zero;
        lastTouchPosition = screen;
        lastHit = new RaycastHit { transform = target.transform, point = target.transform.position };
        currentTouch = new MouseOrTouch { pos = screen, delta = arg is Vector2 ? (Vector2)arg : Vector2.zero };
        if (arg == null) target.SendMessage(message);
        else target.SendMessage(message, arg);
        return true;
    }
}

public static class NGUITools
{
    /// <summary>The view's corners: bottom-left, top-left, top-right, bottom-right.</summary>
    public static Vector3[] GetWorldCorners(Camera cam)
    {
        return new[] {
            cam.ViewportToWorldPoint(new Vector3(0, 0, 0)), cam.ViewportToWorldPoint(new Vector3(0, 1, 0)),
            cam.ViewportToWorldPoint(new Vector3(1, 1, 0)), cam.ViewportToWorldPoint(new Vector3(1, 0, 0)) };
    }
}
