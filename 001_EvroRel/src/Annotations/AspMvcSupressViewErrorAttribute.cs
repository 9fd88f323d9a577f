using System;

namespace EvroRel.Annotations
{
  /// <summary>
  /// ASP.NET MVC attribute. When applied to a class or a method,
  /// turns off the checks of MVC views inside it.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
  public sealed class AspMvcSupressViewErrorAttribute : Attribute {
  }
}
