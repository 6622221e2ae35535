/*
 * Marker attribute for methods; it carries no data or behavior.
 */
using System;

namespace Assets.Tools.DebuggingAssets.CodeBase
{
  [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
  public class ConsoleFunction : Attribute
  {
  }
}
