using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;

using Foundation;
using AppKit;
using CoreFoundation;
using ObjCRuntime;
using CoreGraphics;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @interface FullscreenContainer : NSView
	[Register ("FullscreenContainer", true)]
	public unsafe class FullscreenContainer : NSView, INSObjectFactory {
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selBecomeFirstResponderX = "becomeFirstResponder";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selCloseFullScreenWindowX = "closeFullScreenWindow";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selDelegateX = "delegate";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selEnterFullScreenX = "enterFullScreen";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selExitFullScreenX = "exitFullScreen";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selInFullScreenX = "inFullScreen";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selInitWithContent_X = "initWithContent:";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selMouseDown_X = "mouseDown:";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selResignFirstResponderX = "resignFirstResponder";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selSetDelegate_X = "setDelegate:";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selSetInFullScreen_X = "setInFullScreen:";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selSetTitle_X = "setTitle:";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selShowFullScreenWindowX = "showFullScreenWindow";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selTearDownX = "tearDown";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selTitleX = "title";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selToggleFullScreenX = "toggleFullScreen";

		// -(instancetype _Nonnull)init __attribute__((objc_designated_initializer));
		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public FullscreenContainer () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);

			if (IsDirectBinding) {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		// -(instancetype _Nonnull)initWithCoder:(NSCoder * _Nonnull)coder __attribute__((objc_designated_initializer));
		[DesignatedInitializer]
		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("initWithCoder:")]
		public FullscreenContainer (NSCoder coder) : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);

			if (IsDirectBinding) {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
			GC.KeepAlive (coder);
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected FullscreenContainer (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal FullscreenContainer (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);
		}

		// -(instancetype _Nonnull)initWithContent:(NSView * _Nonnull)content __attribute__((objc_designated_initializer));
		[Export ("initWithContent:")]
		[DesignatedInitializer]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public FullscreenContainer (NSView content) : base (NSObjectFlag.Empty)
		{
			var native_content = content.GetNonNullHandle (nameof (content));

			IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);

			if (IsDirectBinding) {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (this.Handle, selInitWithContent_XHandle, native_content), selInitWithContent_X);
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle (this.SuperHandle, selInitWithContent_XHandle, native_content), selInitWithContent_X);
			}
			GC.KeepAlive (content);
		}

		// -(void)closeFullScreenWindow;
		[Export ("closeFullScreenWindow")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void CloseFullScreenWindow ()
		{
			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend (this.Handle, selCloseFullScreenWindowXHandle);
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, selCloseFullScreenWindowXHandle);
			}
		}

		// -(void)enterFullScreen;
		[Export ("enterFullScreen")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void EnterFullScreen ()
		{
			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend (this.Handle, selEnterFullScreenXHandle);
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, selEnterFullScreenXHandle);
			}
		}

		// -(void)exitFullScreen;
		[Export ("exitFullScreen")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void ExitFullScreen ()
		{
			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend (this.Handle, selExitFullScreenXHandle);
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, selExitFullScreenXHandle);
			}
		}

		// -(void)mouseDown:(NSEvent * _Nonnull)event;
		[Export ("mouseDown:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void MouseDown (NSEvent @event)
		{
			var native_event = @event.GetNonNullHandle (nameof (@event));

			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selMouseDown_XHandle, native_event);
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selMouseDown_XHandle, native_event);
			}
			GC.KeepAlive (@event);
		}

		// -(void)showFullScreenWindow;
		[Export ("showFullScreenWindow")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void ShowFullScreenWindow ()
		{
			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend (this.Handle, selShowFullScreenWindowXHandle);
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, selShowFullScreenWindowXHandle);
			}
		}

		// -(void)tearDown;
		[Export ("tearDown")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void TearDown ()
		{
			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend (this.Handle, selTearDownXHandle);
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, selTearDownXHandle);
			}
		}

		// -(void)toggleFullScreen;
		[Export ("toggleFullScreen")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual void ToggleFullScreen ()
		{
			if (IsDirectBinding) {
				ApiDefinition.Messaging.void_objc_msgSend (this.Handle, selToggleFullScreenXHandle);
			} else {
				ApiDefinition.Messaging.void_objc_msgSendSuper (this.SuperHandle, selToggleFullScreenXHandle);
			}
		}

		// @property (readonly, assign, nonatomic) BOOL becomeFirstResponder;
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual bool BecomeFirstResponder {
			[Export ("becomeFirstResponder")]
			get {
				if (IsDirectBinding) {
					return ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selBecomeFirstResponderXHandle) != 0;
				} else {
					return ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selBecomeFirstResponderXHandle) != 0;
				}
			}
		}

		// @property (assign, nonatomic) id<FullscreenDelegate> _Nullable delegate;
		[BindingImpl (BindingImplOptions.Optimizable)]
		public IFullscreenDelegate? Delegate {
			get {
				return WeakDelegate as IFullscreenDelegate;
			}
			set {
				NSObject? v = value as NSObject;
				if (value is not null && v is null) {
					throw new ArgumentException ("The object passed of type " + value.GetType () + " does not derive from NSObject");
				}
				WeakDelegate = v;
			}
		}

		// @property (assign, nonatomic) BOOL inFullScreen;
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual bool InFullScreen {
			[Export ("inFullScreen")]
			get {
				if (IsDirectBinding) {
					return ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selInFullScreenXHandle) != 0;
				} else {
					return ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selInFullScreenXHandle) != 0;
				}
			}
			[Export ("setInFullScreen:")]
			set {
				if (IsDirectBinding) {
					ApiDefinition.Messaging.void_objc_msgSend_bool (this.Handle, selSetInFullScreen_XHandle, value ? (byte) 1 : (byte) 0);
				} else {
					ApiDefinition.Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, selSetInFullScreen_XHandle, value ? (byte) 1 : (byte) 0);
				}
			}
		}

		// @property (readonly, assign, nonatomic) BOOL resignFirstResponder;
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual bool ResignFirstResponder {
			[Export ("resignFirstResponder")]
			get {
				if (IsDirectBinding) {
					return ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, selResignFirstResponderXHandle) != 0;
				} else {
					return ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, selResignFirstResponderXHandle) != 0;
				}
			}
		}

		// @property (copy, nonatomic) NSString * _Nonnull title;
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual string Title {
			[Export ("title")]
			get {
				if (IsDirectBinding) {
					var ret = CoreFoundation.CFString.FromHandle (ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selTitleXHandle), false);
					return ret!;
				} else {
					var ret = CoreFoundation.CFString.FromHandle (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selTitleXHandle), false);
					return ret!;
				}
			}
			[Export ("setTitle:")]
			set {
				if (value is null)
					ThrowHelper.ThrowArgumentNullException (nameof (value));
				var native_value = CoreFoundation.CFString.CreateNative (value);

				if (IsDirectBinding) {
					ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetTitle_XHandle, native_value);
				} else {
					ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetTitle_XHandle, native_value);
				}
				CoreFoundation.CFString.ReleaseNative (native_value);
			}
		}

		// @property (assign, nonatomic) NSObject * _Nullable _weak_delegate __attribute__((NSObject));
		[BindingImpl (BindingImplOptions.Optimizable)]
		public virtual NSObject WeakDelegate {
			[Export ("delegate", ArgumentSemantic.Assign)]
			get {
				if (IsDirectBinding) {
					var ret = Runtime.GetNSObject (ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selDelegateXHandle), false);
					return ret!;
				} else {
					var ret = Runtime.GetNSObject (ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selDelegateXHandle), false);
					return ret!;
				}
			}
			[Export ("setDelegate:", ArgumentSemantic.Assign)]
			set {
				var native_value = value.GetHandle ();

				if (IsDirectBinding) {
					ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetDelegate_XHandle, native_value);
				} else {
					ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetDelegate_XHandle, native_value);
				}
				GC.KeepAlive (value);
			}
		}

		static readonly NativeHandle selBecomeFirstResponderXHandle = Selector.GetHandle ("becomeFirstResponder");
		static readonly NativeHandle selCloseFullScreenWindowXHandle = Selector.GetHandle ("closeFullScreenWindow");
		static readonly NativeHandle selDelegateXHandle = Selector.GetHandle ("delegate");
		static readonly NativeHandle selEnterFullScreenXHandle = Selector.GetHandle ("enterFullScreen");
		static readonly NativeHandle selExitFullScreenXHandle = Selector.GetHandle ("exitFullScreen");
		static readonly NativeHandle selInFullScreenXHandle = Selector.GetHandle ("inFullScreen");
		static readonly NativeHandle selInitWithContent_XHandle = Selector.GetHandle ("initWithContent:");
		static readonly NativeHandle selMouseDown_XHandle = Selector.GetHandle ("mouseDown:");
		static readonly NativeHandle selResignFirstResponderXHandle = Selector.GetHandle ("resignFirstResponder");
		static readonly NativeHandle selSetDelegate_XHandle = Selector.GetHandle ("setDelegate:");
		static readonly NativeHandle selSetInFullScreen_XHandle = Selector.GetHandle ("setInFullScreen:");
		static readonly NativeHandle selSetTitle_XHandle = Selector.GetHandle ("setTitle:");
		static readonly NativeHandle selShowFullScreenWindowXHandle = Selector.GetHandle ("showFullScreenWindow");
		static readonly NativeHandle selTearDownXHandle = Selector.GetHandle ("tearDown");
		static readonly NativeHandle selTitleXHandle = Selector.GetHandle ("title");
		static readonly NativeHandle selToggleFullScreenXHandle = Selector.GetHandle ("toggleFullScreen");

		[BindingImpl (BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("FullscreenContainer");
		public override NativeHandle ClassHandle => class_ptr;

		public static new NSObject _Xamarin_ConstructNSObject (NativeHandle nativeHandle)
		{
			return new FullscreenContainer (nativeHandle);
		}

		public static new INativeObject _Xamarin_ConstructINativeObject (NativeHandle nativeHandle, bool owns)
		{
			FullscreenContainer ret = new FullscreenContainer (nativeHandle);
			if (owns && ret is not null)
				Runtime.TryReleaseINativeObject (ret);
			return ret;
		}
	}

	// @protocol FullscreenDelegate
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "FullscreenStateChanged", Selector = "fullscreenStateChanged:", ParameterType = new Type [] { typeof (bool) }, ParameterByRef = new bool [] { false })]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "WindowFocused", Selector = "windowFocused")]
	public interface IFullscreenDelegate : INativeObject, IDisposable {
		// @required -(void)fullscreenStateChanged:(BOOL)fullScreen;
		[BindingImpl (BindingImplOptions.Optimizable)]
		[Export ("fullscreenStateChanged:")]
		[RequiredMember]
		void FullscreenStateChanged (bool fullScreen)
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		internal static void _FullscreenStateChanged (IFullscreenDelegate This, bool fullScreen)
		{
			ApiDefinition.Messaging.void_objc_msgSend_bool (This.Handle, Selector.GetHandle ("fullscreenStateChanged:"), fullScreen ? (byte) 1 : (byte) 0);
			GC.KeepAlive (This);
		}

		// @required -(void)windowFocused;
		[BindingImpl (BindingImplOptions.Optimizable)]
		[Export ("windowFocused")]
		[RequiredMember]
		void WindowFocused ()
		{
			throw new You_Should_Not_Call_base_In_This_Method ();
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		internal static void _WindowFocused (IFullscreenDelegate This)
		{
			ApiDefinition.Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("windowFocused"));
			GC.KeepAlive (This);
		}

		[DynamicDependency ("FullscreenStateChanged(System.Boolean)")]
		[DynamicDependency ("WindowFocused()")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		static IFullscreenDelegate ()
		{
			GC.KeepAlive (null);
		}
	}

	// @interface ImageHelper : NSObject
	[Register ("ImageHelper", true)]
	public unsafe class ImageHelper : NSObject, INSObjectFactory {
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selBMP555FromCGImage_X = "BMP555FromCGImage:";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selJPGFromCGImage_X = "JPGFromCGImage:";
		[BindingImpl (BindingImplOptions.Optimizable)]
		const string selImageDifference__X = "imageDifference::";

		// -(instancetype _Nonnull)init __attribute__((objc_designated_initializer));
		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		public ImageHelper () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);

			if (IsDirectBinding) {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected ImageHelper (NSObjectFlag t) : base (t)
		{
			IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);
		}

		[BindingImpl (BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal ImageHelper (NativeHandle handle) : base (handle)
		{
			IsDirectBinding = (GetType ().Assembly == ApiDefinition.Messaging.this_assembly);
		}

		// +(NSData * _Nonnull)BMP555FromCGImage:(CGImageRef _Nonnull)image;
		[Export ("BMP555FromCGImage:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public static NSData BMP555FromCGImage (CGImage image)
		{
			var native_image = image.GetHandle ();

			var ret = Runtime.GetNSObject<NSData> (ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (class_ptr, selBMP555FromCGImage_XHandle, native_image), false);
			GC.KeepAlive (image);
			return ret!;
		}

		// +(int)imageDifference:(NSData * _Nonnull)x :(NSData * _Nonnull)y;
		[Export ("imageDifference::")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public static int ImageDifference (NSData x, NSData y)
		{
			var native_x = x.GetHandle ();
			var native_y = y.GetHandle ();

			var ret = ApiDefinition.Messaging.int_objc_msgSend_NativeHandle_NativeHandle (class_ptr, selImageDifference__XHandle, native_x, native_y);
			GC.KeepAlive (x);
			GC.KeepAlive (y);
			return ret;
		}

		// +(NSData * _Nonnull)JPGFromCGImage:(CGImageRef _Nonnull)image;
		[Export ("JPGFromCGImage:")]
		[BindingImpl (BindingImplOptions.Optimizable)]
		public static NSData JPGFromCGImage (CGImage image)
		{
			var native_image = image.GetHandle ();

			var ret = Runtime.GetNSObject<NSData> (ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (class_ptr, selJPGFromCGImage_XHandle, native_image), false);
			GC.KeepAlive (image);
			return ret!;
		}

		static readonly NativeHandle selBMP555FromCGImage_XHandle = Selector.GetHandle ("BMP555FromCGImage:");
		static readonly NativeHandle selJPGFromCGImage_XHandle = Selector.GetHandle ("JPGFromCGImage:");
		static readonly NativeHandle selImageDifference__XHandle = Selector.GetHandle ("imageDifference::");

		[BindingImpl (BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("ImageHelper");
		public override NativeHandle ClassHandle => class_ptr;

		public static new NSObject _Xamarin_ConstructNSObject (NativeHandle nativeHandle)
		{
			return new ImageHelper (nativeHandle);
		}

		public static new INativeObject _Xamarin_ConstructINativeObject (NativeHandle nativeHandle, bool owns)
		{
			ImageHelper ret = new ImageHelper (nativeHandle);
			if (owns && ret is not null)
				Runtime.TryReleaseINativeObject (ret);
			return ret;
		}
	}
}
