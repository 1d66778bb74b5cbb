/*
 * Shows a read-only list of teams, in the caller's order, with one Close button. It reuses the
 * course-list layout and attaches no item handlers, so tapping a team does nothing.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    /// <summary>
    /// Lists the teams in the order given, through AdapterFromTeams.
    /// </summary>
    class dlgListTeams : MyDialogFragment
    {
        /// <summary>
        /// Static and shared by every instance, so SetTitle must run before Show, or the last title
        /// set by any instance is used.
        /// </summary>
        private static string Title = "";
        private List<TeamInfo> mTeams;

        ListView lvTeams;
        Button btnClose;

        public dlgListTeams(List<TeamInfo> teams, DialogEventArgs args, bool initializing)
        {
            // Only the team list is kept, and the adapter later gets this same list.
            mTeams = teams;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.dlgFromList, container, false);

            lvTeams = view.FindViewById<ListView>(Resource.Id.listView1);
            btnClose = view.FindViewById<Button>(Resource.Id.btnCancel);
            // The shared layout's cancel button is relabelled, since this dialog sends nothing
            // back and only closes.
            btnClose.Text = "Close";
            btnClose.Click += btnClose_Click;

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            Dialog.Window.SetTitle(Title);
            Dialog.SetCanceledOnTouchOutside(true);
            base.OnActivityCreated(savedInstanceState);

            lvTeams.Adapter = new AdapterFromTeams(Activity, mTeams);
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
