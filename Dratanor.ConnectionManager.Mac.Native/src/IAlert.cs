/*
 * Wraps the native alert class as a managed window subclass. Constructors create or adopt the
 * native object, and each method or property turns its managed arguments into handles, ints or
 * bytes and sends one selector. Two kinds of state are shared: the per-instance IsDirectBinding
 * flag, which each constructor sets and each call reads to pick between messaging Handle and
 * SuperHandle, and the static class pointer and selector handles, which are looked up once.
 * Callers typically build with an initWithTitle constructor, add fields, call Show, then read
 * values by index, though nothing here enforces that order.
 */
#pragma warning disable APL0003
using System;
using AppKit;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.Native {
	/// <summary>
	/// Binds the native class registered as "IAlert" to this managed type, so instances created on
	/// either side map to one another. Every member forwards to the native object through a
	/// selector; argument order and types must match the native method signatures exactly, or the
	/// call reads the wrong registers.
	/// </summary>
	[global::Foundation.Register ("IAlert", true)]
	public partial class IAlert : global::Dratanor.ConnectionManager.Mac.Native.IWindow, global::Foundation.INSObjectFactory {
		/// <summary>
		/// Looked up once, by the same name the Register attribute uses, when the type is first
		/// initialised. If the two names ever differed, ClassHandle would name a different native
		/// class than the one the runtime maps to this type.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = Class.GetHandle ("IAlert");
		/// <summary>
		/// Returning the cached class pointer lets the runtime allocate the native instance of this
		/// class, not of the base window class.
		/// </summary>
		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		/// <summary>
		/// Selector text must match the native method name exactly, colons included. Each colon
		/// marks one argument, so this five-colon selector goes with the five arguments
		/// AddCheckboxes passes after the receiver and selector handle.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddCheckboxesWithName_Type_Description_Values_DefaultValue_X = "addCheckboxesWithName:type:description:values:defaultValue:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddColorWellWithName_Color_X = "addColorWellWithName:color:";
		/// <summary>
		/// bulk and disabled are the two BOOL parts of this selector; they are the ones
		/// AddCredentials turns into bytes 1 or 0.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddCredentials_CurrentValue_Bulk_Disabled_Bottom_X = "addCredentials:currentValue:bulk:disabled:bottom:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddDatePickerWithName_X = "addDatePickerWithName:";
		/// <summary>
		/// The six colons line up with name, description, tag, alignment, image and frame, in that
		/// order, in AddLink's messaging call.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddLinkWithName_Description_Tag_Alignment_Image_Frame_X = "addLinkWithName:description:tag:alignment:image:frame:";
		/// <summary>
		/// Here type and defaultValue come after the values array, not after the name as in the
		/// checkbox selector above.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddPopUpButtonWithName_Image_Values_Type_DefaultValue_X = "addPopUpButtonWithName:image:values:type:defaultValue:";
		/// <summary>
		/// Three colons, three string handles: the message, the back-button text and the confirm
		/// text.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddStepWithMessage_BackButton_Confirm_X = "addStepWithMessage:backButton:confirm:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddTabWithName_X = "addTabWithName:";
		/// <summary>
		/// Four colons and four ints (type, xInset, top and bottom), with no object arguments that
		/// would need pinning.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddTableViewWithType_XInset_Top_Bottom_X = "addTableViewWithType:xInset:top:bottom:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddTextFieldWithName_Info_X = "addTextFieldWithName:info:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAddWebViewWithXInset_Top_Bottom_X = "addWebViewWithXInset:top:bottom:";
		/// <summary>
		/// Getter and setter use separate selectors, following the Objective-C property convention:
		/// the plain name reads, and "set" plus the capitalised name with a trailing colon writes.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selAlternateButtonX = "alternateButton";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selConfirmButtonX = "confirmButton";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selContentX = "content";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selFieldAtIndex_X = "fieldAtIndex:";
		/// <summary>
		/// One colon, so exactly one argument: the response code Hide sends.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selHide_X = "hide:";
		/// <summary>
		/// The two initializer strings are also passed to InitializeHandle, so a nil result from
		/// init can be reported with the selector that produced it.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selInitWithTitle_Message_Confirm_Cancel_Size_CountOfInputs_Delegate_X = "initWithTitle:message:confirm:cancel:size:countOfInputs:delegate:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selInitWithTitle_Message_Image_Confirm_Cancel_Size_CountOfInputs_ErrorType_Delegate_X = "initWithTitle:message:image:confirm:cancel:size:countOfInputs:errorType:delegate:";
		/// <summary>
		/// Two parts: an int step and a BOOL, matching the int and the byte that Select sends.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSelect_AtStart_X = "select:atStart:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetAlternateButton_X = "setAlternateButton:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetStartTab_X = "setStartTab:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetTableContent_X = "setTableContent:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetValue_AtIndex_X = "setValue:atIndex:";
		/// <summary>
		/// setX: and setY: each take one int that x and y read back, so X and Y move across as
		/// plain ints with no conversion.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetX_X = "setX:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selSetY_X = "setY:";
		/// <summary>
		/// No colon means no arguments; Show sends only the receiver and this selector.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selShowX = "show";
		/// <summary>
		/// Both parts are objects, an NSString and an NSDictionary, and either may be nil.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selShowError_Info_X = "showError:info:";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selStartTabX = "startTab";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selTableContentX = "tableContent";
		/// <summary>
		/// Takes one int index and returns an object; FieldAtIndex uses a different selector with
		/// the same int argument.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selValueAtIndex_X = "valueAtIndex:";
		/// <summary>
		/// Single-letter selectors like this one work only if the native class defines a method of
		/// exactly that name; Objective-C gives no compile-time check.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selXX = "x";
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		const string selYX = "y";

		/// <summary>
		/// Sends a bare init with no arguments, so any content has to be added afterwards through
		/// the Add methods or properties. The Export attribute also lets Objective-C code that
		/// allocates and inits this class reach this constructor.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::Foundation.Export ("init")]
		public IAlert () : base (NSObjectFlag.Empty)
		{
			// Direct binding holds only when the runtime type is this class itself. A managed
			// subclass lives in another assembly, so its calls go through objc_msgSendSuper to
			// reach this class's implementation rather than looping back into overrides.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;

			if (IsDirectBinding) {
				// The base is built with NSObjectFlag.Empty so that no native object exists yet;
				// InitializeHandle adopts the one returned by init and fails if init returned nil.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				// Both branches adopt the returned pointer the same way; only the receiver
				// differs: Handle for this class itself, SuperHandle for a managed subclass.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		/// <summary>
		/// Used when an alert is decoded from an archive such as a nib. DesignatedInitializer marks
		/// it as the initializer that subclasses are expected to chain to.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::ObjCRuntime.DesignatedInitializer]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::Foundation.Export ("initWithCoder:")]
		public IAlert (global::Foundation.NSCoder coder) : base (NSObjectFlag.Empty)
		{
			// The choice is made per instance from the runtime type, so a subclass instance
			// decoded from a coder also takes the super path.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;

			if (IsDirectBinding) {
				// Only coder.Handle crosses to native code. A null coder throws
				// NullReferenceException on this line, before any message is sent.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCoder:"), coder.Handle), "initWithCoder:");
			}
			// Keeps the coder alive until the native call has used its handle; otherwise the
			// collector could free it while the handle is still in flight.
			GC.KeepAlive (coder);
		}

		/// <summary>
		/// Passes the flag on to the base, so no native object is created or adopted here, and
		/// Handle stays unset until other code supplies one. Only the binding mode is decided.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected IAlert (global::Foundation.NSObjectFlag t) : base (t)
		{
			// This is the same assembly test the public constructors use, so an instance made
			// through any path routes its calls the same way.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Adopts a native alert that already exists. No init message is sent, so the native object
		/// keeps whatever state it already had.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected internal IAlert (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		/// <summary>
		/// Worked case: title "Delete", message null, confirm "OK", cancel "Cancel", size 400,
		/// countOfInputs 0 and no delegate. This sends handles for the three strings, nil for the
		/// message and the delegate, 400.0 as a double, and 0 as an int.
		/// </summary>
		[global::Foundation.Export ("initWithTitle:message:confirm:cancel:size:countOfInputs:delegate:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public IAlert (global::Foundation.NSString title, global::Foundation.NSString message, global::Foundation.NSString confirmButton, global::Foundation.NSString cancelButton, double size, int countOfInputs, global::Foundation.NSObject @delegate) : base (NSObjectFlag.Empty)
		{
			// Title and confirm-button text are required, and a null throws ArgumentNullException
			// before any native call. Message, cancel text and delegate may be null, and pass as a
			// nil handle.
			IntPtr titlePtr = title.GetNonNullHandle (nameof (title));
			IntPtr messagePtr = message.GetHandle ();
			IntPtr confirmButtonPtr = confirmButton.GetNonNullHandle (nameof (confirmButton));
			IntPtr cancelButtonPtr = cancelButton.GetHandle ();
			IntPtr _delegatePtr = @delegate.GetHandle ();
			// IsDirectBinding must be set before the branch below. It is assigned after the
			// handles are taken, so a null-argument exception leaves no half-made native object.
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;

			if (IsDirectBinding) {
				// The argument list must follow the selector order: four strings, the size as a
				// double, the input count as an int, then the delegate.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_Double_int_NativeHandle (this.Handle, selInitWithTitle_Message_Confirm_Cancel_Size_CountOfInputs_Delegate_XHandle, titlePtr, messagePtr, confirmButtonPtr, cancelButtonPtr, size, countOfInputs, _delegatePtr), selInitWithTitle_Message_Confirm_Cancel_Size_CountOfInputs_Delegate_X);
			} else {
				// The super path carries the same seven arguments in the same order; only the
				// receiver and the messaging overload change.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_Double_int_NativeHandle (this.SuperHandle, selInitWithTitle_Message_Confirm_Cancel_Size_CountOfInputs_Delegate_XHandle, titlePtr, messagePtr, confirmButtonPtr, cancelButtonPtr, size, countOfInputs, _delegatePtr), selInitWithTitle_Message_Confirm_Cancel_Size_CountOfInputs_Delegate_X);
			}
			// Each string and the delegate stay reachable until the native init has returned, so
			// their handles remain valid for the whole call.
			GC.KeepAlive (title);
			GC.KeepAlive (message);
			GC.KeepAlive (confirmButton);
			GC.KeepAlive (cancelButton);
			GC.KeepAlive (@delegate);
		}

		/// <summary>
		/// Extends the shorter initializer with an image name after the message and an errorType
		/// int after countOfInputs. errorType is forwarded unchanged, and its values are defined
		/// only by the native class.
		/// </summary>
		[global::Foundation.Export ("initWithTitle:message:image:confirm:cancel:size:countOfInputs:errorType:delegate:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public IAlert (global::Foundation.NSString title, global::Foundation.NSString message, global::Foundation.NSString image, global::Foundation.NSString confirmButton, global::Foundation.NSString cancelButton, double size, int countOfInputs, int errorType, global::Foundation.NSObject @delegate) : base (NSObjectFlag.Empty)
		{
			// Same rules as the shorter initializer: title and confirm text are required. The
			// image name may be null.
			IntPtr titlePtr = title.GetNonNullHandle (nameof (title));
			IntPtr messagePtr = message.GetHandle ();
			// A null image becomes a nil handle, so one constructor serves alerts both with and
			// without an image name.
			IntPtr imagePtr = image.GetHandle ();
			IntPtr confirmButtonPtr = confirmButton.GetNonNullHandle (nameof (confirmButton));
			IntPtr cancelButtonPtr = cancelButton.GetHandle ();
			IntPtr _delegatePtr = @delegate.GetHandle ();
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;

			if (IsDirectBinding) {
				// The extra image and errorType arguments take their own messaging overload. The
				// image handle comes after the message, and errorType comes after countOfInputs,
				// as the selector requires.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_Double_int_int_NativeHandle (this.Handle, selInitWithTitle_Message_Image_Confirm_Cancel_Size_CountOfInputs_ErrorType_Delegate_XHandle, titlePtr, messagePtr, imagePtr, confirmButtonPtr, cancelButtonPtr, size, countOfInputs, errorType, _delegatePtr), selInitWithTitle_Message_Image_Confirm_Cancel_Size_CountOfInputs_ErrorType_Delegate_X);
			} else {
				// Nine arguments follow the selector here. Dropping or reordering one would shift
				// every later value into the wrong slot, and it would still compile.
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_Double_int_int_NativeHandle (this.SuperHandle, selInitWithTitle_Message_Image_Confirm_Cancel_Size_CountOfInputs_ErrorType_Delegate_XHandle, titlePtr, messagePtr, imagePtr, confirmButtonPtr, cancelButtonPtr, size, countOfInputs, errorType, _delegatePtr), selInitWithTitle_Message_Image_Confirm_Cancel_Size_CountOfInputs_ErrorType_Delegate_X);
			}
			GC.KeepAlive (title);
			GC.KeepAlive (message);
			GC.KeepAlive (image);
			GC.KeepAlive (confirmButton);
			GC.KeepAlive (cancelButton);
			GC.KeepAlive (@delegate);
		}

		/// <summary>
		/// type and defaultValue travel as raw ints whose meaning the native class defines; nothing
		/// validates them here. The values array goes by handle, so the native side receives the
		/// caller's NSArray itself, with no copy made on this side.
		/// </summary>
		[global::Foundation.Export ("addCheckboxesWithName:type:description:values:defaultValue:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void AddCheckboxes (global::Foundation.NSString name, int type, global::Foundation.NSString description, global::Foundation.NSArray values, int defaultValue)
		{
			// Name and values must not be null. The description may be null and is sent as nil.
			IntPtr namePtr = name.GetNonNullHandle (nameof (name));
			IntPtr descriptionPtr = description.GetHandle ();
			IntPtr valuesPtr = values.GetNonNullHandle (nameof (values));
			// Arguments follow the selector order: name, type, description, values, defaultValue.
			// The ints are interleaved with handles, so the call needs a messaging overload for
			// exactly this shape.
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_int_NativeHandle_NativeHandle_int (this.Handle, selAddCheckboxesWithName_Type_Description_Values_DefaultValue_XHandle, namePtr, type, descriptionPtr, valuesPtr, defaultValue);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_int_NativeHandle_NativeHandle_int (this.SuperHandle, selAddCheckboxesWithName_Type_Description_Values_DefaultValue_XHandle, namePtr, type, descriptionPtr, valuesPtr, defaultValue);
			}
			GC.KeepAlive (name);
			GC.KeepAlive (description);
			GC.KeepAlive (values);
		}

		/// <summary>
		/// Returns the int given back by the native method. Both name and colour string are
		/// required.
		/// </summary>
		[global::Foundation.Export ("addColorWellWithName:color:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual int AddColorWell (global::Foundation.NSString name, global::Foundation.NSString color)
		{
			// Both lookups run before the send. A null color therefore throws after the name's
			// handle is read but before anything reaches the native side.
			IntPtr namePtr = name.GetNonNullHandle (nameof (name));
			IntPtr colorPtr = color.GetNonNullHandle (nameof (color));
			// The int result comes straight from the native return value and is handed back
			// untouched.
			int __ret;
			if (IsDirectBinding) {
				__ret = global::ApiDefinition.Messaging.int_objc_msgSend_NativeHandle_NativeHandle (this.Handle, selAddColorWellWithName_Color_XHandle, namePtr, colorPtr);
			} else {
				__ret = global::ApiDefinition.Messaging.int_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, selAddColorWellWithName_Color_XHandle, namePtr, colorPtr);
			}
			GC.KeepAlive (name);
			GC.KeepAlive (color);
			return __ret;
		}

		/// <summary>
		/// Worked case: AddCredentials(list, 2, true, false, 0) sends the array handle, 2, byte 1,
		/// byte 0 and 0, in that order.
		/// </summary>
		[global::Foundation.Export ("addCredentials:currentValue:bulk:disabled:bottom:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void AddCredentials (global::Foundation.NSArray strings, int currentValue, bool bulk, bool disabled, int bottom)
		{
			// The array must not be null. Each bool goes across as a single byte, 1 or 0, to match
			// the native BOOL.
			IntPtr stringsPtr = strings.GetNonNullHandle (nameof (strings));
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_int_bool_bool_int (this.Handle, selAddCredentials_CurrentValue_Bulk_Disabled_Bottom_XHandle, stringsPtr, currentValue, bulk ? (byte) 1 : (byte) 0, disabled ? (byte) 1 : (byte) 0, bottom);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_int_bool_bool_int (this.SuperHandle, selAddCredentials_CurrentValue_Bulk_Disabled_Bottom_XHandle, stringsPtr, currentValue, bulk ? (byte) 1 : (byte) 0, disabled ? (byte) 1 : (byte) 0, bottom);
			}
			// Only the array needs pinning; the ints and bytes are copied into the call itself.
			GC.KeepAlive (strings);
		}

		[global::Foundation.Export ("addDatePickerWithName:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void AddDatePicker (global::Foundation.NSString name)
		{
			// A null name throws ArgumentNullException here, so the native method never receives
			// nil from this call.
			IntPtr namePtr = name.GetNonNullHandle (nameof (name));
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selAddDatePickerWithName_XHandle, namePtr);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selAddDatePickerWithName_XHandle, namePtr);
			}
			GC.KeepAlive (name);
		}

		/// <summary>
		/// All three strings may be null. The alignment is turned into its native unsigned width,
		/// and the frame goes by value as a CGRect.
		/// </summary>
		[global::Foundation.Export ("addLinkWithName:description:tag:alignment:image:frame:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void AddLink (global::Foundation.NSString name, global::Foundation.NSString description, int tag, global::AppKit.NSTextAlignment alignment, global::Foundation.NSString image, global::CoreGraphics.CGRect frame)
		{
			// Worked case: AddLink(name, null, IAlert.Tag.LearnMore, NSTextAlignment.Left, null,
			// frame) sends tag 2 as an int and nil for the description and the image. The tag
			// constants are in the nested IAlert.Tag class.
			IntPtr namePtr = name.GetHandle ();
			IntPtr descriptionPtr = description.GetHandle ();
			IntPtr imagePtr = image.GetHandle ();
			if (IsDirectBinding) {
				// The messaging overload takes the alignment as a UIntPtr; changing the alignment
				// type or its position breaks the stack layout of the call.
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_int_UIntPtr_NativeHandle_CGRect (this.Handle, selAddLinkWithName_Description_Tag_Alignment_Image_Frame_XHandle, namePtr, descriptionPtr, tag, alignment.ToNative (), imagePtr, frame);
			} else {
				// ToNative is called in each branch, so both paths send the converted alignment,
				// not the managed enum's raw number.
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle_int_UIntPtr_NativeHandle_CGRect (this.SuperHandle, selAddLinkWithName_Description_Tag_Alignment_Image_Frame_XHandle, namePtr, descriptionPtr, tag, alignment.ToNative (), imagePtr, frame);
			}
			GC.KeepAlive (name);
			GC.KeepAlive (description);
			GC.KeepAlive (image);
		}

		/// <summary>
		/// type and defaultValue come last here, after the three handles, while AddCheckboxes puts
		/// type second. Swapping arguments between the two methods would still compile but would
		/// send wrong values.
		/// </summary>
		[global::Foundation.Export ("addPopUpButtonWithName:image:values:type:defaultValue:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void AddPopUpButton (global::Foundation.NSString name, global::Foundation.NSString image, global::Foundation.NSArray values, int type, int defaultValue)
		{
			// Name and values are required; the image may be null.
			IntPtr namePtr = name.GetNonNullHandle (nameof (name));
			IntPtr imagePtr = image.GetHandle ();
			IntPtr valuesPtr = values.GetNonNullHandle (nameof (values));
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_int_int (this.Handle, selAddPopUpButtonWithName_Image_Values_Type_DefaultValue_XHandle, namePtr, imagePtr, valuesPtr, type, defaultValue);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_int_int (this.SuperHandle, selAddPopUpButtonWithName_Image_Values_Type_DefaultValue_XHandle, namePtr, imagePtr, valuesPtr, type, defaultValue);
			}
			GC.KeepAlive (name);
			GC.KeepAlive (image);
			GC.KeepAlive (values);
		}

		[global::Foundation.Export ("addStepWithMessage:backButton:confirm:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void AddStep (global::Foundation.NSString message, global::Foundation.NSString backButton, global::Foundation.NSString confirmButton)
		{
			// Only the step message is required. Back and confirm texts may be null and are sent
			// as nil.
			IntPtr messagePtr = message.GetNonNullHandle (nameof (message));
			IntPtr backButtonPtr = backButton.GetHandle ();
			IntPtr confirmButtonPtr = confirmButton.GetHandle ();
			// Three handles, one per colon in the selector. A null back or confirm text arrives as
			// a zero pointer, not as an empty string.
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (this.Handle, selAddStepWithMessage_BackButton_Confirm_XHandle, messagePtr, backButtonPtr, confirmButtonPtr);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (this.SuperHandle, selAddStepWithMessage_BackButton_Confirm_XHandle, messagePtr, backButtonPtr, confirmButtonPtr);
			}
			GC.KeepAlive (message);
			GC.KeepAlive (backButton);
			GC.KeepAlive (confirmButton);
		}

		[global::Foundation.Export ("addTabWithName:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void AddTab (global::Foundation.NSString name)
		{
			// A null name throws before any message is sent. Nothing else is checked, so duplicate
			// tab names go to the native side unchanged.
			IntPtr namePtr = name.GetNonNullHandle (nameof (name));
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selAddTabWithName_XHandle, namePtr);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selAddTabWithName_XHandle, namePtr);
			}
			GC.KeepAlive (name);
		}

		/// <summary>
		/// Takes plain ints only, so there is no handle to keep alive after the call.
		/// </summary>
		[global::Foundation.Export ("addTableViewWithType:xInset:top:bottom:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void AddTableView (int type, int xInset, int top, int bottom)
		{
			// Worked case: AddTableView(type, 20, 10, 10) sends 20, 10 and 10 exactly as given.
			// Negative values are not rejected on this side.
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_int_int_int_int (this.Handle, selAddTableViewWithType_XInset_Top_Bottom_XHandle, type, xInset, top, bottom);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_int_int_int_int (this.SuperHandle, selAddTableViewWithType_XInset_Top_Bottom_XHandle, type, xInset, top, bottom);
			}
		}

		/// <summary>
		/// The parameter is named value but fills the info: part of the selector. It is an
		/// NSDictionary passed by handle.
		/// </summary>
		[global::Foundation.Export ("addTextFieldWithName:info:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void AddTextField (global::Foundation.NSString name, global::Foundation.NSDictionary value)
		{
			// Both name and info dictionary may be null and are sent as nil.
			IntPtr namePtr = name.GetHandle ();
			IntPtr valuePtr = value.GetHandle ();
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (this.Handle, selAddTextFieldWithName_Info_XHandle, namePtr, valuePtr);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, selAddTextFieldWithName_Info_XHandle, namePtr, valuePtr);
			}
			GC.KeepAlive (name);
			GC.KeepAlive (value);
		}

		/// <summary>
		/// The only Add method whose result is an object. The three ints go across unchanged, and
		/// no handles need pinning afterwards.
		/// </summary>
		[global::Foundation.Export ("addWebViewWithXInset:top:bottom:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::WebKit.WKWebView AddWebView (int xInset, int top, int bottom)
		{
			global::WebKit.WKWebView __ret;
			if (IsDirectBinding) {
				// The native method returns an existing web view it does not hand over ownership
				// of, so the wrapper is made with owns set to false, without taking an extra
				// release. A nil return gives null.
				__ret = global::ObjCRuntime.Runtime.GetNSObject<global::WebKit.WKWebView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_int_int_int (this.Handle, selAddWebViewWithXInset_Top_Bottom_XHandle, xInset, top, bottom), false);
			} else {
				__ret = global::ObjCRuntime.Runtime.GetNSObject<global::WebKit.WKWebView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_int_int_int (this.SuperHandle, selAddWebViewWithXInset_Top_Bottom_XHandle, xInset, top, bottom), false);
			}
			return __ret;
		}

		/// <summary>
		/// No bounds check happens here; an out-of-range index is handled however the native method
		/// handles it. While a managed wrapper for the returned view is alive, GetNSObject returns
		/// that same instance, so repeated calls for one field can give the same object.
		/// </summary>
		[global::Foundation.Export ("fieldAtIndex:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSView FieldAtIndex (int i)
		{
			global::AppKit.NSView __ret;
			if (IsDirectBinding) {
				// Returns a view the native side already holds, wrapped with owns false; a nil
				// result gives null.
				__ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_int (this.Handle, selFieldAtIndex_XHandle, i), false);
			} else {
				__ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_int (this.SuperHandle, selFieldAtIndex_XHandle, i), false);
			}
			return __ret;
		}

		/// <summary>
		/// Worked case: Hide(NSModalResponse.OK) sends 1 and Hide(NSModalResponse.Cancel) sends 0.
		/// The code is the only argument.
		/// </summary>
		[global::Foundation.Export ("hide:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void Hide (global::AppKit.NSModalResponse code)
		{
			if (IsDirectBinding) {
				// The NSModalResponse is narrowed to int, then sent through the IntPtr-typed
				// overload as a pointer-sized integer.
				global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (this.Handle, selHide_XHandle, (int) code);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, selHide_XHandle, (int) code);
			}
		}

		/// <summary>
		/// Worked case: Select(3, false) sends 3 and byte 0. The step number is not checked against
		/// the steps added with AddStep.
		/// </summary>
		[global::Foundation.Export ("select:atStart:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void Select (int step, bool atStart)
		{
			if (IsDirectBinding) {
				// The step index goes as an int, and atStart as one byte, 1 or 0.
				global::ApiDefinition.Messaging.void_objc_msgSend_int_bool (this.Handle, selSelect_AtStart_XHandle, step, atStart ? (byte) 1 : (byte) 0);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_int_bool (this.SuperHandle, selSelect_AtStart_XHandle, step, atStart ? (byte) 1 : (byte) 0);
			}
		}

		/// <summary>
		/// i goes as an int after the value handle, matching setValue:atIndex:. This selector is
		/// separate from key-value coding's setValue:forKey:, so its spelling must stay exact.
		/// </summary>
		[global::Foundation.Export ("setValue:atIndex:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SetValue (global::Foundation.NSObject value, int i)
		{
			// The value must not be null; to clear a field, a non-null object such as an empty
			// string has to be passed.
			IntPtr valuePtr = value.GetNonNullHandle (nameof (value));
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_int (this.Handle, selSetValue_AtIndex_XHandle, valuePtr, i);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_int (this.SuperHandle, selSetValue_AtIndex_XHandle, valuePtr, i);
			}
			GC.KeepAlive (value);
		}

		/// <summary>
		/// Worked case: a native return of 1 becomes NSModalResponse.OK, and 0 becomes
		/// NSModalResponse.Cancel.
		/// </summary>
		[global::Foundation.Export ("show")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSModalResponse Show ()
		{
			global::AppKit.NSModalResponse __ret;
			if (IsDirectBinding) {
				// The native pointer-sized result is cast straight to NSModalResponse, so any code
				// the native side returns comes through unchanged, including ones outside the
				// named members.
				__ret = (global::AppKit.NSModalResponse) global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, selShowXHandle);
			} else {
				__ret = (global::AppKit.NSModalResponse) global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, selShowXHandle);
			}
			return __ret;
		}

		/// <summary>
		/// Unlike most Add methods, neither argument is required, so error text alone, info alone,
		/// or neither can be sent.
		/// </summary>
		[global::Foundation.Export ("showError:info:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void ShowError (global::Foundation.NSString error, global::Foundation.NSDictionary info)
		{
			// Both error text and info may be null and are sent as nil.
			IntPtr errorPtr = error.GetHandle ();
			IntPtr infoPtr = info.GetHandle ();
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (this.Handle, selShowError_Info_XHandle, errorPtr, infoPtr);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, selShowError_Info_XHandle, errorPtr, infoPtr);
			}
			GC.KeepAlive (error);
			GC.KeepAlive (info);
		}

		/// <summary>
		/// The declared type is NSObject, so the caller has to test or cast the result before using
		/// it as a string, number or other specific type.
		/// </summary>
		[global::Foundation.Export ("valueAtIndex:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSObject ValueAtIndex (int i)
		{
			global::Foundation.NSObject __ret;
			if (IsDirectBinding) {
				// The object is wrapped without ownership and with no given type, so the caller
				// gets whichever managed type matches the native class, or null for nil.
				__ret = global::ObjCRuntime.Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_int (this.Handle, selValueAtIndex_XHandle, i), false);
			} else {
				__ret = global::ObjCRuntime.Runtime.GetNSObject (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_int (this.SuperHandle, selValueAtIndex_XHandle, i), false);
			}
			return __ret;
		}

		/// <summary>
		/// Selector handles are looked up once when the type is first used, and then reused by
		/// every call.
		/// </summary>
		static readonly global::ObjCRuntime.NativeHandle selAddCheckboxesWithName_Type_Description_Values_DefaultValue_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addCheckboxesWithName:type:description:values:defaultValue:");

		/// <summary>
		/// Each literal here repeats the matching selector constant above instead of referring to
		/// it, so renaming a selector means editing both places.
		/// </summary>
		static readonly global::ObjCRuntime.NativeHandle selAddColorWellWithName_Color_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addColorWellWithName:color:");

		static readonly global::ObjCRuntime.NativeHandle selAddCredentials_CurrentValue_Bulk_Disabled_Bottom_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addCredentials:currentValue:bulk:disabled:bottom:");

		static readonly global::ObjCRuntime.NativeHandle selAddDatePickerWithName_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addDatePickerWithName:");

		static readonly global::ObjCRuntime.NativeHandle selAddLinkWithName_Description_Tag_Alignment_Image_Frame_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addLinkWithName:description:tag:alignment:image:frame:");

		static readonly global::ObjCRuntime.NativeHandle selAddPopUpButtonWithName_Image_Values_Type_DefaultValue_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addPopUpButtonWithName:image:values:type:defaultValue:");

		static readonly global::ObjCRuntime.NativeHandle selAddStepWithMessage_BackButton_Confirm_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addStepWithMessage:backButton:confirm:");

		static readonly global::ObjCRuntime.NativeHandle selAddTabWithName_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addTabWithName:");

		static readonly global::ObjCRuntime.NativeHandle selAddTableViewWithType_XInset_Top_Bottom_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addTableViewWithType:xInset:top:bottom:");

		static readonly global::ObjCRuntime.NativeHandle selAddTextFieldWithName_Info_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addTextFieldWithName:info:");

		/// <summary>
		/// Selector.GetHandle registers a name it has not seen before, so a misspelt literal still
		/// yields a handle. The mismatch shows only when the message is sent and the native object
		/// does not respond to it.
		/// </summary>
		static readonly global::ObjCRuntime.NativeHandle selAddWebViewWithXInset_Top_Bottom_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("addWebViewWithXInset:top:bottom:");

		static readonly global::ObjCRuntime.NativeHandle selFieldAtIndex_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("fieldAtIndex:");

		static readonly global::ObjCRuntime.NativeHandle selHide_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("hide:");

		/// <summary>
		/// Both initializer handles are used for sending, while the matching strings above serve
		/// only as the InitializeHandle label.
		/// </summary>
		static readonly global::ObjCRuntime.NativeHandle selInitWithTitle_Message_Confirm_Cancel_Size_CountOfInputs_Delegate_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("initWithTitle:message:confirm:cancel:size:countOfInputs:delegate:");

		static readonly global::ObjCRuntime.NativeHandle selInitWithTitle_Message_Image_Confirm_Cancel_Size_CountOfInputs_ErrorType_Delegate_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("initWithTitle:message:image:confirm:cancel:size:countOfInputs:errorType:delegate:");

		static readonly global::ObjCRuntime.NativeHandle selSelect_AtStart_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("select:atStart:");

		static readonly global::ObjCRuntime.NativeHandle selSetValue_AtIndex_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("setValue:atIndex:");

		static readonly global::ObjCRuntime.NativeHandle selShowXHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("show");

		static readonly global::ObjCRuntime.NativeHandle selShowError_Info_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("showError:info:");

		static readonly global::ObjCRuntime.NativeHandle selValueAtIndex_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("valueAtIndex:");
		/// <summary>
		/// AlternateButton is an NSString, while ConfirmButton returns an NSButton, so the two
		/// properties cannot be used interchangeably.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSString AlternateButton
		{
			[global::Foundation.Export ("alternateButton")]
			get {
				global::Foundation.NSString __ret;
				// Wrapped with owns false, so the managed NSString does not take over a retain on
				// the returned object.
				if (IsDirectBinding) {
					__ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSString> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selAlternateButtonXHandle), false);
				} else {
					__ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSString> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selAlternateButtonXHandle), false);
				}
				return __ret;
			}
			[global::Foundation.Export ("setAlternateButton:")]
			set {
				// Reading may give null, but setting rejects null with ArgumentNullException.
				IntPtr valuePtr = value.GetNonNullHandle (nameof (value));
				// Worked case: assigning an NSString sends its handle through setAlternateButton:,
				// and the string stays reachable until the send returns.
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetAlternateButton_XHandle, valuePtr);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetAlternateButton_XHandle, valuePtr);
				}
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// These getter and setter handles must spell the same selectors as the Export attributes
		/// on the accessors above.
		/// </summary>
		static readonly global::ObjCRuntime.NativeHandle selAlternateButtonXHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("alternateButton");

		static readonly global::ObjCRuntime.NativeHandle selSetAlternateButton_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("setAlternateButton:");
		/// <summary>
		/// There is only a getter, so the button cannot be replaced from managed code. Changes made
		/// through the returned NSButton wrapper go to the native button itself.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSButton ConfirmButton
		{
			[global::Foundation.Export ("confirmButton")]
			get {
				global::AppKit.NSButton __ret;
				if (IsDirectBinding) {
					// Read-only. The button is owned by the native alert and wrapped without
					// taking ownership.
					__ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSButton> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selConfirmButtonXHandle), false);
				} else {
					__ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSButton> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selConfirmButtonXHandle), false);
				}
				return __ret;
			}
		}

		static readonly global::ObjCRuntime.NativeHandle selConfirmButtonXHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("confirmButton");
		/// <summary>
		/// No copy is made, so subviews added to or changes made on the returned view act on the
		/// native alert's own content view.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::AppKit.NSView Content
		{
			[global::Foundation.Export ("content")]
			get {
				global::AppKit.NSView __ret;
				if (IsDirectBinding) {
					// Read-only view supplied by the native alert, wrapped without ownership.
					__ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selContentXHandle), false);
				} else {
					__ret = global::ObjCRuntime.Runtime.GetNSObject<global::AppKit.NSView> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selContentXHandle), false);
				}
				return __ret;
			}
		}

		static readonly global::ObjCRuntime.NativeHandle selContentXHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("content");
		/// <summary>
		/// Worked case: setting StartTab to 1 sends 1. A later read returns whatever int the native
		/// getter reports, which is 1 only if the native side kept the value.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual int StartTab
		{
			[global::Foundation.Export ("startTab")]
			get {
				int __ret;
				if (IsDirectBinding) {
					__ret = global::ApiDefinition.Messaging.int_objc_msgSend (this.Handle, selStartTabXHandle);
				} else {
					__ret = global::ApiDefinition.Messaging.int_objc_msgSendSuper (this.SuperHandle, selStartTabXHandle);
				}
				return __ret;
			}
			[global::Foundation.Export ("setStartTab:")]
			set {
				if (IsDirectBinding) {
					// StartTab is a plain int that goes across unchanged; no range check is done
					// on this side.
					global::ApiDefinition.Messaging.void_objc_msgSend_int (this.Handle, selSetStartTab_XHandle, value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_int (this.SuperHandle, selSetStartTab_XHandle, value);
				}
			}
		}

		static readonly global::ObjCRuntime.NativeHandle selStartTabXHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("startTab");

		static readonly global::ObjCRuntime.NativeHandle selSetStartTab_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("setStartTab:");
		/// <summary>
		/// The setter rejects null, so an empty table needs an empty NSArray, not null.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSArray TableContent
		{
			[global::Foundation.Export ("tableContent")]
			get {
				global::Foundation.NSArray __ret;
				if (IsDirectBinding) {
					// The managed NSArray has no mutating methods, so changing the table means
					// building a new array and assigning it through the setter.
					__ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSArray> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selTableContentXHandle), false);
				} else {
					__ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSArray> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selTableContentXHandle), false);
				}
				return __ret;
			}
			[global::Foundation.Export ("setTableContent:")]
			set {
				// The setter rejects null, while the getter may return null when the native side
				// holds nil.
				IntPtr valuePtr = value.GetNonNullHandle (nameof (value));
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetTableContent_XHandle, valuePtr);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetTableContent_XHandle, valuePtr);
				}
				GC.KeepAlive (value);
			}
		}

		static readonly global::ObjCRuntime.NativeHandle selTableContentXHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("tableContent");

		static readonly global::ObjCRuntime.NativeHandle selSetTableContent_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("setTableContent:");
		/// <summary>
		/// X is read and written through the x and setX: selectors as a 32-bit int, so only values
		/// in int range can be expressed.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual int X
		{
			[global::Foundation.Export ("x")]
			get {
				int __ret;
				if (IsDirectBinding) {
					__ret = global::ApiDefinition.Messaging.int_objc_msgSend (this.Handle, selXXHandle);
				} else {
					__ret = global::ApiDefinition.Messaging.int_objc_msgSendSuper (this.SuperHandle, selXXHandle);
				}
				return __ret;
			}
			[global::Foundation.Export ("setX:")]
			set {
				if (IsDirectBinding) {
					// X and Y are ints sent unchanged; any range rule is left to the native side.
					global::ApiDefinition.Messaging.void_objc_msgSend_int (this.Handle, selSetX_XHandle, value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_int (this.SuperHandle, selSetX_XHandle, value);
				}
			}
		}

		static readonly global::ObjCRuntime.NativeHandle selXXHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("x");

		static readonly global::ObjCRuntime.NativeHandle selSetX_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("setX:");
		/// <summary>
		/// Y mirrors X: the same int type, no checking, and its own y and setY: selectors.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual int Y
		{
			[global::Foundation.Export ("y")]
			get {
				int __ret;
				if (IsDirectBinding) {
					__ret = global::ApiDefinition.Messaging.int_objc_msgSend (this.Handle, selYXHandle);
				} else {
					__ret = global::ApiDefinition.Messaging.int_objc_msgSendSuper (this.SuperHandle, selYXHandle);
				}
				return __ret;
			}
			[global::Foundation.Export ("setY:")]
			set {
				if (IsDirectBinding) {
					global::ApiDefinition.Messaging.void_objc_msgSend_int (this.Handle, selSetY_XHandle, value);
				} else {
					global::ApiDefinition.Messaging.void_objc_msgSendSuper_int (this.SuperHandle, selSetY_XHandle, value);
				}
			}
		}

		static readonly global::ObjCRuntime.NativeHandle selYXHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("y");

		/// <summary>
		/// The last of the cached handles. As with the rest, a typo in this literal would show only
		/// when setY: is first sent to the native object.
		/// </summary>
		static readonly global::ObjCRuntime.NativeHandle selSetY_XHandle = (global::ObjCRuntime.NativeHandle)Selector.GetHandle ("setY:");
	}
}
