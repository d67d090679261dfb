/*
 * Exposes two native Objective-C types to C#: a class wrapper that reads and writes a password
 * dialog's credential strings and result, and a protocol interface whose static helpers send copy,
 * paste, cut, reconnect, data-changed, screenshot and close messages to a native object. Each
 * member turns a C# call into an objc_msgSend on the object's native handle. The dialog class
 * resolves its selector handles once when the type is initialized, while the protocol helpers look
 * theirs up on every call. Strings cross the boundary as temporary native strings released right
 * after the send, enums travel as pointer-sized integers, and a completion delegate travels as a
 * block literal that lives only during the call.
 */
using System;
using Foundation;
using ObjCRuntime;
using AppKit;
using ApiDefinition;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	/// <summary>
	/// Ties this managed class to the native class registered under the given runtime name; the
	/// true flag marks it as a wrapper of an existing native class rather than one to be created
	/// from C#.
	/// </summary>
	[Register ("_TtC19ConnectionManagerUI28RDPPasswordDialogAdapterImpl", true)]
	public class RDPPasswordDialogAdapterImpl : NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		private const string selDomainX = "domain";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		private const string selOnResult_X = "onResult:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		private const string selPasswordX = "password";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		private const string selResultX = "result";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		private const string selServerHostnameX = "serverHostname";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		private const string selSetDomain_X = "setDomain:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		private const string selSetPassword_X = "setPassword:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		private const string selSetUsername_X = "setUsername:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		private const string selUsernameX = "username";

		/// <summary>
		/// These selector handles are resolved once when the type is initialized and reused by
		/// every property and method below, so a send needs no lookup by name.
		/// </summary>
		private static readonly NativeHandle selDomainXHandle = Selector.GetHandle ("domain");
		private static readonly NativeHandle selOnResult_XHandle = Selector.GetHandle ("onResult:");
		private static readonly NativeHandle selPasswordXHandle = Selector.GetHandle ("password");
		private static readonly NativeHandle selResultXHandle = Selector.GetHandle ("result");
		private static readonly NativeHandle selServerHostnameXHandle = Selector.GetHandle ("serverHostname");
		private static readonly NativeHandle selSetDomain_XHandle = Selector.GetHandle ("setDomain:");
		private static readonly NativeHandle selSetPassword_XHandle = Selector.GetHandle ("setPassword:");
		private static readonly NativeHandle selSetUsername_XHandle = Selector.GetHandle ("setUsername:");
		private static readonly NativeHandle selUsernameXHandle = Selector.GetHandle ("username");

		/// <summary>
		/// Native class pointer, found by name when the type is initialized; ClassHandle returns it
		/// so the runtime knows which native class this wrapper stands for.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		private static readonly NativeHandle class_ptr = Class.GetHandle ("_TtC19ConnectionManagerUI28RDPPasswordDialogAdapterImpl");

		public override NativeHandle ClassHandle {
			get {
				return class_ptr;
			}
		}

		/// <summary>
		/// Lets a subclass build the managed side without running a native initializer; the flag
		/// argument only selects this overload.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		protected RDPPasswordDialogAdapterImpl (NSObjectFlag t) : base (t)
		{
			// A concrete type from another assembly is a subclass defined outside this binding, so
			// later sends go through SuperHandle to reach the native implementation instead of
			// re-entering that subclass's overrides.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native object that already exists, such as one returned from a native call; no
		/// new native object is made here.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Advanced)]
		protected internal RDPPasswordDialogAdapterImpl (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		// -(void)onResult:(enum PasswordDialogResult)newResult;
		[Export ("onResult:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void OnResult (PasswordDialogResult newResult)
		{
			if (IsDirectBinding) {
				// The enum is widened to long and then to a pointer-sized integer because the
				// selector takes an integer of that size; for example a result value of 1 is sent
				// as (IntPtr)1.
				Messaging.void_objc_msgSend_IntPtr (Handle, selOnResult_XHandle, (IntPtr) (long) newResult);
			} else {
				Messaging.void_objc_msgSendSuper_IntPtr (SuperHandle, selOnResult_XHandle, (IntPtr) (long) newResult);
			}
		}

		// @property (copy) NSString * _Nonnull domain;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Domain {
			[Export ("domain")]
			get {
				string retval;
				if (IsDirectBinding) {
					// FromHandle copies the returned native string into a new managed string, so
					// later changes on the native side do not alter the value already returned.
					retval = CoreFoundation.CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (Handle, selDomainXHandle));
				} else {
					retval = CoreFoundation.CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, selDomainXHandle));
				}
				// The ! adds no runtime check; it relies on the native property being declared
				// non-null, so a null from native code would still reach the caller.
				return retval!;
			}
			[Export ("setDomain:")]
			set {
				// A null value throws before any native string is made, matching the non-null
				// native declaration.
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException(nameof (value));

				// Creates a temporary native string that the send only borrows; the native
				// property is declared copy, so the object keeps its own copy and the temporary
				// can be released afterwards.
				var arg0Handle = CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (Handle, selSetDomain_XHandle, arg0Handle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (SuperHandle, selSetDomain_XHandle, arg0Handle);
				}
				// Releases the temporary; leaving this out would leak one native string per
				// assignment.
				CoreFoundation.CFString.ReleaseNative (arg0Handle);
			}
		}

		// @property (copy) NSString * _Nonnull password;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Password {
			[Export ("password")]
			get {
				string retval;
				if (IsDirectBinding) {
					retval = CoreFoundation.CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (Handle, selPasswordXHandle));
				} else {
					retval = CoreFoundation.CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, selPasswordXHandle));
				}
				return retval!;
			}
			[Export ("setPassword:")]
			set {
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException(nameof (value));

				// The password text exists as a native string only between this line and the
				// release below; the dialog object holds its own copy afterwards.
				var arg0Handle = CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (Handle, selSetPassword_XHandle, arg0Handle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (SuperHandle, selSetPassword_XHandle, arg0Handle);
				}
				CoreFoundation.CFString.ReleaseNative (arg0Handle);
			}
		}

		// @property (readonly, assign) enum PasswordDialogResult result;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual PasswordDialogResult Result {
			// No setter is bound, so C# code can only read the result.
			[Export ("result")]
			get {
				if (IsDirectBinding) {
					// The pointer-sized integer is narrowed through long into the enum; a C# enum
					// cast does no range check, so a native value with no matching member is still
					// returned as that number.
					return (PasswordDialogResult) (long) Messaging.IntPtr_objc_msgSend (Handle, selResultXHandle);
				} else {
					return (PasswordDialogResult) (long) Messaging.IntPtr_objc_msgSendSuper (SuperHandle, selResultXHandle);
				}
			}
		}

		// @property (readonly, copy) NSString * _Nonnull serverHostname;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string ServerHostname {
			// No setter is bound, so the hostname can only change on the native side; reading it
			// converts the string like the other string properties.
			[Export ("serverHostname")]
			get {
				string retval;
				if (IsDirectBinding) {
					retval = CoreFoundation.CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (Handle, selServerHostnameXHandle));
				} else {
					retval = CoreFoundation.CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, selServerHostnameXHandle));
				}
				return retval!;
			}
		}

		// @property (copy) NSString * _Nonnull username;
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Username {
			[Export ("username")]
			get {
				string retval;
				if (IsDirectBinding) {
					retval = CoreFoundation.CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (Handle, selUsernameXHandle));
				} else {
					retval = CoreFoundation.CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (SuperHandle, selUsernameXHandle));
				}
				return retval!;
			}
			[Export ("setUsername:")]
			set {
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException(nameof (value));

				var arg0Handle = CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (Handle, selSetUsername_XHandle, arg0Handle);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (SuperHandle, selSetUsername_XHandle, arg0Handle);
				}
				CoreFoundation.CFString.ReleaseNative (arg0Handle);
			}
		}
	}

	/// <summary>
	/// Each attribute records one required protocol member with its selector and parameter types,
	/// so the runtime can match native selectors to the interface members.
	/// </summary>
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Copy", Selector = "copy")]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Paste", Selector = "paste")]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Cut", Selector = "cut")]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "Reconnect", Selector = "reconnect:", ParameterType = new Type [] { typeof (bool) }, ParameterByRef = new bool [] { false })]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "DataChanged", Selector = "dataChanged")]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "CloseWithCompletion", Selector = "closeWithCompletion:", ParameterType = new Type [] { typeof (Action) }, ParameterByRef = new bool [] { false }, ParameterBlockProxy = new Type [] { typeof (Trampolines.NIDAction) })]
	[ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Screenshot", Selector = "screenshot", PropertyType = typeof (ImagesData), GetterSelector = "screenshot", ArgumentSemantic = ArgumentSemantic.None)]
	public interface IRDPInteractor : INativeObject, IDisposable {
		// @required -(void)copy;
		[RequiredMember]
		[Export ("copy")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void Copy ()
		{
			// The interface body only throws: an implementing class must supply its own method,
			// and calling this default version fails at once.
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _Copy (IRDPInteractor This)
		{
			// Sends the message straight to the native handle, looking the selector up by name on
			// every call. KeepAlive keeps the managed wrapper reachable until the send has
			// returned, so its handle cannot be released mid-call.
			Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("copy"));
			GC.KeepAlive (This);
		}

		// @required -(void)paste;
		[RequiredMember]
		[Export ("paste")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void Paste ()
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _Paste (IRDPInteractor This)
		{
			Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("paste"));
			GC.KeepAlive (This);
		}

		// @required @property (readonly, copy) ImagesData * _Nonnull screenshot;
		[RequiredMember]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public ImagesData Screenshot {
			[Export ("screenshot")]
			get {
				// Unlike the methods above, this default getter works: it forwards to the static
				// helper, which sends the message to this object's handle.
				return _GetScreenshot (this);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static ImagesData _GetScreenshot (IRDPInteractor This)
		{
			// The false argument tells the runtime the wrapper does not take over the returned
			// reference, so it retains the object itself rather than balancing an extra release
			// later.
			ImagesData ret = ObjCRuntime.Runtime.GetNSObject<ImagesData> (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("screenshot")), false);
			GC.KeepAlive (This);
			return ret;
		}

		// @required -(void)cut;
		[RequiredMember]
		[Export ("cut")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void Cut ()
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _Cut (IRDPInteractor This)
		{
			Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("cut"));
			GC.KeepAlive (This);
		}

		// @required -(void)reconnect:(_Bool)afterRetry;
		[RequiredMember]
		[Export ("reconnect:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void Reconnect (bool afterRetry)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _Reconnect (IRDPInteractor This, bool afterRetry)
		{
			// The native _Bool is one byte, so true is sent as 1 and false as 0.
			Messaging.void_objc_msgSend_bool (This.Handle, Selector.GetHandle ("reconnect:"), afterRetry ? (byte) 1 : (byte) 0);
			GC.KeepAlive (This);
		}

		// @required -(void)dataChanged;
		[RequiredMember]
		[Export ("dataChanged")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void DataChanged ()
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static void _DataChanged (IRDPInteractor This)
		{
			Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("dataChanged"));
			GC.KeepAlive (This);
		}

		// @required -(void)closeWithCompletion:(Action _Nonnull)completion;
		[RequiredMember]
		[Export ("closeWithCompletion:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void CloseWithCompletion ([BlockProxy (typeof (Trampolines.NIDAction))] Action completion)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		internal static unsafe void _CloseWithCompletion (IRDPInteractor This, [BlockProxy (typeof (Trampolines.NIDAction))] Action completion)
		{
			// Null is rejected before a block is built, as the native parameter is declared
			// non-null.
			if (completion is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (completion));

			// Wraps the delegate in a block literal held in this stack frame; the native side
			// receives a pointer to it.
			BlockLiteral block_completion = Trampolines.SDAction.CreateBlock (completion);
			try {
				// The address stays valid only while this frame is live, which is why the send
				// happens inside the try rather than after it.
				BlockLiteral* block_ptr_completion = &block_completion;
				Messaging.void_objc_msgSend_NativeHandle (This.Handle, Selector.GetHandle ("closeWithCompletion:"), (NativeHandle) (IntPtr) block_ptr_completion);
				GC.KeepAlive (This);
			} finally {
				// Disposing in finally drops the literal's hold on the delegate even when the send
				// throws; a native receiver that wants to run the completion later must have
				// copied the block during the call.
				block_completion.Dispose ();
			}
		}

		// Each attribute names a member the trimmer must keep even when no C# code calls it
		// directly, since native code reaches these members by selector.
		[System.Diagnostics.CodeAnalysis.DynamicDependency ("CloseWithCompletion(System.Action)")]
		[System.Diagnostics.CodeAnalysis.DynamicDependency ("Copy()")]
		[System.Diagnostics.CodeAnalysis.DynamicDependency ("Cut()")]
		[System.Diagnostics.CodeAnalysis.DynamicDependency ("DataChanged()")]
		[System.Diagnostics.CodeAnalysis.DynamicDependency ("Paste()")]
		[System.Diagnostics.CodeAnalysis.DynamicDependency ("Reconnect(System.Boolean)")]
		[System.Diagnostics.CodeAnalysis.DynamicDependency ("Screenshot")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static IRDPInteractor ()
		{
			// KeepAlive with null has no effect at run time; the constructor exists to carry the
			// attributes above.
			GC.KeepAlive (null);
		}
	}
}
