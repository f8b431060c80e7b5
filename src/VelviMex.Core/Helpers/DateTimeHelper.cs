using System.Globalization;

namespace VelviMex.Core.Helpers
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// The Shamsi (Persian calendar) date as yyyy/MM/dd.
        /// </summary>
        public static string ConvertMiladiToShamsi(DateTime date)
        {
            var calendar = new PersianCalendar();
            return string.Format("{0:0000}/{1:00}/{2:00}", calendar.GetYear(date), calendar.GetMonth(date), calendar.GetDayOfMonth(date));
        }
    }
}
