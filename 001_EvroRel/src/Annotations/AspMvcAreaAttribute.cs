using System;
using JetBrains.Annotations;

namespace EvroRel.Annotations
{
  /// <summary>
  /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC area.
  /// Use this attribute for custom wrappers similar to <c>System.Web.Mvc.Html.ChildActionExtensions.RenderAction(HtmlHelper, String, String)</c>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcAreaAttribute : PathReferenceAttribute {
    /// <summary>
    /// With this constructor AnonymousProperty stays null even though it is marked NotNull.
    /// </summary>
    public AspMvcAreaAttribute() { }
    public AspMvcAreaAttribute([NotNull] string anonymousProperty) {
      // The name is stored exactly as passed; nothing here checks it for null or empty.
      AnonymousProperty = anonymousProperty;
    }

    [NotNull]
    public string AnonymousProperty { get; private set; }
  }
}
