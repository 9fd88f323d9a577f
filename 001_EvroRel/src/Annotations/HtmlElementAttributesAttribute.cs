using System;
using JetBrains.Annotations;

namespace EvroRel.Annotations
{
  /// <summary>
  ///  HTML attribute. Indicates that the marked parameter, field or property holds the attributes of an HTML element.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, Inherited = true)]
  public sealed class HtmlElementAttributesAttribute : Attribute {
    /// <summary>
    /// Name remains null when this constructor is used, despite the NotNull mark on the property.
    /// </summary>
    public HtmlElementAttributesAttribute() { }
    public HtmlElementAttributesAttribute([NotNull] string name) {
      // No validation happens; an empty or null name is kept as is.
      Name = name;
    }
    
    [NotNull]
    public string Name { get; private set; }
  }
}
