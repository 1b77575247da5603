/*
 * Attribute that can be placed on any target and records two flag values, a use kind and a target
 * kind, for later reading.
 */
namespace ObmeMex.Properties
{
    using System;

    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
        /// <summary>
        /// Every shorter constructor fills the missing flags with Default and chains to the
        /// two-argument one, which alone sets both properties.
        /// </summary>
        public UsedImplicitlyAttribute()
            : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default)
        {
        }

        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags)
            : this(useKindFlags, ImplicitUseTargetFlags.Default)
        {
        }

        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags)
            : this(ImplicitUseKindFlags.Default, targetFlags)
        {
        }

        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
        {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }

        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }
}
