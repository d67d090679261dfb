/*
 * Exposes a TrainingDialogViewModel to Objective-C under the registered name
 * TrainingDialogAdapter, so native bindings can read its tag, tip text, link, title and message by
 * their exported selector names. DoNotShowMore is the only writable value, and OnConfirm sends the
 * user's confirmation to the view model.
 */
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
    [Register("TrainingDialogAdapter")]
    public class TrainingDialogAdapter : NSObject, ITrainingDialogAdapter
    {
        private readonly TrainingDialogViewModel viewModel;

        public TrainingDialogAdapter(TrainingDialogViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        [Export(nameof(Tag))]
        public string Tag => viewModel.Tag;
        
        [Export(nameof(TipText))]
        public string TipText => viewModel.TipText;

        [Export(nameof(Link))]
        public string Link => viewModel.Link;
        
        [Export(nameof(Title))]
        public string Title => viewModel.Title;
        
        [Export(nameof(Message))]
        public string Message => viewModel.Message;
        
        /// <summary>
        /// Two-way: the getter and setter both use the view model directly, with no value kept in
        /// the adapter.
        /// </summary>
        [Export(nameof(DoNotShowMore))]
        public bool DoNotShowMore
        {
            get => viewModel.DoNotShowMore;
            set => viewModel.DoNotShowMore = value;
        }

        [Export(nameof(OnConfirm))]
        public void OnConfirm()
        {
            // The null-conditional call does nothing when the view model has no confirm command.
            viewModel.ConfirmCommand?.Execute();
        }
    }
}
