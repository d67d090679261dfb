/*
 * Binds an Objective-C protocol with two required parameterless callbacks, dataChanged and
 * activeSessionsChanged, that conforming objects implement to receive change notifications.
 */
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;
using Foundation;
using ObjCRuntime;
using CoreFoundation;

#nullable enable

namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	/// <summary>
	/// Empty interface that stands for objects conforming to the protocol in other signatures, such
	/// as the adapter's strongly held Interactor property.
	/// </summary>
	interface ISSHGroupInteractor { }

	// @protocol ISSHGroupInteractor
	[Protocol (Name = "ISSHGroupInteractor")]
	interface SSHGroupInteractor
	{
		// @required -(void)dataChanged;
		[Abstract]
		[Export ("dataChanged")]
		void DataChanged ();

		// @required -(void)activeSessionsChanged;
		[Abstract]
		[Export ("activeSessionsChanged")]
		void ActiveSessionsChanged ();
	}
}
