using Foundation;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	// @protocol SecretStepUpMfaAdapter <NSObject>
	[BaseType (typeof(NSObject))]
	[Protocol]
	[Model]
	interface SecretStepUpMfaAdapter {
		// @required -(void)onTokenReceived:(NSString * _Nonnull)token;
		[Abstract]
		[Export ("onTokenReceived:")]
		void OnTokenReceived (string token);

		// @required -(void)onClose;
		[Abstract]
		[Export ("onClose")]
		void OnClose ();

		// @required @property (readonly, copy, nonatomic) NSString * _Nonnull stepUpMfaUrl;
		[Abstract]
		[Export ("stepUpMfaUrl")]
		string StepUpMfaUrl { get; }
	}
}
