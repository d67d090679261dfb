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
	// @interface IAlertButton : NSButton
	[BaseType (typeof(NSButton))]
	interface IAlertButton
	{
		// +(IAlertButton * _Nonnull)buttonWithFrame:(CGRect)frame target:(id _Nonnull)target action:(SEL _Nonnull)action keyEquivalent:(NSString * _Nullable)keyEquivalent title:(NSString * _Nonnull)title type:(NSInteger)type superview:(NSView * _Nonnull)superview;
		[Static]
		[Export ("buttonWithFrame:target:action:keyEquivalent:title:type:superview:")]
		IAlertButton ButtonWithFrame (CGRect frame, NSObject target, Selector action, [NullAllowed] NSString keyEquivalent, NSString title, int type, NSView superview);

		// @property (assign, nonatomic) NSInteger time;
		[Export ("time")]
		int Time { get; set; }
	}
}
