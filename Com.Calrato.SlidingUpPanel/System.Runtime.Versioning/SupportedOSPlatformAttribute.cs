/*
 * Declares an attribute that names a supported OS platform. Because of the Conditional attribute,
 * its uses are dropped from builds unless the NEVER symbol is defined.
 */
using System;

namespace System.Runtime.Versioning {
	[AttributeUsage (
		AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct |
		AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event,
		AllowMultiple = true,
		Inherited = false)]
	[global::System.Diagnostics.Conditional ("NEVER")]
	internal sealed class SupportedOSPlatformAttribute : Attribute {
		public SupportedOSPlatformAttribute (string platformName) { }
	}
}
