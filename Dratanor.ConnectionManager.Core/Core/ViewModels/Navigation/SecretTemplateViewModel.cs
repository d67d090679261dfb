using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    /// <summary>
    /// A secret template of a Secret Server in a template picker.
    /// </summary>
    public class SecretTemplateViewModel : MvxViewModel
    {
        private bool isChecked;

        public SecretTemplateViewModel(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; }

        public bool IsChecked
        {
            get => isChecked;
            set => SetProperty(ref isChecked, value);
        }
    }
}
