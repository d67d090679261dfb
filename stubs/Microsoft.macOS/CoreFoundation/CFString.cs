// Stands in for CoreFoundation.CFString and CoreFoundation.CFArray of Apple's platform assembly:
// turning managed strings and arrays into handles of the runtime stand-in and back.
using System;
using System.Linq;
using Foundation;
using ObjCRuntime;

namespace CoreFoundation
{
    public class CFString
    {
        /// <summary>A handle to a new NSString holding the text (Zero for null).</summary>
        public static NativeHandle CreateNative (string value) => value is null ? NativeHandle.Zero : new NSString (value).Handle;

        /// <summary>Strings stay in the handle table, so a callee that kept the handle still reads it.</summary>
        public static void ReleaseNative (NativeHandle handle)
        {
        }

        public static string FromHandle (NativeHandle handle) => Runtime.GetNSObject (handle)?.ToString ();

        public static string FromHandle (NativeHandle handle, bool releaseHandle) => FromHandle (handle);
    }

    public class CFArray
    {
        public static T [] ArrayFromHandle<T> (NativeHandle handle) where T : class, INativeObject => NSArray.ArrayFromHandle<T> (handle);

        public static T [] ArrayFromHandle<T> (NativeHandle handle, bool releaseHandle) where T : class, INativeObject => NSArray.ArrayFromHandle<T> (handle);

        public static string [] StringArrayFromHandle (NativeHandle handle) => NSArray.StringArrayFromHandle (handle);

        public static string [] StringArrayFromHandle (NativeHandle handle, bool releaseHandle) => NSArray.StringArrayFromHandle (handle);
    }
}
