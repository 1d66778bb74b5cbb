/*
 * Static race clock state shared across the app; a MinValue time means not set.
 */
using System;


namespace MapRace
{
    static class RaceTimer
    {
        public static bool IsRunning = false;
        public static DateTime StartTime = DateTime.MinValue;
        public static DateTime EndTime = DateTime.MinValue;
        public static string TimeRemaining = "";
    }
}
