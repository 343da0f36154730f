/*
 * Stopwatch over DateTime.Now ticks: Reset stores a start, and the queries compare the current or
 * a supplied tick count against it. Before any Reset the start is 0, so elapsed time equals the
 * whole current tick count.
 */
using System;

namespace E
{

    /// <summary>
    /// 计时器
    /// </summary>
    public class Timer
    {
        public const long MilliSeconds2Ticks = 10000L;
        public const long Seconds2Ticks = 10000000L;

        private long _startTicks = 0;

        /// <summary>
        /// 重置计时器
        /// </summary>
        public void Reset()
        {
            _startTicks = GetCurrentTicks();
        }
        /// <summary>
        /// 重置计时器,传入的nowTicks
        /// </summary>
        public void Reset(long nowTicks)
        {
            _startTicks = nowTicks;
        }

        /// <summary>
        /// 判断是否已经过了指定单位Tick时间，不重置计时器
        /// </summary>
        public bool HasPassTicks(long deltaTicks)
        {
            // Strictly greater: after Reset, HasPassTicks(2 * Seconds2Ticks) turns true once more
            // than two seconds of wall-clock time have passed.
            return (GetCurrentTicks() - _startTicks) > deltaTicks;
        }

        /// <summary>
        /// 判断是否已经过了指定单位Tick时间,不重置
        /// </summary>
        public bool HasPassTicks(long deltaTicks, long nowTicks)
        {
            return (nowTicks - _startTicks) > deltaTicks;
        }

        /// <summary>
        /// 获得已经过了的时间
        /// </summary>
        public long GetPassedTicks()
        {
            return GetCurrentTicks() - _startTicks;
        }


        public static long GetCurrentTicks()
        {
            return DateTime.Now.Ticks;
        }
    }
}
