using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @interface SecretTemplate : NSObject
	[BaseType (typeof(NSObject))]
	interface SecretTemplate {
		// @property (nonatomic, copy) NSString * _Nonnull id;
		[Export ("id")]
		string Id { get; set; }

		// @property (nonatomic) BOOL isChecked;
		[Export ("isChecked")]
		bool IsChecked { get; set; }

		// @property (nonatomic, copy) NSString * _Nonnull name;
		[Export ("name")]
		string Name { get; set; }
	}
}
