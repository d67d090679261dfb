namespace Dratanor.ConnectionManager.Mac.Native {
	[global::Foundation.Register ("IListItem", true)]
	public class IListItem : global::Foundation.NSObject, global::Foundation.INSObjectFactory {
		public override global::ObjCRuntime.NativeHandle ClassHandle {
			get { return class_ptr; }
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::Foundation.Export ("init")]
		public IListItem () : base ((global::Foundation.NSObjectFlag) 0) {
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected IListItem (global::Foundation.NSObjectFlag t) : base (t) {
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected internal IListItem (global::ObjCRuntime.NativeHandle handle) : base (handle) {
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("createViewWithTag:y:mask:delegate:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSView CreateView (int frame, int y, global::AppKit.NSViewResizingMask mask, global::Foundation.NSObject @delegate)
		{
			if (@delegate is null)
				throw new global::System.ArgumentNullException (nameof (@delegate));
			global::AppKit.NSView retval;
			if (IsDirectBinding) {
				retval = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_int_int_UIntPtr_NativeHandle (this.Handle, selCreateViewWithTag_Y_Mask_Delegate_XHandle, frame, y, (uint) mask, @delegate.Handle));
			} else {
				retval = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_int_int_UIntPtr_NativeHandle (this.SuperHandle, selCreateViewWithTag_Y_Mask_Delegate_XHandle, frame, y, (uint) mask, @delegate.Handle));
			}
			global::System.GC.KeepAlive (@delegate);
			return retval;
		}

		[global::Foundation.Export ("update")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void Update ()
		{
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend (this.Handle, selUpdateXHandle);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, selUpdateXHandle);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSImage? ActionImage {
			[global::Foundation.Export ("actionImage", global::ObjCRuntime.ArgumentSemantic.Retain)]
			get {
				global::AppKit.NSImage? retval;
				if (IsDirectBinding) {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selActionImageXHandle));
				} else {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selActionImageXHandle));
				}
				return retval;
			}
			[global::Foundation.Export ("setActionImage:", global::ObjCRuntime.ArgumentSemantic.Retain)]
			set {
				if (value is null)
					throw new global::System.ArgumentNullException ("value");
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetActionImage_XHandle, value.Handle);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetActionImage_XHandle, value.Handle);
				}
				global::System.GC.KeepAlive (value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool CanBeFavorite {
			[global::Foundation.Export ("canBeFavorite")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selCanBeFavoriteXHandle) != 0;
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selCanBeFavoriteXHandle) != 0;
				}
			}
			[global::Foundation.Export ("setCanBeFavorite:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetCanBeFavorite_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetCanBeFavorite_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual int ChildrenCount {
			[global::Foundation.Export ("childrenCount")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.int_objc_msgSend (this.Handle, selChildrenCountXHandle);
				} else {
					return global::ApiDefinition.Messaging.int_objc_msgSendSuper (this.SuperHandle, selChildrenCountXHandle);
				}
			}
			[global::Foundation.Export ("setChildrenCount:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_int (this.Handle, selSetChildrenCount_XHandle, value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_int (this.SuperHandle, selSetChildrenCount_XHandle, value);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool Copied {
			[global::Foundation.Export ("copied")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selCopiedXHandle) != 0;
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selCopiedXHandle) != 0;
				}
			}
			[global::Foundation.Export ("setCopied:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetCopied_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetCopied_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool Cutted {
			[global::Foundation.Export ("cutted")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selCuttedXHandle) != 0;
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selCuttedXHandle) != 0;
				}
			}
			[global::Foundation.Export ("setCutted:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetCutted_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetCutted_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool Draggable {
			[global::Foundation.Export ("draggable")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selDraggableXHandle) != 0;
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selDraggableXHandle) != 0;
				}
			}
			[global::Foundation.Export ("setDraggable:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetDraggable_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetDraggable_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool Expanded {
			[global::Foundation.Export ("expanded")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selExpandedXHandle) != 0;
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selExpandedXHandle) != 0;
				}
			}
			[global::Foundation.Export ("setExpanded:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetExpanded_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetExpanded_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool Favorite {
			[global::Foundation.Export ("favorite")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selFavoriteXHandle) != 0;
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selFavoriteXHandle) != 0;
				}
			}
			[global::Foundation.Export ("setFavorite:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetFavorite_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetFavorite_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool Highlighted {
			[global::Foundation.Export ("highlighted")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selHighlightedXHandle) != 0;
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selHighlightedXHandle) != 0;
				}
			}
			[global::Foundation.Export ("setHighlighted:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetHighlighted_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetHighlighted_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual int Icon {
			[global::Foundation.Export ("icon")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.int_objc_msgSend (this.Handle, selIconXHandle);
				} else {
					return global::ApiDefinition.Messaging.int_objc_msgSendSuper (this.SuperHandle, selIconXHandle);
				}
			}
			[global::Foundation.Export ("setIcon:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_int (this.Handle, selSetIcon_XHandle, value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_int (this.SuperHandle, selSetIcon_XHandle, value);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSImage? Image {
			[global::Foundation.Export ("image", global::ObjCRuntime.ArgumentSemantic.Retain)]
			get {
				global::AppKit.NSImage? retval;
				if (IsDirectBinding) {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selImageXHandle));
				} else {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selImageXHandle));
				}
				return retval;
			}
			[global::Foundation.Export ("setImage:", global::ObjCRuntime.ArgumentSemantic.Retain)]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetImage_XHandle, global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetImage_XHandle, global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
				}
				global::System.GC.KeepAlive (value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSArray? Info {
			[global::Foundation.Export ("info", global::ObjCRuntime.ArgumentSemantic.Retain)]
			get {
				global::Foundation.NSArray retval;
				if (IsDirectBinding) {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSArray> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selInfoXHandle));
				} else {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSArray> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selInfoXHandle));
				}
				return retval;
			}
			[global::Foundation.Export ("setInfo:", global::ObjCRuntime.ArgumentSemantic.Retain)]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetInfo_XHandle, global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetInfo_XHandle, global::ObjCRuntime.NativeObjectExtensions.GetHandle (value));
				}
				global::System.GC.KeepAlive (value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool MultySelected {
			[global::Foundation.Export ("multySelected")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selMultySelectedXHandle) != 0;
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selMultySelectedXHandle) != 0;
				}
			}
			[global::Foundation.Export ("setMultySelected:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetMultySelected_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetMultySelected_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSString? Name {
			[global::Foundation.Export ("name", global::ObjCRuntime.ArgumentSemantic.Retain)]
			get {
				global::Foundation.NSString retval;
				if (IsDirectBinding) {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSString> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selNameXHandle));
				} else {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSString> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selNameXHandle));
				}
				return retval;
			}
			[global::Foundation.Export ("setName:", global::ObjCRuntime.ArgumentSemantic.Retain)]
			set {
				if (value is null)
					throw new global::System.ArgumentNullException ("value");
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetName_XHandle, value.Handle);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetName_XHandle, value.Handle);
				}
				global::System.GC.KeepAlive (value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool Selected {
			[global::Foundation.Export ("selected")]
			get {
				if (IsDirectBinding) {
					return global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selSelectedXHandle) != 0;
				} else {
					return global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selSelectedXHandle) != 0;
				}
			}
			[global::Foundation.Export ("setSelected:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetSelected_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetSelected_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSString? Value {
			[global::Foundation.Export ("value", global::ObjCRuntime.ArgumentSemantic.Retain)]
			get {
				global::Foundation.NSString retval;
				if (IsDirectBinding) {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSString> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selValueXHandle));
				} else {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSString> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selValueXHandle));
				}
				return retval;
			}
			[global::Foundation.Export ("setValue:", global::ObjCRuntime.ArgumentSemantic.Retain)]
			set {
				if (value is null)
					throw new global::System.ArgumentNullException ("value");
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetValue_XHandle, value.Handle);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetValue_XHandle, value.Handle);
				}
				global::System.GC.KeepAlive (value);
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSView? View {
			[global::Foundation.Export ("view", global::ObjCRuntime.ArgumentSemantic.Assign)]
			get {
				global::AppKit.NSView retval;
				if (IsDirectBinding) {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selViewXHandle));
				} else {
					retval = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selViewXHandle));
				}
				MarkDirty ();
				__mt_View_var = retval;
				return retval;
			}
			[global::Foundation.Export ("setView:", global::ObjCRuntime.ArgumentSemantic.Assign)]
			set {
				if (value is null)
					throw new global::System.ArgumentNullException ("value");
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetView_XHandle, value.Handle);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetView_XHandle, value.Handle);
				}
				global::System.GC.KeepAlive (value);
				MarkDirty ();
				__mt_View_var = value;
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selActionImageX = "actionImage";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selCanBeFavoriteX = "canBeFavorite";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selChildrenCountX = "childrenCount";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selCopiedX = "copied";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selCreateViewWithTag_Y_Mask_Delegate_X = "createViewWithTag:y:mask:delegate:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selCuttedX = "cutted";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selDraggableX = "draggable";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selExpandedX = "expanded";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selFavoriteX = "favorite";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selHighlightedX = "highlighted";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selIconX = "icon";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selImageX = "image";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selInfoX = "info";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selMultySelectedX = "multySelected";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selNameX = "name";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSelectedX = "selected";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetActionImage_X = "setActionImage:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetCanBeFavorite_X = "setCanBeFavorite:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetChildrenCount_X = "setChildrenCount:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetCopied_X = "setCopied:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetCutted_X = "setCutted:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetDraggable_X = "setDraggable:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetExpanded_X = "setExpanded:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetFavorite_X = "setFavorite:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetHighlighted_X = "setHighlighted:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetIcon_X = "setIcon:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetImage_X = "setImage:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetInfo_X = "setInfo:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetMultySelected_X = "setMultySelected:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetName_X = "setName:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetSelected_X = "setSelected:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetValue_X = "setValue:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetView_X = "setView:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selUpdateX = "update";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selValueX = "value";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selViewX = "view";

		static readonly global::ObjCRuntime.NativeHandle selActionImageXHandle = global::ObjCRuntime.Selector.GetHandle ("actionImage");
		static readonly global::ObjCRuntime.NativeHandle selCanBeFavoriteXHandle = global::ObjCRuntime.Selector.GetHandle ("canBeFavorite");
		static readonly global::ObjCRuntime.NativeHandle selChildrenCountXHandle = global::ObjCRuntime.Selector.GetHandle ("childrenCount");
		static readonly global::ObjCRuntime.NativeHandle selCopiedXHandle = global::ObjCRuntime.Selector.GetHandle ("copied");
		static readonly global::ObjCRuntime.NativeHandle selCreateViewWithTag_Y_Mask_Delegate_XHandle = global::ObjCRuntime.Selector.GetHandle ("createViewWithTag:y:mask:delegate:");
		static readonly global::ObjCRuntime.NativeHandle selCuttedXHandle = global::ObjCRuntime.Selector.GetHandle ("cutted");
		static readonly global::ObjCRuntime.NativeHandle selDraggableXHandle = global::ObjCRuntime.Selector.GetHandle ("draggable");
		static readonly global::ObjCRuntime.NativeHandle selExpandedXHandle = global::ObjCRuntime.Selector.GetHandle ("expanded");
		static readonly global::ObjCRuntime.NativeHandle selFavoriteXHandle = global::ObjCRuntime.Selector.GetHandle ("favorite");
		static readonly global::ObjCRuntime.NativeHandle selHighlightedXHandle = global::ObjCRuntime.Selector.GetHandle ("highlighted");
		static readonly global::ObjCRuntime.NativeHandle selIconXHandle = global::ObjCRuntime.Selector.GetHandle ("icon");
		static readonly global::ObjCRuntime.NativeHandle selImageXHandle = global::ObjCRuntime.Selector.GetHandle ("image");
		static readonly global::ObjCRuntime.NativeHandle selInfoXHandle = global::ObjCRuntime.Selector.GetHandle ("info");
		static readonly global::ObjCRuntime.NativeHandle selMultySelectedXHandle = global::ObjCRuntime.Selector.GetHandle ("multySelected");
		static readonly global::ObjCRuntime.NativeHandle selNameXHandle = global::ObjCRuntime.Selector.GetHandle ("name");
		static readonly global::ObjCRuntime.NativeHandle selSelectedXHandle = global::ObjCRuntime.Selector.GetHandle ("selected");
		static readonly global::ObjCRuntime.NativeHandle selSetActionImage_XHandle = global::ObjCRuntime.Selector.GetHandle ("setActionImage:");
		static readonly global::ObjCRuntime.NativeHandle selSetCanBeFavorite_XHandle = global::ObjCRuntime.Selector.GetHandle ("setCanBeFavorite:");
		static readonly global::ObjCRuntime.NativeHandle selSetChildrenCount_XHandle = global::ObjCRuntime.Selector.GetHandle ("setChildrenCount:");
		static readonly global::ObjCRuntime.NativeHandle selSetCopied_XHandle = global::ObjCRuntime.Selector.GetHandle ("setCopied:");
		static readonly global::ObjCRuntime.NativeHandle selSetCutted_XHandle = global::ObjCRuntime.Selector.GetHandle ("setCutted:");
		static readonly global::ObjCRuntime.NativeHandle selSetDraggable_XHandle = global::ObjCRuntime.Selector.GetHandle ("setDraggable:");
		static readonly global::ObjCRuntime.NativeHandle selSetExpanded_XHandle = global::ObjCRuntime.Selector.GetHandle ("setExpanded:");
		static readonly global::ObjCRuntime.NativeHandle selSetFavorite_XHandle = global::ObjCRuntime.Selector.GetHandle ("setFavorite:");
		static readonly global::ObjCRuntime.NativeHandle selSetHighlighted_XHandle = global::ObjCRuntime.Selector.GetHandle ("setHighlighted:");
		static readonly global::ObjCRuntime.NativeHandle selSetIcon_XHandle = global::ObjCRuntime.Selector.GetHandle ("setIcon:");
		static readonly global::ObjCRuntime.NativeHandle selSetImage_XHandle = global::ObjCRuntime.Selector.GetHandle ("setImage:");
		static readonly global::ObjCRuntime.NativeHandle selSetInfo_XHandle = global::ObjCRuntime.Selector.GetHandle ("setInfo:");
		static readonly global::ObjCRuntime.NativeHandle selSetMultySelected_XHandle = global::ObjCRuntime.Selector.GetHandle ("setMultySelected:");
		static readonly global::ObjCRuntime.NativeHandle selSetName_XHandle = global::ObjCRuntime.Selector.GetHandle ("setName:");
		static readonly global::ObjCRuntime.NativeHandle selSetSelected_XHandle = global::ObjCRuntime.Selector.GetHandle ("setSelected:");
		static readonly global::ObjCRuntime.NativeHandle selSetValue_XHandle = global::ObjCRuntime.Selector.GetHandle ("setValue:");
		static readonly global::ObjCRuntime.NativeHandle selSetView_XHandle = global::ObjCRuntime.Selector.GetHandle ("setView:");
		static readonly global::ObjCRuntime.NativeHandle selUpdateXHandle = global::ObjCRuntime.Selector.GetHandle ("update");
		static readonly global::ObjCRuntime.NativeHandle selValueXHandle = global::ObjCRuntime.Selector.GetHandle ("value");
		static readonly global::ObjCRuntime.NativeHandle selViewXHandle = global::ObjCRuntime.Selector.GetHandle ("view");
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("IListItem");
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		object? __mt_View_var;
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);

			if (Handle == global::System.IntPtr.Zero) {
				__mt_View_var = null;
			}
		}
		public static new global::Foundation.NSObject _Xamarin_ConstructNSObject (global::ObjCRuntime.NativeHandle nativeHandle) { return new global::Dratanor.ConnectionManager.Mac.Native.IListItem (nativeHandle); }
		public static new global::ObjCRuntime.INativeObject _Xamarin_ConstructINativeObject (global::ObjCRuntime.NativeHandle nativeHandle, bool owns) { var ret = new global::Dratanor.ConnectionManager.Mac.Native.IListItem (nativeHandle); if (owns) global::ObjCRuntime.Runtime.TryReleaseINativeObject (ret); return ret; }
	}
}
