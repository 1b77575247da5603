using System;

namespace ObmeMex.Properties
{
    /// <summary>
    ///     Marks publicly available API that must be kept and is therefore treated as used.
    /// </summary>
    [MeansImplicitUse]
    public sealed class PublicAPIAttribute : Attribute
    {
        public PublicAPIAttribute()
        {
        }

        public PublicAPIAttribute([NotNull] string comment)
        {
            Comment = comment;
        }

        /// <summary>
        /// Assigned only by the constructor that takes a comment; the private setter blocks outside
        /// changes.
        /// </summary>
        [NotNull]
        public string Comment { get; private set; }
    }
}
