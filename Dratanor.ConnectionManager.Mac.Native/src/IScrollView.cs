/*
 * Binds the NSScrollView subclass IScrollView to .NET; its one member is a class factory taking a
 * frame and color name.
 */
using CoreGraphics;
using Foundation;
using ObjCRuntime;

#nullable enable

namespace Dratanor.ConnectionManager.Mac.Native {
	// @interface IScrollView : NSScrollView
	[BaseType (typeof(AppKit.NSScrollView), Name = "IScrollView")]
	interface IScrollView
	{
		[Static]
		[Export ("scrollViewWithFrame:color:")]
		IScrollView ScrollViewWith (CGRect frame, NSString colorName);
	}
}
