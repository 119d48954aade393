/*
 * Static helpers shared by the WinForms UI and the diet model: adding a file to the shell's recent
 * documents, building random strings, widening date ranges and comparing dates by day, moving
 * list-box items, centring forms, and body-measure estimates. The metabolic rate, BMI and lean
 * body mass functions take weight in grams. They return 0 when an input is missing, and they can
 * warn through a message box owned by the main window. ProcessEntries walks a user's day entries
 * one period at a time and feeds them to a report listener. It uses CompareDates, so the time of
 * day never affects a period.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using App.Model;

namespace Core
{
    public class CommonHelpers
    {
        /// <summary>
        /// The two overloads differ only in how pv is marshalled: as a wide-character string or as
        /// a raw pointer.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern void SHAddToRecentDocs(uint uFlags,[MarshalAs(UnmanagedType.LPWStr)] string pv);
        [DllImport("shell32.dll")]
        public static extern void SHAddToRecentDocs(uint uFlags, IntPtr pv);
        
        public static void AddToRecentDocs(string path)
        {
            // The flag value 3 tells the shell that pv is a wide-character path, which matches the
            // LPWStr marshalling of the string overload.
            SHAddToRecentDocs(3, path);
        }
        
        /// <summary>
        /// One generator shared by all callers, so strings built in quick succession don't repeat a
        /// time-based seed.
        /// </summary>
        public static Random RandomSource = new Random();
        /// <summary>
        /// Every call reuses this buffer, and the result is copied out with ToString before the
        /// next call clears it.
        /// </summary>
        private static readonly System.Text.StringBuilder randomBuffer = new System.Text.StringBuilder();

        /// <summary>
        /// Each character is drawn uniformly from chars, so a character listed twice is twice as
        /// likely. A length of 0 or less gives an empty string. If length is positive, chars must
        /// not be empty, because chars[0] of an empty string throws.
        /// </summary>
        public static string RandomString(int length, string chars)
        {
            randomBuffer.Length = 0;

            for (int i = 0; i < length; i++)
            {
                int j = RandomSource.Next(chars.Length);
                randomBuffer.Append(chars[j]);
            }

            return randomBuffer.ToString();
        }

        /// <summary>
        /// Widens the range to whole weeks or whole months, keeping the time of day; any other
        /// period leaves both dates unchanged. For example, with Monday as the first day, a
        /// Wednesday-to-Wednesday range becomes the Monday before through the following Sunday.
        /// </summary>
        public static void AdjustDateRange(ref DateTime fromDate, ref DateTime toDate, AveragingPeriod type)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            DateTimeFormatInfo formatInfo = culture.DateTimeFormat;

            if (type == AveragingPeriod.Weekly)
            {
                while (fromDate.DayOfWeek != formatInfo.FirstDayOfWeek)
                    fromDate = fromDate.AddDays(-1);
                // Stepping forward one day first makes a toDate that already falls on the first
                // weekday extend to the end of its own week, rather than stay put and then drop
                // back a day.
                toDate = toDate.AddDays(1);
                while (toDate.DayOfWeek != formatInfo.FirstDayOfWeek)
                    toDate = toDate.AddDays(1);

                toDate = toDate.AddDays(-1);
            }
            else if (type == AveragingPeriod.Monthly)
            {
                // Subtracting Day - 1 moves fromDate back to day 1 of its month.
                fromDate = fromDate.AddDays(-(fromDate.Day - 1));
                toDate = toDate.AddMonths(1);
                // AddMonths clamps to the shorter month. For day 31 followed by a 28-day month, it
                // gives day 28, and subtracting 28 days lands on day 31 of toDate's own month.
                toDate = toDate.AddDays(-toDate.Day);
            }
        }

        /// <summary>
        /// Does nothing when no item is selected or the top item is selected. The check state is
        /// read before the remove because a re-inserted item comes back unchecked.
        /// </summary>
        public static void MoveCheckedItemUp(CheckedListBox lstBox)
        {
            int i = lstBox.SelectedIndex;
            if (i != -1)
            {
                bool c = lstBox.GetItemChecked(i);
                object obj = lstBox.SelectedItem;
                if (i != 0)
                {
                    lstBox.Items.RemoveAt(i);
                    lstBox.Items.Insert(i - 1, obj);
                    lstBox.SelectedIndex = i - 1;
                    lstBox.SetItemChecked(i - 1, c);
                }
            }
        }

        /// <summary>
        /// This is the mirror of MoveCheckedItemUp: it does nothing when no item is selected or the
        /// last item is selected, and it restores the check state at the new index.
        /// </summary>
        public static void MoveCheckedItemDown(CheckedListBox lstBox)
        {
            int i = lstBox.SelectedIndex;
            if (i != -1)
            {
                bool c = lstBox.GetItemChecked(i);
                object obj = lstBox.SelectedItem;
                if (i != lstBox.Items.Count - 1)
                {
                    lstBox.Items.RemoveAt(i);
                    lstBox.Items.Insert(i + 1, obj);
                    lstBox.SelectedIndex = i + 1;
                    lstBox.SetItemChecked(i + 1, c);
                }
            }
        }

        /// <summary>
        /// Swaps the selected item with the one above it and keeps it selected; it does nothing
        /// when no item is selected or the top item is selected.
        /// </summary>
        public static void MoveItemUp(ListBox lstBox)
        {
            int i = lstBox.SelectedIndex;
            if (i != -1)
            {
                object obj = lstBox.SelectedItem;
                if (i != 0)
                {
                    lstBox.Items.RemoveAt(i);
                    lstBox.Items.Insert(i - 1, obj);
                    lstBox.SelectedIndex = i - 1;
                }
            }
        }

        /// <summary>
        /// Swaps the selected item with the one below it and keeps it selected; it does nothing
        /// when no item is selected or the last item is selected.
        /// </summary>
        public static void MoveItemDown(ListBox lstBox)
        {
            int i = lstBox.SelectedIndex;
            if (i != -1)
            {
                object obj = lstBox.SelectedItem;
                if (i != lstBox.Items.Count - 1)
                {
                    lstBox.Items.RemoveAt(i);
                    lstBox.Items.Insert(i + 1, obj);
                    lstBox.SelectedIndex = i + 1;
                }
            }
        }

        public static void CenterForm(Form d)
        {
            var screen = Screen.PrimaryScreen.Bounds;

            var window = d.Bounds;

            // The primary screen's bounds start at the origin, so half of the leftover width and
            // height gives the top-left corner. Because Bounds is used and not the working area,
            // the taskbar is not taken into account.
            d.Location = new System.Drawing.Point((screen.Width - window.Width) / 2, (screen.Height - window.Height) / 2);
        }

        public static int CompareDates(DateTime d1, DateTime d2)
        {
            // Packs year, month and day as yyyymmdd, so integer order matches date order and the
            // time of day is dropped. Month 12 day 31 packs to ...1231, which is below the next
            // year's ...0101 because each year adds 10000.
            int date1 = d1.Year * 10000 + d1.Month * 100 + d1.Day;

            int date2 = d2.Year * 10000 + d2.Month * 100 + d2.Day;

            int result;

            if (date1 > date2)
                result = 1;
            else if (date1 < date2)
                result = -1;
            else
                result = 0;

            return result;
        }

        /// <summary>
        /// Weight in grams is divided by 1000, and height is in centimetres. For a male of 70000 g,
        /// 175 cm and age 30: 66 + 959 + 875 - 204 = 1696, which is then scaled by the activity
        /// factor. If age is under 18 or weight or height is not positive, it returns 0 and, when
        /// showMessageBox is set, lists every check that failed.
        /// </summary>
        public static double CalculateBmr(bool male, double weight, double height, float age, ActivityLevel activityLevel, bool showMessageBox)
        {
            double result;

            if (age >= 18 && weight > 0 && height > 0)
            {
                if (male)
                    result = (66 + 13.7*weight/1000.0 + 5*height - 6.8*age)*activityLevel.Factor;
                else
                    result = (655 + 9.6*weight/1000.0 + 1.8*height - 4.7*age)*activityLevel.Factor;
            }
            else
            {
                if (showMessageBox)
                {
                    string str = "Cannot estimate Metabolic rate:";
                    if (age < 18)
                        str += "\nAge < 18";
                    if (weight <= 0)
                        str += "\nWeight not entered";
                    if (height <= 0)
                        str += "\nHeight not entered";
                    MessageBox.Show(AppHost.MainWindow, str, "DietOrganizer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Weight in grams becomes kilograms, and height in centimetres becomes metres. For 70000 g
        /// and 175 cm: 70 / 3.0625 ≈ 22.86. It returns 0 when either value is not positive.
        /// </summary>
        public static double CalculateBmi(double weight, double height, bool showMessageBox)
        {
            double result;
            if (weight > 0 && height > 0)
                result = weight/1000.0/((height/100)*(height/100));
            else
            {
                if (showMessageBox)
                {
                    string str = "Cannot calculate BMI:";
                    if (weight <= 0)
                        str += "\nWeight not entered";
                    if (height <= 0)
                        str += "\nHeight not entered";
                    MessageBox.Show(AppHost.MainWindow, str, "DietOrganizer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Lean body mass in grams from the weight in grams and a girth in cm, by the YMCA body fat
        /// estimate; 0 when it can't be estimated, as for CalculateBmr.
        /// </summary>
        public static double CalculateLeanBodyMass(int age, double weight, double chest, bool male, bool showMessageBox)
        {
            double result;

            if (age >= 18 && weight > 0 && chest > 0)
            {
                // Dividing by the unit factors gives pounds and inches for the formula;
                // multiplying by the pound factor at the end turns the result back into grams.
                double pounds = weight / MeasurementUnit.Pound.Factor;
                double inches = chest / MeasurementUnit.Inch.Factor;
                // For a male of 180 lb with a 36 in girth: -98.42 + 149.4 - 14.76 = 36.22 lb of
                // fat, which leaves 143.78 lb of lean mass.
                double fat = male ? (-98.42 + 4.15*inches - 0.082*pounds) : (-76.76 + 4.15*inches - 0.082*pounds);
                // Clamping fat to between 0 and the total weight keeps lean mass between 0 and the
                // weight itself.
                fat = Math.Max(0.0, Math.Min(fat, pounds));
                result = (pounds - fat) * MeasurementUnit.Pound.Factor;
            }
            else
            {
                if (showMessageBox)
                {
                    string str = "Cannot estimate Lean body mass:";
                    if (age < 18)
                        str += "\nAge < 18";
                    if (weight <= 0)
                        str += "\nWeight not entered";
                    if (chest <= 0)
                        str += "\nChest not entered";
                    MessageBox.Show(AppHost.MainWindow, str, "DietOrganizer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Walks the date range one period (day, week, month, or the whole range) at a time: Sum
        /// for each day entry of the period, then LevelBreak at its first day, with isNull set when
        /// the period has no entry. Returns the number of entries summed.
        /// </summary>
        public static int ProcessEntries(UserProfile user, DateTime fromDate, DateTime toDate, AveragingPeriod type, IReportListener listener)
        {
            int count = 0;
            // Dropping the time of day makes each day step land on whole dates, which is how
            // user.Entries is looked up.
            DateTime periodStart = fromDate.Date;

            while (CompareDates(periodStart, toDate) <= 0)
            {
                DateTime periodEnd;
                // Periods are counted from fromDate and are not aligned to calendar weeks or
                // months, unless the caller first widens the range with AdjustDateRange. Any type
                // other than the three named here is treated as a single day.
                if (type == AveragingPeriod.Weekly)
                    periodEnd = periodStart.AddDays(6);
                else if (type == AveragingPeriod.Monthly)
                    periodEnd = periodStart.AddMonths(1).AddDays(-periodStart.AddMonths(1).Day);
                else if (type == AveragingPeriod.All)
                    periodEnd = toDate.Date;
                else
                    periodEnd = periodStart;
                // The last period is cut short at toDate, so a range that ends mid-week or
                // mid-month still ends exactly at toDate.
                if (CompareDates(periodEnd, toDate) > 0)
                    periodEnd = toDate.Date;

                bool found = false;
                for (DateTime day = periodStart; CompareDates(day, periodEnd) <= 0; day = day.AddDays(1))
                {
                    // A day with no entry yields null and is skipped; it is counted only as part
                    // of its period.
                    DayEntry entry = user.Entries[day];
                    if (entry != null)
                    {
                        listener.Sum(day, entry);
                        found = true;
                        count++;
                    }
                }
                // Called exactly once per period, including empty ones, so the listener sees every
                // period in order.
                listener.LevelBreak(periodStart, !found);

                periodStart = periodEnd.AddDays(1);
            }
            return count;
        }

        /// <summary>
        /// The inverse of CalculateBmi, returning grams. A BMI of 22.86 at 175 cm gives about 70000
        /// g.
        /// </summary>
        public static double CalculateWeightFromBmi(double bmi, double height)
        {
            return bmi*1000*(height/100)*(height/100);
        }
    }
}
