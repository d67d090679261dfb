using CoreFoundation;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @protocol IWebBrowserErrorDialogAdapter
	[Protocol (Name = "IWebBrowserErrorDialogAdapter", IsInformal = true),
	 Model]
	interface WebBrowserErrorDialogAdapter {
		// @required -(void)onConfirm;
		[Abstract]
		[Export ("onConfirm")]
		void OnConfirm ();

		// @required -(void)onCancel;
		[Abstract]
		[Export ("onCancel")]
		void OnCancel ();

		// @required @property (readonly, assign) bool showInfo;
		[Abstract]
		[Export ("showInfo")]
		bool ShowInfo { get; }

		// @required @property (readonly, copy) NSString * tag;
		[Abstract]
		[Export ("tag")]
		string Tag { get; }

		// @required @property (readonly, copy) NSString * info;
		[Abstract]
		[Export ("info")]
		string Info { get; }

		// @required @property (readonly, copy) NSString * title;
		[Abstract]
		[Export ("title")]
		string Title { get; }

		// @required @property (readonly, copy) NSString * message;
		[Abstract]
		[Export ("message")]
		string Message { get; }

		// @required @property (readonly, copy) NSString * linkURL;
		[Abstract]
		[Export ("linkURL")]
		string LinkURL { get; }

		// @required @property (readonly, copy) NSString * linkTitle;
		[Abstract]
		[Export ("linkTitle")]
		string LinkTitle { get; }

		// @required @property (readwrite, assign) bool doNotShowAgain;
		[Abstract]
		[Export ("doNotShowAgain")]
		bool DoNotShowAgain { get; set; }
	}
}
