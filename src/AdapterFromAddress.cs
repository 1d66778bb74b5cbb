/*
 * Binds a list of PointOfInterest objects to an Android list view. Each row shows the name, a
 * marker count when it is above zero, and the address, with a second text line for latitude and
 * longitude. The adapter keeps the caller's list reference, not a copy, so changes to that list
 * appear the next time rows are drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    class AdapterFromAddress : BaseAdapter<PointOfInterest>
    {
        List<PointOfInterest> mItems;
        Context mContext;

        public AdapterFromAddress(Context context, List<PointOfInterest> items)
            : base()
        {
            mItems = items;
            mContext = context;
        }

        /// <summary>
        /// The id is just the row position, so an item's id changes if the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return mItems.Count; }
        }

        public override PointOfInterest this[int position]
        {
            get { return mItems[position]; }
        }

        //This is the method that inflates a new View for an address item
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView; //Try to reuse any recycled views

            if (row == null) //Look for recycled views
            {
                //If we don't have a recycled view, inflate from our item layout
                row = LayoutInflater.From(mContext).Inflate(Resource.Layout.layout_addresses_lv_item, null, false);
            }

            TextView tv = row.FindViewById<TextView>(Resource.Id.address_name);
            // For example, Name "Park", NumOfMarkers 3 and Address "Main St" give "Park (3)" with
            // "Main St" on the next line; with zero markers the bracket part is left out.
            tv.Text = mItems[position].Name + (mItems[position].NumOfMarkers > 0 ? " (" + mItems[position].NumOfMarkers.ToString() + ")" : "") + "\n" + mItems[position].Address;

            // Both coordinates must be non-blank after trimming. Otherwise the coordinate line is
            // emptied, so a recycled row does not keep another item's values.
            if (mItems[position].Lat.Trim() != "" && mItems[position].Lng.Trim() != "")
            {
                tv = row.FindViewById<TextView>(Resource.Id.address_latlng);
                tv.Text = "Lat: " + mItems[position].Lat + "\nLng: " + mItems[position].Lng;
            }
            else
            {
                tv = row.FindViewById<TextView>(Resource.Id.address_latlng);
                tv.Text = "";
            }
            return row;
        }

    }


}
