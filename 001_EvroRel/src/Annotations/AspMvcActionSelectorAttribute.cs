using System;

namespace EvroRel.Annotations
{
  /// <summary>
  /// ASP.NET MVC attribute. When applied to a parameter of an attribute,
  /// indicates that this parameter is an MVC action name.
  /// Use this attribute for custom wrappers similar to
  /// <c>System.Web.Mvc.Html.LinkExtensions.ActionLink(HtmlHelper, String, String)</c>.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
  public sealed class AspMvcActionSelectorAttribute : Attribute {
  }
}
