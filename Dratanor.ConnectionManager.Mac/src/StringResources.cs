namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// Texts shared by several dialogs, named by the keys of the dialogs' text tables (a dialog
    /// passes the name to its own table, which holds the text in the current language).
    /// </summary>
    public static class StringResources
    {
        public const string Button_Create = "Create";

        public const string Button_Save = "Save";
    }
}
