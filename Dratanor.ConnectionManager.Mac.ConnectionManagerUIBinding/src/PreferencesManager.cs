using System;
using System.Diagnostics;

using Foundation;
using CoreFoundation;
using ObjCRuntime;
using CoreGraphics;
using Metal;
using PreserveAttribute = Foundation.PreserveAttribute;


namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	// @interface PreferencesManager : NSObject
	[BaseType (typeof(NSObject))]
	interface PreferencesManager {
		// -(NSString *)stringForKey:(NSString *)key;
		[Export ("stringForKey:")]
		[Preserve (Conditional = true)]
		string StringForKey (string key);

		// -(NSString *)stringForKey:(NSString *)key defaultValue:(NSString *)defaultValue;
		[Export ("stringForKey:defaultValue:")]
		[Preserve (Conditional = true)]
		string StringForKey (string key, string defaultValue);

		// -(NSArray<id> *)arrayForKey:(NSString *)key;
		[Export ("arrayForKey:")]
		[Preserve (Conditional = true)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
		NSObject[] ArrayForKey (string key);
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword

		// -(bool)boolForKey:(NSString *)key;
		[Export ("boolForKey:")]
		[Preserve (Conditional = true)]
		bool BoolForKey (string key);

		// -(bool)boolForKey:(NSString *)key defaultValue:(bool)defaultValue;
		[Export ("boolForKey:defaultValue:")]
		[Preserve (Conditional = true)]
		bool BoolForKey (string key, bool defaultValue);

		// -(NSDictionary<NSString, id> *)dictionaryForKey:(NSString *)key;
		[Export ("dictionaryForKey:")]
		[Preserve (Conditional = true)]
		NSDictionary<NSString, NSObject> DictionaryForKey (string key);

		// -(double)doubleForKey:(NSString *)key;
		[Export ("doubleForKey:")]
		[Preserve (Conditional = true)]
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
		double DoubleForKey (string key);
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword

		// -(double)doubleForKey:(NSString *)key defaultValue:(double)defaultValue;
		[Export ("doubleForKey:defaultValue:")]
		[Preserve (Conditional = true)]
		double DoubleForKey (string key, double defaultValue);

		// -(float)floatForKey:(NSString *)key;
		[Export ("floatForKey:")]
		[Preserve (Conditional = true)]
		float FloatForKey (string key);

		// -(float)floatForKey:(NSString *)key defaultValue:(float)defaultValue;
		[Export ("floatForKey:defaultValue:")]
		[Preserve (Conditional = true)]
		float FloatForKey (string key, float defaultValue);

		// -(NSInteger)intForKey:(NSString *)key;
		[Export ("intForKey:")]
		[Preserve (Conditional = true)]
		nint IntForKey (string key);

		// -(NSInteger)intForKey:(NSString *)key defaultValue:(NSInteger)defaultValue;
		[Export ("intForKey:defaultValue:")]
		[Preserve (Conditional = true)]
		nint IntForKey (string key, nint defaultValue);

		// -(bool)isPreferenceManagedByAdmin:(NSString *)key;
		[Export ("isPreferenceManagedByAdmin:")]
		[Preserve (Conditional = true)]
		bool IsPreferenceManagedByAdmin (string key);

		// -(void)removeObject:(NSString *)key;
		[Export ("removeObject:")]
		[Preserve (Conditional = true)]
		void RemoveObject (string key);

		// -(void)setBool:(bool)value forKey:(NSString *)key;
		[Export ("setBool:forKey:")]
		[Preserve (Conditional = true)]
		void SetBool (bool value, string key);

		// -(void)setDouble:(double)value forKey:(NSString *)key;
		[Export ("setDouble:forKey:")]
		[Preserve (Conditional = true)]
		void SetDouble (double value, string key);

		// -(void)setFloat:(float)value forKey:(NSString *)key;
		[Export ("setFloat:forKey:")]
		[Preserve (Conditional = true)]
		void SetFloat (float value, string key);

		// -(void)setInt:(NSInteger)value forKey:(NSString *)key;
		[Export ("setInt:forKey:")]
		[Preserve (Conditional = true)]
		void SetInt (nint value, string key);

		// -(void)setString:(NSString *)value forKey:(NSString *)key;
		[Export ("setString:forKey:")]
		[Preserve (Conditional = true)]
		void SetString (string value, string key);

		// -(void)synchronize;
		[Export ("synchronize")]
		[Preserve (Conditional = true)]
		void Synchronize ();

		// -(NSDictionary<NSString, id> *)persistentDomainForName:(NSString *)name;
		[Export ("persistentDomainForName:")]
		[Preserve (Conditional = true)]
		NSDictionary<NSString, NSObject> PersistentDomainForName (string name);

		// -(void)setPersistentDomain:(NSDictionary<NSString, id> *)domain forName:(NSString *)domainName;
		[Export ("setPersistentDomain:forName:")]
		[Preserve (Conditional = true)]
		void SetPersistentDomain (NSDictionary domain, string domainName);

		// -(id)objectForKey:(NSString *)key;
		[Export ("objectForKey:")]
		[Preserve (Conditional = true)]
		[return: NullAllowed]
		NSObject ObjectForKey (string key);

		// -(void)set:(id _Nonnull)value forKey:(NSString *)key;
		[Export ("set:forKey:")]
		[Preserve (Conditional = true)]
		void Set (NSObject value, string key);

		/// <summary>
		/// Static makes this a message to the class through the shared selector, so no instance has
		/// to be created first. NullAllowed marks the result as possibly null, so a caller must
		/// check it before using any instance member. Weak tells the generated getter not to take
		/// ownership of the returned object.
		/// </summary>
		[Static]
		[Preserve (Conditional = true)]
		[NullAllowed, Export ("shared", ArgumentSemantic.Weak)]
		PreferencesManager Shared { get; }
	}
}
