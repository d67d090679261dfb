// The binding generator puts [SupportedOSPlatform] on the AnimatorCompletion delegate
// (registrar.managed.cs), a target the BCL attribute does not allow (CS0592). This copy, which
// also allows delegates, is used for this assembly only, so the generated file stays as it is.
namespace System.Runtime.Versioning
{
	[AttributeUsage (AttributeTargets.All, AllowMultiple = true, Inherited = false)]
	internal sealed class SupportedOSPlatformAttribute : Attribute
	{
		public SupportedOSPlatformAttribute (string platformName)
		{
			PlatformName = platformName;
		}

		public string PlatformName { get; }
	}
}
