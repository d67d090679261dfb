using System;
using Foundation;
using ObjCRuntime;
using AppKit;
using CoreFoundation;
using CoreGraphics;
using CoreImage;
using CoreMedia;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using System.Diagnostics.CodeAnalysis;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @protocol AboutDialogAdapter <NSObject>
	[Protocol]
	[BaseType (typeof(NSObject))]
	interface AboutDialogAdapter
	{

		// @required -(void)onCancel;
		[Abstract]
		[Export ("onCancel")]
		void OnCancel ();

		// @required @property (readonly, nonatomic, strong) NSString * _Nonnull appName;
		[Abstract]
		[Export ("appName")]
		string AppName { get; }

		// @required @property (readonly, nonatomic, copy) NSString * _Nonnull version;
		[Abstract]
		[Export ("version")]
		string Version { get; }

		// @required @property (readonly, nonatomic, copy) NSString * _Nonnull copyright;
		[Abstract]
		[Export ("copyright")]
		string Copyright { get; }

		// @required @property (readonly, nonatomic, copy) NSString * _Nonnull eula;
		[Abstract]
		[Export ("eula")]
		string Eula { get; }

		// @required @property (readonly, nonatomic, copy) NSString * _Nonnull userGuide;
		[Abstract]
		[Export ("userGuide")]
		string UserGuide { get; }

		// @required @property (readonly, nonatomic, copy) NSString * _Nonnull releaseNotes;
		[Abstract]
		[Export ("releaseNotes")]
		string ReleaseNotes { get; }
	}

	// @interface ActiveSession : NSObject
	[BaseType (typeof(NSObject))]
	[DisableDefaultCtor]
	interface ActiveSession
	{
		// -(instancetype _Nonnull)initWithSessionId:(NSString * _Nonnull)sessionId title:(NSString * _Nonnull)title screenshot:(NSImage * _Nonnull)screenshot __attribute__((objc_designated_initializer));
		[Export ("initWithSessionId:title:screenshot:")]
		[DesignatedInitializer]
		IntPtr Constructor (string sessionId, string title, NSImage screenshot);

		// @property (nonatomic, strong) NSImage * _Nonnull screenshot;
		[Export ("screenshot", ArgumentSemantic.Retain)]
		NSImage Screenshot { get; set; }

		// @property (nonatomic, copy) NSString * _Nonnull sessionId;
		[Export ("sessionId")]
		string SessionId { get; set; }

		// @property (nonatomic, copy) NSString * _Nonnull title;
		[Export ("title")]
		string Title { get; set; }
	}

	// @interface AuthorizationPrompt : NSObject
	[BaseType (typeof(NSObject))]
	[DisableDefaultCtor]
	interface AuthorizationPrompt
	{
		// -(instancetype _Nonnull)initWithQuestion:(NSString * _Nonnull)question answerCallBack:(void (^ _Nonnull)(NSString * _Nonnull))answerCallBack isSecret:(BOOL)isSecret __attribute__((objc_designated_initializer));
		[Export ("initWithQuestion:answerCallBack:isSecret:")]
		[DesignatedInitializer]
		IntPtr Constructor (string question, Action<NSString> answerCallBack, bool isSecret);
	}

	// @interface BrowserHelper : NSObject
	[BaseType (typeof(NSObject), Name = "_TtC19ConnectionManagerUI13BrowserHelper")]
	interface BrowserHelper
	{
		// +(void)openBrowserWithType:(BrowserType)type completion:(void (^ _Nonnull)(BOOL, NSError * _Nullable))completion;
		[Static]
		[Export ("openBrowserWithType:completion:")]
		unsafe void OpenBrowserWithType (BrowserType type, Action<bool, NSError> completion);

		// +(void)openBrowserWithType:(BrowserType)type;
		[Static]
		[Export ("openBrowserWithType:")]
		void OpenBrowserWithType (BrowserType type);
	}
}
