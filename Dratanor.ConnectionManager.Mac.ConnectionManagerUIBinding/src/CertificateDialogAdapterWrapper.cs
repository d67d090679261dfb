/*
 * Lets managed code read a native certificate-confirmation adapter and report the user's choice
 * back to it, through ICertificateDialogAdapter. Each property sends one Objective-C message to
 * the wrapped handle. Certificate details such as hostname, subject, issuer and fingerprint come
 * back as NSString handles turned into managed strings. The two flags come back as a byte compared
 * with zero, and Result comes back as a native integer cast to CertificateDialogResult. OnResult
 * sends the chosen value the other way, and nothing is cached, so every read reflects the native
 * object's current state.
 */
using System;
using CoreFoundation;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    internal sealed unsafe class CertificateDialogAdapterWrapper : BaseWrapper, ICertificateDialogAdapter
    {
        /// <summary>
        /// Only stores the handle, so no message reaches the native object until a member is used.
        /// </summary>
        [Preserve(Conditional = true)]
        public CertificateDialogAdapterWrapper(NativeHandle handle, bool owns) : base(handle, owns)
        {
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("onResult:")]
        public void OnResult(CertificateDialogResult result)
        {
            // The enum is widened through long to nint before sending. For example,
            // AcceptTemporarily goes out as the native integer 2 and Cancel as 0.
            ApiDefinition.Messaging.void_objc_msgSend_IntPtr(this.Handle, Selector.GetHandle("onResult:"), (nint)(long)(result));
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("serverHostname")]
        public string ServerHostname
        {
            get
            {
                // Each string getter below repeats this conversion with its own selector, which
                // must match its Export name.
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("serverHostname")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("commonName")]
        public string CommonName
        {
            get
            {
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("commonName")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("subject")]
        public string Subject
        {
            get
            {
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("subject")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("issuer")]
        public string Issuer
        {
            get
            {
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("issuer")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("fingerprint")]
        public string Fingerprint
        {
            get
            {
                return CFString.FromHandle(ApiDefinition.Messaging.NativeHandle_objc_msgSend(this.Handle, Selector.GetHandle("fingerprint")));
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("hostMismatch")]
        public bool HostMismatch
        {
            get
            {
                // The native BOOL arrives as a byte, and any nonzero value counts as true, not
                // only 1.
                return ApiDefinition.Messaging.bool_objc_msgSend(this.Handle, Selector.GetHandle("hostMismatch")) != 0;
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("changed")]
        public bool Changed
        {
            get
            {
                return ApiDefinition.Messaging.bool_objc_msgSend(this.Handle, Selector.GetHandle("changed")) != 0;
            }
        }

        [BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [Export("result")]
        public CertificateDialogResult Result
        {
            get
            {
                // Mirrors OnResult by narrowing the native integer through long. The cast to the
                // enum has no range check, so a native value outside 0 to 2 yields an unnamed
                // CertificateDialogResult rather than an error.
                return (CertificateDialogResult)(long)ApiDefinition.Messaging.IntPtr_objc_msgSend(this.Handle, Selector.GetHandle("result"));
            }
        }

        /// <summary>
        /// Wraps an existing native handle in a new instance, passing owns straight through to
        /// BaseWrapper.
        /// </summary>
        public static INativeObject _Xamarin_ConstructINativeObject(NativeHandle nativeHandle, bool owns)
        {
            return new CertificateDialogAdapterWrapper(nativeHandle, owns);
        }
    }
}
