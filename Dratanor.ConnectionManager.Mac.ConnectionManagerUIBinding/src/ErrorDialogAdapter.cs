using ObjCRuntime;
using Foundation;
using CoreFoundation;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @interface ErrorDialogAdapter : NSObject
	[Protocol]
	[BaseType(typeof(NSObject))]
	interface ErrorDialogAdapter {
		// @property (readonly, nonatomic) _Bool IsUnhandledException;
		[Abstract]
		[Export ("IsUnhandledException")]
		bool IsUnhandledException { get; }

		// @property (readonly, copy, nonatomic) NSString * Message;
		[Abstract]
		[Export ("Message")]
		string Message { get; }

		// -(void)onClose;
		[Abstract]
		[Export ("onClose")]
		void OnClose ();
	}
}
