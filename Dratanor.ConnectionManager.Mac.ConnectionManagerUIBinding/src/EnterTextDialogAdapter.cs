using ObjCRuntime;
using Foundation;
using CoreFoundation;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @interface EnterTextDialogAdapter : NSObject
	[Protocol]
	[BaseType(typeof(NSObject))]
	interface EnterTextDialogAdapter {
		// @property (readonly, copy, nonatomic) NSString * captionText;
		[Abstract]
		[Export ("captionText")]
		string CaptionText { get; }

		// @property (readonly, copy, nonatomic) NSString * labelText;
		[Abstract]
		[Export ("labelText")]
		string LabelText { get; }

		// @property (readonly, copy, nonatomic) NSString * okButtonText;
		[Abstract]
		[Export ("okButtonText")]
		string OkButtonText { get; }

		// @property (copy, nonatomic) NSString * text;
		[Abstract]
		[Export ("text")]
		string Text { get; set; }

		// -(void)onCancel;
		[Abstract]
		[Export ("onCancel")]
		void OnCancel ();

		// -(void)onSave;
		[Abstract]
		[Export ("onSave")]
		void OnSave ();
	}
}
