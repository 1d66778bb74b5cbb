/*
 * Shows a rules text in a dialog that an outside touch can close. SetTitle stores the title and
 * text in static fields, which OnActivityCreated reads, so SetTitle has to run before the dialog
 * is shown.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MapRace
{
    class dlgRules : DialogFragment
    {
        static string Title = "";
        static string Message = "";


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.dlgRules, container, true);
            return view;

        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            Dialog.Window.SetTitle(Title);
            Dialog.SetCanceledOnTouchOutside(true);
            base.OnActivityCreated(savedInstanceState);

            // The text is filled in here, by which point the inflated view is available through
            // View.
            TextView msg = View.FindViewById<TextView>(Resource.Id.txtRules);
            msg.Text = Message;
        }

        public void SetTitle(string title, string text)
        {
            Title = title;
            Message = text;
        }
    }
}
