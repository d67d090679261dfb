/*
 * Wraps the native view class registered as EmptyPanel so managed code can create it and drive its
 * state by sending Objective-C messages. Every member picks one of two send paths based on
 * IsDirectBinding: a plain send to Handle, or a send to SuperHandle. Selector handles for the
 * properties, for UpdateStateWithIsLoading and for initWithType:frame: are resolved once into
 * static fields and reused. The init and initWithCoder: constructors look their selectors up on
 * each call. Strings and blocks are turned into native objects only for the length of one send,
 * then released or disposed right after it.
 */
#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	/// <summary>
	/// The Register attribute ties this managed type to the native class name that class_ptr looks
	/// up below. The true flag marks it as a wrapper of an existing native class, not a new class
	/// to be defined.
	/// </summary>
	[global::Foundation.Register ("EmptyPanel", true)]
	public class EmptyPanel : global::AppKit.NSView {
		/// <summary>
		/// Selector names kept as constants; selInitWithType_Frame_X is handed to InitializeHandle
		/// together with the result of that initializer.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selEmptyTypeX = "EmptyType";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selHasButtonX = "HasButton";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selIsLoadingX = "IsLoading";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selRepositoryNameX = "RepositoryName";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selButtonActionX = "buttonAction";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selInitWithType_Frame_X = "initWithType:frame:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetButtonAction_X = "setButtonAction:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetEmptyType_X = "setEmptyType:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetHasButton_X = "setHasButton:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetIsLoading_X = "setIsLoading:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetRepositoryName_X = "setRepositoryName:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selUpdateStateWithIsLoading_HasButton_RepositoryName_X = "updateStateWithIsLoading:hasButton:repositoryName:";

		/// <summary>
		/// Reports the native class resolved once into class_ptr.
		/// </summary>
		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		/// <summary>
		/// Creates a new native EmptyPanel with plain init. The base call with NSObjectFlag.Empty
		/// skips the default setup, so this constructor can send init itself and store the returned
		/// handle through InitializeHandle.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::Foundation.Export ("init")]
		public EmptyPanel () : base (global::Foundation.NSObjectFlag.Empty)
		{
			// True when the runtime type lives in this binding's own assembly. A subclass declared
			// elsewhere gets false, and then each send goes to SuperHandle so the native
			// superclass implementation runs instead of dispatching back into that subclass's
			// exported overrides.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}
		
		/// <summary>
		/// Rebuilds the view from an archive through initWithCoder:. A null coder fails when its
		/// Handle is read, before any message is sent.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::ObjCRuntime.DesignatedInitializer]
		[global::Foundation.Export ("initWithCoder:")]
		public EmptyPanel (global::Foundation.NSCoder coder) : base (global::Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
			// Keeps the managed coder reachable until the native call has returned, so its native
			// object is not released while initWithCoder: is still reading it.
			global::System.GC.KeepAlive (coder);
		}

		/// <summary>
		/// Lets subclasses chain here without creating a native object; they must set up the handle
		/// themselves.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected EmptyPanel (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native object that already exists; no init message is sent. The static factories
		/// at the end of the class use this path.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected internal EmptyPanel (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Selector handles resolved once at type initialization and reused for every property
		/// access and method call that refers to them, so those sends need no lookup each time.
		/// </summary>
		static readonly global::ObjCRuntime.NativeHandle selEmptyTypeXHandle = global::ObjCRuntime.Selector.GetHandle ("EmptyType");
		static readonly global::ObjCRuntime.NativeHandle selHasButtonXHandle = global::ObjCRuntime.Selector.GetHandle ("HasButton");
		static readonly global::ObjCRuntime.NativeHandle selIsLoadingXHandle = global::ObjCRuntime.Selector.GetHandle ("IsLoading");
		static readonly global::ObjCRuntime.NativeHandle selRepositoryNameXHandle = global::ObjCRuntime.Selector.GetHandle ("RepositoryName");
		static readonly global::ObjCRuntime.NativeHandle selButtonActionXHandle = global::ObjCRuntime.Selector.GetHandle ("buttonAction");
		static readonly global::ObjCRuntime.NativeHandle selInitWithType_Frame_XHandle = global::ObjCRuntime.Selector.GetHandle ("initWithType:frame:");
		static readonly global::ObjCRuntime.NativeHandle selSetButtonAction_XHandle = global::ObjCRuntime.Selector.GetHandle ("setButtonAction:");
		static readonly global::ObjCRuntime.NativeHandle selSetEmptyType_XHandle = global::ObjCRuntime.Selector.GetHandle ("setEmptyType:");
		static readonly global::ObjCRuntime.NativeHandle selSetHasButton_XHandle = global::ObjCRuntime.Selector.GetHandle ("setHasButton:");
		static readonly global::ObjCRuntime.NativeHandle selSetIsLoading_XHandle = global::ObjCRuntime.Selector.GetHandle ("setIsLoading:");
		static readonly global::ObjCRuntime.NativeHandle selSetRepositoryName_XHandle = global::ObjCRuntime.Selector.GetHandle ("setRepositoryName:");
		static readonly global::ObjCRuntime.NativeHandle selUpdateStateWithIsLoading_HasButton_RepositoryName_XHandle = global::ObjCRuntime.Selector.GetHandle ("updateStateWithIsLoading:hasButton:repositoryName:");

		/// <summary>
		/// Native class handle looked up by the registered name; ClassHandle returns it.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("EmptyPanel");

		/// <summary>
		/// Designated initializer taking a panel type and a frame rectangle. The enum goes through
		/// long to nint, so a member whose underlying value is 3 is sent as the native integer 3,
		/// and the CGRect is passed by value.
		/// </summary>
		[global::Foundation.Export ("initWithType:frame:")]
		[global::ObjCRuntime.DesignatedInitializer]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public EmptyPanel (EmptyPanelType type, global::CoreGraphics.CGRect frame) : base (global::Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr_CGRect (Handle, selInitWithType_Frame_XHandle, (nint) (long) type, frame), selInitWithType_Frame_X);
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr_CGRect (SuperHandle, selInitWithType_Frame_XHandle, (nint) (long) type, frame), selInitWithType_Frame_X);
			}
		}

		/// <summary>
		/// Sets all three display inputs in one message. A null repositoryName throws
		/// ArgumentNullException before any native string exists. Otherwise the string is converted
		/// to a native one, sent with both flags encoded as bytes, and released after the send
		/// returns. For example, isLoading true and hasButton false are sent as 1 and 0.
		/// </summary>
		[global::Foundation.Export ("updateStateWithIsLoading:hasButton:repositoryName:")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void UpdateStateWithIsLoading (bool isLoading, bool hasButton, string repositoryName)
		{
			if (repositoryName is null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (repositoryName));

			var nsrepositoryName = CoreFoundation.CFString.CreateNative (repositoryName);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_bool_bool_NativeHandle (this.Handle, selUpdateStateWithIsLoading_HasButton_RepositoryName_XHandle, isLoading ? (byte) 1 : (byte) 0, hasButton ? (byte) 1 : (byte) 0, nsrepositoryName);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool_bool_NativeHandle (this.SuperHandle, selUpdateStateWithIsLoading_HasButton_RepositoryName_XHandle, isLoading ? (byte) 1 : (byte) 0, hasButton ? (byte) 1 : (byte) 0, nsrepositoryName);
			}
			CoreFoundation.CFString.ReleaseNative (nsrepositoryName);
		}


		/// <summary>
		/// Block run by the panel's button, mapped between System.Action and a native block. Both
		/// accessors are exported with copy semantics, so the native property is declared to take
		/// its own copy rather than keep the temporary block built here.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual unsafe global::System.Action? ButtonAction {
			[return: global::ObjCRuntime.DelegateProxy (typeof (global::ObjCRuntime.Trampolines.SDAction))]
			[global::Foundation.Export ("buttonAction", global::ObjCRuntime.ArgumentSemantic.Copy)]
			get {
				global::ObjCRuntime.NativeHandle block;
				if (IsDirectBinding) {
					block = global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selButtonActionXHandle);
				} else {
					block = global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selButtonActionXHandle);
				}
				// Wraps the block pointer read from the native property as a managed Action
				// through the NIDAction trampoline.
				return global::ObjCRuntime.Trampolines.NIDAction.Create (block);
			}
			[param: global::ObjCRuntime.BlockProxy (typeof (global::ObjCRuntime.Trampolines.NIDAction))]
			[global::Foundation.Export ("setButtonAction:", global::ObjCRuntime.ArgumentSemantic.Copy)]
			set {
				// Builds a stack block literal around value. A null value sends a null pointer,
				// which clears the native property instead of passing an empty block. The finally
				// disposes the literal whether or not the send throws. By then the send has
				// returned, so only a copy taken by the native side outlives this call.
				var native_value = global::ObjCRuntime.Trampolines.SDAction.CreateNullableBlock (value);
				try {
					var __value_ptr = value is null ? (global::ObjCRuntime.BlockLiteral*) null : &native_value;
					if (IsDirectBinding) {
						global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetButtonAction_XHandle, (global::ObjCRuntime.NativeHandle) (nint) __value_ptr);
					} else {
						global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetButtonAction_XHandle, (global::ObjCRuntime.NativeHandle) (nint) __value_ptr);
					}
				} finally {
					native_value.Dispose ();
				}
			}
		}

		/// <summary>
		/// Panel type, stored natively as an integer. The getter casts the returned native integer
		/// through long to EmptyPanelType with no range check, so a value the enum does not define
		/// comes back as an undefined enum value instead of throwing.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual EmptyPanelType EmptyType {
			[global::Foundation.Export ("EmptyType", global::ObjCRuntime.ArgumentSemantic.Assign)]
			get {
				EmptyPanelType retval;
				if (IsDirectBinding) {
					retval = (EmptyPanelType) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, selEmptyTypeXHandle);
				} else {
					retval = (EmptyPanelType) (long) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, selEmptyTypeXHandle);
				}
				return retval;
			}
			// Sent the same way as in initWithType:frame:, widened through long to nint.
			[global::Foundation.Export ("setEmptyType:", global::ObjCRuntime.ArgumentSemantic.Assign)]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (this.Handle, selSetEmptyType_XHandle, (nint) (long) value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, selSetEmptyType_XHandle, (nint) (long) value);
				}
			}
		}

		/// <summary>
		/// Whether the panel shows its button. The getter treats any nonzero byte from the native
		/// side as true, so 2 reads as true just like 1, and the setter always sends exactly 1 or
		/// 0.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool HasButton {
			[global::Foundation.Export ("HasButton")]
			get {
				bool retval;
				if (IsDirectBinding) {
					retval = global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selHasButtonXHandle) != 0;
				} else {
					retval = global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selHasButtonXHandle) != 0;
				}
				return retval;
			}

			[global::Foundation.Export ("setHasButton:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetHasButton_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetHasButton_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		/// <summary>
		/// Loading flag, using the same byte encoding as HasButton: a nonzero reply reads as true,
		/// and writes send 1 or 0.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool IsLoading {
			[global::Foundation.Export ("IsLoading")]
			get {
				bool retval;
				if (IsDirectBinding) {
					retval = global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selIsLoadingXHandle) != 0;
				} else {
					retval = global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selIsLoadingXHandle) != 0;
				}
				return retval;
			}

			[global::Foundation.Export ("setIsLoading:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetIsLoading_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetIsLoading_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		/// <summary>
		/// Repository name shown by the panel. The getter wraps the returned native string with
		/// releaseHandle false, because this call does not own that reference, and it declares a
		/// nullable result.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string? RepositoryName {
			[global::Foundation.Export ("RepositoryName")]
			get {
				string? retval;
				if (IsDirectBinding) {
					retval = CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selRepositoryNameXHandle), releaseHandle: false);
				} else {
					retval = CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selRepositoryNameXHandle), releaseHandle: false);
				}
				return retval;
			}

			// Unlike the nullable getter, the setter rejects null with ArgumentNullException. The
			// native copy of value lives only for the send and is released right after it.
			[global::Foundation.Export ("setRepositoryName:")]
			set {
				if (value is null)
					global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));

				var nsvalue = CoreFoundation.CFString.CreateNative (value);
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetRepositoryName_XHandle, nsvalue);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetRepositoryName_XHandle, nsvalue);
				}
				CoreFoundation.CFString.ReleaseNative (nsvalue);
			}
		}

		/// <summary>
		/// Static factory that wraps an existing native handle in a new EmptyPanel through the
		/// handle constructor, without sending init.
		/// </summary>
		[global::System.Runtime.CompilerServices.CompilerGenerated]
		public static global::Foundation.NSObject _Xamarin_ConstructNSObject (global::ObjCRuntime.NativeHandle nativeHandle)
		{
			return new EmptyPanel (nativeHandle);
		}

		/// <summary>
		/// Same wrapping, for callers that may hand over a reference. When owns is true,
		/// TryReleaseINativeObject is called on the new wrapper, so the reference that was handed
		/// over does not stay counted on top of the wrapper's own.
		/// </summary>
		[global::System.Runtime.CompilerServices.CompilerGenerated]
		public static global::ObjCRuntime.INativeObject _Xamarin_ConstructINativeObject (global::ObjCRuntime.NativeHandle nativeHandle, bool owns)
		{
			var self = new EmptyPanel (nativeHandle);
			if (owns && self is not null) {
				global::ObjCRuntime.Runtime.TryReleaseINativeObject (self);
			}
			return self;
		}
	}

}
