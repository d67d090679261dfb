// Generated-style counterpart of the native class PreferencesManager, which the binding generator input PreferencesManager.cs only describes
// (that file is left out of the build). Same form as the generated classes beside it.

#nullable enable

using System;
using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	[global::Foundation.Register ("PreferencesManager", true)]
	public unsafe partial class PreferencesManager : global::Foundation.NSObject {
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		static readonly global::ObjCRuntime.NativeHandle class_ptr = global::ObjCRuntime.Class.GetHandle ("PreferencesManager");

		public override global::ObjCRuntime.NativeHandle ClassHandle { get { return class_ptr; } }

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		[global::Foundation.Export ("init")]
		public PreferencesManager () : base (global::Foundation.NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
			if (IsDirectBinding) {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("init")), "init");
			}
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected PreferencesManager (global::Foundation.NSObjectFlag t) : base (t)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		protected internal PreferencesManager (global::ObjCRuntime.NativeHandle handle) : base (handle)
		{
			IsDirectBinding = GetType ().Assembly == global::ApiDefinition.Messaging.this_assembly;
		}

		[global::Foundation.Export ("stringForKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string StringForKey (string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			string ret;
			if (IsDirectBinding) {
				ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("stringForKey:"), nskey), releaseHandle: false)!;
			} else {
				ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("stringForKey:"), nskey), releaseHandle: false)!;
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("stringForKey:defaultValue:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual string StringForKey (string key, string defaultValue)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			var nsdefaultValue = global::CoreFoundation.CFString.CreateNative (defaultValue);
			string ret;
			if (IsDirectBinding) {
				ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("stringForKey:defaultValue:"), nskey, nsdefaultValue), releaseHandle: false)!;
			} else {
				ret = global::CoreFoundation.CFString.FromHandle (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("stringForKey:defaultValue:"), nskey, nsdefaultValue), releaseHandle: false)!;
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			global::CoreFoundation.CFString.ReleaseNative (nsdefaultValue);
			return ret;
		}

		[global::Foundation.Export ("arrayForKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSObject [] ArrayForKey (string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			global::Foundation.NSObject [] ret;
			if (IsDirectBinding) {
				ret = global::CoreFoundation.CFArray.ArrayFromHandle<global::Foundation.NSObject> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("arrayForKey:"), nskey), false)!;
			} else {
				ret = global::CoreFoundation.CFArray.ArrayFromHandle<global::Foundation.NSObject> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("arrayForKey:"), nskey), false)!;
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("boolForKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool BoolForKey (string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			bool ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.bool_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("boolForKey:"), nskey) != 0;
			} else {
				ret = global::ApiDefinition.Messaging.bool_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("boolForKey:"), nskey) != 0;
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("boolForKey:defaultValue:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool BoolForKey (string key, bool defaultValue)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			bool ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.bool_objc_msgSend_NativeHandle_bool (this.Handle, global::ObjCRuntime.Selector.GetHandle ("boolForKey:defaultValue:"), nskey, defaultValue ? (byte) 1 : (byte) 0) != 0;
			} else {
				ret = global::ApiDefinition.Messaging.bool_objc_msgSendSuper_NativeHandle_bool (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("boolForKey:defaultValue:"), nskey, defaultValue ? (byte) 1 : (byte) 0) != 0;
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("dictionaryForKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSDictionary<NSString,NSObject> DictionaryForKey (string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			global::Foundation.NSDictionary<NSString,NSObject> ret;
			if (IsDirectBinding) {
				ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary<NSString,NSObject>> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("dictionaryForKey:"), nskey), false)!;
			} else {
				ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary<NSString,NSObject>> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("dictionaryForKey:"), nskey), false)!;
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("doubleForKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual double DoubleForKey (string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			double ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.Double_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("doubleForKey:"), nskey);
			} else {
				ret = global::ApiDefinition.Messaging.Double_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("doubleForKey:"), nskey);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("doubleForKey:defaultValue:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual double DoubleForKey (string key, double defaultValue)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			double ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.Double_objc_msgSend_NativeHandle_Double (this.Handle, global::ObjCRuntime.Selector.GetHandle ("doubleForKey:defaultValue:"), nskey, defaultValue);
			} else {
				ret = global::ApiDefinition.Messaging.Double_objc_msgSendSuper_NativeHandle_Double (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("doubleForKey:defaultValue:"), nskey, defaultValue);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("floatForKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual float FloatForKey (string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			float ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.float_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("floatForKey:"), nskey);
			} else {
				ret = global::ApiDefinition.Messaging.float_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("floatForKey:"), nskey);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("floatForKey:defaultValue:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual float FloatForKey (string key, float defaultValue)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			float ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.float_objc_msgSend_NativeHandle_float (this.Handle, global::ObjCRuntime.Selector.GetHandle ("floatForKey:defaultValue:"), nskey, defaultValue);
			} else {
				ret = global::ApiDefinition.Messaging.float_objc_msgSendSuper_NativeHandle_float (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("floatForKey:defaultValue:"), nskey, defaultValue);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("intForKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual nint IntForKey (string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			nint ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("intForKey:"), nskey);
			} else {
				ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("intForKey:"), nskey);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("intForKey:defaultValue:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual nint IntForKey (string key, nint defaultValue)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			nint ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSend_NativeHandle_IntPtr (this.Handle, global::ObjCRuntime.Selector.GetHandle ("intForKey:defaultValue:"), nskey, defaultValue);
			} else {
				ret = global::ApiDefinition.Messaging.IntPtr_objc_msgSendSuper_NativeHandle_IntPtr (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("intForKey:defaultValue:"), nskey, defaultValue);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("isPreferenceManagedByAdmin:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool IsPreferenceManagedByAdmin (string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			bool ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.bool_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("isPreferenceManagedByAdmin:"), nskey) != 0;
			} else {
				ret = global::ApiDefinition.Messaging.bool_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("isPreferenceManagedByAdmin:"), nskey) != 0;
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("removeObject:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void RemoveObject (string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("removeObject:"), nskey);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("removeObject:"), nskey);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
		}

		[global::Foundation.Export ("setBool:forKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SetBool (bool value, string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_bool_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setBool:forKey:"), value ? (byte) 1 : (byte) 0, nskey);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_bool_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setBool:forKey:"), value ? (byte) 1 : (byte) 0, nskey);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
		}

		[global::Foundation.Export ("setDouble:forKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SetDouble (double value, string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_Double_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setDouble:forKey:"), value, nskey);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_Double_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setDouble:forKey:"), value, nskey);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
		}

		[global::Foundation.Export ("setFloat:forKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SetFloat (float value, string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_float_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setFloat:forKey:"), value, nskey);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_float_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setFloat:forKey:"), value, nskey);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
		}

		[global::Foundation.Export ("setInt:forKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SetInt (nint value, string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_IntPtr_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setInt:forKey:"), value, nskey);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_IntPtr_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setInt:forKey:"), value, nskey);
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
		}

		[global::Foundation.Export ("setString:forKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SetString (string value, string key)
		{
			var nsvalue = global::CoreFoundation.CFString.CreateNative (value);
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setString:forKey:"), nsvalue, nskey);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setString:forKey:"), nsvalue, nskey);
			}
			global::CoreFoundation.CFString.ReleaseNative (nsvalue);
			global::CoreFoundation.CFString.ReleaseNative (nskey);
		}

		[global::Foundation.Export ("persistentDomainForName:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSDictionary<NSString,NSObject> PersistentDomainForName (string name)
		{
			var nsname = global::CoreFoundation.CFString.CreateNative (name);
			global::Foundation.NSDictionary<NSString,NSObject> ret;
			if (IsDirectBinding) {
				ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary<NSString,NSObject>> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("persistentDomainForName:"), nsname), false)!;
			} else {
				ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSDictionary<NSString,NSObject>> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("persistentDomainForName:"), nsname), false)!;
			}
			global::CoreFoundation.CFString.ReleaseNative (nsname);
			return ret;
		}

		[global::Foundation.Export ("setPersistentDomain:forName:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void SetPersistentDomain (global::Foundation.NSDictionary domain, string domainName)
		{
			var nsdomainName = global::CoreFoundation.CFString.CreateNative (domainName);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("setPersistentDomain:forName:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (domain), nsdomainName);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("setPersistentDomain:forName:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (domain), nsdomainName);
			}
			global::System.GC.KeepAlive (domain);
			global::CoreFoundation.CFString.ReleaseNative (nsdomainName);
		}

		[global::Foundation.Export ("objectForKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual global::Foundation.NSObject ObjectForKey (string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			global::Foundation.NSObject ret;
			if (IsDirectBinding) {
				ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSObject> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("objectForKey:"), nskey), false)!;
			} else {
				ret = global::ObjCRuntime.Runtime.GetNSObject<global::Foundation.NSObject> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSendSuper_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("objectForKey:"), nskey), false)!;
			}
			global::CoreFoundation.CFString.ReleaseNative (nskey);
			return ret;
		}

		[global::Foundation.Export ("set:forKey:")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual void Set (global::Foundation.NSObject value, string key)
		{
			var nskey = global::CoreFoundation.CFString.CreateNative (key);
			if (IsDirectBinding) {
				global::ApiDefinition.Messaging.void_objc_msgSend_NativeHandle_NativeHandle (this.Handle, global::ObjCRuntime.Selector.GetHandle ("set:forKey:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (value), nskey);
			} else {
				global::ApiDefinition.Messaging.void_objc_msgSendSuper_NativeHandle_NativeHandle (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("set:forKey:"), global::ObjCRuntime.NativeObjectExtensions.GetHandle (value), nskey);
			}
			global::System.GC.KeepAlive (value);
			global::CoreFoundation.CFString.ReleaseNative (nskey);
		}

		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public static PreferencesManager Shared {
			[global::Foundation.Export ("shared")]
			get {
				PreferencesManager ret = global::ObjCRuntime.Runtime.GetNSObject<PreferencesManager> (global::ApiDefinition.Messaging.NativeHandle_objc_msgSend (class_ptr, global::ObjCRuntime.Selector.GetHandle ("shared")), false)!;
				return ret;
			}
		}

		[global::Foundation.Export ("synchronize")]
		[global::ObjCRuntime.BindingImpl (global::ObjCRuntime.BindingImplOptions.GeneratedCode | global::ObjCRuntime.BindingImplOptions.Optimizable)]
		public virtual bool Synchronize ()
		{
			bool ret;
			if (IsDirectBinding) {
				ret = global::ApiDefinition.Messaging.bool_objc_msgSend (this.Handle, global::ObjCRuntime.Selector.GetHandle ("synchronize")) != 0;
			} else {
				ret = global::ApiDefinition.Messaging.bool_objc_msgSendSuper (this.SuperHandle, global::ObjCRuntime.Selector.GetHandle ("synchronize")) != 0;
			}
			return ret;
		}
	}
}
