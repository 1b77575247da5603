/*
 * Declares marker attributes that annotate code elements: AspMvcViewAttribute for methods and
 * parameters, AspMvcViewLocationFormatAttribute for assemblies, and MeansImplicitUseAttribute for
 * classes. Only MeansImplicitUseAttribute keeps data: a use-kind flag and a target flag, chosen
 * through its constructors and readable through read-only properties.
 */
namespace ObmeMex.Properties {
    using System;

    /// <summary>
    ///   ASP.NET MVC View resolve for ASP.NET MVC 4 & ASP.NET Routing (WebForms)
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, AllowMultiple = false)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute {
    }

    /// <summary>
    ///   Indicates view location format for ASP.NET MVC 4 & ASP.NET Routing (WebForms)
    /// </summary>
    /// <example><code>
    /// [assembly: AspMvcViewLocationFormat("Resources/Themes/{2}/{1}/{0}.cshtml")]
    /// 
    /// view = View(viewName:"Edit"); // view location: Resources/Themes/Turquoise/Admin/Edit.cshtml
    /// </code></example>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcViewLocationFormatAttribute : Attribute {
        public AspMvcViewLocationFormatAttribute(string format) {
            
        }
    }
}

namespace ObmeMex.Properties {
    using System;

    /// <summary>
    /// Allowed once per class and inherited by derived classes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class MeansImplicitUseAttribute : Attribute {
        private ImplicitUseKindFlags _useKindFlags;
        private ImplicitUseTargetFlags _targetFlags;
        /// <summary>
        /// Omitted flags default to Default; all three shorter constructors delegate to the
        /// two-argument one.
        /// </summary>
        public MeansImplicitUseAttribute()
            : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default) {
        }

        public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags)
            : this(useKindFlags, ImplicitUseTargetFlags.Default)
        {

        }

        public MeansImplicitUseAttribute(ImplicitUseTargetFlags targetFlags)
            : this(ImplicitUseKindFlags.Default, targetFlags)
        {

        }

        /// <summary>
        /// The only place the flags are assigned.
        /// </summary>
        public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
        {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }

        /// <summary>
        /// The private setter means the flags cannot change after the attribute is constructed.
        /// </summary>
        [UsedImplicitly] public ImplicitUseKindFlags UseKindFlags {
            get { return _useKindFlags; }
            private set { _useKindFlags = value; }
        }

        [UsedImplicitly] public ImplicitUseTargetFlags TargetFlags {
            get { return _targetFlags; }
            private set { _targetFlags = value; }
        }
    }
}
