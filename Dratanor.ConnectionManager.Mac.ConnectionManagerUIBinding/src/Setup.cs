using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @interface Setup : NSObject
	[BaseType (typeof(NSObject))]
	interface Setup {
		// +(void)setupUI;
		[Static]
		[Export ("setupUI")]
		void SetupUI ();
	}
}
