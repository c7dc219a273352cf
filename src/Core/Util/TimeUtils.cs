/*
 * Returns the current UTC time as whole seconds since the Unix epoch, truncated.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Core.Util
{
  public class TimeUtils
  {
    public static int GetTime()
    {
      var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
      return (int)(DateTime.UtcNow - epoch).TotalSeconds;
    }
  }
}
