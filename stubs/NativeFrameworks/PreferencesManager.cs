// Stands in for PreferencesManager of the native "ConnectionManagerUI" framework: the app's user
// defaults (+shared, typed getters with and without defaults, setters, removeObject:,
// synchronize). The values persist as JSON in a file: $DRATANOR_PREFERENCES_FILE when set, else
// <ApplicationData>/Dratanor/Connection Manager/Preferences.json. Keys missing there are read from the
// registered defaults the app ships beside the program (Preferences.defaults.json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using Foundation;
using ObjCRuntime;
using Preferences = Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding.PreferencesManager;

namespace NativeFrameworks
{
	/// <summary>
	/// Keeps user defaults in memory as JSON nodes, keyed by ordinal string, shared by every getter
	/// and setter under one lock. The first call to shared loads the preferences file and the
	/// registered defaults file beside the program, and hooks a save to process exit. Get and Put
	/// reload both files when the environment now names another file, and a read falls back to the
	/// registered defaults when the key is missing. Getters turn nodes into Foundation objects, or
	/// coerce scalars through TryDouble, where true is 1 and the strings YES or true count as 1.
	/// Save, called by synchronize and at exit, writes key-sorted indented JSON to a temporary
	/// file, then moves it over the target; a file that is not valid JSON is reported and read as
	/// empty.
	/// </summary>
	[NativeClass ("PreferencesManager")]
	static class PreferencesManagerStandIn
	{
		public const string FileVariable = "DRATANOR_PREFERENCES_FILE";

		static readonly object sync = new object ();
		static Preferences shared;
		static Dictionary<string, JsonNode> values;
		static Dictionary<string, JsonNode> registeredDefaults;
		static string loadedPath;

		public static string FilePath {
			get {
				var path = Environment.GetEnvironmentVariable (FileVariable);
				if (!string.IsNullOrEmpty (path))
					return path;
				return Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Dratanor", "Connection Manager", "Preferences.json");
			}
		}

		[Export ("shared")]
		static Preferences Shared ()
		{
			lock (sync) {
				if (shared is null) {
					Load ();
					shared = new Preferences ();
					AppDomain.CurrentDomain.ProcessExit += (sender, args) => Save ();
				}
				return shared;
			}
		}

		/// <summary>Reads the file (again when the file named by the environment is another one now).</summary>
		static void Load ()
		{
			loadedPath = FilePath;
			values = Read (loadedPath);
			registeredDefaults = Read (Path.Combine (AppContext.BaseDirectory, "Preferences.defaults.json"));
		}

		static Dictionary<string, JsonNode> Read (string path)
		{
			var read = new Dictionary<string, JsonNode> (StringComparer.Ordinal);
			if (!File.Exists (path))
				return read;
			try {
				if (JsonNode.Parse (File.ReadAllText (path)) is JsonObject root) {
					foreach (var entry in root)
						read [entry.Key] = entry.Value?.DeepClone ();
				}
			} catch (JsonException e) {
				Console.Error.WriteLine ($"PreferencesManager: {path} is not valid JSON ({e.Message}); starting with empty preferences.");
			}
			return read;
		}

		static bool Save ()
		{
			lock (sync) {
				if (values is null)
					return false;
				var root = new JsonObject ();
				foreach (var entry in values.OrderBy (entry => entry.Key, StringComparer.Ordinal))
					root [entry.Key] = entry.Value?.DeepClone ();
				var path = loadedPath;
				try {
					var folder = Path.GetDirectoryName (Path.GetFullPath (path));
					Directory.CreateDirectory (folder);
					var temporary = path + ".tmp";
					File.WriteAllText (temporary, root.ToJsonString (new JsonSerializerOptions { WriteIndented = true }));
					File.Move (temporary, path, true);
					return true;
				} catch (IOException e) {
					Console.Error.WriteLine ($"PreferencesManager: cannot write {path}: {e.Message}");
					return false;
				} catch (UnauthorizedAccessException e) {
					Console.Error.WriteLine ($"PreferencesManager: cannot write {path}: {e.Message}");
					return false;
				}
			}
		}

