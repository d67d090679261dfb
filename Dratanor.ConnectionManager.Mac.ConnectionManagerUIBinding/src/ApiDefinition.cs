/*
 * Exposes two native UI classes to managed code, one holding a certificate's details for a dialog
 * and one holding a login's host, domain, username and password. Each property getter or setter,
 * and each OnResult call, sends the matching Objective-C selector to the wrapped native object.
 * Strings are converted to native CFString values for the call and released right after it.
 * Booleans cross as bytes and the result enums cross as pointer-sized integers. Every member picks
 * between a direct send and a send to the superclass, based on IsDirectBinding, which each
 * constructor sets.
 */
using Foundation;
using ObjCRuntime;
using CoreFoundation;
using CoreGraphics;
using System;
using System.ComponentModel;
using Messaging = ApiDefinition.Messaging;
namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	/// <summary>
	/// The registered name must match the native class name exactly, because class_ptr is looked up
	/// by this same string. The true flag marks the type as a wrapper of an existing native class
	/// rather than a new class to be registered.
	/// </summary>
	[Register ("_TtC19ConnectionManagerUI28MockCertificateDialogAdapter", true)]
	public unsafe class MockCertificateDialogAdapter : NSObject, INSObjectFactory {
		/// <summary>
		/// Selector handles are resolved once when the type initializes, so no call looks them up
		/// again. The strings must match the native selectors exactly, and setters and onResult:
		/// keep the trailing colon for their single argument.
		/// </summary>
		static readonly NativeHandle selChangedXHandle = (NativeHandle) Selector.GetHandle ("changed");
		static readonly NativeHandle selCommonNameXHandle = (NativeHandle) Selector.GetHandle ("commonName");
		static readonly NativeHandle selFingerprintXHandle = (NativeHandle) Selector.GetHandle ("fingerprint");
		static readonly NativeHandle selHostMismatchXHandle = (NativeHandle) Selector.GetHandle ("hostMismatch");
		static readonly NativeHandle selIssuerXHandle = (NativeHandle) Selector.GetHandle ("issuer");
		static readonly NativeHandle selOnResult_XHandle = (NativeHandle) Selector.GetHandle ("onResult:");
		static readonly NativeHandle selResultXHandle = (NativeHandle) Selector.GetHandle ("result");
		static readonly NativeHandle selServerHostnameXHandle = (NativeHandle) Selector.GetHandle ("serverHostname");
		static readonly NativeHandle selSetChanged_XHandle = (NativeHandle) Selector.GetHandle ("setChanged:");
		static readonly NativeHandle selSetCommonName_XHandle = (NativeHandle) Selector.GetHandle ("setCommonName:");
		static readonly NativeHandle selSetFingerprint_XHandle = (NativeHandle) Selector.GetHandle ("setFingerprint:");
		static readonly NativeHandle selSetHostMismatch_XHandle = (NativeHandle) Selector.GetHandle ("setHostMismatch:");
		static readonly NativeHandle selSetIssuer_XHandle = (NativeHandle) Selector.GetHandle ("setIssuer:");
		static readonly NativeHandle selSetServerHostname_XHandle = (NativeHandle) Selector.GetHandle ("setServerHostname:");
		static readonly NativeHandle selSetSubject_XHandle = (NativeHandle) Selector.GetHandle ("setSubject:");
		static readonly NativeHandle selSubjectXHandle = (NativeHandle) Selector.GetHandle ("subject");

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("_TtC19ConnectionManagerUI28MockCertificateDialogAdapter");

		public override NativeHandle ClassHandle => class_ptr;

		[Export ("init")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public MockCertificateDialogAdapter () : base (NSObjectFlag.Empty)
		{
			// IsDirectBinding is true only when the runtime type lives in this assembly. For a
			// subclass defined elsewhere, a plain send on Handle could dispatch back into that
			// subclass's exported overrides. Such subclasses therefore send to the superclass and
			// reach the native implementation.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				// init is sent to the current handle, and InitializeHandle adopts whatever object
				// init returns, which may differ from the receiver. The "init" string identifies
				// the initializer if adoption fails.
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected MockCertificateDialogAdapter (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal MockCertificateDialogAdapter (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[Export ("onResult:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void OnResult (CertificateDialogResult newResult)
		{
			if (IsDirectBinding) {
				// The enum is widened to long and then to a pointer-sized integer, so an enum with
				// underlying value 2 arrives as a native word holding 2.
				Messaging.void_objc_msgSend_IntPtr (this.Handle, selOnResult_XHandle, (IntPtr) (long) newResult);
			} else {
				Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, selOnResult_XHandle, (IntPtr) (long) newResult);
			}
		}

		public virtual bool Changed {
			[Export ("changed")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					// A native BOOL comes back as a byte, and any non-zero byte maps to true, so 1
					// or 255 both read as true.
					return Messaging.bool_objc_msgSend (this.Handle, selChangedXHandle) != 0;
				} else {
					return Messaging.bool_objc_msgSendSuper (this.SuperHandle, selChangedXHandle) != 0;
				}
			}
			[Export ("setChanged:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				if (IsDirectBinding) {
					// The bool goes out as exactly 1 or 0.
					Messaging.void_objc_msgSend_bool (this.Handle, selSetChanged_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetChanged_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		public virtual string CommonName {
			[Export ("commonName")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					// CFString.FromHandle copies the native string into a managed one. A nil
					// native value yields null even though this property is declared non-nullable.
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, selCommonNameXHandle));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selCommonNameXHandle));
				}
			}
			[Export ("setCommonName:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				// A null value is rejected before any native string is created, so nothing is
				// allocated or sent in that case.
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
				// CreateNative makes a native string owned by this setter. ReleaseNative below
				// drops that reference once the send returns, and the native object must retain
				// the string if it keeps it.
				var valueMarshaled = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetCommonName_XHandle, valueMarshaled);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetCommonName_XHandle, valueMarshaled);
				}
				CFString.ReleaseNative (valueMarshaled);
			}
		}

		/// <summary>
		/// The getter may return null when the native value is nil, but the setter still refuses
		/// null, so this property cannot be cleared through it.
		/// </summary>
		public virtual string? Fingerprint {
			[Export ("fingerprint")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, selFingerprintXHandle));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selFingerprintXHandle));
				}
			}
			[Export ("setFingerprint:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
				var valueMarshaled = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetFingerprint_XHandle, valueMarshaled);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetFingerprint_XHandle, valueMarshaled);
				}
				CFString.ReleaseNative (valueMarshaled);
			}
		}

		public virtual bool HostMismatch {
			[Export ("hostMismatch")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					// Reads the flag with the same byte rule as Changed, where non-zero means
					// true.
					return Messaging.bool_objc_msgSend (this.Handle, selHostMismatchXHandle) != 0;
				} else {
					return Messaging.bool_objc_msgSendSuper (this.SuperHandle, selHostMismatchXHandle) != 0;
				}
			}
			[Export ("setHostMismatch:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_bool (this.Handle, selSetHostMismatch_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetHostMismatch_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		public virtual string? Issuer {
			[Export ("issuer")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					// The issuer text is copied out of the native string, and a nil native value
					// gives null.
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, selIssuerXHandle));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selIssuerXHandle));
				}
			}
			[Export ("setIssuer:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
				var valueMarshaled = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetIssuer_XHandle, valueMarshaled);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetIssuer_XHandle, valueMarshaled);
				}
				CFString.ReleaseNative (valueMarshaled);
			}
		}

		/// <summary>
		/// Read-only: the value is changed through OnResult instead. The native word is narrowed to
		/// long and cast to the enum without validation, so a number outside the declared members
		/// comes through as an unnamed enum value.
		/// </summary>
		public virtual CertificateDialogResult Result {
			[Export ("result")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					return (CertificateDialogResult) (long) Messaging.IntPtr_objc_msgSend (this.Handle, selResultXHandle);
				} else {
					return (CertificateDialogResult) (long) Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, selResultXHandle);
				}
			}
		}

		public virtual string? ServerHostname {
			[Export ("serverHostname")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					// Reads the host name stored on the native object, and nil becomes null.
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, selServerHostnameXHandle));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selServerHostnameXHandle));
				}
			}
			[Export ("setServerHostname:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
				// Same ownership rule as the other string setters: the native copy lives only for
				// the duration of the send.
				var valueMarshaled = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetServerHostname_XHandle, valueMarshaled);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetServerHostname_XHandle, valueMarshaled);
				}
				CFString.ReleaseNative (valueMarshaled);
			}
		}

		public virtual string? Subject {
			[Export ("subject")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, selSubjectXHandle));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selSubjectXHandle));
				}
			}
			[Export ("setSubject:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
				// The subject string is created, sent and released in that order. Releasing before
				// the send would pass a freed object.
				var valueMarshaled = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetSubject_XHandle, valueMarshaled);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetSubject_XHandle, valueMarshaled);
				}
				CFString.ReleaseNative (valueMarshaled);
			}
		}
	}

	/// <summary>
	/// Follows the same pattern as the certificate adapter, with its own native class name,
	/// selectors and result enum. Here every string property is declared non-nullable.
	/// </summary>
	[Register ("_TtC19ConnectionManagerUI25MockPasswordDialogAdapter", true)]
	public unsafe class MockPasswordDialogAdapter : NSObject, INSObjectFactory {
		/// <summary>
		/// These handles are separate from the certificate adapter's, even where the selector text,
		/// such as onResult:, result or serverHostname, is the same.
		/// </summary>
		static readonly NativeHandle selDomainXHandle = (NativeHandle) Selector.GetHandle ("domain");
		static readonly NativeHandle selOnResult_XHandle = (NativeHandle) Selector.GetHandle ("onResult:");
		static readonly NativeHandle selPasswordXHandle = (NativeHandle) Selector.GetHandle ("password");
		static readonly NativeHandle selResultXHandle = (NativeHandle) Selector.GetHandle ("result");
		static readonly NativeHandle selServerHostnameXHandle = (NativeHandle) Selector.GetHandle ("serverHostname");
		static readonly NativeHandle selSetDomain_XHandle = (NativeHandle) Selector.GetHandle ("setDomain:");
		static readonly NativeHandle selSetPassword_XHandle = (NativeHandle) Selector.GetHandle ("setPassword:");
		static readonly NativeHandle selSetServerHostname_XHandle = (NativeHandle) Selector.GetHandle ("setServerHostname:");
		static readonly NativeHandle selSetUsername_XHandle = (NativeHandle) Selector.GetHandle ("setUsername:");
		static readonly NativeHandle selUsernameXHandle = (NativeHandle) Selector.GetHandle ("username");

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("_TtC19ConnectionManagerUI25MockPasswordDialogAdapter");

		public override NativeHandle ClassHandle => class_ptr;

		[Export ("init")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		public MockPasswordDialogAdapter () : base (NSObjectFlag.Empty)
		{
			// Same dispatch rule as the other adapter: only a type from this assembly sends
			// directly, and any subclass from elsewhere goes through the superclass.
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected MockPasswordDialogAdapter (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal MockPasswordDialogAdapter (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == Messaging.this_assembly;
		}

		[Export ("onResult:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void OnResult (PasswordDialogResult newResult)
		{
			if (IsDirectBinding) {
				// PasswordDialogResult is passed as a pointer-sized integer holding its underlying
				// value.
				Messaging.void_objc_msgSend_IntPtr (this.Handle, selOnResult_XHandle, (IntPtr) (long) newResult);
			} else {
				Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, selOnResult_XHandle, (IntPtr) (long) newResult);
			}
		}

		public virtual string Domain {
			[Export ("domain")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					// A nil native domain yields null despite the non-nullable declaration.
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, selDomainXHandle));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selDomainXHandle));
				}
			}
			[Export ("setDomain:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
				// The native string copy is released right after the send.
				var valueMarshaled = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetDomain_XHandle, valueMarshaled);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetDomain_XHandle, valueMarshaled);
				}
				CFString.ReleaseNative (valueMarshaled);
			}
		}

		public virtual string Password {
			[Export ("password")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					// The password is copied into an ordinary managed string, with no special
					// handling beyond the usual conversion.
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, selPasswordXHandle));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selPasswordXHandle));
				}
			}
			[Export ("setPassword:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
				// The password exists as a native string only between CreateNative and
				// ReleaseNative, unless the native setter retains it.
				var valueMarshaled = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetPassword_XHandle, valueMarshaled);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetPassword_XHandle, valueMarshaled);
				}
				CFString.ReleaseNative (valueMarshaled);
			}
		}

		public virtual PasswordDialogResult Result {
			[Export ("result")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					// The value is cast straight to PasswordDialogResult, so out-of-range native
					// numbers pass through unchecked.
					return (PasswordDialogResult) (long) Messaging.IntPtr_objc_msgSend (this.Handle, selResultXHandle);
				} else {
					return (PasswordDialogResult) (long) Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, selResultXHandle);
				}
			}
		}

		public virtual string ServerHostname {
			[Export ("serverHostname")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					// Uses this class's own serverHostname selector handle, not the certificate
					// adapter's.
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, selServerHostnameXHandle));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selServerHostnameXHandle));
				}
			}
			[Export ("setServerHostname:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
				// Null was already rejected, so CreateNative always receives a string here.
				var valueMarshaled = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetServerHostname_XHandle, valueMarshaled);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetServerHostname_XHandle, valueMarshaled);
				}
				CFString.ReleaseNative (valueMarshaled);
			}
		}

		public virtual string Username {
			[Export ("username")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			get {
				if (IsDirectBinding) {
					// The native username is copied into a managed string, and nil gives null.
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (this.Handle, selUsernameXHandle));
				} else {
					return CFString.FromHandle (Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selUsernameXHandle));
				}
			}
			[Export ("setUsername:")]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			set {
				if (value is null)
					ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
				// Conversion, send and release follow the same order as the other setters.
				var valueMarshaled = CFString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetUsername_XHandle, valueMarshaled);
				} else {
					Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetUsername_XHandle, valueMarshaled);
				}
				CFString.ReleaseNative (valueMarshaled);
			}
		}
	}
}
