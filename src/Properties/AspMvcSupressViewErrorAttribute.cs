/*
 * Declares an empty marker attribute, with no members, that can be applied to classes and methods.
 */
using System;
namespace ObmeMex.Properties
{
    [global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute
    {
        public AspMvcSupressViewErrorAttribute() { }
    }
}
