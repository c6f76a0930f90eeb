/*
 * Shows one week as seven columns, each a day button above three text boxes, and keeps them in
 * step with Program's shared arrays, where a day's slot is current_week * 7 plus its column.
 * Clicks toggle markers, typing stores text, the week buttons move Program.first_day by seven days
 * and redraw, the checkbox persists its state in the registry, and closing the form calls
 * Program.save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Calendar
{
	class Form1 : Form
	{
		public Button[] day_button = new Button[7];
		public TextBox[,] day_box = new TextBox[7, 3];
		public Button previous_week = new Button();
		public Button next_week = new Button();
		public CheckBox reset_markers = new CheckBox();

		public Form1()
		{
			this.Text = "Calendar";
			// Seven columns 150 pixels apart from x = 10 need 7 * 150 + 10 = 1060 pixels of width.
			this.ClientSize = new Size(7 * 150 + 10, 180);
			for (int number = 0; number < 7; number++)
			{
				// A per-iteration copy, because a for loop shares one counter; without it every
				// handler would read 7 and index past the arrays.
				int day = number;
				this.day_button[day] = new Button();
				this.day_button[day].SetBounds(10 + day * 150, 10, 140, 40);
				this.day_button[day].Click += (sender, e) =>
				{
					// Slot of the shown day; for example, week 2, column 3 is 2 * 7 + 3 = 17.
					Program.mark[Program.current_week * 7 + day] = !Program.mark[Program.current_week * 7 + day];
					Calendar.update_colors(day, this.day_button[day], this.day_box[day, 0], this.day_box[day, 1], this.day_box[day, 2]);
				};
				this.Controls.Add(this.day_button[day]);
				for (int row = 0; row < 3; row++)
				{
					int box_row = row;
					this.day_box[day, row] = new TextBox();
					this.day_box[day, row].SetBounds(10 + day * 150, 55 + row * 25, 140, 20);
					// Assigning Text in show_week also raises this handler, which writes the
					// loaded text back into the same slot.
					this.day_box[day, row].TextChanged += (sender, e) =>
						Program.line[Program.current_week * 7 + day, box_row] = this.day_box[day, box_row].Text;
					this.Controls.Add(this.day_box[day, row]);
				}
			}
			this.previous_week.Text = "< Previous Week";
			this.previous_week.SetBounds(10, 140, 140, 30);
			this.previous_week.Click += (sender, e) => this.move_week(-1);
			this.next_week.Text = "Next Week >";
			// 7 * 150 - 140 = 910 is the left edge of the last column, so this button lines up
			// under it.
			this.next_week.SetBounds(7 * 150 - 140, 140, 140, 30);
			this.next_week.Click += (sender, e) => this.move_week(1);
			this.reset_markers.Text = "Reset Markers Before Today";
			this.reset_markers.SetBounds(460, 140, 200, 30);
			this.reset_markers.Checked = Program.reset_markers_before_today;
			this.reset_markers.CheckedChanged += (sender, e) =>
			{
				Program.reset_markers_before_today = this.reset_markers.Checked;
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software/Brightwave Apps/Calendar"))
					key.SetValue("Reset Markers Before Today", this.reset_markers.Checked ? 1 : 0);
				// Redraws so the colours follow the new setting at once.
				this.show_week();
			};
			this.Controls.AddRange(new Control[] { this.previous_week, this.next_week, this.reset_markers });
			this.FormClosed += (sender, e) => Program.save();
			this.show_week();
		}

		void move_week(int step)
		{
			Program.first_day = Program.first_day.AddDays(step * 7);
			// A week counts as part of its Sunday's year, so crossing a year end goes to
			// switch_to_new_year instead of changing the week index.
			if (Program.first_day.Year != Program.current_year)
				Calendar.switch_to_new_year();
			else
				Program.current_week = (ushort)(Program.current_week + step);
			this.show_week();
		}

		void show_week()
		{
			for (int number = 0; number < 7; number++)
			{
				DateTime day = Program.first_day.AddDays(number);
				this.day_button[number].Text = day.DayOfWeek + "\n" + Calendar.convert_to_string(day);
				for (int row = 0; row < 3; row++)
					this.day_box[number, row].Text = Program.line[Program.current_week * 7 + number, row];
				Calendar.update_colors(number, this.day_button[number], this.day_box[number, 0], this.day_box[number, 1], this.day_box[number, 2]);
			}
		}
	}
}
