// Stand-in for IQConnect (see Program.cs): the data files it answers from, one set a symbol, lines of comma-separated fields:
//   SYMBOL.daily.txt         yyyy-MM-dd,open,high,low,close,volume[,open interest]   daily bars (HDX, weekly HWX, monthly HMX)
//   SYMBOL.intraday.txt      yyyy-MM-dd HH:mm:ss,open,high,low,close,volume         intraday bars by start time (HIX, HID)
//   SYMBOL.quotes.txt        yyyy-MM-dd HH:mm:ss,last,size,bid,ask,bid size,ask size quote rows streamed on Level 1
//   SYMBOL.fundamentals.txt  field name,value                                      fundamental fields by IQFeed name
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace IQConnect
{
	sealed class Bar
	{
		public DateTime Time;
		public double Open, High, Low, Close, Volume;
		public int OpenInterest;
	}

	sealed class Data
	{
		/// <summary>The fields of the fundamental message (F) in their order.</summary>
		public static readonly string[] FundamentalNames = (",Symbol,Exchange ID,PE,Average Volume,52 Week High,52 Week Low,Calendar Year High,"
			+ "Calendar Year Low,Dividend Yield,Dividend Amount,Dividend Rate,Pay Date,Ex-dividend Date,,,,Short Interest,,Current Year EPS,"
			+ "Next Year EPS,Five-year Growth Percentage,Fiscal Year End,,Company Name,Root Option Symbol,Percent Held By Institutions,Beta,"
			+ "Leaps,Current Assets,Current Liabilities,Balance Sheet Date,Long-term Debt,Common Shares Outstanding,,Split Factor 1,"
			+ "Split Factor 2,,,Format Code,Precision,SIC,Historical Volatility,Security Type,Listed Market,52 Week High Date,"
			+ "52 Week Low Date,Calendar Year High Date,Calendar Year Low Date,Year End Close,Maturity Date,Coupon Rate,Expiration Date,"
			+ "Strike Price,NAICS,Exchange Root").Split(',');
		const string DateFormat = "MM/dd/yyyy";
		const string StampFormat = "yyyy-MM-dd HH:mm:ss";
		readonly string folder;

		public Data(string folder)
		{
			this.folder = folder;
		}

		public int SymbolCount
		{
			get { return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.txt").Select(f => Path.GetFileName(f).Split('.')[0]).Distinct().Count() : 0; }
		}

		public bool Known(string symbol)
		{
			return Directory.Exists(folder) && Directory.GetFiles(folder, symbol + ".*.txt").Length > 0;
		}

		public List<string[]> Rows(string symbol, string kind)
		{
			string path = Path.Combine(folder, symbol + "." + kind + ".txt");
			List<string[]> rows = new List<string[]>();
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					if (line.Trim().Length > 0)
						rows.Add(line.Split(','));
				}
			}
			return rows;
		}

		public List<Bar> Bars(string symbol, string kind)
		{
			List<Bar> bars = new List<Bar>();
			foreach (string[] f in Rows(symbol, kind))
			{
				bars.Add(new Bar { Time = DateTime.Parse(f[0], CultureInfo.InvariantCulture), Open = Number(f[1]), High = Number(f[2]),
					Low = Number(f[3]), Close = Number(f[4]), Volume = Number(f[5]), OpenInterest = f.Length > 6 ? (int)Number(f[6]) : 0 });
			}
			bars.Sort((a, b) => a.Time.CompareTo(b.Time));
			return bars;
		}

		/// <summary>F,symbol,... : the fields the fundamentals file names, and those the daily bars give when it doesn't.</summary>
		public string FundamentalLine(string symbol)
		{
			string[] f = new string[FundamentalNames.Length];
			f[0] = "F";
			f[1] = symbol;
			foreach (string[] row in Rows(symbol, "fundamentals"))
			{
				int index = Array.IndexOf(FundamentalNames, row[0]);
				if (index > 1 && row.Length > 1)
					f[index] = row[1];
			}
			List<Bar> daily = Bars(symbol, "daily");
			if (daily.Count > 0)
			{
				DateTime newest = daily[daily.Count - 1].Time;
				List<Bar> year = daily.FindAll(b => b.Time > newest.AddDays(-364));
				List<Bar> calendar = daily.FindAll(b => b.Time.Year == newest.Year);
				Bar high = year.OrderByDescending(b => b.High).First(), low = year.OrderBy(b => b.Low).First();
				Bar calendarHigh = calendar.OrderByDescending(b => b.High).First(), calendarLow = calendar.OrderBy(b => b.Low).First();
				Bar yearEnd = daily.LastOrDefault(b => b.Time.Year < newest.Year);
				Fill(f, 4, Text(year.Average(b => b.Volume)));
				Fill(f, 5, Text(high.High));
				Fill(f, 6, Text(low.Low));
				Fill(f, 7, Text(calendarHigh.High));
				Fill(f, 8, Text(calendarLow.Low));
				Fill(f, 45, high.Time.ToString(DateFormat, CultureInfo.InvariantCulture));
				Fill(f, 46, low.Time.ToString(DateFormat, CultureInfo.InvariantCulture));
				Fill(f, 47, calendarHigh.Time.ToString(DateFormat, CultureInfo.InvariantCulture));
				Fill(f, 48, calendarLow.Time.ToString(DateFormat, CultureInfo.InvariantCulture));
				if (yearEnd != null)
					Fill(f, 49, Text(yearEnd.Close));
			}
			return string.Join(",", f) + ",";
		}

		/// <summary>
		/// The answer to a history request, a line a bar, newest first unless the data direction is 1, then the end marker:
		/// HDX|HWX|HMX,symbol,max datapoints,direction,id and HIX,symbol,interval,max datapoints,direction,id and
		/// HID,symbol,interval,days,max datapoints,begin filter time,end filter time,direction,id.
		/// </summary>
		public IEnumerable<string> History(string[] f)
		{
			string command = f[0];
			int fields = command == "HID" ? 9 : command == "HIX" ? 6 : 5;
			if (f.Length < fields || (command != "HDX" && command != "HWX" && command != "HMX" && command != "HIX" && command != "HID"))
			{
				yield return "E,!SYNTAX_ERROR!,";
				yield break;
			}
			string symbol = f[1], id = f[fields - 1];
			List<Bar> bars;
			if (command == "HIX" || command == "HID")
			{
				List<Bar> intraday = Bars(symbol, "intraday");
				int days = (int)Number(f[3]);
				if (command == "HID" && intraday.Count > 0)
				{
					DateTime first = days > 0 ? intraday[intraday.Count - 1].Time.Date.AddDays(1 - days) : DateTime.MinValue;
					TimeSpan begin = FilterTime(f[5], TimeSpan.Zero), end = FilterTime(f[6], new TimeSpan(23, 59, 59));
					intraday = intraday.FindAll(b => b.Time >= first && b.Time.TimeOfDay >= begin && b.Time.TimeOfDay <= end);
				}
				int seconds = Math.Max((int)Number(f[2]), 1);
				bars = Group(intraday, b => b.Time.Date.AddSeconds(Math.Floor(b.Time.TimeOfDay.TotalSeconds / seconds) * seconds), (key, last) => key.AddSeconds(seconds));
			}
			else
			{
				List<Bar> daily = Bars(symbol, "daily");
				if (command == "HWX")
					daily = Group(daily, b => b.Time.Date.AddDays(-(((int)b.Time.DayOfWeek + 6) % 7)), (key, last) => last.Time);
				else if (command == "HMX")
					daily = Group(daily, b => new DateTime(b.Time.Year, b.Time.Month, 1), (key, last) => last.Time);
				bars = daily;
			}
			if (bars.Count == 0)
			{
				yield return id + ",E," + (Known(symbol) ? "!NO_DATA!" : "Invalid symbol.") + ",";
			}
			else
			{
				int max = (int)Number(command == "HID" ? f[4] : command == "HIX" ? f[3] : f[2]);
				int start = max > 0 && bars.Count > max ? bars.Count - max : 0;
				double total = 0;
				List<string> lines = new List<string>();
				for (int i = 0; i < bars.Count; i++)
				{
					Bar b = bars[i];
					total = i > 0 && bars[i - 1].Time.Date == b.Time.Date ? total + b.Volume : b.Volume;
					if (i >= start)
						lines.Add(string.Join(",", id, b.Time.ToString(StampFormat, CultureInfo.InvariantCulture), Text(b.High), Text(b.Low),
							Text(b.Open), Text(b.Close), command[1] == 'I' ? Text(total) : Text(b.Volume), command[1] == 'I' ? Text(b.Volume) : Text(b.OpenInterest)) + ",");
				}
				if (f[fields - 2] != "1")
					lines.Reverse();
				foreach (string line in lines)
					yield return line;
			}
			yield return id + ",!ENDMSG!,";
		}

		/// <summary>Bars merged by period: first open, highest high, lowest low, last close, summed volume.</summary>
		static List<Bar> Group(List<Bar> bars, Func<Bar, DateTime> period, Func<DateTime, Bar, DateTime> stamp)
		{
			List<Bar> merged = new List<Bar>();
			foreach (IGrouping<DateTime, Bar> group in bars.GroupBy(period))
			{
				Bar last = group.Last();
				merged.Add(new Bar { Time = stamp(group.Key, last), Open = group.First().Open, High = group.Max(b => b.High), Low = group.Min(b => b.Low),
					Close = last.Close, Volume = group.Sum(b => b.Volume), OpenInterest = last.OpenInterest });
			}
			return merged;
		}

		static TimeSpan FilterTime(string text, TimeSpan empty)
		{
			DateTime time;
			return DateTime.TryParseExact(text, "HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time) ? time.TimeOfDay : empty;
		}

		static void Fill(string[] f, int index, string value)
		{
			if (string.IsNullOrEmpty(f[index]))
				f[index] = value;
		}

		public static double Number(string text)
		{
			double value;
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : double.NaN;
		}

		public static string Text(double value)
		{
			return double.IsNaN(value) ? "" : value.ToString(CultureInfo.InvariantCulture);
		}
	}

	/// <summary>A watched symbol's quote rows, sent one by one as summary (P) or update (Q) messages with the day's figures computed.</summary>
	sealed class QuoteStream
	{
		readonly string symbol;
		readonly List<string[]> rows;
		readonly double close = double.NaN;
		double open = double.NaN, high = double.NaN, low = double.NaN, last = double.NaN, volume;
		int next;

		public QuoteStream(string symbol, Data data)
		{
			this.symbol = symbol;
			rows = data.Rows(symbol, "quotes");
			DateTime day = rows.Count > 0 ? DateTime.Parse(rows[0][0], CultureInfo.InvariantCulture).Date : DateTime.MaxValue;
			Bar previous = data.Bars(symbol, "daily").LastOrDefault(b => b.Time < day);
			if (previous != null)
				close = previous.Close;
		}

		public bool HasNext
		{
			get { return next < rows.Count; }
		}

		/// <summary>type,symbol,... in the 67 fields of IQFeed's default update message; the next row's trade when there is one.</summary>
		public string Next(string type)
		{
			string[] f = new string[67];
			f[0] = type;
			f[1] = symbol;
			f[20] = Data.Text(close);
			if (HasNext)
			{
				string[] row = rows[next++];
				DateTime time = DateTime.Parse(row[0], CultureInfo.InvariantCulture);
				double trade = Data.Number(row[1]), size = Data.Number(row[2]);
				f[14] = trade > (double.IsNaN(last) ? close : last) ? "173" : trade < (double.IsNaN(last) ? close : last) ? "175" : "183";
				last = trade;
				open = double.IsNaN(open) ? trade : open;
				high = double.IsNaN(high) ? trade : Math.Max(high, trade);
				low = double.IsNaN(low) ? trade : Math.Min(low, trade);
				volume += size;
				f[3] = row[1];
				f[4] = Data.Text(trade - close);
				f[5] = Data.Text((trade - close) / close * 100);
				f[6] = Data.Text(volume);
				f[7] = row[2];
				f[8] = Data.Text(high);
				f[9] = Data.Text(low);
				f[10] = row[3];
				f[11] = row[4];
				f[12] = row[5];
				f[13] = row[6];
				f[17] = time.ToString("HH:mm", CultureInfo.InvariantCulture) + "t";
				f[19] = Data.Text(open);
				f[30] = time.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
				f[56] = f[57] = f[65] = time.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
			}
			return string.Join(",", f) + ",";
		}
	}
}
