/*
 * Holds per-team race state plus a small sort key. Players and PlayerNo are parallel lists,
 * MarkersFound holds marker indices, and UpdateMarkersFound sets NumFound to the count of
 * non-negative entries.
 */
using System;
using System.Collections.Generic;

namespace MapRace
{
    public class TeamInfo
    {
        public int TeamNo = 0;
        public List<string> Players = new List<string>();
        public List<int> PlayerNo = new List<int>();
        public int NumFound = 0;
        public List<int> MarkersFound = new List<int>();
        public int ReporterNo = 0;
        public string Reporter = "";
        public string Lat = "";
        public string Lng = "";
        public DateTime Finished = DateTime.MinValue;
        public TimeSpan HowLong = TimeSpan.FromSeconds(0);

        public bool IsFinished()
        {
            // A team counts as finished once Finished is later than MinValue.
            return (Finished > DateTime.MinValue);
        }

        public int GetMarkersFoundSum()
        {
            int numfound = 0;
            for (int i = 0; i < MarkersFound.Count; i++)
            {
                // Negative entries stay in the list but are not counted.
                if (MarkersFound[i] >= 0) numfound++;
            }
            return numfound;
        }
        public bool IsIndexFound(int idx)
        {
            for (int i = 0; i < MarkersFound.Count; i++)
            {
                if (MarkersFound[i] == idx) return true;
            }
            return false;
        }

        public void UpdateMarkersFound()
        {
            NumFound = GetMarkersFoundSum();
        }
    }

    /// <summary>
    /// Holds only the fields that SortTeams orders by.
    /// </summary>
    public class TeamSortKey
    {
        public int TeamNo = 0;
        public int NumFound = 0;
        public TimeSpan HowLong = TimeSpan.FromSeconds(0);
    }
 }
