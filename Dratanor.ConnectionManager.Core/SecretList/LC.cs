/*
 * Holds only string constants, one per localized text, grouped by the prefix of each name
 * (Button_, GridMenuItem_, Hint_); the class has no behavior.
 */
namespace SecretList
{
    /// <summary>
    /// Localization keys of the secrets list (the explorer grid, its panel and context menu). Each
    /// value is its own name, which is the key of the text in the pane's text table
    /// (ExplorerViewModel, FavoritesViewModel, SharedSecretsViewModel).
    /// </summary>
    public static class LC
    {
        /// <summary>
        /// nameof makes each value equal to the constant's own identifier. Renaming a constant
        /// therefore also changes its key, and the matching entry in any text table must be renamed
        /// with it.
        /// </summary>
        public const string Button_RefreshAll = nameof(Button_RefreshAll);
        public const string Button_CustomizeTable = nameof(Button_CustomizeTable);
        /// <summary>
        /// Because these are const fields, their values are copied into callers at compile time, so
        /// an assembly built against an older value keeps using it until it is rebuilt.
        /// </summary>
        public const string GridMenuItem_Connect = nameof(GridMenuItem_Connect);
        public const string GridMenuItem_Copy = nameof(GridMenuItem_Copy);
        public const string GridMenuItem_CreateGroup = nameof(GridMenuItem_CreateGroup);
        public const string GridMenuItem_CreateNewFolder = nameof(GridMenuItem_CreateNewFolder);
        public const string GridMenuItem_CreateNewSecret = nameof(GridMenuItem_CreateNewSecret);
        public const string GridMenuItem_Cut = nameof(GridMenuItem_Cut);
        public const string GridMenuItem_Delete = nameof(GridMenuItem_Delete);
        public const string GridMenuItem_Edit = nameof(GridMenuItem_Edit);
        public const string GridMenuItem_Export = nameof(GridMenuItem_Export);
        public const string GridMenuItem_Favorite = nameof(GridMenuItem_Favorite);
        public const string GridMenuItem_Import = nameof(GridMenuItem_Import);
        public const string GridMenuItem_ImportFromCsv = nameof(GridMenuItem_ImportFromCsv);
        public const string GridMenuItem_ImportFromDevolutions = nameof(GridMenuItem_ImportFromDevolutions);
        public const string GridMenuItem_ImportFromJson = nameof(GridMenuItem_ImportFromJson);
        public const string GridMenuItem_ImportFromRdcMan = nameof(GridMenuItem_ImportFromRdcMan);
        public const string GridMenuItem_ImportFromRdp = nameof(GridMenuItem_ImportFromRdp);
        /// <summary>
        /// LaunchConnection and LaunchConnections are separate keys, so the singular and plural
        /// texts can differ.
        /// </summary>
        public const string GridMenuItem_LaunchConnection = nameof(GridMenuItem_LaunchConnection);
        public const string GridMenuItem_LaunchConnections = nameof(GridMenuItem_LaunchConnections);
        public const string GridMenuItem_NewConnection = nameof(GridMenuItem_NewConnection);
        public const string GridMenuItem_Paste = nameof(GridMenuItem_Paste);
        public const string GridMenuItem_RDP = nameof(GridMenuItem_RDP);
        public const string GridMenuItem_SSH = nameof(GridMenuItem_SSH);
        public const string GridMenuItem_Unfavorite = nameof(GridMenuItem_Unfavorite);
        /// <summary>
        /// Hint_Text is the only key outside the Button_ and GridMenuItem_ groups.
        /// </summary>
        public const string Hint_Text = nameof(Hint_Text);
    }
}
