using System;
using JetBrains.Annotations;

namespace EvroRel.Annotations
{
  /// <summary>
  ///  HTML attribute. Indicates that the marked parameter, field or property holds a value of the named HTML attribute.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, Inherited = true)]
  public sealed class HtmlAttributeValueAttribute : Attribute {
    /// <summary>
    /// Only one constructor exists, so every use must give the HTML attribute name.
    /// </summary>
    public HtmlAttributeValueAttribute([NotNull] string name) {
      // The value is stored unchecked; NotNull here is a hint and not a run-time guard.
      Name = name;
    }
    
    [NotNull]
    public string Name { get; private set; }
  }
}
