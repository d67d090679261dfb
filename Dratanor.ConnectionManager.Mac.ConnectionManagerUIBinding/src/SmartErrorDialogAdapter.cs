using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @protocol SmartErrorDialogAdapter <NSObject>
	[BaseType (typeof(NSObject))]
	[Protocol]
	[Model]
	interface SmartErrorDialogAdapter {
		// @required -(void)onClose;
		[Abstract]
		[Export ("onClose")]
		void OnClose ();

		// @required @property (readonly, copy, nonatomic) NSString * _Nonnull Title;
		[Abstract]
		[Export ("Title")]
		string Title { get; }

		// @required @property (readonly, copy, nonatomic) NSString * _Nonnull Message;
		[Abstract]
		[Export ("Message")]
		string Message { get; }

		// @required @property (readonly, copy, nonatomic) NSString * _Nonnull Details;
		[Abstract]
		[Export ("Details")]
		string Details { get; }

		// @required @property (readonly, copy, nonatomic) NSString * _Nonnull Link;
		[Abstract]
		[Export ("Link")]
		string Link { get; }

		// @required @property (readonly, copy, nonatomic) NSString * _Nonnull LinkText;
		[Abstract]
		[Export ("LinkText")]
		string LinkText { get; }
	}
}
