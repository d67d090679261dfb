using AppKit;
using MvvmCross.Commands;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Logger;
using MvvmCross.Platforms.Mac.Views;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// View controller without interactions and copy-paste support
    /// </summary>
    /// <typeparam name="TViewModel">Corresponding View Model type</typeparam>
    public abstract class ViewController<TViewModel> : ViewController<TViewModel, DummyRequest>
        where TViewModel : ViewModelBase<DummyRequest>
    {
    }
}
