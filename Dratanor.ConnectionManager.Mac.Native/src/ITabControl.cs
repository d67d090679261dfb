/*
 * Gives managed code a tab strip backed by the native ITabControl view, where each tab is
 * addressed by a string identifier. Callers add tabs with InsertItemWithTitle and then use the
 * same identifier to toggle a tab's loading and full-screen flags, look up or prepare its window,
 * select it through SelectedItem, or remove it. Every member turns managed strings into temporary
 * CFString handles and sends one Objective-C message, either to the object itself or to its
 * superclass depending on IsDirectBinding. It frees those handles afterward. The delegate is also
 * cached in a managed field so it stays referenced while the native view uses it, and Dispose
 * drops that cache.
 */
using System;
using ObjCRuntime;
using CoreGraphics;
using CoreFoundation;
using Foundation;
using AppKit;
using CoreAnimation;
using CoreLocation;
using Network;
using ModelIO;
using SceneKit;
using QuartzCore;

#nullable enable

namespace Dratanor.ConnectionManager.Mac.Native;

[global::Foundation.Register ("ITabControl", true)]
public class ITabControl : global::AppKit.NSView {
	/// <summary>
	/// Selectors are resolved once at class load and reused by every call; each string must match
	/// the native method name exactly for the message to reach it.
	/// </summary>
	static readonly NativeHandle selDelegateXHandle = Selector.GetHandle ("delegate");
	static readonly NativeHandle selInsertItemWithTitle_Identifier_MaxTitle_Image_Color_View_DraggingType_WindowID_XHandle = Selector.GetHandle ("insertItemWithTitle:identifier:maxTitle:image:color:view:draggingType:windowID:");
	static readonly NativeHandle selModeXHandle = Selector.GetHandle ("mode");
	static readonly NativeHandle selPrepareWindow_ForTab_XHandle = Selector.GetHandle ("prepareWindow:forTab:");
	static readonly NativeHandle selRemovableXHandle = Selector.GetHandle ("removable");
	static readonly NativeHandle selRemoveItem_XHandle = Selector.GetHandle ("removeItem:");
	static readonly NativeHandle selSelectedItemXHandle = Selector.GetHandle ("selectedItem");
	static readonly NativeHandle selSetCanShowFullScreen_Identifier_XHandle = Selector.GetHandle ("setCanShowFullScreen:identifier:");
	static readonly NativeHandle selSetDelegate_XHandle = Selector.GetHandle ("setDelegate:");
	static readonly NativeHandle selSetLoadingTab_Identifier_XHandle = Selector.GetHandle ("setLoadingTab:identifier:");
	static readonly NativeHandle selSetMode_XHandle = Selector.GetHandle ("setMode:");
	static readonly NativeHandle selSetRemovable_XHandle = Selector.GetHandle ("setRemovable:");
	static readonly NativeHandle selSetSelectedItem_XHandle = Selector.GetHandle ("setSelectedItem:");
	static readonly NativeHandle selWindowForItem_XHandle = Selector.GetHandle ("windowForItem:");
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)] static readonly NativeHandle class_ptr = Class.GetHandle ("ITabControl");

	/// <summary>
	/// Holds the last delegate read or written, so the managed object has a live reference while
	/// the native side points at it; Dispose clears it.
	/// </summary>
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	object? __mt_Delegate_var;

	public override NativeHandle ClassHandle {
		get { return class_ptr; }
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	[global::Foundation.Export ("init")]
	public ITabControl () : base (NSObjectFlag.Empty)
	{
		// Compares the exact runtime type's assembly with the messaging helpers' assembly. For
		// instances of this class the result is true and messages go to self. A subclass from
		// another assembly gets super sends, so its own overrides are not reentered.
		IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		if (IsDirectBinding) {
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
		} else {
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
		}
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	[global::ObjCRuntime.DesignatedInitializer]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	[global::Foundation.Export ("initWithCoder:")]
	public ITabControl (global::Foundation.NSCoder coder) : base (NSObjectFlag.Empty)
	{
		IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		if (IsDirectBinding) {
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
		} else {
			InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
		}
		// coder was passed only as a raw handle, so it is kept reachable until the message has
		// returned.
		GC.KeepAlive (coder);
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected ITabControl (NSObjectFlag t) : base (t)
	{
		// No native object is created here; a subclass using this constructor sets up the handle
		// itself.
		IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected internal ITabControl (NativeHandle handle) : base (handle)
	{
		// Wraps an already existing native view; no init message is sent.
		IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
	}

	[global::Foundation.Export ("insertItemWithTitle:identifier:maxTitle:image:color:view:draggingType:windowID:")]
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public unsafe virtual void InsertItemWithTitle (string title, string identifier, string maxTitle, string image, string colorName, global::AppKit.NSView view, int draggingType, string windowID)
	{
		// Only title, identifier and colorName are rejected when null. maxTitle, image, windowID
		// and view are passed as given, and a null string or view becomes a zero handle.
		if (title is null)
			ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (title));
		if (identifier is null)
			ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (identifier));
		if (colorName is null)
			ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (colorName));
		var native_view = view.GetHandle ();

		// Each string becomes a new CFString owned by this call, and all six are released after
		// the message. If the native side needs to keep one, it must retain or copy it.
		var title_handle = CFString.CreateNative (title);
		var identifier_handle = CFString.CreateNative (identifier);
		var maxTitle_handle = CFString.CreateNative (maxTitle);
		var image_handle = CFString.CreateNative (image);
		var colorName_handle = CFString.CreateNative (colorName);
		var windowID_handle = CFString.CreateNative (windowID);
		if (IsDirectBinding) {
			// draggingType goes through unchanged as a 32-bit int; its values are interpreted on
			// the native side.
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_int_NativeHandle (this.Handle, selInsertItemWithTitle_Identifier_MaxTitle_Image_Color_View_DraggingType_WindowID_XHandle, title_handle, identifier_handle, maxTitle_handle, image_handle, colorName_handle, native_view, draggingType, windowID_handle);
		} else {
			global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_int_NativeHandle (this.SuperHandle, selInsertItemWithTitle_Identifier_MaxTitle_Image_Color_View_DraggingType_WindowID_XHandle, title_handle, identifier_handle, maxTitle_handle, image_handle, colorName_handle, native_view, draggingType, windowID_handle);
		}
		// view was passed as a raw handle, so it is kept reachable until after the message
		// returns.
		GC.KeepAlive (view);
		CFString.ReleaseNative (title_handle);
		CFString.ReleaseNative (identifier_handle);
		CFString.ReleaseNative (maxTitle_handle);
		CFString.ReleaseNative (image_handle);
		CFString.ReleaseNative (colorName_handle);
		CFString.ReleaseNative (windowID_handle);
	}

	[global::Foundation.Export ("prepareWindow:forTab:")]
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public unsafe virtual void PrepareWindow (global::Dratanor.ConnectionManager.Mac.Native.IWindow window, string identifier)
	{
		// Unlike the view in InsertItemWithTitle, a null window throws here, before any CFString
		// is allocated.
		var native_window = window.GetNonNullHandle (nameof (window));
		if (identifier is null)
			ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (identifier));

		var identifier_handle = CFString.CreateNative (identifier);
		if (IsDirectBinding) {
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (this.Handle, selPrepareWindow_ForTab_XHandle, native_window, identifier_handle);
		} else {
			global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, selPrepareWindow_ForTab_XHandle, native_window, identifier_handle);
		}
		GC.KeepAlive (window);
		// Released after the send. For example, PrepareWindow(w, "tab1") creates one CFString for
		// "tab1", sends prepareWindow:forTab:, then frees it.
		CFString.ReleaseNative (identifier_handle);
	}

	[global::Foundation.Export ("removeItem:")]
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public unsafe virtual void RemoveItem (string identifier)
	{
		// A null identifier throws before any native call, so removeItem: never receives nil from
		// this method.
		if (identifier is null)
			ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (identifier));

		var identifier_handle = CFString.CreateNative (identifier);
		if (IsDirectBinding) {
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selRemoveItem_XHandle, identifier_handle);
		} else {
			global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selRemoveItem_XHandle, identifier_handle);
		}
		CFString.ReleaseNative (identifier_handle);
	}

	[global::Foundation.Export ("setCanShowFullScreen:identifier:")]
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public unsafe virtual void SetCanShowFullScreen (bool canShowFullScreen, string identifier)
	{
		if (identifier is null)
			ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (identifier));

		var identifier_handle = CFString.CreateNative (identifier);
		if (IsDirectBinding) {
			// The managed bool is narrowed to a byte, 1 for true and 0 for false, matching the
			// one-byte native BOOL.
			global::ApiDefinition.Messaging.void_objc_msgSend_bool_NativeHandle (this.Handle, selSetCanShowFullScreen_Identifier_XHandle, canShowFullScreen ? (byte) 1 : (byte) 0, identifier_handle);
		} else {
			global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool_NativeHandle (this.SuperHandle, selSetCanShowFullScreen_Identifier_XHandle, canShowFullScreen ? (byte) 1 : (byte) 0, identifier_handle);
		}
		CFString.ReleaseNative (identifier_handle);
	}

	[global::Foundation.Export ("setLoadingTab:identifier:")]
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public unsafe virtual void SetLoadingTab (bool loading, string identifier)
	{
		if (identifier is null)
			ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (identifier));

		var identifier_handle = CFString.CreateNative (identifier);
		if (IsDirectBinding) {
			// Uses the same encoding as SetCanShowFullScreen: SetLoadingTab(true, id) sends 1 and
			// SetLoadingTab(false, id) sends 0.
			global::ApiDefinition.Messaging.void_objc_msgSend_bool_NativeHandle (this.Handle, selSetLoadingTab_Identifier_XHandle, loading ? (byte) 1 : (byte) 0, identifier_handle);
		} else {
			global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool_NativeHandle (this.SuperHandle, selSetLoadingTab_Identifier_XHandle, loading ? (byte) 1 : (byte) 0, identifier_handle);
		}
		CFString.ReleaseNative (identifier_handle);
	}

	[global::Foundation.Export ("windowForItem:")]
	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public unsafe virtual global::Dratanor.ConnectionManager.Mac.Native.IWindow? WindowForItem (string identifier)
	{
		// There is no null check here; a null identifier becomes a zero handle and is sent as nil.
		var identifier_handle = CFString.CreateNative (identifier);
		global::Dratanor.ConnectionManager.Mac.Native.IWindow? __ret;
		if (IsDirectBinding) {
			// GetNSObject returns the registered wrapper for the returned pointer if one exists
			// and creates an IWindow wrapper otherwise. It yields null when the native side
			// returns nil.
			__ret = global::ObjCRuntime.Runtime.GetNSObject<global::Dratanor.ConnectionManager.Mac.Native.IWindow> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, selWindowForItem_XHandle, identifier_handle));
		} else {
			__ret = global::ObjCRuntime.Runtime.GetNSObject<global::Dratanor.ConnectionManager.Mac.Native.IWindow> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, selWindowForItem_XHandle, identifier_handle));
		}
		// Released only after the message has returned, since the native method reads the string
		// during the call.
		CFString.ReleaseNative (identifier_handle);
		return __ret;
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public virtual global::Foundation.NSObject? Delegate {
		[global::Foundation.Export ("delegate", ArgumentSemantic.Copy)]
		get {
			NSObject? __ret;
			if (IsDirectBinding) {
				// GetNSObject reuses the registered managed wrapper for the native delegate when
				// there is one, so the instance that was set is normally the one returned.
				__ret = global::ObjCRuntime.Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selDelegateXHandle));
			} else {
				__ret = global::ObjCRuntime.Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selDelegateXHandle));
			}
			// MarkDirty flags this wrapper as holding managed state that must survive alongside
			// its native object, and the cached field keeps the delegate referenced from the
			// managed side.
			MarkDirty ();
			__mt_Delegate_var = __ret;
			return __ret;
		}
		[global::Foundation.Export ("setDelegate:", ArgumentSemantic.Copy)]
		set {
			// A null value throws ArgumentNullException, so this property cannot clear the
			// delegate by assigning null.
			var native_value = value.GetNonNullHandle (nameof (value));
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetDelegate_XHandle, native_value);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetDelegate_XHandle, native_value);
			}
			GC.KeepAlive (value);
			MarkDirty ();
			__mt_Delegate_var = value;
		}
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public virtual int Mode {
		[global::Foundation.Export ("mode")]
		get {
			int __ret;
			if (IsDirectBinding) {
				// Mode is a plain native int; this getter and the setter below pass it through
				// without any range check.
				__ret = global::ApiDefinition.Messaging.int_objc_msgSend (this.Handle, selModeXHandle);
			} else {
				__ret = global::ApiDefinition.Messaging.int_objc_msgSendSuper (this.SuperHandle, selModeXHandle);
			}
			return __ret;
		}
		[global::Foundation.Export ("setMode:")]
		set {
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_int (this.Handle, selSetMode_XHandle, value);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_int (this.SuperHandle, selSetMode_XHandle, value);
			}
		}
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public virtual bool Removable {
		[global::Foundation.Export ("removable")]
		get {
			// The native BOOL comes back as a byte; any nonzero value, not just 1, reads as true.
			byte __ret;
			if (IsDirectBinding) {
				__ret = global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selRemovableXHandle);
			} else {
				__ret = global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selRemovableXHandle);
			}
			return __ret != 0;
		}
		[global::Foundation.Export ("setRemovable:")]
		set {
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetRemovable_XHandle, value ? (byte) 1 : (byte) 0);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetRemovable_XHandle, value ? (byte) 1 : (byte) 0);
			}
		}
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	public virtual string? SelectedItem {
		[global::Foundation.Export ("selectedItem", (ArgumentSemantic) 2)]
		get {
			string __ret;
			if (IsDirectBinding) {
				// CFString.FromHandle copies the native string into a managed one and does not
				// release the native result, so that result is treated as borrowed.
				__ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selSelectedItemXHandle))!;
			} else {
				__ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selSelectedItemXHandle))!;
			}
			return __ret;
		}
		[global::Foundation.Export ("setSelectedItem:", (ArgumentSemantic) 2)]
		set {
			// Null is rejected before conversion. The temporary CFString is released right after
			// setSelectedItem: is sent, so native code keeps the string only by retaining or
			// copying it.
			if (value is null)
				ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));
			var native_value = CFString.CreateNative (value);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetSelectedItem_XHandle, native_value);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetSelectedItem_XHandle, native_value);
			}
			CFString.ReleaseNative (native_value);
		}
	}

	[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.Optimizable)]
	protected override unsafe void Dispose (bool disposing)
	{
		// The base class tears down the native link first. Only once Handle is zero is the cached
		// delegate dropped, so a Dispose that leaves the handle in place keeps the delegate
		// referenced.
		base.Dispose (disposing);
		if (Handle == IntPtr.Zero) {
			__mt_Delegate_var = null;
		}
	}

	// Constructor used by FromObject
	public static NSObject _Xamarin_ConstructNSObject (NativeHandle nativeHandle)
	{
		// Wraps an existing native view through the handle constructor, without sending init.
		return new ITabControl (nativeHandle);
	}

	// Constructor used by FromObject
	public static INativeObject _Xamarin_ConstructINativeObject (NativeHandle nativeHandle, bool owns)
	{
		var ret = new ITabControl (nativeHandle);
		// With owns true the caller transfers a reference it holds; releasing it here keeps the
		// native object from being retained one extra time.
		if (ret is not null && owns)
			ObjCRuntime.Runtime.TryReleaseINativeObject (ret);
		return ret;
	}

}
