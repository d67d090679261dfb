/*
 * Binds the native SecretProperty class and exposes four properties: a Name, a string Value, an
 * IsPassword flag and a SecureValueHandle that refers to another native object wrapped as
 * SecStrHandle. Each accessor is a single Objective-C message sent with a selector handle cached
 * when the type is initialized. Strings cross as temporary native strings and the flag as a byte.
 * SecureValueHandle crosses as a native object reference that is mapped to a managed wrapper on
 * each read. Which implementation answers is fixed per object by IsDirectBinding, set in every
 * constructor, and existing native instances are wrapped by the two static factory methods.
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
	// @interface SecretProperty : NSObject
	[Register ("SecretProperty", true)]
	public class SecretProperty : NSObject, INSObjectFactory
	{
		/// <summary>
		/// Selector names must match the native class exactly. The flag's getter is "isPassword"
		/// while its setter is "setIsPassword:".
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selIsPasswordX = "isPassword";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selNameX = "name";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSecureValueHandleX = "secureValueHandle";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetIsPassword_X = "setIsPassword:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetName_X = "setName:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetSecureValueHandle_X = "setSecureValueHandle:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetValue_X = "setValue:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selValueX = "value";

		/// <summary>
		/// Each selector is looked up once when the type initializes, and the accessors reuse these
		/// handles instead of registering selector names on every call.
		/// </summary>
		static readonly NativeHandle selIsPasswordXHandle = Selector.GetHandle (selIsPasswordX);
		static readonly NativeHandle selNameXHandle = Selector.GetHandle (selNameX);
		static readonly NativeHandle selSecureValueHandleXHandle = Selector.GetHandle (selSecureValueHandleX);
		static readonly NativeHandle selSetIsPassword_XHandle = Selector.GetHandle (selSetIsPassword_X);
		static readonly NativeHandle selSetName_XHandle = Selector.GetHandle (selSetName_X);
		static readonly NativeHandle selSetSecureValueHandle_XHandle = Selector.GetHandle (selSetSecureValueHandle_X);
		static readonly NativeHandle selSetValue_XHandle = Selector.GetHandle (selSetValue_X);
		static readonly NativeHandle selValueXHandle = Selector.GetHandle (selValueX);

		/// <summary>
		/// The native class is found by name, and ClassHandle returns it so the runtime maps this
		/// type to that class.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("SecretProperty");

		public override NativeHandle ClassHandle { get { return class_ptr; } }

		/// <summary>
		/// Sends init to a freshly allocated native object and keeps the handle that init returns,
		/// since it may differ from the allocated one.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public SecretProperty () : base (NSObjectFlag.Empty)
		{
			// This is false for a subclass declared in another assembly, which then sends messages
			// to the superclass implementation through SuperHandle. Sending to Handle would route
			// them back into the subclass's own overrides.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// No init message is sent from this overload; subclasses that use it run their own native
		/// initializer.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected SecretProperty (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps an existing native object as it is, without initializing it again; the static
		/// factory methods call this constructor.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal SecretProperty (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool IsPassword {
			[Export ("isPassword")]
			get {
				byte ret;
				if (IsDirectBinding) {
					ret = global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selIsPasswordXHandle);
				} else {
					ret = global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selIsPasswordXHandle);
				}
				// Any nonzero byte reads as true, while the setter only ever sends 1 or 0.
				return ret != 0;
			}
			[Export ("setIsPassword:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetIsPassword_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetIsPassword_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Name {
			[Export ("name")]
			get {
				string ret;
				if (IsDirectBinding) {
					// Passing false means the conversion does not release the returned native
					// string, because the getter does not own it.
					ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selNameXHandle), false);
				} else {
					ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selNameXHandle), false);
				}
				return ret;
			}
			[Export ("setName:")]
			set {
				// A null name is refused before a native string is made, so the native Name stays
				// as it was.
				if (value is null)
					ThrowHelper.ThrowArgumentNullException (nameof (value));
				// The native string exists only for the send and is released straight after it, so
				// the native setter must retain or copy it to keep the name.
				NativeHandle nsvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetName_XHandle, nsvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetName_XHandle, nsvalue);
				}
				CFString.ReleaseNative (nsvalue);
			}
		}

		/// <summary>
		/// Retain means the native object keeps its own reference to the SecStrHandle it is given,
		/// independent of the managed wrapper passed in.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual SecStrHandle SecureValueHandle {
			[Export ("secureValueHandle", ArgumentSemantic.Retain)]
			get {
				SecStrHandle ret;
				if (IsDirectBinding) {
					// Runtime.GetNSObject maps the returned native object to a managed
					// SecStrHandle wrapper. Passing false says this call took no reference of its
					// own, as with a plain property getter.
					ret = Runtime.GetNSObject<SecStrHandle> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selSecureValueHandleXHandle), false);
				} else {
					ret = Runtime.GetNSObject<SecStrHandle> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selSecureValueHandleXHandle), false);
				}
				return ret;
			}
			[Export ("setSecureValueHandle:", ArgumentSemantic.Retain)]
			set {
				NativeHandle valueHandle = value.GetHandle ();
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetSecureValueHandle_XHandle, valueHandle);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetSecureValueHandle_XHandle, valueHandle);
				}
				// Keeps the managed wrapper reachable until the send has finished. Otherwise it
				// could be collected, and its native reference dropped, before the native setter
				// has taken its own retain.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Value follows the same steps as Name: a borrowed native string on read, and on write a
		/// null check, a temporary native string, the send and a release.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Value {
			[Export ("value")]
			get {
				string ret;
				if (IsDirectBinding) {
					ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selValueXHandle), false);
				} else {
					ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selValueXHandle), false);
				}
				return ret;
			}
			[Export ("setValue:")]
			set {
				if (value is null)
					ThrowHelper.ThrowArgumentNullException (nameof (value));
				NativeHandle nsvalue = CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetValue_XHandle, nsvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetValue_XHandle, nsvalue);
				}
				CFString.ReleaseNative (nsvalue);
			}
		}

		/// <summary>
		/// Called by the runtime to wrap an existing handle through the INSObjectFactory type
		/// without looking up a constructor.
		/// </summary>
		public static NSObject _Xamarin_ConstructNSObject (NativeHandle nativeHandle)
		{
			return new SecretProperty (nativeHandle);
		}

		/// <summary>
		/// When owns is true, the caller's reference passes to the wrapper, which already holds its
		/// own. That extra reference is released once to keep the count balanced.
		/// </summary>
		public static INativeObject _Xamarin_ConstructINativeObject (NativeHandle nativeHandle, bool owns)
		{
			SecretProperty obj = new SecretProperty (nativeHandle);
			if (obj is not null && owns)
				Runtime.TryReleaseINativeObject (obj);
			return obj;
		}
	}
}
