/*
 * Exposes two native Objective-C types to managed code by turning each member into a message sent
 * to the native runtime. ImagesData wraps a native object built from an NSImage and a recording
 * flag, and returns the image and two encoded data blobs through read-only properties.
 * ILauncherPromptFieldAdapter describes a native protocol with two actions and a set of field
 * properties. Each of its interface members hands off to an internal static helper that sends the
 * matching selector to the receiver's handle. Values are converted as they cross: booleans travel
 * as single bytes, strings as native string handles, and arrays as native arrays unwrapped element
 * by element.
 */
namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;

/// <summary>
/// Register ties this managed class to the native class of the same name. The true flag marks it as
/// a wrapper around an existing native class rather than one the runtime should generate, so
/// objects coming back from native code surface as ImagesData instances.
/// </summary>
[Foundation.Register("ImagesData", true)]
public class ImagesData : Foundation.NSObject, Foundation.INSObjectFactory, ObjCRuntime.INativeObject {
    /// <summary>
    /// Selector names are also kept as strings because the constructor passes the init name to
    /// InitializeHandle alongside its handle. The message sends themselves use the handle fields
    /// below.
    /// </summary>
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    private const string selBmpX = "bmp";

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    private const string selImageX = "image";

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    private const string selInitWithImage_ConvertForRecording_X = "initWithImage:convertForRecording:";

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    private const string selJpgX = "jpg";

    /// <summary>
    /// Selector handles are looked up once, when the type initialises, and reused for every send,
    /// so a property read does no name lookup per call.
    /// </summary>
    private static readonly ObjCRuntime.NativeHandle selBmpXHandle = ObjCRuntime.Selector.GetHandle("bmp");

    private static readonly ObjCRuntime.NativeHandle selImageXHandle = ObjCRuntime.Selector.GetHandle("image");

    private static readonly ObjCRuntime.NativeHandle selInitWithImage_ConvertForRecording_XHandle = ObjCRuntime.Selector.GetHandle("initWithImage:convertForRecording:");

    private static readonly ObjCRuntime.NativeHandle selJpgXHandle = ObjCRuntime.Selector.GetHandle("jpg");

    /// <summary>
    /// The cached class handle tells the base NSObject which native class this wrapper stands for.
    /// That is why the Handle the public constructor sends its init message to is an allocated
    /// ImagesData instance.
    /// </summary>
    public override ObjCRuntime.NativeHandle ClassHandle {
        get {
            return class_ptr;
        }
    }

    /// <summary>
    /// Used by subclasses that allocate and initialise the native object themselves. This
    /// constructor only records how later calls are dispatched.
    /// </summary>
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    protected ImagesData(Foundation.NSObjectFlag t) : base(t) {
        // IsDirectBinding is true only when the runtime type is declared in the binding assembly
        // itself. A subclass from another assembly gets false, and every member then sends to
        // SuperHandle through objc_msgSendSuper. This runs the native implementation instead of
        // looping back into the subclass's own registered overrides.
        IsDirectBinding = GetType().Assembly == ApiDefinition.Messaging.this_assembly;
    }

    /// <summary>
    /// Wraps an existing native object by its handle, as the runtime does when native code returns
    /// an ImagesData. No init message is sent.
    /// </summary>
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    protected internal ImagesData(ObjCRuntime.NativeHandle handle) : base(handle) {
        IsDirectBinding = GetType().Assembly == ApiDefinition.Messaging.this_assembly;
    }

