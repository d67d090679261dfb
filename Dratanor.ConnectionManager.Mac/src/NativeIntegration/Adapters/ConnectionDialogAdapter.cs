/*
 * Adapts a generic connection dialog view model to the Mac native dialog, turning step enums, auth
 * types and template lists into platform-friendly types. Most properties pass straight through to
 * the view model, and navigation calls run its Next, Back and Finish commands. Templates are
 * exposed as a snapshot array of copies that MapTemplates rebuilds whenever the view model's
 * filtered list is replaced or changes, or a toggle runs, after which the Interactor is told to
 * refresh. Changes to the step or auto-close flag notify the Interactor too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// Connection Dialog Adapter
    /// </summary>
    /// <typeparam name="T">Vault Type</typeparam>
    public class ConnectionDialogAdapter<T> : BaseConnectionDialogAdapter<ModifySecretServerDialogViewModel<T>, T>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vm">View model</param>
        public ConnectionDialogAdapter(ModifySecretServerDialogViewModel<T> vm) : base(vm)
        {
        }

        #region Overrides

        /// <inheritdoc />
        public override string Title => Localize("TextBlock_Header");

        /// <inheritdoc />
        public override VaultCreatingStep CurrentStep
        {
            // The cast converts by underlying number, so VaultCreatingStep and VaultCreatingSteps
            // must keep matching numeric values.
            get => (VaultCreatingStep) vm.CurrentStep;
            set => vm.CurrentStep = (VaultCreatingSteps) value;
        }

        /// <inheritdoc />
        public override NSNumber[] AuthTypes => (vm.AuthTypes ?? new List<SecretServerAuthType>()).Select(a => NSNumber.FromInt32((int) a)).ToArray();

        /// <inheritdoc />
        public override bool SelectAllTemplates
        {
            get => vm.SelectAllTemplates;
            set => vm.SelectAllTemplates = value;
        }

        /// <inheritdoc />
        public override string TemplateFilter
        {
            get => vm.SearchSecretTemplate;
            set => vm.SearchSecretTemplate = value;
        }

        /// <summary>
        /// Starts empty so the dialog reads an empty array, not null, before the first
        /// MapTemplates.
        /// </summary>
        private SecretTemplate[] ts = [];
        /// <inheritdoc />
        public override SecretTemplate[] FilteredTemplates
        {
            get => ts;
            protected set => ts = value;
        }

        /// <inheritdoc />
        public override void ToggleTemplate(SecretTemplate template)
        {
            // The incoming template is a snapshot copy, so the live view model item is found by
            // Id; if the filtered list is null or lacks that Id, the toggle is ignored.
            var match = vm.SecretTemplatesFiltered?.FirstOrDefault(t => t.Id == template.Id);
            if (match == null) return;

            // The check state is copied onto the live item before the command runs, so the command
            // sees the new value.
            match.IsChecked = template.IsChecked;
            vm.SelectSecretTemplateCommand.Execute(match);
            // Rebuilds the snapshot so the dialog shows whatever the command changed.
            MapTemplates();
        }

        /// <inheritdoc />
        public override void ToggleAllFilteredTemplates(bool isSelected)
        {
            // Only sets the view model flag; the snapshot is then rebuilt from the view model's
            // current items.
            vm.NeedToSelectLoadingItems = isSelected;
            MapTemplates();
        }

        /// <inheritdoc />
        public override bool ShowBackButton => true;

        /// <inheritdoc />
        public override bool CanGoNext => vm.NextCommand.CanExecute();

        /// <inheritdoc />
        public override bool CanFinish => vm.FinishCommand.CanExecute();

        /// <inheritdoc />
        public override void OnNext()
        {
            vm.NextCommand.Execute();
        }

        /// <inheritdoc />
        public override void OnBack()
        {
            vm.BackCommand.Execute();
        }

        /// <inheritdoc />
        public override void OnFinish()
        {
            vm.FinishCommand.Execute();
        }

        /// <inheritdoc />
        public override bool IsAutoCloseBrowserLogin
        {
            get => vm.IsAutoCloseBrowserLogin;
            set => vm.IsAutoCloseBrowserLogin = value;
        }

        /// <summary>
        /// VM on property changed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Properties</param>
        protected override void VmOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.VmOnPropertyChanged(sender,e);
            switch (e.PropertyName)
            {
                // Both properties fall through to a single StepUpdated call, which does nothing
                // until an Interactor is attached.
                case nameof(vm.CurrentStep):
                case nameof(vm.IsAutoCloseBrowserLogin):
                    Interactor?.StepUpdated();
                    break;
                case nameof(vm.SecretTemplatesFiltered):
                    MapTemplates();
                    // Subscribing to the new list makes later adds and removes rebuild the
                    // snapshot too; a null list maps to an empty array and gets no handler.
                    if (vm.SecretTemplatesFiltered != null)
                        vm.SecretTemplatesFiltered.CollectionChanged += (_,_) => MapTemplates();
                    break;
            }
        }

        private void MapTemplates()
        {
            // Copies only Id, Name and IsChecked into new objects, so dialog edits never touch
            // view model items directly and reach them only through ToggleTemplate.
            FilteredTemplates = (vm.SecretTemplatesFiltered ?? []).Select(t => new SecretTemplate { Id = t.Id, Name = t.Name, IsChecked = t.IsChecked }).ToArray();
            Interactor?.TemplatesUpdated();
        }

        #endregion
    }
}
