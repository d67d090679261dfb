// Stands in for SecStrHandle of the native "ConnectionManagerUI" framework: a secret handed to the
// app as the address and length of its UTF-8 bytes (DialogProvider's secure fields pass what is
// typed into them this way).
using System.Runtime.CompilerServices;
using Foundation;
using ObjCRuntime;

namespace NativeFrameworks
{
	[NativeClass ("SecStrHandle")]
	public static class SecStrHandleStandIn
	{
		public sealed class State
		{
			public long Pointer;
			public int Length;
		}

		static readonly ConditionalWeakTable<NSObject, State> states = new ConditionalWeakTable<NSObject, State> ();

		[Export ("initWithPointer:length:")]
		static NSObject InitWithPointer (NSObject self, long pointer, int length)
		{
			var state = Native.StateOf (states, self);
			state.Pointer = pointer;
			state.Length = length;
			return self;
		}

		[Export ("pointer")] static long Pointer (NSObject self) => Native.StateOf (states, self).Pointer;

		[Export ("length")] static int Length (NSObject self) => Native.StateOf (states, self).Length;
	}
}
