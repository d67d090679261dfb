namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// A scroll view's document view that updates itself once scrolling has settled.
    /// </summary>
    public interface IScrollingView
    {
        void Scrolling();
    }
}
