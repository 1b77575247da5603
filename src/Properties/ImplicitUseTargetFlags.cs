using System;

namespace ObmeMex.Properties {
    /// <summary>
    /// Specify what is considered used implicitly
    /// when marked with AttributeUsageAttribute or MeansImplicitUseAttribute
    /// or MeansImplictUseAttribute
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags {
        /// <summary>
        /// Default equals Itself (1), so members count as used only with Members or WithMembers
        /// (3).
        /// </summary>
        Default = Itself,

        Itself = 1,
        
        // Members of entity marked with attribute are considered used
        Members = 2,
        
        // Entity marked with attribute and all its members considered used
        WithMembers = Itself | Members
    }
}
