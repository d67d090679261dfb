/*
 * Binds Objective-C types for C#: an info object carrying a title, messages, a button caption with
 * a block callback and optional checked-out details, and a protocol a password dialog's adapter
 * implements to expose credentials and receive a result.
 */
using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	// @interface PropertiesInaccessibleInfo : NSObject
	[BaseType (typeof(NSObject))]
	interface PropertiesInaccessibleInfo
	{
		// -(NSArray *)messages;
		[Export ("messages", ArgumentSemantic.Copy)]
		string [] Messages { get; set; }

		// -(NSString *)title;
		[Export ("title")]
		string Title { get; set; }

		// -(void (^)(void))buttonAction;
		[Export ("buttonAction", ArgumentSemantic.Copy)]
		Action ButtonAction { get; set; }

		// -(NSString *)buttonTitle;
		[Export ("buttonTitle")]
		string ButtonTitle { get; set; }

		// -(CheckedOutByOtherUserInfo *)checkedOutInfo;
		[Export ("checkedOutInfo", ArgumentSemantic.Strong), NullAllowed]
		CheckedOutByOtherUserInfo CheckedOutInfo { get; set; }
	}

	/// <summary>
	/// Every member is marked Abstract, so an implementing class must supply all six.
	/// </summary>
	[Protocol (Name = "PasswordDialogAdapter")]
	interface PasswordDialogAdapter
	{
		[Abstract]
		[Export ("onResult:")]
		void OnResult (PasswordDialogResult result);

		/// <summary>
		/// Hostname and Result are get-only, while username, password and domain also have setters.
		/// </summary>
		[Abstract]
		[Export ("serverHostname")]
		string ServerHostname { get; }

		[Abstract]
		[Export ("username")]
		string Username { get; set; }

		[Abstract]
		[Export ("password")]
		string Password { get; set; }

		[Abstract]
		[Export ("domain")]
		string Domain { get; set; }

		[Abstract]
		[Export ("result")]
		PasswordDialogResult Result { get; }
	}
}
