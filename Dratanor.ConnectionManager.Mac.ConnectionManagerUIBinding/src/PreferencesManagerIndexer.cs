/*
 * Adds a string-keyed indexer that reads through ObjectForKey and writes through Set.
 */
using Foundation;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	public partial class PreferencesManager
	{
		public NSObject this [string key] {
			get {
				var value = ObjectForKey (key);
				// A stored NSNull is returned as null.
				if (!(value is NSNull))
					return value;
				return null;
			}
			set {
				Set (value, key);
			}
		}
	}
}
