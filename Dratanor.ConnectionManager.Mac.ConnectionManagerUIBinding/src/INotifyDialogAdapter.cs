/*
 * Declares the protocol a native dialog adapter object must satisfy: three required action
 * messages and ten required read-only properties, one bool and nine strings. The default interface
 * bodies throw, so an implementing class has to supply its own exported members. The internal
 * static helpers send the matching selector to an adapter's Handle and are the path for reaching a
 * native implementation. The string helpers convert the returned handle with CFString.FromHandle.
 * Every helper keeps the adapter alive until its send finishes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Foundation;
using ObjCRuntime;
using CoreGraphics;
using CoreFoundation;
using AppKit;
using ApiDefinition;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    // These attributes give the native selector of each member; note that showInfo and tag are
    // lower-case while the other properties start upper-case, so a native implementation must
    // answer to exactly these names.
    [ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnCancel", Selector = "onCancel")]
    [ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnConfirm", Selector = "onConfirm")]
    [ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "OnAlternate", Selector = "onAlternate")]
    [ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ShowInfo", Selector = "showInfo", PropertyType = typeof (bool), GetterSelector = "showInfo", ArgumentSemantic = ArgumentSemantic.None)]
    [ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Tag", Selector = "tag", PropertyType = typeof (string), GetterSelector = "tag", ArgumentSemantic = ArgumentSemantic.None)]
    [ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Info", Selector = "Info", PropertyType = typeof (string), GetterSelector = "Info", ArgumentSemantic = ArgumentSemantic.None)]
    [ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Title", Selector = "Title", PropertyType = typeof (string), GetterSelector = "Title", ArgumentSemantic = ArgumentSemantic.None)]
    [ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "Message", Selector = "Message", PropertyType = typeof (string), GetterSelector = "Message", ArgumentSemantic = ArgumentSemantic.None)]
    [ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "LinkURL", Selector = "LinkURL", PropertyType = typeof (string), GetterSelector = "LinkURL", ArgumentSemantic = ArgumentSemantic.None)]
    [ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "LinkTitle", Selector = "LinkTitle", PropertyType = typeof (string), GetterSelector = "LinkTitle", ArgumentSemantic = ArgumentSemantic.None)]
    [ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "CancelButtonName", Selector = "CancelButtonName", PropertyType = typeof (string), GetterSelector = "CancelButtonName", ArgumentSemantic = ArgumentSemantic.None)]
    [ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "ConfirmButtonName", Selector = "ConfirmButtonName", PropertyType = typeof (string), GetterSelector = "ConfirmButtonName", ArgumentSemantic = ArgumentSemantic.None)]
    [ProtocolMember (IsRequired = true, IsProperty = true, IsStatic = false, Name = "AlternateButtonName", Selector = "AlternateButtonName", PropertyType = typeof (string), GetterSelector = "AlternateButtonName", ArgumentSemantic = ArgumentSemantic.None)]
    public interface INotifyDialogAdapter : INativeObject, IDisposable
    {
        // Calling this default body always throws; an implementer must provide its own OnCancel
        // and must not call base.
        [RequiredMember]
        [Export ("onCancel")]
        [BindingImpl (BindingImplOptions.Optimizable)]
        public void OnCancel ()
        {
            throw new You_Should_Not_Call_base_In_This_Method ();
        }

        // Sends onCancel with no arguments to the adapter's native object; unlike the cached
        // fields in NativeViewProvider, the selector is looked up again on every call.
        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static void _OnCancel (INotifyDialogAdapter This)
        {
            Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("onCancel"));
            // Keeps This reachable until the send returns, so its native object cannot be released
            // while the message is in flight.
            GC.KeepAlive (This);
        }

        [RequiredMember]
        [Export ("onConfirm")]
        [BindingImpl (BindingImplOptions.Optimizable)]
        public void OnConfirm ()
        {
            // Throws like OnCancel; implementers supply the real handler.
            throw new You_Should_Not_Call_base_In_This_Method ();
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static void _OnConfirm (INotifyDialogAdapter This)
        {
            // Same uncached send-then-keep-alive pattern as _OnCancel, for onConfirm.
            Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("onConfirm"));
            GC.KeepAlive (This);
        }

        [RequiredMember]
        [Export ("onAlternate")]
        [BindingImpl (BindingImplOptions.Optimizable)]
        public void OnAlternate ()
        {
            // Throws like OnCancel; implementers supply the real handler.
            throw new You_Should_Not_Call_base_In_This_Method ();
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static void _OnAlternate (INotifyDialogAdapter This)
        {
            // Same pattern again, sending onAlternate.
            Messaging.void_objc_msgSend (This.Handle, Selector.GetHandle ("onAlternate"));
            GC.KeepAlive (This);
        }

        // These attributes keep every listed member from being trimmed away, since the runtime
        // reaches them by selector rather than through visible calls.
        [DynamicDependency ("AlternateButtonName")]
        [DynamicDependency ("CancelButtonName")]
        [DynamicDependency ("ConfirmButtonName")]
        [DynamicDependency ("Info")]
        [DynamicDependency ("LinkTitle")]
        [DynamicDependency ("LinkURL")]
        [DynamicDependency ("Message")]
        [DynamicDependency ("OnAlternate()")]
        [DynamicDependency ("OnCancel()")]
        [DynamicDependency ("OnConfirm()")]
        [DynamicDependency ("ShowInfo")]
        [DynamicDependency ("Tag")]
        [DynamicDependency ("Title")]
        [BindingImpl (BindingImplOptions.Optimizable)]
        static INotifyDialogAdapter ()
        {
            // The call does nothing; the static constructor only serves as the place the
            // attributes above are attached.
            GC.KeepAlive (null);
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [RequiredMember]
        public bool ShowInfo {
            [Export ("showInfo")]
            get {
                // Delegates to the static helper so the same send logic serves any object
                // implementing the interface.
                return _GetShowInfo (this);
            }
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static bool _GetShowInfo (INotifyDialogAdapter This)
        {
            // The native BOOL comes back as a number and any nonzero value counts as true, for
            // example 1 gives true and 0 gives false.
            var ret = Messaging.bool_objc_msgSend (This.Handle, Selector.GetHandle ("showInfo"));
            GC.KeepAlive (This);
            return ret != 0;
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [RequiredMember]
        public string Tag {
            [Export ("tag")]
            get {
                // Reads through _GetTag, which uses the lower-case selector tag.
                return _GetTag (this);
            }
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static string _GetTag (INotifyDialogAdapter This)
        {
            // Passing false means the returned handle is not released here, since this call does
            // not own it; a nil handle yields null.
            var ret = CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("tag")), false);
            GC.KeepAlive (This);
            return ret;
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [RequiredMember]
        public string Info {
            [Export ("Info")]
            get {
                // Reads through _GetInfo, which sends the upper-case selector Info.
                return _GetInfo (this);
            }
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static string _GetInfo (INotifyDialogAdapter This)
        {
            // Same non-owning string conversion as _GetTag; null comes back when the native side
            // returns nil.
            var ret = CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("Info")), false);
            GC.KeepAlive (This);
            return ret;
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [RequiredMember]
        public string Title {
            [Export ("Title")]
            get {
                // Reads through _GetTitle.
                return _GetTitle (this);
            }
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static string _GetTitle (INotifyDialogAdapter This)
        {
            // Sends Title and converts the result without taking ownership, like the other string
            // getters.
            var ret = CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("Title")), false);
            GC.KeepAlive (This);
            return ret;
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [RequiredMember]
        public string Message {
            [Export ("Message")]
            get {
                // Reads through _GetMessage.
                return _GetMessage (this);
            }
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static string _GetMessage (INotifyDialogAdapter This)
        {
            // Same non-owning conversion, using the Message selector.
            var ret = CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("Message")), false);
            GC.KeepAlive (This);
            return ret;
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [RequiredMember]
        public string LinkURL {
            [Export ("LinkURL")]
            get {
                // Reads through _GetLinkURL; the value is handed back as a plain string, not
                // parsed as a URL.
                return _GetLinkURL (this);
            }
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static string _GetLinkURL (INotifyDialogAdapter This)
        {
            // Sends LinkURL and returns the string unchecked, so an empty or malformed value
            // passes straight through.
            var ret = CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("LinkURL")), false);
            GC.KeepAlive (This);
            return ret;
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [RequiredMember]
        public string LinkTitle {
            [Export ("LinkTitle")]
            get {
                // Reads through _GetLinkTitle.
                return _GetLinkTitle (this);
            }
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static string _GetLinkTitle (INotifyDialogAdapter This)
        {
            // Same non-owning conversion, using the LinkTitle selector.
            var ret = CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("LinkTitle")), false);
            GC.KeepAlive (This);
            return ret;
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [RequiredMember]
        public string CancelButtonName {
            [Export ("CancelButtonName")]
            get {
                // Reads through _GetCancelButtonName.
                return _GetCancelButtonName (this);
            }
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static string _GetCancelButtonName (INotifyDialogAdapter This)
        {
            // Sends CancelButtonName; like the other string getters, it returns null if the native
            // side gives nil.
            var ret = CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("CancelButtonName")), false);
            GC.KeepAlive (This);
            return ret;
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [RequiredMember]
        public string ConfirmButtonName {
            [Export ("ConfirmButtonName")]
            get {
                // Reads through _GetConfirmButtonName.
                return _GetConfirmButtonName (this);
            }
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static string _GetConfirmButtonName (INotifyDialogAdapter This)
        {
            // Same pattern, using the ConfirmButtonName selector.
            var ret = CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("ConfirmButtonName")), false);
            GC.KeepAlive (This);
            return ret;
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        [RequiredMember]
        public string AlternateButtonName {
            [Export ("AlternateButtonName")]
            get {
                // Reads through _GetAlternateButtonName.
                return _GetAlternateButtonName (this);
            }
        }

        [BindingImpl (BindingImplOptions.Optimizable)]
        internal static string _GetAlternateButtonName (INotifyDialogAdapter This)
        {
            // Same pattern, using the AlternateButtonName selector; the selector is looked up on
            // every read.
            var ret = CFString.FromHandle (Messaging.NativeHandle_objc_msgSend (This.Handle, Selector.GetHandle ("AlternateButtonName")), false);
            GC.KeepAlive (This);
            return ret;
        }
    }
}
