using System;
using System.Runtime.InteropServices;
using System.Reflection;
using CoreGraphics;
using ObjCRuntime;
using System.Runtime.Versioning;
#nullable enable
namespace ApiDefinition {
	/// <summary>
	/// The message-send entry points of this binding assembly, in the form of the binding
	/// generator's Messaging class: one method per native signature. The generated classes of this
	/// assembly call them; each forwards to the Objective-C runtime stand-in (the *Super variants
	/// to its send-super entry point).
	/// </summary>
	internal static class Messaging {
		/// <summary>
		/// Path of the system Objective-C runtime library.
		/// </summary>
		internal const string LIBOBJC_DYLIB = "/usr/lib/libobjc.dylib";
		// generated code
		public static /* Double */ double Double_objc_msgSend_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.Send<double> (receiver, selector, arg1);

		/// <summary>
		/// Names read as return type, then objc_msgSend or objc_msgSendSuper, then the argument
		/// types in order. Every entry takes the receiver handle and then the selector handle, as
		/// produced by Selector.GetHandle. Changing a name or a parameter list breaks every
		/// generated call that uses that signature.
		/// </summary>
		public static /* Double */ double Double_objc_msgSendSuper_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuper<double> (receiver, selector, arg1);

		/// <summary>
		/// Arguments are forwarded in the order given. The Double here is the second native
		/// argument, after the handle.
		/// </summary>
		public static /* Double */ double Double_objc_msgSend_NativeHandle_Double (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* Double */ double arg2) => global::ObjCRuntime.Runtime.Send<double> (receiver, selector, arg1, arg2);

		public static /* Double */ double Double_objc_msgSendSuper_NativeHandle_Double (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* Double */ double arg2) => global::ObjCRuntime.Runtime.SendSuper<double> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Int64 is the 64-bit native integer. It stays separate from the pointer-sized IntPtr
		/// entries even where the two happen to have the same width.
		/// </summary>
		public static /* Int64 */ long Int64_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<long> (receiver, selector);

		public static /* Int64 */ long Int64_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<long> (receiver, selector);

		/// <summary>
		/// nint returns carry raw handles. An init method's result is handed to InitializeHandle,
		/// which adopts it as the object's handle.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector);

		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector);

		/// <summary>
		/// CGRect is passed by value as a struct, not as a handle.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_CGRect (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1);

		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_CGRect (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1);

