/*
 * Gives managed code access to the native SecretLauncher object through four properties: the
 * strings Id and Name, the flag ShowRecordingIndicator and the enumeration Type. Each getter or
 * setter sends exactly one Objective-C message, using a selector handle cached at type
 * initialization. Strings are converted to and from native strings, the flag to and from a single
 * byte, and the enumeration to and from a native integer. The IsDirectBinding flag, set in every
 * constructor, decides whether the message goes to the object itself or to its superclass
 * implementation. Native objects that already exist are wrapped by the two static factory methods.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using Foundation;
using ObjCRuntime;
using CoreFoundation;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	// @interface SecretLauncher : NSObject
	[Register ("SecretLauncher", true)]
	public class SecretLauncher : NSObject, INSObjectFactory
	{
		/// <summary>
		/// The getter selectors are the bare names "id", "name", "showRecordingIndicator" and
		/// "type". The setters add "set", capitalize the first letter and end in a colon for their
		/// single argument; these must match the native class exactly.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selIdX = "id";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selNameX = "name";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetId_X = "setId:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetName_X = "setName:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetShowRecordingIndicator_X = "setShowRecordingIndicator:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetType_X = "setType:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selShowRecordingIndicatorX = "showRecordingIndicator";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selTypeX = "type";

		/// <summary>
		/// Each selector is resolved once at type initialization and reused by every accessor, so a
		/// property read costs only the message send.
		/// </summary>
		static readonly NativeHandle selIdXHandle = Selector.GetHandle (selIdX);
		static readonly NativeHandle selNameXHandle = Selector.GetHandle (selNameX);
		static readonly NativeHandle selSetId_XHandle = Selector.GetHandle (selSetId_X);
		static readonly NativeHandle selSetName_XHandle = Selector.GetHandle (selSetName_X);
		static readonly NativeHandle selSetShowRecordingIndicator_XHandle = Selector.GetHandle (selSetShowRecordingIndicator_X);
		static readonly NativeHandle selSetType_XHandle = Selector.GetHandle (selSetType_X);
		static readonly NativeHandle selShowRecordingIndicatorXHandle = Selector.GetHandle (selShowRecordingIndicatorX);
		static readonly NativeHandle selTypeXHandle = Selector.GetHandle (selTypeX);

		/// <summary>
		/// Resolves the native class by name. Returning it from ClassHandle is how the runtime
		/// knows which Objective-C class this managed type stands for.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("SecretLauncher");

		public override NativeHandle ClassHandle { get { return class_ptr; } }

		/// <summary>
		/// Allocates and initializes a fresh native instance. The handle that init returns replaces
		/// the allocated one, because init is allowed to return a different object.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public SecretLauncher () : base (NSObjectFlag.Empty)
		{
			// Compares the runtime type's assembly with the binding assembly. A subclass defined
			// elsewhere yields false, which routes its accessor messages to the superclass
			// implementation so that an overridden property calling base does not dispatch back
			// into itself.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// Used by subclasses that send their own initializer; no init message goes out from this
		/// overload.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected SecretLauncher (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Adopts an existing native object without initializing it again, as the factory methods
		/// below require.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal SecretLauncher (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Id {
			[Export ("id")]
			get {
				string ret;
				if (IsDirectBinding) {
					// Passing false leaves the returned string's reference count alone, because
					// the getter only borrows what the native property hands back.
					ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selIdXHandle), false);
				} else {
					ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selIdXHandle), false);
				}
				return ret;
			}
			[Export ("setId:")]
			set {
				// Null is refused with ArgumentNullException before any native work is done,
				// leaving Id unchanged.
				if (value is null)
					ThrowHelper.ThrowArgumentNullException (nameof (value));
				// The native string lives only for this send and is released a few steps later.
				// The native setter must retain or copy it if it keeps the value.
				NativeHandle nsvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetId_XHandle, nsvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetId_XHandle, nsvalue);
				}
				CFString.ReleaseNative (nsvalue);
			}
		}

		/// <summary>
		/// Name follows the same steps as Id: it borrows the native string on read, and on write it
		/// checks for null, creates a temporary native string, sends it and releases it.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Name {
			[Export ("name")]
			get {
				string ret;
				if (IsDirectBinding) {
					ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selNameXHandle), false);
				} else {
					ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selNameXHandle), false);
				}
				return ret;
			}
			[Export ("setName:")]
			set {
				if (value is null)
					ThrowHelper.ThrowArgumentNullException (nameof (value));
				NativeHandle nsvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetName_XHandle, nsvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetName_XHandle, nsvalue);
				}
				CFString.ReleaseNative (nsvalue);
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool ShowRecordingIndicator {
			[Export ("showRecordingIndicator")]
			get {
				// The flag comes back as one byte, and any nonzero byte counts as true, not only
				// 1. For example, a native value of 2 still reads as true.
				byte ret;
				if (IsDirectBinding) {
					ret = global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selShowRecordingIndicatorXHandle);
				} else {
					ret = global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selShowRecordingIndicatorXHandle);
				}
				return ret != 0;
			}
			[Export ("setShowRecordingIndicator:")]
			set {
				if (IsDirectBinding) {
					// Only 1 or 0 is ever sent for the flag, whatever the byte width of the native
					// boolean.
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetShowRecordingIndicator_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetShowRecordingIndicator_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual SecretType Type {
			// Assign marks a plain value that is passed without any retain, as befits an
			// enumeration.
			[Export ("type", ArgumentSemantic.Assign)]
			get {
				SecretType ret;
				if (IsDirectBinding) {
					// The native integer is cast through long to SecretType. C# does not check
					// enum ranges, so a number with no matching member is returned as that number
					// cast to SecretType rather than failing. For example, a native 7 reads as
					// (SecretType)7.
					ret = (SecretType) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, selTypeXHandle);
				} else {
					ret = (SecretType) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, selTypeXHandle);
				}
				return ret;
			}
			[Export ("setType:", ArgumentSemantic.Assign)]
			set {
				if (IsDirectBinding) {
					// Reverses the getter's conversion, from enum to long to nint, so any
					// SecretType value, named or not, reaches the native side unchanged.
					global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (this.Handle, selSetType_XHandle, (nint) (long) value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, selSetType_XHandle, (nint) (long) value);
				}
			}
		}

		/// <summary>
		/// Runtime entry point for wrapping an existing handle without looking up a constructor by
		/// reflection.
		/// </summary>
		public static NSObject _Xamarin_ConstructNSObject (NativeHandle nativeHandle)
		{
			return new SecretLauncher (nativeHandle);
		}

		/// <summary>
		/// With owns true, the caller's reference is handed to the wrapper. The wrapper holds its
		/// own reference, so the caller's extra one is released once.
		/// </summary>
		public static INativeObject _Xamarin_ConstructINativeObject (NativeHandle nativeHandle, bool owns)
		{
			SecretLauncher obj = new SecretLauncher (nativeHandle);
			if (obj is not null && owns)
				Runtime.TryReleaseINativeObject (obj);
			return obj;
		}
	}
}
