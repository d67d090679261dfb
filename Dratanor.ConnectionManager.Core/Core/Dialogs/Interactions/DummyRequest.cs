namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    /// <summary>
    /// Request of a view model that is navigated to without a parameter.
    /// </summary>
    public class DummyRequest
    {
    }
}
