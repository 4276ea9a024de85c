/*
 * Keeps the figures from the latest client statistics message. Parse checks the field count, picks
 * the statistics type, records that type's start time and overwrites the symbol counts and
 * kilobyte totals, which the read-only properties then expose.
 */
using A;
using CydaRo.SDK;
using GALNENIA.Providers.IQFeed.MessageWrappers;
using System;

namespace GALNENIA.Providers.IQFeed
{
	internal class ClientStatistics
	{
		public static readonly string MessageId = DBB.A(2181);

		private double kbQueued = double.NaN;

		private double kbReceived = double.NaN;

		private double kbSent = double.NaN;

		private int symbolCount;

		private int level2SymbolCount;

		private int regionalSymbolCount;

		/// <summary>
		/// Holds one start time for each type index from 0 to 3, and MinValue means that type has
		/// not been reported yet. GetStartTime throws IndexOutOfRangeException for any type value
		/// of 4 or more.
		/// </summary>
		private DateTime[] startTimes = new DateTime[4]
		{
			DateTime.MinValue,
			DateTime.MinValue,
			DateTime.MinValue,
			DateTime.MinValue
		};

		private ClientStatisticsType statisticsType = ClientStatisticsType.MaxType;

		internal DateTime GetStartTime(ClientStatisticsType type)
		{
			int index = (int)type;
			return startTimes[index];
		}

		internal void Parse(MessageParser message)
		{
			int fieldCount = message.FieldCount;
			if (fieldCount < 11)
			{
				throw new PSSDKException((PSSDKExceptionCode)38);
			}
			int typeCount = 4;
			int typeIndex = message.GetInt(2, 0, typeCount - 1, typeCount);
			statisticsType = (ClientStatisticsType)Enum.ToObject(typeof(ClientStatisticsType), typeIndex);
			// Only indexes below 4 have a start-time slot.
			if (typeIndex < typeCount)
			{
				startTimes[typeIndex] = message.GetColonDateTime(5);
			}
			// Counts are zeroed first, so only the ones that belong to the parsed type survive.
			// For example, a Level2 message leaves SymbolCount and RegionalSymbolCount at 0.
			symbolCount = (level2SymbolCount = (regionalSymbolCount = 0));
			switch (statisticsType)
			{
			case ClientStatisticsType.Level1:
				symbolCount = message.GetInt(6);
				regionalSymbolCount = message.GetInt(7);
				break;
			case ClientStatisticsType.Level2:
				level2SymbolCount = message.GetInt(6);
				break;
			}
			kbQueued = message.GetDouble(10);
			kbReceived = message.GetDouble(8);
			kbSent = message.GetDouble(9);
		}

		internal ClientStatisticsType StatisticsType => statisticsType;

		public double KbQueued => kbQueued;

		public double KbReceived => kbReceived;

		public double KbSent => kbSent;

		public int SymbolCount => symbolCount;

		public int Level2SymbolCount => level2SymbolCount;

		public int RegionalSymbolCount => regionalSymbolCount;
	}
}
