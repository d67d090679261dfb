using System;
using System.Diagnostics.CodeAnalysis;
using Foundation;
using AppKit;
using ObjCRuntime;
using CoreFoundation;
using CoreGraphics;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	// @protocol IPropertiesPanelAdapter
	[Protocol (Name = "IPropertiesPanelAdapter"),
	 Model]
	[BaseType (typeof(NSObject))]
	interface PropertiesPanelAdapter
	{
		// @required @property (readonly, nonatomic, strong) RepositoryEntityModel * _Nullable selectedItem;
		[Abstract]
		[NullAllowed, Export ("selectedItem", ArgumentSemantic.Strong)]
		RepositoryEntityModel SelectedItem { get; }

		// @required @property (readonly, nonatomic, strong) PropertiesInaccessibleInfo * _Nullable propertiesInaccessibleInfo;
		[Abstract]
		[NullAllowed, Export ("propertiesInaccessibleInfo", ArgumentSemantic.Strong)]
		PropertiesInaccessibleInfo PropertiesInaccessibleInfo { get; }

		// @required @property (readonly, nonatomic) BOOL canEdit;
		[Abstract]
		[Export ("canEdit")]
		bool CanEdit { get; }

		// @required @property (copy, nonatomic) void (^ _Nullable) () onDataChanged;
		[Abstract]
		[NullAllowed, Export ("onDataChanged", ArgumentSemantic.Copy)]
		Action OnDataChanged { get; set; }

		// @required -(void) edit;
		[Abstract]
		[Export ("edit")]
		void Edit ();

		// @required -(void) refresh;
		[Abstract]
		[Export ("refresh")]
		void Refresh ();

		// @required -(void) close;
		[Abstract]
		[Export ("close")]
		void Close ();

		// @required -(void) onLauncherSelected:(SecretLauncher * _Nonnull) launcher;
		[Abstract]
		[Export ("onLauncherSelected:")]
		void OnLauncherSelected (SecretLauncher launcher);

		// @required -(void) checkIn;
		[Abstract]
		[Export ("checkIn")]
		void CheckIn ();

		// @required -(void) extendCheckout;
		[Abstract]
		[Export ("extendCheckout")]
		void ExtendCheckout ();

		// @required -(NSString * _Nonnull) checkInText:(NSInteger) minutesRemaining;
		[Abstract]
		[Export ("checkInText:")]
		string CheckInText (nint minutesRemaining);
	}

	// @interface RDPCertificateDialogAdapterImpl : NSObject
	[BaseType (typeof(NSObject), Name = "_TtC19ConnectionManagerUI31RDPCertificateDialogAdapterImpl")]
	[DisableDefaultCtor]
	interface RDPCertificateDialogAdapterImpl
	{
		// from RDPCertificateDialogAdapter
		// @property (readonly, copy, nonatomic) NSString * _Nonnull fingerprint;
		[Export ("fingerprint")]
		string Fingerprint { get; }

		// from RDPCertificateDialogAdapter
		// @property (readonly, assign, nonatomic) enum CertificateDialogResult result;
		[Export ("result")]
		CertificateDialogResult Result { get; }

		// from RDPCertificateDialogAdapter
		// @property (readonly, copy, nonatomic) NSString * _Nonnull subject;
		[Export ("subject")]
		string Subject { get; }

		// from RDPCertificateDialogAdapter
		// @property (readonly, copy, nonatomic) NSString * _Nonnull issuer;
		[Export ("issuer")]
		string Issuer { get; }

		// from RDPCertificateDialogAdapter
		// @property (readonly, assign, nonatomic) BOOL changed;
		[Export ("changed")]
		bool Changed { get; }

		// from RDPCertificateDialogAdapter
		// @property (readonly, copy, nonatomic) NSString * _Nonnull serverHostname;
		[Export ("serverHostname")]
		string ServerHostname { get; }

		// from RDPCertificateDialogAdapter
		// @property (readonly, copy, nonatomic) NSString * _Nonnull commonName;
		[Export ("commonName")]
		string CommonName { get; }

		// from RDPCertificateDialogAdapter
		// @property (readonly, assign, nonatomic) BOOL hostMismatch;
		[Export ("hostMismatch")]
		bool HostMismatch { get; }

		// from RDPCertificateDialogAdapter
		// -(void) onResult:(enum CertificateDialogResult) newResult;
		[Export ("onResult:")]
		void OnResult (CertificateDialogResult newResult);
	}
}
