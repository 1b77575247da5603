/*
 * Declares attributes that only carry metadata for code annotations and run no logic of their own;
 * AspMvcMasterLocationFormatAttribute does not keep the format string it is given.
 */
using System;

namespace ObmeMex.Properties
{
    /// <summary>
    /// AllowMultiple lets one assembly declare several location formats.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcMasterLocationFormatAttribute : Attribute
    {
        public AspMvcMasterLocationFormatAttribute(string format)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public class PathReferenceAttribute : Attribute
    {
        [NotNull]
        public string BasePath { get; private set; }

        public PathReferenceAttribute()
        {
        }

        public PathReferenceAttribute([PathReference] string basePath)
        {
            BasePath = basePath;
        }
    }

    /// <summary>
    /// Applied to itself, this attribute restricts its own use to classes that derive from
    /// Attribute.
    /// </summary>
    [BaseTypeRequired(typeof(Attribute))]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        [NotNull]
        public Type BaseType { get; private set; }

        public BaseTypeRequiredAttribute([NotNull] Type baseType)
        {
            BaseType = baseType;
        }
    }
}