    /// <summary>
    /// Designated initializer: the base flag constructor allocates, then
    /// initWithImage:convertForRecording: is sent. The handle the native init returns is adopted
    /// rather than the allocated one, since an init may return a different object.
    /// </summary>
    [Foundation.Export("initWithImage:convertForRecording:")]
    [ObjCRuntime.DesignatedInitializer]
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    public ImagesData(AppKit.NSImage image, bool convertForRecording) : base(default(Foundation.NSObjectFlag)) {
        // Only the raw handle is passed on, so the managed image must stay reachable until the
        // native init has finished. The KeepAlive at the end of the constructor ensures this.
        var arg0 = ObjCRuntime.NativeObjectExtensions.GetHandle(image);
        IsDirectBinding = GetType().Assembly == ApiDefinition.Messaging.this_assembly;
        // The native method takes a one-byte BOOL, so the flag is sent as 1 for true and 0 for
        // false; for example, convertForRecording = false sends 0.
        if (IsDirectBinding)
            InitializeHandle(ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_bool(Handle, selInitWithImage_ConvertForRecording_XHandle, arg0, (byte)(convertForRecording ? 1 : 0)), selInitWithImage_ConvertForRecording_X);
        else
            InitializeHandle(ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_bool(SuperHandle, selInitWithImage_ConvertForRecording_XHandle, arg0, (byte)(convertForRecording ? 1 : 0)), selInitWithImage_ConvertForRecording_X);
        // Without this, the collector could finalize image after arg0 was read but before the
        // native init used it, releasing the native image while the call still needed it.
        System.GC.KeepAlive(image);
    }

    /// <summary>
    /// Read-only. Each read sends bmp to the native object and wraps the returned NSData, with the
    /// same direct-or-super split as the constructor. Passing false means the wrapper does not take
    /// over a reference, which matches a getter that returns an object the caller does not own.
    /// </summary>
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    public virtual Foundation.NSData Bmp {
        [Foundation.Export("bmp", ObjCRuntime.ArgumentSemantic.Copy)]
        get {
            Foundation.NSData retval;
            // A zero handle from native code comes back from GetNSObject as null, not as an empty
            // NSData, so callers must handle null.
            if (IsDirectBinding)
                retval = ObjCRuntime.Runtime.GetNSObject<Foundation.NSData>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(Handle, selBmpXHandle), false);
            else
                retval = ObjCRuntime.Runtime.GetNSObject<Foundation.NSData>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(SuperHandle, selBmpXHandle), false);
            return retval;
        }
    }

    /// <summary>
    /// Marked Strong rather than Copy in its Export. If the returned handle already has a live
    /// managed wrapper, GetNSObject hands back that wrapper instead of creating a new one.
    /// </summary>
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    public virtual AppKit.NSImage Image {
        [Foundation.Export("image", ObjCRuntime.ArgumentSemantic.Strong)]
        get {
            AppKit.NSImage retval;
            if (IsDirectBinding)
                retval = ObjCRuntime.Runtime.GetNSObject<AppKit.NSImage>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(Handle, selImageXHandle), false);
            else
                retval = ObjCRuntime.Runtime.GetNSObject<AppKit.NSImage>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(SuperHandle, selImageXHandle), false);
            return retval;
        }
    }

    /// <summary>
    /// Follows the same path as Bmp with the jpg selector. The two properties are independent
    /// sends, so reading both makes two native calls, and nothing is cached on the managed side.
    /// </summary>
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    public virtual Foundation.NSData Jpg {
        [Foundation.Export("jpg", ObjCRuntime.ArgumentSemantic.Copy)]
        get {
            Foundation.NSData retval;
            if (IsDirectBinding)
                retval = ObjCRuntime.Runtime.GetNSObject<Foundation.NSData>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(Handle, selJpgXHandle), false);
            else
                retval = ObjCRuntime.Runtime.GetNSObject<Foundation.NSData>(ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper(SuperHandle, selJpgXHandle), false);
            return retval;
        }
    }

    /// <summary>
    /// Resolved by class name when the type initialises. ClassHandle returns it, and every instance
    /// shares this single value.
    /// </summary>
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    private static readonly ObjCRuntime.NativeHandle class_ptr = ObjCRuntime.Class.GetHandle("ImagesData");
}

