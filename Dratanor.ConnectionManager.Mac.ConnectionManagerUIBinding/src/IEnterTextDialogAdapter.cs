/*
 * Exposes a native dialog-adapter protocol as a managed interface. Its members read three display
 * strings, read and write a text value, and send onSave or onCancel. The ProtocolMember attributes
 * describe each required member and its selector for the runtime. Each property's default body
 * forwards to an internal static helper, which sends the message straight to This.Handle, looks
 * the selector up on each call, and keeps This alive until the reply is in. The two actions have
 * no usable default, so implementers must supply OnCancel and OnSave.
 */
#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CaptionText", Selector = "captionText", PropertyType = typeof (string), GetterSelector = "captionText", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "LabelText", Selector = "labelText", PropertyType = typeof (string), GetterSelector = "labelText", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "OkButtonText", Selector = "okButtonText", PropertyType = typeof (string), GetterSelector = "okButtonText", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnCancel", Selector = "onCancel")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnSave", Selector = "onSave")]
	[global::Foundation.ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Text", Selector = "text", PropertyType = typeof (string), GetterSelector = "text", SetterSelector = "setText:", ArgumentSemantic = global::ObjCRuntime.ArgumentSemantic.None)]
	public interface IEnterTextDialogAdapter : global::ObjCRuntime.INativeObject, global::System.IDisposable {
		/// <summary>
		/// The DynamicDependency attributes tell the trimmer to keep the listed members, which are
		/// otherwise reached only by selector; the body does no work of its own.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.DynamicDependency ("CaptionText")]
		[global::System.Diagnostics.CodeAnalysis.DynamicDependency ("LabelText")]
		[global::System.Diagnostics.CodeAnalysis.DynamicDependency ("OkButtonText")]
		[global::System.Diagnostics.CodeAnalysis.DynamicDependency ("OnCancel()")]
		[global::System.Diagnostics.CodeAnalysis.DynamicDependency ("OnSave()")]
		[global::System.Diagnostics.CodeAnalysis.DynamicDependency ("Text")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static IEnterTextDialogAdapter ()
		{
			global::System.GC.KeepAlive (null);
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string CaptionText {
			[global::Foundation.Export ("captionText")]
			get {
				return _GetCaptionText (this);
			}
		}

		/// <summary>
		/// Reads the caption by sending captionText to the native object. releaseHandle false
		/// leaves the returned string's reference alone, since this call does not own it. The
		/// null-forgiving operator only silences the compiler: a nil reply still returns null at
		/// run time.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetCaptionText (IEnterTextDialogAdapter This)
		{
			var ret = CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("captionText")), releaseHandle: false);
			// Keeps This reachable until the send has returned, so its native object cannot be
			// released while the message is in flight.
			global::System.GC.KeepAlive (This);
			return ret!;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string LabelText {
			[global::Foundation.Export ("labelText")]
			get {
				return _GetLabelText (this);
			}
		}

		/// <summary>
		/// Same pattern as _GetCaptionText with the labelText selector, including a possible null
		/// despite the non-nullable return type.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetLabelText (IEnterTextDialogAdapter This)
		{
			var ret = CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("labelText")), releaseHandle: false);
			global::System.GC.KeepAlive (This);
			return ret!;
		}

		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string OkButtonText {
			[global::Foundation.Export ("okButtonText")]
			get {
				return _GetOkButtonText (this);
			}
		}

		/// <summary>
		/// Same pattern again, with the okButtonText selector.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetOkButtonText (IEnterTextDialogAdapter This)
		{
			var ret = CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("okButtonText")), releaseHandle: false);
			global::System.GC.KeepAlive (This);
			return ret!;
		}

		// @required -(void)onCancel;
		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onCancel")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnCancel () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		/// <summary>
		/// Sends onCancel to the native object itself. The managed default OnCancel only throws
		/// You_Should_Not_Call_base_In_This_Method, so an implementer must override it and must not
		/// call that default.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnCancel (IEnterTextDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onCancel"));
			global::System.GC.KeepAlive (This);
		}

		// @required -(void)onSave;
		[global::Foundation.RequiredMember]
		[global::Foundation.Export ("onSave")]
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		void OnSave () { throw new global::Foundation.You_Should_Not_Call_base_In_This_Method (); }

		/// <summary>
		/// Sends onSave the same way. OnSave has the same throwing default and must likewise be
		/// implemented.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _OnSave (IEnterTextDialogAdapter This)
		{
			global::ApiDefinition.Messaging.void_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("onSave"));
			global::System.GC.KeepAlive (This);
		}

		/// <summary>
		/// Entered text, the only read-write member; both accessors forward to the static helpers
		/// below.
		/// </summary>
		[global::ObjCRuntime.Preserve (Conditional = true)]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.RequiredMember]
		string Text {
			[global::Foundation.Export ("text")]
			get {
				return _GetText (this);
			}

			[global::Foundation.Export ("setText:")]
			set {
				_SetText (this, value);
			}
		}

		/// <summary>
		/// Reads text like the other getters; a nil native value comes back as null despite the
		/// non-nullable string type.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static string _GetText (IEnterTextDialogAdapter This)
		{
			var ret = CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (This.Handle, global::ObjCRuntime.Selector.GetHandle ("text")), releaseHandle: false);
			global::System.GC.KeepAlive (This);
			return ret!;
		}

		/// <summary>
		/// Writes text. Null throws ArgumentNullException before any native string is made.
		/// Otherwise a native copy is created, sent with setText:, and released only after
		/// KeepAlive, so both the wrapper and the string outlive the send.
		/// </summary>
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		internal static void _SetText (IEnterTextDialogAdapter This, string value)
		{
			if (value is null)
				global::ObjCRuntime.ThrowHelper.ThrowArgumentNullException (nameof (value));

			var nsvalue = CoreFoundation.CFString.CreateNative (value);
			global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (This.Handle, global::ObjCRuntime.Selector.GetHandle ("setText:"), nsvalue);
			global::System.GC.KeepAlive (This);
			CoreFoundation.CFString.ReleaseNative (nsvalue);
		}
	}
}
