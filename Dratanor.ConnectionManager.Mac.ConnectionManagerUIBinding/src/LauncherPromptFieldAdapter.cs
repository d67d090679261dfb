using ObjCRuntime;
using Foundation;
using CoreFoundation;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @interface LauncherPromptFieldAdapter : NSObject
	[Protocol]
	[BaseType(typeof(NSObject))]
	interface LauncherPromptFieldAdapter {
		// @property (readonly, nonatomic) _Bool isReadOnly;
		[Abstract]
		[Export ("isReadOnly")]
		bool IsReadOnly { get; }

		// @property (readonly, nonatomic) _Bool isMultiValueField;
		[Abstract]
		[Export ("isMultiValueField")]
		bool IsMultiValueField { get; }

		// @property (readonly, nonatomic) _Bool isAdSiteSelectionAllowed;
		[Abstract]
		[Export ("isAdSiteSelectionAllowed")]
		bool IsAdSiteSelectionAllowed { get; }

		// @property (readonly, copy, nonatomic) NSString * computerFieldName;
		[Abstract]
		[Export ("computerFieldName")]
		string ComputerFieldName { get; }

		// @property (readonly, copy, nonatomic) NSString * proxyFieldName;
		[Abstract]
		[Export ("proxyFieldName")]
		string ProxyFieldName { get; }

		// @property (readonly, copy, nonatomic) NSArray * computers;
		[Abstract]
		[Export ("computers", ArgumentSemantic.Copy)]
		ComputerGroup[] Computers { get; }

		// @property (readonly, copy, nonatomic) NSArray * adSites;
		[Abstract]
		[Export ("adSites", ArgumentSemantic.Copy)]
		string[] AdSites { get; }

		// @property (readonly, nonatomic) _Bool rememberSiteVisible;
		[Abstract]
		[Export ("rememberSiteVisible")]
		bool RememberSiteVisible { get; }

		// @property (nonatomic) _Bool rememberSite;
		[Abstract]
		[Export ("rememberSite")]
		bool RememberSite { get; set; }

		// @property (copy, nonatomic) NSString * computer;
		[Abstract]
		[Export ("computer")]
		string Computer { get; set; }

		// @property (copy, nonatomic) NSString * selectedSite;
		[Abstract]
		[Export ("selectedSite")]
		string SelectedSite { get; set; }

		// -(void)onCancel;
		[Abstract]
		[Export ("onCancel")]
		void OnCancel ();

		// -(void)onContinue;
		[Abstract]
		[Export ("onContinue")]
		void OnContinue ();
	}
}
