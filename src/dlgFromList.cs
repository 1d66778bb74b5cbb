/*
 * Shows the saved courses from DBPOI and reports the user's choice to MainActivity through
 * mCallback, reading and writing the shared static eArgs. OnActivityCreated loads the list and
 * hands that same list to the adapter, so a tapped row's position indexes mItems directly. A tap
 * reports either a marker move or a course selection, depending on eArgs.FromMarkerDlg, which
 * dlgGoto and dlgOptions set before asking for this list. A long tap hands the course name to a
 * confirm dialog. Every handler closes this dialog at the end.
 */
using System.Collections.Generic;
using Android.App;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    /// <summary>
    /// The saved courses. A tap selects a course (from Options) or moves the marker to it (from the
    /// marker dialogs); a long tap asks before deleting it.
    /// </summary>
    class dlgFromList : MyDialogFragment
    {
        private DBPOI db = new DBPOI();
        /// <summary>
        /// Static, so SetTitle and SetDialogArgs must be called before Show.
        /// </summary>
        private static string Title = "";
        private static DialogEventArgs eArgs;

        private List<PointOfInterest> mItems;

        ListView lvCourses;
        Button btnCancel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.dlgFromList, container, false);

            lvCourses = view.FindViewById<ListView>(Resource.Id.listView1);
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);

            lvCourses.ItemClick += lvCourses_ItemClick;
            lvCourses.ItemLongClick += lvCourses_ItemLongClick;
            btnCancel.Click += btnCancel_Click;

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            Dialog.Window.SetTitle(Title);
            Dialog.SetCanceledOnTouchOutside(true);
            base.OnActivityCreated(savedInstanceState);

            // Reloaded each time the dialog is created, so the rows match what DBPOI returns at
            // that moment.
            mItems = db.GetPOI();
            lvCourses.Adapter = new AdapterFromAddress(Activity, mItems);
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        public void SetDialogArgs(DialogEventArgs args)
        {
            eArgs = args;
        }

        private void lvCourses_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            PointOfInterest poi = mItems[e.Position];
            if (eArgs.FromMarkerDlg)
            {
                // the marker goes to the course's coordinates, or to its address through geocoding
                if (poi.Lat.Trim() != "" && poi.Lng.Trim() != "")
                {
                    // Both coordinates must be non-blank to take this branch; for example, Lat
                    // "52.1" and Lng "4.3" become LatLng(52.1, 4.3). A blank coordinate falls
                    // through to the address test.
                    eArgs.Position = new LatLng(double.Parse(poi.Lat), double.Parse(poi.Lng));
                    mCallback.onDialogDismissListener(DialogEventArgs.eCONST.COMMENTREMOVE_MOVEMARKERTO, eArgs);
                }
                else if (poi.Address.Trim() != "")
                {
                    eArgs.Name = poi.Name;
                    eArgs.Address = poi.Address;
                    mCallback.onDialogDismissListener(DialogEventArgs.eCONST.GOTO_ADDRESS, eArgs);
                }
            }
            else
            {
                eArgs.Name = poi.Name;
                mCallback.onDialogDismissListener(DialogEventArgs.eCONST.SELECTRACE, eArgs);
            }
            // Reached on every path, including a marker-dialog tap on a course with neither
            // coordinates nor address, which closes without any callback.
            Dismiss();
        }

        private void lvCourses_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // The name travels in the shared args so that dlgConfirm receives the course that was
            // pressed; this list is dismissed once the confirm dialog has been shown.
            eArgs.Name = mItems[e.Position].Name;
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            dlgConfirm dlgConfirm = new dlgConfirm();
            dlgConfirm.SetDialogArgs(eArgs);
            dlgConfirm.SetTitle("Delete Course", "Delete " + eArgs.Name + " and its markers?");
            dlgConfirm.Show(transaction, "Confirm");
            Dismiss();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
