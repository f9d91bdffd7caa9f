// Stand-in for the 2D Toolkit UI (tk2d): sprites that draw nothing, a UI item that reports the
// pointer's press and release and sends a method name on a click, and a UI manager that takes the
// pointer from the host and raises its input update every frame.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour { }

public class tk2dSlicedSprite : MonoBehaviour { }

public class tk2dUIBaseItemControl : MonoBehaviour
{
    public tk2dUIItem uiItem;
}

public struct tk2dUITouch
{
    public Vector2 position;
}

public class tk2dUIItem : MonoBehaviour
{
    // A click sends this method name to this object.
    public GameObject sendTarget;
    public string sendMethod;

    internal Vector2 pointer;

    public event Action OnDown;
    public event Action OnRelease;

    // The pointer's screen position.
    public tk2dUITouch Touch { get { return new tk2dUITouch { position = pointer }; } }

    internal void Down() { if (OnDown != null) OnDown(); }
    internal void Release() { if (OnRelease != null) OnRelease(); }
}

public class tk2dUIManager : MonoBehaviour
{
    static tk2dUIManager instance;
    tk2dUIItem pressed;

    public static tk2dUIManager Instance
    {
        get
        {
            if (!instance) instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
            return instance;
        }
    }

    public static tk2dUIManager Instance__NoCreate { get { return instance ? instance : null; } }

    public event Action OnInputUpdate;

    void Update()
    {
        if (OnInputUpdate != null) OnInputUpdate();
    }

    public Camera GetUICameraForControl(GameObject control) { return FindObjectOfType<Camera>(); }

    // The pointer, from the host, at a screen point.
    public void Press(Vector2 point)
    {
        pressed = ItemAt(point);
        Move(point);
        if (pressed) pressed.Down();
    }

    public void Move(Vector2 point)
    {
        if (pressed) pressed.pointer = point;
    }

    public void Release(Vector2 point)
    {
        var item = pressed;
        if (!item) return;
        Move(point);
        pressed = null;
        item.Release();
        if (ItemAt(point) == item && item.sendTarget) item.sendTarget.SendMessage(item.sendMethod);
    }

    // The first UI item that a ray from the camera through the point hits.
    tk2dUIItem ItemAt(Vector2 point)
    {
        var origin = GetUICameraForControl(gameObject).ScreenToWorldPoint(point);
        foreach (var hit in Physics.RaycastAll(origin, Vector3.forward, Mathf.Infinity))
        {
            var item = hit.collider.GetComponent<tk2dUIItem>();
            if (item) return item;
        }
        return null;
    }
}
