/*
 * Drives Form1 and Program's static state through xUnit to check dates, holidays, notes, markers,
 * week moves across a year end, and the registry setting. The tests share Program's static fields,
 * the ./Years folder and one registry value, so parallel runs are turned off and each test first
 * deletes the folder. The show_week helper repeats the start-up order: set first_day, derive the
 * year and week with get_variables, load that year, then show the form, whose constructor draws
 * the week.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calendar.Tests
{
    public class CalendarTests
    {
        static readonly Color marker = Color.FromArgb(255, 79, 79);

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test and removes
        /// any year file saved earlier.
        /// </summary>
        public CalendarTests()
        {
            if (Directory.Exists("./Years"))
                Directory.Delete("./Years", true);
        }

        // As Program.Main does, with the week of the given Sunday in place of this week.
        static Form1 show_week(DateTime sunday)
        {
            // The order matters, because load is given the current_year that get_variables has
            // just derived.
            Program.first_day = sunday;
            Program.get_variables();
            Program.load(Program.current_year);
            Form1 form = new Form1();
            // Show makes the buttons visible; PerformClick does nothing on a control that cannot
            // be selected.
            form.Show();
            return form;
        }

        [Fact]
        public void week_view_shows_the_dates_and_a_holiday()
        {
            Form1 form = show_week(new DateTime(2026, 11, 22));
            Assert.Equal("Sunday\nNovember 22, 2026", form.day_button[0].Text);
            Assert.Equal("Thursday\nNovember 26, 2026", form.day_button[4].Text);
            // Column 4 is the Thursday; the holiday name goes into its first box and its third box
            // gets a holiday colour, while column 3 keeps the default.
            Assert.Equal("Thanksgiving", form.day_box[4, 0].Text);
            Assert.Equal(Color.FromArgb(159, 111, 255), form.day_box[4, 2].BackColor);
            Assert.Equal(SystemColors.Window, form.day_box[3, 0].BackColor);
            form.Close();
        }

        [Fact]
        public void notes_and_a_marker_are_kept_in_the_year_file()
        {
            // Turned off, so the marker set below stays whatever today's date is.
            Program.reset_markers_before_today = false;
            Form1 form = show_week(new DateTime(2027, 3, 7));
            form.day_box[3, 1].Text = "dentist";
            form.day_button[3].PerformClick();
            Assert.Equal(marker, form.day_button[3].BackColor);
            // Close raises FormClosed, which saves the year file.
            form.Close();
            // Emptying the arrays makes the second form's contents come only from the saved file.
            Array.Clear(Program.mark, 0, Program.mark.Length);
            Array.Clear(Program.line, 0, Program.line.Length);

            form = show_week(new DateTime(2027, 3, 7));
            Assert.Equal("dentist", form.day_box[3, 1].Text);
            Assert.Equal(marker, form.day_button[3].BackColor);
            // A second click toggles the marker off again.
            form.day_button[3].PerformClick();
            Assert.Equal(SystemColors.ButtonFace, form.day_button[3].BackColor);
            form.Close();
        }

        [Fact]
        public void next_and_previous_week_cross_into_the_next_year_and_back()
        {
            // This starts on week index 50, so one step forward reaches index 51.
            Form1 form = show_week(new DateTime(2026, 12, 20));
            form.next_week.PerformClick();
            Assert.Equal(51, Program.current_week);
            Assert.Equal("Sunday\nDecember 27, 2026", form.day_button[0].Text);
            form.day_box[2, 1].Text = "party";

            // This step moves first_day into the next year, so switch_to_new_year runs: the year
            // file is written, current_year advances, and the week restarts at 0 with that year's
            // empty lines.
            form.next_week.PerformClick();
            Assert.True(File.Exists("./Years/2026.calendar"));
            Assert.Equal(2027, Program.current_year);
            Assert.Equal(0, Program.current_week);
            Assert.Equal("Sunday\nJanuary 3, 2027", form.day_button[0].Text);
            Assert.Equal("", form.day_box[2, 1].Text);

            // Going back crosses the year end again and reads the saved file, bringing back the
            // note.
            form.previous_week.PerformClick();
            Assert.Equal(2026, Program.current_year);
            Assert.Equal(51, Program.current_week);
            Assert.Equal("party", form.day_box[2, 1].Text);
            form.Close();
        }

        [Fact]
        public void reset_markers_before_today_clears_past_markers_and_is_kept_in_the_registry()
        {
            // With the flag on, the test expects this week's markers to be cleared when drawn, so
            // the click shows no marker colour.
            Program.reset_markers_before_today = true;
            Form1 form = show_week(new DateTime(2026, 11, 1));
            form.day_button[2].PerformClick();
            Assert.NotEqual(marker, form.day_button[2].BackColor);

            // Setting Checked raises CheckedChanged, which stores 0 or 1 in the registry and
            // redraws.
            form.reset_markers.Checked = false;
            Assert.Equal(0, Registry.CurrentUser.OpenSubKey(@"Software/Brightwave Apps/Calendar").GetValue("Reset Markers Before Today"));
            form.day_button[2].PerformClick();
            Assert.Equal(marker, form.day_button[2].BackColor);

            form.reset_markers.Checked = true;
            Assert.Equal(1, Registry.CurrentUser.OpenSubKey(@"Software/Brightwave Apps/Calendar").GetValue("Reset Markers Before Today"));
            // Turning the flag back on hides the stored marker again on redraw.
            Assert.NotEqual(marker, form.day_button[2].BackColor);
            form.Close();
        }

        [Fact]
        public void floating_holidays_of_2026_fall_on_their_days()
        {
            Program.first_day = new DateTime(2026, 3, 1);
            // get_variables sets current_year, which the holiday checks read.
            Program.get_variables();
            TextBox box = new TextBox();
            var holidays = new[]
            {
                (new DateTime(2026, 1, 19), "Martin Luther King Jr. Day"),
                (new DateTime(2026, 5, 10), "Mother's Day"),
                (new DateTime(2026, 5, 25), "Memorial Day"),
                (new DateTime(2026, 6, 21), "Father's Day"),
                (new DateTime(2026, 9, 7), "Labor Day"),
                (new DateTime(2026, 10, 12), "Columbus Day"),
                (new DateTime(2026, 11, 26), "Thanksgiving"),
            };
            foreach (var (day, name) in holidays)
            {
                box.Text = "";
                // The name is the assertion message, so a failure shows which holiday missed.
                Assert.True(Calendar.test_holidays(day, 0, box), name);
                Assert.Equal(name, box.Text);
            }
            // A Thursday one week before Thanksgiving matches no holiday, and the call returns
            // false.
            Assert.False(Calendar.test_holidays(new DateTime(2026, 11, 19), 0, box));
        }

        [Fact]
        public void get_variables_counts_the_sundays_of_the_year()
        {
            Program.first_day = new DateTime(2023, 7, 2);
            Program.get_variables();
            Assert.Equal(2023, Program.current_year);
            // That year has 53 Sundays, and the given Sunday is the 27th of them, index 26.
            Assert.Equal(53, Program.number_of_weeks);
            Assert.Equal(26, Program.current_week);

            Program.first_day = new DateTime(2026, 1, 4);
            Program.get_variables();
            // The first Sunday of that year gives index 0 and 52 weeks in all.
            Assert.Equal(52, Program.number_of_weeks);
            Assert.Equal(0, Program.current_week);
        }

        [Fact]
        public void load_of_a_year_with_no_file_empties_the_lines_and_markers()
        {
            Program.first_day = new DateTime(2026, 3, 1);
            Program.get_variables();
            // Stale values in a late slot show that load resets the arrays as a whole.
            Program.mark[363] = true;
            Program.line[363, 2] = "old";
            Program.load(2026);
            Assert.False(Program.mark[363]);
            Assert.Equal("", Program.line[363, 2]);
            // With no file to read, load also sets file_version to 0.
            Assert.Equal(0, Program.file_version);
        }
    }
}
