using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	// @interface SecStrHandle : NSObject
	[BaseType (typeof(NSObject))]
	interface SecStrHandle
	{
		// -(nonnull instancetype)initWithPointer:(int64_t)pointer length:(int)length;
		[Export ("initWithPointer:length:")]
		[DesignatedInitializer]
		IntPtr Constructor (long pointer, int length);

		// @property (assign, nonatomic, direct) int length;
		[Export ("length")]
		int Length { get; }

		// @property (assign, nonatomic, direct) int64_t pointer;
		[Export ("pointer")]
		long Pointer { get; }
	}
}
