namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    /// <summary>
    /// A configured Secret Server: its address and the user signed in to it.
    /// </summary>
    public class SecretServerRepositoryViewModel : RepositoryViewModel
    {
        private string userName;

        public SecretServerRepositoryViewModel(string id, string name, string url) : base(id, name, false)
        {
            Url = url;
            IsLocked = true;
        }

        public string Url { get; }

        public string UserName
        {
            get => userName;
            set => SetProperty(ref userName, value);
        }
    }
}
