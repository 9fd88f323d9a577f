using System;
using JetBrains.Annotations;

namespace EvroRel.Annotations
{
  /// <summary>
  /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC controller.
  /// If applied to a method, the MVC controller name is calculated implicitly from the context.
  /// Use this attribute for custom wrappers similar to
  /// <c>System.Web.Mvc.Html.ChildActionExtensions.RenderAction(HtmlHelper, String, String)</c>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcControllerAttribute : Attribute {
    /// <summary>
    /// The parameterless form leaves AnonymousProperty null, so readers of the attribute must
    /// handle that case.
    /// </summary>
    public AspMvcControllerAttribute() { }
    public AspMvcControllerAttribute([NotNull] string anonymousProperty) {
      // Stored as given; the NotNull marks are annotations only and are not enforced at run time.
      AnonymousProperty = anonymousProperty;
    }

    [NotNull]
    public string AnonymousProperty { get; private set; }
  }
}
