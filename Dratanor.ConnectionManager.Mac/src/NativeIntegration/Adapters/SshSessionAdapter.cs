/*
 * Holds an SshSessionViewModel for native code; the constructor stores the view model before
 * calling MapData, so that method can read it.
 */
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Foundation;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
    public class SshSessionAdapter : NSObject
    {
        private readonly SshSessionViewModel viewModel;

        public SshSessionAdapter(SshSessionViewModel viewModel)
        {
            this.viewModel = viewModel;
            MapData();
        }

        private void MapData()
        {

        }

        private void RecreateSessionInteractionOnRequested(object sender, MvvmCross.Base.MvxValueEventArgs<SshSecret> e)
        {

        }
    }
}
