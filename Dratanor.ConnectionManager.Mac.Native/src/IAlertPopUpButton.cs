using System.Diagnostics.CodeAnalysis;
using AppKit;
using Foundation;
using ObjCRuntime;
using CoreGraphics;
using CoreData;
using CoreLocation;
using UniformTypeIdentifiers;

namespace Dratanor.ConnectionManager.Mac.Native
{
	// @interface IAlertPopUpButton : NSPopUpButton
	[BaseType (typeof(NSPopUpButton))]
	interface IAlertPopUpButton
	{
		// -(void)setContent:(NSArray * _Nonnull)aContent;
		[Export ("setContent:")]
		void SetContent (NSArray aContent);
	}
}
