/*
 * Binds the NSView subclass IProperiesView to .NET, giving access to its width, property list and
 * copy members.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using CoreFoundation;
using CoreImage;

#nullable enable

namespace Dratanor.ConnectionManager.Mac.Native {
	// @interface IProperiesView : NSView
	[BaseType (typeof(NSView), Name = "IProperiesView")]
	interface IProperiesView
	{
		/// <summary>
		/// Returning NativeHandle makes this init selector a C# constructor.
		/// </summary>
		[Export ("initWithSuperview:delegate:")]
		NativeHandle Constructor (NSView superview, NSObject @delegate);

		[Export ("minWidth")]
		double MinWidth ();

		[Export ("setProperties:")]
		void SetProperties (NSArray properties);

		[Export ("tryCopy")]
		bool TryCopy ();
	}
}
