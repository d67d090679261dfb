using CoreFoundation;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @protocol ITrainingDialogAdapter
	[Protocol (Name = "ITrainingDialogAdapter", IsInformal = true),
	 Model]
	interface TrainingDialogAdapter {
		// @required -(void)onConfirm;
		[Abstract]
		[Export ("onConfirm")]
		void OnConfirm ();

		// @required @property (readonly, copy) NSString * Tag;
		[Abstract]
		[Export ("Tag")]
		string Tag { get; }

		// @required @property (readonly, copy) NSString * TipText;
		[Abstract]
		[Export ("TipText")]
		string TipText { get; }

		// @required @property (readonly, copy) NSString * Link;
		[Abstract]
		[Export ("Link")]
		string Link { get; }

		// @required @property (readonly, copy) NSString * Title;
		[Abstract]
		[Export ("Title")]
		string Title { get; }

		// @required @property (readonly, copy) NSString * Message;
		[Abstract]
		[Export ("Message")]
		string Message { get; }

		// @required @property (assign) bool DoNotShowMore;
		[Abstract]
		[Export ("DoNotShowMore")]
		bool DoNotShowMore { get; set; }
	}
}
