/*
 * Bridges managed code to Objective-C message sends through a flat set of static methods, one per
 * combination of return type and argument types. Every method takes a receiver handle and a
 * selector handle, adds its fixed arguments in declaration order, and forwards them unchanged to
 * ObjCRuntime.Runtime.Send<T>, SendSuper<T>, SendVoid or SendSuperVoid, returning whatever that
 * call returns. The methods come in pairs with identical signatures: the plain name goes through
 * Send or SendVoid, and the name containing objc_msgSendSuper goes through SendSuper or
 * SendSuperVoid. Each name spells the native signature (return type, then the send kind, then each
 * argument type), so a caller picks the wrapper whose name matches the selector it targets. No
 * wrapper converts, checks or caches a value, and the only static state is a field holding the
 * containing assembly.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using CoreGraphics;
using ObjCRuntime;
using System.Runtime.Versioning;
#nullable enable
namespace ApiDefinition {
	/// <summary>
	/// Internal static class: callers reach members as Messaging.Name from code in the same
	/// assembly, and there is no instance to create, share or dispose.
	/// </summary>
	internal static class Messaging {
		/// <summary>
		/// Absolute path of the system Objective-C runtime library. Because it is a const string,
		/// the compiler copies its value into each use site, and it can appear wherever a constant
		/// is required, such as an attribute argument.
		/// </summary>
		internal const string LIBOBJC_DYLIB = "/usr/lib/libobjc.dylib";
		// generated code
		public static /* IntPtr */ nint IntPtr_objc_msgSend (/* IntPtr */ nint receiever, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<nint> (receiever, selector);

		/// <summary>
		/// Same arguments as the wrapper above but routed through SendSuper&lt;nint&gt;. Because
		/// the two signatures are identical, a binding can switch between normal and super dispatch
		/// by changing only the method name.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper (/* IntPtr */ nint receiever, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiever, selector);

		/// <summary>
		/// One pointer-sized argument typed as nint rather than NativeHandle. The value travels as
		/// a raw address or integer, and nothing in this wrapper ties it to a managed object.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_IntPtr (/* IntPtr */ nint receiever, /* IntPtr */ nint selector, /* IntPtr */ nint arg1) => global::ObjCRuntime.Runtime.Send<nint> (receiever, selector, arg1);

		/// <summary>
		/// Super counterpart of the one-pointer send; the nint from SendSuper&lt;nint&gt; is
		/// returned as received.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_IntPtr (/* IntPtr */ nint receiever, /* IntPtr */ nint selector, /* IntPtr */ nint arg1) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiever, selector, arg1);

		/// <summary>
		/// Returns the result as a NativeHandle, the typed wrapper for an Objective-C object
		/// pointer. A nil result comes back as a zero handle, and nothing here checks for it.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector);

		/// <summary>
		/// Zero-argument handle getter dispatched through SendSuper&lt;NativeHandle&gt;; otherwise
		/// identical to the wrapper above.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector);

		/// <summary>
		/// Sends one object argument and reads no result, because SendVoid is used instead of
		/// Send&lt;T&gt;.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1);

		/// <summary>
		/// One handle, no result, through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1);

		/// <summary>
		/// Reads a 32-bit int result. An int keeps the same width in 32-bit and 64-bit processes,
		/// whereas the width of the nint wrappers follows the process.
		/// </summary>
		public static /* int */ int int_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<int> (receiver, selector);

		/// <summary>
		/// Int-returning zero-argument form through SendSuper&lt;int&gt;.
		/// </summary>
		public static /* int */ int int_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<int> (receiver, selector);

		/// <summary>
		/// One 32-bit int goes in and nothing comes back; the int is passed exactly as given, with
		/// no range check.
		/// </summary>
		public static void void_objc_msgSend_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1);

		/// <summary>
		/// Single-int void send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1);

		/// <summary>
		/// Seven arguments in a fixed order: four handles, a double, an int and a final handle.
		/// Only position matters, because Send receives them as arg1 through arg7. The compiler
		/// rejects a double placed in the int slot, but an int placed in the double slot converts
		/// silently. The result is a raw nint, not a handle.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_Double_int_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* double */ double arg5, /* int */ int arg6, /* NativeHandle */ ObjCRuntime.NativeHandle arg7) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7);

		/// <summary>
		/// Seven-argument form through SendSuper&lt;nint&gt;, with the same argument order.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_Double_int_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* double */ double arg5, /* int */ int arg6, /* NativeHandle */ ObjCRuntime.NativeHandle arg7) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7);

		/// <summary>
		/// Nine arguments: five handles, a double, two ints and a handle. Two handles given in the
		/// wrong order still compile because they share one type, so call sites must follow the
		/// order spelled in the name.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_Double_int_int_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5, /* double */ double arg6, /* int */ int arg7, /* int */ int arg8, /* NativeHandle */ ObjCRuntime.NativeHandle arg9) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);

		/// <summary>
		/// Nine-argument form through SendSuper&lt;nint&gt;.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_Double_int_int_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5, /* double */ double arg6, /* int */ int arg7, /* int */ int arg8, /* NativeHandle */ ObjCRuntime.NativeHandle arg9) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);

		/// <summary>
		/// Six arguments ending with a CGRect passed by value. A CGRect holds four NFloat fields
		/// (origin x and y, size width and height), 32 bytes in a 64-bit process, and is copied
		/// into the call. The nuint argument is unsigned and pointer-sized.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_NativeHandle_int_UIntPtr_NativeHandle_CGRect (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* int */ int arg3, /* UIntPtr */ nuint arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5, /* CGRect */ CoreGraphics.CGRect arg6) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6);

		/// <summary>
		/// Same six arguments, including the by-value CGRect, through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle_int_UIntPtr_NativeHandle_CGRect (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* int */ int arg3, /* UIntPtr */ nuint arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5, /* CGRect */ CoreGraphics.CGRect arg6) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6);

		/// <summary>
		/// Handle, int, handle, handle, int, with no result. The three handles can be swapped among
		/// themselves without a compile error, so their order depends on the caller alone.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_int_NativeHandle_NativeHandle_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* int */ int arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* int */ int arg5) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		/// <summary>
		/// Same five-argument void shape through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_int_NativeHandle_NativeHandle_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* int */ int arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* int */ int arg5) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		/// <summary>
		/// Three handles followed by two ints and no result; the arguments reach SendVoid in
		/// exactly this order.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* int */ int arg4, /* int */ int arg5) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		/// <summary>
		/// Three handles and two ints through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* int */ int arg4, /* int */ int arg5) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		/// <summary>
		/// Three handles and no result. Handles of one type can be reordered at a call site without
		/// any compile error, so the order in the name is the only guide.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Three-handle void send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// The two bool arguments cross as bytes: pass 1 for YES and 0 for NO. No conversion
		/// happens here, so the bytes reach the native side exactly as given. For example, (h, 3,
		/// 1, 0, 7) sends YES and then NO between the two ints.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_int_bool_bool_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* int */ int arg2, /* bool */ byte arg3, /* bool */ byte arg4, /* int */ int arg5) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		/// <summary>
		/// Same handle, int, bool, bool, int shape through SendSuperVoid, with the bytes again
		/// unconverted.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_int_bool_bool_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* int */ int arg2, /* bool */ byte arg3, /* bool */ byte arg4, /* int */ int arg5) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		/// <summary>
		/// Four ints and no result. Every argument is 32-bit in any process, so none of this
		/// wrapper's argument sizes depend on pointer width.
		/// </summary>
		public static void void_objc_msgSend_int_int_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* int */ int arg2, /* int */ int arg3, /* int */ int arg4) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Four-int void send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_int_int_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* int */ int arg2, /* int */ int arg3, /* int */ int arg4) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Three ints go in and an object handle comes out; the handle is returned as received and
		/// is zero when the native call yields nil.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_int_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* int */ int arg2, /* int */ int arg3) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Three-int handle getter through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_int_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* int */ int arg2, /* int */ int arg3) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Two handles and no result. Whether the native side keeps a reference to either object is
		/// not decided by this wrapper.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2);

		/// <summary>
		/// Two-handle void send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2);

		/// <summary>
		/// Two handles go in and a 32-bit int comes out, read through Send&lt;int&gt;.
		/// </summary>
		public static /* int */ int int_objc_msgSend_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.Send<int> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Two handles in, int out, through SendSuper&lt;int&gt;.
		/// </summary>
		public static /* int */ int int_objc_msgSendSuper_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuper<int> (receiver, selector, arg1, arg2);

		/// <summary>
		/// A handle followed by an int, with no result; the int is not range-checked here.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* int */ int arg2) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2);

		/// <summary>
		/// Handle-then-int void send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* int */ int arg2) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2);

		/// <summary>
		/// One int goes in and an object handle comes out. The int is passed without a bounds
		/// check, so any limit on it is enforced by the caller or by the native method.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1);

		/// <summary>
		/// One int in, handle out, through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1);

		/// <summary>
		/// An int followed by a bool byte: (5, 1) sends 5 and YES, and (5, 0) sends 5 and NO.
		/// </summary>
		public static void void_objc_msgSend_int_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* bool */ byte arg2) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2);

		/// <summary>
		/// Int-and-bool void send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_int_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* bool */ byte arg2) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2);

		/// <summary>
		/// One pointer-sized argument and no result. Unlike the NativeHandle wrappers, the
		/// parameter type accepts any nint, including plain integers.
		/// </summary>
		public static void void_objc_msgSend_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1);

		/// <summary>
		/// Raw-pointer void send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_IntPtr (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* IntPtr */ nint arg1) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1);

		/// <summary>
		/// Rect-first shape: a CGRect by value, four handles, an int and a handle, returning a
		/// handle. The rect is copied into the call, so later changes to the caller's variable do
		/// not affect what was sent.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_CGRect_NativeHandle_NativeHandle_NativeHandle_NativeHandle_int_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5, /* int */ int arg6, /* NativeHandle */ ObjCRuntime.NativeHandle arg7) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7);

		/// <summary>
		/// Rect-first seven-argument form through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_CGRect_NativeHandle_NativeHandle_NativeHandle_NativeHandle_int_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5, /* int */ int arg6, /* NativeHandle */ ObjCRuntime.NativeHandle arg7) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7);

		/// <summary>
		/// Reads a one-byte bool result without converting it. A caller that turns it into a C#
		/// bool by comparing with zero treats every nonzero byte as true; comparing with 1 would
		/// not.
		/// </summary>
		public static /* bool */ byte bool_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<byte> (receiver, selector);

		/// <summary>
		/// Zero-argument bool-byte getter through SendSuper&lt;byte&gt;.
		/// </summary>
		public static /* bool */ byte bool_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<byte> (receiver, selector);

		/// <summary>
		/// Sends a single bool byte, 1 for YES and 0 for NO. Passing a C# bool directly does not
		/// compile, because bool has no implicit conversion to byte.
		/// </summary>
		public static void void_objc_msgSend_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* bool */ byte arg1) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1);

		/// <summary>
		/// Single bool-byte void send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* bool */ byte arg1) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1);

		/// <summary>
		/// Two handles go in and a handle comes out through Send&lt;NativeHandle&gt;. A wrapper
		/// further down takes the same two handles but returns a raw nint.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Two handles in, handle out, through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2);

		/// <summary>
		/// A CGRect goes in and an nint comes out. The result is a raw pointer-sized value rather
		/// than a NativeHandle, so it is not tied to any object wrapper.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_CGRect (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1);

		/// <summary>
		/// Rect in, nint out, through SendSuper&lt;nint&gt;.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_CGRect (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1);

		/// <summary>
		/// Two ints, an unsigned pointer-sized nuint and a handle, returning a handle. The nuint is
		/// 8 bytes in a 64-bit process and 4 in a 32-bit one, while the ints stay 4 bytes in both.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_int_int_UIntPtr_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* int */ int arg2, /* UIntPtr */ nuint arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Same int, int, nuint, handle shape through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_int_int_UIntPtr_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* int */ int arg2, /* UIntPtr */ nuint arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// No arguments and no result. This is the minimal send, useful when only the side effect
		/// of the selector matters.
		/// </summary>
		public static void void_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector);

		/// <summary>
		/// Minimal send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector);

		/// <summary>
		/// An int followed by two handles, returning a raw nint.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_int_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Int-and-two-handles form through SendSuper&lt;nint&gt;.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_int_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Three handles followed by a bool byte, with no result; the byte is the last argument
		/// SendVoid receives.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* bool */ byte arg4) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Three handles and a bool byte through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* bool */ byte arg4) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// One int goes in and one bool byte comes out. For example, an argument of 2 with a
		/// returned byte of 1 means the native method answered YES for 2.
		/// </summary>
		public static /* bool */ byte bool_objc_msgSend_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1) => global::ObjCRuntime.Runtime.Send<byte> (receiver, selector, arg1);

		/// <summary>
		/// Int in, bool byte out, through SendSuper&lt;byte&gt;.
		/// </summary>
		public static /* bool */ byte bool_objc_msgSendSuper_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1) => global::ObjCRuntime.Runtime.SendSuper<byte> (receiver, selector, arg1);

		/// <summary>
		/// A CGRect followed by three handles, returning an nint. The handle-returning wrapper
		/// further down takes the same arguments and differs only in its result type, so callers
		/// choose between them by how they want the result typed.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_CGRect_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Rect and three handles through SendSuper&lt;nint&gt;.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_CGRect_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// An int, a handle and two ints, with no result.
		/// </summary>
		public static void void_objc_msgSend_int_NativeHandle_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* int */ int arg3, /* int */ int arg4) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Int, handle, int, int void send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_int_NativeHandle_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* int */ int arg3, /* int */ int arg4) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Eight arguments: four handles, three bool bytes and a handle, returning a handle. Each
		/// bool byte is independent, so passing 1, 0, 1 in those slots sends YES, NO, YES in that
		/// order.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_bool_bool_bool_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* bool */ byte arg5, /* bool */ byte arg6, /* bool */ byte arg7, /* NativeHandle */ ObjCRuntime.NativeHandle arg8) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);

		/// <summary>
		/// Eight-argument form with three bool bytes through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_bool_bool_bool_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* bool */ byte arg5, /* bool */ byte arg6, /* bool */ byte arg7, /* NativeHandle */ ObjCRuntime.NativeHandle arg8) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);

		/// <summary>
		/// Two handles go in and a raw nint comes out. The handle-returning wrapper declared
		/// earlier takes the same two handles and differs only in how the result is typed.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Two handles in, nint out, through SendSuper&lt;nint&gt;.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Zero arguments and a double result read through Send&lt;double&gt;. A double is 8 bytes
		/// in every process, unlike the NFloat arguments used further down.
		/// </summary>
		public static /* double */ double Double_objc_msgSend (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.Send<double> (receiver, selector);

		/// <summary>
		/// Zero-argument double getter through SendSuper&lt;double&gt;.
		/// </summary>
		public static /* double */ double Double_objc_msgSendSuper (/* IntPtr */ nint receiver, /* IntPtr */ nint selector) => global::ObjCRuntime.Runtime.SendSuper<double> (receiver, selector);

		/// <summary>
		/// A CGRect and one handle go in and a handle comes out; the rect is copied by value.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_CGRect_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Rect-and-handle form through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_CGRect_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2);

		/// <summary>
		/// A handle followed by two bool bytes, returning a handle; (h, 0, 1) sends NO and then
		/// YES.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_NativeHandle_bool_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* bool */ byte arg2, /* bool */ byte arg3) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Handle and two bool bytes through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_bool_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* bool */ byte arg2, /* bool */ byte arg3) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Eight arguments: six consecutive handles, then an int and a handle. A long run of
		/// same-typed handles lets ordering mistakes at a call site compile without complaint.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_int_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5, /* NativeHandle */ ObjCRuntime.NativeHandle arg6, /* int */ int arg7, /* NativeHandle */ ObjCRuntime.NativeHandle arg8) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);

		/// <summary>
		/// Six handles, an int and a handle through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_int_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5, /* NativeHandle */ ObjCRuntime.NativeHandle arg6, /* int */ int arg7, /* NativeHandle */ ObjCRuntime.NativeHandle arg8) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);

		/// <summary>
		/// A bool byte followed by a handle, with no result.
		/// </summary>
		public static void void_objc_msgSend_bool_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* bool */ byte arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2);

		/// <summary>
		/// Bool-then-handle void send through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_bool_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* bool */ byte arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2);

		/// <summary>
		/// One handle goes in and one comes out; the result passes through unchanged from
		/// Send&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1);

		/// <summary>
		/// Single-handle getter through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1);

		/// <summary>
		/// Returns a CGRect by value through Send&lt;CGRect&gt;. The whole 32-byte struct is
		/// returned, so the caller gets its own copy of origin and size.
		/// </summary>
		public static /* CGRect */ CoreGraphics.CGRect CGRect_objc_msgSend_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.Send<CoreGraphics.CGRect> (receiver, selector, arg1);

		/// <summary>
		/// Handle in, CGRect out, through SendSuper&lt;CGRect&gt;.
		/// </summary>
		public static /* CGRect */ CoreGraphics.CGRect CGRect_objc_msgSendSuper_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuper<CoreGraphics.CGRect> (receiver, selector, arg1);

		/// <summary>
		/// The stret part of the name refers to the struct-return calling form, but the body is the
		/// same Send&lt;CGRect&gt; call as the plain CGRect wrapper above, so both give the same
		/// result for the same arguments.
		/// </summary>
		public static /* CGRect */ CoreGraphics.CGRect CGRect_objc_msgSend_stret_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.Send<CoreGraphics.CGRect> (receiver, selector, arg1);

		/// <summary>
		/// Super form of the stret wrapper; it makes the same SendSuper&lt;CGRect&gt; call as its
		/// plain counterpart.
		/// </summary>
		public static /* CGRect */ CoreGraphics.CGRect CGRect_objc_msgSendSuper_stret_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuper<CoreGraphics.CGRect> (receiver, selector, arg1);

		/// <summary>
		/// Two ints go in and a handle comes out, with both ints passed without range checks.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* int */ int arg2) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Two ints in, handle out, through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* int */ int arg1, /* int */ int arg2) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2);

		/// <summary>
		/// An unsigned 32-bit value and a bool byte, returning a handle. The uint accepts values up
		/// to 4294967295, and a negative constant is rejected at compile time.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_UInt32_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* UInt32 */ uint arg1, /* bool */ byte arg2) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Uint-and-bool form through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_UInt32_bool (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* UInt32 */ uint arg1, /* bool */ byte arg2) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2);

		/// <summary>
		/// A CGRect followed by three handles, returning a handle. It takes the same arguments as
		/// the nint-returning wrapper earlier and differs only in the result type.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_CGRect_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Rect and three handles through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_CGRect_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Two handles followed by two ints, returning a handle.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* int */ int arg3, /* int */ int arg4) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Two handles and two ints through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_int_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* int */ int arg3, /* int */ int arg4) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// CGRect, handle, int, handle, handle, returning a handle; the rect is the first argument
		/// after the selector.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_CGRect_NativeHandle_int_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* int */ int arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		/// <summary>
		/// Same five-argument rect-first shape through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_CGRect_NativeHandle_int_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* int */ int arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		/// <summary>
		/// Six handles go in and a handle comes out. All six share one type, so only the caller
		/// checks their order.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5, /* NativeHandle */ ObjCRuntime.NativeHandle arg6) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6);

		/// <summary>
		/// Six-handle form through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5, /* NativeHandle */ ObjCRuntime.NativeHandle arg6) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6);

		/// <summary>
		/// Eight arguments mixing a CGRect, ints, handles and one bool byte in the fifth slot,
		/// returning a handle. Passing true in that slot does not compile, so a byte of 1 or 0 is
		/// required.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSend_CGRect_int_NativeHandle_NativeHandle_bool_int_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* int */ int arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* bool */ byte arg5, /* int */ int arg6, /* NativeHandle */ ObjCRuntime.NativeHandle arg7, /* NativeHandle */ ObjCRuntime.NativeHandle arg8) => global::ObjCRuntime.Runtime.Send<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);

		/// <summary>
		/// Same eight-argument mixed shape through SendSuper&lt;NativeHandle&gt;.
		/// </summary>
		public static /* NativeHandle */ ObjCRuntime.NativeHandle NativeHandle_objc_msgSendSuper_CGRect_int_NativeHandle_NativeHandle_bool_int_NativeHandle_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* CGRect */ CoreGraphics.CGRect arg1, /* int */ int arg2, /* NativeHandle */ ObjCRuntime.NativeHandle arg3, /* NativeHandle */ ObjCRuntime.NativeHandle arg4, /* bool */ byte arg5, /* int */ int arg6, /* NativeHandle */ ObjCRuntime.NativeHandle arg7, /* NativeHandle */ ObjCRuntime.NativeHandle arg8) => global::ObjCRuntime.Runtime.SendSuper<ObjCRuntime.NativeHandle> (receiver, selector, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);

		/// <summary>
		/// Two doubles go in and a raw nint comes out; double arguments keep full 64-bit precision
		/// in any process.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSend_Double_Double (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* double */ double arg1, /* double */ double arg2) => global::ObjCRuntime.Runtime.Send<nint> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Two doubles in, nint out, through SendSuper&lt;nint&gt;.
		/// </summary>
		public static /* IntPtr */ nint IntPtr_objc_msgSendSuper_Double_Double (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* double */ double arg1, /* double */ double arg2) => global::ObjCRuntime.Runtime.SendSuper<nint> (receiver, selector, arg1, arg2);

		/// <summary>
		/// Two handles followed by an NFloat, with no result. NFloat is a double in a 64-bit
		/// process and a float in a 32-bit one, so a value such as 0.1 loses precision only in the
		/// latter.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_NativeHandle_nfloat (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* nfloat */ System.Runtime.InteropServices.NFloat arg3) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Two handles and an NFloat through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle_nfloat (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* nfloat */ System.Runtime.InteropServices.NFloat arg3) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3);

		/// <summary>
		/// Adds an int after the NFloat, so the arguments reach SendVoid as handle, handle, nfloat,
		/// int.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_NativeHandle_nfloat_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* nfloat */ System.Runtime.InteropServices.NFloat arg3, /* int */ int arg4) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Handle, handle, nfloat, int through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle_nfloat_int (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* nfloat */ System.Runtime.InteropServices.NFloat arg3, /* int */ int arg4) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4);

		/// <summary>
		/// Extends the previous shape with a trailing handle, for five arguments in all.
		/// </summary>
		public static void void_objc_msgSend_NativeHandle_NativeHandle_nfloat_int_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* nfloat */ System.Runtime.InteropServices.NFloat arg3, /* int */ int arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5) => global::ObjCRuntime.Runtime.SendVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		/// <summary>
		/// Five-argument nfloat form through SendSuperVoid.
		/// </summary>
		public static void void_objc_msgSendSuper_NativeHandle_NativeHandle_nfloat_int_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1, /* NativeHandle */ ObjCRuntime.NativeHandle arg2, /* nfloat */ System.Runtime.InteropServices.NFloat arg3, /* int */ int arg4, /* NativeHandle */ ObjCRuntime.NativeHandle arg5) => global::ObjCRuntime.Runtime.SendSuperVoid (receiver, selector, arg1, arg2, arg3, arg4, arg5);

		/// <summary>
		/// One handle goes in and one bool byte comes out, read without conversion.
		/// </summary>
		public static /* bool */ byte bool_objc_msgSend_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.Send<byte> (receiver, selector, arg1);

		/// <summary>
		/// Handle in, bool byte out, through SendSuper&lt;byte&gt;.
		/// </summary>
		public static /* bool */ byte bool_objc_msgSendSuper_NativeHandle (/* IntPtr */ nint receiver, /* IntPtr */ nint selector, /* NativeHandle */ ObjCRuntime.NativeHandle arg1) => global::ObjCRuntime.Runtime.SendSuper<byte> (receiver, selector, arg1);

		#region Selector caches
		/// <summary>
		/// Set once, when the class initializes, to the assembly that contains Messaging. It is a
		/// non-readonly static field, so any reassignment would be seen by every reader in the
		/// process.
		/// </summary>
		internal static Assembly this_assembly = typeof (Messaging).Assembly;
		#endregion
	} /* class Messaging */
} /* namespace ApiDefinition */