// These attributes describe each protocol member to the runtime: its selector, whether it is a
// property, its type and its setter selector. All thirteen are required, and only RememberSite,
// Computer and SelectedSite have setter selectors.
[Foundation.ProtocolMember(IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnCancel", Selector = "onCancel")]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnContinue", Selector = "onContinue")]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsReadOnly", Selector = "isReadOnly", PropertyType = typeof(bool), GetterSelector = "isReadOnly", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.None)]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsMultiValueField", Selector = "isMultiValueField", PropertyType = typeof(bool), GetterSelector = "isMultiValueField", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.None)]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "IsAdSiteSelectionAllowed", Selector = "isAdSiteSelectionAllowed", PropertyType = typeof(bool), GetterSelector = "isAdSiteSelectionAllowed", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.None)]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "ComputerFieldName", Selector = "computerFieldName", PropertyType = typeof(string), GetterSelector = "computerFieldName", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.None)]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "ProxyFieldName", Selector = "proxyFieldName", PropertyType = typeof(string), GetterSelector = "proxyFieldName", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.None)]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "Computers", Selector = "computers", PropertyType = typeof(ComputerGroup[]), GetterSelector = "computers", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.Copy)]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "AdSites", Selector = "adSites", PropertyType = typeof(string[]), GetterSelector = "adSites", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.Copy)]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "RememberSiteVisible", Selector = "rememberSiteVisible", PropertyType = typeof(bool), GetterSelector = "rememberSiteVisible", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.None)]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "RememberSite", Selector = "rememberSite", PropertyType = typeof(bool), GetterSelector = "rememberSite", SetterSelector = "setRememberSite:", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.None)]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "Computer", Selector = "computer", PropertyType = typeof(string), GetterSelector = "computer", SetterSelector = "setComputer:", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.None)]
[Foundation.ProtocolMember(IsRequired = true, IsProperty = true, IsStatic = false, Name = "SelectedSite", Selector = "selectedSite", PropertyType = typeof(string), GetterSelector = "selectedSite", SetterSelector = "setSelectedSite:", ArgumentSemantic = ObjCRuntime.ArgumentSemantic.None)]
public interface ILauncherPromptFieldAdapter : ObjCRuntime.INativeObject, System.IDisposable {
    // The default body exists only so the interface compiles. An implementing class must supply
    // its own OnCancel, and reaching this body throws. Calls aimed at a native implementer go
    // through _OnCancel instead.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    [Foundation.Export("onCancel")]
    void OnCancel() {
        throw new Foundation.You_Should_Not_Call_base_In_This_Method();
    }

