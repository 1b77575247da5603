namespace ObmeMex.Properties
{
    /// <summary>
    ///     ASP-specific attribute. Indicates that the marked parameter is a Model Type used by ASP routines.
    ///     Use this attribute for custom wrappers similar to
    ///     <c>System.Web.Mvc.Controller.View(String, Object)</c>
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : System.Attribute
    {
        // ReSharper disable once UnusedMember.Global
        public AspMvcModelTypeAttribute()
        {
        }
    }
}
