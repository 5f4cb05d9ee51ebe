// Stand-in for Android.App.DatePickerDialog of Mono.Android: a dialog to pick a date. The date
// shown (as its message, yyyy-MM-dd) starts at the one given; UpdateDate changes it, as the user
// does; the positive button ("OK") calls the handler with it, the negative one ("Cancel")
// cancels. Months count from 0, as in Java.
using System;
using System.Globalization;
using Android.Content;

namespace Android.App
{
    public class DatePickerDialog : AlertDialog
    {
        private int _year;
        private int _monthOfYear;
        private int _dayOfMonth;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context)
        {
            UpdateDate(year, monthOfYear, dayOfMonth);
            SetButton((int)DialogButtonType.Positive, "OK", (sender, e) =>
            {
                if (callBack != null)
                    callBack(this, new DateSetEventArgs(_year, _monthOfYear, _dayOfMonth));
            });
            SetButton((int)DialogButtonType.Negative, "Cancel", (sender, e) => Cancel());
        }

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            _year = year;
            _monthOfYear = month;
            _dayOfMonth = dayOfMonth;
            SetMessage(new DateTime(year, month + 1, dayOfMonth).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; private set; }

            public int MonthOfYear { get; private set; }

            public int DayOfMonth { get; private set; }

            public DateTime Date
            {
                get { return new DateTime(Year, MonthOfYear + 1, DayOfMonth); }
            }
        }
    }
}
