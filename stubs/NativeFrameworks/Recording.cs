// Stands in for WebMEncoder and ImageHelper (+imageDifference::) of the native "ConnectionManagerUI"
// framework, and for the pixels of the screenshots its session views hand out. The encoder does NOT
// write WebM: it writes a simple container of its own into the RecordedStream it is made with,
// through the stream's exported seek:, writeByte: and writeData:: the 8 bytes "DRATREC1" and the frame
// count (4 bytes, little-endian, filled in by deactivate), then per frame its time in ms (8 bytes), the
// length of the rest (4 bytes) and the frame's bytes compressed with Deflate. A screenshot is a 16-bit
// (5-5-5) BMP of the view's size, white, whose top rows carry the characters of the text the view shows
// (one pixel each), so that it changes when the session's state or text does.
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;

namespace NativeFrameworks
{
	/// <summary>The views' screenshots: an image with the text drawn on it, and its BMP bytes.</summary>
	static class Screenshots
	{
		static readonly ConditionalWeakTable<NSImage, string> texts = new ConditionalWeakTable<NSImage, string> ();

		public static NSImage Draw (CGSize size, string text)
		{
			var image = new NSImage (size.IsEmpty ? new CGSize (800, 600) : size);
			texts.AddOrUpdate (image, text ?? string.Empty);
			return image;
		}

		public static byte [] Bmp (NSImage image)
		{
			int width = (int) (double) image.Size.Width, height = (int) (double) image.Size.Height, stride = (width * 2 + 3) & ~3;
			var bytes = new byte [54 + stride * height];
			var header = new BinaryWriter (new MemoryStream (bytes));
			header.Write ((byte) 'B'); header.Write ((byte) 'M'); header.Write (bytes.Length); header.Write (0); header.Write (54);
			header.Write (40); header.Write (width); header.Write (height); header.Write ((short) 1); header.Write ((short) 16);
			header.Write (0); header.Write (stride * height); header.Write (2835); header.Write (2835);
			for (var y = 0; y < height; y++)
				for (var x = 0; x < width; x++)
					BitConverter.TryWriteBytes (bytes.AsSpan (54 + y * stride + x * 2), (ushort) 0x7fff);
			var text = texts.TryGetValue (image, out var drawn) ? drawn : string.Empty;
			// BMP rows run bottom-up: the text starts at the top left.
			for (var index = 0; index < Math.Min (text.Length, width * height); index++)
				BitConverter.TryWriteBytes (bytes.AsSpan (54 + (height - 1 - index / width) * stride + index % width * 2), (ushort) (text [index] & 0x7fff));
			return bytes;
		}
	}

	[NativeClass ("ImageHelper")]
	public static class ImageHelperStandIn
	{
		/// <summary>The percentage (rounded up) of the pixel bytes that differ; 100 without a previous frame of the same size.</summary>
		[Export ("imageDifference::")]
		static int ImageDifference (NSData x, NSData y)
		{
			if (x is null || y is null || x.Length != y.Length)
				return 100;
			byte [] first = x.ToArray (), second = y.ToArray ();
			var differing = 0;
			for (var index = 54; index < first.Length; index++)
				differing += first [index] != second [index] ? 1 : 0;
			return first.Length <= 54 ? 0 : (int) Math.Ceiling (differing * 100.0 / (first.Length - 54));
		}
	}

	[NativeClass ("WebMEncoder")]
	public static class WebMEncoderStandIn
	{
		sealed class State
		{
			public NSObject Stream;
			public int Frames;
			public bool Deactivated;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		[Export ("initWithRecordedStream:")]
		static NSObject Init (WebMEncoder self, NSObject stream)
		{
			Native.StateOf (states, self).Stream = stream;
			Native.Send (stream, "writeData:", NSData.FromArray (new byte [] { (byte) 'D', (byte) 'R', (byte) 'A', (byte) 'T', (byte) 'R', (byte) 'E', (byte) 'C', (byte) '1', 0, 0, 0, 0 }));
			return self;
		}

		/// <summary>Writes the frame; false (nothing written) once deactivated or without bytes.</summary>
		[Export ("addFrame:timestampMs:")]
		static bool AddFrame (WebMEncoder self, NSData frame, long timestampMs)
		{
			var state = Native.StateOf (states, self);
			if (state.Deactivated || frame is null)
				return false;
			var compressed = new MemoryStream ();
			using (var deflate = new DeflateStream (compressed, CompressionLevel.Fastest, true))
				deflate.Write (frame.ToArray ());
			var record = new MemoryStream ();
			var writer = new BinaryWriter (record);
			writer.Write (timestampMs);
			writer.Write ((int) compressed.Length);
			writer.Write (compressed.ToArray ());
			Native.Send (state.Stream, "writeData:", NSData.FromArray (record.ToArray ()));
			state.Frames++;
			return true;
		}

		/// <summary>Ends the container: the frame count goes into the header.</summary>
		[Export ("deactivate")]
		static void Deactivate (WebMEncoder self)
		{
			var state = Native.StateOf (states, self);
			if (state.Deactivated)
				return;
			state.Deactivated = true;
			Native.Send (state.Stream, "seek:", (nint) 8);
			foreach (var value in BitConverter.GetBytes (state.Frames))
				Native.Send (state.Stream, "writeByte:", (nint) value);
		}
	}
}
