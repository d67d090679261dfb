#nullable enable

using System;
using System.Diagnostics.Contracts;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding{
	// @interface RecordedStream : NSObject
	[BaseType (typeof(NSObject))]
	interface RecordedStream {
		// -(void)seek:(int)position;
		[Export ("seek:")]
		void Seek (nint position);

		// -(void)writeByte:(int)byte;
		[Export ("writeByte:")]
		void WriteByte (nint @byte);

		// -(void)writeData:(NSData * _Nonnull)buffer;
		[Export ("writeData:")]
		void WriteData (NSData buffer);
	}
}
