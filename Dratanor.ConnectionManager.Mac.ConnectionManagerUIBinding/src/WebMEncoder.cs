using ObjCRuntime;
using Foundation;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @interface WebMEncoder : NSObject
	[BaseType (typeof(NSObject))]
	interface WebMEncoder {
		// -(instancetype)initWithRecordedStream:(RecordedStream *)stream;
		[Export ("initWithRecordedStream:")]
		NativeHandle Constructor (RecordedStream stream);

		// -(BOOL)addFrame:(NSObject *)frame timestampMs:(int64_t)timestampMs;
		[Export ("addFrame:timestampMs:")]
		bool AddFrame (NSObject frame, long timestampMs);

		// -(void)deactivate;
		[Export ("deactivate")]
		void Deactivate ();
	}
}
