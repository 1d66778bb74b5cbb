/*
 * Declares the delegate and argument class that MainActivity and its dialogs use to exchange
 * values. OnDialogEvent hands a sender and a DialogEventArgs to handlers. DialogEventArgs keeps no
 * logic, only public fields with defaults, so whatever one party writes is visible to every holder
 * of the same instance.
 */
using System;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;

namespace MapRace
{
    public delegate void OnDialogEvent(object sender, DialogEventArgs e);

    /// <summary>
    /// The values that MainActivity and its dialogs hand each other; one shared instance is passed
    /// to every dialog through SetDialogArgs.
    /// </summary>
    public class DialogEventArgs : EventArgs
    {
        /// <summary>
        /// Members have no explicit values, so they number 0 to 16 in declared order; inserting a
        /// member shifts every value after it.
        /// </summary>
        public enum eCONST
        {
            BEGINRACE,
            CANCEL,
            CLEARMARKERS,
            COMMENTREMOVE_GOTO,
            COMMENTREMOVE_MOVEMARKERTO,
            COMMENTREMOVE_OK,
            COMMENTREMOVE_REMOVE,
            CREATERACE,
            FOLLOWME,
            GOTO_ADDRESS,
            OPTIONS,
            PLAYERJOINRACE,
            PLAYEROK,
            PLAYERREADY,
            PLAYERSET,
            SAVEMARKERS,
            SELECTRACE,
        }

        /// <summary>
        /// The string fields start empty rather than null, so reading them before anything is
        /// assigned does not give null.
        /// </summary>
        public string Name = "";
        public string Address = "";
        public string Comment = "";
        public string SelectMarkers = "";
        public string Rules = "";
        public string Commands = "";
        /// <summary>
        /// Starts at -1, which no zero-based index can equal.
        /// </summary>
        public int Index = -1;
        /// <summary>
        /// Marker, Position and CurrentLocation have no initializer and stay null until assigned.
        /// </summary>
        public Marker Marker;
        public LatLng Position;
        public Location CurrentLocation;
        public Color Color;
        public eMarkerType MarkerType = eMarkerType.NONE;
        public eUnits Units = eUnits.FEET;
        public eMapType MapType = eMapType.HYBRID;
        /// <summary>
        /// Holds two zoom values, 16 at index 0 and 12 at index 1; as an array it is shared by
        /// reference.
        /// </summary>
        public float[] ZoomLevel = new float[] { 16, 12 };
        public Player Player;
        public Supervisor Supervisor;
        /// <summary>
        /// These flags default to false; CanSaveRace is the only one that starts true.
        /// </summary>
        public bool IsRunning;
        public bool IsSupervisor;
        public bool IsPlayer;
        public bool IsMonitor;
        public bool FollowMe;
        public bool CanSaveRace = true;
        public bool AutoRefreshOn;
        public bool HasRace;
        public bool HideRefreshButton;
        public bool FromMarkerDlg;
        public bool FromOptionsDlg;
        public bool ShowOptionsDlg;
        public bool ShowMarkerDlg;
        public bool ShowListDlg;
    }
}
