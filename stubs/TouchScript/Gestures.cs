// Replacement of the TouchScript gestures that src/ listens to, written from its calls: one pointer
// (the mouse), hit-tested through Physics2D.OverlapPoint, so that a collider in front blocks it.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
  /// <summary>Takes a press when the front-most collider under the pointer is its own object's.</summary>
  public abstract class Gesture : MonoBehaviour
  {
    bool pressed;

    protected void Update()
    {
      if (Input.GetMouseButtonDown(0) && Over()) { pressed = true; Began(); }
      else if (Input.GetMouseButtonUp(0) && pressed) { pressed = false; Ended(Over()); }
    }

    bool Over()
    {
      Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
      return hit && hit.gameObject == gameObject;
    }

    protected virtual void Began() { }
    protected virtual void Ended(bool over) { }
  }

  public class PressGesture : Gesture
  {
    public event EventHandler<EventArgs> Pressed;
    protected override void Began() { if (Pressed != null) Pressed(this, EventArgs.Empty); }
  }

  public class ReleaseGesture : Gesture
  {
    public event EventHandler<EventArgs> Released;
    protected override void Ended(bool over) { if (Released != null) Released(this, EventArgs.Empty); }
  }

  /// <summary>A press released while the pointer is still over the object.</summary>
  public class TapGesture : Gesture
  {
    public event EventHandler<EventArgs> Tapped;
    protected override void Ended(bool over) { if (over && Tapped != null) Tapped(this, EventArgs.Empty); }
  }
}
