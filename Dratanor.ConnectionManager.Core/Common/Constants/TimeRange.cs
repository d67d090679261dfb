namespace Dratanor.ConnectionManager.Common.Constants
{
    /// <summary>
    /// Quick picks of an access request period; the order matches the dialog's pop-up list.
    /// </summary>
    public enum TimeRange
    {
        QuickPick = 0,
        ThirtyMinutes = 1,
        OneHour = 2,
        FourHours = 3,
        EightHours = 4,
        EndOfDay = 5,
        TwentyFourHours = 6,
        EndOfNextDay = 7,
        OneWeek = 8,
        OneMonth = 9,
        EndOfDayLocal = 10,
        EndOfNextDayLocal = 11
    }
}
