/*
 * Exposes a native Objective-C list view class to managed code as a subclass of NSTableView. Each
 * member forwards to one selector by sending a message to the native object. It uses objc_msgSend
 * on its own handle when the instance's runtime type lives in the binding assembly, and
 * objc_msgSendSuper on its superclass handle when a managed subclass derives from it. The class
 * handle and all selector handles are looked up once into static fields and reused on every call.
 * Every constructor sets IsDirectBinding before any message is sent, and members that take
 * NSObject arguments hold them alive with GC.KeepAlive until the native call returns.
 */
using System;

using AppKit;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.Native
{
	/// <summary>
	/// The second argument marks the type as a wrapper for an Objective-C class that already exists
	/// under this name, so the runtime binds to that class instead of registering a new one.
	/// </summary>
	[Register ("IListView", true)]
	public class IListView : NSTableView, INSObjectFactory, INativeObject
	{
		#region Binding members
		/// <summary>
		/// Returning the cached class pointer lets the base NSObject machinery allocate and
		/// identify instances of the native class rather than of NSTableView.
		/// </summary>
		public override NativeHandle ClassHandle {
			get { return IListView.class_ptr; }
		}

		/// <summary>
		/// Resolved once when the type is initialized; the static methods use it as the receiver,
		/// so their messages go to the class object and not to an instance.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("IListView");

		/// <summary>
		/// Factory entry point from INSObjectFactory that builds a wrapper around an existing
		/// native handle through the handle constructor, without reflection.
		/// </summary>
		public static NSObject _Xamarin_ConstructNSObject (NativeHandle nativeHandle)
		{
			return new IListView (nativeHandle);
		}

		/// <summary>
		/// Same wrapping as above, but when owns is true the reference handed in by the caller is
		/// given back through Runtime.TryReleaseINativeObject after the wrapper has been created.
		/// </summary>
		public static INativeObject _Xamarin_ConstructINativeObject (NativeHandle nativeHandle, bool owns)
		{
			IListView obj = new IListView (nativeHandle);
			if (obj is not null & owns)
				Runtime.TryReleaseINativeObject (obj);
			return obj;
		}

		#endregion

		#region Constructors
		
		/// <summary>
		/// Default initializer: the base call with NSObjectFlag.Empty skips the base allocation
		/// path so that "init" can be sent here and its result installed with InitializeHandle.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("init")]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public IListView () : base (NSObjectFlag.Empty)
		{
			// True only when the concrete type is declared in the binding assembly; a user
			// subclass gets false, and every later message then goes through the superclass path.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				// For subclasses, sending to SuperHandle runs the native class's own init instead
				// of dispatching back into managed overrides, which could recurse.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// Designated initializer used when the view is loaded from an archive such as a nib; the
		/// coder's handle is passed straight to initWithCoder:.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("initWithCoder:")]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		[DesignatedInitializer]
		public IListView (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
			// Keeps the coder wrapper from being collected and finalized while the native init is
			// still using its handle.
			GC.KeepAlive (coder);
		}

		/// <summary>
		/// Lets subclasses run base construction without sending any init message; only
		/// IsDirectBinding is set here.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected IListView (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native object that already exists, for example one returned from a message; no
		/// init selector is sent.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected internal IListView (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}


		/// <summary>
		/// Main initializer: style is passed through as a native int, and the superview and
		/// delegate are both passed by handle.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("initWithStyle:superview:delegate:")]
		public IListView (int style, NSView superview, NSObject @delegate) : base (NSObjectFlag.Empty)
		{
			// Both handles are fetched before any message is sent, so a null superview or delegate
			// is rejected through GetNonNullHandle and nothing is initialized.
			var superview__handle__ = superview.GetNonNullHandle ("superview");
			var delegate__handle__ = @delegate.GetNonNullHandle ("delegate");
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// The selector name constant goes to InitializeHandle along with the returned
				// handle, so a failed init can be reported by selector name.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_int_NativeHandle_NativeHandle (this.Handle, selInitWithStyle_Superview_Delegate_XHandle, style, superview__handle__, delegate__handle__), selInitWithStyle_Superview_Delegate_X);
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_int_NativeHandle_NativeHandle (this.SuperHandle, selInitWithStyle_Superview_Delegate_XHandle, style, superview__handle__, delegate__handle__), selInitWithStyle_Superview_Delegate_X);
			}
			GC.KeepAlive (superview);
			GC.KeepAlive (@delegate);
		}

		#endregion

		/// <summary>
		/// Class-level query sent to class_ptr, so no instance is needed.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("disableForActionType:")]
		public static bool DisableForActionType (int type)
		{
			// The native BOOL comes back as a numeric value; any non-zero value maps to true and
			// zero maps to false.
			bool __ret = global::ApiDefinition.Messaging.bool_objc_msgSend_int (class_ptr, selDisableForActionType_XHandle, type) != 0 ? true : false;
			return __ret;
		}

		/// <summary>
		/// Sends reload with no arguments; the branch below matches the constructors: own handle
		/// for direct bindings, superclass handle for subclasses.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("reload")]
		public virtual void Reload ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, selReloadXHandle);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, selReloadXHandle);
			}
		}

		/// <summary>
		/// Selects the given item in the native view by passing the item's handle.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("selectItem:")]
		public virtual void SelectItem (IListItem item)
		{
			// Unlike ShowItem, the handle is obtained with GetHandle rather than GetNonNullHandle,
			// so no parameter name is attached for a null check.
			var item__handle__ = item.GetHandle ();
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSelectItem_XHandle, item__handle__);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSelectItem_XHandle, item__handle__);
			}
			GC.KeepAlive (item);
		}

		/// <summary>
		/// Class-level setter: the column names are sent to class_ptr, not to a particular list
		/// view.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("setColumnNames:")]
		public static void SetColumnNames (NSArray columnNames)
		{
			var columnNames__handle__ = columnNames.GetNonNullHandle ("columnNames");
			// The array wrapper is held by GC.KeepAlive on the next line until this send returns.
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (class_ptr, selSetColumnNames_XHandle, columnNames__handle__);
			GC.KeepAlive (columnNames);
		}

		/// <summary>
		/// Passes the index set, ordering array and widths array by handle; all three are checked
		/// with GetNonNullHandle before anything is sent.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("setColumns:ordered:widths:type:")]
		public virtual void SetColumns (NSIndexSet columns, NSArray ordered, NSArray widths, bool type)
		{
			var columns__handle__ = columns.GetNonNullHandle ("columns");
			var ordered__handle__ = ordered.GetNonNullHandle ("ordered");
			var widths__handle__ = widths.GetNonNullHandle ("widths");
			if (IsDirectBinding) {
				// The managed bool is marshaled as a byte: type = true sends 1, false sends 0.
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_bool (this.Handle, selSetColumns_Ordered_Widths_Type_XHandle, columns__handle__, ordered__handle__, widths__handle__, type ? (byte) 1 : (byte) 0);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_bool (this.SuperHandle, selSetColumns_Ordered_Widths_Type_XHandle, columns__handle__, ordered__handle__, widths__handle__, type ? (byte) 1 : (byte) 0);
			}
			GC.KeepAlive (columns);
			GC.KeepAlive (ordered);
			GC.KeepAlive (widths);
		}

		/// <summary>
		/// Asks the native view to bring the given item into view; the item handle is required
		/// through GetNonNullHandle.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("showItem:")]
		public virtual void ShowItem (IListItem item)
		{
			var item__handle__ = item.GetNonNullHandle ("item");
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selShowItem_XHandle, item__handle__);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selShowItem_XHandle, item__handle__);
			}
			GC.KeepAlive (item);
		}

		/// <summary>
		/// Sends updateMultiSelection with no arguments and returns nothing.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("updateMultiSelection")]
		public virtual void UpdateMultiSelection ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, selUpdateMultiSelectionXHandle);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, selUpdateMultiSelectionXHandle);
			}
		}

		/// <summary>
		/// Getter selector handle, cached next to the property that uses it.
		/// </summary>
		static readonly NativeHandle selContextMenuXHandle = Selector.GetHandle ("contextMenu");
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual NSMenu ContextMenu {
			[Export ("contextMenu", ArgumentSemantic.Retain)]
			get {
				NSMenu ret;

				if (IsDirectBinding) {
					// The false argument tells Runtime.GetNSObject that the returned reference is
					// not owned by the caller, so the wrapper adds no extra release for it.
					ret = Runtime.GetNSObject<NSMenu> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selContextMenuXHandle), false);
				} else {
					ret = Runtime.GetNSObject<NSMenu> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selContextMenuXHandle), false);
				}
				return ret;

			}
			// Uses Retain semantics: the native side keeps its own reference to the menu it is
			// given.
			[Export ("setContextMenu:", ArgumentSemantic.Retain)]
			set {
				// A null menu throws an ArgumentNullException here, before any message is sent.
				if (value is null)
					throw new ArgumentNullException ("value");
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetContextMenu_XHandle, value.Handle);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetContextMenu_XHandle, value.Handle);
				}
				GC.KeepAlive (value);
			}
		}

		static readonly NativeHandle selSetContextMenu_XHandle = Selector.GetHandle ("setContextMenu:");

		/// <summary>
		/// The Expanded property reads through the "expandable" selector and writes through
		/// "setExpandable:".
		/// </summary>
		static readonly NativeHandle selExpandableXHandle = Selector.GetHandle ("expandable");
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool Expanded {
			[Export ("expandable")]
			get {
				bool ret;

				if (IsDirectBinding) {
					// The BOOL result is compared with zero to produce the managed bool.
					ret = global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selExpandableXHandle) != 0;
				} else {
					ret = global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selExpandableXHandle) != 0;
				}
				return ret;

			}
			[Export ("setExpandable:")]
			set {
				if (IsDirectBinding) {
					// The value is sent as byte 1 or 0, in the same way as the bool argument of
					// SetColumns.
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetExpandable_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetExpandable_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		static readonly NativeHandle selSetExpandable_XHandle = Selector.GetHandle ("setExpandable:");

		/// <summary>
		/// ManualSorting follows the same pattern: a bool getter on "manualSorting" and a
		/// byte-encoded setter on "setManualSorting:".
		/// </summary>
		static readonly NativeHandle selManualSortingXHandle = Selector.GetHandle ("manualSorting");
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool ManualSorting {
			[Export ("manualSorting")]
			get {
				bool ret;

				if (IsDirectBinding) {
					ret = global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selManualSortingXHandle) != 0;
				} else {
					ret = global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selManualSortingXHandle) != 0;
				}
				return ret;

			}
			[Export ("setManualSorting:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetManualSorting_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetManualSorting_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		static readonly NativeHandle selSetManualSorting_XHandle = Selector.GetHandle ("setManualSorting:");

		/// <summary>
		/// Root exposes the list's root item as a managed IListItem wrapper.
		/// </summary>
		static readonly NativeHandle selRootXHandle = Selector.GetHandle ("root");
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual IListItem Root {
			[Export ("root", ArgumentSemantic.Retain)]
			get {
				IListItem ret;

				if (IsDirectBinding) {
					// Wraps the returned handle without taking ownership; the same native object
					// yields its matching IListItem wrapper.
					ret = Runtime.GetNSObject<IListItem> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selRootXHandle), false);
				} else {
					ret = Runtime.GetNSObject<IListItem> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selRootXHandle), false);
				}
				return ret;

			}
			[Export ("setRoot:", ArgumentSemantic.Retain)]
			set {
				// The root cannot be cleared through this setter, because a null value throws
				// before the native call.
				if (value is null)
					throw new ArgumentNullException ("value");
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetRoot_XHandle, value.Handle);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetRoot_XHandle, value.Handle);
				}
				GC.KeepAlive (value);
			}
		}

		static readonly NativeHandle selSetRoot_XHandle = Selector.GetHandle ("setRoot:");

		/// <summary>
		/// Selector handles for the methods above, each resolved once when the type is initialized
		/// and then reused on every call.
		/// </summary>
		static readonly NativeHandle selDisableForActionType_XHandle = Selector.GetHandle ("disableForActionType:");
		static readonly NativeHandle selInitWithStyle_Superview_Delegate_XHandle = Selector.GetHandle ("initWithStyle:superview:delegate:");
		static readonly NativeHandle selReloadXHandle = Selector.GetHandle ("reload");
		static readonly NativeHandle selSelectItem_XHandle = Selector.GetHandle ("selectItem:");
		static readonly NativeHandle selSetColumnNames_XHandle = Selector.GetHandle ("setColumnNames:");
		static readonly NativeHandle selSetColumns_Ordered_Widths_Type_XHandle = Selector.GetHandle ("setColumns:ordered:widths:type:");
		static readonly NativeHandle selShowItem_XHandle = Selector.GetHandle ("showItem:");
		static readonly NativeHandle selUpdateMultiSelectionXHandle = Selector.GetHandle ("updateMultiSelection");

		/// <summary>
		/// Selector names as string constants that match the cached handles; the initializer's name
		/// is the one passed to InitializeHandle.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selContextMenuX = "contextMenu";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selDisableForActionType_X = "disableForActionType:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selExpandableX = "expandable";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selInitWithStyle_Superview_Delegate_X = "initWithStyle:superview:delegate:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selManualSortingX = "manualSorting";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selReloadX = "reload";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selRootX = "root";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSelectItem_X = "selectItem:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetColumnNames_X = "setColumnNames:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetColumns_Ordered_Widths_Type_X = "setColumns:ordered:widths:type:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetContextMenu_X = "setContextMenu:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetExpandable_X = "setExpandable:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetManualSorting_X = "setManualSorting:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selSetRoot_X = "setRoot:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selShowItem_X = "showItem:";
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		const string selUpdateMultiSelectionX = "updateMultiSelection";
	} /* class IListView */
}
