/*
 * Wraps the high-resolution performance counter. PerformanceFrequency queries ticks per second
 * once and caches it, Count reads the raw tick value, and MillisecondsCount converts ticks to
 * milliseconds. Seconds, minutes, hours and days follow from that by division, and TimeSpan splits
 * those totals into parts. Separately, ProcessorTimeTotal samples total CPU usage through a
 * PerformanceCounter.
 */
using System;
using System.Diagnostics;
using Windows.APIs.Kernel32;

namespace Velvotec.Libraries.Environments
{
	public static class Time
	{
		public static float ProcessorTimeTotal
		{
			get
			{
				// マシン名
				string category = ".";
				//".":このコンピュータ

				// カテゴリ名
				string name = "Processor";

				// カウンタ名
				string instance = "% Processor Time";

				// インスタンス名
				string instance2 = "_Total";

                // 指定したカテゴリ名、カウンタ名があるかをチェック
                if (!PerformanceCounterCategory.Exists(name, category))
                {
                    Console.WriteLine("登録されていないカテゴリです。");
                    // -1 signals a missing category or counter, which no real percentage can be.
                    return -1;
                }
                if (!PerformanceCounterCategory.CounterExists(instance, name, category))
                {
                    Console.WriteLine("登録されていないカウンタです。");
                    return -1;
                }
                // カウンタを作成し初期化
                PerformanceCounter counter;
                // The locals are passed in constructor order (category, counter, instance,
                // machine), so name is the category, instance the counter name, instance2 the
                // instance and category the machine.
                counter = new PerformanceCounter(name,
                    instance, instance2, category);
                // A rate counter's first NextValue only sets a baseline. The second read, after a
                // one-second sleep, gives the average usage over that second, so this getter
                // blocks its caller for about a second.
                counter.NextValue();
                System.Threading.Thread.Sleep(1000);

                // 現在のパーセンテージを取得
                return counter.NextValue();
			}
		}

		/// <summary>
		/// -1 means the frequency has not been queried yet; 0 means the query failed.
		/// </summary>
		private static long _performanceFrequency = -1;

		private static PerformanceCounter _counter = null;

		#region プロパティ

		[CoverageExclude]
		public static bool IsSupport
		{
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
			get
			{
				return (0 < Time.PerformanceFrequency);
			}
		}

		/// <summary>
		/// 経過時間を日単位で取得します。
		/// </summary>
		public static double DayCount
		{
			get
			{
				return (Time.HourCount / 24d);
			}
		}

		/// <summary>
		/// 経過時間を時間単位で取得します。
		/// </summary>
		public static double HourCount
		{
			get
			{
				return (Time.MinutesCount / 60d);
			}
		}

		/// <summary>
		/// 経過時間を分単位で取得します。
		/// </summary>
		public static double MinutesCount
		{
			get
			{
				return (Time.SecondsCount / 60d);
			}
		}

		/// <summary>
		/// 経過時間を秒単位で取得します。
		/// </summary>
		public static double SecondsCount
		{
			get
			{
				return (Time.MillisecondsCount / 1000d);
			}
		}

		/// <summary>
		/// 経過時間をミリ秒単位で取得します。
		/// </summary>
		public static double MillisecondsCount
		{
			get
			{
				// Ticks times 1e9/frequency gives nanoseconds, and dividing by 1e6 gives
				// milliseconds. For example, 25,000,000 ticks at 10,000,000 per second give 2,500
				// ms.
				return (Time.Count * ((Double)Time.Multiplier / PerformanceFrequency)) / 1000000;
			}
		}

		/// <summary>
		/// 時間をカウントする。
		/// </summary>
		public static long Count
		{
			[CoverageExclude]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
			get
			{
				long aPerformanceCount = 0;
				//winbase.h
				if (0 == Kernel32Api.QueryPerformanceCounter(ref aPerformanceCount))
				{
					// A failed query reports 0 ticks instead of throwing.
					aPerformanceCount = 0;
				}

				return aPerformanceCount;
			}
		}

		/// <summary>
		/// 経過時間を TimeSpan オブジェクトで取得する。
		/// </summary>
		public static TimeSpan TimeSpan
		{
			get
			{
				// Each field is the truncated total of its unit modulo the next larger unit. For
				// example, 90,061.5 seconds gives 1 day, 1 hour, 1 minute, 1 second and 500 ms.
				return new TimeSpan(
					(int)Time.DayCount
					, (int)((long)Time.HourCount % 24)
					, (int)((long)Time.MinutesCount % 60)
					, (int)((long)Time.SecondsCount % 60)
					, (int)((long)Time.MillisecondsCount % 1000)
					);
			}
		}

		/// <summary>
		/// 秒当たりの tick 数
		/// performanceFrequency(周波数)
		/// </summary>
		public static long PerformanceFrequency
		{
			[CoverageExclude]
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
			get
			{
				//winbase.h
				if (-1 == Time._performanceFrequency)
				{
					//winbase.h
					if (0 == Kernel32Api.QueryPerformanceFrequency(ref Time._performanceFrequency))
					{
						Time._performanceFrequency = 0;
					}
				}

				return Time._performanceFrequency;
			}
		}

		private static decimal Multiplier
		{
			get
			{
				return new decimal(1E9);
			}
		}

		#endregion
	}
}
