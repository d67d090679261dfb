using System;
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;
using Foundation;
using ObjCRuntime;
using CoreFoundation;

#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	// @protocol ISSHGroupAdapter
	[Protocol (Name = "ISSHGroupAdapter")]
	interface SSHGroupAdapter
	{
		// @required @property (nonatomic, strong) ISSHGroupInteractor * _Nonnull interactor;
		[Abstract]
		[Export ("interactor", ArgumentSemantic.Strong)]
		ISSHGroupInteractor Interactor { get; set; }

		// @required @property (readonly, nonatomic) NSString * _Nonnull title;
		[Abstract]
		[Export ("title")]
		string Title { get; }

		// @required @property (readonly, nonatomic) NSInteger sessionsCount;
		[Abstract]
		[Export ("sessionsCount")]
		nint SessionsCount { get; }

		// @required @property (readonly, nonatomic) NSString * _Nonnull sessionsCountText;
		[Abstract]
		[Export ("sessionsCountText")]
		string SessionsCountText { get; }

		// @required @property (readonly, nonatomic) NSArray<ActiveSession *> * _Nonnull activeSessions;
		[Abstract]
		[Export ("activeSessions", ArgumentSemantic.Copy)]
		ActiveSession[] ActiveSessions { get; }

		// @required -(void)updateTitle:(NSString * _Nonnull)title;
		[Abstract]
		[Export ("updateTitle:")]
		void UpdateTitle (string title);

		// @required -(void)sendCommand:(NSString * _Nonnull)command;
		[Abstract]
		[Export ("sendCommand:")]
		void SendCommand (string command);

		// @required -(void)sendCtrlShortcut:(unsigned char)char_;
		[Abstract]
		[Export ("sendCtrlShortcut:")]
		void SendCtrlShortcut (byte char_);

		// @required -(void)sessionSelected:(NSString * _Nonnull)sessionId;
		[Abstract]
		[Export ("sessionSelected:")]
		void SessionSelected (string sessionId);
	}
}
