#pragma warning disable 1591

namespace MapRace {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::Xamarin.Controls.Resource.String.library_name = global::MapRace.Resource.String.library_name;
			global::DataNuage.Aws.Resource.String.ApplicationName = global::MapRace.Resource.String.ApplicationName;
			global::DataNuage.Aws.Resource.String.Hello = global::MapRace.Resource.String.Hello;
		}
		
		public partial class Array {
			
			// aapt resource value: 0x7f070001
			public const int array_holenumbers = 2131165185;
			
			// aapt resource value: 0x7f070000
			public const int array_units = 2131165184;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7f010010
			public const int ambientEnabled = 2130771984;
			
			// aapt resource value: 0x7f010001
			public const int cameraBearing = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int cameraTargetLat = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int cameraTargetLng = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int cameraTilt = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int cameraZoom = 2130771973;
			
			// aapt resource value: 0x7f010013
			public const int circleCrop = 2130771987;
			
			// aapt resource value: 0x7f010012
			public const int imageAspectRatio = 2130771986;
			
			// aapt resource value: 0x7f010011
			public const int imageAspectRatioAdjust = 2130771985;
			
			// aapt resource value: 0x7f010006
			public const int liteMode = 2130771974;
			
			// aapt resource value: 0x7f010000
			public const int mapType = 2130771968;
			
			// aapt resource value: 0x7f010007
			public const int uiCompass = 2130771975;
			
			// aapt resource value: 0x7f01000f
			public const int uiMapToolbar = 2130771983;
			
			// aapt resource value: 0x7f010008
			public const int uiRotateGestures = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int uiScrollGestures = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int uiTiltGestures = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int uiZoomControls = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int uiZoomGestures = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int useViewLifecycle = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int zOrderOnTop = 2130771982;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f05000d
			public const int black = 2131034125;
			
			// aapt resource value: 0x7f050012
			public const int blue = 2131034130;
			
			// aapt resource value: 0x7f050009
			public const int common_action_bar_splitter = 2131034121;
			
			// aapt resource value: 0x7f050000
			public const int common_signin_btn_dark_text_default = 2131034112;
			
			// aapt resource value: 0x7f050002
			public const int common_signin_btn_dark_text_disabled = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int common_signin_btn_dark_text_focused = 2131034115;
			
			// aapt resource value: 0x7f050001
			public const int common_signin_btn_dark_text_pressed = 2131034113;
			
			// aapt resource value: 0x7f050008
			public const int common_signin_btn_default_background = 2131034120;
			
			// aapt resource value: 0x7f050004
			public const int common_signin_btn_light_text_default = 2131034116;
			
			// aapt resource value: 0x7f050006
			public const int common_signin_btn_light_text_disabled = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int common_signin_btn_light_text_focused = 2131034119;
			
			// aapt resource value: 0x7f050005
			public const int common_signin_btn_light_text_pressed = 2131034117;
			
			// aapt resource value: 0x7f05001a
			public const int common_signin_btn_text_dark = 2131034138;
			
			// aapt resource value: 0x7f05001b
			public const int common_signin_btn_text_light = 2131034139;
			
			// aapt resource value: 0x7f050011
			public const int darkblue = 2131034129;
			
			// aapt resource value: 0x7f050017
			public const int darkerred = 2131034135;
			
			// aapt resource value: 0x7f05000f
			public const int darkgreen = 2131034127;
			
			// aapt resource value: 0x7f050015
			public const int darkmagenta = 2131034133;
			
			// aapt resource value: 0x7f050018
			public const int darkred = 2131034136;
			
			// aapt resource value: 0x7f050013
			public const int darkyellow = 2131034131;
			
			// aapt resource value: 0x7f05000c
			public const int defcolor = 2131034124;
			
			// aapt resource value: 0x7f05000b
			public const int focus = 2131034123;
			
			// aapt resource value: 0x7f050010
			public const int green = 2131034128;
			
			// aapt resource value: 0x7f050016
			public const int magenta = 2131034134;
			
			// aapt resource value: 0x7f05000a
			public const int pressed = 2131034122;
			
			// aapt resource value: 0x7f050019
			public const int red = 2131034137;
			
			// aapt resource value: 0x7f05000e
			public const int white = 2131034126;
			
			// aapt resource value: 0x7f050014
			public const int yellow = 2131034132;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int common_full_open_on_phone = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int common_ic_googleplayservices = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int common_signin_btn_icon_dark = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int common_signin_btn_icon_disabled_dark = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int common_signin_btn_icon_disabled_focus_dark = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int common_signin_btn_icon_disabled_focus_light = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int common_signin_btn_icon_disabled_light = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int common_signin_btn_icon_focus_dark = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int common_signin_btn_icon_focus_light = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int common_signin_btn_icon_light = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int common_signin_btn_icon_normal_dark = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int common_signin_btn_icon_normal_light = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int common_signin_btn_icon_pressed_dark = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int common_signin_btn_icon_pressed_light = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int common_signin_btn_text_dark = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int common_signin_btn_text_disabled_dark = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int common_signin_btn_text_disabled_focus_dark = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int common_signin_btn_text_disabled_focus_light = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int common_signin_btn_text_disabled_light = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int common_signin_btn_text_focus_dark = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int common_signin_btn_text_focus_light = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int common_signin_btn_text_light = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int common_signin_btn_text_normal_dark = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int common_signin_btn_text_normal_light = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int common_signin_btn_text_pressed_dark = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int common_signin_btn_text_pressed_light = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int georaceicon = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int list_custom = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int powered_by_google_dark = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int powered_by_google_light = 2130837533;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f080059
			public const int address_latlng = 2131230809;
			
			// aapt resource value: 0x7f08005a
			public const int address_name = 2131230810;
			
			// aapt resource value: 0x7f080005
			public const int adjust_height = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int adjust_width = 2131230726;
			
			// aapt resource value: 0x7f08001e
			public const int btnAdd = 2131230750;
			
			// aapt resource value: 0x7f080018
			public const int btnBeginRace = 2131230744;
			
			// aapt resource value: 0x7f08002b
			public const int btnButton1 = 2131230763;
			
			// aapt resource value: 0x7f08002c
			public const int btnButton2 = 2131230764;
			
			// aapt resource value: 0x7f08002d
			public const int btnButton3 = 2131230765;
			
			// aapt resource value: 0x7f08002e
			public const int btnButton4 = 2131230766;
			
			// aapt resource value: 0x7f08002f
			public const int btnButton5 = 2131230767;
			
			// aapt resource value: 0x7f080030
			public const int btnButton6 = 2131230768;
			
			// aapt resource value: 0x7f08000c
			public const int btnCancel = 2131230732;
			
			// aapt resource value: 0x7f080032
			public const int btnClearMarkers = 2131230770;
			
			// aapt resource value: 0x7f080019
			public const int btnCreate = 2131230745;
			
			// aapt resource value: 0x7f080024
			public const int btnCurrent = 2131230756;
			
			// aapt resource value: 0x7f08001f
			public const int btnDelete = 2131230751;
			
			// aapt resource value: 0x7f08005b
			public const int btnDownloadRace = 2131230811;
			
			// aapt resource value: 0x7f080034
			public const int btnFollowMe = 2131230772;
			
			// aapt resource value: 0x7f080022
			public const int btnFromAddress = 2131230754;
			
			// aapt resource value: 0x7f080023
			public const int btnFromLatLng = 2131230755;
			
			// aapt resource value: 0x7f080025
			public const int btnFromList = 2131230757;
			
			// aapt resource value: 0x7f08001d
			public const int btnGoto = 2131230749;
			
			// aapt resource value: 0x7f08003c
			public const int btnJoinRace = 2131230780;
			
			// aapt resource value: 0x7f08005c
			public const int btnM1 = 2131230812;
			
			// aapt resource value: 0x7f08005d
			public const int btnM2 = 2131230813;
			
			// aapt resource value: 0x7f08005e
			public const int btnM3 = 2131230814;
			
			// aapt resource value: 0x7f08005f
			public const int btnM4 = 2131230815;
			
			// aapt resource value: 0x7f080008
			public const int btnMarker = 2131230728;
			
			// aapt resource value: 0x7f080060
			public const int btnME = 2131230816;
			
			// aapt resource value: 0x7f080033
			public const int btnMoreOptions = 2131230771;
			
			// aapt resource value: 0x7f08000a
			public const int btnOK = 2131230730;
			
			// aapt resource value: 0x7f080031
			public const int btnPlayGame = 2131230769;
			
			// aapt resource value: 0x7f080035
			public const int btnRaceOptions = 2131230773;
			
			// aapt resource value: 0x7f080009
			public const int btnRemove = 2131230729;
			
			// aapt resource value: 0x7f080013
			public const int btnResolution = 2131230739;
			
			// aapt resource value: 0x7f080037
			public const int btnSaveMarkers = 2131230775;
			
			// aapt resource value: 0x7f080036
			public const int btnSelectRace = 2131230774;
			
			// aapt resource value: 0x7f080061
			public const int btnStartRace = 2131230817;
			
			// aapt resource value: 0x7f080017
			public const int btnUpdate = 2131230743;
			
			// aapt resource value: 0x7f080046
			public const int btnZoom1 = 2131230790;
			
			// aapt resource value: 0x7f080048
			public const int btnZoom2 = 2131230792;
			
			// aapt resource value: 0x7f080062
			public const int buttonCancel = 2131230818;
			
			// aapt resource value: 0x7f080063
			public const int buttonClose = 2131230819;
			
			// aapt resource value: 0x7f080064
			public const int buttonGoto = 2131230820;
			
			// aapt resource value: 0x7f080065
			public const int buttonOK = 2131230821;
			
			// aapt resource value: 0x7f080066
			public const int buttonOk = 2131230822;
			
			// aapt resource value: 0x7f080067
			public const int buttonRemove = 2131230823;
			
			// aapt resource value: 0x7f08003b
			public const int checkBox1 = 2131230779;
			
			// aapt resource value: 0x7f080015
			public const int chkMakeSeq = 2131230741;
			
			// aapt resource value: 0x7f080016
			public const int chkRndSeq = 2131230742;
			
			// aapt resource value: 0x7f080014
			public const int chkSaveRace = 2131230740;
			
			// aapt resource value: 0x7f080058
			public const int current = 2131230808;
			
			// aapt resource value: 0x7f08001a
			public const int editAddress = 2131230746;
			
			// aapt resource value: 0x7f080007
			public const int editComment = 2131230727;
			
			// aapt resource value: 0x7f080068
			public const int editLastName = 2131230824;
			
			// aapt resource value: 0x7f08001b
			public const int editLatitude = 2131230747;
			
			// aapt resource value: 0x7f08001c
			public const int editLongitude = 2131230748;
			
			// aapt resource value: 0x7f08000d
			public const int editName = 2131230733;
			
			// aapt resource value: 0x7f080010
			public const int editNumTeams = 2131230736;
			
			// aapt resource value: 0x7f080039
			public const int editPlayerNo = 2131230777;
			
			// aapt resource value: 0x7f08000e
			public const int editPlayerPassword = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int editSuperPassword = 2131230735;
			
			// aapt resource value: 0x7f08003f
			public const int editSupervisorPassword = 2131230783;
			
			// aapt resource value: 0x7f08003a
			public const int editTeamNo = 2131230778;
			
			// aapt resource value: 0x7f080011
			public const int editTimeLimit = 2131230737;
			
			// aapt resource value: 0x7f080038
			public const int editYourName = 2131230776;
			
			// aapt resource value: 0x7f080069
			public const int foundText = 2131230825;
			
			// aapt resource value: 0x7f080000
			public const int hybrid = 2131230720;
			
			// aapt resource value: 0x7f08006a
			public const int lblMessage = 2131230826;
			
			// aapt resource value: 0x7f080021
			public const int listView1 = 2131230753;
			
			// aapt resource value: 0x7f08004b
			public const int loadingPanel = 2131230795;
			
			// aapt resource value: 0x7f08004e
			public const int location_text = 2131230798;
			
			// aapt resource value: 0x7f08006b
			public const int locationText = 2131230827;
			
			// aapt resource value: 0x7f08004d
			public const int map = 2131230797;
			
			// aapt resource value: 0x7f08006c
			public const int map_fragment = 2131230828;
			
			// aapt resource value: 0x7f08006d
			public const int modeText = 2131230829;
			
			// aapt resource value: 0x7f080001
			public const int none = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int normal = 2131230722;
			
			// aapt resource value: 0x7f080041
			public const int optFeet = 2131230785;
			
			// aapt resource value: 0x7f080029
			public const int optHybrid = 2131230761;
			
			// aapt resource value: 0x7f080042
			public const int optKm = 2131230786;
			
			// aapt resource value: 0x7f080044
			public const int optMeters = 2131230788;
			
			// aapt resource value: 0x7f080043
			public const int optMiles = 2131230787;
			
			// aapt resource value: 0x7f08002a
			public const int optNormal = 2131230762;
			
			// aapt resource value: 0x7f080027
			public const int optSatellite = 2131230759;
			
			// aapt resource value: 0x7f080028
			public const int optTerrain = 2131230760;
			
			// aapt resource value: 0x7f080040
			public const int optYards = 2131230784;
			
			// aapt resource value: 0x7f080054
			public const int pin1 = 2131230804;
			
			// aapt resource value: 0x7f080055
			public const int pin2 = 2131230805;
			
			// aapt resource value: 0x7f080056
			public const int pin3 = 2131230806;
			
			// aapt resource value: 0x7f080057
			public const int pin4 = 2131230807;
			
			// aapt resource value: 0x7f08006e
			public const int radioFeet = 2131230830;
			
			// aapt resource value: 0x7f080026
			public const int radioGroup1 = 2131230758;
			
			// aapt resource value: 0x7f08006f
			public const int radioKm = 2131230831;
			
			// aapt resource value: 0x7f080070
			public const int radioMeters = 2131230832;
			
			// aapt resource value: 0x7f080071
			public const int radioMiles = 2131230833;
			
			// aapt resource value: 0x7f080072
			public const int radioYards = 2131230834;
			
			// aapt resource value: 0x7f080073
			public const int remainingText = 2131230835;
			
			// aapt resource value: 0x7f080003
			public const int satellite = 2131230723;
			
			// aapt resource value: 0x7f08004f
			public const int screenmode_text = 2131230799;
			
			// aapt resource value: 0x7f080012
			public const int spinUnits = 2131230738;
			
			// aapt resource value: 0x7f08003d
			public const int svRules = 2131230781;
			
			// aapt resource value: 0x7f080074
			public const int teamText = 2131230836;
			
			// aapt resource value: 0x7f080004
			public const int terrain = 2131230724;
			
			// aapt resource value: 0x7f080075
			public const int textStatus = 2131230837;
			
			// aapt resource value: 0x7f080076
			public const int txtComment = 2131230838;
			
			// aapt resource value: 0x7f080052
			public const int txtFound = 2131230802;
			
			// aapt resource value: 0x7f08004a
			public const int txtLatLng = 2131230794;
			
			// aapt resource value: 0x7f08004c
			public const int txtMessage = 2131230796;
			
			// aapt resource value: 0x7f08000b
			public const int txtMsg = 2131230731;
			
			// aapt resource value: 0x7f080049
			public const int txtName = 2131230793;
			
			// aapt resource value: 0x7f08003e
			public const int txtRules = 2131230782;
			
			// aapt resource value: 0x7f080020
			public const int txtSelected = 2131230752;
			
			// aapt resource value: 0x7f080051
			public const int txtTeam = 2131230801;
			
			// aapt resource value: 0x7f080053
			public const int txtTimeRemain = 2131230803;
			
			// aapt resource value: 0x7f080045
			public const int txtZoom1 = 2131230789;
			
			// aapt resource value: 0x7f080047
			public const int txtZoom2 = 2131230791;
			
			// aapt resource value: 0x7f080050
			public const int units_text = 2131230800;
			
			// aapt resource value: 0x7f080077
			public const int unitsText = 2131230839;

			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			// aapt resource value: 0x7f060000
			public const int google_play_services_version = 2131099648;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030015
			public const int commentremove = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int confirmdialog = 2130903062;
			
			// aapt resource value: 0x7f030000
			public const int dlgCommentRemove = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int dlgConfirm = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int dlgCreateRace = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int dlgEditList = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int dlgFromAddressEx = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int dlgFromLatLng = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int dlgFromList = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int dlgGoto = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int dlgMapType = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int dlgMessage = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int dlgMoreOptions = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int dlgOptions = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int dlgPlayer = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int dlgRaceOptions = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int dlgRules = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int dlgSupervisor = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int dlgUnits = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int dlgZoomLevels = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int FromListRow = 2130903058;
			
			// aapt resource value: 0x7f030017
			public const int layout_addresses_lv_item = 2130903063;
			
			// aapt resource value: 0x7f030013
			public const int LoadingOverlay = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int Main = 2130903060;
			
			// aapt resource value: 0x7f030018
			public const int message = 2130903064;

			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f040023
			public const int ApplicationName = 2130968611;
			
			// aapt resource value: 0x7f040098
			public const int commentremove = 2130968728;
			
			// aapt resource value: 0x7f040022
			public const int Hello = 2130968610;
			
			// aapt resource value: 0x7f040026
			public const int amazon_cloud_accesskey = 2130968614;
			
			// aapt resource value: 0x7f040027
			public const int amazon_cloud_secretkey = 2130968615;
			
			// aapt resource value: 0x7f040001
			public const int auth_google_play_services_client_facebook_display_name = 2130968577;
			
			// aapt resource value: 0x7f040000
			public const int auth_google_play_services_client_google_display_name = 2130968576;
			
			// aapt resource value: 0x7f040004
			public const int common_android_wear_notification_needs_update_text = 2130968580;
			
			// aapt resource value: 0x7f040011
			public const int common_android_wear_update_text = 2130968593;
			
			// aapt resource value: 0x7f04000f
			public const int common_android_wear_update_title = 2130968591;
			
			// aapt resource value: 0x7f04001d
			public const int common_google_play_services_api_unavailable_text = 2130968605;
			
			// aapt resource value: 0x7f04000d
			public const int common_google_play_services_enable_button = 2130968589;
			
			// aapt resource value: 0x7f04000c
			public const int common_google_play_services_enable_text = 2130968588;
			
			// aapt resource value: 0x7f04000b
			public const int common_google_play_services_enable_title = 2130968587;
			
			// aapt resource value: 0x7f040006
			public const int common_google_play_services_error_notification_requested_by_msg = 2130968582;
			
			// aapt resource value: 0x7f04000a
			public const int common_google_play_services_install_button = 2130968586;
			
			// aapt resource value: 0x7f040008
			public const int common_google_play_services_install_text_phone = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int common_google_play_services_install_text_tablet = 2130968585;
			
			// aapt resource value: 0x7f040007
			public const int common_google_play_services_install_title = 2130968583;
			
			// aapt resource value: 0x7f040017
			public const int common_google_play_services_invalid_account_text = 2130968599;
			
			// aapt resource value: 0x7f040016
			public const int common_google_play_services_invalid_account_title = 2130968598;
			
			// aapt resource value: 0x7f040005
			public const int common_google_play_services_needs_enabling_title = 2130968581;
			
			// aapt resource value: 0x7f040015
			public const int common_google_play_services_network_error_text = 2130968597;
			
			// aapt resource value: 0x7f040014
			public const int common_google_play_services_network_error_title = 2130968596;
			
			// aapt resource value: 0x7f040003
			public const int common_google_play_services_notification_needs_update_title = 2130968579;
			
			// aapt resource value: 0x7f040002
			public const int common_google_play_services_notification_ticker = 2130968578;
			
			// aapt resource value: 0x7f04001f
			public const int common_google_play_services_sign_in_failed_text = 2130968607;
			
			// aapt resource value: 0x7f04001e
			public const int common_google_play_services_sign_in_failed_title = 2130968606;
			
			// aapt resource value: 0x7f040018
			public const int common_google_play_services_unknown_issue = 2130968600;
			
			// aapt resource value: 0x7f04001a
			public const int common_google_play_services_unsupported_text = 2130968602;
			
			// aapt resource value: 0x7f040019
			public const int common_google_play_services_unsupported_title = 2130968601;
			
			// aapt resource value: 0x7f04001b
			public const int common_google_play_services_update_button = 2130968603;
			
			// aapt resource value: 0x7f040010
			public const int common_google_play_services_update_text = 2130968592;
			
			// aapt resource value: 0x7f04000e
			public const int common_google_play_services_update_title = 2130968590;
			
			// aapt resource value: 0x7f040013
			public const int common_google_play_services_updating_text = 2130968595;
			
			// aapt resource value: 0x7f040012
			public const int common_google_play_services_updating_title = 2130968594;
			
			// aapt resource value: 0x7f04001c
			public const int common_open_on_phone = 2130968604;
			
			// aapt resource value: 0x7f040020
			public const int common_signin_button_text = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int common_signin_button_text_long = 2130968609;
			
			// aapt resource value: 0x7f040044
			public const int dlg_button_add = 2130968644;
			
			// aapt resource value: 0x7f040046
			public const int dlg_button_cancel = 2130968646;
			
			// aapt resource value: 0x7f040047
			public const int dlg_button_cancelrace = 2130968647;
			
			// aapt resource value: 0x7f040048
			public const int dlg_button_follow = 2130968648;
			
			// aapt resource value: 0x7f040049
			public const int dlg_button_followTeam = 2130968649;
			
			// aapt resource value: 0x7f040043
			public const int dlg_button_no = 2130968643;
			
			// aapt resource value: 0x7f040041
			public const int dlg_button_ok = 2130968641;
			
			// aapt resource value: 0x7f040045
			public const int dlg_button_refresh = 2130968645;
			
			// aapt resource value: 0x7f040042
			public const int dlg_button_yes = 2130968642;
			
			// aapt resource value: 0x7f040028
			public const int dlg_default_race = 2130968616;
			
			// aapt resource value: 0x7f04003b
			public const int dlg_title_commentremove = 2130968635;
			
			// aapt resource value: 0x7f040038
			public const int dlg_title_confirm = 2130968632;
			
			// aapt resource value: 0x7f04002f
			public const int dlg_title_createrace = 2130968623;
			
			// aapt resource value: 0x7f04003e
			public const int dlg_title_entercoords = 2130968638;
			
			// aapt resource value: 0x7f040039
			public const int dlg_title_exitrace = 2130968633;
			
			// aapt resource value: 0x7f04003d
			public const int dlg_title_failed = 2130968637;
			
			// aapt resource value: 0x7f040033
			public const int dlg_title_fromaddress = 2130968627;
			
			// aapt resource value: 0x7f040034
			public const int dlg_title_fromlatlng = 2130968628;
			
			// aapt resource value: 0x7f040036
			public const int dlg_title_fromlist = 2130968630;
			
			// aapt resource value: 0x7f040037
			public const int dlg_title_fromracelist = 2130968631;
			
			// aapt resource value: 0x7f04002e
			public const int dlg_title_goto = 2130968622;
			
			// aapt resource value: 0x7f04003a
			public const int dlg_title_maptype = 2130968634;
			
			// aapt resource value: 0x7f04002d
			public const int dlg_title_moreoptions = 2130968621;
			
			// aapt resource value: 0x7f04002c
			public const int dlg_title_options = 2130968620;
			
			// aapt resource value: 0x7f040032
			public const int dlg_title_player = 2130968626;
			
			// aapt resource value: 0x7f040040
			public const int dlg_title_racealreadyinuse = 2130968640;
			
			// aapt resource value: 0x7f040030
			public const int dlg_title_rules = 2130968624;
			
			// aapt resource value: 0x7f04003c
			public const int dlg_title_success = 2130968636;
			
			// aapt resource value: 0x7f040031
			public const int dlg_title_supervisor = 2130968625;
			
			// aapt resource value: 0x7f04003f
			public const int dlg_title_teaminfo = 2130968639;
			
			// aapt resource value: 0x7f040035
			public const int dlg_title_units = 2130968629;
			
			// aapt resource value: 0x7f040025
			public const int google_maps_key = 2130968613;
			
			// aapt resource value: 0x7f040024
			public const int library_name = 2130968612;
			
			// aapt resource value: 0x7f040099
			public const int Location_unavailable = 2130968729;
			
			// aapt resource value: 0x7f04005f
			public const int msg_cantfindcurrentlocation = 2130968671;
			
			// aapt resource value: 0x7f04005c
			public const int msg_cantreenterrace = 2130968668;
			
			// aapt resource value: 0x7f040064
			public const int msg_cantupdaterace = 2130968676;
			
			// aapt resource value: 0x7f04004b
			public const int msg_cleanupcloud = 2130968651;
			
			// aapt resource value: 0x7f04005b
			public const int msg_endingrace = 2130968667;
			
			// aapt resource value: 0x7f04005d
			public const int msg_endrace = 2130968669;
			
			// aapt resource value: 0x7f040060
			public const int msg_ensuregpsison = 2130968672;
			
			// aapt resource value: 0x7f04005a
			public const int msg_exitingrace = 2130968666;
			
			// aapt resource value: 0x7f040074
			public const int msg_findaddress = 2130968692;
			
			// aapt resource value: 0x7f040079
			public const int msg_help_01 = 2130968697;
			
			// aapt resource value: 0x7f04007a
			public const int msg_help_02 = 2130968698;
			
			// aapt resource value: 0x7f04007b
			public const int msg_help_03 = 2130968699;
			
			// aapt resource value: 0x7f04007c
			public const int msg_help_04 = 2130968700;
			
			// aapt resource value: 0x7f04007d
			public const int msg_help_05 = 2130968701;
			
			// aapt resource value: 0x7f04007e
			public const int msg_help_06 = 2130968702;
			
			// aapt resource value: 0x7f04007f
			public const int msg_help_07 = 2130968703;
			
			// aapt resource value: 0x7f040080
			public const int msg_help_08 = 2130968704;
			
			// aapt resource value: 0x7f040081
			public const int msg_help_09 = 2130968705;
			
			// aapt resource value: 0x7f040082
			public const int msg_help_10 = 2130968706;
			
			// aapt resource value: 0x7f040083
			public const int msg_help_11 = 2130968707;
			
			// aapt resource value: 0x7f040084
			public const int msg_help_12 = 2130968708;
			
			// aapt resource value: 0x7f040085
			public const int msg_help_13 = 2130968709;
			
			// aapt resource value: 0x7f040086
			public const int msg_help_14 = 2130968710;
			
			// aapt resource value: 0x7f040087
			public const int msg_help_15 = 2130968711;
			
			// aapt resource value: 0x7f040077
			public const int msg_help_open1 = 2130968695;
			
			// aapt resource value: 0x7f040078
			public const int msg_help_open2 = 2130968696;
			
			// aapt resource value: 0x7f04006c
			public const int msg_invalidchars = 2130968684;
			
			// aapt resource value: 0x7f04006e
			public const int msg_invalidcharsname = 2130968686;
			
			// aapt resource value: 0x7f040070
			public const int msg_invalidcharspasswd = 2130968688;
			
			// aapt resource value: 0x7f040071
			public const int msg_invalidcharsplayer = 2130968689;
			
			// aapt resource value: 0x7f04006f
			public const int msg_invalidcharsteam = 2130968687;
			
			// aapt resource value: 0x7f040072
			public const int msg_invalidcharsteam2 = 2130968690;
			
			// aapt resource value: 0x7f04006d
			public const int msg_invalidcharstimelimit = 2130968685;
			
			// aapt resource value: 0x7f040073
			public const int msg_invalidcharsyourname = 2130968691;
			
			// aapt resource value: 0x7f040053
			public const int msg_invalidcoords = 2130968659;
			
			// aapt resource value: 0x7f04006b
			public const int msg_invalidlatlng = 2130968683;
			
			// aapt resource value: 0x7f040063
			public const int msg_isnotset = 2130968675;
			
			// aapt resource value: 0x7f04006a
			public const int msg_joiningrace = 2130968682;
			
			// aapt resource value: 0x7f040075
			public const int msg_locationnotfound = 2130968693;
			
			// aapt resource value: 0x7f040062
			public const int msg_marker = 2130968674;
			
			// aapt resource value: 0x7f040051
			public const int msg_markeradderror1 = 2130968657;
			
			// aapt resource value: 0x7f040052
			public const int msg_markeradderror2 = 2130968658;
			
			// aapt resource value: 0x7f040076
			public const int msg_markersnotfound = 2130968694;
			
			// aapt resource value: 0x7f040061
			public const int msg_memarkernotset = 2130968673;
			
			// aapt resource value: 0x7f040054
			public const int msg_nonetworkconn = 2130968660;
			
			// aapt resource value: 0x7f04004a
			public const int msg_nopasswords = 2130968650;
			
			// aapt resource value: 0x7f04005e
			public const int msg_noraceselected = 2130968670;
			
			// aapt resource value: 0x7f040069
			public const int msg_racealreadycreated = 2130968681;
			
			// aapt resource value: 0x7f04004c
			public const int msg_racealreadytaken = 2130968652;
			
			// aapt resource value: 0x7f040055
			public const int msg_racecantbegindefault = 2130968661;
			
			// aapt resource value: 0x7f040068
			public const int msg_racecreated = 2130968680;
			
			// aapt resource value: 0x7f040056
			public const int msg_raceexiting = 2130968662;
			
			// aapt resource value: 0x7f04004d
			public const int msg_racehasfinished = 2130968653;
			
			// aapt resource value: 0x7f040065
			public const int msg_raceincorrectpw = 2130968677;
			
			// aapt resource value: 0x7f040058
			public const int msg_raceinitfailed = 2130968664;
			
			// aapt resource value: 0x7f040057
			public const int msg_raceinitializing = 2130968663;
			
			// aapt resource value: 0x7f040059
			public const int msg_raceinitsuccess = 2130968665;
			
			// aapt resource value: 0x7f040067
			public const int msg_racenotfound = 2130968679;
			
			// aapt resource value: 0x7f040066
			public const int msg_raceupdated = 2130968678;
			
			// aapt resource value: 0x7f040050
			public const int msg_savetherace = 2130968656;
			
			// aapt resource value: 0x7f04004f
			public const int msg_selectrace = 2130968655;
			
			// aapt resource value: 0x7f04004e
			public const int msg_selectteam = 2130968654;
			
			// aapt resource value: 0x7f04002b
			public const int txt_btn_begin = 2130968619;
			
			// aapt resource value: 0x7f040029
			public const int txt_btn_endrace = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int txt_btn_exitrace = 2130968618;
			
			// aapt resource value: 0x7f04008d
			public const int txt_maptype_hybrid = 2130968717;
			
			// aapt resource value: 0x7f040091
			public const int txt_maptype_none = 2130968721;
			
			// aapt resource value: 0x7f04008e
			public const int txt_maptype_normal = 2130968718;
			
			// aapt resource value: 0x7f04008f
			public const int txt_maptype_satellite = 2130968719;
			
			// aapt resource value: 0x7f040090
			public const int txt_maptype_terrain = 2130968720;
			
			// aapt resource value: 0x7f040093
			public const int txt_playmode_part = 2130968723;
			
			// aapt resource value: 0x7f040092
			public const int txt_playmode_sup = 2130968722;
			
			// aapt resource value: 0x7f040096
			public const int txt_status_found = 2130968726;
			
			// aapt resource value: 0x7f040094
			public const int txt_status_team = 2130968724;
			
			// aapt resource value: 0x7f040097
			public const int txt_status_timeremain = 2130968727;
			
			// aapt resource value: 0x7f040095
			public const int txt_status_winteam = 2130968725;
			
			// aapt resource value: 0x7f04008a
			public const int txt_units_ft = 2130968714;
			
			// aapt resource value: 0x7f04008c
			public const int txt_units_km = 2130968716;
			
			// aapt resource value: 0x7f040089
			public const int txt_units_m = 2130968713;
			
			// aapt resource value: 0x7f04008b
			public const int txt_units_miles = 2130968715;
			
			// aapt resource value: 0x7f040088
			public const int txt_units_yds = 2130968712;
			
			// aapt resource value: 0x7f04009a
			public const int unitstitle = 2130968730;

			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Styleable {
			
			public static int[] LoadingImageView;
			
			// aapt resource value: 2
			public const int LoadingImageView_circleCrop = 2;
			
			// aapt resource value: 1
			public const int LoadingImageView_imageAspectRatio = 1;
			
			// aapt resource value: 0
			public const int LoadingImageView_imageAspectRatioAdjust = 0;
			
			public static int[] MapAttrs;
			
			// aapt resource value: 16
			public const int MapAttrs_ambientEnabled = 16;
			
			// aapt resource value: 1
			public const int MapAttrs_cameraBearing = 1;
			
			// aapt resource value: 2
			public const int MapAttrs_cameraTargetLat = 2;
			
			// aapt resource value: 3
			public const int MapAttrs_cameraTargetLng = 3;
			
			// aapt resource value: 4
			public const int MapAttrs_cameraTilt = 4;
			
			// aapt resource value: 5
			public const int MapAttrs_cameraZoom = 5;
			
			// aapt resource value: 6
			public const int MapAttrs_liteMode = 6;
			
			// aapt resource value: 0
			public const int MapAttrs_mapType = 0;
			
			// aapt resource value: 7
			public const int MapAttrs_uiCompass = 7;
			
			// aapt resource value: 15
			public const int MapAttrs_uiMapToolbar = 15;
			
			// aapt resource value: 8
			public const int MapAttrs_uiRotateGestures = 8;
			
			// aapt resource value: 9
			public const int MapAttrs_uiScrollGestures = 9;
			
			// aapt resource value: 10
			public const int MapAttrs_uiTiltGestures = 10;
			
			// aapt resource value: 11
			public const int MapAttrs_uiZoomControls = 11;
			
			// aapt resource value: 12
			public const int MapAttrs_uiZoomGestures = 12;
			
			// aapt resource value: 13
			public const int MapAttrs_useViewLifecycle = 13;
			
			// aapt resource value: 14
			public const int MapAttrs_zOrderOnTop = 14;
			
			static Styleable() {
				global::MapRace.Resource.Styleable.LoadingImageView = new int[] {
						2130771985,
						2130771986,
						2130771987};
				global::MapRace.Resource.Styleable.MapAttrs = new int[] {
						2130771968,
						2130771969,
						2130771970,
						2130771971,
						2130771972,
						2130771973,
						2130771974,
						2130771975,
						2130771976,
						2130771977,
						2130771978,
						2130771979,
						2130771980,
						2130771981,
						2130771982,
						2130771983,
						2130771984};
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
