/*
 * Exposes a launcher prompt dialog's view model to native Mac UI code through
 * ILauncherPromptFieldAdapter. Flags and labels pass straight through, setters write user edits
 * back, and cancel or continue run the view model's commands. Computers reshapes the flat computer
 * list into named groups. The adapter keeps no state besides the view model reference.
 */
using System.Linq;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
    public class LauncherPromptFieldAdapter : NSObject, ILauncherPromptFieldAdapter
    {
        /// <summary>
        /// Every member reads or writes through this reference, so edits on either side are seen by
        /// the other at once.
        /// </summary>
        private readonly LauncherPromptFieldValueDialogViewModel viewModel;

        public LauncherPromptFieldAdapter(LauncherPromptFieldValueDialogViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public bool IsReadOnly => viewModel.IsReadOnly;
        public bool IsMultiValueField => viewModel.IsMultiValueField;
        public bool IsAdSiteSelectionAllowed => viewModel.IsAdSiteSelectionAllowed;

        public void OnSiteSelected(string siteName)
        {
            // Has the same effect as setting SelectedSite.
            viewModel.SelectedADSite = siteName;
        }

        public void OnCancel()
        {
            viewModel.CancelCommand.Execute();
        }

        public void OnContinue()
        {
            viewModel.ConnectCommand.Execute();
        }

        public string ComputerFieldName => viewModel.FieldName;

        public ComputerGroup[] Computers
        {
            get
            {
                // The comparison with true also catches a null view model or list, where Any
                // yields null; callers get an empty array rather than null.
                if (viewModel?.Computers?.Any() != true)
                {
                    return new ComputerGroup[0];
                }

                var result = new System.Collections.Generic.List<ComputerGroup>();

                // First get computers that are not categories.
                var ungrouped = new ComputerGroup(
                    "",
                    viewModel.Computers
                        .Where(c => !c.IsCategory)
                        .Select(c => c.Name)
                        .ToArray());

                // The empty-named group is added only when it has names. For entries A and
                // category B with children x and y, the result is ("", [A]) then ("B", [x, y]).
                if (ungrouped.Computers.Any())
                {
                    result.Add(ungrouped);
                }

                // Now parse grouped computers with the category tag applied.
                result.AddRange(viewModel.Computers
                    .Where(c => c.IsCategory)
                    .Select(c => new ComputerGroup(
                        c.Name,
                        c.ChildValues
                            .Select(cv => cv.Name)
                            .ToArray()))
                    .ToArray());

                return result.ToArray();
            }
        }

        /// <summary>
        /// The label comes from the text source by key rather than from the view model's field
        /// name.
        /// </summary>
        public string ProxyFieldName => viewModel.TextSource.GetText("TextBlock_ProxySite");

        /// <summary>
        /// Returns an empty array when the view model or its site list is null.
        /// </summary>
        public string[] AdSites => viewModel?.ADSiteNames?.ToArray() ?? new string[0];

        public bool RememberSiteVisible => viewModel.RememberSiteVisible;

        public bool RememberSite
        {
            get => viewModel.RememberSiteValue;
            set => viewModel.RememberSiteValue = value;
        }

        public string Computer
        {
            get => viewModel.ComputerName;
            set => viewModel.ComputerName = value;
        }

        public string SelectedSite
        {
            get => viewModel.SelectedADSite;
            set => viewModel.SelectedADSite = value;
        }
    }
}
