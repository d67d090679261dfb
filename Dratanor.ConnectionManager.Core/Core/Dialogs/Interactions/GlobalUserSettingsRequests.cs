namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    /// <summary>
    /// Input of the global settings dialog (the defaults for new connections).
    /// </summary>
    public class GlobalUserSettingsDialogRequest
    {
    }

    /// <summary>
    /// Answer of a dialog that is either confirmed (true) or not.
    /// </summary>
    public class DialogResultResponse
    {
        public DialogResultResponse(bool result)
        {
            Result = result;
        }

        public bool Result { get; }
    }
}
