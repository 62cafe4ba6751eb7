/*
 * Serializable binding to a method name on a target GameObject, called through SendMessage;
 * argType holds the full name of the expected argument type.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Signal
{
  public GameObject target;
  public string method;
  public string argType;

  public Signal()
  {
  }

  public Signal(Type argType)
  {
    this.argType = argType.FullName;
  }	

	public void Invoke()
	{
		if (target != null && string.IsNullOrEmpty(method) == false)
		{
			// RequireReceiver makes Unity log an error if no component has the method.
			target.SendMessage(method, SendMessageOptions.RequireReceiver);
		}
	}

  public void Invoke(object value)
  {    
    if (argType != null)
    {      
      if (target != null && string.IsNullOrEmpty(method) == false)
      {
        // The runtime type name must match exactly; a subclass or other type only logs an error.
        if (argType.Equals(value.GetType().FullName))
        {
          target.SendMessage(method, value, SendMessageOptions.RequireReceiver);
        }
        else
        {
          Debug.LogError("Incorrect parameter type, expected [" + argType + "], got [" + value.GetType().FullName + "].");
        }
      }
    }
    else
    {
      Invoke();
    }
  }
}
