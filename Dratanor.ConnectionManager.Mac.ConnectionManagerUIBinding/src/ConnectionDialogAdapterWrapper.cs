/*
 * A managed proxy for a native Objective-C dialog adapter: each method and property sends the
 * matching selector to the native object held in Handle and converts values at the boundary.
 * Commands such as OnNext or OnCancel carry no data, while the properties read or write dialog
 * state: text fields, enum values, flags, a password handle, an interactor and template lists.
 * Strings cross as temporary CFString handles, bools as bytes, enums as pointer-sized integers,
 * and objects by their native handle. No value is cached on the managed side, so every getter
 * reads the native object afresh.
 */
using System;
using ObjCRuntime;
using Foundation;
using CoreFoundation;
using System.Diagnostics;
using Messaging = ApiDefinition.Messaging;
namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	/// <summary>
	/// Sealed so the runtime's (handle, owns) construction path cannot be bypassed by a subclass.
	/// All state lives in the native object.
	/// </summary>
	sealed class ConnectionDialogAdapterWrapper : BaseWrapper, Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding.IConnectionDialogAdapter
	{
		/// <summary>
		/// The runtime calls this constructor when it wraps an existing native object.
		/// Preserve(Conditional = true) keeps it from being linked away whenever the type itself is
		/// kept. The owns flag, passed to BaseWrapper, says whether this wrapper holds a reference
		/// to release.
		/// </summary>
		[Preserve(Conditional = true)]
		public ConnectionDialogAdapterWrapper(NativeHandle handle, bool owns) : base(handle, owns)
		{
		}

		// -(void)setPassword:(SecStrHandle * _Nonnull)handle;
		[Export("setPassword:")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void SetPassword(SecStrHandle handle)
		{
			// Throws ArgumentNullException naming "handle" when the argument is null, so a nil
			// pointer never reaches the native setter.
			var nonnullhandle = handle.GetNonNullHandle(nameof(handle));
			Messaging.void_objc_msgSend_NativeHandle(Handle, Selector.GetHandle("setPassword:"), nonnullhandle);
			// Keeps the managed wrapper reachable until the native call returns. Without it, the
			// wrapper could be collected and its native object released while setPassword: is
			// still using the raw handle.
			GC.KeepAlive(handle);
		}

		// -(void)toggleTemplate:(SecretTemplate * _Nonnull)template_;
		[Export("toggleTemplate:")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void ToggleTemplate(SecretTemplate template_)
		{
			// Same null guard as SetPassword: a null template throws before any message is sent.
			var nonnulltemplate_ = template_.GetNonNullHandle(nameof(template_));
			Messaging.void_objc_msgSend_NativeHandle(Handle, Selector.GetHandle("toggleTemplate:"), nonnulltemplate_);
			// Holds the template wrapper alive across the native call, for the same reason as in
			// SetPassword.
			GC.KeepAlive(template_);
		}

		// -(void)toggleAllFilteredTemplates:(BOOL)isSelected;
		[Export("toggleAllFilteredTemplates:")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void ToggleAllFilteredTemplates(bool isSelected)
		{
			// BOOL is passed as a byte: true becomes 1 and false becomes 0.
			Messaging.void_objc_msgSend_bool(Handle, Selector.GetHandle("toggleAllFilteredTemplates:"), (byte)(isSelected ? 1 : 0));
		}

		// -(void)onCancel;
		[Export("onCancel")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void OnCancel()
		{
			// The navigation and action commands here and below send a bare selector with no
			// arguments and read no result. Any change in dialog state shows up only through the
			// properties afterwards.
			Messaging.void_objc_msgSend(Handle, Selector.GetHandle("onCancel"));
		}

		// -(void)onNext;
		[Export("onNext")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void OnNext()
		{
			Messaging.void_objc_msgSend(Handle, Selector.GetHandle("onNext"));
		}

		// -(void)onBack;
		[Export("onBack")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void OnBack()
		{
			Messaging.void_objc_msgSend(Handle, Selector.GetHandle("onBack"));
		}

		// -(void)onFinish;
		[Export("onFinish")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void OnFinish()
		{
			// Like the other commands, this returns nothing, so callers must re-read CanFinish,
			// HasErrors or CurrentStep to see the outcome.
			Messaging.void_objc_msgSend(Handle, Selector.GetHandle("onFinish"));
		}

		// -(void)onConnect;
		[Export("onConnect")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void OnConnect()
		{
			Messaging.void_objc_msgSend(Handle, Selector.GetHandle("onConnect"));
		}

		// @property (readwrite, nonatomic, strong) id<IConnectionDialogInteractor> _Nullable interactor;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public IConnectionDialogInteractor Interactor
		{
			[Export("interactor", ArgumentSemantic.Strong)]
			get
			{
				// owns is false, so the returned wrapper does not take an extra reference to the
				// native interactor. A nil interactor comes back as null.
				return Runtime.GetINativeObject<IConnectionDialogInteractor>(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("interactor")), false);
			}

			[Export("setInteractor:", ArgumentSemantic.Strong)]
			set
			{
				// Despite the variable name, a null value is allowed here: the GetHandle extension
				// turns null into a zero handle, which clears the native property.
				var nonnullvalue = ((INativeObject)value).GetHandle();
				Messaging.void_objc_msgSend_NativeHandle(Handle, Selector.GetHandle("setInteractor:"), nonnullvalue);
				// Keeps the interactor wrapper alive until after setInteractor: has retained the
				// native object.
				GC.KeepAlive(value);
			}
		}

		// @property (nonatomic, readonly, copy) NSString * _Nonnull title;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public string Title
		{
			[Export("title")]
			get
			{
				// Passing false means the returned string is not released here. The getter does
				// not hand over ownership, and releasing it would over-release the native object.
				return CFString.FromHandle(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("title")), false);
			}
		}

		// @property (readwrite, nonatomic, assign) VaultCreatingStep currentStep;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public VaultCreatingStep CurrentStep
		{
			[Export("currentStep", ArgumentSemantic.Assign)]
			get
			{
				// The pointer-sized integer from the native getter is cast straight to the enum
				// with no range check. A native value outside the defined members still yields
				// that numeric enum value.
				return (VaultCreatingStep)Messaging.IntPtr_objc_msgSend(Handle, Selector.GetHandle("currentStep"));
			}

			[Export("setCurrentStep:", ArgumentSemantic.Assign)]
			set
			{
				// The enum is widened to IntPtr to match the native integer argument. For example,
				// a step whose underlying value is 3 is sent as a pointer-sized 3.
				Messaging.void_objc_msgSend_IntPtr(Handle, Selector.GetHandle("setCurrentStep:"), (IntPtr)value);
			}
		}

		// @property (copy, nonatomic) NSString * _Nonnull connectionName;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public string ConnectionName
		{
			[Export("connectionName")]
			get
			{
				return CFString.FromHandle(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("connectionName")), false);
			}

			[Export("setConnectionName:")]
			set
			{
				// A null value throws ArgumentNullException before any native string is created,
				// so nothing leaks on that path.
				if (value == null)
					ThrowHelper.ThrowArgumentNullException(nameof(value));
				// Creates a native string that this method owns. It must be released after the
				// call, as the next two lines do.
				var nativevalue = CFString.CreateNative(value);
				Messaging.void_objc_msgSend_NativeHandle(Handle, Selector.GetHandle("setConnectionName:"), nativevalue);
				// Released only after the native setter has returned. Releasing it earlier would
				// hand the setter a freed string.
				CFString.ReleaseNative(nativevalue);
			}
		}

		// @property (copy, nonatomic) NSString * _Nonnull connectionUrl;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public string ConnectionUrl
		{
			[Export("connectionUrl")]
			get
			{
				return CFString.FromHandle(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("connectionUrl")), false);
			}

			[Export("setConnectionUrl:")]
			set
			{
				// Null is rejected, so an empty URL must be set as "" rather than null.
				if (value == null)
					ThrowHelper.ThrowArgumentNullException(nameof(value));
				var nativevalue = CFString.CreateNative(value);
				Messaging.void_objc_msgSend_NativeHandle(Handle, Selector.GetHandle("setConnectionUrl:"), nativevalue);
				CFString.ReleaseNative(nativevalue);
			}
		}

		// @property (readwrite, nonatomic, assign) VaultType authType;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public VaultType AuthType
		{
			[Export("authType", ArgumentSemantic.Assign)]
			get
			{
				// The raw native integer is cast to VaultType unchecked, the same way as
				// CurrentStep.
				return (VaultType)Messaging.IntPtr_objc_msgSend(Handle, Selector.GetHandle("authType"));
			}

			[Export("setAuthType:", ArgumentSemantic.Assign)]
			set
			{
				Messaging.void_objc_msgSend_IntPtr(Handle, Selector.GetHandle("setAuthType:"), (IntPtr)value);
			}
		}

		// @property (copy, nonatomic) NSArray<NSNumber *> * _Nonnull authTypes;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public NSNumber[] AuthTypes
		{
			[Export("authTypes", ArgumentSemantic.Copy)]
			get
			{
				// Builds a managed NSNumber array from the native array without releasing it, with
				// one wrapper per element. A nil array comes back as null.
				return CFArray.ArrayFromHandle<Foundation.NSNumber>(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("authTypes")), false);
			}

			[Export("setAuthTypes:", ArgumentSemantic.Copy)]
			set
			{
				// Null is rejected, but an empty array is valid and produces an empty native
				// NSArray.
				if (value == null)
					ThrowHelper.ThrowArgumentNullException(nameof(value));
				// The temporary NSArray is disposed by the using block once setAuthTypes: returns,
				// which drops this side's reference to it.
				using (var nsa = NSArray.FromNSObjects<Foundation.NSNumber>(value))
				{
					Messaging.void_objc_msgSend_NativeHandle(Handle, Selector.GetHandle("setAuthTypes:"), nsa.Handle);
				}
			}
		}

		// @property (copy, nonatomic) NSString * _Nullable username;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public string Username
		{
			[Export("username")]
			get
			{
				return CFString.FromHandle(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("username")), false);
			}

			[Export("setUsername:")]
			set
			{
				// Null throws here as in the other string setters, so clearing the value means
				// assigning "".
				if (value == null)
					ThrowHelper.ThrowArgumentNullException(nameof(value));
				var nativevalue = CFString.CreateNative(value);
				Messaging.void_objc_msgSend_NativeHandle(Handle, Selector.GetHandle("setUsername:"), nativevalue);
				CFString.ReleaseNative(nativevalue);
			}
		}

		// @property (readonly, nonatomic, strong) SecStrHandle * _Nullable passwordHandle;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public SecStrHandle PasswordHandle
		{
			[Export("passwordHandle", ArgumentSemantic.Strong)]
			get
			{
				// Returns the wrapper the runtime has for the native password handle, or creates
				// one, without taking ownership. A nil handle yields null.
				return Runtime.GetNSObject<SecStrHandle>(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("passwordHandle")), false);
			}
		}

		// @property (copy, nonatomic) NSString * _Nullable domain;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public string Domain
		{
			[Export("domain")]
			get
			{
				// Read fresh from the native object on every access, so two reads can differ if
				// the native side changes the value in between.
				return CFString.FromHandle(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("domain")), false);
			}

			[Export("setDomain:")]
			set
			{
				if (value == null)
					ThrowHelper.ThrowArgumentNullException(nameof(value));
				var nativevalue = CFString.CreateNative(value);
				Messaging.void_objc_msgSend_NativeHandle(Handle, Selector.GetHandle("setDomain:"), nativevalue);
				CFString.ReleaseNative(nativevalue);
			}
		}

		// @property (readwrite, nonatomic, assign) TwoFactorAuthType twoFactorAuthType;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public TwoFactorAuthType TwoFactorAuthType
		{
			[Export("twoFactorAuthType", ArgumentSemantic.Assign)]
			get
			{
				// The native integer is cast to TwoFactorAuthType unchecked, as with the other
				// enum getters.
				return (TwoFactorAuthType)Messaging.IntPtr_objc_msgSend(Handle, Selector.GetHandle("twoFactorAuthType"));
			}

			[Export("setTwoFactorAuthType:", ArgumentSemantic.Assign)]
			set
			{
				Messaging.void_objc_msgSend_IntPtr(Handle, Selector.GetHandle("setTwoFactorAuthType:"), (IntPtr)value);
			}
		}

		// @property (copy, nonatomic) NSString * _Nullable pinCode;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public string PinCode
		{
			[Export("pinCode")]
			get
			{
				return CFString.FromHandle(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("pinCode")), false);
			}

			[Export("setPinCode:")]
			set
			{
				if (value == null)
					ThrowHelper.ThrowArgumentNullException(nameof(value));
				// The PIN crosses to the native side as a temporary CFString that is released
				// right after the call.
				var nativevalue = CFString.CreateNative(value);
				Messaging.void_objc_msgSend_NativeHandle(Handle, Selector.GetHandle("setPinCode:"), nativevalue);
				CFString.ReleaseNative(nativevalue);
			}
		}

		// @property (readwrite, nonatomic, assign) BOOL storeCredentials;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool StoreCredentials
		{
			[Export("storeCredentials")]
			get
			{
				// Any nonzero byte counts as true. A native result of 1 or 2 both give true, and
				// only 0 gives false.
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("storeCredentials")) != 0;
			}

			[Export("setStoreCredentials:")]
			set
			{
				Messaging.void_objc_msgSend_bool(Handle, Selector.GetHandle("setStoreCredentials:"), (byte)(value ? 1 : 0));
			}
		}

		// @property (readonly, nonatomic, assign) BOOL disableStoreCredentials;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool DisableStoreCredentials
		{
			[Export("disableStoreCredentials")]
			get
			{
				// Read-only: there is no setter, so the native side alone decides whether storing
				// credentials is disabled.
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("disableStoreCredentials")) != 0;
			}
		}

		// @property (readwrite, nonatomic, assign) BOOL isLaunchAutomatically;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool IsLaunchAutomatically
		{
			[Export("isLaunchAutomatically")]
			get
			{
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("isLaunchAutomatically")) != 0;
			}

			[Export("setIsLaunchAutomatically:")]
			set
			{
				Messaging.void_objc_msgSend_bool(Handle, Selector.GetHandle("setIsLaunchAutomatically:"), (byte)(value ? 1 : 0));
			}
		}

		// @property (readonly, nonatomic, assign) BOOL correctSecretServerVersion;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool CorrectSecretServerVersion
		{
			[Export("correctSecretServerVersion")]
			get
			{
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("correctSecretServerVersion")) != 0;
			}
		}

		// @property (readonly, nonatomic, assign) BOOL isLoading;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool IsLoading
		{
			[Export("isLoading")]
			get
			{
				// Each read asks the native object again, so polling this property reflects the
				// current loading state.
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("isLoading")) != 0;
			}
		}

		// @property (readonly, nonatomic, copy) NSString * _Nonnull errorMessage;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public string ErrorMessage
		{
			[Export("errorMessage")]
			get
			{
				// Passing false means the returned string is not released here, the same as with
				// Title.
				return CFString.FromHandle(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("errorMessage")), false);
			}
		}

		// @property (readonly, nonatomic, assign) BOOL hasErrors;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool HasErrors
		{
			[Export("hasErrors")]
			get
			{
				// Read-only flag. Callers see changes only by reading it again, for example after
				// a command such as OnConnect.
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("hasErrors")) != 0;
			}
		}

		// @property (readonly, nonatomic, assign) BOOL isPlatformLogin;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool IsPlatformLogin
		{
			[Export("isPlatformLogin")]
			get
			{
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("isPlatformLogin")) != 0;
			}
		}

		// @property (readwrite, nonatomic, assign) BOOL selectAllTemplates;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool SelectAllTemplates
		{
			[Export("selectAllTemplates")]
			get
			{
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("selectAllTemplates")) != 0;
			}

			[Export("setSelectAllTemplates:")]
			set
			{
				// Set as a byte, 1 or 0. This sends setSelectAllTemplates: only. Toggling the
				// filtered templates is done through ToggleAllFilteredTemplates.
				Messaging.void_objc_msgSend_bool(Handle, Selector.GetHandle("setSelectAllTemplates:"), (byte)(value ? 1 : 0));
			}
		}

		// @property (copy, nonatomic) NSString * _Nonnull templateFilter;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public string TemplateFilter
		{
			[Export("templateFilter")]
			get
			{
				return CFString.FromHandle(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("templateFilter")), false);
			}

			[Export("setTemplateFilter:")]
			set
			{
				if (value == null)
					ThrowHelper.ThrowArgumentNullException(nameof(value));
				// The filter text is sent as a temporary CFString, which is released on the next
				// line once setTemplateFilter: has returned.
				var nativevalue = CFString.CreateNative(value);
				Messaging.void_objc_msgSend_NativeHandle(Handle, Selector.GetHandle("setTemplateFilter:"), nativevalue);
				CFString.ReleaseNative(nativevalue);
			}
		}

		// @property (readonly, nonatomic, copy) NSArray * _Nullable filteredTemplates;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public SecretTemplate[] FilteredTemplates
		{
			[Export("filteredTemplates", ArgumentSemantic.Copy)]
			get
			{
				// Builds a fresh SecretTemplate wrapper array on every read, so repeated reads
				// allocate new arrays. A nil native array yields null.
				return CFArray.ArrayFromHandle<Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding.SecretTemplate>(Messaging.NativeHandle_objc_msgSend(Handle, Selector.GetHandle("filteredTemplates")), false);
			}
		}

		// @property (readonly, nonatomic, assign) BOOL showBackButton;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool ShowBackButton
		{
			[Export("showBackButton")]
			get
			{
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("showBackButton")) != 0;
			}
		}

		// @property (readonly, nonatomic, assign) BOOL canGoNext;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool CanGoNext
		{
			[Export("canGoNext")]
			get
			{
				// This one and the following flags are read-only and computed by the native
				// object. Each read sends its selector again.
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("canGoNext")) != 0;
			}
		}

		// @property (readonly, nonatomic, assign) BOOL canConnect;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool CanConnect
		{
			[Export("canConnect")]
			get
			{
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("canConnect")) != 0;
			}
		}

		// @property (readonly, nonatomic, assign) BOOL canFinish;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool CanFinish
		{
			[Export("canFinish")]
			get
			{
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("canFinish")) != 0;
			}
		}

		// @property (readwrite, nonatomic, assign) BOOL isAutoCloseBrowserLogin;
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public bool IsAutoCloseBrowserLogin
		{
			[Export("isAutoCloseBrowserLogin")]
			get
			{
				return Messaging.bool_objc_msgSend(Handle, Selector.GetHandle("isAutoCloseBrowserLogin")) != 0;
			}

			[Export("setIsAutoCloseBrowserLogin:")]
			set
			{
				// Stored as a byte, 1 for true and 0 for false, matching the other BOOL setters.
				Messaging.void_objc_msgSend_bool(Handle, Selector.GetHandle("setIsAutoCloseBrowserLogin:"), (byte)(value ? 1 : 0));
			}
		}
	}
} // Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
