using System;

namespace EvroRel.Annotations
{
  /// <summary>
  /// Indicates that a parameter is a path to a file or a folder within a web project.
  /// The ASP.NET MVC attributes that name views and areas derive from it.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public class PathReferenceAttribute : Attribute {
  }
}
