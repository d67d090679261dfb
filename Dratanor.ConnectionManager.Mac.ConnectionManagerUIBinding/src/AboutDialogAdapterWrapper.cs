/*
 * Exposes a native about-dialog adapter object to managed code through IAboutDialogAdapter. The
 * wrapper keeps only the native handle given to its constructor. Each member sends one Objective-C
 * message to that handle, naming the selector by string, and returns whatever the native side
 * answers at that moment. Nothing is cached, so repeated reads can differ. The string properties
 * turn the returned NSString handle into a managed string with CFString.FromHandle, while OnCancel
 * sends a notification and reads nothing back.
 */
using System;
using CoreFoundation;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    internal sealed unsafe class AboutDialogAdapterWrapper : BaseWrapper, IAboutDialogAdapter
    {
        /// <summary>
        /// The conditional Preserve keeps this constructor through linking whenever the class
        /// itself is kept. The owns flag goes to BaseWrapper, which uses it to decide whether the
        /// wrapper holds its own reference to the native object.
        /// </summary>
        [Preserve(Conditional = true)]
        public AboutDialogAdapterWrapper(NativeHandle handle, bool owns) : base(handle, owns)
        {
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("onCancel")]
        public void OnCancel()
        {
            // No value comes back. The selector string must match the Export name exactly, as it
            // must in every member below.
            ApiDefinition.Messaging.void_objc_msgSend(this.Handle, Selector.GetHandle("onCancel"));
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("appName")]
        public string AppName
        {
            get
            {
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("appName")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("version")]
        public string Version
        {
            get
            {
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("version")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("copyright")]
        public string Copyright
        {
            get
            {
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("copyright")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("eula")]
        public string Eula
        {
            get
            {
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("eula")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("userGuide")]
        public string UserGuide
        {
            get
            {
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("userGuide")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("releaseNotes")]
        public string ReleaseNotes
        {
            get
            {
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("releaseNotes")));
            }
        }

        /// <summary>
        /// Static factory that wraps an existing native handle in a new instance. It passes owns
        /// straight through, so ownership is decided by the caller exactly as with the constructor.
        /// </summary>
        public static INativeObject _Xamarin_ConstructINativeObject(NativeHandle nativeHandle, bool owns)
        {
            return new AboutDialogAdapterWrapper(nativeHandle, owns);
        }
    }
}
