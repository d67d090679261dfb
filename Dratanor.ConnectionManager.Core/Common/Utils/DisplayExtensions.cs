using System;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.Localization;

namespace Dratanor.ConnectionManager.Common.Utils
{
    /// <summary>
    /// Texts for dates and durations in lists and panels.
    /// </summary>
    public static class DisplayExtensions
    {
        /// <summary>
        /// Short text for a grid cell: the time for today, "Yesterday HH:mm", the day for this
        /// year, else the date. DateTime.MinValue (never) gives an empty text.
        /// </summary>
        public static string Description(this DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
            {
                return string.Empty;
            }
            var local = dateTime.Kind == DateTimeKind.Utc ? dateTime.ToLocalTime() : dateTime;
            var today = DateTime.Now.Date;
            var culture = CultureInfo.CurrentCulture;
            if (local.Date == today)
            {
                return local.ToString("t", culture);
            }
            if (local.Date == today.AddDays(-1))
            {
                return "Yesterday " + local.ToString("t", culture);
            }
            if (local.Year == today.Year)
            {
                return local.ToString("MMM d", culture);
            }
            return local.ToString("d", culture);
        }

        /// <summary>
        /// Full date and time.
        /// </summary>
        public static string Tooltip(this DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
            {
                return string.Empty;
            }
            var local = dateTime.Kind == DateTimeKind.Utc ? dateTime.ToLocalTime() : dateTime;
            return local.ToString("F", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// How long ago: "Just now", "5 minutes ago", "3 hours ago", "2 days ago", else the date.
        /// </summary>
        public static string GetStringRepesantation(this DateTime dateTime)
        {
            if (dateTime == DateTime.MinValue)
            {
                return string.Empty;
            }
            var local = dateTime.Kind == DateTimeKind.Utc ? dateTime.ToLocalTime() : dateTime;
            var elapsed = DateTime.Now - local;
            if (elapsed < TimeSpan.Zero)
            {
                return local.Description();
            }
            if (elapsed.TotalMinutes < 1)
            {
                return "Just now";
            }
            if (elapsed.TotalHours < 1)
            {
                return Count((int)elapsed.TotalMinutes, "minute") + " ago";
            }
            if (elapsed.TotalDays < 1)
            {
                return Count((int)elapsed.TotalHours, "hour") + " ago";
            }
            if (elapsed.TotalDays < 7)
            {
                return Count((int)elapsed.TotalDays, "day") + " ago";
            }
            return local.ToString("d", CultureInfo.CurrentCulture);
        }

        public static string GetStringRepesantation(this DateTime? dateTime)
        {
            return dateTime.HasValue ? dateTime.Value.GetStringRepesantation() : string.Empty;
        }

        public static string Tooltip(this DateTime? dateTime)
        {
            return dateTime.HasValue ? dateTime.Value.Tooltip() : string.Empty;
        }

        /// <summary>
        /// A number of minutes as days, hours and minutes ("1 day 2 hours 5 minutes"), with the
        /// unit names from the text source (keys Text_Day, Text_Days, Text_Hour, Text_Hours,
        /// Text_Minute, Text_Minutes; English when there is no text source).
        /// </summary>
        public static string GetDayHourMinute(this int minutes, IMvxLanguageBinder textSource)
        {
            minutes = Math.Max(0, minutes);
            var days = minutes / (24 * 60);
            var hours = minutes / 60 % 24;
            var rest = minutes % 60;
            var parts = new List<string>();
            if (days > 0)
            {
                parts.Add($"{days} {Unit(textSource, days, "Day", "day")}");
            }
            if (hours > 0)
            {
                parts.Add($"{hours} {Unit(textSource, hours, "Hour", "hour")}");
            }
            if (rest > 0 || parts.Count == 0)
            {
                parts.Add($"{rest} {Unit(textSource, rest, "Minute", "minute")}");
            }
            return string.Join(" ", parts);
        }

        private static string Unit(IMvxLanguageBinder textSource, int count, string key, string english)
        {
            var textKey = "Text_" + key + (count == 1 ? string.Empty : "s");
            var text = textSource?.GetText(textKey);
            return string.IsNullOrEmpty(text) || text == textKey ? english + (count == 1 ? string.Empty : "s") : text;
        }

        private static string Count(int count, string unit)
        {
            return $"{count} {unit}{(count == 1 ? string.Empty : "s")}";
        }
    }
}
