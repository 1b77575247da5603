using System;

namespace ObmeMex.Properties {
    /// <summary>
    /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter
    /// is an MVC display template name. Use this attribute
    /// to include an extra custom display template into validation patterns
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute {
        /// <summary>
        /// Carries no data; only its presence on a parameter matters.
        /// </summary>
        public AspMvcDisplayTemplateAttribute() { }
    }
}
