// Several generated files of this namespace write [Preserve] with both Foundation and ObjCRuntime
// imported, and both namespaces have a PreserveAttribute (CS0104). A type of the enclosing
// namespace wins over imported ones, so this one settles the name for these files.
namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::System.AttributeUsage (global::System.AttributeTargets.All, AllowMultiple = false)]
	internal sealed class PreserveAttribute : global::System.Attribute {
		public bool AllMembers;

		public bool Conditional;
	}
}
