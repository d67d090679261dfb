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
	// @interface IEventButton : IAlertButton
	[BaseType (typeof(IAlertButton))]
	interface IEventButton
	{
		// +(IEventButton * _Nonnull)buttonWithFrame:(CGRect)frame target:(id _Nonnull)target action:(SEL _Nonnull)action keyEquivalent:(NSString * _Nullable)keyEquivalent title:(NSString * _Nonnull)title type:(NSInteger)type superview:(NSView * _Nonnull)superview;
		[Static]
		[Export ("buttonWithFrame:target:action:keyEquivalent:title:type:superview:")]
		IEventButton ButtonWithFrame (CGRect frame, NSObject target, Selector action, [NullAllowed] NSString keyEquivalent, NSString title, int type, NSView superview);
	}
}