		static JsonNode Get (string key)
		{
			if (key is null)
				return null;
			lock (sync) {
				if (loadedPath != FilePath)
					Load ();
				return values.TryGetValue (key, out var value) || registeredDefaults.TryGetValue (key, out value) ? value : null;
			}
		}

		static void Put (string key, JsonNode value)
		{
			if (key is null)
				return;
			lock (sync) {
				if (loadedPath != FilePath)
					Load ();
				if (value is null)
					values.Remove (key);
				else
					values [key] = value;
			}
		}

		// ---- conversion between stored JSON and Foundation objects -------------------------------

		static NSObject ToObject (JsonNode node)
		{
			switch (node) {
			case null:
				return null;
			case JsonArray array:
				return NSArray.FromNSObjects (array.Select (ToObject).Select (item => item ?? NSNull.Null).ToArray ());
			case JsonObject obj:
				return ToDictionary (obj);
			case JsonValue value:
				switch (value.GetValueKind ()) {
				case JsonValueKind.String:
					return new NSString (value.GetValue<string> ());
				case JsonValueKind.True:
					return NSNumber.FromBoolean (true);
				case JsonValueKind.False:
					return NSNumber.FromBoolean (false);
				case JsonValueKind.Number:
					if (value.TryGetValue<long> (out var integer))
						return NSNumber.FromInt64 (integer);
					return NSNumber.FromDouble (value.GetValue<double> ());
				}
				return null;
			}
			return null;
		}

