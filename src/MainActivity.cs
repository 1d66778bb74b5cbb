/*
 * Runs a map race game on Android: markers are placed on a Google map and saved under location
 * names in a local database, and a race database file is uploaded and downloaded through the Azure
 * helper so a player's device can join the race. OnCreate wires the views, restores options and
 * looks for an interrupted race, and OnMapReady later redraws markers and restarts that race,
 * because nothing can touch the map before it exists. Every dialog fragment reports back through
 * onDialogDismissListener, which dispatches on an action code and can chain to the next dialog
 * through flags in the shared arguments. Game state lives in static fields that all handlers read
 * and write. While a race runs, a one-second timer posts to the UI thread to update the countdown,
 * check whether the player has reached a marker and redraw the status labels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Locations;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using System.Timers;
using Android.Animation;
using System.Net;
using System.IO;
using System.Collections;
using System.Net.Mail;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Android.Media;
using System.Net.NetworkInformation;
using Org.Json;
using DataNuage;
using DataNuage.Aws;
using Newtonsoft.Json;
using Android.Graphics.Drawables;

namespace MapRace
{
    using Object = Java.Lang.Object;

    /// <summary>
    /// The activity is fixed to portrait and also serves as the map-ready callback, the location
    /// listener and the dismiss listener for its dialogs, so the map, the location manager and
    /// every dialog call back into this one object.
    /// </summary>
    [Activity(Label = "MapRace Player", MainLauncher = true, Icon = "@drawable/georaceicon", 
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : Activity, IOnMapReadyCallback, ILocationListener, MyDialogFragment.OnDialogDismissListener 
    {
        #region Declarations
        // Database object
        DBPOI db = new DBPOI();
        /// <summary>
        /// Race database holding the race record, teams, players, markers and found lists; its file
        /// path is what UploadRace sends and what DownloadRace overwrites.
        /// </summary>
        DBRaceFile dbrace = new DBRaceFile();

        // google map
        GoogleMap gMap;

        // location stuff ======
        LocationManager mLocationManager = null;
        /// <summary>
        /// Chosen by InitializeLocationManager; string.Empty means no provider qualified, and
        /// OnResume then requests no updates.
        /// </summary>
        string mLocationProvider = null;

        // this gets updated in LocationChanged()
        Location mCurrentLocation;
        // ======= 

        // async timer stuff
        private static System.Timers.Timer timer = null;
        private static System.Timers.Timer timer2 = null;
        private static System.Timers.Timer timer3 = null;
        // ==============

        static List<MediaPlayer> activePlayers = new List<MediaPlayer>();

        // enums
        private static eUnits mUnits = eUnits.FEET;
        /// <summary>
        /// Selects an entry of mZoomLevel by casting to int; CLOSEST is turned into PUTT before any
        /// such lookup, because mZoomLevel holds only two levels.
        /// </summary>
        private static eZoom mZoom = eZoom.TEE;
        private static eMapType mMapType = eMapType.HYBRID;
        /// <summary>
        /// The colour button currently armed; gMap_MapClick adds a marker of that colour on each
        /// tap, and pressing the same button again returns it to NONE.
        /// </summary>
        private static eButtons mButtonSelected = eButtons.NONE;
        /// <summary>
        /// Drives the mode label through GetPlayMode; it is set only when a race is joined,
        /// restored or reset.
        /// </summary>
        private static ePlayMode mPlayMode = ePlayMode.NONE;

        // global variables
        private static List<TeamInfo> Teams = new List<TeamInfo>();
        /// <summary>
        /// Race or location markers in load order. Each entry's Title holds the marker's comment,
        /// whose first comma field may be a sequence number, while M.Title holds the distance text
        /// from UpdateDistances. The list index is what dialogs pass back and what found lists
        /// record, so removing an entry shifts later indices. An entry whose M is null stays in the
        /// list but is not drawn.
        /// </summary>
        private static List<MyMarker> Markers = new List<MyMarker>();  
        /// <summary>
        /// This device's team in player mode; its MarkersFound holds indices into Markers, and
        /// IsIndexFound is checked before a find is counted.
        /// </summary>
        private static TeamInfo MyTeam = new TeamInfo();
        // me = red marker
        private static Marker mMeMarker = null;
        // floater = cyan marker
        private static Marker mFloaterMarker = null;
        // members to save previous floater and me positions
        private static LatLng mMeMarkerPos = null;
        /// <summary>
        /// DrawAllMarkers recreates the me and floater markers from these two positions when a new
        /// map arrives, and RemoveMeMarker clears both.
        /// </summary>
        private static LatLng mFloaterMarkerPos = null;
        // the 3 close lines
        private static List<Polyline> ThreeLines = new List<Polyline>() ;
        // one line
        private static Polyline FloaterLine = null;

        /// <summary>
        /// Overwritten from the options record in OnCreate, from a location's positive zoom values
        /// in LoadMarkers, and from the race record in PlayerJoinRace.
        /// </summary>
        private static float[] mZoomLevel = new float[] { 16, 12 };                 // default race zoom level (supervisor) and player zoom level in [0]
        /// <summary>
        /// Zero means no team, so outside player mode LoadMarkersFromRace marks nothing as found;
        /// PlayerJoinRace sets it to 1.
        /// </summary>
        private static int mTeamSelected = 0;                                // only gets "found" markers of the team selected

        private static bool mShowLines = true;                                // show or hide 3 close lines
        private static bool mTrackingOn = false;                               // should map center on me
        private static bool mFollowMe = false;                                // should floaters automatically follow my location
        private static bool mHideFoundMarkers = true;                                // hide or show found markers, if race mode
        /// <summary>
        /// Set on drag start and cleared on drag end, so a long press during a drag does not
        /// trigger ZoomToAllMarkers.
        /// </summary>
        private static bool mDontZoom = false;                                // switch for drag ops

        private static bool mCanSaveRace = true;                                // if false race will be abandoned
        /// <summary>
        /// Read from the race record, where a SupervisorPW of "1" turns it on; it relabels the
        /// colour buttons with point values and makes GetMyInfo show point totals.
        /// </summary>
        private static bool mUsePoints = false;                                // whether to assign team a score based on markers found
        /// <summary>
        /// Passed to the dialogs as AutoRefreshOn and reset to false whenever a race starts.
        /// </summary>
        private static bool mAutoUpdateOn = false;                                // whether auto update is on

        /// <summary>
        /// CheckMarkerFound tests only the values 10 and 30; with any other value no marker counts
        /// as reached.
        /// </summary>
        private static int mResolution = 10;                                   // 3 stacked markers triggered for score when within 10 or 30 ft

        /// <summary>
        /// Zero means no sequence. Otherwise it holds the number at the start of the current
        /// target's title, and it is saved as the race's CurrentMarker so a restart resumes at the
        /// same target.
        /// </summary>
        private static int mCurrent = 0;                                       // the current marker if mFindinSequence is true
        private static bool mFindInSequence = false;                                // ensures finding a sweachpad in sequence for points if true

        private static bool bFirstRun = true;                                  // first start of the app
        /// <summary>
        /// Set by CheckIfRaceInProgress in OnCreate but acted on in OnMapReady, since StartTheRace
        /// adds markers and moves the camera.
        /// </summary>
        private static bool IsRaceStartOnBootUp = false;                       // race should be started when the map is ready
        /// <summary>
        /// When no restart is due, OnMapReady still reloads and draws the stored race markers if
        /// this is set.
        /// </summary>
        private static bool DoesRaceExist = false;                             // a race was found in the database at start up
        // ===============
            
        // gui objects
        Button  btnM1, btnM2, btnM3, btnM4, btnME;
        TextView lblLocation, lblUnits, lblMode, lblTeam, lblFound, lblRemaining;

        /// <summary>
        /// Only the latest overlay is kept, so each ShowOverlay has to be followed by one
        /// HideOverlay before the next ShowOverlay, or the earlier overlay can no longer be
        /// dismissed.
        /// </summary>
        LoadingOverlay loadingOverlay;

        // dialog classes
        dlgCommentRemove dlgCommentRemove;
        dlgOptions dlgOptions;
        dlgListTeams dlgTeamList;
        dlgFromList dlgList;
        dlgPlayer dlgPlay;

        //supervisor and player objects - one instance
        Player mPlayer;
        /// <summary>
        /// Null until a dialog, the start-up restore or LoadInitFromFile supplies one;
        /// ResetMarkersAndRace sets both this and mPlayer back to null.
        /// </summary>
        Supervisor mSupervisor;

        /// <summary>
        /// One argument object shared by every dialog. Each Show method overwrites only the fields
        /// its dialog reads, so values left by earlier dialogs carry over.
        /// </summary>
        DialogEventArgs mDlgArgs = new DialogEventArgs();

        // some colors
        Color   white       = new Color(255, 255, 255);
        /// <summary>
        /// RGB colours used for button and label backgrounds, text, and the colour GetMarkerColor
        /// passes to the marker dialog.
        /// </summary>
        Color   black       = new Color(0, 0, 0);
        Color   red         = new Color(255, 0, 0);
        Color   blue        = new Color(0, 0, 255);
        Color   green       = new Color(0, 255, 0);
        Color   magenta     = new Color(255, 0, 255);
        Color   yellow      = new Color(255, 255, 0);
        Color   cyan        = new Color(0, 255, 255);
        Color   orange      = new Color(255, 165, 0);
        Color   darkred     = new Color(128, 0, 0);
        Color   darkgreen   = new Color(0, 128, 0);
        Color   darkerred   = new Color(64, 0, 0);
        Color   darkblue    = new Color(0, 0, 128);
        Color   darkyellow  = new Color(128, 128, 0);
        Color   darkmagenta = new Color(128, 0, 128);
        Color   darkgray    = new Color(64, 64, 64);
        Color   lightgray   = new Color(170,170,170);
        Color   purple      = new Color(160, 32, 240);


        #endregion
        #region Initialization
        // ================= INITIALIZATION =================================================================================================
        protected override void OnCreate(Bundle bundle)
        {
            // Android requires window features to be requested before any content view is set, so
            // this must stay ahead of SetContentView.
            Window.RequestFeature(WindowFeatures.NoTitle);
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Main);

            lblLocation = FindViewById<TextView>(Resource.Id.locationText);
            lblUnits = FindViewById<TextView>(Resource.Id.unitsText);
            lblMode = FindViewById<TextView>(Resource.Id.modeText);
            lblFound = FindViewById<TextView>(Resource.Id.foundText);
            lblTeam = FindViewById<TextView>(Resource.Id.teamText);
            lblRemaining = FindViewById<TextView>(Resource.Id.remainingText);
            btnM1 = FindViewById<Button>(Resource.Id.btnM1);
            btnM2 = FindViewById<Button>(Resource.Id.btnM2);
            btnM3 = FindViewById<Button>(Resource.Id.btnM3);
            btnM4 = FindViewById<Button>(Resource.Id.btnM4);
            btnME = FindViewById<Button>(Resource.Id.btnME);

            // Short clicks on the colour buttons arm a colour, or act as zoom commands during a
            // race; long clicks drop a marker at the current fix or, for ME, open the options.
            btnM1.Click += new EventHandler(btnM1_OnClick);
            btnM2.Click += new EventHandler(btnM2_OnClick);
            btnM3.Click += new EventHandler(btnM3_OnClick);
            btnM4.Click += new EventHandler(btnM4_OnClick);
            btnME.Click += new EventHandler(btnME_OnClick);

            btnM1.LongClick += new EventHandler<View.LongClickEventArgs>(btnM1_OnLongClick);
            btnM2.LongClick += new EventHandler<View.LongClickEventArgs>(btnM2_OnLongClick);
            btnM3.LongClick += new EventHandler<View.LongClickEventArgs>(btnM3_OnLongClick);
            btnM4.LongClick += new EventHandler<View.LongClickEventArgs>(btnM4_OnLongClick);
            btnME.LongClick += new EventHandler<View.LongClickEventArgs>(btnME_OnLongClick);

            lblLocation.Click += new EventHandler(lblLocation_OnClick);
            lblUnits.Click += new EventHandler(lblUnits_OnClick);
            lblFound.Click += new EventHandler(lblFound_OnClick);
            lblTeam.Click += new EventHandler(lblTeam_OnClick);

            // This only picks a provider; updates begin in OnResume, which runs after OnCreate
            // returns.
            InitializeLocationManager();

            // The map loads asynchronously and arrives in OnMapReady, so nothing later in OnCreate
            // may use gMap.
            SetupMap();

            if (!db.DoesDataBaseExist())        // database is exited as guid.sqlite
            {
                db.CreateNewDatabase();
            }

            // restore options, if any
            DBOptions O = db.GetOptions();
            // Map type and units are stored as integers and cast back to their enums; the stored
            // zoom array replaces mZoomLevel as a whole.
            mMapType = (eMapType)O.MapType;
            mUnits = (eUnits)O.Units;
            mZoomLevel = O.ZoomLevel;

            // Set up the initial buttons and options
            DrawButtons();

            // look for an incomplete race in the database
            // shouldStartTheRace if the user killed the app during a race but before time ran out
            DoesRaceExist = CheckIfRaceInProgress(out IsRaceStartOnBootUp);
            // Both branches open the player dialog when no race is stored; the first branch also
            // clears bFirstRun. With a stored race no dialog opens here, and OnMapReady restarts
            // or redraws the race instead.
            if (!DoesRaceExist && bFirstRun) // initial startup - so display player dialog
            {
                ShowPlayerDialog();
                bFirstRun = false;
                return;
            }
            if (!DoesRaceExist)
            {
                ShowPlayerDialog();
            }
        }

        /// <summary>
        /// Single dismiss callback for every dialog. The action code selects one handler, and
        /// afterwards the ShowOptionsDlg, ShowMarkerDlg and ShowListDlg flags in the same arguments
        /// open the next dialog. Because the method is async void, the flag checks below run only
        /// after any awaited upload or download in a branch has finished.
        /// </summary>
        public async void onDialogDismissListener(DialogEventArgs.eCONST action, DialogEventArgs e)
        {
            // Marker dialog ------------------------------------
            if (action == DialogEventArgs.eCONST.COMMENTREMOVE_OK)
            {
                dlgCommentRemove_OnClickOK(null, e);
            }
            else if (action == DialogEventArgs.eCONST.COMMENTREMOVE_REMOVE)
            {
                dlgCommentRemove_OnClickRemove(null, e);
            }
            else if (action == DialogEventArgs.eCONST.COMMENTREMOVE_GOTO)
            {
                dlgCommentRemove_OnClickGoto(null, e);
            }
            // this is sent from options dialog really
            else if (action == DialogEventArgs.eCONST.COMMENTREMOVE_MOVEMARKERTO)
            {
                // Handled like COMMENTREMOVE_OK: the me, floater or list marker selected by
                // e.Index moves to e.Position.
                dlgCommentRemove_OnClickOK(null, e);
            }
            // this is sent from options dialog really
            else if (action == DialogEventArgs.eCONST.GOTO_ADDRESS)
            {
                dlgCommentRemove_OnClickGotoAddress(null, e);
            }
            // Options dialog -----------------------------------
            else if (action == DialogEventArgs.eCONST.FOLLOWME)
            {
                dlgOptions_OnClickFollowMe(null, e);
            }
            else if (action == DialogEventArgs.eCONST.CLEARMARKERS)
            {
                dlgOptions_OnClickClearMarkers(null, e);
            }
            else if (action == DialogEventArgs.eCONST.SELECTRACE)   // race name in options marker selected
            {
                if (!e.ShowOptionsDlg)      // user has selected one - oherwise it's an edit operation and show dialog
                {
                    dlgOptions_OnClickSelectRace(null, e);
                }
            }
            else if (action == DialogEventArgs.eCONST.SAVEMARKERS)
            {
                if (!e.ShowOptionsDlg)      // user has selected one - oherwise it's an edit operation and show dialog
                {
                    dlgOptions_OnClickSaveMarkers(null, e);
                }
            }
            else if (action == DialogEventArgs.eCONST.CREATERACE)       // if CANCEL - don't change me
            {
                // Keeps the supervisor object the dialog built; nothing is written to either
                // database here.
                mSupervisor = e.Supervisor;
            }
            else if (action == DialogEventArgs.eCONST.PLAYEROK)       // just for later use
            {
                mPlayer = e.Player;
            }

            // Player dialog ------------------------------------
            else if (action == DialogEventArgs.eCONST.PLAYERSET)
            {
                // The start time is written into the race record before upload, so every device
                // that downloads the file computes the same end time from StartTime plus the time
                // limit.
                if (IsNetworkOn())
                {
                    DBRace race = dbrace.GetRace();
                    if (race != null)
                    {
                        ShowOverlay("", "Uploading Race...");

                        var racename = race.Name;
                        var passwd = race.PlayerPW;

                        race.StartTime = DateTime.Now;
                        dbrace.UpdateRace(race);

                        // UploadRace returns false rather than throwing, so a failure only adds an
                        // alert and the overlay is still hidden below.
                        if (!await UploadRace(racename, passwd))
                            ShowAlert("Error Uploading Race!");

                        HideOverlay();
                    }
                    else
                    {
                        ShowAlert("No Race Selected!");
                    }
                }
                else
                {
                    ShowAlert("No network connection. Ensure GPS and data are turned on");
                }
            }
            else if (action == DialogEventArgs.eCONST.PLAYERREADY)
            {
                if (IsNetworkOn())
                {
                    ShowOverlay("", "Downloading Race...");

                    // The local race database is deleted only when the race exists in cloud
                    // storage; a failed check leaves the local race in place.
                    if (await CheckIfRaceExists(e.Player.RaceName, e.Player.Password))
                    {
                        dbrace.DeleteDataBase();
                        if (!await DownloadRace(e.Player.RaceName, e.Player.Password))
                            ShowAlert("Error Downloading Race!");
                    }
                    else
                    {
                        ShowAlert("No Race to download!  Check your typing and try again");
                    }

                    HideOverlay();
                }
                else
                {
                    ShowAlert("No network connection. Ensure GPS and data are turned on");
                }
            }
            else if (action == DialogEventArgs.eCONST.PLAYERJOINRACE)
            {
                if (IsNetworkOn())
                {
                    // Kept before the check so PlayerJoinRace can read the race name, password and
                    // player name from it.
                    mPlayer = e.Player;

                    if (await CheckIfRaceExists(e.Player.RaceName, e.Player.Password))
                    {
                        // Join a Race
                        PlayerJoinRace();
                    }
                    else
                    {
                        ShowPlayerDialog();
                        ShowAlert("No Race to download!  Check your typing and try again");
                    }
                }
                else
                {
                    // Without a network the player dialog is reopened with the shared arguments,
                    // and the alert opens on top of it.
                    var transaction = FragmentManager.BeginTransaction();
                    dlgPlayer playerDialog = new dlgPlayer();
                    playerDialog.SetDialogArgs(mDlgArgs);
                    playerDialog.Show(transaction, "Player");

                    ShowAlert("No network connection. Ensure GPS and data are turned on");
                }
            }
            else if (action == DialogEventArgs.eCONST.BEGINRACE)
            {
                // if dlg was RUNNING - exit
                if (e.IsRunning)
                {
                    ExitTheRace();
                }
                // BEGIN
                else
                {
                    mSupervisor = e.Supervisor;
                }
            }
            else if (action == DialogEventArgs.eCONST.OPTIONS)
            {
                // Options are saved at once, then the map type, marker distance titles and status
                // labels are redrawn with the new values.
                mUnits = e.Units;
                mMapType = e.MapType;
                mZoomLevel = e.ZoomLevel;

                DBOptions opt = db.GetOptions();
                opt.MapType = (int)mMapType;
                opt.Units = (int)mUnits;
                opt.ZoomLevel = mZoomLevel;
                db.UpdateOptions(opt);

                SetMapType();
                UpdateDistances();
                DrawAll();
            }
        

            // This refers to player and supervisor info of marker when they long-click on it
            // this gets set from the CommentRemove dialog (parent) from the DialogArgs
            // or RACENAME dialog


            if (e.ShowOptionsDlg)
            {
                // The flag is cleared before the options dialog opens, so the next dismiss does
                // not reopen it.
                mDlgArgs.ShowOptionsDlg = false;
                ShowOptionsDialog();
            }
            if (e.ShowMarkerDlg)
            {
                // e.Index comes from GetMarkerIndex, so -2 fetches the me marker, -3 the floater
                // and -1 gives null.
                e.Marker = GetMarker(e.Index);
                e.ShowMarkerDlg = false;
                ShowMarkerDialog(e.Marker);
            }
            if (e.ShowListDlg)
            {
                e.ShowListDlg = false;
                var transactionList = FragmentManager.BeginTransaction();
                dlgList = new dlgFromList();
                dlgList.SetTitle("Goto Location");
                dlgList.SetDialogArgs(e);
                dlgList.Show(transactionList, "List");
            }
         }

        #endregion
        #region Right Column Methods

        // this is the timer used during a race to display the remaining time, and
        // update the report team
        private void StartTimer()
        {
            // Any earlier timer is stopped and disposed first, so only one race timer ticks at a
            // time; its one-second interval sets how often the countdown and the found check run.
            if (timer != null)
                StopTimer();
            timer = new System.Timers.Timer(1000);
            // Elapsed fires on a thread-pool thread, which is why RaceTimerUpdate posts its work
            // to the UI thread.
            timer.Elapsed += RaceTimerUpdate;
            timer.Start();
        }
        private void StopTimer()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }
        private void RaceTimerUpdate(object sender, ElapsedEventArgs e)
        {
            // All work is posted to the UI thread because it changes views and map markers and
            // writes the race database.
            RunOnUiThread(() =>
            {
                if (RaceTimer.IsRunning)
                {
                    DateTime now = DateTime.Now;
                    TimeSpan span = RaceTimer.EndTime.Subtract(now);
                    // Example: with 1 day, 2 h, 3 min and 4 s left the label reads "1d 02:03:04";
                    // under a day it reads only "02:03:04".
                    if (span.Days < 1)
                        RaceTimer.TimeRemaining = span.ToString(@"hh\:mm\:ss");
                    else
                        RaceTimer.TimeRemaining = span.ToString(@"%d") + "d " +
                           span.ToString(@"hh\:mm\:ss");

                    // Once time is up, a supervisor who created the race goes through EndTheRace
                    // and anyone else through ExitTheRace; both clear IsRunning, so the found
                    // check below is skipped on that tick.
                    if (span <= TimeSpan.FromSeconds(0))
                    {
                        if (Global.IsSupervisor && mSupervisor.IsCreator)
                            EndTheRace();
                        else
                            ExitTheRace();
                    }
                    if (Global.IsPlayer && RaceTimer.IsRunning)            // dismissed when user selects OK or exits fragment
                        CheckMarkerFound();

                    DrawButtons();  // to show race in progress
                }
            });
        }

        // called when supervisor ends race or timer expires on supervisor screen
        private void FinalUpdate()
        {
            if (!IsNetworkOn())
            {
                return;
            }

            ShowOverlay("", "");

            // Reloads markers from the race database with found markers not hidden; IsRunning is
            // already false, so DrawAll draws no nearest-marker lines.
            LoadMarkersFromRace(false);
            DrawAll();

            HideOverlay();
        }
        // called when timer expires on supervisor screen
        private void CleanUp(string racename, string passwd)
        {
            if (!IsNetworkOn())
            {
                return;
            }

            ShowOverlay("", "");

            dbrace.UpdateTeamMarkerInfo(Teams);     // if it's supervisor, updates these before upload

            LoadMarkersFromRace(false);
            DrawAll();

            HideOverlay();
        }

        #endregion
        #region Helper Methods

        // reads the rules text from the assets
        private string GetRules()
        {
            string rules = "";
            // The whole asset is read on each call, and ShowOptionsDialog calls this and
            // GetCommands every time the options open.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(Assets.Open("Rules.txt")))
            {
                rules = reader.ReadToEnd();
            }
            return rules;
        }

        // reads the commands text from the assets
        private string GetCommands()
        {
            string commands = "";
            using (System.IO.StreamReader reader = new System.IO.StreamReader(Assets.Open("Commands.txt")))
            {
                commands = reader.ReadToEnd();
            }
            return commands;
        }

        private bool IsNetworkOn()
        {
            // A null ActiveNetworkInfo means no network; a connected network does not show that
            // the storage service can be reached.
            Android.Net.NetworkInfo networkInfo = ((Android.Net.ConnectivityManager)GetSystemService(ConnectivityService)).ActiveNetworkInfo;
            return networkInfo != null && networkInfo.IsConnected;
        }

        // display dialogs

        private void ShowOverlay(string title, string message)
        {
            var transaction = FragmentManager.BeginTransaction();
            // Only the latest overlay is remembered, which HideOverlay dismisses.
            loadingOverlay = new LoadingOverlay(title, message);
            loadingOverlay.Show(transaction, "");
        }
        private void HideOverlay()
        {
            loadingOverlay.Dismiss();
        }

        private void ShowPlayerDialog()
        {
            var transaction = FragmentManager.BeginTransaction();
            dlgPlay = new dlgPlayer();
            dlgPlay.SetDialogArgs(mDlgArgs);
            dlgPlay.Show(transaction, "Player");
        }
        private void ShowMarkerDialog(Marker marker)    // and edit
        {
            var transaction = FragmentManager.BeginTransaction();
            dlgCommentRemove = new dlgCommentRemove();
            // GetMarkerColor, GetMarkerComment and GetMarkerIndex each look the marker up in
            // Markers by map Id; the index stored here is what the dismiss handlers use later to
            // find the marker again.
            mDlgArgs.Color = GetMarkerColor(marker);
            mDlgArgs.Comment = GetMarkerComment(marker);
            mDlgArgs.Index = GetMarkerIndex(marker);
            mDlgArgs.Position = marker.Position;
            mDlgArgs.CurrentLocation = mCurrentLocation;
            mDlgArgs.MarkerType = GetMarkerType(marker);
            mDlgArgs.IsRunning = RaceTimer.IsRunning;
            mDlgArgs.IsSupervisor = Global.IsSupervisor;
            // These two flags tell the shared dialogs which screen opened them; ShowOptionsDialog
            // sets the opposite pair.
            mDlgArgs.FromMarkerDlg = true;
            mDlgArgs.FromOptionsDlg = false;
            dlgCommentRemove.SetDialogArgs(mDlgArgs);
            dlgCommentRemove.Show(transaction, "Marker");
        }
        private void ShowOptionsDialog() // and edit
        {
            var transaction = FragmentManager.BeginTransaction();
            this.dlgOptions = new dlgOptions();
            mDlgArgs.Player = mPlayer;
            mDlgArgs.Supervisor = mSupervisor;
            mDlgArgs.Color = red;
            if (mMeMarker != null)
                mDlgArgs.Position = mMeMarker.Position;
            else
                mDlgArgs.Position = null;
            // With no me marker GetMarkerIndex returns -1, and the OK handler then places a new me
            // marker at the chosen position.
            mDlgArgs.Index = GetMarkerIndex(mMeMarker);
            mDlgArgs.Marker = mMeMarker;
            mDlgArgs.MarkerType = eMarkerType.ME;
            mDlgArgs.CurrentLocation = mCurrentLocation;
            mDlgArgs.FollowMe = mFollowMe;
            mDlgArgs.Units = mUnits;
            mDlgArgs.MapType = mMapType;
            mDlgArgs.Rules = GetRules();
            mDlgArgs.Commands = GetCommands();
            mDlgArgs.IsRunning = RaceTimer.IsRunning;
            mDlgArgs.IsSupervisor = Global.IsSupervisor;
            mDlgArgs.IsPlayer = Global.IsPlayer;
            // A supervisor with an empty supervisor password counts as a monitor;
            // CheckIfRaceInProgress gives restored supervisors who did not create the race an
            // empty password.
            mDlgArgs.IsMonitor = Global.IsSupervisor && mSupervisor.SupervisorPW == "";
            mDlgArgs.ZoomLevel = mZoomLevel;
            mDlgArgs.CanSaveRace = mCanSaveRace;
            mDlgArgs.AutoRefreshOn = mAutoUpdateOn;
            mDlgArgs.HasRace = dbrace.DoesRaceExist();
            mDlgArgs.FromMarkerDlg = false;
            mDlgArgs.FromOptionsDlg = true;
            // The refresh button is hidden only for a player during a running race in sequence
            // mode.
            mDlgArgs.HideRefreshButton = RaceTimer.IsRunning && Global.IsPlayer && mFindInSequence;
            this.dlgOptions.SetDialogArgs(mDlgArgs);
            dlgOptions.Show(transaction, "Options");
        }
        private void ShowTeamInfoDialog()
        {
            // Teams is replaced by the sorted list before the dialog receives it, so later updates
            // work on the sorted order.
            Teams = Global.SortTeams(Teams);
            var transaction = FragmentManager.BeginTransaction();
            mDlgArgs.IsSupervisor = Global.IsSupervisor;     // used within this fragment - propagated downward?
            mDlgArgs.IsPlayer = Global.IsPlayer;
            mDlgArgs.AutoRefreshOn = mAutoUpdateOn;
            mDlgArgs.HasRace = dbrace.DoesRaceExist();
            mDlgArgs.IsRunning = RaceTimer.IsRunning;
            mDlgArgs.HideRefreshButton = RaceTimer.IsRunning && Global.IsPlayer && mFindInSequence;       // for ZoomToClosest btn
            dlgTeamList = new dlgListTeams(Teams, mDlgArgs, false);
            dlgTeamList.SetTitle("Team Info");
            dlgTeamList.Show(transaction, "Team Info");
        }

        private void ShowTeamInfoDialogIntializing()
        {
            var transaction = FragmentManager.BeginTransaction();
            dlgTeamList = new dlgListTeams(Teams, mDlgArgs, true);
            dlgTeamList.SetTitle("Team Info");
            dlgTeamList.Show(transaction, "Team Info");
        }

        private void LoadMarkers(string locName)  // by supervisor, race creator
        {
            // When no location has that name the method returns and the current markers stay
            // unchanged.
            DBLocation Loc = db.GetLocationByName(locName);
            if (Loc != null)
            {
                // LoadLocation passes not defined zoom 0 here
                if (Loc.ZoomLevel[0] > 0) mZoomLevel[0] = Loc.ZoomLevel[0];
                if (Loc.ZoomLevel[1] > 0) mZoomLevel[1] = Loc.ZoomLevel[1];
                // Existing markers are cleared only once the location is found; the me and floater
                // markers stay, because clearME defaults to false.
                ClearMarkers();
                List<DBMarker> DB_markers = db.GetAllMarkers(Loc.Id);
                if (DB_markers.Count > 0)
                {
                    for (int i = 0; i < DB_markers.Count; i++)
                    {
                        // create a marker
                        MyMarker mymarker = new MyMarker();
                        // The stored Color field is cast directly to a marker type; markers loaded
                        // here can be dragged, unlike race markers.
                        mymarker.Type = (eMarkerType)DB_markers[i].Color;
                        mymarker.Title = DB_markers[i].Comment;

                        // create a marker
                        mymarker.M = AddMarker(DB_markers[i].Lat, DB_markers[i].Lng, mymarker.Type, "", true);
                        // The entry is added even when AddMarker returned null for unparsable
                        // coordinates, so it counts in Markers but has no map marker.
                        Markers.Add(mymarker);
                    }
                }
            }
        }   

        /// <summary>
        /// Rebuilds Markers from the race database. Each entry keeps its stored colour in
        /// SavedType, while Type may become FOUND or CURRENT, and whether a map marker is created
        /// depends on the running state, sequence mode and hidefound. The list order matches the
        /// database order, which found lists and MyTeam refer to by index.
        /// </summary>
        private void LoadMarkersFromRace(bool hidefound, int current = 0)
        {
            ClearMarkers(false);
            List<DBMarker> DB_markers = dbrace.GetAllMarkers();
            {
                int i;
                bool found;
                for (i = 0; i < DB_markers.Count; i++)
                {
                    // create a marker
                    MyMarker mymarker = new MyMarker();
                    mymarker.SavedType = (eMarkerType)DB_markers[i].Color;

                    // if PLAYER - sets color of marker based on whether found or not 
                    if (Global.IsPlayer)
                    {
                        // In player mode the found state comes from MyTeam, by list index.
                        found = MyTeam.IsIndexFound(i);
                    }
                    else
                        if (Global.IsSupervisor || (Global.IsPlayer && !(RaceTimer.IsRunning)))
                    {
                        // Outside player mode the found list of the selected team is scanned for
                        // this index; with mTeamSelected at zero no marker counts as found.
                        if (mTeamSelected > 0)
                        {
                            found = false;
                            List<int> found_array = dbrace.GetMarkersFound(mTeamSelected);
                            for (int f = 0; f < found_array.Count; f++)     // found_array is basically the array of markerno's able to be found
                            {
                                if (i == found_array[f])
                                    found = true;
                            }

                        }
                        else
                            found = false;      // no team or race yet - see dlgOptions_OnClickEdit
                    }
                    else
                        found = false;      // no team or race yet
                    // found markers are always marked while running, otherwise only when hiding them
                    if ((found && RaceTimer.IsRunning) || ((found && !RaceTimer.IsRunning) && (hidefound)))
                        mymarker.Type = eMarkerType.FOUND;
                    else
                        mymarker.Type = (eMarkerType)DB_markers[i].Color;


                    // For sequence play, the entry whose title starts with the number current
                    // becomes CURRENT. Example: the title "3,by the gate" parses to 3 and matches
                    // a current of 3; a title whose first field is not a number parses to 0 and
                    // cannot match, since current is above zero here.
                    if (current > 0)
                    {
                        int mnum = 0;
                        string[] pc = DB_markers[i].Comment.Trim().Split(new char[] {','});
                        if (pc.Length >= 1)
                        {
                            int.TryParse(pc[0], out mnum);
                        }
                        if (mnum == current)
                            mymarker.Type = eMarkerType.CURRENT;

                    }


                    // converts android locations to mymarkers for speed
                    mymarker.Title = DB_markers[i].Comment;
                    // Lat and Lng are strings parsed with the current culture; text that does not
                    // parse throws here, before AddMarker's own TryParse is reached.
                    mymarker.Pos = new LatLng(double.Parse(DB_markers[i].Lat), double.Parse(DB_markers[i].Lng));

                    // In sequence mode during a race only the CURRENT entry gets a map marker,
                    // drawn in its saved colour; every other entry keeps a null M.
                    if (RaceTimer.IsRunning && mFindInSequence && mymarker.Type == eMarkerType.CURRENT)
                        mymarker.M = AddMarker(DB_markers[i].Lat, DB_markers[i].Lng, mymarker.SavedType, "", false);
                    else if (RaceTimer.IsRunning && mFindInSequence)
                        mymarker.M = null;
                    else if (RaceTimer.IsRunning)
                    {
                        // Otherwise, during a race, a found entry is drawn only when hidefound is
                        // false; a hidden one keeps a null M.
                        if (!found)
                            mymarker.M = AddMarker(DB_markers[i].Lat, DB_markers[i].Lng, mymarker.Type, "", false);
                        else if (!hidefound)
                            mymarker.M = AddMarker(DB_markers[i].Lat, DB_markers[i].Lng, mymarker.Type, "", false);
                    }
                    else
                        mymarker.M = AddMarker(DB_markers[i].Lat, DB_markers[i].Lng, mymarker.Type, "", false);

                    Markers.Add(mymarker);
                }
            }
        }

        private void LoadMarkersFromRace(int current = 0)
        {
            ClearMarkers(false);
            List<DBMarker> DB_markers = dbrace.GetAllMarkers();
            {
                for (int i = 0; i < DB_markers.Count; i++)
                {
                    // create a marker and ge the info
                    MyMarker mymarker = new MyMarker();
                    mymarker.Type = (eMarkerType)DB_markers[i].Color;
                    mymarker.SavedType = (eMarkerType)DB_markers[i].Color;
                    mymarker.Title = DB_markers[i].Comment;
                    // what is the type of marker is pin, in game mode we'll paint the  current pins with
                    if (current > 0)
                    {
                        int mnum = 0;
                        string[] pc = DB_markers[i].Comment.Trim().Split(new char[] { ',' });
                        if (pc.Length >= 1)
                        {
                            int.TryParse(pc[0], out mnum);
                        }
                        if (mnum == current)
                            mymarker.Type = eMarkerType.CURRENT;
                    }

                    mymarker.Pos = new LatLng(double.Parse(DB_markers[i].Lat), double.Parse(DB_markers[i].Lng));
                    // create a marker and add it to the map, renovated to hide the marker that isn't the current marker 
                    // if we're playing in sequence, so the player cannot walk to the next one
                    if (RaceTimer.IsRunning && mFindInSequence && mymarker.Type == eMarkerType.CURRENT)
                        mymarker.M = AddMarker(DB_markers[i].Lat, DB_markers[i].Lng, mymarker.SavedType, "", false);
                    else if (RaceTimer.IsRunning && mFindInSequence)
                        mymarker.M = null;
                    else
                        mymarker.M = AddMarker(DB_markers[i].Lat, DB_markers[i].Lng, mymarker.Type, "", false);
                    Markers.Add(mymarker);
                }
            }
        }

        private void ShowAlert(string message, string title = "", string btnText = "OK")
        {
            // Each call opens a new message fragment, so an alert shown right after another dialog
            // appears on top of it.
            var transaction = FragmentManager.BeginTransaction();
            dlgMessage messageBox = new dlgMessage(title, message, btnText);
            messageBox.Show(transaction, "");
        }

        private void PlayNotification()
        {
            // this throws an error in KitKat but not in Android 6.0 ???
            if (Android.OS.Build.VERSION.SdkInt <= Android.OS.BuildVersionCodes.LollipopMr1)
            {
                Notification.Builder builder = new Notification.Builder(this);
                builder.SetDefaults(NotificationDefaults.Sound | NotificationDefaults.Vibrate);
                Notification notification = builder.Build();
                NotificationManager notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;
                const int notificationId = 0;
                notificationManager.Notify(notificationId, notification);
            }
        }

        // play cash register wav file
        private void PlaySoundFound()
        {
            PlaySound("cash.wav");
        }

        // play trumpet wav file
        private void PlaySoundStart()
        {
            PlaySound("trumpet.wav");
        }

        // play trumpet wav file
        private void PlaySoundFinish()
        {
            // PlaySound runs on a thread-pool task that nobody awaits, so ending the race does not
            // wait for the sound to finish.
            Task.Run(() =>
            {
                PlaySound("trumpet.wav");
            });
        }




        // plays an asset.wav
        private Task PlaySound(string filename)
        {
            // Each call creates its own MediaPlayer and holds it in activePlayers while it plays;
            // the completion handler releases it, takes it out of the list and completes the
            // returned task.
            Android.Media.MediaPlayer player = new Android.Media.MediaPlayer();
            lock (activePlayers)
                activePlayers.Add(player);
            TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();

            // for phone
            {
                // The asset is opened as a descriptor over the packaged file; offset and length
                // mark the sound inside the package, and the descriptor is closed once
                // SetDataSource has it.
                var fileDescriptor = Assets.OpenFd(filename);
                player.Prepared += (sender, args) =>
                {
                    player.Start();
                };

                player.Completion += (sender, args) =>
                {
                    var completedPlayer = (MediaPlayer)sender;
                    completedPlayer.Release();
                    lock (activePlayers)
                        activePlayers.Remove(completedPlayer);
                    player.Release();
                    lock (activePlayers)
                        activePlayers.Remove(player);
                    task.SetResult(true);
                };
                player.SetDataSource(fileDescriptor.FileDescriptor, fileDescriptor.StartOffset, fileDescriptor.Length);
                fileDescriptor.Close();
                player.Prepare();
            }

            return task.Task;
        }

        /* for start up of app - there are 3 processes that can remain after closing the app
         * a player, a supervisor before running, or a supervisor after running */

        private void SaveInitToFile(bool issupervisor, bool iscreator)
        {
            // Writes one comma-separated line that LoadInitFromFile reads back by position.
            // Example: a player line is player, IsReporter, MyName, MyPlayerNo, MyTeamNo,
            // Password, RaceName, MyLastName; a comma inside any name or password shifts every
            // later field.
            string line = "";
            if (issupervisor)
            {
                line += "supervisor";           //0
                line += "," + mSupervisor.DateCreated.ToString();
                line += "," + iscreator.ToString();
                line += "," + mSupervisor.NumOfTeams.ToString();
                line += "," + mSupervisor.PlayerPW;
                line += "," + mSupervisor.RaceName;
                line += "," + mSupervisor.SupervisorPW;
                line += "," + mSupervisor.TimeLimit.ToString();
                line += "," + mSupervisor.TimeUnits;
                line += "," + mSupervisor.CanSaveRace.ToString();
            }
            else // ispalyer
            {
                line += "player";               // 0
                line += "," + mPlayer.IsReporter.ToString();
                line += "," + mPlayer.MyName;
                line += "," + mPlayer.MyPlayerNo.ToString();
                line += "," + mPlayer.MyTeamNo.ToString();
                line += "," + mPlayer.Password;
                line += "," + mPlayer.RaceName;
                line += "," + mPlayer.MyLastName;
            }
            string Filename = "init.dat";        // stored along with SQL database
            // Passing false opens the file for overwrite, so only the latest setup line is kept.
            using (System.IO.StreamWriter file =
                new System.IO.StreamWriter(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), Filename), false))
            {
                file.WriteLine(line);
            }
        }

        private bool LoadInitFromFile()
        {
            string Filename = "init.dat";        // stored along with SQL database
            string fullpath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), Filename);
            if (System.IO.File.Exists(fullpath))
            {
                string line = "";
                using (System.IO.StreamReader file =
                    new System.IO.StreamReader(fullpath))
                {
                    line = file.ReadLine();
                }

                // Fields are taken by position; a line with too few fields throws, and a first
                // field that is neither supervisor nor player loads nothing but still returns
                // true.
                string[] tokens = line.Split(new char[] { ',' });

                if (tokens[0] == "supervisor")
                {
                    mSupervisor = new Supervisor();
                    // DateTime.Parse reads the culture-formatted text written by SaveInitToFile,
                    // so both sides depend on the same device culture.
                    mSupervisor.DateCreated = DateTime.Parse(tokens[1]);
                    mSupervisor.IsCreator = bool.Parse(tokens[2]);
                    mSupervisor.NumOfTeams = int.Parse(tokens[3]);
                    mSupervisor.PlayerPW = tokens[4];
                    mSupervisor.RaceName = tokens[5];
                    mSupervisor.SupervisorPW = tokens[6];
                    mSupervisor.TimeLimit = int.Parse(tokens[7]);
                    mSupervisor.TimeUnits = tokens[8];
                    mSupervisor.CanSaveRace = bool.Parse(tokens[9]);
                }
                else if (tokens[0] == "player")
                {
                    mPlayer = new Player();
                    mPlayer.IsReporter = bool.Parse(tokens[1]);
                    mPlayer.MyName = tokens[2];
                    mPlayer.MyPlayerNo = int.Parse(tokens[3]);
                    mPlayer.MyTeamNo = int.Parse(tokens[4]);
                    mPlayer.Password = tokens[5];
                    mPlayer.RaceName = tokens[6];
                    mPlayer.MyLastName = tokens[7];
                }
                return true;
            }
            return false;
        }

        private void DeleteInitFile()
        {
            string Filename = "init.dat";        // stored along with SQL database
            string fullpath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), Filename);
            if (System.IO.File.Exists(fullpath))
            {
                System.IO.File.Delete(fullpath);
            }
        }

        private bool DoesInitFileExist()
        {
            string Filename = "init.dat";        // stored along with SQL database
            string fullpath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), Filename);
            return System.IO.File.Exists(fullpath);
        }

        // checks whether the player is close enough to a marker to count it as found
        private void CheckMarkerFound()
        {
            // Without a fix nothing is checked on this tick.
            if (mCurrentLocation != null)
            {
                // Entries with a null M are skipped, so hidden found markers and, in sequence
                // mode, every marker except the current one cannot be reached.
                for (int i = 0; i < Markers.Count; i++)
                {
                    if (Markers[i].M != null)
                    {
                        int mnum = 0;
                        string[] pc = Markers[i].Title.Trim().Split(new char[] { ',' });
                        if (pc.Length >= 1)
                        {
                            int.TryParse(pc[0], out mnum);
                        }

                        LatLng markerPos = new LatLng(Markers[i].M.Position.Latitude, Markers[i].M.Position.Longitude);
                        LatLng myPos = new LatLng(mCurrentLocation.Latitude, mCurrentLocation.Longitude);
                        // Both units are computed and either threshold counts, so the looser one
                        // decides: for resolution 10 that is 10 ft (about 3.05 m), for 30 it is 10
                        // m (about 32.8 ft). Example: a marker 3.04 m away is 9.97 ft and counts
                        // at resolution 10.
                        double meters = GetDistance(myPos, markerPos, eUnits.METERS);
                        double feet = GetDistance(myPos, markerPos, eUnits.FEET);

                        bool found = false;
                        if (mResolution == 10 && (meters <= 3 || feet <= 10))
                            found = true;
                        else if (mResolution == 30 && (meters <= 10 || feet <= 30))
                            found = true;

                        // IsIndexFound keeps the same list index from being counted twice.
                        if (found && !MyTeam.IsIndexFound(i))
                        {
                            found = false;
                            // in sequence only the current marker counts, then the next one becomes current
                            if (mFindInSequence && mnum > 0 && mCurrent == mnum)
                            {
                                // In sequence mode a reached marker counts only if its number
                                // equals mCurrent. Numbers above it are then tried one at a time
                                // up to 1000, and the first entry whose title starts with that
                                // number becomes current. Example: after finding 3, when no title
                                // starts with 4, a marker numbered 5 becomes current.
                                found = true;
                                mnum++;
                                bool nextFound = false;
                                for (; mnum <= 1000 && !nextFound; mnum++)
                                {
                                    for (int j = 0; j < Markers.Count; j++)
                                    {
                                        int nextnum = 0;
                                        string[] nc = Markers[j].Title.Trim().Split(new char[] { ',' });
                                        if (nc.Length >= 1)
                                        {
                                            int.TryParse(nc[0], out nextnum);
                                        }
                                        if (nextnum == mnum)
                                        {
                                            mCurrent = nextnum;
                                            // In sequence mode ChangeMarkerToCurrent adds a map
                                            // marker in the saved colour, so the next target
                                            // appears on the map.
                                            Markers[j].M = ChangeMarkerToCurrent(Markers[j]);
                                            nextFound = true;
                                            break;
                                        }
                                    }
                                }
                                // CurrentMarker is saved even when no higher number exists;
                                // mCurrent then keeps the number just reached.
                                DBRace race = dbrace.GetRace();
                                race.CurrentMarker = mCurrent;
                                dbrace.UpdateRace(race);
                            }
                            if (!mFindInSequence)
                                found = true;

                            if (found)
                            {
                                // The find is recorded in MyTeam, the shared Teams list and the
                                // race database before the map marker changes, so a restart sees
                                // it.
                                DateTime now = DateTime.Now;
                                MyTeam.MarkersFound.Add(i);
                                MyTeam.UpdateMarkersFound();
                                MyTeam.Finished = now;
                                // HowLong is measured from the race start, so it gives the time of
                                // the latest find, which GetPlayMode shows.
                                MyTeam.HowLong = now - RaceTimer.StartTime;
                                Global.UpdateTeamsFromMyTeam(Teams, MyTeam);
                                dbrace.UpdateMyTeam(MyTeam);
                                Markers[i].M = ChangeMarkerToFound(Markers[i]);
                                PlaySoundFound();
                                // Without sequence mode the loop stops after the first find on
                                // each tick; in sequence mode the camera frames the next target
                                // and the method returns.
                                if (!mFindInSequence)
                                    break;
                                ZoomToClosestMarker();
                                return;
                            }
                        }
                    }
                }
            }
        }



        // returns false if database is empty or does not exist or there is no race
        // shouldStartTheRace means that the user killed the app during a race but before time ran out
        private bool CheckIfRaceInProgress(out bool shouldStartTheRace)
        {
            shouldStartTheRace = false;
            // this catches the condition when a supervisor, prior to the start of a race, 
            // kills the app without completing the initialization
            if (DoesInitFileExist())
            {
                // The saved setup line is read into mSupervisor or mPlayer, then the file and the
                // race database are deleted, so an interrupted setup starts over.
                LoadInitFromFile();
                DeleteInitFile();
                dbrace.DeleteDataBase();
                return false;
            }
            if (dbrace.DoesRaceExist())
            {
                DBRace race = null;
                DBPlayer player = null;
                DBSupervisor creator = null;

                // Any failure while reading the race, player or supervisor record is treated as a
                // broken race, and the race database is deleted.
                try
                {
                    race = dbrace.GetRace();
                    player = dbrace.GetPlayer();
                    creator = dbrace.GetSupervisor();
                }
                catch
                {
                    dbrace.DeleteDataBase();
                    return false;
                }

                if (race != null)   //  we will just assume the user was playing a valid race
                {
                    // The end time is rebuilt from the stored start time plus the time limit. For
                    // example, a start at 10:00 with a 90 minute limit gives 11:30. A race that
                    // StopTheRace ended keeps its stored EndTime (MinValue means not ended).
                    DateTime endtime = race.EndTime != DateTime.MinValue ? race.EndTime : race.StartTime.Add(race.GetTimeLimit());
                    RaceTimer.StartTime = race.StartTime;
                    RaceTimer.EndTime = endtime;

                    // Saving rules, found distance and sequence position are restored from the
                    // race record before the role-specific branches below.
                    mCanSaveRace = race.CanSave;
                    mResolution = race.Resolution;
                    mCurrent = race.CurrentMarker;
                    // Sequence mode is inferred from a non-zero stored current marker.
                    mFindInSequence = mCurrent != 0;

                    if (player != null)
                    {
                        // from  race
                        mPlayer = new Player();
                        mPlayer.RaceName = race.Name;
                        mPlayer.Password = race.PlayerPW;
                        // Points mode is stored as a SupervisorPW of "1" in the race record.
                        mUsePoints = race.SupervisorPW == "1";
                        // from player table
                        mPlayer.MyName = player.MyName.Split(new char[] { ',' })[0];
                        mPlayer.MyPlayerNo = player.MyPlayerNo;
                        mPlayer.MyTeamNo = player.MyTeamNo;
                        mPlayer.IsReporter = player.IsReporter;
                        // The stored name is first and last name joined by a comma, as
                        // PlayerJoinRace writes it, and index 0 and 1 split it back.
                        mPlayer.MyLastName = player.MyName.Split(new char[] { ',' })[1];

                        mPlayMode = ePlayMode.PLAYER;
                        Global.IsPlayer = true;
                        // Team data is restored only when this player's team exists; if the end
                        // time is still ahead, follow-me turns on and OnMapReady restarts the
                        // race.
                        if (dbrace.GetTeam(mPlayer.MyTeamNo) != null)
                        {
                            if ((endtime.Subtract(DateTime.Now) > TimeSpan.FromSeconds(0)))         // shouldStartTheRace is set during init!!
                            {
                                mFollowMe = true;
                                shouldStartTheRace = true;
                            }
                            Global.UpdateTeamsFromDB(dbrace.GetAllTeams(), Teams, 1, RaceTimer.StartTime);     // for polylines
                            MyTeam = Global.UpdateMyTeamFromDB(dbrace.GetMyTeam(), RaceTimer.StartTime);       // for textbox
                            MyTeam.MarkersFound = dbrace.GetMyMarkersFound();
                            MyTeam.UpdateMarkersFound();
                            if (MyTeam.Finished != DateTime.MinValue)
                                MyTeam.HowLong = MyTeam.Finished - RaceTimer.StartTime;           // in progress update
                            else
                                MyTeam.HowLong = TimeSpan.FromSeconds(0);
                            Global.UpdateTeamsFromMyTeam(Teams, MyTeam);

                        }
                        // When the race will not restart, each team's found list is loaded so the
                        // results of the ended race can be shown.
                        if (!shouldStartTheRace)
                        {
                            for (int t = 0; t < Teams.Count; t++)
                            {
                                Global.UpdateMarkersFoundFromDB(dbrace.GetMarkersFound(Teams[t].TeamNo),
                                    Teams, Teams[t].TeamNo);
                            }
                        }
                    }
                    else if (creator != null)
                    {
                        // from race
                        mSupervisor = new Supervisor();
                        mSupervisor.RaceName = race.Name;
                        mSupervisor.IsCreator = creator.IsCreator;
                        // A supervisor who did not create the race gets an empty password, which
                        // ShowOptionsDialog reports as monitor mode.
                        mSupervisor.SupervisorPW = (creator.IsCreator) ? creator.Password : "";
                        mSupervisor.PlayerPW = race.PlayerPW;
                        mSupervisor.TimeLimit = (float)race.TimeLimit;
                        mSupervisor.TimeUnits = race.Units;
                        mSupervisor.DateCreated = race.DateCreated;
                        mSupervisor.NumOfTeams = race.NumOfTeams;
                        mSupervisor.CanSaveRace = race.CanSave;
                        mSupervisor.Resolution = race.Resolution;

                        mPlayMode = ePlayMode.SUPERVISOR;
                        Global.IsSupervisor = true;
                        // activate timer and if over, end race
                        if ((endtime.Subtract(DateTime.Now) > TimeSpan.FromSeconds(0)))  // shouldStartTheRace is set during init!!
                        {
                            shouldStartTheRace = true;
                        }
                    }
                    return true;
                }
                else
                    dbrace.DeleteDataBase();
            }
            return false;
        }

        /// <summary>
        /// Shuffles which comment belongs to which marker while positions and colours stay put, so
        /// the sequence numbers at the start of the comments land on different markers.
        /// </summary>
        private void MakeRandomSequence()
        {
            // write directly to database - don't worry about Markers list
            List<DBMarker> markers = dbrace.GetAllMarkers();

            List<string> coms = new List<string>();
            List<int> list = new List<int>();
            for (int i = 0; i < markers.Count; i++)
            {
                list.Add(i);
                string s = markers[i].Comment;
                coms.Add(s);
            }
            list = RndShuffle.RandomPermutation<int>(list);
            RndShuffle.ShuffleOld<int>(list);
            RndShuffle.Shuffle<int>(list);

            string[] chunk;
            string comment = "";

            // Marker i receives the comment of marker list[i]; splitting on commas and joining
            // again rebuilds the trimmed comment. Example: with list [2, 0, 1], marker 0 takes
            // marker 2's comment.
            for (int i = 0; i < markers.Count; i++)
            {
                chunk = coms[list[i]].Trim().Split(new char[] { ',' });
                if (chunk.Length >= 1)
                {
                    comment = chunk[0];
                    if (chunk.Length >= 2)
                    {
                        for (int j = 1; j < chunk.Length; j++)
                            comment += ("," + chunk[j]);
                    }
                    markers[i].Comment = comment;
                }
            }

            // Written straight to the race database; StartTheRace reloads Markers from it right
            // after this call.
            dbrace.SaveMarkers(markers);
        }




        #endregion
        #region Marker Dialog Event Handlers

        private void dlgCommentRemove_OnClickGotoAddress(object sender, DialogEventArgs e)
        {
            // The target marker is kept in mDlgArgs.Marker, where the geocoding method reads it
            // once the response arrives.
            mDlgArgs.Marker = GetMarker(e.Index);
            mDlgArgs.Address = e.Address;
            mDlgArgs.Name = e.Name;
            // GoogleGeoCoder's static name and address fields carry the request into
            // GetLatLngFromAddressAndMoveMarker.
            GoogleGeoCoder.name = e.Name;
            /*
             * rules for Google Address and lat/lon
             * 1. If there is no name - then update the Marker with the GoogleAddress we get
             * 2. If there is a placename
             *      if there is an address - google for the Lat/Lng
             *      if there is no address - query the database for the placename
             *          if found - just update the Lat/Lng
             *          if not found - add a location to the database
             *              - update the Marker with the placename and address
             */

            if (e.Name != "")
            {
                DBLocation loc = db.GetLocationByName(e.Name);
                if (loc != null)
                {
                    if ((e.Name != loc.Name) || (e.Address != loc.Address))
                    {
                        loc.Name = e.Name;
                        loc.Address = e.Address;
                        db.UpdateLocation(loc);
                    }
                }
                else
                {
                    // A new location is stored with empty coordinates; they are filled in once
                    // geocoding returns a result.
                    loc = new DBLocation();
                    loc.Name = e.Name;
                    loc.Address = e.Address;
                    loc.Lat = "";
                    loc.Lng = "";
                    db.InsertLocation(loc);
                }

                // Geocoding runs only when an address was given; a name alone only stores or
                // updates the location.
                if (e.Address != "")
                {
                    GoogleGeoCoder.address = e.Address;
                    // This is an async void call, so the handler returns before the marker moves.
                    GetLatLngFromAddressAndMoveMarker();
                }
            }
            else
            {

                if (e.Address != "")
                {
                    GoogleGeoCoder.address = e.Address;
                    GetLatLngFromAddressAndMoveMarker();
                }
            }
        }

        private void dlgCommentRemove_OnClickRemove(object sender, DialogEventArgs e)
        {
            // Removing the me marker also removes the floater through RemoveMeMarker.
            if (IsMeMarker(GetMarker(e.Index)))
            {
                RemoveMeMarker();
                if (mButtonSelected == eButtons.ME) mButtonSelected = eButtons.NONE;
            }
            else if (IsFloaterMarker(GetMarker(e.Index)))
            {
                RemoveMarker(ref mFloaterMarker);
            }
            else
            {
                // List markers are removed by Id and taken out of Markers, which shifts the
                // indices of later entries.
                RemoveMarker(Markers[e.Index].M);
            }
            UpdateDistances();
            DrawAll();
        }

        private void dlgCommentRemove_OnClickOK(object sender, DialogEventArgs e)
        {
            // Index -1 means no marker was chosen, and the me marker is placed at the dialog's
            // position.
            if (IsMeMarker(GetMarker(e.Index)) || (e.Index == -1))
            {
                SetMeMarker(e.Position, "");
            }
            else if (IsFloaterMarker(GetMarker(e.Index)))
            {
                SetFloaterMarker(e.Position, "");
            }
            else
            {
                // The map marker moves, and the comment goes into the list entry's Title, which
                // race logic parses for sequence numbers.
                Markers[e.Index].M.Position = e.Position;
                SetMarkerComment(Markers[e.Index].M, e.Comment);
            }

            mDlgArgs.Address = e.Address;
            mDlgArgs.Name = e.Name;
            mDlgArgs.Position = e.Position;
            
            UpdateDistances();
            DrawAll();
        }

        private void dlgCommentRemove_OnClickGoto(object sender, DialogEventArgs e)
        {
            dlgCommentRemove_OnClickOK(null, e);
            // moves camera to new location of marker with det configured zoom

            mZoom = (mZoom == eZoom.CLOSEST ? eZoom.PUTT : mZoom);

            // The zoom level is read before the toggle below, so the next goto uses the other of
            // TEE and PUTT and repeated gotos zoom in and out in turn.
            MoveCameraToPositionAnimate(e.Position, mZoomLevel[(int)mZoom]);
            // toggle between TEE and PUTT
            mZoom = ((mZoom == eZoom.TEE) ? eZoom.PUTT : ((mZoom == eZoom.PUTT) ? eZoom.TEE : eZoom.PUTT));
        }


        #endregion
        #region Options Dialog Event Handlers

        private void dlgOptions_OnClickClearMarkers(object sender, DialogEventArgs e)
        {
            // Clears every marker including the me marker, deletes the race database and drops the
            // player and supervisor objects.
            mUsePoints = false;
            ResetMarkersAndRace();
            DrawAll();
            mDlgArgs.SelectMarkers = "";
            mDlgArgs.Name = "";         // db name of race marker is placed. how will this conflict with google goto db search?
        }

        private void dlgOptions_OnClickFollowMe(object sender, DialogEventArgs e)
        {
            // Tracking follows follow-me, so turning follow-me on also centres the camera on each
            // new fix.
            mFollowMe = !mFollowMe;
            mTrackingOn = mFollowMe;            // follow me button resets trackme button

            // set marker and or move camera
            if (mFollowMe && (mCurrentLocation != null))
            {
                SetMeMarker(mCurrentLocation);
                MoveCameraToPositionAnimate(mCurrentLocation);
            }
            UpdateDistances();
            DrawAll();
        }

        private void dlgOptions_OnClickSelectRace(object sender, DialogEventArgs e)
        {
            // The me and floater markers stay (clearME is false) while the location's markers
            // replace the rest; ResetTheRace still deletes the race database.
            ResetMarkersAndRace(false);
            LoadMarkers(e.Name);
            mDlgArgs.SelectMarkers = e.Name;

            // The camera is fitted only when the location brought markers.
            if (Markers.Count > 0)
                ZoomToAllMarkers();
            UpdateDistances();
        }

        private void dlgOptions_OnClickSaveMarkers(object sender, DialogEventArgs e)
        {
            // the OK button has been clicked
            // whateve was in the name in the options dialog should be the name here
            if (Markers.Count == 0)
            {
                ShowAlert("There are no markers to save");
                return;
            }
            // zoom level only relevant if a player
            if (dbrace.DoesRaceExist())        // if a player is in action, then copy the marker LatLng to db name.sqlite
            {
                // save markers to player - the entirety of Markers
                db.SaveMarkers(e.Name, Markers, e.ZoomLevel[0], e.ZoomLevel[1]);
                mDlgArgs.SelectMarkers = e.Name;
            }
            else
            {
                // Both branches save every entry of Markers under the dialog's name together with
                // its two zoom levels.
                db.SaveMarkers(e.Name, Markers, e.ZoomLevel[0], e.ZoomLevel[1]);
                mDlgArgs.SelectMarkers = e.Name;
            }
        }
        #endregion
        private void InitializeLocationManager()
        {
            // Enabled providers with fine accuracy are preferred, with coarse as fallback; the
            // first one returned is used, and string.Empty marks that none qualify.
            mLocationManager = (LocationManager)GetSystemService(LocationService);
            Criteria criteriaForLocationService = new Criteria
            {
                Accuracy = Accuracy.Fine
            };
            Criteria coarseCriteriaForLocationService = new Criteria
            {
                Accuracy = Accuracy.Coarse
            };

            IList<string> acceptableLocationProviders =
                mLocationManager.GetProviders(criteriaForLocationService, true);
            if (acceptableLocationProviders.Count == 0)
            {
                acceptableLocationProviders = mLocationManager.GetProviders(coarseCriteriaForLocationService, true);
            }

            if (acceptableLocationProviders.Count > 0)
            {
                mLocationProvider = acceptableLocationProviders[0];
            }
            else
            {
                mLocationProvider = string.Empty;
            }

            // if gps and other location services are not on, this displays a wan=rning and bos choices
            if (!mLocationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                // Only the GPS provider is checked; OK opens the system location settings, and
                // tapping outside does not dismiss the dialog.
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Location Services Not Active");
                alert.SetMessage("You will need to enable GPS & Location services for this app");
                alert.SetPositiveButton("OK", (senderAlert, args) =>
                {
                    Intent myIntent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                    StartActivity(myIntent);//Show Location Setting 
                });

                Dialog dialog = alert.Create();
                dialog.SetCanceledOnTouchOutside(false);
                dialog.Show();
            }

        }

        public void OnLocationChanged(Location location)
        {
            // interface for LocationManager.RequestLocationUpdates
            mCurrentLocation = location;
            if (mCurrentLocation == null)
            {
                lblLocation.Text = GetString(Resource.String.Location_unavailable);
            }
            else
            {
                // Formatting with ten decimals and parsing back rounds each coordinate before it
                // is shown.
                double Lat = Double.Parse(mCurrentLocation.Latitude.ToString("N10"));
                double Lng = Double.Parse(mCurrentLocation.Longitude.ToString("N10"));
                lblLocation.Text = string.Format("{0}, {1}", Lat, Lng);

                // A fix moves the me marker and its lines only in follow-me mode; with tracking on
                // the camera also jumps to it without animation.
                if (mFollowMe)
                {
                    SetMeMarker(mCurrentLocation);
                    if (mTrackingOn)
                    {
                        MoveCameraToPosition(mCurrentLocation);
                    }
                    UpdateDistances();
                    DrawReferenceLines();
                }
            }
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }


        // apparently vital for getting location service to restart after Pause
        protected override void OnResume()
        {
            base.OnResume();

            if (mLocationProvider != "")
            {
                // Zero minimum time and distance request every update the provider delivers, each
                // arriving in OnLocationChanged.
                mLocationManager.RequestLocationUpdates(mLocationProvider, 0, 0, this);
            }
        }

        // apparently vital for getting location service to restart after Pause
        protected override void OnPause()
        {
            base.OnPause();
            // Updates stop while paused and restart in OnResume.
            mLocationManager.RemoveUpdates(this);

        }

        private async void GetLatLngFromAddressAndMoveMarker()
        {
            // The MAPRACE_GEOCODE_URL environment variable can replace the geocoding endpoint;
            // otherwise the public endpoint is used.
            string url = Environment.GetEnvironmentVariable("MAPRACE_GEOCODE_URL") ?? "https://maps.googleapis.com/maps/api/geocode/json";
            // EscapeDataString encodes spaces and commas so the address travels as one query
            // value; a null address becomes empty.
            string address = "address=" + string.Format("{0}", Uri.EscapeDataString(GoogleGeoCoder.address ?? ""));
            string key = "key=" + string.Format("{0}", "YOUR_GOOGLE_GEOCODING_API_KEY");
            string uri = url + "?" + address + "&" + key;
            // FnHttpRequest returns the literal "Error" on any failure, which is checked before
            // parsing.
            var response = await FnHttpRequest(uri);
            GoogleGeoCoder.result = response;
            if (GoogleGeoCoder.result != "Error")
            {
                // Deserialize the GoogleGeoCoder.result string into a data structure
                //  parse the interesting parts
                //
                // a page that is not JSON, such as a network's sign-in page, changes nothing
                GoogleGeoCodeClass output = null;
                try { output = JsonConvert.DeserializeObject<GoogleGeoCodeClass>(GoogleGeoCoder.result); }
                catch (JsonException) { }

                // Only status "OK" is used, and then only the first result's formatted address and
                // location.
                if(output != null && output.status == "OK")
                {
                    GoogleGeoCoder.addressFmt = output.results[0].formatted_address;
                    // the service writes invariant numbers; the app keeps coordinates in the phone's own form
                    string lat = double.Parse(output.results[0].geometry.location.lat, CultureInfo.InvariantCulture).ToString();
                    string lng = double.Parse(output.results[0].geometry.location.lng, CultureInfo.InvariantCulture).ToString();
                    // move either the floater or me marker to the new tracklocation position
                    if (lat != "" && lng != "")
                    {

                        // The marker saved by the dialog handler decides what moves: the me marker
                        // (also when none was saved), the floater, or a list marker.
                        if (IsMeMarker(mDlgArgs.Marker) || mDlgArgs.Marker == null)
                        {
                            SetMeMarker(lat, lng, "");
                        }
                        else if (IsFloaterMarker(mDlgArgs.Marker))
                        {
                            SetFloaterMarker(lat, lng, "");
                        }
                        else
                        {
                            mDlgArgs.Marker.Position = new LatLng(double.Parse(lat), double.Parse(lng));
                        }

                        // now update the db if it's a new name
                        if (GoogleGeoCoder.name != "")
                        {
                            // Coordinates are stored only on a location that already exists; the
                            // address handler created it beforehand if it was missing.
                            DBLocation loc = db.GetLocationByName(GoogleGeoCoder.name);
                            if (loc != null)
                            {
                                loc.Lat = lat;
                                loc.Lng = lng;
                                db.UpdateLocation(loc);
                            }

                        }
                        // now move the camera to the new marker
                        mZoom = (mZoom == eZoom.CLOSEST ? eZoom.PUTT : mZoom);
                        // CLOSEST becomes PUTT above because only the two stored zoom levels can
                        // be used as indices.
                        MoveCameraToPositionAnimate(lat, lng, mZoomLevel[(int)mZoom]);
                        UpdateDistances();
                        DrawAll();
                    }
                }
            }
        }

        async Task<string> FnHttpRequest(string strUri)
        {
            // The client is disposed in finally whether or not the download succeeds, and every
            // exception turns into the string "Error".
            System.Net.WebClient webclient = new System.Net.WebClient();
            string strResult;
            try
            {
                strResult = await webclient.DownloadStringTaskAsync(new Uri(strUri));
                Console.WriteLine(strResult);
            }
            catch
            {
                strResult = "Error";
            }
            finally
            {
                if (webclient != null)
                {
                    webclient.Dispose();
                    webclient = null;
                }
            }
            return strResult;
        }

        #region Race Provisioning
        private void StartTheRace()
        {

            // IsRunning is set first because LoadMarkersFromRace and DrawAll below branch on it.
            RaceTimer.IsRunning = true;

            // make a random markers sequence
            DBRace race = dbrace.GetRace();
            // Only a player shuffles, and only once: RndSeq is cleared and saved, so a restart
            // keeps the same order.
            if (race.RndSeq && Global.IsPlayer)
            {
                MakeRandomSequence();
                race.RndSeq = false;
                dbrace.UpdateRace(race);
            }
            // load markers from db
            LoadMarkersFromRace(mHideFoundMarkers);
            ZoomToAllMarkers();
            DrawAll();

            // get the current marker if the are in the sequence
            if (Global.IsPlayer && (mCurrent == 0))
                for (int i = 0; i < Markers.Count; i++)
                {
                    // A fresh player race turns on sequence mode only if some marker's title
                    // starts with 1; that marker becomes current and is saved in the race record.
                    string[] pc = Markers[i].Title.Trim().Split(new char[] { ',' });
                    if (pc.Length >= 1)
                    {
                        int mnum = 0;
                        if (int.TryParse(pc[0], out mnum))
                        {
                            if (mnum == 1)
                            {
                                mFindInSequence = true;
                                mCurrent = mnum;
                                race.CurrentMarker = mCurrent;
                                dbrace.UpdateRace(race);
                                break;
                            }

                        }
                    }
                }

            // some marker magic if they must play in a sequence
            if (Global.IsPlayer && mCurrent > 0)
            {
                // Markers are loaded a second time so the current number is applied, which in
                // sequence mode hides every other marker.
                LoadMarkersFromRace(mHideFoundMarkers, mCurrent);
                ZoomToAllMarkers();
                DrawAll();
            }

            mAutoUpdateOn = false;
            StartTimer();            // GLOBAL

            // The setup file is deleted once the race runs, because the race database now holds
            // the restart state.
            DeleteInitFile();
            // play start sound
            PlaySoundStart();
        }

        private void EndTheRace()
        {
            RaceTimer.IsRunning = false;
            StopTimer();              // there is no distance, checkfound, or race elapsed timer
            PlaySoundFinish();
            if (Global.IsSupervisor)
            {
                // The supervisor path writes team found info to the race database, then reloads
                // and redraws the markers.
                CleanUp(mSupervisor.RaceName, mSupervisor.PlayerPW);
            }
            DrawAll();              // there is no more update timer
            RemoveThreeLines();
            // StopTheRace stores an end time equal to the start, so a later start-up sees the race
            // as over.
            StopTheRace();
            ShowAlert("The time for this race has expired!");
        }

        // A player clicks exit
        // submits after timer has run out - view stats
        // or supervisor has chosen to finish the race button
        private void ExitTheRace()
        {
            RaceTimer.IsRunning = false;
            StopTimer();              // there is no distance, checkfound, or race elapsed timer
            PlaySoundFinish();
            if (Global.IsSupervisor)
            {
                FinalUpdate();              // there is no more update timer
            }
            // Follow-me turns off on exit, so later fixes no longer move the me marker.
            mFollowMe = false;
            DrawAll();
            RemoveThreeLines();
            StopTheRace();
            ShowAlert("The time for this race has expired!");
        }

        // clears the play mode, the teams and the race database
        private void ResetTheRace()
        {
            // Both role flags are cleared before the race database is deleted and the status
            // labels are redrawn.
            Global.IsPlayer = false;
            Global.IsSupervisor = false;
            mPlayMode = ePlayMode.NONE;
            Teams.Clear();
            dbrace.DeleteDataBase();
            mCanSaveRace = true;
            DrawAll();
        }


        private void StopTheRace()
        {
            // this is if the application gets stopped while running - will check endts
            // resume to see if should continue or end the race
            DBRace race = dbrace.GetRace();     // you're already in the race and DB, I shouldn't have to check this
            if (race != null)
            {
                // EndTime becomes StartTime, which is not MinValue, so CheckIfRaceInProgress uses
                // it and finds no time left.
                race.EndTime = race.StartTime;
                dbrace.UpdateRace(race);
            }
        }        

        private void InitializationFailed()
        {
            ShowAlert("Initialization Failed!");
            // The race database and the setup file are removed so the next start-up finds neither
            // a partial race nor a setup to undo.
            dbrace.DeleteDataBase();
            Global.InitializationFailed = true;
            Global.IsInitializing = false;
            DeleteInitFile();
        }


        private async void PlayerJoinRace()
        {

            if (IsNetworkOn())
            {
                // The setup file is written first so that, if the app dies during setup, the next
                // start finds it and discards the partial race.
                SaveInitToFile(false, false);
                // preliminary removal of player data for a new race
                ClearMarkers(true);
                // All markers including me were cleared just above, and this deletes the race
                // database before the new one is downloaded.
                ResetTheRace();
                Global.ResetInitParams();
                ShowOverlay("", "Initializing Race...");
                // populate race data
                if (!Global.DownloadRaceSuccess)
                    Global.DownloadRaceSuccess = await DownloadRace(mPlayer.RaceName, mPlayer.Password);
                // The download is tried only when Global.DownloadRaceSuccess is not already set.
                if (Global.DownloadRaceSuccess)
                {
                    mButtonSelected = eButtons.NONE;
                    DBRace race = dbrace.GetRace();
                    if (race != null)
                    {
                        // A race can be joined only while its start plus time limit is still
                        // ahead; a late player gets InitializationFailed.
                        DateTime end = race.StartTime.Add(race.GetTimeLimit());
                        if (end.Subtract(DateTime.Now) > TimeSpan.FromSeconds(0))
                        {
                            HideOverlay();

                            mCanSaveRace = race.CanSave;
                            mUsePoints = (race.SupervisorPW == "1");
                            mUnits = (eUnits)race.DistanceUnits;

                            // set the player stuff - by convention reporter is always #1
                            mPlayer.IsReporter = true;
                            mFindInSequence = false;

                            // set the timer
                            RaceTimer.StartTime = race.StartTime;
                            RaceTimer.EndTime = end;

                            // and the MyTeam stuff
                            mTeamSelected = 1;
                            // This device plays as player 1 on team 1, and a single team record is
                            // inserted both as its own team and into the team table.
                            mPlayer.MyPlayerNo = 1;
                            mPlayer.MyTeamNo = 1;
                            // add a new team record
                            DBTeam newteam = new DBTeam();
                            // The team name is first and last name joined by a comma, the form
                            // CheckIfRaceInProgress splits again.
                            newteam.Name = mPlayer.MyName + "," + mPlayer.MyLastName;
                            newteam.Found = 0;
                            newteam.TeamNo = 1;
                            newteam.ReporterNo = 1;
                            newteam.EndTime = DateTime.MinValue;
                            newteam.Lat = "";
                            newteam.Lng = "";
                            newteam.RaceId = race.Id;
                            dbrace.InsertMyTeam(newteam);
                            dbrace.InsertTeam(newteam);     // needed for updating geo coords

                            // UpdateTeamsFromDB fills Teams and returns this device's team, which
                            // becomes MyTeam.
                            MyTeam = Global.UpdateTeamsFromDB(dbrace.GetAllTeams(), Teams, mPlayer.MyTeamNo, RaceTimer.StartTime);      // for polylines

                            // add the player's name and team (always 1)
                            dbrace.InsertPlayer(mPlayer.MyName + "," + mPlayer.MyLastName, mPlayer.MyPlayerNo, mPlayer.MyTeamNo, mPlayer.IsReporter);
                            mZoomLevel = race.ZoomLevel;
                            mResolution = race.Resolution;

                            // and the MyApp members and the global bools
                            mCurrent = 0;
                            mPlayMode = ePlayMode.PLAYER;
                            Global.IsPlayer = true;

                            // begin the race
                            mFollowMe = true;
                            // mCurrent was zeroed above, so StartTheRace looks for a marker
                            // numbered 1 to start a sequence.
                            StartTheRace();
                        }
                        else
                        {
                            HideOverlay();
                            InitializationFailed();
                        }
                         
                    }
                    else
                    {
                        HideOverlay();
                        InitializationFailed();
                    }


                }
                else
                {
                    HideOverlay();
                    ShowPlayerDialog();
                    ShowAlert("No Race to download!  Check your typing and try again.");
                }
            }
            else
            {
                HideOverlay();
                ShowAlert("No network connection. Ensure GPS and data are turned on");
            }

        }
        // only allow the player to start the race in the running interval
        // show back and start button only when appropriate
        // tell the race player if he is too early
        private async Task<bool> DownloadRace(string racename, string passwd)
        {
            try
            {
                // Global.GetRaceName builds the remote file name from race name and password, and
                // the download lands on the local race database path; any exception returns false.
                await Azure.DownloadFile(Global.GetRaceName(racename, passwd), dbrace.PathToDatabase());
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private async Task<bool> UploadRace()
        {
            try
            {
                if(dbrace.DoesDataBaseExist())
                {
                    var finfo = new System.IO.FileInfo(dbrace.PathToDatabase());
                    if(finfo.Length > 0)
                    {
                        await Azure.UploadFile(Global.GetRaceName(mSupervisor.RaceName, mSupervisor.PlayerPW), dbrace.PathToDatabase());
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private async Task<bool> UploadRace(string racename, string passwd)
        {
            try
            {
                // An absent or empty database file is not uploaded and returns false.
                if (dbrace.DoesDataBaseExist())
                {
                    var finfo = new System.IO.FileInfo(dbrace.PathToDatabase());
                    if (finfo.Length > 0)
                    {
                        await Azure.UploadFile(Global.GetRaceName(racename, passwd), dbrace.PathToDatabase());
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private async Task<bool> DeleteRace(string racename, string passwd)
        {
            try
            {
                    await Azure.DeleteContainer(Global.GetRaceName(racename, passwd));
                    return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        // checks whether the race is available in the cloud storage

        private async Task<bool> CheckIfRaceExists(string racename, string passwd)
        {
            try
            {
                // Any exception, such as a lost connection, counts as the race not existing.
                return await Azure.DoesContainerExist(Global.GetRaceName(racename, passwd));
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
        #region Map Stuff
        // ======================  G O O G L E   M A P   S T U F F ========================================================================

        private void SetupMap()
        {
            if (gMap == null)
            {
                // map_fragment is an android fragment
                // get the fragment from the android id specified in the layout.xml file "map"
                MapFragment mapFragment = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.map_fragment);
                // call the interface OnMapReady
                mapFragment.GetMapAsync(this);
            }
        }

        public void OnMapReady(GoogleMap map)
        {
            // when the app is first created if the google play api is not installed on the device
            // then the map will not likely be loaded and we will wind up here with a null value of map
            if (map == null)
                return;
            // Event handlers are attached once for each map object received.
            gMap = map;
            SetMapType();
            gMap.MapClick += gMap_MapClick;
            gMap.InfoWindowClick += gMap_InfoWindowClick;
            gMap.MarkerClick += gMap_MarkerClick;
            gMap.MarkerDragEnd += gMap_MarkerDragEnd;
            gMap.MarkerDragStart += gMap_MarkerDragStart;
            gMap.MarkerDrag += gMap_MarkerDrag;
            gMap.MapLongClick += gMap_MapLongClick;
            // bug circumvention
            DrawAllMarkers();
            // Markers, the me position and the floater position are static and outlive an activity
            // instance; DrawAllMarkers above recreates them on this map before the lines and
            // buttons are drawn.
            DrawReferenceLines();
            DrawButtons();
            // A race found at start-up is restarted only now, since StartTheRace adds markers and
            // moves the camera.
            if (IsRaceStartOnBootUp)
            {
                StartTheRace();
            }
            else
            {
                if(DoesRaceExist)
                {
                    LoadMarkersFromRace(false);
                    DrawAll();
                }
            }
        }

        // zooms to all the race markers
        private void gMap_MapLongClick(object sender, GoogleMap.MapLongClickEventArgs e)
        {
            // dontzoom is used to prevent this operation when dragging markers around
            if (!mDontZoom && !RaceTimer.IsRunning)
                ZoomToAllMarkers();
        }

        // if I marker, show options dialog
        // if another marker, show comments dialog and if supervisor, the number found
        private void gMap_InfoWindowClick(object sender, GoogleMap.InfoWindowClickEventArgs e)
        {
            ShowMarkerDialog(e.Marker);
        }

        // if a marker button was selected, tapping on the map will add a marker of that color there
        // else tap on open water will add me marker
        // floater markers are optional "rows of seven dwarfs"
        private void gMap_MapClick(object sender, GoogleMap.MapClickEventArgs e)
        {
            // cannot add a marker while race is running
            if (RaceTimer.IsRunning && mFollowMe)
                return;

            // Nothing is added during a race with follow-me on, because the check above returns
            // first.
            Marker AddedMarker = null;

            // An armed colour adds a list marker at the tap, while ME replaces the me marker.
            switch (mButtonSelected)
            {
                case eButtons.M1:
                    AddedMarker = AddMarkerClick(e.Point, eMarkerType.PIN1, "");
                    break;
                case eButtons.M2:
                    AddedMarker = AddMarkerClick(e.Point, eMarkerType.PIN2, "");
                    break;
                case eButtons.M3:
                    AddedMarker = AddMarkerClick(e.Point, eMarkerType.PIN3, "");
                    break;
                case eButtons.M4:
                    AddedMarker = AddMarkerClick(e.Point, eMarkerType.PIN4, "");
                    break;
                case eButtons.ME:
                    AddedMarker = AddMarkerClick(e.Point, eMarkerType.ME, "ME");
                    break;

            }
            // if no marker was selected
            if (AddedMarker == null)
            {
                // With nothing armed, the first tap places the me marker and later taps move the
                // floater; with a floater but no me marker nothing is added.
                if ((mFloaterMarker == null) && (mMeMarker == null))
                {
                    SetMeMarker(e.Point);
                }
                else if (mMeMarker != null)
                {
                    SetFloaterMarker(e.Point);
                    AddedMarker = mFloaterMarker;
                }
            }
            else
            {
                // After a colour marker is added, the floater's info window is shown instead when
                // a floater exists.
                if (mFloaterMarker != null)
                {
                    AddedMarker = mFloaterMarker;
                }
            }
            UpdateDistances();
            DrawReferenceLines();
            DrawButtons();

            if (AddedMarker != null)
                AddedMarker.ShowInfoWindow();
        }

        // My marker or no title (a never used marker) always bring up the dialog
        private void gMap_MarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            // List marker titles hold distance text from UpdateDistances, so a blank title means
            // no distance has been computed; such markers open the dialog instead of an empty info
            // window.
            if (IsMeMarker(e.Marker) || e.Marker.Title.Trim() == "")
            {
                ShowMarkerDialog(e.Marker);
            }
            else
                e.Marker.ShowInfoWindow();
        }

        // called while dragging on a marker
        // bring back comment marker when drag is finished
        private void gMap_MarkerDrag(object sender, GoogleMap.MarkerDragEventArgs e)
        {
            // Distances and lines follow the marker during the drag, and reopening the info window
            // shows the updated title.
            UpdateDistances();
            DrawReferenceLines();

            e.Marker.ShowInfoWindow();
        }

        // don't let the map zoom while dragging
        private void gMap_MarkerDragStart(object sender, GoogleMap.MarkerDragStartEventArgs e)
        {
            mDontZoom = true;
        }

        // back to normal
        private void gMap_MarkerDragEnd(object sender, GoogleMap.MarkerDragEndEventArgs e)
        {
            mDontZoom = false;
        }

        private void btnM1_OnClick(object sender, EventArgs eventArgs)
        {
            // During a race M1 fits all visible markers instead of arming a colour.
            if (RaceTimer.IsRunning)
            {
                ZoomToAllMarkers();     // used to be zoom to me marker
            }
            else
            {
                mButtonSelected = ((mButtonSelected == eButtons.M1) ? eButtons.NONE : eButtons.M1);    // toggle
            }
            DrawButtons();
        }

        private void btnM2_OnClick(object sender, EventArgs eventArgs)
        {
            // During a race M2 does nothing.
            if (RaceTimer.IsRunning)
            {
                return;
            }
            else
                mButtonSelected = ((mButtonSelected == eButtons.M2) ? eButtons.NONE : eButtons.M2);
            DrawButtons();
        }

        private void btnM3_OnClick(object sender, EventArgs eventArgs)
        {
            if (RaceTimer.IsRunning)
            {
                // During a race M3 frames the me marker and the nearest marker not yet found.
                if (mMeMarker != null)
                    ZoomToClosestMarker();
            }
            else
            {
                mButtonSelected = ((mButtonSelected == eButtons.M3) ? eButtons.NONE : eButtons.M3);    // toggle
                DrawButtons();
            }
        }

        private void btnM4_OnClick(object sender, EventArgs eventArgs)
        {
            if (RaceTimer.IsRunning)
            {
                return;
            }
            else
                mButtonSelected = ((mButtonSelected == eButtons.M4) ? eButtons.NONE : eButtons.M4);    // toggle
            DrawButtons();
        }
        private void btnME_OnClick(object sender, EventArgs eventArgs)
        {
            if (mMeMarker != null)          // already have one
            {
                // during race toggle zoom type
                if (RaceTimer.IsRunning)
                {
                    // During a race each tap centres the me marker at the current zoom entry and
                    // then advances the entry; from CLOSEST the tap only advances.
                    if (mZoom != eZoom.CLOSEST)
                        MoveCameraToPosition(mMeMarker.Position, mZoomLevel[(int)mZoom]);

                    switch (mZoom)
                    {
                        // cycles CLOSEST -> PUTT -> TEE -> PUTT -> TEE......
                        case eZoom.CLOSEST:
                            mZoom = eZoom.PUTT;
                            break;
                        case eZoom.PUTT:
                            mZoom = eZoom.TEE;
                            break;
                        case eZoom.TEE:
                            mZoom = eZoom.PUTT;
                            break;
                    }
                }
                // toggle when not racing
                else
                {
                    // Outside a race the first tap centres on the me marker at the first zoom
                    // level and arms ME; the next tap disarms it.
                    if (mButtonSelected != eButtons.ME)
                    {
                        MoveCameraToPositionAnimate(mMeMarker.Position, mZoomLevel[0]);
                        mButtonSelected = eButtons.ME;
                    }
                    else
                        mButtonSelected = ((mButtonSelected == eButtons.ME) ? eButtons.NONE : eButtons.ME);    // toggle
                }
            }
            else if ((mMeMarker == null) && (mCurrentLocation != null))
            {
                // Without a me marker, a tap creates one at the current fix and centres on it.
                SetMeMarker(mCurrentLocation);
                MoveCameraToPositionAnimate(mMeMarker.Position, mZoomLevel[0]);
                DrawAll();
            }
            DrawButtons();
        }

        private void btnM1_OnLongClick(object sender, EventArgs eventArgs)
        {
            // A long press drops a marker of this colour at the current fix; it is ignored during
            // a race or without a fix.
            if (RaceTimer.IsRunning)
                return;
            if (mCurrentLocation != null)
            {
                AddMarkerClick(mCurrentLocation, eMarkerType.PIN1, "");
                UpdateDistances();
                DrawReferenceLines();
            }
        }

        private void btnM2_OnLongClick(object sender, EventArgs eventArgs)
        {
            if (RaceTimer.IsRunning)
                return;

            if (mCurrentLocation != null)
            {
                AddMarkerClick(mCurrentLocation, eMarkerType.PIN2, "");
                UpdateDistances();
                DrawReferenceLines();
            }
        }

        private void btnM3_OnLongClick(object sender, EventArgs eventArgs)
        {
            if (RaceTimer.IsRunning)
                return;

            if (mCurrentLocation != null)
            {
                AddMarkerClick(mCurrentLocation, eMarkerType.PIN3, "");
                UpdateDistances();
                DrawReferenceLines();
            }
        }

        private void btnM4_OnLongClick(object sender, EventArgs eventArgs)
        {
            if (RaceTimer.IsRunning)
                return;
            if (mCurrentLocation != null)
            {
                AddMarkerClick(mCurrentLocation, eMarkerType.PIN4, "");
                UpdateDistances();
                DrawReferenceLines();
            }
        }

        // shows the options dialog
        private void btnME_OnLongClick(object sender, EventArgs eventArgs)
        {
            ShowOptionsDialog();
        }

        private void lblUnits_OnClick(object sender, EventArgs eventArgs)
        {
            // The chosen unit is saved at once so it survives a restart.
            ToggleUnits();
            DBOptions opt = db.GetOptions();
            opt.Units = (int)mUnits;
            db.UpdateOptions(opt);
            UpdateDistances();
            DrawButtons();
        }

        private void lblLocation_OnClick(object sender, EventArgs eventArgs)
        {
            // Tracking can be toggled only while follow-me is on.
            if (mFollowMe)
            {
                mTrackingOn = !mTrackingOn;
                DrawButtons();
            }
        }

        private void lblTeam_OnClick(object sender, EventArgs eventArgs)
        {
            ShowTeamInfoDialog();
        }

        private void lblFound_OnClick(object sender, EventArgs eventArgs)
        {
            if (dbrace.DoesRaceExist())
            {
                // The hide toggle is refused only during a running race in sequence mode, where
                // visibility is tied to the current marker.
                if (!RaceTimer.IsRunning || !mFindInSequence)
                {
                    mHideFoundMarkers = !mHideFoundMarkers;
                    LoadMarkersFromRace(mHideFoundMarkers);
                    DrawAll();
                }

            }
        }
        // Distances, Lines, Markers, DrawAll, DrawAllMarkers
        #endregion
        #region Marker Provisioning


        // function to update the marker comments if distances are clicked to show them
        private void UpdateDistances()
        {
            // if no marker is me then we don't have a current location yet
            if (mMeMarker == null)
            {
                // Without a me marker every list title is blanked, which gMap_MarkerClick reads as
                // a marker that needs the dialog.
                for (int i = 0; i < Markers.Count; i++)
                    if (Markers[i].M != null)
                        Markers[i].M.Title = "";
                return;
            }

            // else show distances from me and other markers
            if (mMeMarker != null)
            {
                // Titles use the selected units in the F format, two decimals in most cultures,
                // without a unit label. Example: a marker 30.48 m away shows "100.00" in feet.
                for (int i = 0; i < Markers.Count; i++)
                    if (Markers[i].M != null)
                        Markers[i].M.Title = GetDistanceStr(mMeMarker.Position, Markers[i].M.Position);
                if (mFloaterMarker != null)
                    mFloaterMarker.Title = GetDistanceStr(mMeMarker.Position, mFloaterMarker.Position);
            }
        }

        // this removes the current visible marker and replaces it with a pink icon
        // the "found" markers are kept in the MyApp.Markers list and they are updated
        // by the unique identifier M.ID
        private Marker ChangeMarkerToFound(MyMarker M)
        {
            // Outside sequence mode the entry becomes FOUND and is redrawn in the found colour
            // unless found markers are hidden; in sequence mode its map marker is only removed.
            if (!mFindInSequence)
            {
                M.Type = eMarkerType.FOUND;
                if (!mHideFoundMarkers)
                {
                    // The new marker is built before the old one is removed because its position
                    // and title come from the old one; the ref call then sets the entry's M to
                    // null until the caller stores the result.
                    Marker m = AddMarker(M.M.Position, eMarkerType.FOUND, M.M.Title, false);
                    RemoveMarker(ref M.M);
                    return m;
                }
                else
                {
                    RemoveMarker(ref M.M);
                    return null;
                }
            }
            else
            {
                RemoveMarker(ref M.M);
                return null;
            }
        }

        private Marker ChangeMarkerToCurrent(MyMarker M)
        {
            if (!mFindInSequence)
            {
                M.Type = eMarkerType.CURRENT;
                Marker m = AddMarker(M.M.Position, eMarkerType.CURRENT, M.M.Title, false);
                RemoveMarker(ref M.M);
                return m;
            }
            // In sequence mode the entry usually has no map marker, so a new one is built from the
            // stored position, saved colour and comment.
            return AddMarker(M.Pos, M.SavedType, M.Title, false);
        }

        private void ClearMarkers(bool clearME = false)
        {
            // The me and floater markers go only when clearME is true.
            if ((mMeMarker != null) && clearME)
                RemoveMeMarker();
            // remove from map
            foreach (MyMarker mymarker in Markers)
            {
                if(mymarker.M != null)
                {
                    mymarker.M.Remove();
                    mymarker.M.Dispose();
                    mymarker.M = null;
                }
            }
            // remove from list
            Markers.Clear();
        }
        private void ResetMarkersAndRace(bool clearME = true)
        {
            ClearMarkers(clearME);
            ResetTheRace();
            mSupervisor = null;
            mPlayer = null;
        }
        // for me and floater marker
        // the viewer can only drag 2 ME, and FLOATER markers - & these are cleared on each new drawing of the map
        // see lat marker RaceProvisioning()

        private void SetMeMarker(string Lat, string Lng, string title = "")
        {
            LatLng pos = new LatLng(double.Parse(Lat), double.Parse(Lng));
            SetMeMarker(pos, title);
        }

        private void SetMeMarker(Location L, string title = "")
        {
            LatLng pos = new LatLng(L.Latitude, L.Longitude);
            SetMeMarker(pos, title);
        }

        /// <summary>
        /// The marker is replaced rather than moved, so its Id changes and any Marker held
        /// elsewhere, such as mDlgArgs.Marker, no longer matches it.
        /// </summary>
        private void SetMeMarker(LatLng pos, string title = "")
        {
            if (mMeMarker != null)
                RemoveMarker(ref mMeMarker);
            mMeMarkerPos = pos;
            mMeMarker = AddMarker(pos, eMarkerType.ME, "", true);

        }

        private void RemoveMeMarker()
        {
            // The floater belongs with the me marker, so both positions and both markers are
            // cleared together.
            mMeMarkerPos = null;
            mFloaterMarkerPos = null;
            RemoveMarker(ref mMeMarker);
            RemoveMarker(ref mFloaterMarker);
        }

        private void SetFloaterMarker(string Lat, string Lng, string title = "")
        {
            LatLng pos = new LatLng(double.Parse(Lat), double.Parse(Lng));
            SetFloaterMarker(pos, title);
        }
        private void SetFloaterMarker(LatLng pos, string title = "")
        {
            if (mFloaterMarker != null)
                RemoveMarker(ref mFloaterMarker);
            mFloaterMarkerPos = pos;
            mFloaterMarker = AddMarker(pos, eMarkerType.FLOATER, "", true);
        }
        private void RemoveMarker(ref Marker m)
        {
            // Because the field is passed by reference it becomes null here, and callers' null
            // checks see the marker as gone.
            if (m != null)
            {
                m.Remove();
                m.Dispose();
                m = null;
            }
        }
        private void RemoveMarker(Marker m)
        {
            // Only the first entry with a matching Id is removed; with no match nothing changes.
            for (int i = 0; i < Markers.Count; i++)
            {
                if (Markers[i].M.Id == m.Id)
                {
                    m.Remove();
                    m.Dispose();
                    Markers.Remove(Markers[i]);
                    break;
                }
            }
        }

        // can't just add a marker as it will be too easy to bloat on one location
        private Marker AddMarkerClick(string Lat, string Lng, eMarkerType type, string title, bool candrag = true)
        {
            LatLng Location = new LatLng(double.Parse(Lat), double.Parse(Lng));
            return AddMarkerClick(Location, type, title, candrag);
        }

        private Marker AddMarkerClick(LatLng pos, eMarkerType type, string title, bool candrag = true)
        {
            MyMarker mymarker = new MyMarker();     // this is a marker that is saved

            // Colour markers become new list entries; ME goes through SetMeMarker and does not
            // enter Markers, and any other type returns null.
            switch (type)
            {
                case eMarkerType.PIN1:
                    // create a marker
                    mymarker.M = AddMarker(pos, eMarkerType.PIN1, title, candrag);
                    // converts android locations to mymarkers for speed
                    mymarker.Type = eMarkerType.PIN1;
                    mymarker.Pos = pos;
                    Markers.Add(mymarker);
                    return mymarker.M;
                case eMarkerType.PIN2:
                    mymarker.M = AddMarker(pos, eMarkerType.PIN2, title, candrag);
                    // converts android locations to mymarkers for speed
                    mymarker.Type = eMarkerType.PIN2;
                    mymarker.Pos = pos;
                    Markers.Add(mymarker);
                    return mymarker.M;
                case eMarkerType.PIN3:
                    mymarker.M = AddMarker(pos, eMarkerType.PIN3, title, candrag);
                    // converts android locations to mymarkers for speed
                    mymarker.Type = eMarkerType.PIN3;
                    mymarker.Pos = pos;
                    Markers.Add(mymarker);
                    return mymarker.M;
                case eMarkerType.PIN4:
                    mymarker.M = AddMarker(pos, eMarkerType.PIN4, title, candrag);
                    // converts android locations to mymarkers for speed
                    mymarker.Type = eMarkerType.PIN4;
                    mymarker.Pos = pos;
                    Markers.Add(mymarker);
                    return mymarker.M;
                case eMarkerType.ME:
                    SetMeMarker(pos, title);
                    return mMeMarker;
            }
            return null;
        }

        private Marker AddMarkerClick(Location pos, eMarkerType type, string title, bool candrag = true)
        {
            return AddMarkerClick(new LatLng(pos.Latitude, pos.Longitude), type, title, candrag);
        }

        private Marker AddMarker(string Lat, string Lng, eMarkerType type, string title, bool candrag)
        {
            double lat = 0, lng = 0;
            // Coordinates that do not parse give null instead of throwing, and callers store that
            // null in the entry's M.
            if (double.TryParse(Lat, out lat) && double.TryParse(Lng, out lng))
            {
                return AddMarker(new LatLng(lat, lng), type, title, candrag);
            }
            return null;
        }

        private Marker AddMarker(LatLng pos, eMarkerType type, string title, bool candrag)
        {
            MarkerOptions mo = new MarkerOptions();
            mo.SetPosition(pos);
            mo.SetTitle(title);
            mo.Draggable(candrag);
            // Hues are degrees on the colour wheel and match GetMarkerColor: 0 red for me, 120
            // green, 240 blue, 60 yellow, 300 magenta, 30 orange for found, 180 cyan for floater
            // and team, 270 violet for current.
            switch (type)
            {
                case eMarkerType.PIN1:
                    mo.SetIcon(BitmapDescriptorFactory.DefaultMarker(120f));
                    break;
                case eMarkerType.PIN2:
                    mo.SetIcon(BitmapDescriptorFactory.DefaultMarker(240f));
                    break;
                case eMarkerType.PIN3:
                    mo.SetIcon(BitmapDescriptorFactory.DefaultMarker(60f));
                    break;
                case eMarkerType.PIN4:
                    mo.SetIcon(BitmapDescriptorFactory.DefaultMarker(300f));
                    break;
                case eMarkerType.FOUND:
                    mo.SetIcon(BitmapDescriptorFactory.DefaultMarker(30f));
                    break;
                case eMarkerType.FLOATER:
                    mo.SetIcon(BitmapDescriptorFactory.DefaultMarker(180f));
                    break;
                case eMarkerType.TEAM:
                    mo.SetIcon(BitmapDescriptorFactory.DefaultMarker(180f));
                    break;
                case eMarkerType.CURRENT:
                    mo.SetIcon(BitmapDescriptorFactory.DefaultMarker(270f));
                    break;
                case eMarkerType.ME:
                    mo.SetIcon(BitmapDescriptorFactory.DefaultMarker(0f));
                    break;
            }
            // gMap has to be set, so markers can be added only after OnMapReady.
            return gMap.AddMarker(mo);
        }

        #endregion
        #region Marker Utilities



        // these next 3 get marker info by converting marker ID's into indices
        // this is used by the comment/delete dialog
        private Color GetMarkerColor(Marker marker)
        {
            // type of marker is other
            if (mMeMarker != null)
                if (marker.Id == mMeMarker.Id)
                    return red;
            if (mFloaterMarker != null)
                if (marker.Id == mFloaterMarker.Id)
                    return cyan;

            // Int32.MinValue marks no match; a marker that is neither listed nor me nor floater
            // gets red.
            int index = Int32.MinValue;

            for (int i = 0; i < Markers.Count; i++)
            {
                if (Markers[i].M != null)
                    if (Markers[i].M.Id == marker.Id)
                    {
                        index = i;
                        break;
                    }
            }

            Color color = red;
            if (index >= 0)
            {
                switch (Markers[index].Type)
                {
                    case eMarkerType.PIN1:
                        color = green;
                        break;
                    case eMarkerType.PIN2:
                        color = blue;
                        break;
                    case eMarkerType.PIN3:
                        color = yellow;
                        break;
                    case eMarkerType.PIN4:
                        color = magenta;
                        break;
                    case eMarkerType.FOUND:
                        color = orange;
                        break;

                    // these cases should never happen - should never be here
                    case eMarkerType.FLOATER:
                        color = cyan;
                        break;
                    case eMarkerType.TEAM:
                        color = cyan;
                        break;
                    case eMarkerType.CURRENT:
                        // A CURRENT entry takes the colour it had in the race file, kept in
                        // SavedType.
                        switch (Markers[index].SavedType)
                        {
                            case eMarkerType.PIN1:
                                color = green;
                                break;
                            case eMarkerType.PIN2:
                                color = blue;
                                break;
                            case eMarkerType.PIN3:
                                color = yellow;
                                break;
                            case eMarkerType.PIN4:
                                color = magenta;
                                break;
                            case eMarkerType.FOUND:
                                color = orange;
                                break;

                        }
                        break;
                    case eMarkerType.ME:
                        color = red;
                        break;
                }
            }
            return color;
        }

        private string GetMarkerComment(Marker marker)
        {
            int index = Int32.MinValue;
            for (int i = 0; i < Markers.Count; i++)
            {
                if (Markers[i].M != null)
                    if (Markers[i].M.Id == marker.Id)
                    {
                        index = i;
                        break;
                    }
            }
            if (index >= 0)
            {

                // Returns the list entry's Title, which holds the comment, not the map marker's
                // distance title.
                return Markers[index].Title;
            }
            return "";       // for me or floater markers - in case eZoom.CLOSEST;

        }


        // type of marker is pin, in game mode we'll paint the last marker pink
        private eMarkerType GetMarkerType(Marker marker)
        {
            int index = Int32.MinValue;
            for (int i = 0; i < Markers.Count; i++)
            {
                if (Markers[i].M != null)
                    if (Markers[i].M.Id == marker.Id)
                    {
                        index = i;
                        break;
                    }
            }
            if (index >= 0)
            {
                // List entries are checked first, then the floater and the me marker; anything
                // else gives NONE.
                return Markers[index].Type;
            }
            if (mFloaterMarker != null)
                if (mFloaterMarker.Id == marker.Id)
                {
                    return eMarkerType.FLOATER;
                }
            if (mMeMarker != null)
                if (mMeMarker.Id == marker.Id)
                {
                    return eMarkerType.ME;
                }
            return eMarkerType.NONE;

        }

        private int GetMarkerIndex(Marker marker)
        {
            // Index codes: zero and up is a Markers position, -2 the me marker, -3 the floater, -1
            // null or unknown; GetMarker maps them back.
            if (marker == null)
                return -1;
            int index = Int32.MinValue;
            for (int i = 0; i < Markers.Count; i++)
            {
                if (Markers[i].M != null)
                    if (Markers[i].M.Id == marker.Id)
                    {
                        index = i;
                        break;
                    }
            }
            if (index >= 0)
            {
                return index;
            }

            if (mMeMarker != null)
            {
                if (mMeMarker.Id == marker.Id)
                {
                    return -2;
                }
            }

            if (mFloaterMarker != null)             // this may be unecessary
            {
                if (mFloaterMarker.Id == marker.Id)
                {
                    return -3;
                }
            }
            return -1;
        }

        private Marker GetMarker(int index)
        {
            if (index == -1)
                return null;
            if (index == -2)
                return mMeMarker;
            if (index == -3)
                return mFloaterMarker;
            // A non-negative index has to be within Markers; removing entries after a dialog
            // opened shifts the positions it holds.
            return Markers[index].M;
        }

        private void SetMarkerComment(Marker marker, string comment)
        {
            int index = Int32.MinValue;
            for (int i = 0; i < Markers.Count; i++)
            {
                if (Markers[i].M != null)
                    if (Markers[i].M.Id == marker.Id)
                    {
                        index = i;
                        break;
                    }
            }
            if (index >= 0)
            {
                Markers[index].Title = comment;
            }
        }

        private bool IsMeMarker(Marker marker)
        {
            // The marker passed in has to be non-null, because its Id is read whenever a me marker
            // exists.
            return (mMeMarker != null && (marker.Id == mMeMarker.Id));
        }

        private bool IsFloaterMarker(Marker marker)
        {
            return (mFloaterMarker != null && (marker.Id == mFloaterMarker.Id));
        }

        // finds the current marker and sets its color to the current marker color
        private void SetCurrentMarker()
        {
            // Only the list entry's Type becomes CURRENT; its map marker is not redrawn here.
            if (mCurrent > 0)
            {
                for (int i = 0; i < Markers.Count; i++)
                {
                    int mnum = 0;
                    string[] pc = Markers[i].Title.Trim().Split(new char[] { ',' });
                    if (pc.Length >= 1)
                    {
                        int.TryParse(pc[0], out mnum);
                    }
                    if (mnum == mCurrent)
                    {
                        Markers[i].Type = eMarkerType.CURRENT;
                        break;
                    }
                }
            }
        }
        #endregion
        #region Camera
        /* Animated Camera Move */
        private void MoveCameraToPositionAnimate(string lat, string lng)
        {
            // The overloads without a zoom keep the current zoom; the Animate overloads animate,
            // while MoveCameraToPosition jumps.
            CameraUpdate cu = CameraUpdateFactory.NewLatLng(new LatLng(double.Parse(lat), double.Parse(lng)));
            gMap.AnimateCamera(cu);
        }

        private void MoveCameraToPositionAnimate(Location L)
        {
            MoveCameraToPositionAnimate(new LatLng(L.Latitude, L.Longitude));
        }

        private void MoveCameraToPositionAnimate(LatLng L)
        {
            CameraUpdate cu = CameraUpdateFactory.NewLatLng(L);
            gMap.AnimateCamera(cu);
        }

        private void MoveCameraToPositionAnimate(string lat, string lng, float zoom)
        {
            // lat and lng are parsed with the current culture, the form
            // GetLatLngFromAddressAndMoveMarker produces.
            CameraUpdate cu = CameraUpdateFactory.NewLatLngZoom(
                    new LatLng(double.Parse(lat), double.Parse(lng)), zoom);
            gMap.AnimateCamera(cu);
        }

        private void MoveCameraToPositionAnimate(LatLng L, float zoom)
        {
            CameraUpdate cu = CameraUpdateFactory.NewLatLngZoom(L, zoom);
            gMap.AnimateCamera(cu);
        }

        private void MoveCameraToPositionAnimate(Location L, float zoom)
        {
            MoveCameraToPositionAnimate(new LatLng(L.Latitude, L.Longitude), zoom);
        }

        private void MoveCameraToPositionAnimate(Marker M, float zoom)
        {
            MoveCameraToPositionAnimate(M.Position, zoom);
        }

        /* Camera Move */
        private void MoveCameraToPosition(Location L)
        {
            MoveCameraToPosition(new LatLng(L.Latitude, L.Longitude));
        }

        private void MoveCameraToPosition(LatLng L)
        {
            CameraUpdate cu = CameraUpdateFactory.NewLatLng(L);
            gMap.MoveCamera(cu);
        }

        private void MoveCameraToPosition(Marker M, float zoom)
        {
            MoveCameraToPosition(M.Position, zoom);
        }

        private void MoveCameraToPosition(LatLng L, float zoom)
        {
            CameraUpdate cu = CameraUpdateFactory.NewLatLngZoom(L, zoom);
            gMap.MoveCamera(cu);
        }

        private void MoveCameraToPosition(Location L, float zoom)
        {
            MoveCameraToPosition(new LatLng(L.Latitude, L.Longitude), zoom);
        }

        private void MoveCameraToPosition(string lat, string lng, float zoom)
        {
            LatLng L = new LatLng(double.Parse(lat), double.Parse(lng));
            MoveCameraToPosition(L, zoom);
        }

        private void ZoomToAllMarkers()
        {
            // Points are counted because LatLngBounds.Builder.Build throws when nothing was
            // included.
            int mnum = 0;
            LatLngBounds.Builder bldr = new LatLngBounds.Builder();
            if (mMeMarker != null)
            {
                ++mnum;
                bldr.Include(mMeMarker.Position);
            }
            if (mFloaterMarker != null)
            {
                ++mnum;
                bldr.Include(mFloaterMarker.Position);
            }
            for (int i = 0; i < Markers.Count; i++)
            {
                if (Markers[i].M != null)
                {
                    ++mnum;
                    bldr.Include(Markers[i].M.Position);
                }
            }
            if (mnum > 0)
            {
                // 100 pixels of padding; a bounds update throws if the map has not been laid out
                // yet, which the empty catch absorbs.
                CameraUpdate cu = CameraUpdateFactory.NewLatLngBounds(bldr.Build(), 100);
                try
                {
                    gMap.MoveCamera(cu);

                    // After fitting, the camera pans 100 pixels up.
                    cu = CameraUpdateFactory.ScrollBy(0, -100);
                    gMap.MoveCamera(cu);
                }
                catch { 
                }
            }
        }

        // zooms to me and the closest marker not yet found
        private void ZoomToClosestMarker()
        {
            LatLngBounds.Builder bldr = new LatLngBounds.Builder();
            if (mMeMarker != null)
            {
                bldr.Include(mMeMarker.Position);

                // Only visible markers not yet found compete; with none, the camera stays where it
                // is.
                double mindist = double.MaxValue, dist = 0;
                int closestIndex = -1;
                for (int i = 0; i < Markers.Count; i++)
                {
                    if (Markers[i].M != null)
                        if (Markers[i].Type != eMarkerType.FOUND)
                        {
                            dist = GetDistance(mMeMarker.Position, Markers[i].M.Position);
                            if (mindist > dist)
                            {
                                mindist = dist;
                                closestIndex = i;
                            }
                        }
                }
                if (closestIndex >= 0)
                {
                    bldr.Include(Markers[closestIndex].M.Position);
                    CameraUpdate cu = CameraUpdateFactory.NewLatLngBounds(bldr.Build(), 100);
                    gMap.MoveCamera(cu);

                    cu = CameraUpdateFactory.ScrollBy(0, -100);
                    gMap.MoveCamera(cu);
                }
            }
        }

        private void RemoveThreeLines()
        {
            for (int i = 0; i < ThreeLines.Count; i++)
            {
                ThreeLines[i].Remove();
            }
            ThreeLines.Clear();
        }

        private void RemoveFloaterLine()
        {
            // The polyline is removed from the map, and DrawFloaterLine replaces the reference
            // next.
            if (FloaterLine != null)
                FloaterLine.Remove();
        }

        private void DrawFloaterLine()
        {
            RemoveFloaterLine();
            // The cyan line is drawn only when both the me and floater markers exist.
            if (mMeMarker != null && mFloaterMarker != null)
            {
                PolylineOptions L = new PolylineOptions();
                L.InvokeColor((int)Android.Graphics.Color.Cyan);
                L.InvokeWidth(5f);
                L.Add(mMeMarker.Position);
                L.Add(mFloaterMarker.Position);
                FloaterLine = gMap.AddPolyline(L);
            }
        }

        // rewrote to use mymarkers
        private void DrawThreeLines()
        {
            RemoveThreeLines();

            // Three passes each pick the nearest visible marker that is not found and not picked
            // earlier; with fewer candidates the later indices stay -1 and fewer lines are drawn.
            if (mMeMarker != null)
            {
                int closestIndex1, closestIndex2, closestIndex3;
                closestIndex1 = closestIndex2 = closestIndex3 = -1;
                double distance = 0;
                double minDistance = Double.MaxValue;

                // find the first
                for (int i = 0; i < Markers.Count; i++)
                {
                    if (Markers[i].M != null)
                    {
                        distance = GetDistance(mMeMarker.Position, Markers[i].M.Position);
                        if (distance < minDistance && Markers[i].Type != eMarkerType.FOUND)
                        {
                            minDistance = distance;
                            closestIndex1 = i;
                        }
                    }
                }

                // find the second	
                distance = 0;
                minDistance = double.MaxValue;
                for (int i = 0; i < Markers.Count; i++)
                    if (i != closestIndex1)
                        if (Markers[i].M != null)
                        {
                            distance = GetDistance(mMeMarker.Position, Markers[i].M.Position);
                            if (distance < minDistance && Markers[i].Type != eMarkerType.FOUND)
                            {
                                minDistance = distance;
                                closestIndex2 = i;
                            }
                        }

                // find the third
                distance = 0;
                minDistance = double.MaxValue;
                for (int i = 0; i < Markers.Count; i++)
                    if (i != closestIndex1 && i != closestIndex2)
                        if (Markers[i].M != null)
                        {
                            distance = GetDistance(mMeMarker.Position, Markers[i].M.Position);
                            if (distance < minDistance && Markers[i].Type != eMarkerType.FOUND)
                            {
                                minDistance = distance;
                                closestIndex3 = i;
                            }
                        }

                // create the polylines

                // ---------------------------------------------------
                PolylineOptions L = new PolylineOptions();

                // Each line runs from the me marker to a picked marker and is kept in ThreeLines
                // so RemoveThreeLines can take it off the map.
                if (closestIndex1 >= 0)
                {
                    L.InvokeColor((int)Android.Graphics.Color.Blue);
                    L.InvokeWidth(5f);
                    L.Add(mMeMarker.Position);
                    L.Add(Markers[closestIndex1].M.Position);
                    ThreeLines.Add(gMap.AddPolyline(L));
                }

                if (closestIndex2 >= 0)
                {
                    L.InvokeColor((int)Android.Graphics.Color.Blue);
                    L.InvokeWidth(5f);
                    L.Add(mMeMarker.Position);
                    L.Add(Markers[closestIndex2].M.Position);
                    ThreeLines.Add(gMap.AddPolyline(L));
                }

                if (closestIndex3 >= 0)
                {
                    L.InvokeColor((int)Android.Graphics.Color.Blue);
                    L.InvokeWidth(5f);
                    L.Add(mMeMarker.Position);
                    L.Add(Markers[closestIndex3].M.Position);
                    ThreeLines.Add(gMap.AddPolyline(L));
                }
            }
        }

        private void DrawReferenceLines()
        {
            // The nearest-marker lines are drawn only during a race with lines shown; the floater
            // line is refreshed in every case.
            if (mShowLines && RaceTimer.IsRunning)
                DrawThreeLines();
            DrawFloaterLine();
        }

        private void DrawButtons()
        {
            // set default button configs
            btnM1.SetTextColor(white);
            btnM2.SetTextColor(white);
            btnM3.SetTextColor(white);
            btnM4.SetTextColor(white);
            btnME.SetTextColor(white);

            // Points mode labels the colour buttons with the values GetMyInfo adds up: M1 1, M2 3,
            // M3 10, M4 5.
            if (mUsePoints)
            {
                btnM1.SetBackgroundColor(darkgreen);
                btnM2.SetBackgroundColor(darkblue);
                btnM3.SetBackgroundColor(darkyellow);
                btnM4.SetBackgroundColor(darkmagenta);

                btnM1.SetTextColor(black);
                btnM2.SetTextColor(lightgray);
                btnM3.SetTextColor(black);
                btnM4.SetTextColor(lightgray);

                btnM1.Text = "1 pts";
                btnM2.Text = "3 pts";
                btnM3.Text = "10 pts";
                btnM4.Text = "5 pts";
            }
            else
            {
                // Without points, M1 and M3 stay lit during a race, when they act as zoom buttons;
                // M2 and M4 light only when armed.
                btnM1.Text = "M1";
                btnM2.Text = "M2";
                btnM3.Text = "M3";
                btnM4.Text = "M4";
                // if race running - marker tap button undefined
                // if race is running set the color of these buttons to darkish
                if (RaceTimer.IsRunning)
                    btnM1.SetBackgroundColor(darkgreen);
                else
                    if (mButtonSelected == eButtons.M1)
                    btnM1.SetBackgroundColor(darkgreen);
                else
                    btnM1.SetBackgroundColor(darkgray);

                if (mButtonSelected == eButtons.M2)
                    btnM2.SetBackgroundColor(darkblue);
                else
                    btnM2.SetBackgroundColor(darkgray);

                if (RaceTimer.IsRunning)
                    btnM3.SetBackgroundColor(darkyellow);
                else
                    if (mButtonSelected == eButtons.M3)
                    btnM3.SetBackgroundColor(darkyellow);
                else
                    btnM3.SetBackgroundColor(darkgray);

                if (mButtonSelected == eButtons.M4)
                    btnM4.SetBackgroundColor(darkmagenta);
                else
                    btnM4.SetBackgroundColor(darkgray);
            }

            if (mFollowMe)
            {
                // With follow-me on the ME button stays dark red, whether or not ME is armed.
                btnME.SetBackgroundColor(darkerred);
            }
            else
            {
                // set background color
                if (mButtonSelected == eButtons.ME)
                    btnME.SetBackgroundColor(red);
                else
                    btnME.SetBackgroundColor(darkgray);
            }

            if (mTrackingOn)
                lblLocation.SetBackgroundColor(darkerred);
            else
                lblLocation.SetBackgroundColor(darkgray);

            // set background color

            if (RaceTimer.IsRunning)
                lblMode.SetBackgroundColor(darkgreen);
            else
                lblMode.SetBackgroundColor(darkred);

            // set text


            lblUnits.Text = GetUnits();
            lblMode.Text = GetPlayMode();
            lblTeam.Text = GetMyInfo();
            lblFound.Text = GetMarkersFound();
            lblRemaining.Text = GetTimeRemaining();
        }

        private void DrawAll()
        {
            DrawReferenceLines();           // all 3 lines
            DrawButtons();                  // all text views and buttons - this should be split up a little
        }

        // refreshes all the markers bug circumvention
        private void DrawAllMarkers()
        {
            // Recreates the me and floater markers from their saved positions, then rebuilds each
            // drawn list marker on the current map.
            if(mMeMarkerPos != null)
            {
                SetMeMarker(mMeMarkerPos);
            }
            if(mFloaterMarkerPos != null)
            {
                SetFloaterMarker(mFloaterMarkerPos);
            }
            foreach (MyMarker mymarker in Markers)
            {
                // a marker hidden in the race has no map marker
                if (mymarker.M == null)
                    continue;
                // Title, position and draggability are read before removal, and the new marker
                // uses the entry's Type, so FOUND and CURRENT colours are applied again.
                string title = mymarker.M.Title;
                LatLng pos = mymarker.M.Position;
                bool drag = mymarker.M.Draggable;
                RemoveMarker(ref mymarker.M);
                mymarker.M = AddMarker(pos, mymarker.Type, title, drag);
            }
            SetCurrentMarker();
        }

        #endregion
        #region Distance Calculations

        /* units are usually 2 units away (sometimes 1)
         * each unit equals 2 degrees laitude or longitude
         * 1 deg lat or lng equals apx 111 k meters
         * 2 deg lat or lng = 226 k meters / unit
         * spot examples
         *  feet = 2 x 111 km/deg x 1000 meters/km x feet/meter
         */

        // overloaded for ease of use elsewhere in the code - this gets the units and tags it onto the end of the string
        private string GetDistanceStr(LatLng p1, LatLng p2, bool bShowUnits = false)
        {
            // A two-argument GetDistance call binds to the overload that uses mUnits.
            return GetDistance(p1, p2).ToString("F") + (bShowUnits ? " " + GetUnits() : "");
        }

        // results wil be in selected units - or at units passed to the function
        private double GetDistance(LatLng p1, LatLng p2)
        {
            // Haversine great-circle distance on a sphere with the equatorial radius, then
            // converted to mUnits. Example: 0.001 degree of latitude gives about 111.3 m, or about
            // 365 ft.
            double Deg2Rad = Math.PI / 180.0;
            double earth_radius = 6378137.0; //6,378,137 meters, radius of the earth
            double dLat = (p2.Latitude - p1.Latitude) * Deg2Rad;
            double dLon = (p2.Longitude - p1.Longitude) * Deg2Rad;
            double lat1 = (p1.Latitude * Deg2Rad);
            double lat2 = (p2.Latitude * Deg2Rad);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            double distance = earth_radius * c;
            switch (mUnits)
            {
                case eUnits.YARDS:
                    distance *= 1.09361333333;
                    break;
                case eUnits.METERS:
                    break;
                case eUnits.FEET:
                    distance *= 3.28084;
                    break;
                case eUnits.MILES:
                    distance *= 0.00062137121212121;
                    break;
                case eUnits.KILOMETERS:
                    distance *= 0.001;
                    break;
            }
            return distance;
        }

        /// <summary>
        /// Same calculation in a unit the caller gives. A two-argument call binds to the overload
        /// above, because C# prefers a candidate with no omitted optional parameters;
        /// CheckMarkerFound passes its units explicitly.
        /// </summary>
        private double GetDistance(LatLng p1, LatLng p2, eUnits units = eUnits.METERS)
        {
            double Deg2Rad = Math.PI / 180.0;
            double earth_radius = 6378137.0; //6,378,137 meters, radius of the earth
            double dLat = (p2.Latitude - p1.Latitude) * Deg2Rad;
            double dLon = (p2.Longitude - p1.Longitude) * Deg2Rad;
            double lat1 = (p1.Latitude * Deg2Rad);
            double lat2 = (p2.Latitude * Deg2Rad);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            double distance = earth_radius * c;
            switch (units)
            {
                case eUnits.YARDS:
                    distance *= 1.09361333333;
                    break;
                case eUnits.METERS:
                    break;
                case eUnits.FEET:
                    distance *= 3.28084;
                    break;
                case eUnits.MILES:
                    distance *= 0.00062137121212121;
                    break;
                case eUnits.KILOMETERS:
                    distance *= 0.001;
                    break;
            }
            return distance;
        }

        #endregion
        #region Status Text and Settings

        private string GetUnits()
        {
            string strUnits = "";
            switch (mUnits)
            {
                case eUnits.YARDS:
                    strUnits = "yards";
                    break;
                case eUnits.METERS:
                    strUnits = "meters";
                    break;
                case eUnits.FEET:
                    strUnits = "feet";
                    break;
                case eUnits.MILES:
                    strUnits = "miles";
                    break;
                case eUnits.KILOMETERS:
                    strUnits = "kilometers";
                    break;
            }
            return strUnits;
        }

        private string GetPlayMode()
        {
            string response = "";
            switch (mPlayMode)
            {
                case ePlayMode.PLAYER:
                    // A player's mode label shows HowLong, the time from race start to the latest
                    // find.
                    response = MyTeam.HowLong.ToString(@"hh\:mm\:ss");
                    break;
                case ePlayMode.SUPERVISOR:
                    response = "creator";
                    break;
                case ePlayMode.NONE:
                    response = "";
                    break;
            }
            return response;
        }

        private string GetMarkersFound()
        {
            string response = "";
            // player mode a player has been selected
            if (Global.IsPlayer)
            {
                // Counts every list entry, including ones with no map marker.
                response = "F: " + MyTeam.NumFound.ToString() + " of " + Markers.Count.ToString();
            }
            // this means a game has been configured but not necessarily started
            else
            {
                response = "Mkrs: " + Markers.Count.ToString();
            }
            return response;
        }

        private string GetMyInfo()
        {
            string response = "";
            // A player without points mode gets an empty label; everyone else sees point totals.
            if (Global.IsPlayer && !mUsePoints)
            {
                response = "";
            }
            else
            {
                int TotalPoints = 0, PointsEarned = 0;
                for (int m = 0; m < Markers.Count; m++)
                {
                    // When a race database exists, totals use SavedType because Type may have
                    // become FOUND or CURRENT; otherwise Type is used. Example: three PIN1 markers
                    // and one PIN3 give 13 points.
                    if (dbrace.DoesDataBaseExist())
                        switch (Markers[m].SavedType)
                        {
                            case eMarkerType.PIN1:
                                ++TotalPoints;
                                break;
                            case eMarkerType.PIN2:
                                TotalPoints += 3;
                                break;
                            case eMarkerType.PIN3:
                                TotalPoints += 10;
                                break;
                            case eMarkerType.PIN4:
                                TotalPoints += 5;
                                break;
                        }
                    else
                        switch (Markers[m].Type)
                        {
                            case eMarkerType.PIN1:
                                ++TotalPoints;
                                break;
                            case eMarkerType.PIN2:
                                TotalPoints += 3;
                                break;
                            case eMarkerType.PIN3:
                                TotalPoints += 10;
                                break;
                            case eMarkerType.PIN4:
                                TotalPoints += 5;
                                break;
                        }

                }
                for (int m = 0; m < Markers.Count; m++)
                {
                    // Earned points count FOUND entries by their saved colour.
                    if (Markers[m].Type == eMarkerType.FOUND)
                    {
                        switch (Markers[m].SavedType)
                        {
                            case eMarkerType.PIN1:
                                ++PointsEarned;
                                break;
                            case eMarkerType.PIN2:
                                PointsEarned += 3;
                                break;
                            case eMarkerType.PIN3:
                                PointsEarned += 10;
                                break;
                            case eMarkerType.PIN4:
                                PointsEarned += 5;
                                break;
                        }
                    }
                }
                if (Global.IsPlayer)
                {
                    response = "P: " + PointsEarned.ToString() + " of " + TotalPoints.ToString();
                }
                else
                {
                    response = "Pts: " + TotalPoints.ToString();
                }
            }
            return response;
        }

        private string GetTimeRemaining()
        {
            if (RaceTimer.IsRunning)
                return "Remaining: " + RaceTimer.TimeRemaining;
            // Shows 00:00:00 whenever no race is running.
            return "Remaining: " + TimeSpan.FromSeconds(0).ToString(@"hh\:mm\:ss");
        }

        private void ToggleUnits()
        {
            // Cycles yards, feet, meters, kilometers, miles and back to yards.
            switch (mUnits)
            {
                case eUnits.YARDS:
                    mUnits = eUnits.FEET;
                    break;
                case eUnits.FEET:
                    mUnits = eUnits.METERS;
                    break;
                case eUnits.METERS:
                    mUnits = eUnits.KILOMETERS;
                    break;
                case eUnits.KILOMETERS:
                    mUnits = eUnits.MILES;
                    break;
                case eUnits.MILES:
                    mUnits = eUnits.YARDS;
                    break;
            }
        }

        private void SetMapType()
        {
            // gMap has to exist; this runs from OnMapReady and after an options change.
            switch (mMapType)
            {
                case eMapType.SATELLITE:
                    gMap.MapType = GoogleMap.MapTypeSatellite;
                    break;
                case eMapType.TERRAIN:
                    gMap.MapType = GoogleMap.MapTypeTerrain;
                    break;
                case eMapType.HYBRID:
                    gMap.MapType = GoogleMap.MapTypeHybrid;
                    break;
                case eMapType.NORMAL:
                    gMap.MapType = GoogleMap.MapTypeNormal;
                    break;
            }
        }

        private string FormatLatLng(LatLng p)
        {
            // test variables
            string str = "";
            str += "Lat: " + p.Latitude.ToString() + "\r\n";
            str += "Lng: " + p.Longitude.ToString();
            return str;

        }
#endregion
    }
}
