/*
 * Custom attribute that stores an optional name string.
 */
using System;

public class SignalAttribute : Attribute
{
  public string name;

  public SignalAttribute()
  {
  }

  public SignalAttribute(string name)
  {
    this.name = name;
  }
}
