using System;

namespace EvroRel.Annotations
{
  /// <summary>
  /// Razor attribute. Indicates that a parameter is a markup section.
  /// Use this attribute for custom wrappers similar to
  /// <c>System.Web.WebPages.WebPageBase.RenderSection(String)</c>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
  public sealed class RazorSectionAttribute : Attribute {
  }
}
