using ObjCRuntime;
using Foundation;
using CoreFoundation;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @interface FullscreenDelegate : NSObject
	[Protocol]
	[BaseType(typeof(NSObject))]
	interface FullscreenDelegate {
		// -(void)fullscreenStateChanged:(_Bool)fullScreen;
		[Abstract]
		[Export ("fullscreenStateChanged:")]
		void FullscreenStateChanged (bool fullScreen);

		// -(void)windowFocused;
		[Abstract]
		[Export ("windowFocused")]
		void WindowFocused ();
	}
}
