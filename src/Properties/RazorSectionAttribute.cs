/*
 * Declares marker attributes with no behaviour of their own. Only LocalizationRequiredAttribute
 * carries data: a Required flag.
 */
using System;

namespace ObmeMex.Properties
{
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
  public sealed class RazorSectionAttribute : Attribute {}

  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AspMvcTemplateAttribute : Attribute {}

  [AttributeUsage(AttributeTargets.Method, Inherited = true)]
  public sealed class PureAttribute : Attribute {}

  /// <summary>
  /// Indicates that marked element should be localized or not.
  /// </summary>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
  public sealed class LocalizationRequiredAttribute : Attribute
  {
    /// <summary>
    /// The parameterless form sets Required to true.
    /// </summary>
    public LocalizationRequiredAttribute() : this(true) {}
    public LocalizationRequiredAttribute(bool required)
    {
      Required = required;
    }

    /// <summary>
    /// The setter is private, so the flag is fixed when the attribute is constructed.
    /// </summary>
    public bool Required { get; private set; }
  }
}
