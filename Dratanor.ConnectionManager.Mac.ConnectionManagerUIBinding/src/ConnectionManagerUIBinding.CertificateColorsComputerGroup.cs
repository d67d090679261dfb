/*
 * Declares Objective-C binding definitions, from which the binding generator builds C# wrappers
 * for native classes: a certificate dialog protocol, two data classes and a group of computers
 * that must be given a name and a list when created.
 */
using ObjCRuntime;
using Foundation;
using AppKit;
using Security;
using SystemConfiguration;
using CoreAnimation;
using CoreLocation;
using CoreFoundation;
using CoreGraphics;
using CoreImage;
using CoreMedia;
using CoreText;
using CoreVideo;
using Metal;
using UniformTypeIdentifiers;

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding {
	/// <summary>
	/// Adopters must implement every [Abstract] member: OnResult takes the dialog outcome, and the
	/// read-only properties supply certificate details.
	/// </summary>
	[Protocol]
	[BaseType (typeof(NSObject))]
	interface CertificateDialogAdapter {

		[Abstract]
		[Export ("onResult:")]
		void OnResult (CertificateDialogResult result);

		[Abstract]
		[Export ("serverHostname")]
		string ServerHostname { get; }

		[Abstract]
		[Export ("commonName")]
		string CommonName { get; }

		[Abstract]
		[Export ("subject")]
		string Subject { get; }

		[Abstract]
		[Export ("issuer")]
		string Issuer { get; }

		[Abstract]
		[Export ("fingerprint")]
		string Fingerprint { get; }

		[Abstract]
		[Export ("hostMismatch")]
		bool HostMismatch { get; }

		[Abstract]
		[Export ("changed")]
		bool Changed { get; }

		[Abstract]
		[Export ("result")]
		CertificateDialogResult Result { get; }
	}

	[BaseType (typeof(NSObject))]
	interface CheckedOutByOtherUserInfo {

		[Export ("name")]
		string Name { get; set; }

		[Export ("message")]
		string Message { get; set; }

		[Export ("title")]
		string Title { get; set; }
	}

	/// <summary>
	/// Exports nothing, so only NSObject's inherited members are reachable.
	/// </summary>
	[BaseType (typeof(NSObject))]
	interface Colors {
	}

	/// <summary>
	/// With the default constructor disabled, instances come only from initWithName:computers:.
	/// </summary>
	[BaseType (typeof(NSObject))]
	[DisableDefaultCtor]
	interface ComputerGroup {

		[Export ("initWithName:computers:")]
		[DesignatedInitializer]
		NativeHandle Constructor (string name, string[] computers);

		[Export ("name")]
		string Name { get; set; }

		/// <summary>
		/// Bound with copy semantics on assignment.
		/// </summary>
		[Export ("computers", ArgumentSemantic.Copy)]
		string[] Computers { get; set; }
	}
}
