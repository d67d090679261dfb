/*
 * Exposes the class methods of a native Objective-C class registered as "IUtils" to C#. Each
 * static wrapper checks its managed arguments and turns them into native handles, then sends the
 * selector handle cached in a static field to the class object in class_ptr, and wraps any object
 * result with Runtime.GetNSObject. Selector and class handles are looked up once, when the type is
 * initialised, and shared by every call. Apart from them, the managed side keeps no state. Managed
 * strings become temporary native strings that are released right after the call, and GC.KeepAlive
 * holds passed wrappers until the native side returns. The constructors and the two
 * _Xamarin_Construct factories let the runtime create or wrap instances.
 */
#nullable enable

using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.Native
{
	[global::Foundation.Register ("IUtils", true)]
	public partial class IUtils : global::Foundation.NSObject, global::Foundation.INSObjectFactory {
		/// <summary>
		/// Each const string pairs with a static NativeHandle that Selector.GetHandle resolves
		/// once, so no call looks the selector up by name again. The same literal also appears in
		/// the handle initialiser and in the method's Export attribute, so renaming a selector
		/// means editing all three places consistently.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selBoxWithFrame_Border_Background_Superview_X = "boxWithFrame:border:background:superview:";
		/// <summary>
		/// The colons in a selector count its arguments.
		/// "boxWithFrame:border:background:superview:" has four, matching the four values passed
		/// after the receiver and selector on the call inside BoxWithFrame.
		/// </summary>
		static readonly global::ObjCRuntime.NativeHandle selBoxWithFrame_Border_Background_Superview_XHandle = global::ObjCRuntime.Selector.GetHandle ("boxWithFrame:border:background:superview:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selColorFromHexString_X = "colorFromHexString:";
		static readonly global::ObjCRuntime.NativeHandle selColorFromHexString_XHandle = global::ObjCRuntime.Selector.GetHandle ("colorFromHexString:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selColorNamed_X = "colorNamed:";
		static readonly global::ObjCRuntime.NativeHandle selColorNamed_XHandle = global::ObjCRuntime.Selector.GetHandle ("colorNamed:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selColorWithHexValue_Reverse_X = "colorWithHexValue:reverse:";
		static readonly global::ObjCRuntime.NativeHandle selColorWithHexValue_Reverse_XHandle = global::ObjCRuntime.Selector.GetHandle ("colorWithHexValue:reverse:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selColorWithKey_Value_X = "colorWithKey:value:";
		static readonly global::ObjCRuntime.NativeHandle selColorWithKey_Value_XHandle = global::ObjCRuntime.Selector.GetHandle ("colorWithKey:value:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selFontWithType_Size_X = "fontWithType:size:";
		static readonly global::ObjCRuntime.NativeHandle selFontWithType_Size_XHandle = global::ObjCRuntime.Selector.GetHandle ("fontWithType:size:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selImageNamed_X = "imageNamed:";
		static readonly global::ObjCRuntime.NativeHandle selImageNamed_XHandle = global::ObjCRuntime.Selector.GetHandle ("imageNamed:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selIsNetworkReachableX = "isNetworkReachable";
		/// <summary>
		/// This selector has no colon, so the message carries no arguments beyond the class
		/// receiver and the selector itself.
		/// </summary>
		static readonly global::ObjCRuntime.NativeHandle selIsNetworkReachableXHandle = global::ObjCRuntime.Selector.GetHandle ("isNetworkReachable");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selLabelWithFrame_Text_FontSize_Color_Superview_X = "labelWithFrame:text:fontSize:color:superview:";
		static readonly global::ObjCRuntime.NativeHandle selLabelWithFrame_Text_FontSize_Color_Superview_XHandle = global::ObjCRuntime.Selector.GetHandle ("labelWithFrame:text:fontSize:color:superview:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selLinkViewWithText_Link_AnotherText_Target_Action_Superview_X = "linkViewWithText:link:anotherText:target:action:superview:";
		static readonly global::ObjCRuntime.NativeHandle selLinkViewWithText_Link_AnotherText_Target_Action_Superview_XHandle = global::ObjCRuntime.Selector.GetHandle ("linkViewWithText:link:anotherText:target:action:superview:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selRectFromString_X = "rectFromString:";
		static readonly global::ObjCRuntime.NativeHandle selRectFromString_XHandle = global::ObjCRuntime.Selector.GetHandle ("rectFromString:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selRestrictedString_By_Bounds_FontSize_X = "restrictedString:by:bounds:fontSize:";
		static readonly global::ObjCRuntime.NativeHandle selRestrictedString_By_Bounds_FontSize_XHandle = global::ObjCRuntime.Selector.GetHandle ("restrictedString:by:bounds:fontSize:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetAccessibilityLabel_ToView_X = "setAccessibilityLabel:toView:";
		static readonly global::ObjCRuntime.NativeHandle selSetAccessibilityLabel_ToView_XHandle = global::ObjCRuntime.Selector.GetHandle ("setAccessibilityLabel:toView:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetAllowedFileTypes_To_X = "setAllowedFileTypes:to:";
		static readonly global::ObjCRuntime.NativeHandle selSetAllowedFileTypes_To_XHandle = global::ObjCRuntime.Selector.GetHandle ("setAllowedFileTypes:to:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selTextFieldWithFrame_FontSize_TextColor_BackColor_Secure_Mask_Delegate_Superview_X = "textFieldWithFrame:fontSize:textColor:backColor:secure:mask:delegate:superview:";
		static readonly global::ObjCRuntime.NativeHandle selTextFieldWithFrame_FontSize_TextColor_BackColor_Secure_Mask_Delegate_Superview_XHandle = global::ObjCRuntime.Selector.GetHandle ("textFieldWithFrame:fontSize:textColor:backColor:secure:mask:delegate:superview:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selUpdateAccessoryView_X = "updateAccessoryView:";
		static readonly global::ObjCRuntime.NativeHandle selUpdateAccessoryView_XHandle = global::ObjCRuntime.Selector.GetHandle ("updateAccessoryView:");
		[global::ObjCRuntime.BindingImplAttribute (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("IUtils");
		/// <summary>
		/// Returning class_ptr ties instances of this wrapper to the native class in the NSObject
		/// base machinery.
		/// </summary>
		public override global::ObjCRuntime.NativeHandle ClassHandle {
			get { return class_ptr; }
		}
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::Foundation.Export ("init")]
		public IUtils () : base (global::Foundation.NSObjectFlag.Empty)
		{
			// True only when the object's runtime type comes from the same assembly as the
			// Messaging helpers, that is, a plain IUtils rather than a managed subclass defined
			// elsewhere. The choice of init path below depends on it.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				// For a plain IUtils, init is sent directly to the native object, and
				// InitializeHandle stores the pointer init returns as this wrapper's handle.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				// For a subclass, init goes through objc_msgSendSuper with SuperHandle, so the
				// lookup starts at the native superclass. A managed override exported as "init" on
				// the subclass is then not re-entered from its own constructor.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected IUtils (global::Foundation.NSObjectFlag t) : base (t)
		{
			// Used by subclasses that perform their own native initialisation. It only records
			// IsDirectBinding and sends no init.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected internal IUtils (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			// Wraps a native object that already exists, such as one handed back by the runtime.
			// The _Xamarin_Construct factories at the end of the class call this constructor.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("boxWithFrame:border:background:superview:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::AppKit.NSBox BoxWithFrame (global::CoreGraphics.CGRect frame, global::Foundation.NSString borderColor, global::Foundation.NSString backgroundColor, global::AppKit.NSView superview)
		{
			// GetHandle yields a zero handle for a null argument, so both colour names and the
			// superview may be null here and reach the native method as nil. No argument of this
			// method is checked.
			var borderColor__handle__ = borderColor.GetHandle ();
			var backgroundColor__handle__ = backgroundColor.GetHandle ();
			var superview__handle__ = superview.GetHandle ();
			// Runtime.GetNSObject returns the managed wrapper already tied to the returned
			// pointer, or creates one. It gives null when the native call returns nil.
			var __ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSBox> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_CGRect_NativeHandle_NativeHandle_NativeHandle (class_ptr, selBoxWithFrame_Border_Background_Superview_XHandle, frame, borderColor__handle__, backgroundColor__handle__, superview__handle__));
			// These KeepAlive calls keep the managed wrappers reachable until after the native
			// call. Otherwise the collector could finalise them while only their raw handles were
			// in use.
			global::System.GC.KeepAlive (borderColor);
			global::System.GC.KeepAlive (backgroundColor);
			global::System.GC.KeepAlive (superview);
			return __ret;
		}

		[global::Foundation.Export ("colorFromHexString:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::AppKit.NSColor ColorFromHexString (string value)
		{
			// A null string is rejected with ArgumentNullException before any native string is
			// created, so nothing needs releasing on that path.
			if (value == null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException ("value");
			var __nsstring = global::CoreFoundation.CFString.CreateNative (value);
			var __ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSColor> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (class_ptr, selColorFromHexString_XHandle, __nsstring));
			global::CoreFoundation.CFString.ReleaseNative (__nsstring);
			return __ret;
		}

		[global::Foundation.Export ("colorNamed:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::AppKit.NSColor ColorNamed (string name)
		{
			if (name == null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException ("name");
			var __nsstring = global::CoreFoundation.CFString.CreateNative (name);
			// The same create, send and release sequence as ColorFromHexString, sending the
			// colorNamed: selector instead.
			var __ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSColor> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (class_ptr, selColorNamed_XHandle, __nsstring));
			global::CoreFoundation.CFString.ReleaseNative (__nsstring);
			return __ret;
		}

		[global::Foundation.Export ("colorWithHexValue:reverse:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::AppKit.NSColor ColorWithHexValue (uint value, bool reverse)
		{
			// Objective-C BOOL travels as a byte, so reverse is sent as 1 for true and 0 for
			// false. The uint value is passed through unchanged.
			return global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSColor> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_UInt32_bool (class_ptr, selColorWithHexValue_Reverse_XHandle, value, reverse ? (byte) 1 : (byte) 0));
		}

		[global::Foundation.Export ("colorWithKey:value:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::AppKit.NSColor ColorWithKey (string key, string value)
		{
			if (key == null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException ("key");
			var __nsstring = global::CoreFoundation.CFString.CreateNative (key);
			// Only key is null-checked. A null value becomes a zero handle from CreateNative and
			// reaches the native method as nil.
			var __nsstring1 = global::CoreFoundation.CFString.CreateNative (value);
			var __ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSColor> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle (class_ptr, selColorWithKey_Value_XHandle, __nsstring, __nsstring1));
			global::CoreFoundation.CFString.ReleaseNative (__nsstring);
			// Both temporary native strings are released here, after the call and in creation
			// order.
			global::CoreFoundation.CFString.ReleaseNative (__nsstring1);
			return __ret;
		}

		[global::Foundation.Export ("fontWithType:size:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::AppKit.NSFont FontWithType (int fontType, int size)
		{
			// Both ints are forwarded as they are. No range check is made on fontType or size, so
			// any limits are up to the native method.
			return global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSFont> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_int_int (class_ptr, selFontWithType_Size_XHandle, fontType, size));
		}

		[global::Foundation.Export ("imageNamed:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::AppKit.NSImage ImageNamed (string name)
		{
			if (name == null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException ("name");
			var __nsstring = global::CoreFoundation.CFString.CreateNative (name);
			// As with the colour lookups, a nil result comes back as a null NSImage.
			var __ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSImage> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (class_ptr, selImageNamed_XHandle, __nsstring));
			global::CoreFoundation.CFString.ReleaseNative (__nsstring);
			return __ret;
		}

		[global::Foundation.Export ("isNetworkReachable")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe bool IsNetworkReachable ()
		{
			// The native BOOL arrives as a byte, and any nonzero value is read as true.
			return global::ApiDefinition.Messaging.bool_objc_msgSend (class_ptr, selIsNetworkReachableXHandle) != 0;
		}

		[global::Foundation.Export ("labelWithFrame:text:fontSize:color:superview:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::AppKit.NSTextField LabelWithFrame (global::CoreGraphics.CGRect frame, string text, int fontSize, global::Foundation.NSString colorName, global::AppKit.NSView superview)
		{
			if (text == null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException ("text");
			// GetNonNullHandle throws ArgumentNullException naming the parameter when the wrapper
			// is null, so colorName and superview are required here, unlike in BoxWithFrame.
			var colorName__handle__ = colorName.GetNonNullHandle (nameof (colorName));
			var superview__handle__ = superview.GetNonNullHandle (nameof (superview));
			var __nsstring = global::CoreFoundation.CFString.CreateNative (text);
			var __ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSTextField> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_CGRect_NativeHandle_int_NativeHandle_NativeHandle (class_ptr, selLabelWithFrame_Text_FontSize_Color_Superview_XHandle, frame, __nsstring, fontSize, colorName__handle__, superview__handle__));
			global::System.GC.KeepAlive (colorName);
			global::System.GC.KeepAlive (superview);
			// The label text's native string is released only after the call. The KeepAlive calls
			// just above cover the two wrapper arguments.
			global::CoreFoundation.CFString.ReleaseNative (__nsstring);
			return __ret;
		}

		[global::Foundation.Export ("linkViewWithText:link:anotherText:target:action:superview:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::AppKit.NSView LinkViewWithText (string text, string link, string anotherText, global::Foundation.NSObject target, global::ObjCRuntime.Selector action, global::AppKit.NSView superview)
		{
			if (text == null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException ("text");
			if (link == null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException ("link");
			if (anotherText == null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException ("anotherText");
			var target__handle__ = target.GetNonNullHandle (nameof (target));
			// This call only enforces that action is not null, and its result is discarded. The
			// selector's handle is read directly from action.Handle in the message send below.
			action.GetNonNullHandle (nameof (action));
			var superview__handle__ = superview.GetNonNullHandle (nameof (superview));
			var __nsstring = global::CoreFoundation.CFString.CreateNative (text);
			var __nsstring1 = global::CoreFoundation.CFString.CreateNative (link);
			var __nsstring2 = global::CoreFoundation.CFString.CreateNative (anotherText);
			// The three strings, the target, the action selector and the superview are passed in
			// selector order as six native handles.
			var __ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (class_ptr, selLinkViewWithText_Link_AnotherText_Target_Action_Superview_XHandle, __nsstring, __nsstring1, __nsstring2, target__handle__, action.Handle, superview__handle__));
			global::System.GC.KeepAlive (target);
			global::System.GC.KeepAlive (action);
			global::System.GC.KeepAlive (superview);
			global::CoreFoundation.CFString.ReleaseNative (__nsstring);
			global::CoreFoundation.CFString.ReleaseNative (__nsstring1);
			global::CoreFoundation.CFString.ReleaseNative (__nsstring2);
			return __ret;
		}

		[global::Foundation.Export ("rectFromString:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::CoreGraphics.CGRect RectFromString (string value)
		{
			if (value == null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException ("value");
			var __nsstring = global::CoreFoundation.CFString.CreateNative (value);
			global::CoreGraphics.CGRect __ret;
			// On ARM64 a CGRect comes back through the ordinary objc_msgSend. Elsewhere a
			// structure of this size is returned through a hidden pointer, which needs the
			// objc_msgSend_stret variant. Choosing the wrong one would corrupt the result.
			if (global::ObjCRuntime.Runtime.IsARM64CallingConvention)
				{ __ret = global::ApiDefinition.Messaging.CGRect_objc_msgSend_NativeHandle (class_ptr, selRectFromString_XHandle, __nsstring); }
			else
				{ __ret = global::ApiDefinition.Messaging.CGRect_objc_msgSend_stret_NativeHandle (class_ptr, selRectFromString_XHandle, __nsstring); }
			// The temporary string is released on both branches, after whichever variant ran.
			global::CoreFoundation.CFString.ReleaseNative (__nsstring);
			return __ret;
		}

		[global::Foundation.Export ("restrictedString:by:bounds:fontSize:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::Foundation.NSString RestrictedString (global::Foundation.NSString @string, global::Foundation.NSString by, int bounds, int fontSize)
		{
			// Both NSString arguments are required. Passing null throws before the native call,
			// and the two ints are forwarded unchecked.
			var string__handle__ = @string.GetNonNullHandle (nameof (@string));
			var by__handle__ = by.GetNonNullHandle (nameof (by));
			// The result is wrapped as an NSString, and a nil return gives null.
			var __ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSString> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle_int_int (class_ptr, selRestrictedString_By_Bounds_FontSize_XHandle, string__handle__, by__handle__, bounds, fontSize));
			global::System.GC.KeepAlive (@string);
			global::System.GC.KeepAlive (by);
			return __ret;
		}

		[global::Foundation.Export ("setAccessibilityLabel:toView:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe void SetAccessibilityLabel (global::Foundation.NSString label, global::AppKit.NSView view)
		{
			var label__handle__ = label.GetNonNullHandle (nameof (label));
			var view__handle__ = view.GetNonNullHandle (nameof (view));
			// Nothing is returned, so the KeepAlive calls that follow are all that happens after
			// the message is sent.
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (class_ptr, selSetAccessibilityLabel_ToView_XHandle, label__handle__, view__handle__);
			global::System.GC.KeepAlive (label);
			global::System.GC.KeepAlive (view);
		}

		[global::Foundation.Export ("setAllowedFileTypes:to:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe void SetAllowedFileTypes (global::Foundation.NSArray allowedFileTypes, global::AppKit.NSSavePanel panel)
		{
			// allowedFileTypes uses GetHandle, so null is allowed and is passed as nil. The panel,
			// by contrast, must not be null.
			var allowedFileTypes__handle__ = allowedFileTypes.GetHandle ();
			var panel__handle__ = panel.GetNonNullHandle (nameof (panel));
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (class_ptr, selSetAllowedFileTypes_To_XHandle, allowedFileTypes__handle__, panel__handle__);
			global::System.GC.KeepAlive (allowedFileTypes);
			global::System.GC.KeepAlive (panel);
		}

		[global::Foundation.Export ("textFieldWithFrame:fontSize:textColor:backColor:secure:mask:delegate:superview:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe global::AppKit.NSTextField TextFieldWithFrame (global::CoreGraphics.CGRect frame, int fontSize, string textColorName, string backColorName, bool secure, int mask, global::Foundation.NSObject @delegate, global::AppKit.NSView superview)
		{
			// Only textColorName is null-checked. backColorName may be null and then reaches the
			// native method as a zero handle from CreateNative.
			if (textColorName == null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException ("textColorName");
			var delegate__handle__ = @delegate.GetNonNullHandle (nameof (@delegate));
			var superview__handle__ = superview.GetNonNullHandle (nameof (superview));
			var __nsstring = global::CoreFoundation.CFString.CreateNative (textColorName);
			var __nsstring1 = global::CoreFoundation.CFString.CreateNative (backColorName);
			// secure is sent as a BOOL byte, 1 or 0. The frame, fontSize and mask go through
			// unchanged, and the delegate and superview go as required handles.
			var __ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSTextField> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_CGRect_int_NativeHandle_NativeHandle_bool_int_NativeHandle_NativeHandle (class_ptr, selTextFieldWithFrame_FontSize_TextColor_BackColor_Secure_Mask_Delegate_Superview_XHandle, frame, fontSize, __nsstring, __nsstring1, secure ? (byte) 1 : (byte) 0, mask, delegate__handle__, superview__handle__));
			global::System.GC.KeepAlive (@delegate);
			global::System.GC.KeepAlive (superview);
			global::CoreFoundation.CFString.ReleaseNative (__nsstring);
			// Both colour-name strings are released after the call, after the wrapper arguments
			// have been kept alive through it.
			global::CoreFoundation.CFString.ReleaseNative (__nsstring1);
			return __ret;
		}

		[global::Foundation.Export ("updateAccessoryView:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static public unsafe void UpdateAccessoryView (global::AppKit.NSOpenPanel panel)
		{
			// The open panel is required. A null panel throws before the message is sent.
			var panel__handle__ = panel.GetNonNullHandle (nameof (panel));
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (class_ptr, selUpdateAccessoryView_XHandle, panel__handle__);
			global::System.GC.KeepAlive (panel);
		}

		/// <summary>
		/// Factory the runtime can call to build a wrapper for an existing native pointer without
		/// reflection. It simply calls the handle constructor.
		/// </summary>
		public static global::Foundation.NSObject _Xamarin_ConstructNSObject (global::ObjCRuntime.NativeHandle nativeHandle)
		{
			return new IUtils (nativeHandle);
		}

		public static global::ObjCRuntime.INativeObject _Xamarin_ConstructINativeObject (global::ObjCRuntime.NativeHandle nativeHandle, bool owns)
		{
			// The new wrapper goes through the handle constructor, which records IsDirectBinding
			// and nothing more.
			var ret = new IUtils (nativeHandle);
			// When owns is true, the caller hands over a reference it already holds.
			// TryReleaseINativeObject then gives that one back, so the object's reference count
			// stays balanced with the wrapper's own reference.
			if (ret is not null && owns)
				global::ObjCRuntime.Runtime.TryReleaseINativeObject (ret);
			return ret;
		}

	}
}
