/*
 * Declares enums for zoom presets, marker kinds, area or perimeter, map types, play modes,
 * distance and area units, and marker buttons, each counting up from 0.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;

namespace MapRace
{
    /// <summary>
    /// Map zoom enums
    /// </summary>
    public enum eZoom
    {
        PUTT = 0,
        TEE = 1,
        CLOSEST = 2,
    }

    public enum eMarkerType
    {
        /// <summary>
        /// Values run 0 to 10 in declared order, so PIN1 through PIN4 are 0 to 3.
        /// </summary>
        PIN1 = 0,
        PIN2,
        PIN3,
        PIN4,
        ME,
        FLOATER,
        FOUND,
        TEAM,
        CURRENT,
        /// <summary>
        /// NONE is 9 and GOTO is 10, so NONE is not the last value.
        /// </summary>
        NONE,
        GOTO,
    }

    public enum eDimType
    {
        AREA = 0,
        PERIMETER,
    }

    public enum eMapType
    {
        /// <summary>
        /// default(eMapType) is NONE, while DialogEventArgs starts at HYBRID (1).
        /// </summary>
        NONE = 0,
        HYBRID,
        NORMAL,
        SATELLITE,
        TERRAIN,
    }

    public enum ePlayMode
    {
        PLAYER = 0,
        SUPERVISOR,
        /// <summary>
        /// NONE is 2, so default(ePlayMode) is PLAYER rather than NONE.
        /// </summary>
        NONE,
    }

    public enum eUnits
    {
        YARDS = 0,
        FEET,
        METERS,
        MILES,
        KILOMETERS,
    }

    public enum eAreaUnits
    {
        ACRES = 0,
        SQYARDS,
        SQFEET,
        SQMETERS,
        SQMILES,
        SQKILOMETERS,
    }

    public enum eButtons
    {
        NONE = 0,
        /// <summary>
        /// M1 through M4 are 1 to 4, one above PIN1 through PIN4.
        /// </summary>
        M1,
        M2,
        M3,
        M4,
        ME,
    }
}
