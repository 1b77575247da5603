/*
 * Declares two marker attributes that hold no data; the format string passed to the first one is
 * not kept.
 */
namespace ObmeMex.Properties
{
    using System;

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaViewLocationFormatAttribute : Attribute
    {
        #region Constructors and Destructors

        public AspMvcAreaViewLocationFormatAttribute(string format)
        {
        }

        #endregion
    }

    /// <summary>
    /// Can be placed once per target on methods, parameters, properties, delegates and fields, and
    /// is inherited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
