/*
 * Declares a parameterless callback delegate that returns nothing, usable on the four Apple
 * platforms listed below.
 */
namespace Dratanor.ConnectionManager.Mac.Native {
	/// <summary>
	/// Platform analyzers warn about uses from other platforms or from OS versions older than those
	/// named.
	/// </summary>
	[System.Runtime.Versioning.SupportedOSPlatform ("maccatalyst14.0")]
	[System.Runtime.Versioning.SupportedOSPlatform ("macos")]
	[System.Runtime.Versioning.SupportedOSPlatform ("tvos17.0")]
	[System.Runtime.Versioning.SupportedOSPlatform ("ios17.0")]
	public delegate void AnimatorCompletion ();
}