		public static /* IntPtr */ nint IntPtr_objc_msgSend_Int64_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* Int64 */ long arg1, /* int */ int arg2) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2);

		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_Int64_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* Int64 */ long arg1, /* int */ int arg2) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2);

		public static /* IntPtr */ nint IntPtr_objc_msgSend_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1);

		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1);

		public static /* IntPtr */ nint IntPtr_objc_msgSend_IntPtr_CGRect (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1, /* CGRect */ CoreGraphics.CGRect arg2) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2);

		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_IntPtr_CGRect (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1, /* CGRect */ CoreGraphics.CGRect arg2) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2);

		public static /* IntPtr */ nint IntPtr_objc_msgSend_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1);

		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1);

		public static /* IntPtr */ nint IntPtr_objc_msgSend_NativeHandle_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* IntPtr */ nint arg2) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2);

		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_NativeHandle_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* IntPtr */ nint arg2) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2);

		public static /* IntPtr */ nint IntPtr_objc_msgSend_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2);

		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Used by ActiveSession's initWithSessionId:title:screenshot:. The two strings go as
		/// CFString handles, created before the call and released after it. The image goes as its
		/// own handle, kept alive with GC.KeepAlive until the send returns.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// A Super variant gets the object's SuperHandle instead of its Handle. ActiveSession takes
		/// this path when IsDirectBinding is false, meaning its runtime type is a managed subclass
		/// from another assembly. Sending to super then reaches the native implementation rather
		/// than the managed override.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// bool travels as byte, matching the one-byte native BOOL. A managed bool is never passed
		/// through these entries.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_NativeHandle_NativeHandle_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* bool */ byte arg3) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2, arg3);

		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* bool */ byte arg3) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2, arg3);

		public static /* IntPtr */ nint IntPtr_objc_msgSend_NativeHandle_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* bool */ byte arg2) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2);

		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_NativeHandle_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* bool */ byte arg2) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Getter form with no arguments. ActiveSession wraps the returned handle with
		/// CFString.FromHandle or Runtime.GetNSObject and does not release it, since the getter's
		/// result is not owned by the caller.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector);

		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector);

		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1);

		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1);

		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1);

		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1);

		/// <summary>
		/// Two handle arguments returning a handle. Argument order is fixed by the name: a selector
		/// expecting a different order needs its own entry.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2);

		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2);

		/// <summary>
		/// nuint is pointer-sized and unsigned. It has the same width as nint but is a distinct
		/// entry so that unsigned native values keep their sign.
		/// </summary>
		public static /* UIntPtr */ nuint UIntPtr_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<nuint> (receiver, selector);

		public static /* UIntPtr */ nuint UIntPtr_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<nuint> (receiver, selector);

		/// <summary>
		/// The returned byte is the raw native BOOL. Converting it to a managed bool is left to the
		/// caller.
		/// </summary>
		public static /* bool */ byte bool_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<byte> (receiver, selector);

		public static /* bool */ byte bool_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<byte> (receiver, selector);

		public static /* bool */ byte bool_objc_msgSend_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.Send<byte> (receiver, selector, arg1);

		public static /* bool */ byte bool_objc_msgSendSuper_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuper<byte> (receiver, selector, arg1);

		public static /* bool */ byte bool_objc_msgSend_NativeHandle_Int64 (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* Int64 */ long arg2) => global::ObjCRuntime.Runtime.Send<byte> (receiver, selector, arg1, arg2);

		public static /* bool */ byte bool_objc_msgSendSuper_NativeHandle_Int64 (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* Int64 */ long arg2) => global::ObjCRuntime.Runtime.SendSuper<byte> (receiver, selector, arg1, arg2);

		public static /* bool */ byte bool_objc_msgSend_NativeHandle_NativeHandle_bool_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* bool */ byte arg3, /* IntPtr */ nint arg4) => global::ObjCRuntime.Runtime.Send<byte> (receiver, selector, arg1, arg2, arg3, arg4);

		public static /* bool */ byte bool_objc_msgSendSuper_NativeHandle_NativeHandle_bool_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* bool */ byte arg3, /* IntPtr */ nint arg4) => global::ObjCRuntime.Runtime.SendSuper<byte> (receiver, selector, arg1, arg2, arg3, arg4);

		public static /* bool */ byte bool_objc_msgSend_NativeHandle_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* bool */ byte arg2) => global::ObjCRuntime.Runtime.Send<byte> (receiver, selector, arg1, arg2);

		public static /* bool */ byte bool_objc_msgSendSuper_NativeHandle_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* bool */ byte arg2) => global::ObjCRuntime.Runtime.SendSuper<byte> (receiver, selector, arg1, arg2);

		/// <summary>
		/// float and double get separate entries because the native call depends on the exact
		/// floating-point width.
		/// </summary>
		public static /* float */ float float_objc_msgSend_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.Send<float> (receiver, selector, arg1);

		public static /* float */ float float_objc_msgSendSuper_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuper<float> (receiver, selector, arg1);

		public static /* float */ float float_objc_msgSend_NativeHandle_float (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* float */ float arg2) => global::ObjCRuntime.Runtime.Send<float> (receiver, selector, arg1, arg2);

		public static /* float */ float float_objc_msgSendSuper_NativeHandle_float (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* float */ float arg2) => global::ObjCRuntime.Runtime.SendSuper<float> (receiver, selector, arg1, arg2);

		public static /* int */ int int_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<int> (receiver, selector);

		public static /* int */ int int_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<int> (receiver, selector);

		/// <summary>
		/// int is 32-bit here, distinct from the pointer-sized nint entries.
		/// </summary>
		public static /* int */ int int_objc_msgSend_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.Send<int> (receiver, selector, arg1, arg2);

		public static /* int */ int int_objc_msgSendSuper_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuper<int> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Void entries go through SendVoid and SendSuperVoid, so no result is read back.
		/// </summary>
		public static /* void */ void void_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector);

		public static /* void */ void void_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector);

		public static /* void */ void void_objc_msgSend_Double_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* Double */ double arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2);

		public static /* void */ void void_objc_msgSendSuper_Double_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* Double */ double arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2);

		public static /* void */ void void_objc_msgSend_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1);

		public static /* void */ void void_objc_msgSendSuper_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1);

		public static /* void */ void void_objc_msgSend_IntPtr_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2);

		public static /* void */ void void_objc_msgSendSuper_IntPtr_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2);

		/// <summary>
		/// The setter form. ActiveSession's setScreenshot:, setSessionId: and setTitle: all use it.
		/// For the two strings, the CFString is released right after the send.
		/// </summary>
		public static /* void */ void void_objc_msgSend_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1);

		public static /* void */ void void_objc_msgSendSuper_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1);

		public static /* void */ void void_objc_msgSend_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2);

		public static /* void */ void void_objc_msgSendSuper_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2);

		public static /* void */ void void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3);

		public static /* void */ void void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Five arguments, with a pointer-sized integer in fourth place. Each native signature gets
		/// its own method, even when only the position of one type differs.
		/// </summary>
		public static /* void */ void void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_IntPtr_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* IntPtr */ nint arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		public static /* void */ void void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_IntPtr_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* IntPtr */ nint arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		public static /* void */ void void_objc_msgSend_NativeHandle_UIntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* UIntPtr */ nuint arg2) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2);

		public static /* void */ void void_objc_msgSendSuper_NativeHandle_UIntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* UIntPtr */ nuint arg2) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2);

		/// <summary>
		/// Sends one byte standing for a native BOOL.
		/// </summary>
		public static /* void */ void void_objc_msgSend_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* bool */ byte arg1) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1);

		public static /* void */ void void_objc_msgSendSuper_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* bool */ byte arg1) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1);

		public static /* void */ void void_objc_msgSend_bool_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* bool */ byte arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2);

		public static /* void */ void void_objc_msgSendSuper_bool_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* bool */ byte arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2);

		public static /* void */ void void_objc_msgSend_bool_bool_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* bool */ byte arg1, /* bool */ byte arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3);

		public static /* void */ void void_objc_msgSendSuper_bool_bool_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* bool */ byte arg1, /* bool */ byte arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Has the same managed signature as the bool entry above but a different name. Both send a
		/// single byte.
		/// </summary>
		public static /* void */ void void_objc_msgSend_byte (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* byte */ byte arg1) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1);

		public static /* void */ void void_objc_msgSendSuper_byte (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* byte */ byte arg1) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1);

		public static /* void */ void void_objc_msgSend_float_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* float */ float arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2);

		public static /* void */ void void_objc_msgSendSuper_float_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* float */ float arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2);

		#region Selector caches
		/// <summary>
		/// The assembly that declares these bindings; a generated class whose runtime type lives here
		/// sends directly, a managed subclass from another assembly goes through the Super variants.
		/// </summary>
		internal static Assembly this_assembly = typeof (Messaging).Assembly;
		#endregion
	} /* class Messaging */
} /* namespace ApiDefinition */
