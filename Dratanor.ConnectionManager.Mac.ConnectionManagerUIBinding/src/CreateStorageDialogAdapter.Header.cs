using ObjCRuntime;
using Foundation;
using CoreFoundation;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @interface CreateStorageDialogAdapter : NSObject
	[Protocol]
	[BaseType(typeof(NSObject))]
	interface CreateStorageDialogAdapter {
		// @property (readonly, nonatomic) _Bool CreateNew;
		[Abstract]
		[Export ("CreateNew")]
		bool CreateNew { get; }

		// @property (readonly, nonatomic) _Bool HasCancelButton;
		[Abstract]
		[Export ("HasCancelButton")]
		bool HasCancelButton { get; }

		// @property (nonatomic, copy) NSString * ErrorMessage;
		[Abstract]
		[Export ("ErrorMessage")]
		string ErrorMessage { get; set; }

		// @property (nonatomic) _Bool HasErrors;
		[Abstract]
		[Export ("HasErrors")]
		bool HasErrors { get; set; }

		// @property (readonly, nonatomic) _Bool EditableFolderPath;
		[Abstract]
		[Export ("EditableFolderPath")]
		bool EditableFolderPath { get; }

		// @property (copy, nonatomic) NSString * DataFolder;
		[Abstract]
		[Export ("DataFolder")]
		string DataFolder { get; set; }

		// @property (copy, nonatomic) NSString * BackUpFile;
		[Abstract]
		[Export ("BackUpFile")]
		string BackUpFile { get; set; }

		// @property (nonatomic) _Bool CreateButtonEnabled;
		[Abstract]
		[Export ("CreateButtonEnabled")]
		bool CreateButtonEnabled { get; set; }

		// @property (retain, nonatomic) id<CreateStorageInteractor> interactor;
		[Abstract]
		[NullAllowed]
		[Export ("interactor", ArgumentSemantic.Retain)]
		ICreateStorageInteractor Interactor { get; set; }

		// -(void)onCancel;
		[Abstract]
		[Export ("onCancel")]
		void OnCancel ();

		// -(void)onCreateStorage;
		[Abstract]
		[Export ("onCreateStorage")]
		void OnCreateStorage ();

		// -(void)setPassword:(SecStrHandle)handle;
		[Abstract]
		[Export ("setPassword:")]
		void SetPassword (SecStrHandle handle);

		// -(void)setConfirmPassword:(SecStrHandle)handle;
		[Abstract]
		[Export ("setConfirmPassword:")]
		void SetConfirmPassword (SecStrHandle handle);

		// -(void)stateChanged;
		[Abstract]
		[Export ("stateChanged")]
		void StateChanged ();
	}
}
