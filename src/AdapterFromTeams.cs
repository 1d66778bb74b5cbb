/*
 * Binds a list of TeamInfo objects to a list view, reusing the address item layout. The first text
 * view gets a numbered summary of the team, the markers found and the finishing time, and the
 * second gets the player names, two per line. Rows are recycled through convertView, and both text
 * views are rewritten on every call, so no stale text survives reuse.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    class AdapterFromTeams : BaseAdapter<TeamInfo>
    {
        List<TeamInfo> mItems;
        Context mContext;

        public AdapterFromTeams(Context context, List<TeamInfo> items)
            : base()
        {
            mItems = items;
            mContext = context;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return mItems.Count; }
        }

        public override TeamInfo this[int position]
        {
            get { return mItems[position]; }
        }

        //This is the method that inflates a new View for a team item
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView; //Try to reuse any recycled views

            if (row == null) //Look for recycled views
            {
                //If we don't have a recycled view, inflate from our item layout
                row = LayoutInflater.From(mContext).Inflate(Resource.Layout.layout_addresses_lv_item, null, false);                
            }                        

            // Row numbers start at 1, so position 0 for team 4 with 2 found gives "1. Team: 4
            // Found: 2" followed by a "Finished:" line.
            string summary = "";
            summary = summary + (position+1).ToString() + ".";
            summary = summary + " Team: " + mItems[position].TeamNo.ToString();
            summary = summary + "  Found: " + mItems[position].NumFound;
            summary = summary + "\nFinished: ";
            // The time appears only when at least one marker was found. Under a day it is
            // hh:mm:ss, such as "01:23:45"; from one day up the day count is prefixed, such as "1d
            // 02:00:00". With none found, "Finished:" stays blank.
            if (mItems[position].NumFound > 0 && mItems[position].HowLong.Days < 1)
                summary = summary + mItems[position].HowLong.ToString(@"hh\:mm\:ss");
            else if(mItems[position].NumFound > 0)
                summary = summary + mItems[position].HowLong.ToString(@"%d") + "d " + mItems[position].HowLong.ToString(@"hh\:mm\:ss");

            string names = "";
            // A comma follows each even-indexed name and a line break each odd-indexed one, except
            // after the last name, so [A, B, C] becomes "A, B" with "C" on the next line, and [A,
            // B] becomes just "A, B".
            for (int i = 0; i < mItems[position].Players.Count; i++)
            {
                names = names + mItems[position].Players[i];
                if (i % 2 == 0 && i < mItems[position].Players.Count - 1 && mItems[position].Players.Count > 1) 
                    names = names + ", ";
                if (i % 2 == 1 && i < mItems[position].Players.Count - 1 && mItems[position].Players.Count > 2)
                    names = names + "\n";
            }

            TextView tv = row.FindViewById<TextView>(Resource.Id.address_name);
            tv.Text = summary;
            tv = row.FindViewById<TextView>(Resource.Id.address_latlng);
            tv.Text = names;
            return row;
        }

    }
}
