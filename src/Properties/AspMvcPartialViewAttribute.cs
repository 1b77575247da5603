/*
 * Declares two sealed marker attributes: one for parameters or methods, built on
 * PathReferenceAttribute, one for parameters only.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace ObmeMex.Properties
{
	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.Method)]
	public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute { }

	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcMasterAttribute : Attribute { }
}
