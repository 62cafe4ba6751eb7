// Stand-in for the device's side of AndroidPlugin: Unity's Java bridge (AndroidJavaClass,
// AndroidJavaObject, AndroidJavaRunnable) and the app's Java activity as one C# class. Whatever
// class name the bridge is given, it reaches this activity. Analytics and push are printed (the
// push settings are kept); the native dialog is printed and the host answers it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
  public delegate void AndroidJavaRunnable();

  public class AndroidJavaObject : IDisposable
  {
    internal object target;

    public void Call(string method, params object[] args) { Invoke(target, method, args); }
    public void Dispose() { }

    internal static object Invoke(object target, string method, object[] args)
    {
      return typeof(AndroidActivity).GetMethod(method).Invoke(target, args);
    }
  }

  public class AndroidJavaClass : AndroidJavaObject
  {
    public AndroidJavaClass(string className) { }

    public void CallStatic(string method, params object[] args) { Invoke(null, method, args); }
    public T CallStatic<T>(string method, params object[] args) { return (T)Invoke(null, method, args); }

    public T GetStatic<T>(string field)
    {
      object value = typeof(AndroidActivity).GetField(field).GetValue(null);
      return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { target = value } : (T)value;
    }
  }
}

public class AndroidActivity
{
  public static AndroidActivity mContext = new AndroidActivity();
  static string pushObject, pushMethod;
  static HashSet<string> channels = new HashSet<string>();
  string[] dialog;
  string[] shown;

  public static void startSession(string trackId) { Engine.Print("[analytics] session " + trackId); }
  public static bool isAvailable() { return true; }
  public static void logScreen(string screenName) { Engine.Print("[analytics] screen " + screenName); }
  public static void logEvent(string category, string action, string label) { Engine.Print("[analytics] event " + category + " " + action + " " + label); }

  public static void logTimedEvent(string category, string variable, string label, long time)
  {
    Engine.Print("[analytics] timed " + category + " " + variable + " " + label + " " + time);
  }

  public static void setPushCallback(string obj, string method)
  {
    pushObject = obj;
    pushMethod = method;
    Engine.Print("[push] callback " + obj + "." + method);
  }

  public static void subscribeChannel(string channel, string obj, string method)
  {
    channels.Add(channel);
    Engine.Print("[push] subscribed " + channel);
  }

  public static void unsubscribeChannel(string channel, string obj, string method)
  {
    channels.Remove(channel);
    Engine.Print("[push] unsubscribed " + channel);
  }

  public void runOnUiThread(AndroidJavaRunnable runnable) { runnable(); }

  public void createAlertDialog(string title, string message, string neutral, string positive, string negative, string obj, string method)
  {
    dialog = new[] { title, message, neutral, positive, negative, obj, method };
  }

  public void showAlertDialog()
  {
    shown = dialog;
    string buttons = "";
    for (int i = 2; i < 5; i++) if (shown[i] != null) buttons += " [" + shown[i] + "]";
    Engine.Print("[dialog] " + shown[0] + ": " + shown[1] + buttons);
  }

  /// <summary>The host's press of "neutral", "positive" or "negative", sent to the object and
  /// method that the dialog names, as UnitySendMessage does.</summary>
  public static void Answer(string button)
  {
    string[] open = mContext.shown;
    mContext.shown = null;
    GameObject target = open == null ? null : GameObject.Find(open[5]);
    if (target == null) Engine.Print("[dialog] none open");
    else target.SendMessage(open[6], button, SendMessageOptions.RequireReceiver);
  }
}