		static readonly MethodInfo setEntry = typeof (NSDictionary).GetMethod ("SetEntry", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>dictionaryForKey: answers NSDictionary&lt;NSString, NSObject&gt;; the Foundation stand-in fills it only from inside (see needs-macos.md).</summary>
		static NSDictionary<NSString, NSObject> ToDictionary (JsonObject obj)
		{
			var dictionary = new NSDictionary<NSString, NSObject> ();
			foreach (var entry in obj)
				setEntry.Invoke (dictionary, new object [] { new NSString (entry.Key), ToObject (entry.Value) ?? NSNull.Null });
			return dictionary;
		}

		static JsonNode ToNode (NSObject value)
		{
			switch (value) {
			case null:
			case NSNull:
				return null;
			case NSString text:
				return JsonValue.Create (text.ToString ());
			case NSNumber number:
				var description = number.Description;
				if (description == "0" || description == "1") {
					if (number.ToString () == description && IsBoolean (number))
						return JsonValue.Create (number.BoolValue);
				}
				if (long.TryParse (description, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer))
					return JsonValue.Create (integer);
				return JsonValue.Create (number.DoubleValue);
			case NSDictionary dictionary:
				var obj = new JsonObject ();
				foreach (var entry in dictionary)
					obj [entry.Key.ToString ()] = ToNode (entry.Value);
				return obj;
			case NSArray array:
				var list = new JsonArray ();
				foreach (var item in array)
					list.Add (ToNode (item));
				return list;
			case NSDate date:
				return JsonValue.Create (date.SecondsSinceReferenceDate);
			default:
				return JsonValue.Create (value.ToString ());
			}
		}

		static readonly FieldInfo numberValue = typeof (NSNumber).GetField ("value", BindingFlags.Instance | BindingFlags.NonPublic);

		static bool IsBoolean (NSNumber number) => numberValue?.GetValue (number) is bool;

		static string AsString (JsonNode node)
		{
			if (node is JsonValue value) {
				switch (value.GetValueKind ()) {
				case JsonValueKind.String:
					return value.GetValue<string> ();
				case JsonValueKind.Number:
					return value.ToJsonString ();
				case JsonValueKind.True:
					return "1";
				case JsonValueKind.False:
					return "0";
				}
			}
			return null;
		}

		static bool TryDouble (JsonNode node, out double result)
		{
			result = 0;
			if (node is not JsonValue value)
				return false;
			switch (value.GetValueKind ()) {
			case JsonValueKind.Number:
				result = value.GetValue<double> ();
				return true;
			case JsonValueKind.True:
				result = 1;
				return true;
			case JsonValueKind.False:
				return true;
			case JsonValueKind.String:
				var text = value.GetValue<string> ().Trim ();
				if (text.Equals ("YES", StringComparison.OrdinalIgnoreCase) || text.Equals ("true", StringComparison.OrdinalIgnoreCase)) {
					result = 1;
					return true;
				}
				return double.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
			}
			return false;
		}

		// ---- getters -----------------------------------------------------------------------------

		[Export ("objectForKey:")]
		static NSObject ObjectForKey (Preferences self, string key) => ToObject (Get (key));

		[Export ("stringForKey:")]
		static string StringForKey (Preferences self, string key) => AsString (Get (key));

		[Export ("stringForKey:defaultValue:")]
		static string StringForKey (Preferences self, string key, string defaultValue) => AsString (Get (key)) ?? defaultValue;

		[Export ("boolForKey:")]
		static bool BoolForKey (Preferences self, string key) => TryDouble (Get (key), out var value) && value != 0;

		[Export ("boolForKey:defaultValue:")]
		static bool BoolForKey (Preferences self, string key, bool defaultValue) => TryDouble (Get (key), out var value) ? value != 0 : defaultValue;

		[Export ("intForKey:")]
		static nint IntForKey (Preferences self, string key) => TryDouble (Get (key), out var value) ? (nint) (long) value : 0;

		[Export ("intForKey:defaultValue:")]
		static nint IntForKey (Preferences self, string key, nint defaultValue) => TryDouble (Get (key), out var value) ? (nint) (long) value : defaultValue;

		[Export ("floatForKey:")]
		static float FloatForKey (Preferences self, string key) => TryDouble (Get (key), out var value) ? (float) value : 0;

		[Export ("floatForKey:defaultValue:")]
		static float FloatForKey (Preferences self, string key, float defaultValue) => TryDouble (Get (key), out var value) ? (float) value : defaultValue;

		[Export ("doubleForKey:")]
		static double DoubleForKey (Preferences self, string key) => TryDouble (Get (key), out var value) ? value : 0;

		[Export ("doubleForKey:defaultValue:")]
		static double DoubleForKey (Preferences self, string key, double defaultValue) => TryDouble (Get (key), out var value) ? value : defaultValue;

		[Export ("arrayForKey:")]
		static NSArray ArrayForKey (Preferences self, string key) => Get (key) is JsonArray array ? (NSArray) ToObject (array) : null;

		[Export ("dictionaryForKey:")]
		static NSDictionary DictionaryForKey (Preferences self, string key) => Get (key) is JsonObject obj ? ToDictionary (obj) : null;

		/// <summary>No key is managed by an administrator here: there is no managed-preferences store on this system.</summary>
		[Export ("isPreferenceManagedByAdmin:")]
		static bool IsPreferenceManagedByAdmin (Preferences self, string key) => false;

		// ---- setters -----------------------------------------------------------------------------

		[Export ("set:forKey:")]
		static void Set (Preferences self, NSObject value, string key) => Put (key, ToNode (value));

		[Export ("setString:forKey:")]
		static void SetString (Preferences self, string value, string key) => Put (key, value is null ? null : JsonValue.Create (value));

		[Export ("setBool:forKey:")]
		static void SetBool (Preferences self, bool value, string key) => Put (key, JsonValue.Create (value));

		[Export ("setInt:forKey:")]
		static void SetInt (Preferences self, nint value, string key) => Put (key, JsonValue.Create ((long) value));

		[Export ("setFloat:forKey:")]
		static void SetFloat (Preferences self, float value, string key) => Put (key, JsonValue.Create ((double) value));

		[Export ("setDouble:forKey:")]
		static void SetDouble (Preferences self, double value, string key) => Put (key, JsonValue.Create (value));

		[Export ("removeObject:")]
		static void RemoveObject (Preferences self, string key) => Put (key, null);

		[Export ("synchronize")]
		static bool Synchronize (Preferences self) => Save ();
	}
}