    // Sends onCancel straight to the receiver's native handle so the native implementation runs.
    // Unlike ImagesData, the selector handle is looked up on every call rather than cached.
    // KeepAlive keeps This from being collected during the send.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static void _OnCancel(ILauncherPromptFieldAdapter This) {
        ApiDefinition.Messaging.void_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("onCancel"));
        System.GC.KeepAlive(This);
    }

    // Same contract as OnCancel: implementers provide the body, and the default throws.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    [Foundation.Export("onContinue")]
    void OnContinue() {
        throw new Foundation.You_Should_Not_Call_base_In_This_Method();
    }

    // Mirrors _OnCancel with the onContinue selector, including the per-call selector lookup and
    // the KeepAlive after the send.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static void _OnContinue(ILauncherPromptFieldAdapter This) {
        ApiDefinition.Messaging.void_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("onContinue"));
        System.GC.KeepAlive(This);
    }

    // These attributes tell the trimmer to keep every named member. The native side reaches those
    // members only by selector, so static analysis would otherwise treat them as unused. The
    // constructor body does nothing; it only gives the attributes something to attach to.
    [System.Diagnostics.CodeAnalysis.DynamicDependency("AdSites")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("Computer")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("ComputerFieldName")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("Computers")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("IsAdSiteSelectionAllowed")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("IsMultiValueField")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("IsReadOnly")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("OnCancel()")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("OnContinue()")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("ProxyFieldName")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("RememberSite")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("RememberSiteVisible")]
    [System.Diagnostics.CodeAnalysis.DynamicDependency("SelectedSite")]
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    static ILauncherPromptFieldAdapter() {
        System.GC.KeepAlive(null);
    }

    // The default getter forwards to _GetIsReadOnly, which sends isReadOnly to This.Handle. The
    // value is therefore read from the native object each time and never stored.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    bool IsReadOnly {
        [Foundation.Export("isReadOnly")]
        get {
            bool retval = _GetIsReadOnly(this);
            return retval;
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static bool _GetIsReadOnly(ILauncherPromptFieldAdapter This) {
        // The native BOOL arrives as a byte, and any non-zero byte counts as true; for example, 1
        // gives true and 0 gives false.
        var __ret = ApiDefinition.Messaging.bool_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("isReadOnly"));
        System.GC.KeepAlive(This);
        return __ret != 0;
    }

    // Same byte-to-bool path as IsReadOnly, under the isMultiValueField selector.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    bool IsMultiValueField {
        [Foundation.Export("isMultiValueField")]
        get {
            bool retval = _GetIsMultiValueField(this);
            return retval;
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static bool _GetIsMultiValueField(ILauncherPromptFieldAdapter This) {
        var __ret = ApiDefinition.Messaging.bool_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("isMultiValueField"));
        System.GC.KeepAlive(This);
        return __ret != 0;
    }

    // Same pattern again with isAdSiteSelectionAllowed; there is no setter, so the flag can only
    // be changed on the native side.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    bool IsAdSiteSelectionAllowed {
        [Foundation.Export("isAdSiteSelectionAllowed")]
        get {
            bool retval = _GetIsAdSiteSelectionAllowed(this);
            return retval;
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static bool _GetIsAdSiteSelectionAllowed(ILauncherPromptFieldAdapter This) {
        var __ret = ApiDefinition.Messaging.bool_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("isAdSiteSelectionAllowed"));
        System.GC.KeepAlive(This);
        return __ret != 0;
    }

    // Read-only string whose default getter asks the native object each time through
    // _GetComputerFieldName.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    string ComputerFieldName {
        [Foundation.Export("computerFieldName")]
        get {
            string retval = _GetComputerFieldName(this);
            return retval;
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static string _GetComputerFieldName(ILauncherPromptFieldAdapter This) {
        // The native string is copied into a managed string. Passing false tells FromHandle not to
        // release the handle, since the getter does not transfer ownership to the caller.
        var __ret = CoreFoundation.CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("computerFieldName")), false);
        System.GC.KeepAlive(This);
        return __ret;
    }

    // Read-only string with the same conversion and ownership rule as ComputerFieldName.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    string ProxyFieldName {
        [Foundation.Export("proxyFieldName")]
        get {
            string retval = _GetProxyFieldName(this);
            return retval;
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static string _GetProxyFieldName(ILauncherPromptFieldAdapter This) {
        var __ret = CoreFoundation.CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("proxyFieldName")), false);
        System.GC.KeepAlive(This);
        return __ret;
    }

    // Read-only array. Each read builds a new managed array from whatever native array the getter
    // returns.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    ComputerGroup[] Computers {
        [Foundation.Export("computers", ObjCRuntime.ArgumentSemantic.Copy)]
        get {
            ComputerGroup[] retval = _GetComputers(this);
            return retval;
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static ComputerGroup[] _GetComputers(ILauncherPromptFieldAdapter This) {
        // ArrayFromHandle reads each element of the native array and wraps it as ComputerGroup.
        // The result is a fresh managed array, so changing it does not change the native list.
        var __ret = CoreFoundation.CFArray.ArrayFromHandle<ComputerGroup>(ApiDefinition.Messaging.NativeHandle_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("computers")), false);
        System.GC.KeepAlive(This);
        return __ret;
    }

    // Like Computers, but each element is converted to a managed string. A new array is built on
    // every read.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    string[] AdSites {
        [Foundation.Export("adSites", ObjCRuntime.ArgumentSemantic.Copy)]
        get {
            string[] retval = _GetAdSites(this);
            return retval;
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static string[] _GetAdSites(ILauncherPromptFieldAdapter This) {
        // StringArrayFromHandle converts element by element. The false flag again leaves the
        // native array's reference count alone.
        var __ret = CoreFoundation.CFArray.StringArrayFromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("adSites")), false);
        System.GC.KeepAlive(This);
        return __ret;
    }

    // Read-only flag, separate from RememberSite, which is writable. It has no setter selector in
    // the protocol attributes either.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    bool RememberSiteVisible {
        [Foundation.Export("rememberSiteVisible")]
        get {
            bool retval = _GetRememberSiteVisible(this);
            return retval;
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static bool _GetRememberSiteVisible(ILauncherPromptFieldAdapter This) {
        var __ret = ApiDefinition.Messaging.bool_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("rememberSiteVisible"));
        System.GC.KeepAlive(This);
        return __ret != 0;
    }

    // Read/write flag where both directions go through the native object. Nothing is stored on the
    // managed side, so a get after a set returns whatever the native getter reports.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    bool RememberSite {
        [Foundation.Export("rememberSite")]
        get {
            bool retval = _GetRememberSite(this);
            return retval;
        }
        [Foundation.Export("setRememberSite:")]
        set {
            _SetRememberSite(this, value);
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static bool _GetRememberSite(ILauncherPromptFieldAdapter This) {
        var __ret = ApiDefinition.Messaging.bool_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("rememberSite"));
        System.GC.KeepAlive(This);
        return __ret != 0;
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static void _SetRememberSite(ILauncherPromptFieldAdapter This, bool value) {
        // The value is narrowed to a one-byte BOOL, 1 for true and 0 for false, which matches the
        // reads above that treat any non-zero byte as true.
        ApiDefinition.Messaging.void_objc_msgSend_bool(This.Handle, ObjCRuntime.Selector.GetHandle("setRememberSite:"), (byte)(value ? 1 : 0));
        System.GC.KeepAlive(This);
    }

    // Read/write string. The setter rejects null, so a caller cannot clear the value by assigning
    // null.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    string Computer {
        [Foundation.Export("computer")]
        get {
            string retval = _GetComputer(this);
            return retval;
        }
        [Foundation.Export("setComputer:")]
        set {
            _SetComputer(this, value);
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static string _GetComputer(ILauncherPromptFieldAdapter This) {
        var __ret = CoreFoundation.CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("computer")), false);
        System.GC.KeepAlive(This);
        return __ret;
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static void _SetComputer(ILauncherPromptFieldAdapter This, string value) {
        // Null is rejected before any native string is created, so a rejected set leaves no native
        // allocation behind.
        if (value is null)
            ObjCRuntime.ThrowHelper.ThrowArgumentNullException(nameof(value));
        // CreateNative makes a native string owned by this method. It is released only after the
        // send has returned, because the native setter must receive a live string; dropping the
        // release would leak one native string per set.
        var arg0 = CoreFoundation.CFString.CreateNative(value);
        ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(This.Handle, ObjCRuntime.Selector.GetHandle("setComputer:"), arg0);
        System.GC.KeepAlive(This);
        CoreFoundation.CFString.ReleaseNative(arg0);
    }

    // Same read/write string pattern as Computer, under the selectedSite and setSelectedSite:
    // selectors.
    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    [Foundation.RequiredMember]
    string SelectedSite {
        [Foundation.Export("selectedSite")]
        get {
            string retval = _GetSelectedSite(this);
            return retval;
        }
        [Foundation.Export("setSelectedSite:")]
        set {
            _SetSelectedSite(this, value);
        }
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static string _GetSelectedSite(ILauncherPromptFieldAdapter This) {
        var __ret = CoreFoundation.CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(This.Handle, ObjCRuntime.Selector.GetHandle("selectedSite")), false);
        System.GC.KeepAlive(This);
        return __ret;
    }

    [ObjCRuntime.BindingImpl(ObjCRuntime.BindingImplOptions.Optimizable | ObjCRuntime.BindingImplOptions.GeneratedCode)]
    internal static void _SetSelectedSite(ILauncherPromptFieldAdapter This, string value) {
        // Same order as _SetComputer: reject null first, then create the native string, send it,
        // and release it afterwards.
        if (value is null)
            ObjCRuntime.ThrowHelper.ThrowArgumentNullException(nameof(value));
        var arg0 = CoreFoundation.CFString.CreateNative(value);
        ApiDefinition.Messaging.void_objc_msgSend_NativeHandle(This.Handle, ObjCRuntime.Selector.GetHandle("setSelectedSite:"), arg0);
        System.GC.KeepAlive(This);
        CoreFoundation.CFString.ReleaseNative(arg0);
    }
}
