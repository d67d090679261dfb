/*
 * Binds the NSScroller subclass IScroller to .NET; a class factory builds one from a color name
 * and two flags.
 */
using Foundation;
using ObjCRuntime;

#nullable enable

namespace Dratanor.ConnectionManager.Mac.Native {
	// @interface IScroller : NSScroller
	[BaseType (typeof(AppKit.NSScroller), Name = "IScroller")]
	interface IScroller
	{
		[Static]
		[Export ("scrollerWithColor:horizontal:always:")]
		IScroller ScrollerWith (NSString colorName, bool horizontal, bool always);
	}
}
