/*
 * Keeps one year of a week-based calendar in static state and stores it in a binary file per year.
 * Main finds the Sunday that starts the current week and reads a reset setting from the current
 * user's registry. It then calls get_variables to derive the year, its week grid and holiday
 * reference dates, and calls load to fill each day's mark and three text lines before the form
 * runs. Saving and loading share static arrays indexed as week * 7 + weekday, counted from the
 * year's first Sunday.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Calendar
{
	static class Program
	{
		// File version variables:
		public const ushort max_file_version = 0;

		//  Program Variables:
		public static int current_year = 0;
		public static ushort number_of_weeks = 0;
		public static ushort current_week = 0;
		public static DateTime first_day;
		public static DateTime first_day_of_year;
		public static ushort file_version = Program.max_file_version;
		/// <summary>
		/// One slot per grid day: 53 weeks of 7 days use indices 0 to 370.
		/// </summary>
		public static bool[] mark = new bool[372];
		public static string[,] line = new string[372,3];
		public static bool reset_markers_before_today = true;
		/// <summary>
		/// Row is the month minus one and column is the weekday with Sunday as 0; each cell holds
		/// that weekday's first date in the month.
		/// </summary>
		public static DateTime[,] holiday_reference = new DateTime[12, 7];
		public static DateTime memorial_day;

		[STAThread]
		static void Main()
		{
			first_day = DateTime.Today;
			while(first_day.DayOfWeek != DayOfWeek.Sunday)
				first_day = first_day.AddDays(-1);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software/Brightwave Apps/Calendar"))
			{
				// A missing value defaults to 1; values other than 0 or 1 leave the field at its
				// initial true.
				switch((int)key.GetValue("Reset Markers Before Today", 1))
				{
					case 0:
						reset_markers_before_today = false;
						break;
					case 1:
						reset_markers_before_today = true;
						break;
				}
			}
			// Must run before load, which loops over number_of_weeks.
			Program.get_variables();
			Program.load(Program.current_year);
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
		}

		public static void get_variables()
		{
			// The year comes from the week's Sunday, so on Tuesday 2 January with Sunday 31
			// December, the previous year is used.
			Program.current_year = first_day.Year;
			Program.first_day_of_year = first_day;
			// Steps back whole weeks, ending on the earliest Sunday still inside current_year.
			while(first_day_of_year.AddDays(-7).Year == Program.current_year)
				Program.first_day_of_year = Program.first_day_of_year.AddDays(-7);
			Program.number_of_weeks = 50;
			// Counts Sundays in the year: if the first is 1 January in a 365-day year, offsets 357
			// and 364 stay in the year, so the count reaches 52 and the final increment makes 53.
			while(first_day_of_year.AddDays((Program.number_of_weeks + 1) * 7).Year == Program.current_year)
				Program.number_of_weeks++;
			Program.number_of_weeks++;
			ushort counter;
			// current_week keeps its previous value if first_day matches no week.
			for(counter = 0; counter < Program.number_of_weeks; counter++)
				if (Program.first_day_of_year.AddDays(counter * 7) == Program.first_day)
					Program.current_week = counter;
			for(counter = 0; counter < 12; counter++)
				for(ushort counter_2 = 0; counter_2 < 7; counter_2++)
				{
					// Days 1 to 7 of a month contain each weekday exactly once.
					DateTime holiday = new DateTime(Program.current_year, counter + 1, counter_2 + 1);
					switch (holiday.DayOfWeek)
					{
						case DayOfWeek.Sunday:
							Program.holiday_reference[counter, 0] = holiday;
							break;
						case DayOfWeek.Monday:
							Program.holiday_reference[counter, 1] = holiday;
							break;
						case DayOfWeek.Tuesday:
							Program.holiday_reference[counter, 2] = holiday;
							break;
						case DayOfWeek.Wednesday:
							Program.holiday_reference[counter, 3] = holiday;
							break;
						case DayOfWeek.Thursday:
							Program.holiday_reference[counter, 4] = holiday;
							break;
						case DayOfWeek.Friday:
							Program.holiday_reference[counter, 5] = holiday;
							break;
						case DayOfWeek.Saturday:
							Program.holiday_reference[counter, 6] = holiday;
							break;
					}
				}
			// Walks back from 31 May to the last Monday of May.
			Program.memorial_day = new DateTime(Program.current_year, 5, 31);
			while(Program.memorial_day.DayOfWeek != DayOfWeek.Monday)
				Program.memorial_day = Program.memorial_day.AddDays(-1);
		}

		public static void save()
		{
			Directory.CreateDirectory("./Years");
			// FileMode.Create overwrites an existing file for the year; the path is relative to
			// the working directory.
			using (FileStream file = new FileStream("./Years/" + Program.current_year.ToString() +
				".calendar", FileMode.Create, FileAccess.ReadWrite))
			using (BinaryWriter writer = new BinaryWriter(file))
			{
				// Layout is a ushort version, then for each day a bool and three length-prefixed
				// strings, in week-then-weekday order.
				writer.Write(Program.max_file_version);
				for (ushort counter = 0; counter < Program.number_of_weeks; counter++)
					for (ushort counter_2 = 0; counter_2 < 7; counter_2++)
					{
						int mark_number = (counter * 7) + counter_2;
						writer.Write(Program.mark[mark_number]);
						writer.Write(Program.line[mark_number, 0]);
						writer.Write(Program.line[mark_number, 1]);
						writer.Write(Program.line[mark_number, 2]);
					}
			}
		}

		public static void load(int year_to_load)
		{
			string file_to_look_for = "./Years/" + year_to_load.ToString() + ".calendar";
			if (File.Exists(file_to_look_for))
			{
				using (FileStream file = new FileStream(file_to_look_for, FileMode.Open))
				using (BinaryReader reader = new BinaryReader(file))
				{
					Program.file_version = reader.ReadUInt16();
					for (ushort counter = 0; counter < Program.number_of_weeks; counter++)
						for (ushort counter_2 = 0; counter_2 < 7; counter_2++)
							{
								int mark_number = (counter * 7) + counter_2;
								Program.mark[mark_number] = reader.ReadBoolean();
								Program.line[mark_number, 0] = reader.ReadString();
								Program.line[mark_number, 1] = reader.ReadString();
								Program.line[mark_number, 2] = reader.ReadString();
							}
				}
			}
			else
			{
				// With no file, each day of the grid is cleared so that entries from a previously
				// loaded year don't remain.
				Program.file_version = 0;
				for (ushort counter = 0; counter < Program.number_of_weeks; counter++)
					for (ushort counter_2 = 0; counter_2 < 7; counter_2++)
					{
						int mark_number = (counter * 7) + counter_2;
						Program.mark[mark_number] = false;
						Program.line[mark_number, 0] = "";
						Program.line[mark_number, 1] = "";
						Program.line[mark_number, 2] = "";
					}
			}
		}
	}
}
