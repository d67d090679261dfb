/*
 * A managed proxy for the native dialog interactor. Each of its three methods sends a bare
 * selector to the object in Handle, with no arguments and no result.
 */
using ObjCRuntime;
using Foundation;
using CoreFoundation;
using Messaging = ApiDefinition.Messaging;
namespace Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
{
	public sealed class ConnectionDialogInteractorWrapper : BaseWrapper, IConnectionDialogInteractor
	{
		[Preserve(Conditional = true)]
		public ConnectionDialogInteractorWrapper(NativeHandle handle, bool owns) : base (handle, owns)
		{
		}

		// -(void)stepUpdated;
		[Export("stepUpdated")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void StepUpdated()
		{
			// Only sends the notification. Whatever handles it runs on the native side.
			Messaging.void_objc_msgSend(Handle, Selector.GetHandle("stepUpdated"));
		}

		// -(void)errorsUpdated;
		[Export("errorsUpdated")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void ErrorsUpdated()
		{
			Messaging.void_objc_msgSend(Handle, Selector.GetHandle("errorsUpdated"));
		}

		// -(void)templatesUpdated;
		[Export("templatesUpdated")]
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public void TemplatesUpdated()
		{
			Messaging.void_objc_msgSend(Handle, Selector.GetHandle("templatesUpdated"));
		}
	}
} // Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding
