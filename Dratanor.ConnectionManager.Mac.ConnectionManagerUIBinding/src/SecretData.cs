/*
 * Wraps the native Objective-C class registered as SecretData so managed code can read and write
 * its two native-integer properties, CheckOutMinutesRemaining and
 * RemainingTimeWarningMinuteMarker, and its string property, CheckedOutUserDisplayName. Every
 * accessor becomes one Objective-C message, sent with a selector handle cached in a static field.
 * Values are converted between nint, string and native form on the way. Each constructor sets
 * IsDirectBinding before anything else, and every accessor branches on it to choose between a
 * plain send to Handle and a send to the superclass implementation through SuperHandle. The two
 * static factory methods let the runtime build a wrapper around a native object that already
 * exists.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using Foundation;
using ObjCRuntime;
using CoreFoundation;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
    [Register ("SecretData", true)]
    public class SecretData : NSObject, INSObjectFactory
    {
        /// <summary>
        /// These selector names must match the native class's method names exactly. Getters use the
        /// bare property name, and each setter uses the "set" form ending in a colon, which marks
        /// its single argument.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        const string selCheckOutMinutesRemainingX = "checkOutMinutesRemaining";
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        const string selCheckedOutUserDisplayNameX = "checkedOutUserDisplayName";
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        const string selRemainingTimeWarningMinuteMarkerX = "remainingTimeWarningMinuteMarker";
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        const string selSetCheckOutMinutesRemaining_X = "setCheckOutMinutesRemaining:";
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        const string selSetCheckedOutUserDisplayName_X = "setCheckedOutUserDisplayName:";
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        const string selSetRemainingTimeWarningMinuteMarker_X = "setRemainingTimeWarningMinuteMarker:";

        /// <summary>
        /// Each selector is looked up once, when the type is initialized, so every property access
        /// reuses a handle instead of registering the name again on each call.
        /// </summary>
        static readonly NativeHandle selCheckOutMinutesRemainingXHandle = Selector.GetHandle (selCheckOutMinutesRemainingX);
        static readonly NativeHandle selCheckedOutUserDisplayNameXHandle = Selector.GetHandle (selCheckedOutUserDisplayNameX);
        static readonly NativeHandle selRemainingTimeWarningMinuteMarkerXHandle = Selector.GetHandle (selRemainingTimeWarningMinuteMarkerX);
        static readonly NativeHandle selSetCheckOutMinutesRemaining_XHandle = Selector.GetHandle (selSetCheckOutMinutesRemaining_X);
        static readonly NativeHandle selSetCheckedOutUserDisplayName_XHandle = Selector.GetHandle (selSetCheckedOutUserDisplayName_X);
        static readonly NativeHandle selSetRemainingTimeWarningMinuteMarker_XHandle = Selector.GetHandle (selSetRemainingTimeWarningMinuteMarker_X);

        /// <summary>
        /// Resolves the native class by name at type initialization. ClassHandle returns it, which
        /// is how the runtime pairs this managed type with that Objective-C class.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        static readonly NativeHandle class_ptr = Class.GetHandle ("SecretData");

        public override NativeHandle ClassHandle { get { return class_ptr; } }

        /// <summary>
        /// Creates a new native instance. The base constructor with NSObjectFlag.Empty leaves the
        /// object allocated but not yet initialized. The init message is then sent here, and
        /// InitializeHandle adopts the handle that init returns, because an Objective-C init may
        /// hand back a different object than the one allocated. Unlike the property selectors, the
        /// init selector is looked up on every call.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        [Export ("init")]
        public SecretData () : base (NSObjectFlag.Empty)
        {
            // This is true only when the object's runtime type is declared in the binding assembly
            // itself. A managed subclass from another assembly gets false, so its accessors
            // message the superclass implementation through SuperHandle. Messaging Handle would
            // dispatch back into the subclass's exported override, and an override that calls base
            // would loop.
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
            if (IsDirectBinding) {
                InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
            } else {
                InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
            }
        }

        /// <summary>
        /// This overload sends no init message; a subclass that uses it runs its own native
        /// initializer.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected SecretData (NSObjectFlag t) : base (t)
        {
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
        }

        /// <summary>
        /// Adopts a native object that already exists, without initializing it again. Both static
        /// factory methods go through this constructor.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        [EditorBrowsable (EditorBrowsableState.Advanced)]
        protected internal SecretData (NativeHandle handle) : base (handle)
        {
            IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
        }

        /// <summary>
        /// The value crosses as a pointer-sized native integer. The getter returns the raw result
        /// of the message and the setter passes value unchanged, so nothing on the managed side
        /// checks its range; a negative number goes through as it is.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual nint CheckOutMinutesRemaining {
            [Export ("checkOutMinutesRemaining")]
            get {
                nint ret;
                if (IsDirectBinding) {
                    ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, selCheckOutMinutesRemainingXHandle);
                } else {
                    ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, selCheckOutMinutesRemainingXHandle);
                }
                return ret;
            }
            [Export ("setCheckOutMinutesRemaining:")]
            set {
                if (IsDirectBinding) {
                    global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (this.Handle, selSetCheckOutMinutesRemaining_XHandle, value);
                } else {
                    global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, selSetCheckOutMinutesRemaining_XHandle, value);
                }
            }
        }

        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual string CheckedOutUserDisplayName {
            [Export ("checkedOutUserDisplayName")]
            get {
                string ret;
                if (IsDirectBinding) {
                    // The returned native string is copied into a managed string. Passing false
                    // tells CFString.FromHandle not to release the handle, because this getter
                    // only borrows the object that the property returned.
                    ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (this.Handle, selCheckedOutUserDisplayNameXHandle), false);
                } else {
                    ret = CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper (this.SuperHandle, selCheckedOutUserDisplayNameXHandle), false);
                }
                return ret;
            }
            [Export ("setCheckedOutUserDisplayName:")]
            set {
                // Null is rejected before any native string is created, so the setter throws
                // ArgumentNullException and the native property keeps its previous value.
                if (value is null)
                    ThrowHelper.ThrowArgumentNullException (nameof (value));
                // A temporary native string exists only for this send and is released right after
                // it. If the native side keeps the value, it must retain or copy it, because this
                // reference is gone once ReleaseNative runs.
                NativeHandle nsvalue = CFString.CreateNative (value);
                if (IsDirectBinding) {
                    global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, selSetCheckedOutUserDisplayName_XHandle, nsvalue);
                } else {
                    global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, selSetCheckedOutUserDisplayName_XHandle, nsvalue);
                }
                CFString.ReleaseNative (nsvalue);
            }
        }

        /// <summary>
        /// Uses the same pattern as CheckOutMinutesRemaining, with its own selectors. The two
        /// values are stored independently, and nothing here relates one to the other.
        /// </summary>
        [BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
        public virtual nint RemainingTimeWarningMinuteMarker {
            [Export ("remainingTimeWarningMinuteMarker")]
            get {
                nint ret;
                if (IsDirectBinding) {
                    ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, selRemainingTimeWarningMinuteMarkerXHandle);
                } else {
                    ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, selRemainingTimeWarningMinuteMarkerXHandle);
                }
                return ret;
            }
            [Export ("setRemainingTimeWarningMinuteMarker:")]
            set {
                if (IsDirectBinding) {
                    global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr (this.Handle, selSetRemainingTimeWarningMinuteMarker_XHandle, value);
                } else {
                    global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, selSetRemainingTimeWarningMinuteMarker_XHandle, value);
                }
            }
        }

        /// <summary>
        /// Lets the runtime build a managed wrapper for an existing native handle through a plain
        /// static call on the INSObjectFactory type, rather than by searching for a constructor.
        /// </summary>
        public static NSObject _Xamarin_ConstructNSObject (NativeHandle nativeHandle)
        {
            return new SecretData (nativeHandle);
        }

        /// <summary>
        /// When owns is true, the caller passes a reference it already holds. The new wrapper keeps
        /// its own reference, so one release hands the caller's reference over and keeps the count
        /// balanced.
        /// </summary>
        public static INativeObject _Xamarin_ConstructINativeObject (NativeHandle nativeHandle, bool owns)
        {
            SecretData obj = new SecretData (nativeHandle);
            if (obj is not null && owns)
                Runtime.TryReleaseINativeObject (obj);
            return obj;
        }
    }
}
