using ObjCRuntime;
using Foundation;
using CoreFoundation;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @interface NotifyDialogAdapter : NSObject
	[Protocol]
	[BaseType(typeof(NSObject))]
	interface NotifyDialogAdapter {
		// @property (readonly, nonatomic) _Bool showInfo;
		[Abstract]
		[Export ("showInfo")]
		bool ShowInfo { get; }

		// @property (readonly, copy, nonatomic) NSString * tag;
		[Abstract]
		[Export ("tag")]
		string Tag { get; }

		// @property (readonly, copy, nonatomic) NSString * Info;
		[Abstract]
		[Export ("Info")]
		string Info { get; }

		// @property (readonly, copy, nonatomic) NSString * Title;
		[Abstract]
		[Export ("Title")]
		string Title { get; }

		// @property (readonly, copy, nonatomic) NSString * Message;
		[Abstract]
		[Export ("Message")]
		string Message { get; }

		// @property (readonly, copy, nonatomic) NSString * LinkURL;
		[Abstract]
		[Export ("LinkURL")]
		string LinkURL { get; }

		// @property (readonly, copy, nonatomic) NSString * LinkTitle;
		[Abstract]
		[Export ("LinkTitle")]
		string LinkTitle { get; }

		// @property (readonly, copy, nonatomic) NSString * CancelButtonName;
		[Abstract]
		[Export ("CancelButtonName")]
		string CancelButtonName { get; }

		// @property (readonly, copy, nonatomic) NSString * ConfirmButtonName;
		[Abstract]
		[Export ("ConfirmButtonName")]
		string ConfirmButtonName { get; }

		// @property (readonly, copy, nonatomic) NSString * AlternateButtonName;
		[Abstract]
		[Export ("AlternateButtonName")]
		string AlternateButtonName { get; }

		// -(void)onCancel;
		[Abstract]
		[Export ("onCancel")]
		void OnCancel ();

		// -(void)onConfirm;
		[Abstract]
		[Export ("onConfirm")]
		void OnConfirm ();

		// -(void)onAlternate;
		[Abstract]
		[Export ("onAlternate")]
		void OnAlternate ();
	}
}
