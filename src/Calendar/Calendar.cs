/*
 * Formats dates as "Month Day, Year" text and colors one calendar day's button and three text
 * boxes by that day's status. update_colors finds the day as Program.first_day plus number and its
 * flag at Program.mark[current_week * 7 + number], so Program's week and marker state must be set
 * before each call. Today wins over a marker, and a marker wins over a holiday. test_holidays both
 * reports a match and writes the holiday name into the given text box. switch_to_new_year saves,
 * then calls get_variables and load for Program.current_year, in that order.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Calendar
{
    class Calendar
    {
        public static string convert_to_string(System.DateTime moment)
        {
            string result = "";
            // DateTime.Month is always 1 to 12, so one case always matches; the day is not
            // zero-padded, e.g. 5 March 2024 gives "March 5, 2024".
            switch (moment.Month)
            {
                case 1:
                    result += "January ";
                    break;
                case 2:
                    result += "February ";
                    break;
                case 3:
                    result += "March ";
                    break;
                case 4:
                    result += "April ";
                    break;
                case 5:
                    result += "May ";
                    break;
                case 6:
                    result += "June ";
                    break;
                case 7:
                    result += "July ";
                    break;
                case 8:
                    result += "August ";
                    break;
                case 9:
                    result += "September ";
                    break;
                case 10:
                    result += "October ";
                    break;
                case 11:
                    result += "November ";
                    break;
                case 12:
                    result += "December ";
                    break;
            }
            result += moment.Day.ToString();
            result += ", ";
            result += moment.Year.ToString();

            return result;
        }

        public static void update_colors(int number, Button button, TextBox textbox1, TextBox textbox2, TextBox textbox3)
        {
            // Flags are stored seven per week, so week 2, day 3 reads index 2 * 7 + 3 = 17.
            int shift = Program.current_week * 7;
            Color newColor = Color.Empty;

            if(Program.reset_markers_before_today)
            {
                // Because <= is used, this also clears today's flag, and it runs before the color
                // choice, so a cleared past day falls through to the holiday or default color.
                if(Program.first_day.AddDays(number) <= DateTime.Today)
                    Program.mark[shift + number] = false;
            }

            // The else-if chain means test_holidays runs only for days that are neither today nor
            // marked, so only those get a holiday name written into textbox1.
            if (Program.first_day.AddDays(number) == DateTime.Today)
            {
                newColor = Color.FromArgb(63, 255, 63);
            }
            else if (Program.mark[shift + number])
            {
                newColor = Color.FromArgb(255, 79, 79);
            }
            else if (test_holidays(Program.first_day.AddDays(number), shift + number, textbox1))
            {
                newColor = Color.FromArgb(159, 111, 255);
            }

            // Color.Empty means no rule matched.
            if (newColor != Color.Empty)
            {
                button.BackColor = newColor;
                textbox1.BackColor = newColor;
                textbox2.BackColor = newColor;
                textbox3.BackColor = newColor;
            }
            else
            {
                // Every control is reset to the system defaults, so a cell that was colored on an
                // earlier call loses that color.
                button.BackColor = System.Drawing.SystemColors.ButtonFace;
                textbox1.BackColor = System.Drawing.SystemColors.Window;
                textbox2.BackColor = System.Drawing.SystemColors.Window;
                textbox3.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        public static void switch_to_new_year()
        {
            // Saving comes first, so Program's current state is written before get_variables and
            // load run.
            Program.save();
            Program.get_variables();
            Program.load(Program.current_year);
        }

        public static bool test_holidays(DateTime the_day, int the_number, TextBox the_box)
        {
            // The checks are independent ifs, so if several matched, the last name written stays
            // in the box. When nothing matches, the box text is left as it was.
            bool result = false;
            if(the_day.Month == 10 && the_day.Day == 31)
            {
                the_box.Text = "Holloween";
                result = true;
            }
            if(the_day.Month == 12 && the_day.Day == 25)
            {
                the_box.Text = "Christmas";
                result = true;
            }
            if (the_day.Month == 2 && the_day.Day == 14)
            {
                the_box.Text = "Valentine's Day";
                result = true;
            }
            if (the_day.Month == 11 && the_day.Day == 11)
            {
                the_box.Text = "Veterans Day";
                result = true;
            }
            if (the_day.Month == 4 && the_day.Day == 1)
            {
                the_box.Text = "April Fool's Day";
                result = true;
            }
            if (the_day.Month == 4 && the_day.Day == 22)
            {
                the_box.Text = "Earth Day";
                result = true;
            }
            if (the_day.Month == 7 && the_day.Day == 4)
            {
                the_box.Text = "Independance Day";
                result = true;
            }
            if (the_day.Month == 1 && the_day.Day == 1)
            {
                the_box.Text = "New Year's Day";
                result = true;
            }
            // Floating holidays compare against Program.holiday_reference entries shifted by whole
            // weeks. Equals compares the full DateTime value, so any time-of-day part must match
            // too.
            if (the_day.Equals(Program.holiday_reference[10, 4].AddDays(21)))
            {
                the_box.Text = "Thanksgiving";
                result = true;
            }
            if(the_day.Equals(Program.holiday_reference[8, 1]))
            {
                the_box.Text = "Labor Day";
                result = true;
            }
            // Memorial Day uses its own Program field rather than a holiday_reference entry.
            if (the_day.Equals(Program.memorial_day))
            {
                the_box.Text = "Memorial Day";
                result = true;
            }
            if (the_day.Equals(Program.holiday_reference[4, 0].AddDays(7)))
            {
                the_box.Text = "Mother's Day";
                result = true;
            }
            if (the_day.Equals(Program.holiday_reference[5, 0].AddDays(14)))
            {
                the_box.Text = "Father's Day";
                result = true;
            }
            if (the_day.Equals(Program.holiday_reference[9, 1].AddDays(7)))
            {
                the_box.Text = "Columbus Day";
                result = true;
            }
            if (the_day.Equals(Program.holiday_reference[0, 1].AddDays(14)))
            {
                the_box.Text = "Martin Luther King Jr. Day";
                result = true;
            }

            return result;
        }
    }
}
