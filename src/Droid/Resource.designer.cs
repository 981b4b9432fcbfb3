namespace MeltaVo.Droid
{
	public partial class Resource
	{
		public partial class Id
		{
			// aapt resource value: 0x7f0a0009
			public const int accessibility_action_clickable_span = 2131230729;
			
			// aapt resource value: 0x7f0a000a
			public const int accessibility_custom_action_0 = 2131230730;
			
			// aapt resource value: 0x7f0a000b
			public const int accessibility_custom_action_1 = 2131230731;
			
			// aapt resource value: 0x7f0a000c
			public const int accessibility_custom_action_10 = 2131230732;
			
			// aapt resource value: 0x7f0a000d
			public const int accessibility_custom_action_11 = 2131230733;
			
			// aapt resource value: 0x7f0a000e
			public const int accessibility_custom_action_12 = 2131230734;
			
			// aapt resource value: 0x7f0a000f
			public const int accessibility_custom_action_13 = 2131230735;
			
			// aapt resource value: 0x7f0a0010
			public const int accessibility_custom_action_14 = 2131230736;
			
			// aapt resource value: 0x7f0a0011
			public const int accessibility_custom_action_15 = 2131230737;
			
			// aapt resource value: 0x7f0a0012
			public const int accessibility_custom_action_16 = 2131230738;
			
			// aapt resource value: 0x7f0a0013
			public const int accessibility_custom_action_17 = 2131230739;
			
			// aapt resource value: 0x7f0a0014
			public const int accessibility_custom_action_18 = 2131230740;
			
			// aapt resource value: 0x7f0a0015
			public const int accessibility_custom_action_19 = 2131230741;
			
			// aapt resource value: 0x7f0a0016
			public const int accessibility_custom_action_2 = 2131230742;
			
			// aapt resource value: 0x7f0a0017
			public const int accessibility_custom_action_20 = 2131230743;
			
			// aapt resource value: 0x7f0a0018
			public const int accessibility_custom_action_21 = 2131230744;
			
			// aapt resource value: 0x7f0a0019
			public const int accessibility_custom_action_22 = 2131230745;
			
			// aapt resource value: 0x7f0a001a
			public const int accessibility_custom_action_23 = 2131230746;
			
			// aapt resource value: 0x7f0a001b
			public const int accessibility_custom_action_24 = 2131230747;
			
			// aapt resource value: 0x7f0a001c
			public const int accessibility_custom_action_25 = 2131230748;
			
			// aapt resource value: 0x7f0a001d
			public const int accessibility_custom_action_26 = 2131230749;
			
			// aapt resource value: 0x7f0a001e
			public const int accessibility_custom_action_27 = 2131230750;
			
			// aapt resource value: 0x7f0a001f
			public const int accessibility_custom_action_28 = 2131230751;
			
			// aapt resource value: 0x7f0a0020
			public const int accessibility_custom_action_29 = 2131230752;
			
			// aapt resource value: 0x7f0a0021
			public const int accessibility_custom_action_3 = 2131230753;
			
			// aapt resource value: 0x7f0a0022
			public const int accessibility_custom_action_30 = 2131230754;
			
			// aapt resource value: 0x7f0a0023
			public const int accessibility_custom_action_31 = 2131230755;
			
			// aapt resource value: 0x7f0a0024
			public const int accessibility_custom_action_4 = 2131230756;
			
			// aapt resource value: 0x7f0a0025
			public const int accessibility_custom_action_5 = 2131230757;
			
			// aapt resource value: 0x7f0a0026
			public const int accessibility_custom_action_6 = 2131230758;
			
			// aapt resource value: 0x7f0a0027
			public const int accessibility_custom_action_7 = 2131230759;
			
			// aapt resource value: 0x7f0a0028
			public const int accessibility_custom_action_8 = 2131230760;
			
			// aapt resource value: 0x7f0a0029
			public const int accessibility_custom_action_9 = 2131230761;
			
			// aapt resource value: 0x7f0a002a
			public const int action0 = 2131230762;
			
			// aapt resource value: 0x7f0a003c
			public const int actions = 2131230780;
			
			// aapt resource value: 0x7f0a002b
			public const int action_bar = 2131230763;
			
			// aapt resource value: 0x7f0a002c
			public const int action_bar_activity_content = 2131230764;
			
			// aapt resource value: 0x7f0a002d
			public const int action_bar_container = 2131230765;
			
			// aapt resource value: 0x7f0a002e
			public const int action_bar_root = 2131230766;
			
			// aapt resource value: 0x7f0a002f
			public const int action_bar_spinner = 2131230767;
			
			// aapt resource value: 0x7f0a0030
			public const int action_bar_subtitle = 2131230768;
			
			// aapt resource value: 0x7f0a0031
			public const int action_bar_title = 2131230769;
			
			// aapt resource value: 0x7f0a0032
			public const int action_container = 2131230770;
			
			// aapt resource value: 0x7f0a0033
			public const int action_context_bar = 2131230771;
			
			// aapt resource value: 0x7f0a0034
			public const int action_divider = 2131230772;
			
			// aapt resource value: 0x7f0a0035
			public const int action_image = 2131230773;
			
			// aapt resource value: 0x7f0a0036
			public const int action_menu_divider = 2131230774;
			
			// aapt resource value: 0x7f0a0037
			public const int action_menu_presenter = 2131230775;
			
			// aapt resource value: 0x7f0a0038
			public const int action_mode_bar = 2131230776;
			
			// aapt resource value: 0x7f0a0039
			public const int action_mode_bar_stub = 2131230777;
			
			// aapt resource value: 0x7f0a003a
			public const int action_mode_close_button = 2131230778;
			
			// aapt resource value: 0x7f0a003b
			public const int action_text = 2131230779;
			
			// aapt resource value: 0x7f0a003d
			public const int activity_chooser_view_content = 2131230781;
			
			// aapt resource value: 0x7f0a003e
			public const int activity_main_swipe_refresh_layout = 2131230782;
			
			// aapt resource value: 0x7f0a003f
			public const int add = 2131230783;
			
			// aapt resource value: 0x7f0a0040
			public const int adjust_height = 2131230784;
			
			// aapt resource value: 0x7f0a0041
			public const int adjust_width = 2131230785;
			
			// aapt resource value: 0x7f0a0042
			public const int alertTitle = 2131230786;
			
			// aapt resource value: 0x7f0a0043
			public const int all = 2131230787;
			
			// aapt resource value: 0x7f0a0000
			public const int ALT = 2131230720;
			
			// aapt resource value: 0x7f0a0044
			public const int always = 2131230788;
			
			// aapt resource value: 0x7f0a0045
			public const int appbar = 2131230789;
			
			// aapt resource value: 0x7f0a0046
			public const int async = 2131230790;
			
			// aapt resource value: 0x7f0a0047
			public const int auto = 2131230791;
			
			// aapt resource value: 0x7f0a0048
			public const int autoCompletetxtDropOffAddress = 2131230792;
			
			// aapt resource value: 0x7f0a0049
			public const int autoCompletetxtPickAddress = 2131230793;
			
			// aapt resource value: 0x7f0a004a
			public const int baseline = 2131230794;
			
			// aapt resource value: 0x7f0a004b
			public const int beginning = 2131230795;
			
			// aapt resource value: 0x7f0a004c
			public const int blocking = 2131230796;
			
			// aapt resource value: 0x7f0a004d
			public const int bottom = 2131230797;
			
			// aapt resource value: 0x7f0a004e
			public const int browser_actions_header_text = 2131230798;
			
			// aapt resource value: 0x7f0a004f
			public const int browser_actions_menu_item_icon = 2131230799;
			
			// aapt resource value: 0x7f0a0050
			public const int browser_actions_menu_item_text = 2131230800;
			
			// aapt resource value: 0x7f0a0051
			public const int browser_actions_menu_items = 2131230801;
			
			// aapt resource value: 0x7f0a0052
			public const int browser_actions_menu_view = 2131230802;
			
			// aapt resource value: 0x7f0a0053
			public const int btnAccept = 2131230803;
			
			// aapt resource value: 0x7f0a0054
			public const int btnActivateTrip = 2131230804;
			
			// aapt resource value: 0x7f0a0055
			public const int btnActive = 2131230805;
			
			// aapt resource value: 0x7f0a0056
			public const int btnAdd = 2131230806;
			
			// aapt resource value: 0x7f0a0057
			public const int btnArrived = 2131230807;
			
			// aapt resource value: 0x7f0a0058
			public const int btnBack = 2131230808;
			
			// aapt resource value: 0x7f0a0059
			public const int btnCallCallCenter = 2131230809;
			
			// aapt resource value: 0x7f0a00a5
			public const int btncallcenter = 2131230885;
			
			// aapt resource value: 0x7f0a005a
			public const int btnCallCenter = 2131230810;
			
			// aapt resource value: 0x7f0a005b
			public const int btnCallDest = 2131230811;
			
			// aapt resource value: 0x7f0a005c
			public const int btnCallDestForDO = 2131230812;
			
			// aapt resource value: 0x7f0a005d
			public const int btnCallDispatch = 2131230813;
			
			// aapt resource value: 0x7f0a005e
			public const int btnCallDispatchForDO = 2131230814;
			
			// aapt resource value: 0x7f0a005f
			public const int btnCallPickup = 2131230815;
			
			// aapt resource value: 0x7f0a0060
			public const int btnCallRider = 2131230816;
			
			// aapt resource value: 0x7f0a0061
			public const int btnCallRiderForDO = 2131230817;
			
			// aapt resource value: 0x7f0a0062
			public const int btnCancel = 2131230818;
			
			// aapt resource value: 0x7f0a0063
			public const int btnCancelForDO = 2131230819;
			
			// aapt resource value: 0x7f0a0064
			public const int btnCancelTrip = 2131230820;
			
			// aapt resource value: 0x7f0a0065
			public const int btnChooseGallery = 2131230821;
			
			// aapt resource value: 0x7f0a0066
			public const int btnChooseGallery1 = 2131230822;
			
			// aapt resource value: 0x7f0a0067
			public const int btnComplete = 2131230823;
			
			// aapt resource value: 0x7f0a0068
			public const int btnConfirm = 2131230824;
			
			// aapt resource value: 0x7f0a0069
			public const int btnContinue = 2131230825;
			
			// aapt resource value: 0x7f0a006a
			public const int btnCopy = 2131230826;
			
			// aapt resource value: 0x7f0a006b
			public const int btnCreateAccount = 2131230827;
			
			// aapt resource value: 0x7f0a006c
			public const int btnDone = 2131230828;
			
			// aapt resource value: 0x7f0a006d
			public const int btnDriver = 2131230829;
			
			// aapt resource value: 0x7f0a006e
			public const int btnGallery = 2131230830;
			
			// aapt resource value: 0x7f0a00a6
			public const int btngradient = 2131230886;
			
			// aapt resource value: 0x7f0a006f
			public const int btnHome = 2131230831;
			
			// aapt resource value: 0x7f0a0070
			public const int btnLine1 = 2131230832;
			
			// aapt resource value: 0x7f0a0071
			public const int btnLine2 = 2131230833;
			
			// aapt resource value: 0x7f0a0072
			public const int btnLine3 = 2131230834;
			
			// aapt resource value: 0x7f0a0073
			public const int btnLine4 = 2131230835;
			
			// aapt resource value: 0x7f0a0074
			public const int btnLine5 = 2131230836;
			
			// aapt resource value: 0x7f0a0075
			public const int btnLine6 = 2131230837;
			
			// aapt resource value: 0x7f0a0076
			public const int btnMember = 2131230838;
			
			// aapt resource value: 0x7f0a0077
			public const int btnNEXT = 2131230839;
			
			// aapt resource value: 0x7f0a0079
			public const int btnNo = 2131230841;
			
			// aapt resource value: 0x7f0a0078
			public const int btnNO = 2131230840;
			
			// aapt resource value: 0x7f0a007a
			public const int btnNoShowForDO = 2131230842;
			
			// aapt resource value: 0x7f0a007b
			public const int btnOk = 2131230843;
			
			// aapt resource value: 0x7f0a007c
			public const int btnOpenConfig = 2131230844;
			
			// aapt resource value: 0x7f0a007d
			public const int btnPickImage = 2131230845;
			
			// aapt resource value: 0x7f0a007e
			public const int btnPoint1 = 2131230846;
			
			// aapt resource value: 0x7f0a007f
			public const int btnPoint2 = 2131230847;
			
			// aapt resource value: 0x7f0a0080
			public const int btnPoint3 = 2131230848;
			
			// aapt resource value: 0x7f0a0081
			public const int btnPoint4 = 2131230849;
			
			// aapt resource value: 0x7f0a0082
			public const int btnPoint5 = 2131230850;
			
			// aapt resource value: 0x7f0a0083
			public const int btnPoint6 = 2131230851;
			
			// aapt resource value: 0x7f0a0084
			public const int btnPoint7 = 2131230852;
			
			// aapt resource value: 0x7f0a0085
			public const int btnQues1Star1 = 2131230853;
			
			// aapt resource value: 0x7f0a0086
			public const int btnQues1Star2 = 2131230854;
			
			// aapt resource value: 0x7f0a0087
			public const int btnQues1Star3 = 2131230855;
			
			// aapt resource value: 0x7f0a0088
			public const int btnQues1Star4 = 2131230856;
			
			// aapt resource value: 0x7f0a0089
			public const int btnQues1Star5 = 2131230857;
			
			// aapt resource value: 0x7f0a008a
			public const int btnQues2Star1 = 2131230858;
			
			// aapt resource value: 0x7f0a008b
			public const int btnQues2Star2 = 2131230859;
			
			// aapt resource value: 0x7f0a008c
			public const int btnQues2Star3 = 2131230860;
			
			// aapt resource value: 0x7f0a008d
			public const int btnQues2Star4 = 2131230861;
			
			// aapt resource value: 0x7f0a008e
			public const int btnQues2Star5 = 2131230862;
			
			// aapt resource value: 0x7f0a008f
			public const int btnQues3Star1 = 2131230863;
			
			// aapt resource value: 0x7f0a0090
			public const int btnQues3Star2 = 2131230864;
			
			// aapt resource value: 0x7f0a0091
			public const int btnQues3Star3 = 2131230865;
			
			// aapt resource value: 0x7f0a0092
			public const int btnQues3Star4 = 2131230866;
			
			// aapt resource value: 0x7f0a0093
			public const int btnQues3Star5 = 2131230867;
			
			// aapt resource value: 0x7f0a0094
			public const int btnRateYourRide = 2131230868;
			
			// aapt resource value: 0x7f0a0095
			public const int btnReceivedValidationCode = 2131230869;
			
			// aapt resource value: 0x7f0a0096
			public const int btnReject = 2131230870;
			
			// aapt resource value: 0x7f0a0097
			public const int btnSaveSettings = 2131230871;
			
			// aapt resource value: 0x7f0a0098
			public const int btnSearch = 2131230872;
			
			// aapt resource value: 0x7f0a0099
			public const int btnSignin = 2131230873;
			
			// aapt resource value: 0x7f0a009a
			public const int btnStartRide = 2131230874;
			
			// aapt resource value: 0x7f0a009b
			public const int btnStartRideForDO = 2131230875;
			
			// aapt resource value: 0x7f0a009c
			public const int btnTakeCameraPhoto = 2131230876;
			
			// aapt resource value: 0x7f0a009d
			public const int btnTakePhoto = 2131230877;
			
			// aapt resource value: 0x7f0a009e
			public const int btnTakePhoto1 = 2131230878;
			
			// aapt resource value: 0x7f0a009f
			public const int btnTrackDriver = 2131230879;
			
			// aapt resource value: 0x7f0a00a0
			public const int btnUpdatePassword = 2131230880;
			
			// aapt resource value: 0x7f0a00a1
			public const int btnValidate = 2131230881;
			
			// aapt resource value: 0x7f0a00a2
			public const int btnValidateLogin = 2131230882;
			
			// aapt resource value: 0x7f0a00a4
			public const int btnYes = 2131230884;
			
			// aapt resource value: 0x7f0a00a3
			public const int btnYES = 2131230883;
			
			// aapt resource value: 0x7f0a00a7
			public const int buttonPanel = 2131230887;
			
			// aapt resource value: 0x7f0a00a8
			public const int cancel_action = 2131230888;
			
			// aapt resource value: 0x7f0a00a9
			public const int center = 2131230889;
			
			// aapt resource value: 0x7f0a00aa
			public const int center_horizontal = 2131230890;
			
			// aapt resource value: 0x7f0a00ab
			public const int center_vertical = 2131230891;
			
			// aapt resource value: 0x7f0a00b0
			public const int checkbox = 2131230896;
			
			// aapt resource value: 0x7f0a00ac
			public const int checkBox = 2131230892;
			
			// aapt resource value: 0x7f0a00ad
			public const int checkBox1 = 2131230893;
			
			// aapt resource value: 0x7f0a00ae
			public const int checkBoxAppointmentTime = 2131230894;
			
			// aapt resource value: 0x7f0a00af
			public const int checkBoxWillCall = 2131230895;
			
			// aapt resource value: 0x7f0a00b1
			public const int @checked = 2131230897;
			
			// aapt resource value: 0x7f0a00b2
			public const int chkBox = 2131230898;
			
			// aapt resource value: 0x7f0a00b3
			public const int chkFirstLastName = 2131230899;
			
			// aapt resource value: 0x7f0a00b4
			public const int chkLastFivePsd = 2131230900;
			
			// aapt resource value: 0x7f0a00b5
			public const int chkLength = 2131230901;
			
			// aapt resource value: 0x7f0a00b6
			public const int chkLowerCase = 2131230902;
			
			// aapt resource value: 0x7f0a00b7
			public const int chkNewAndConfirm = 2131230903;
			
			// aapt resource value: 0x7f0a00b8
			public const int chkNumeric = 2131230904;
			
			// aapt resource value: 0x7f0a00b9
			public const int chkSpecialCharacter = 2131230905;
			
			// aapt resource value: 0x7f0a00ba
			public const int chkUpperCase = 2131230906;
			
			// aapt resource value: 0x7f0a00bb
			public const int chkUserName = 2131230907;
			
			// aapt resource value: 0x7f0a0002
			public const int ChoosePicture = 2131230722;
			
			// aapt resource value: 0x7f0a00bc
			public const int chronometer = 2131230908;
			
			// aapt resource value: 0x7f0a00bd
			public const int clip_horizontal = 2131230909;
			
			// aapt resource value: 0x7f0a00be
			public const int clip_vertical = 2131230910;
			
			// aapt resource value: 0x7f0a00bf
			public const int collapseActionView = 2131230911;
			
			// aapt resource value: 0x7f0a00c0
			public const int column = 2131230912;
			
			// aapt resource value: 0x7f0a00c1
			public const int column_reverse = 2131230913;
			
			// aapt resource value: 0x7f0a00c2
			public const int container = 2131230914;
			
			// aapt resource value: 0x7f0a00c3
			public const int content = 2131230915;
			
			// aapt resource value: 0x7f0a00c4
			public const int contentPanel = 2131230916;
			
			// aapt resource value: 0x7f0a00c5
			public const int content_frame = 2131230917;
			
			// aapt resource value: 0x7f0a00c6
			public const int coordinator = 2131230918;
			
			// aapt resource value: 0x7f0a0001
			public const int CTRL = 2131230721;
			
			// aapt resource value: 0x7f0a00c7
			public const int custom = 2131230919;
			
			// aapt resource value: 0x7f0a00c8
			public const int customPanel = 2131230920;
			
			// aapt resource value: 0x7f0a00c9
			public const int dark = 2131230921;
			
			// aapt resource value: 0x7f0a00ca
			public const int ddlSpecification = 2131230922;
			
			// aapt resource value: 0x7f0a00cb
			public const int decor_content_parent = 2131230923;
			
			// aapt resource value: 0x7f0a00cc
			public const int default_activity_button = 2131230924;
			
			// aapt resource value: 0x7f0a00cd
			public const int demoImageView = 2131230925;
			
			// aapt resource value: 0x7f0a00ce
			public const int design_bottom_sheet = 2131230926;
			
			// aapt resource value: 0x7f0a00cf
			public const int design_menu_item_action_area = 2131230927;
			
			// aapt resource value: 0x7f0a00d0
			public const int design_menu_item_action_area_stub = 2131230928;
			
			// aapt resource value: 0x7f0a00d1
			public const int design_menu_item_text = 2131230929;
			
			// aapt resource value: 0x7f0a00d2
			public const int design_navigation_view = 2131230930;
			
			// aapt resource value: 0x7f0a00d3
			public const int dialogTitle = 2131230931;
			
			// aapt resource value: 0x7f0a00d4
			public const int dialog_button = 2131230932;
			
			// aapt resource value: 0x7f0a00d5
			public const int disableHome = 2131230933;
			
			// aapt resource value: 0x7f0a00d6
			public const int drawer_layout = 2131230934;
			
			// aapt resource value: 0x7f0a00d7
			public const int driverImg = 2131230935;
			
			// aapt resource value: 0x7f0a00d8
			public const int editAddress = 2131230936;
			
			// aapt resource value: 0x7f0a00d9
			public const int editAuthorizationCode = 2131230937;
			
			// aapt resource value: 0x7f0a00da
			public const int editCity = 2131230938;
			
			// aapt resource value: 0x7f0a00db
			public const int editCompany = 2131230939;
			
			// aapt resource value: 0x7f0a00dc
			public const int editConfirmPassword = 2131230940;
			
			// aapt resource value: 0x7f0a00df
			public const int editDateofBirth = 2131230943;
			
			// aapt resource value: 0x7f0a00dd
			public const int editDOB = 2131230941;
			
			// aapt resource value: 0x7f0a00de
			public const int editDOS = 2131230942;
			
			// aapt resource value: 0x7f0a00e0
			public const int editDriverNotes = 2131230944;
			
			// aapt resource value: 0x7f0a00e1
			public const int editEmail = 2131230945;
			
			// aapt resource value: 0x7f0a00e2
			public const int editFirstName = 2131230946;
			
			// aapt resource value: 0x7f0a00e3
			public const int editHomeZipCode = 2131230947;
			
			// aapt resource value: 0x7f0a00e4
			public const int editInsuranceID = 2131230948;
			
			// aapt resource value: 0x7f0a00e5
			public const int editInsuranceId = 2131230949;
			
			// aapt resource value: 0x7f0a00e6
			public const int editLastName = 2131230950;
			
			// aapt resource value: 0x7f0a00e7
			public const int editMobile = 2131230951;
			
			// aapt resource value: 0x7f0a00e8
			public const int editNewPassword = 2131230952;
			
			// aapt resource value: 0x7f0a00e9
			public const int editPassword = 2131230953;
			
			// aapt resource value: 0x7f0a00ea
			public const int editRadioStation = 2131230954;
			
			// aapt resource value: 0x7f0a00eb
			public const int editSearch = 2131230955;
			
			// aapt resource value: 0x7f0a00ec
			public const int editState = 2131230956;
			
			// aapt resource value: 0x7f0a00ed
			public const int editSuggestions = 2131230957;
			
			// aapt resource value: 0x7f0a00ee
			public const int editSuite = 2131230958;
			
			// aapt resource value: 0x7f0a00f4
			public const int edittxtappointmentDate = 2131230964;
			
			// aapt resource value: 0x7f0a00f5
			public const int edittxtappointmentTime = 2131230965;
			
			// aapt resource value: 0x7f0a00f2
			public const int edittxtBusinessphonevalue = 2131230962;
			
			// aapt resource value: 0x7f0a00f3
			public const int edittxtDropOffAddress = 2131230963;
			
			// aapt resource value: 0x7f0a00ef
			public const int editValidationCode = 2131230959;
			
			// aapt resource value: 0x7f0a0003
			public const int EditValidationText = 2131230723;
			
			// aapt resource value: 0x7f0a00f0
			public const int editZip = 2131230960;
			
			// aapt resource value: 0x7f0a00f1
			public const int edit_query = 2131230961;
			
			// aapt resource value: 0x7f0a00f6
			public const int end = 2131230966;
			
			// aapt resource value: 0x7f0a00f7
			public const int end_padder = 2131230967;
			
			// aapt resource value: 0x7f0a00f8
			public const int enterAlways = 2131230968;
			
			// aapt resource value: 0x7f0a00f9
			public const int enterAlwaysCollapsed = 2131230969;
			
			// aapt resource value: 0x7f0a00fa
			public const int exitUntilCollapsed = 2131230970;
			
			// aapt resource value: 0x7f0a00fc
			public const int expanded_menu = 2131230972;
			
			// aapt resource value: 0x7f0a00fb
			public const int expand_activities_button = 2131230971;
			
			// aapt resource value: 0x7f0a00fd
			public const int fab = 2131230973;
			
			// aapt resource value: 0x7f0a00fe
			public const int fill = 2131230974;
			
			// aapt resource value: 0x7f0a0101
			public const int filled = 2131230977;
			
			// aapt resource value: 0x7f0a00ff
			public const int fill_horizontal = 2131230975;
			
			// aapt resource value: 0x7f0a0100
			public const int fill_vertical = 2131230976;
			
			// aapt resource value: 0x7f0a0102
			public const int @fixed = 2131230978;
			
			// aapt resource value: 0x7f0a0103
			public const int flex_end = 2131230979;
			
			// aapt resource value: 0x7f0a0104
			public const int flex_start = 2131230980;
			
			// aapt resource value: 0x7f0a0105
			public const int forever = 2131230981;
			
			// aapt resource value: 0x7f0a0106
			public const int fragment_container_view_tag = 2131230982;
			
			// aapt resource value: 0x7f0a0004
			public const int FUNCTION = 2131230724;
			
			// aapt resource value: 0x7f0a0107
			public const int ghost_view = 2131230983;
			
			// aapt resource value: 0x7f0a0108
			public const int ghost_view_holder = 2131230984;
			
			// aapt resource value: 0x7f0a0109
			public const int glide_custom_view_target_tag = 2131230985;
			
			// aapt resource value: 0x7f0a010a
			public const int group_divider = 2131230986;
			
			// aapt resource value: 0x7f0a010b
			public const int home = 2131230987;
			
			// aapt resource value: 0x7f0a010c
			public const int homeAsUp = 2131230988;
			
			// aapt resource value: 0x7f0a010d
			public const int hybrid = 2131230989;
			
			// aapt resource value: 0x7f0a010e
			public const int icon = 2131230990;
			
			// aapt resource value: 0x7f0a010f
			public const int icon_group = 2131230991;
			
			// aapt resource value: 0x7f0a0110
			public const int icon_only = 2131230992;
			
			// aapt resource value: 0x7f0a0111
			public const int ifRoom = 2131230993;
			
			// aapt resource value: 0x7f0a0112
			public const int image = 2131230994;
			
			// aapt resource value: 0x7f0a0113
			public const int imageButton1 = 2131230995;
			
			// aapt resource value: 0x7f0a0005
			public const int ImageContainer = 2131230725;
			
			// aapt resource value: 0x7f0a0114
			public const int imageForAssistantWalk = 2131230996;
			
			// aapt resource value: 0x7f0a011f
			public const int imagepickupmarker = 2131231007;
			
			// aapt resource value: 0x7f0a0115
			public const int imageView1 = 2131230997;
			
			// aapt resource value: 0x7f0a0116
			public const int imageViewCaretIcon = 2131230998;
			
			// aapt resource value: 0x7f0a0118
			public const int imageViewPasswordIcon = 2131231000;
			
			// aapt resource value: 0x7f0a0117
			public const int imageViewPUIcon = 2131230999;
			
			// aapt resource value: 0x7f0a0119
			public const int imageViewRiderImage = 2131231001;
			
			// aapt resource value: 0x7f0a011a
			public const int imageViewTripStatus = 2131231002;
			
			// aapt resource value: 0x7f0a011b
			public const int imageViewUserIcon = 2131231003;
			
			// aapt resource value: 0x7f0a011c
			public const int imageViewwarningicon = 2131231004;
			
			// aapt resource value: 0x7f0a011d
			public const int imageWalk = 2131231005;
			
			// aapt resource value: 0x7f0a011e
			public const int imageWheelChair = 2131231006;
			
			// aapt resource value: 0x7f0a0120
			public const int imgCross = 2131231008;
			
			// aapt resource value: 0x7f0a0121
			public const int imgDefaultLogo = 2131231009;
			
			// aapt resource value: 0x7f0a0122
			public const int imgHamburger = 2131231010;
			
			// aapt resource value: 0x7f0a0126
			public const int imgheader = 2131231014;
			
			// aapt resource value: 0x7f0a0123
			public const int imgProfile = 2131231011;
			
			// aapt resource value: 0x7f0a0124
			public const int imgStar = 2131231012;
			
			// aapt resource value: 0x7f0a0125
			public const int imgUrl = 2131231013;
			
			// aapt resource value: 0x7f0a0127
			public const int info = 2131231015;
			
			// aapt resource value: 0x7f0a0128
			public const int italic = 2131231016;
			
			// aapt resource value: 0x7f0a0129
			public const int item_touch_helper_previous_elevation = 2131231017;
			
			// aapt resource value: 0x7f0a012a
			public const int labeled = 2131231018;
			
			// aapt resource value: 0x7f0a012b
			public const int largeLabel = 2131231019;
			
			// aapt resource value: 0x7f0a012c
			public const int left = 2131231020;
			
			// aapt resource value: 0x7f0a012d
			public const int left_drawer = 2131231021;
			
			// aapt resource value: 0x7f0a012e
			public const int light = 2131231022;
			
			// aapt resource value: 0x7f0a012f
			public const int line1 = 2131231023;
			
			// aapt resource value: 0x7f0a0130
			public const int line3 = 2131231024;
			
			// aapt resource value: 0x7f0a0131
			public const int linearLayout1 = 2131231025;
			
			// aapt resource value: 0x7f0a0132
			public const int linearLayout10 = 2131231026;
			
			// aapt resource value: 0x7f0a0133
			public const int linearLayout11 = 2131231027;
			
			// aapt resource value: 0x7f0a0134
			public const int linearLayout111 = 2131231028;
			
			// aapt resource value: 0x7f0a0135
			public const int linearLayout112 = 2131231029;
			
			// aapt resource value: 0x7f0a0136
			public const int linearLayout113 = 2131231030;
			
			// aapt resource value: 0x7f0a0137
			public const int linearLayout114 = 2131231031;
			
			// aapt resource value: 0x7f0a0138
			public const int linearLayout115 = 2131231032;
			
			// aapt resource value: 0x7f0a0139
			public const int linearLayout116 = 2131231033;
			
			// aapt resource value: 0x7f0a013a
			public const int linearLayout117 = 2131231034;
			
			// aapt resource value: 0x7f0a013b
			public const int linearLayout12 = 2131231035;
			
			// aapt resource value: 0x7f0a013c
			public const int linearLayout13 = 2131231036;
			
			// aapt resource value: 0x7f0a013d
			public const int linearLayout16 = 2131231037;
			
			// aapt resource value: 0x7f0a013e
			public const int linearLayout2 = 2131231038;
			
			// aapt resource value: 0x7f0a013f
			public const int linearLayout3 = 2131231039;
			
			// aapt resource value: 0x7f0a0140
			public const int linearLayout32 = 2131231040;
			
			// aapt resource value: 0x7f0a0141
			public const int linearLayout45 = 2131231041;
			
			// aapt resource value: 0x7f0a0142
			public const int linearLayout5 = 2131231042;
			
			// aapt resource value: 0x7f0a0143
			public const int linearLayout6 = 2131231043;
			
			// aapt resource value: 0x7f0a0144
			public const int linearLayout7 = 2131231044;
			
			// aapt resource value: 0x7f0a0145
			public const int linearLayout8 = 2131231045;
			
			// aapt resource value: 0x7f0a0146
			public const int linearLayout9 = 2131231046;
			
			// aapt resource value: 0x7f0a0147
			public const int linearLayoutAddress = 2131231047;
			
			// aapt resource value: 0x7f0a0148
			public const int linearLayoutScrollView = 2131231048;
			
			// aapt resource value: 0x7f0a0149
			public const int linearLayoutvertical1 = 2131231049;
			
			// aapt resource value: 0x7f0a014a
			public const int linearLayoutvertical2 = 2131231050;
			
			// aapt resource value: 0x7f0a014b
			public const int linearLayoutvertical21 = 2131231051;
			
			// aapt resource value: 0x7f0a014c
			public const int linearLayoutvertical3 = 2131231052;
			
			// aapt resource value: 0x7f0a014d
			public const int listMode = 2131231053;
			
			// aapt resource value: 0x7f0a0150
			public const int listviewMain = 2131231056;
			
			// aapt resource value: 0x7f0a0151
			public const int listviewReviewTripDetails = 2131231057;
			
			// aapt resource value: 0x7f0a014e
			public const int listViewSpinner = 2131231054;
			
			// aapt resource value: 0x7f0a0152
			public const int listviewTripLegDetails = 2131231058;
			
			// aapt resource value: 0x7f0a014f
			public const int list_item = 2131231055;
			
			// aapt resource value: 0x7f0a0153
			public const int llAllcancellation = 2131231059;
			
			// aapt resource value: 0x7f0a0154
			public const int llBottomSection = 2131231060;
			
			// aapt resource value: 0x7f0a0179
			public const int llbtnCallCenter = 2131231097;
			
			// aapt resource value: 0x7f0a017a
			public const int llbtnContinue = 2131231098;
			
			// aapt resource value: 0x7f0a0155
			public const int llButtonCall = 2131231061;
			
			// aapt resource value: 0x7f0a0156
			public const int llButtonSectionForDO = 2131231062;
			
			// aapt resource value: 0x7f0a0157
			public const int llButtonSectionForPU = 2131231063;
			
			// aapt resource value: 0x7f0a0158
			public const int llCalender = 2131231064;
			
			// aapt resource value: 0x7f0a0159
			public const int llContainer = 2131231065;
			
			// aapt resource value: 0x7f0a015a
			public const int llCreateTag = 2131231066;
			
			// aapt resource value: 0x7f0a015b
			public const int llDriverNotesValue = 2131231067;
			
			// aapt resource value: 0x7f0a015c
			public const int llDriverProfileContent = 2131231068;
			
			// aapt resource value: 0x7f0a017b
			public const int lldropofflayout = 2131231099;
			
			// aapt resource value: 0x7f0a015d
			public const int llEmail = 2131231069;
			
			// aapt resource value: 0x7f0a015e
			public const int llFavoriteMusic = 2131231070;
			
			// aapt resource value: 0x7f0a015f
			public const int llFirstLine = 2131231071;
			
			// aapt resource value: 0x7f0a0160
			public const int llForEmail = 2131231072;
			
			// aapt resource value: 0x7f0a0161
			public const int llHomeImage = 2131231073;
			
			// aapt resource value: 0x7f0a0163
			public const int llListTripCountDetail = 2131231075;
			
			// aapt resource value: 0x7f0a0162
			public const int llLOSDescription = 2131231074;
			
			// aapt resource value: 0x7f0a0164
			public const int llMain = 2131231076;
			
			// aapt resource value: 0x7f0a0165
			public const int llMainMenuRow = 2131231077;
			
			// aapt resource value: 0x7f0a0166
			public const int llMainMenuRow1 = 2131231078;
			
			// aapt resource value: 0x7f0a0167
			public const int llMapContent = 2131231079;
			
			// aapt resource value: 0x7f0a0168
			public const int llMiddleText = 2131231080;
			
			// aapt resource value: 0x7f0a0169
			public const int llMilestone = 2131231081;
			
			// aapt resource value: 0x7f0a016a
			public const int llMilestone1 = 2131231082;
			
			// aapt resource value: 0x7f0a016b
			public const int llNextButton = 2131231083;
			
			// aapt resource value: 0x7f0a016c
			public const int llOne = 2131231084;
			
			// aapt resource value: 0x7f0a016d
			public const int llPassword = 2131231085;
			
			// aapt resource value: 0x7f0a016e
			public const int llPopup = 2131231086;
			
			// aapt resource value: 0x7f0a016f
			public const int llRequestTrip = 2131231087;
			
			// aapt resource value: 0x7f0a0170
			public const int llRider = 2131231088;
			
			// aapt resource value: 0x7f0a0171
			public const int llSecondLine = 2131231089;
			
			// aapt resource value: 0x7f0a0172
			public const int llShowCancel = 2131231090;
			
			// aapt resource value: 0x7f0a0173
			public const int llSignInButton = 2131231091;
			
			// aapt resource value: 0x7f0a0174
			public const int llText = 2131231092;
			
			// aapt resource value: 0x7f0a0175
			public const int llThirdLine = 2131231093;
			
			// aapt resource value: 0x7f0a0176
			public const int llTripCount = 2131231094;
			
			// aapt resource value: 0x7f0a0177
			public const int llTripCountlist = 2131231095;
			
			// aapt resource value: 0x7f0a0178
			public const int llUploadImagePopup = 2131231096;
			
			// aapt resource value: 0x7f0a017c
			public const int lnrAdditionalAppointmentList = 2131231100;
			
			// aapt resource value: 0x7f0a017d
			public const int lnrContentLayout = 2131231101;
			
			// aapt resource value: 0x7f0a017e
			public const int lnrForgotpassword = 2131231102;
			
			// aapt resource value: 0x7f0a017f
			public const int lnrLoginInputs = 2131231103;
			
			// aapt resource value: 0x7f0a0180
			public const int lnrReservationOrderList = 2131231104;
			
			// aapt resource value: 0x7f0a0181
			public const int lnrReviewTripList = 2131231105;
			
			// aapt resource value: 0x7f0a0182
			public const int loading_spinner = 2131231106;
			
			// aapt resource value: 0x7f0a0183
			public const int lvState = 2131231107;
			
			// aapt resource value: 0x7f0a0184
			public const int main_content = 2131231108;
			
			// aapt resource value: 0x7f0a0185
			public const int map = 2131231109;
			
			// aapt resource value: 0x7f0a0186
			public const int mapFramelayout = 2131231110;
			
			// aapt resource value: 0x7f0a0188
			public const int mapview = 2131231112;
			
			// aapt resource value: 0x7f0a0187
			public const int mapView1 = 2131231111;
			
			// aapt resource value: 0x7f0a0189
			public const int masked = 2131231113;
			
			// aapt resource value: 0x7f0a018a
			public const int media_actions = 2131231114;
			
			// aapt resource value: 0x7f0a018b
			public const int message = 2131231115;
			
			// aapt resource value: 0x7f0a0006
			public const int META = 2131230726;
			
			// aapt resource value: 0x7f0a018c
			public const int middle = 2131231116;
			
			// aapt resource value: 0x7f0a018d
			public const int mini = 2131231117;
			
			// aapt resource value: 0x7f0a018e
			public const int mtrl_child_content_container = 2131231118;
			
			// aapt resource value: 0x7f0a018f
			public const int mtrl_internal_children_alpha_tag = 2131231119;
			
			// aapt resource value: 0x7f0a0190
			public const int multiply = 2131231120;
			
			// aapt resource value: 0x7f0a0191
			public const int navigation_header_container = 2131231121;
			
			// aapt resource value: 0x7f0a0192
			public const int never = 2131231122;
			
			// aapt resource value: 0x7f0a0193
			public const int none = 2131231123;
			
			// aapt resource value: 0x7f0a0194
			public const int normal = 2131231124;
			
			// aapt resource value: 0x7f0a0195
			public const int notification_background = 2131231125;
			
			// aapt resource value: 0x7f0a0196
			public const int notification_main_column = 2131231126;
			
			// aapt resource value: 0x7f0a0197
			public const int notification_main_column_container = 2131231127;
			
			// aapt resource value: 0x7f0a0198
			public const int nowrap = 2131231128;
			
			// aapt resource value: 0x7f0a0199
			public const int off = 2131231129;
			
			// aapt resource value: 0x7f0a019a
			public const int on = 2131231130;
			
			// aapt resource value: 0x7f0a019b
			public const int outline = 2131231131;
			
			// aapt resource value: 0x7f0a019c
			public const int parallax = 2131231132;
			
			// aapt resource value: 0x7f0a019d
			public const int parentPanel = 2131231133;
			
			// aapt resource value: 0x7f0a019e
			public const int parent_matrix = 2131231134;
			
			// aapt resource value: 0x7f0a019f
			public const int pin = 2131231135;
			
			// aapt resource value: 0x7f0a01a0
			public const int places_autocomplete_action_bar = 2131231136;
			
			// aapt resource value: 0x7f0a01a1
			public const int places_autocomplete_back_button = 2131231137;
			
			// aapt resource value: 0x7f0a01a2
			public const int places_autocomplete_clear_button = 2131231138;
			
			// aapt resource value: 0x7f0a01a3
			public const int places_autocomplete_edit_text = 2131231139;
			
			// aapt resource value: 0x7f0a01a4
			public const int places_autocomplete_error = 2131231140;
			
			// aapt resource value: 0x7f0a01a5
			public const int places_autocomplete_error_message = 2131231141;
			
			// aapt resource value: 0x7f0a01a6
			public const int places_autocomplete_error_progress = 2131231142;
			
			// aapt resource value: 0x7f0a01a7
			public const int places_autocomplete_list = 2131231143;
			
			// aapt resource value: 0x7f0a01a8
			public const int places_autocomplete_overlay_content = 2131231144;
			
			// aapt resource value: 0x7f0a01a9
			public const int places_autocomplete_overlay_root = 2131231145;
			
			// aapt resource value: 0x7f0a01aa
			public const int places_autocomplete_powered_by_google = 2131231146;
			
			// aapt resource value: 0x7f0a01ab
			public const int places_autocomplete_prediction_primary_text = 2131231147;
			
			// aapt resource value: 0x7f0a01ac
			public const int places_autocomplete_prediction_secondary_text = 2131231148;
			
			// aapt resource value: 0x7f0a01ad
			public const int places_autocomplete_progress = 2131231149;
			
			// aapt resource value: 0x7f0a01ae
			public const int places_autocomplete_search_button = 2131231150;
			
			// aapt resource value: 0x7f0a01af
			public const int places_autocomplete_search_input = 2131231151;
			
			// aapt resource value: 0x7f0a01b0
			public const int places_autocomplete_separator = 2131231152;
			
			// aapt resource value: 0x7f0a01b1
			public const int places_autocomplete_try_again = 2131231153;
			
			// aapt resource value: 0x7f0a01b2
			public const int progress_circular = 2131231154;
			
			// aapt resource value: 0x7f0a01b3
			public const int progress_horizontal = 2131231155;
			
			// aapt resource value: 0x7f0a01b4
			public const int radio = 2131231156;
			
			// aapt resource value: 0x7f0a01b5
			public const int ratingbar1 = 2131231157;
			
			// aapt resource value: 0x7f0a01b6
			public const int ratingbar2 = 2131231158;
			
			// aapt resource value: 0x7f0a01b7
			public const int ratingbar3 = 2131231159;
			
			// aapt resource value: 0x7f0a01b8
			public const int recycleTrips = 2131231160;
			
			// aapt resource value: 0x7f0a01b9
			public const int relativeLayout1 = 2131231161;
			
			// aapt resource value: 0x7f0a01ba
			public const int right = 2131231162;
			
			// aapt resource value: 0x7f0a01bb
			public const int right_icon = 2131231163;
			
			// aapt resource value: 0x7f0a01bc
			public const int right_side = 2131231164;
			
			// aapt resource value: 0x7f0a01bd
			public const int rlHeader = 2131231165;
			
			// aapt resource value: 0x7f0a01c3
			public const int rllCancelPopupHeader = 2131231171;
			
			// aapt resource value: 0x7f0a01c4
			public const int rllUploadPopupHeader = 2131231172;
			
			// aapt resource value: 0x7f0a01be
			public const int rlMain = 2131231166;
			
			// aapt resource value: 0x7f0a01bf
			public const int rlNoHistory = 2131231167;
			
			// aapt resource value: 0x7f0a01c0
			public const int rlSearch = 2131231168;
			
			// aapt resource value: 0x7f0a01c1
			public const int rlTo = 2131231169;
			
			// aapt resource value: 0x7f0a01c2
			public const int rlVehicle = 2131231170;
			
			// aapt resource value: 0x7f0a01c5
			public const int row = 2131231173;
			
			// aapt resource value: 0x7f0a01c6
			public const int row_reverse = 2131231174;
			
			// aapt resource value: 0x7f0a01c7
			public const int satellite = 2131231175;
			
			// aapt resource value: 0x7f0a01c8
			public const int save_non_transition_alpha = 2131231176;
			
			// aapt resource value: 0x7f0a01c9
			public const int save_overlay_view = 2131231177;
			
			// aapt resource value: 0x7f0a01ca
			public const int screen = 2131231178;
			
			// aapt resource value: 0x7f0a01cb
			public const int scroll = 2131231179;
			
			// aapt resource value: 0x7f0a01d0
			public const int scrollable = 2131231184;
			
			// aapt resource value: 0x7f0a01cc
			public const int scrollIndicatorDown = 2131231180;
			
			// aapt resource value: 0x7f0a01cd
			public const int scrollIndicatorUp = 2131231181;
			
			// aapt resource value: 0x7f0a01ce
			public const int scrollView = 2131231182;
			
			// aapt resource value: 0x7f0a01cf
			public const int scrollView1 = 2131231183;
			
			// aapt resource value: 0x7f0a01d1
			public const int search_badge = 2131231185;
			
			// aapt resource value: 0x7f0a01d2
			public const int search_bar = 2131231186;
			
			// aapt resource value: 0x7f0a01d3
			public const int search_button = 2131231187;
			
			// aapt resource value: 0x7f0a01d4
			public const int search_close_btn = 2131231188;
			
			// aapt resource value: 0x7f0a01d5
			public const int search_edit_frame = 2131231189;
			
			// aapt resource value: 0x7f0a01d6
			public const int search_go_btn = 2131231190;
			
			// aapt resource value: 0x7f0a01d7
			public const int search_mag_icon = 2131231191;
			
			// aapt resource value: 0x7f0a01d8
			public const int search_plate = 2131231192;
			
			// aapt resource value: 0x7f0a01d9
			public const int search_src_text = 2131231193;
			
			// aapt resource value: 0x7f0a01da
			public const int search_voice_btn = 2131231194;
			
			// aapt resource value: 0x7f0a01db
			public const int select_dialog_listview = 2131231195;
			
			// aapt resource value: 0x7f0a01dc
			public const int selected = 2131231196;
			
			// aapt resource value: 0x7f0a0007
			public const int SHIFT = 2131230727;
			
			// aapt resource value: 0x7f0a01dd
			public const int shortcut = 2131231197;
			
			// aapt resource value: 0x7f0a01de
			public const int showCustom = 2131231198;
			
			// aapt resource value: 0x7f0a01df
			public const int showHome = 2131231199;
			
			// aapt resource value: 0x7f0a01e0
			public const int showMenu = 2131231200;
			
			// aapt resource value: 0x7f0a01e1
			public const int showTitle = 2131231201;
			
			// aapt resource value: 0x7f0a01e2
			public const int sliding_tabs = 2131231202;
			
			// aapt resource value: 0x7f0a01e3
			public const int smallLabel = 2131231203;
			
			// aapt resource value: 0x7f0a01e4
			public const int snackbar_action = 2131231204;
			
			// aapt resource value: 0x7f0a01e5
			public const int snackbar_text = 2131231205;
			
			// aapt resource value: 0x7f0a01e6
			public const int snap = 2131231206;
			
			// aapt resource value: 0x7f0a01e7
			public const int snapMargins = 2131231207;
			
			// aapt resource value: 0x7f0a01e8
			public const int space_around = 2131231208;
			
			// aapt resource value: 0x7f0a01e9
			public const int space_between = 2131231209;
			
			// aapt resource value: 0x7f0a01ea
			public const int space_evenly = 2131231210;
			
			// aapt resource value: 0x7f0a01eb
			public const int spacer = 2131231211;
			
			// aapt resource value: 0x7f0a01ec
			public const int spinner = 2131231212;
			
			// aapt resource value: 0x7f0a01ed
			public const int spinnerTarget = 2131231213;
			
			// aapt resource value: 0x7f0a01ee
			public const int spinnerVehicle = 2131231214;
			
			// aapt resource value: 0x7f0a01ef
			public const int split_action_bar = 2131231215;
			
			// aapt resource value: 0x7f0a01f0
			public const int src_atop = 2131231216;
			
			// aapt resource value: 0x7f0a01f1
			public const int src_in = 2131231217;
			
			// aapt resource value: 0x7f0a01f2
			public const int src_over = 2131231218;
			
			// aapt resource value: 0x7f0a01f3
			public const int standard = 2131231219;
			
			// aapt resource value: 0x7f0a01f4
			public const int start = 2131231220;
			
			// aapt resource value: 0x7f0a01f5
			public const int status_bar_latest_event_content = 2131231221;
			
			// aapt resource value: 0x7f0a01f6
			public const int streetviewpanorama = 2131231222;
			
			// aapt resource value: 0x7f0a01f7
			public const int stretch = 2131231223;
			
			// aapt resource value: 0x7f0a01f8
			public const int submenuarrow = 2131231224;
			
			// aapt resource value: 0x7f0a01f9
			public const int submit_area = 2131231225;
			
			// aapt resource value: 0x7f0a01fa
			public const int switchFingerprint = 2131231226;
			
			// aapt resource value: 0x7f0a01fb
			public const int switchLegCancel = 2131231227;
			
			// aapt resource value: 0x7f0a01fc
			public const int switchLocations = 2131231228;
			
			// aapt resource value: 0x7f0a01fd
			public const int switchPush = 2131231229;
			
			// aapt resource value: 0x7f0a01fe
			public const int switchSimplified = 2131231230;
			
			// aapt resource value: 0x7f0a0008
			public const int SYM = 2131230728;
			
			// aapt resource value: 0x7f0a01ff
			public const int tabMode = 2131231231;
			
			// aapt resource value: 0x7f0a0200
			public const int tabs = 2131231232;
			
			// aapt resource value: 0x7f0a0201
			public const int tag_accessibility_actions = 2131231233;
			
			// aapt resource value: 0x7f0a0202
			public const int tag_accessibility_clickable_spans = 2131231234;
			
			// aapt resource value: 0x7f0a0203
			public const int tag_accessibility_heading = 2131231235;
			
			// aapt resource value: 0x7f0a0204
			public const int tag_accessibility_pane_title = 2131231236;
			
			// aapt resource value: 0x7f0a0205
			public const int tag_screen_reader_focusable = 2131231237;
			
			// aapt resource value: 0x7f0a0206
			public const int tag_transition_group = 2131231238;
			
			// aapt resource value: 0x7f0a0207
			public const int tag_unhandled_key_event_manager = 2131231239;
			
			// aapt resource value: 0x7f0a0208
			public const int tag_unhandled_key_listeners = 2131231240;
			
			// aapt resource value: 0x7f0a0209
			public const int terrain = 2131231241;
			
			// aapt resource value: 0x7f0a020a
			public const int text = 2131231242;
			
			// aapt resource value: 0x7f0a020b
			public const int text2 = 2131231243;
			
			// aapt resource value: 0x7f0a0216
			public const int textinput_counter = 2131231254;
			
			// aapt resource value: 0x7f0a0217
			public const int textinput_error = 2131231255;
			
			// aapt resource value: 0x7f0a0218
			public const int textinput_helper_text = 2131231256;
			
			// aapt resource value: 0x7f0a020c
			public const int textSpacerNoButtons = 2131231244;
			
			// aapt resource value: 0x7f0a020d
			public const int textSpacerNoTitle = 2131231245;
			
			// aapt resource value: 0x7f0a020e
			public const int textStart = 2131231246;
			
			// aapt resource value: 0x7f0a020f
			public const int textView1 = 2131231247;
			
			// aapt resource value: 0x7f0a0210
			public const int textView2 = 2131231248;
			
			// aapt resource value: 0x7f0a0211
			public const int textView3 = 2131231249;
			
			// aapt resource value: 0x7f0a0212
			public const int textView4 = 2131231250;
			
			// aapt resource value: 0x7f0a0213
			public const int textView5 = 2131231251;
			
			// aapt resource value: 0x7f0a0214
			public const int textView6 = 2131231252;
			
			// aapt resource value: 0x7f0a0215
			public const int text_input_password_toggle = 2131231253;
			
			// aapt resource value: 0x7f0a0219
			public const int time = 2131231257;
			
			// aapt resource value: 0x7f0a021a
			public const int timePickerAppointment = 2131231258;
			
			// aapt resource value: 0x7f0a021b
			public const int title = 2131231259;
			
			// aapt resource value: 0x7f0a021c
			public const int titleDividerNoCustom = 2131231260;
			
			// aapt resource value: 0x7f0a021d
			public const int title_template = 2131231261;
			
			// aapt resource value: 0x7f0a021e
			public const int toolbar = 2131231262;
			
			// aapt resource value: 0x7f0a021f
			public const int top = 2131231263;
			
			// aapt resource value: 0x7f0a0220
			public const int topPanel = 2131231264;
			
			// aapt resource value: 0x7f0a0221
			public const int touch_outside = 2131231265;
			
			// aapt resource value: 0x7f0a0222
			public const int transition_current_scene = 2131231266;
			
			// aapt resource value: 0x7f0a0223
			public const int transition_layout_save = 2131231267;
			
			// aapt resource value: 0x7f0a0224
			public const int transition_position = 2131231268;
			
			// aapt resource value: 0x7f0a0225
			public const int transition_scene_layoutid_cache = 2131231269;
			
			// aapt resource value: 0x7f0a0226
			public const int transition_transform = 2131231270;
			
			// aapt resource value: 0x7f0a0227
			public const int tripId = 2131231271;
			
			// aapt resource value: 0x7f0a0228
			public const int tripIdValue = 2131231272;
			
			// aapt resource value: 0x7f0a0229
			public const int txAt = 2131231273;
			
			// aapt resource value: 0x7f0a022a
			public const int txPickUpAddress = 2131231274;
			
			// aapt resource value: 0x7f0a022b
			public const int txPickUpTime = 2131231275;
			
			// aapt resource value: 0x7f0a022c
			public const int txPickUptime = 2131231276;
			
			// aapt resource value: 0x7f0a022d
			public const int txtAdditionalSpecification = 2131231277;
			
			// aapt resource value: 0x7f0a022e
			public const int txtAdditionalSpecificationValue = 2131231278;
			
			// aapt resource value: 0x7f0a022f
			public const int txtAddress = 2131231279;
			
			// aapt resource value: 0x7f0a0230
			public const int txtAllCancellation = 2131231280;
			
			// aapt resource value: 0x7f0a0231
			public const int txtAnd = 2131231281;
			
			// aapt resource value: 0x7f0a02c7
			public const int txtappointment = 2131231431;
			
			// aapt resource value: 0x7f0a0232
			public const int txtAreYoua = 2131231282;
			
			// aapt resource value: 0x7f0a0233
			public const int txtAt = 2131231283;
			
			// aapt resource value: 0x7f0a0234
			public const int txtAtValue = 2131231284;
			
			// aapt resource value: 0x7f0a02c8
			public const int txtbusinessname = 2131231432;
			
			// aapt resource value: 0x7f0a0235
			public const int txtBusinessName = 2131231285;
			
			// aapt resource value: 0x7f0a0236
			public const int txtBusinessNameid = 2131231286;
			
			// aapt resource value: 0x7f0a02c9
			public const int txtbusinessnameid = 2131231433;
			
			// aapt resource value: 0x7f0a0237
			public const int txtBusinessphone = 2131231287;
			
			// aapt resource value: 0x7f0a02ca
			public const int txtcallCenter = 2131231434;
			
			// aapt resource value: 0x7f0a0238
			public const int txtCarModel = 2131231288;
			
			// aapt resource value: 0x7f0a0239
			public const int txtCarNumber = 2131231289;
			
			// aapt resource value: 0x7f0a023a
			public const int txtCharacterLength = 2131231290;
			
			// aapt resource value: 0x7f0a023b
			public const int txtComposeTo = 2131231291;
			
			// aapt resource value: 0x7f0a023c
			public const int txtConfigureSettings = 2131231292;
			
			// aapt resource value: 0x7f0a023d
			public const int txtConfirmpassword = 2131231293;
			
			// aapt resource value: 0x7f0a023e
			public const int txtContaint = 2131231294;
			
			// aapt resource value: 0x7f0a023f
			public const int txtDO = 2131231295;
			
			// aapt resource value: 0x7f0a0240
			public const int txtDOAddress = 2131231296;
			
			// aapt resource value: 0x7f0a0241
			public const int txtDOCityState = 2131231297;
			
			// aapt resource value: 0x7f0a0242
			public const int txtDOTag = 2131231298;
			
			// aapt resource value: 0x7f0a0243
			public const int txtDOTime = 2131231299;
			
			// aapt resource value: 0x7f0a0244
			public const int txtDOTimeWithAddress = 2131231300;
			
			// aapt resource value: 0x7f0a0245
			public const int txtDate = 2131231301;
			
			// aapt resource value: 0x7f0a0246
			public const int txtDateValue = 2131231302;
			
			// aapt resource value: 0x7f0a0247
			public const int txtDay = 2131231303;
			
			// aapt resource value: 0x7f0a0248
			public const int txtDialogBody = 2131231304;
			
			// aapt resource value: 0x7f0a0249
			public const int txtDialogHeader = 2131231305;
			
			// aapt resource value: 0x7f0a024a
			public const int txtDo = 2131231306;
			
			// aapt resource value: 0x7f0a024b
			public const int txtDoValue = 2131231307;
			
			// aapt resource value: 0x7f0a024c
			public const int txtDoyou = 2131231308;
			
			// aapt resource value: 0x7f0a024d
			public const int txtDriver = 2131231309;
			
			// aapt resource value: 0x7f0a024e
			public const int txtDriverAccountSetup = 2131231310;
			
			// aapt resource value: 0x7f0a024f
			public const int txtDriverName = 2131231311;
			
			// aapt resource value: 0x7f0a0250
			public const int txtDriverNotes = 2131231312;
			
			// aapt resource value: 0x7f0a02cb
			public const int txtdrofftime = 2131231435;
			
			// aapt resource value: 0x7f0a0251
			public const int txtDropOffAddress = 2131231313;
			
			// aapt resource value: 0x7f0a0252
			public const int txtDropOffTime = 2131231314;
			
			// aapt resource value: 0x7f0a0253
			public const int txtEmailValidation = 2131231315;
			
			// aapt resource value: 0x7f0a02cc
			public const int txtenterBelow = 2131231436;
			
			// aapt resource value: 0x7f0a0254
			public const int txtEnterValidationCode = 2131231316;
			
			// aapt resource value: 0x7f0a0255
			public const int txtFavoriteMusic = 2131231317;
			
			// aapt resource value: 0x7f0a0256
			public const int txtFavoriteMusicValue = 2131231318;
			
			// aapt resource value: 0x7f0a02cd
			public const int txtfingerprint = 2131231437;
			
			// aapt resource value: 0x7f0a0257
			public const int txtFingerprint = 2131231319;
			
			// aapt resource value: 0x7f0a0258
			public const int txtFirst = 2131231320;
			
			// aapt resource value: 0x7f0a0259
			public const int txtFontSize = 2131231321;
			
			// aapt resource value: 0x7f0a025a
			public const int txtFontSizeValue = 2131231322;
			
			// aapt resource value: 0x7f0a025b
			public const int txtForgotpassword = 2131231323;
			
			// aapt resource value: 0x7f0a025c
			public const int txtHeading = 2131231324;
			
			// aapt resource value: 0x7f0a025d
			public const int txtHeading2 = 2131231325;
			
			// aapt resource value: 0x7f0a025e
			public const int txtIdentityConfirm = 2131231326;
			
			// aapt resource value: 0x7f0a025f
			public const int txtInfo = 2131231327;
			
			// aapt resource value: 0x7f0a0260
			public const int txtInputLayoutAddress = 2131231328;
			
			// aapt resource value: 0x7f0a0261
			public const int txtInputLayoutAuthorizationCode = 2131231329;
			
			// aapt resource value: 0x7f0a0262
			public const int txtInputLayoutCity = 2131231330;
			
			// aapt resource value: 0x7f0a0263
			public const int txtInputLayoutCnfrmPassword = 2131231331;
			
			// aapt resource value: 0x7f0a0264
			public const int txtInputLayoutCompany = 2131231332;
			
			// aapt resource value: 0x7f0a0265
			public const int txtInputLayoutConfirmPassword = 2131231333;
			
			// aapt resource value: 0x7f0a0266
			public const int txtInputLayoutDateofBirth = 2131231334;
			
			// aapt resource value: 0x7f0a0267
			public const int txtInputLayoutEmail = 2131231335;
			
			// aapt resource value: 0x7f0a0268
			public const int txtInputLayoutFirstname = 2131231336;
			
			// aapt resource value: 0x7f0a0269
			public const int txtInputLayoutHomeZipCode = 2131231337;
			
			// aapt resource value: 0x7f0a026a
			public const int txtInputLayoutInsuranceId = 2131231338;
			
			// aapt resource value: 0x7f0a026b
			public const int txtInputLayoutLastname = 2131231339;
			
			// aapt resource value: 0x7f0a026c
			public const int txtInputLayoutMobile = 2131231340;
			
			// aapt resource value: 0x7f0a026d
			public const int txtInputLayoutPassword = 2131231341;
			
			// aapt resource value: 0x7f0a026e
			public const int txtInputLayoutRadioStation = 2131231342;
			
			// aapt resource value: 0x7f0a026f
			public const int txtInputLayoutState = 2131231343;
			
			// aapt resource value: 0x7f0a0270
			public const int txtInputLayoutSuite = 2131231344;
			
			// aapt resource value: 0x7f0a0271
			public const int txtInputLayoutValidationCode = 2131231345;
			
			// aapt resource value: 0x7f0a0272
			public const int txtInputLayoutZip = 2131231346;
			
			// aapt resource value: 0x7f0a0273
			public const int txtInstructions = 2131231347;
			
			// aapt resource value: 0x7f0a0274
			public const int txtItemName = 2131231348;
			
			// aapt resource value: 0x7f0a0275
			public const int txtLOS = 2131231349;
			
			// aapt resource value: 0x7f0a0276
			public const int txtLOSValue = 2131231350;
			
			// aapt resource value: 0x7f0a0277
			public const int txtLOSspecifications = 2131231351;
			
			// aapt resource value: 0x7f0a0278
			public const int txtLevelofSerivce = 2131231352;
			
			// aapt resource value: 0x7f0a0279
			public const int txtLevelofSerivceDes = 2131231353;
			
			// aapt resource value: 0x7f0a027a
			public const int txtLevelofSerivceHeader = 2131231354;
			
			// aapt resource value: 0x7f0a027b
			public const int txtLevelofSerivceValue = 2131231355;
			
			// aapt resource value: 0x7f0a027c
			public const int txtLocations = 2131231356;
			
			// aapt resource value: 0x7f0a027d
			public const int txtLowercase = 2131231357;
			
			// aapt resource value: 0x7f0a027e
			public const int txtMemberPhone = 2131231358;
			
			// aapt resource value: 0x7f0a027f
			public const int txtMemberPhoneValue = 2131231359;
			
			// aapt resource value: 0x7f0a0280
			public const int txtMemeberAccountSetup = 2131231360;
			
			// aapt resource value: 0x7f0a0281
			public const int txtMonth = 2131231361;
			
			// aapt resource value: 0x7f0a0282
			public const int txtNameValue = 2131231362;
			
			// aapt resource value: 0x7f0a0283
			public const int txtNoAppointmentTime = 2131231363;
			
			// aapt resource value: 0x7f0a0284
			public const int txtNoHistory = 2131231364;
			
			// aapt resource value: 0x7f0a0285
			public const int txtNumber = 2131231365;
			
			// aapt resource value: 0x7f0a0286
			public const int txtPU = 2131231366;
			
			// aapt resource value: 0x7f0a0287
			public const int txtPUAddress = 2131231367;
			
			// aapt resource value: 0x7f0a0288
			public const int txtPUCityState = 2131231368;
			
			// aapt resource value: 0x7f0a0289
			public const int txtPUNotes = 2131231369;
			
			// aapt resource value: 0x7f0a028a
			public const int txtPUNotesValue = 2131231370;
			
			// aapt resource value: 0x7f0a028b
			public const int txtPUTag = 2131231371;
			
			// aapt resource value: 0x7f0a028c
			public const int txtPUTime = 2131231372;
			
			// aapt resource value: 0x7f0a028d
			public const int txtPUTimeWithAddress = 2131231373;
			
			// aapt resource value: 0x7f0a028e
			public const int txtPasswordRequirement = 2131231374;
			
			// aapt resource value: 0x7f0a028f
			public const int txtPasswordmust = 2131231375;
			
			// aapt resource value: 0x7f0a0290
			public const int txtPersonalInfo = 2131231376;
			
			// aapt resource value: 0x7f0a0291
			public const int txtPickUpTime = 2131231377;
			
			// aapt resource value: 0x7f0a0292
			public const int txtProfilePic = 2131231378;
			
			// aapt resource value: 0x7f0a0294
			public const int txtProviderAccountSetup = 2131231380;
			
			// aapt resource value: 0x7f0a0293
			public const int txtProvideReason = 2131231379;
			
			// aapt resource value: 0x7f0a0295
			public const int txtPu = 2131231381;
			
			// aapt resource value: 0x7f0a0296
			public const int txtPuValue = 2131231382;
			
			// aapt resource value: 0x7f0a0297
			public const int txtPushNotifications = 2131231383;
			
			// aapt resource value: 0x7f0a0298
			public const int txtQues1 = 2131231384;
			
			// aapt resource value: 0x7f0a0299
			public const int txtQuest1 = 2131231385;
			
			// aapt resource value: 0x7f0a029a
			public const int txtQuest2 = 2131231386;
			
			// aapt resource value: 0x7f0a029b
			public const int txtQuest3 = 2131231387;
			
			// aapt resource value: 0x7f0a029c
			public const int txtRadioStation = 2131231388;
			
			// aapt resource value: 0x7f0a029d
			public const int txtReceipts = 2131231389;
			
			// aapt resource value: 0x7f0a029e
			public const int txtReservationID = 2131231390;
			
			// aapt resource value: 0x7f0a029f
			public const int txtReturn = 2131231391;
			
			// aapt resource value: 0x7f0a02a0
			public const int txtRider = 2131231392;
			
			// aapt resource value: 0x7f0a02a2
			public const int txtRiderNameValue = 2131231394;
			
			// aapt resource value: 0x7f0a02a3
			public const int txtRiderValue = 2131231395;
			
			// aapt resource value: 0x7f0a02a1
			public const int txtRiderName = 2131231393;
			
			// aapt resource value: 0x7f0a02d0
			public const int txtreasonappointementHeader = 2131231440;
			
			// aapt resource value: 0x7f0a02a4
			public const int txtSecond = 2131231396;
			
			// aapt resource value: 0x7f0a02a5
			public const int txtSimplified = 2131231397;
			
			// aapt resource value: 0x7f0a02a6
			public const int txtSpecialCharacter = 2131231398;
			
			// aapt resource value: 0x7f0a02a7
			public const int txtSpecificationValue = 2131231399;
			
			// aapt resource value: 0x7f0a02a8
			public const int txtStatus = 2131231400;
			
			// aapt resource value: 0x7f0a02c6
			public const int txt_State = 2131231430;
			
			// aapt resource value: 0x7f0a02a9
			public const int txtStatusName = 2131231401;
			
			// aapt resource value: 0x7f0a02aa
			public const int txtStatusValue = 2131231402;
			
			// aapt resource value: 0x7f0a02ab
			public const int txtSuggestions = 2131231403;
			
			// aapt resource value: 0x7f0a02ac
			public const int txtSymbolCharacter = 2131231404;
			
			// aapt resource value: 0x7f0a02ad
			public const int txtTages = 2131231405;
			
			// aapt resource value: 0x7f0a02ae
			public const int txtTagesValue = 2131231406;
			
			// aapt resource value: 0x7f0a02af
			public const int txtTo = 2131231407;
			
			// aapt resource value: 0x7f0a02b0
			public const int txtToValue = 2131231408;
			
			// aapt resource value: 0x7f0a02b1
			public const int txtTreatment = 2131231409;
			
			// aapt resource value: 0x7f0a02b2
			public const int txtTreatmentid = 2131231410;
			
			// aapt resource value: 0x7f0a02b3
			public const int txtTreatmentname = 2131231411;
			
			// aapt resource value: 0x7f0a02b4
			public const int txtTreatmentnameid = 2131231412;
			
			// aapt resource value: 0x7f0a02d1
			public const int txttrip = 2131231441;
			
			// aapt resource value: 0x7f0a02d2
			public const int txttripCount = 2131231442;
			
			// aapt resource value: 0x7f0a02b5
			public const int txtTripDate = 2131231413;
			
			// aapt resource value: 0x7f0a02b6
			public const int txtTripDateValue = 2131231414;
			
			// aapt resource value: 0x7f0a02b7
			public const int txtTripLegCount = 2131231415;
			
			// aapt resource value: 0x7f0a02b8
			public const int txtTripLegCountSuffix = 2131231416;
			
			// aapt resource value: 0x7f0a02b9
			public const int txtTripLegText = 2131231417;
			
			// aapt resource value: 0x7f0a02d3
			public const int txttxtStatusValue = 2131231443;
			
			// aapt resource value: 0x7f0a02ba
			public const int txtUpdateHeading = 2131231418;
			
			// aapt resource value: 0x7f0a02bb
			public const int txtUploadPicture = 2131231419;
			
			// aapt resource value: 0x7f0a02bc
			public const int txtUppercase = 2131231420;
			
			// aapt resource value: 0x7f0a02bd
			public const int txtUserName = 2131231421;
			
			// aapt resource value: 0x7f0a02be
			public const int txtVehicle = 2131231422;
			
			// aapt resource value: 0x7f0a02bf
			public const int txtVehicleName = 2131231423;
			
			// aapt resource value: 0x7f0a02c0
			public const int txtVendor = 2131231424;
			
			// aapt resource value: 0x7f0a02c1
			public const int txtVendorName = 2131231425;
			
			// aapt resource value: 0x7f0a02c2
			public const int txtVendorValue = 2131231426;
			
			// aapt resource value: 0x7f0a02c3
			public const int txtViewClose = 2131231427;
			
			// aapt resource value: 0x7f0a02c4
			public const int txtWillCall = 2131231428;
			
			// aapt resource value: 0x7f0a02c5
			public const int txtYear = 2131231429;
			
			// aapt resource value: 0x7f0a02ce
			public const int txtphone = 2131231438;
			
			// aapt resource value: 0x7f0a02cf
			public const int txtphones = 2131231439;
			
			// aapt resource value: 0x7f0a02d4
			public const int @unchecked = 2131231444;
			
			// aapt resource value: 0x7f0a02d5
			public const int uniform = 2131231445;
			
			// aapt resource value: 0x7f0a02d6
			public const int unlabeled = 2131231446;
			
			// aapt resource value: 0x7f0a02d7
			public const int up = 2131231447;
			
			// aapt resource value: 0x7f0a02d8
			public const int useLogo = 2131231448;
			
			// aapt resource value: 0x7f0a02d9
			public const int view1 = 2131231449;
			
			// aapt resource value: 0x7f0a02da
			public const int view2 = 2131231450;
			
			// aapt resource value: 0x7f0a02db
			public const int view3 = 2131231451;
			
			// aapt resource value: 0x7f0a02dc
			public const int view4 = 2131231452;
			
			// aapt resource value: 0x7f0a02dd
			public const int view5 = 2131231453;
			
			// aapt resource value: 0x7f0a02e6
			public const int viewbtnDest = 2131231462;
			
			// aapt resource value: 0x7f0a02e7
			public const int viewbtnDispatch = 2131231463;
			
			// aapt resource value: 0x7f0a02e8
			public const int viewbtnSection = 2131231464;
			
			// aapt resource value: 0x7f0a02de
			public const int viewDriverNotes = 2131231454;
			
			// aapt resource value: 0x7f0a02df
			public const int viewLine = 2131231455;
			
			// aapt resource value: 0x7f0a02e0
			public const int viewLine1 = 2131231456;
			
			// aapt resource value: 0x7f0a02e1
			public const int viewLine12 = 2131231457;
			
			// aapt resource value: 0x7f0a02e2
			public const int viewLine2 = 2131231458;
			
			// aapt resource value: 0x7f0a02e3
			public const int viewLine3 = 2131231459;
			
			// aapt resource value: 0x7f0a02e4
			public const int viewLine5 = 2131231460;
			
			// aapt resource value: 0x7f0a02e9
			public const int viewpager = 2131231465;
			
			// aapt resource value: 0x7f0a02e5
			public const int view_offset_helper = 2131231461;
			
			// aapt resource value: 0x7f0a02ea
			public const int visible = 2131231466;
			
			// aapt resource value: 0x7f0a02eb
			public const int visible_removing_fragment_view_tag = 2131231467;
			
			// aapt resource value: 0x7f0a02ec
			public const int webViewTermsCondition = 2131231468;
			
			// aapt resource value: 0x7f0a02ed
			public const int wide = 2131231469;
			
			// aapt resource value: 0x7f0a02ee
			public const int withText = 2131231470;
			
			// aapt resource value: 0x7f0a02ef
			public const int wrap = 2131231471;
			
			// aapt resource value: 0x7f0a02f0
			public const int wrap_content = 2131231472;
			
			// aapt resource value: 0x7f0a02f1
			public const int wrap_reverse = 2131231473;
			
			// aapt resource value: 0x7f0802f2
			public const int btnCallMe = 2131231474;
			
			// aapt resource value: 0x7f0802f3
			public const int btnCallOk = 2131231475;
			
			// aapt resource value: 0x7f0802f4
			public const int btnChooseFile = 2131231476;
			
			// aapt resource value: 0x7f0802f5
			public const int btnChooseFromExisting = 2131231477;
			
			// aapt resource value: 0x7f0802f6
			public const int btncopy = 2131231478;
			
			// aapt resource value: 0x7f0802f7
			public const int btnDialogBoxNo = 2131231479;
			
			// aapt resource value: 0x7f0802f8
			public const int btnLineCircle1 = 2131231480;
			
			// aapt resource value: 0x7f0802f9
			public const int btnLineCircle2 = 2131231481;
			
			// aapt resource value: 0x7f0802fa
			public const int btnLineCircle3 = 2131231482;
			
			// aapt resource value: 0x7f0802fb
			public const int btnLineCircle4 = 2131231483;
			
			// aapt resource value: 0x7f0802fc
			public const int btnNext = 2131231484;
			
			// aapt resource value: 0x7f0802fd
			public const int btnnoPopUp = 2131231485;
			
			// aapt resource value: 0x7f0802fe
			public const int btnPopUpCancel = 2131231486;
			
			// aapt resource value: 0x7f0802ff
			public const int btnPopUpLeft = 2131231487;
			
			// aapt resource value: 0x7f080300
			public const int btnPopUpOk = 2131231488;
			
			// aapt resource value: 0x7f080301
			public const int btnPopUpRight = 2131231489;
			
			// aapt resource value: 0x7f080302
			public const int btnReviewTripNEXT = 2131231490;
			
			// aapt resource value: 0x7f080303
			public const int btnSubmit = 2131231491;
			
			// aapt resource value: 0x7f080304
			public const int btnTakeFromCamera = 2131231492;
			
			// aapt resource value: 0x7f080305
			public const int btnTakePicture = 2131231493;
			
			// aapt resource value: 0x7f080306
			public const int btnTrackAssigendDriver = 2131231494;
			
			// aapt resource value: 0x7f080307
			public const int btnupdateMobilityImgCancel = 2131231495;
			
			// aapt resource value: 0x7f080308
			public const int btnupdateMobilityImgOk = 2131231496;
			
			// aapt resource value: 0x7f080309
			public const int btnyesPopUp = 2131231497;
			
			// aapt resource value: 0x7f08030a
			public const int button1 = 2131231498;
			
			// aapt resource value: 0x7f08030b
			public const int buttonNext = 2131231499;
			
			// aapt resource value: 0x7f08030c
			public const int container_Content = 2131231500;
			
			// aapt resource value: 0x7f08030d
			public const int contentFrame = 2131231501;
			
			// aapt resource value: 0x7f08030e
			public const int drawerLayout = 2131231502;
			
			// aapt resource value: 0x7f08030f
			public const int drawerListView = 2131231503;
			
			// aapt resource value: 0x7f080310
			public const int DriverContainer = 2131231504;
			
			// aapt resource value: 0x7f080311
			public const int dropOffAddressSearchBox = 2131231505;
			
			// aapt resource value: 0x7f080312
			public const int editFavRadioStation = 2131231506;
			
			// aapt resource value: 0x7f080313
			public const int edtSearchTripText = 2131231507;
			
			// aapt resource value: 0x7f080314
			public const int flContent = 2131231508;
			
			// aapt resource value: 0x7f080315
			public const int fragmentContainer = 2131231509;
			
			// aapt resource value: 0x7f080316
			public const int fragmentMemberHomePage = 2131231510;
			
			// aapt resource value: 0x7f080317
			public const int frame_layout = 2131231511;
			
			// aapt resource value: 0x7f080318
			public const int frameContainerMemberHome = 2131231512;
			
			// aapt resource value: 0x7f080319
			public const int framelay_container = 2131231513;
			
			// aapt resource value: 0x7f08031a
			public const int frameviewholder = 2131231514;
			
			// aapt resource value: 0x7f08031b
			public const int header_textview_heading = 2131231515;
			
			// aapt resource value: 0x7f08031c
			public const int header_textview_heading2 = 2131231516;
			
			// aapt resource value: 0x7f08031d
			public const int headerpopup = 2131231517;
			
			// aapt resource value: 0x7f08031e
			public const int headerRelativeLayout = 2131231518;
			
			// aapt resource value: 0x7f08031f
			public const int homecontainer = 2131231519;
			
			// aapt resource value: 0x7f080320
			public const int imageView = 2131231520;
			
			// aapt resource value: 0x7f080321
			public const int imageView_PU = 2131231521;
			
			// aapt resource value: 0x7f080322
			public const int imageView_PUIcon = 2131231522;
			
			// aapt resource value: 0x7f080323
			public const int imageViewPUicon = 2131231523;
			
			// aapt resource value: 0x7f080324
			public const int imageViewTriplegWarning = 2131231524;
			
			// aapt resource value: 0x7f080325
			public const int imgCaret = 2131231525;
			
			// aapt resource value: 0x7f080326
			public const int imgListWarnIcon = 2131231526;
			
			// aapt resource value: 0x7f080327
			public const int lbl_BusinessName = 2131231527;
			
			// aapt resource value: 0x7f080328
			public const int lbl_DropAddress = 2131231528;
			
			// aapt resource value: 0x7f080329
			public const int lbl_DropAddressCityState = 2131231529;
			
			// aapt resource value: 0x7f08032a
			public const int lbl_DropAddressTime = 2131231530;
			
			// aapt resource value: 0x7f08032b
			public const int lbl_PickupAddress = 2131231531;
			
			// aapt resource value: 0x7f08032c
			public const int lbl_PickupAddressTime = 2131231532;
			
			// aapt resource value: 0x7f08032d
			public const int lbl_PickupCityState = 2131231533;
			
			// aapt resource value: 0x7f08032e
			public const int lbl_Treatment = 2131231534;
			
			// aapt resource value: 0x7f08032f
			public const int linearLayout_PUAddress = 2131231535;
			
			// aapt resource value: 0x7f080330
			public const int linearTripCount = 2131231536;
			
			// aapt resource value: 0x7f080331
			public const int listview = 2131231537;
			
			// aapt resource value: 0x7f080332
			public const int ll_rate_your_ride = 2131231538;
			
			// aapt resource value: 0x7f080333
			public const int lldropoff = 2131231539;
			
			// aapt resource value: 0x7f080334
			public const int llLogInDialogHeader = 2131231540;
			
			// aapt resource value: 0x7f080335
			public const int llMainMenuRow2 = 2131231541;
			
			// aapt resource value: 0x7f080336
			public const int llpopup = 2131231542;
			
			// aapt resource value: 0x7f080337
			public const int llTripCount1 = 2131231543;
			
			// aapt resource value: 0x7f080338
			public const int llUploadImage = 2131231544;
			
			// aapt resource value: 0x7f080339
			public const int llWillCallTime = 2131231545;
			
			// aapt resource value: 0x7f08033a
			public const int lnr_requestrip_trip = 2131231546;
			
			// aapt resource value: 0x7f08033b
			public const int lnr_requestrip_triptlabel2 = 2131231547;
			
			// aapt resource value: 0x7f08033c
			public const int lstReservation = 2131231548;
			
			// aapt resource value: 0x7f08033d
			public const int lstTripLegs = 2131231549;
			
			// aapt resource value: 0x7f08033e
			public const int lstTrips = 2131231550;
			
			// aapt resource value: 0x7f08033f
			public const int lvStates = 2131231551;
			
			// aapt resource value: 0x7f080340
			public const int MainFrameLayout = 2131231552;
			
			// aapt resource value: 0x7f080341
			public const int MainLinearLayout = 2131231553;
			
			// aapt resource value: 0x7f080342
			public const int mapView = 2131231554;
			
			// aapt resource value: 0x7f080343
			public const int memberMapView = 2131231555;
			
			// aapt resource value: 0x7f080344
			public const int MenuItemTxt = 2131231556;
			
			// aapt resource value: 0x7f080345
			public const int pickupAddressSearchBox = 2131231557;
			
			// aapt resource value: 0x7f080346
			public const int placeholder = 2131231558;
			
			// aapt resource value: 0x7f080347
			public const int popUp = 2131231559;
			
			// aapt resource value: 0x7f080348
			public const int popupbody = 2131231560;
			
			// aapt resource value: 0x7f080349
			public const int popupheader = 2131231561;
			
			// aapt resource value: 0x7f08034a
			public const int profileImage = 2131231562;
			
			// aapt resource value: 0x7f08034b
			public const int Ques1Star1 = 2131231563;
			
			// aapt resource value: 0x7f08034c
			public const int Ques1Star2 = 2131231564;
			
			// aapt resource value: 0x7f08034d
			public const int Ques1Star3 = 2131231565;
			
			// aapt resource value: 0x7f08034e
			public const int Ques1Star4 = 2131231566;
			
			// aapt resource value: 0x7f08034f
			public const int Ques1Star5 = 2131231567;
			
			// aapt resource value: 0x7f080350
			public const int Ques2Star1 = 2131231568;
			
			// aapt resource value: 0x7f080351
			public const int Ques2Star2 = 2131231569;
			
			// aapt resource value: 0x7f080352
			public const int Ques2Star3 = 2131231570;
			
			// aapt resource value: 0x7f080353
			public const int Ques2Star4 = 2131231571;
			
			// aapt resource value: 0x7f080354
			public const int Ques2Star5 = 2131231572;
			
			// aapt resource value: 0x7f080355
			public const int Ques3Star1 = 2131231573;
			
			// aapt resource value: 0x7f080356
			public const int Ques3Star2 = 2131231574;
			
			// aapt resource value: 0x7f080357
			public const int Ques3Star3 = 2131231575;
			
			// aapt resource value: 0x7f080358
			public const int Ques3Star4 = 2131231576;
			
			// aapt resource value: 0x7f080359
			public const int Ques3Star5 = 2131231577;
			
			// aapt resource value: 0x7f08035a
			public const int recycleView = 2131231578;
			
			// aapt resource value: 0x7f08035b
			public const int relative = 2131231579;
			
			// aapt resource value: 0x7f08035c
			public const int relative_layout_popup = 2131231580;
			
			// aapt resource value: 0x7f08035d
			public const int relativelayouttitlebar = 2131231581;
			
			// aapt resource value: 0x7f08035e
			public const int rlCTA = 2131231582;
			
			// aapt resource value: 0x7f08035f
			public const int rllHeader = 2131231583;
			
			// aapt resource value: 0x7f080360
			public const int rllHeaderTitle = 2131231584;
			
			// aapt resource value: 0x7f080361
			public const int rlParentLayout = 2131231585;
			
			// aapt resource value: 0x7f080362
			public const int scrollViewMain = 2131231586;
			
			// aapt resource value: 0x7f080363
			public const int shape_id = 2131231587;
			
			// aapt resource value: 0x7f080364
			public const int spinnerreasonforappointment = 2131231588;
			
			// aapt resource value: 0x7f080365
			public const int streetViewPanoramaFragment = 2131231589;
			
			// aapt resource value: 0x7f080366
			public const int svpanorama = 2131231590;
			
			// aapt resource value: 0x7f080367
			public const int swiperefresh = 2131231591;
			
			// aapt resource value: 0x7f080368
			public const int switchFingerPrint = 2131231592;
			
			// aapt resource value: 0x7f080369
			public const int switchLegCancell = 2131231593;
			
			// aapt resource value: 0x7f08036a
			public const int tab_layout = 2131231594;
			
			// aapt resource value: 0x7f08036b
			public const int tabFrame = 2131231595;
			
			// aapt resource value: 0x7f08036c
			public const int tabLayout = 2131231596;
			
			// aapt resource value: 0x7f08036d
			public const int textViewdate = 2131231597;
			
			// aapt resource value: 0x7f08036e
			public const int textViewHeaderNavigateUp = 2131231598;
			
			// aapt resource value: 0x7f08036f
			public const int textViewMessage = 2131231599;
			
			// aapt resource value: 0x7f080370
			public const int textViewProfileUpdate = 2131231600;
			
			// aapt resource value: 0x7f080371
			public const int timepicker = 2131231601;
			
			// aapt resource value: 0x7f080372
			public const int trip = 2131231602;
			
			// aapt resource value: 0x7f080373
			public const int trip_count = 2131231603;
			
			// aapt resource value: 0x7f080374
			public const int tripcount = 2131231604;
			
			// aapt resource value: 0x7f080375
			public const int txt_day = 2131231605;
			
			// aapt resource value: 0x7f080376
			public const int txt_header = 2131231606;
			
			// aapt resource value: 0x7f080377
			public const int txt_levelofservice = 2131231607;
			
			// aapt resource value: 0x7f080378
			public const int txt_levelofservice_description = 2131231608;
			
			// aapt resource value: 0x7f080379
			public const int txt_month = 2131231609;
			
			// aapt resource value: 0x7f08037a
			public const int txt_trip = 2131231610;
			
			// aapt resource value: 0x7f08037b
			public const int txt_triplegcount = 2131231611;
			
			// aapt resource value: 0x7f08037c
			public const int txt_triplegcountsuffix = 2131231612;
			
			// aapt resource value: 0x7f08037d
			public const int txt_triptcount = 2131231613;
			
			// aapt resource value: 0x7f08037e
			public const int txt_triptext = 2131231614;
			
			// aapt resource value: 0x7f08037f
			public const int txt_year = 2131231615;
			
			// aapt resource value: 0x7f080380
			public const int txtambulatory = 2131231616;
			
			// aapt resource value: 0x7f080381
			public const int txtAmount = 2131231617;
			
			// aapt resource value: 0x7f080382
			public const int txtBody = 2131231618;
			
			// aapt resource value: 0x7f080383
			public const int txtBox1 = 2131231619;
			
			// aapt resource value: 0x7f080384
			public const int txtBussinessname = 2131231620;
			
			// aapt resource value: 0x7f080385
			public const int txtBussinessnameid = 2131231621;
			
			// aapt resource value: 0x7f080386
			public const int txtCancel = 2131231622;
			
			// aapt resource value: 0x7f080387
			public const int txtChoicePhotoO = 2131231623;
			
			// aapt resource value: 0x7f080388
			public const int txtClose = 2131231624;
			
			// aapt resource value: 0x7f080389
			public const int txtConfirmPassword = 2131231625;
			
			// aapt resource value: 0x7f08038a
			public const int txtCreateAccountheading = 2131231626;
			
			// aapt resource value: 0x7f08038b
			public const int txtDialogMessage = 2131231627;
			
			// aapt resource value: 0x7f08038c
			public const int txtdo = 2131231628;
			
			// aapt resource value: 0x7f08038d
			public const int txtDoYou = 2131231629;
			
			// aapt resource value: 0x7f08038e
			public const int txtDrop = 2131231630;
			
			// aapt resource value: 0x7f08038f
			public const int txtDropoff = 2131231631;
			
			// aapt resource value: 0x7f080390
			public const int txtDropOffValue = 2131231632;
			
			// aapt resource value: 0x7f080391
			public const int txtFrgtTitle = 2131231633;
			
			// aapt resource value: 0x7f080392
			public const int txtHeader = 2131231634;
			
			// aapt resource value: 0x7f080393
			public const int txtHeadingConfirm = 2131231635;
			
			// aapt resource value: 0x7f080394
			public const int txtLosDescription = 2131231636;
			
			// aapt resource value: 0x7f080395
			public const int txtLosText = 2131231637;
			
			// aapt resource value: 0x7f080396
			public const int txtMessage = 2131231638;
			
			// aapt resource value: 0x7f080397
			public const int txtPasswordMatch = 2131231639;
			
			// aapt resource value: 0x7f080398
			public const int txtPasswordRequirment = 2131231640;
			
			// aapt resource value: 0x7f080399
			public const int txtPickup = 2131231641;
			
			// aapt resource value: 0x7f08039a
			public const int txtPopUpBody = 2131231642;
			
			// aapt resource value: 0x7f08039b
			public const int txtpopUpBody = 2131231643;
			
			// aapt resource value: 0x7f08039c
			public const int txtPopUpHeader = 2131231644;
			
			// aapt resource value: 0x7f08039d
			public const int txtpopUpHeader = 2131231645;
			
			// aapt resource value: 0x7f08039e
			public const int txtPopUpMessage = 2131231646;
			
			// aapt resource value: 0x7f08039f
			public const int txtPopUpMessageHeader = 2131231647;
			
			// aapt resource value: 0x7f0803a0
			public const int txtProviderPu = 2131231648;
			
			// aapt resource value: 0x7f0803a1
			public const int txtSepificationValue = 2131231649;
			
			// aapt resource value: 0x7f0803a2
			public const int txtstatus = 2131231650;
			
			// aapt resource value: 0x7f0803a3
			public const int txtSymbols = 2131231651;
			
			// aapt resource value: 0x7f0803a4
			public const int txtTitle = 2131231652;
			
			// aapt resource value: 0x7f0803a5
			public const int txttripcount = 2131231653;
			
			// aapt resource value: 0x7f0803a6
			public const int txtTripLeg = 2131231654;
			
			// aapt resource value: 0x7f0803a7
			public const int txtTripLegSuffix = 2131231655;
			
			// aapt resource value: 0x7f0803a8
			public const int viewPager = 2131231656;
			
			// aapt resource value: 0x7f0803a9
			public const int warnimgImage = 2131231657;
			
			// aapt resource value: 0x7f0803aa
			public const int btnProvider = 2131231658;
		}
		
		public partial class Layout
		{
			// aapt resource value: 0x7f0b00a4
			public const int activity_drivers_home = 2131427492;
			
			// aapt resource value: 0x7f0b00a5
			public const int activity_email_validation = 2131427493;
			
			// aapt resource value: 0x7f0b00a6
			public const int activity_home = 2131427494;
			
			// aapt resource value: 0x7f0b00a7
			public const int activity_memberaccountsetupidentity = 2131427495;
			
			// aapt resource value: 0x7f0b00a8
			public const int activity_memberaccountsetupnotidentify = 2131427496;
			
			// aapt resource value: 0x7f0b00a9
			public const int activity_reset_password = 2131427497;
			
			// aapt resource value: 0x7f0b00aa
			public const int AlertPopUp = 2131427498;
			
			// aapt resource value: 0x7f0b00ab
			public const int CalbackConfirmationActivity = 2131427499;
			
			// aapt resource value: 0x7f0b00ac
			public const int CreateAccount = 2131427500;
			
			// aapt resource value: 0x7f0b00ad
			public const int custom_popup_layout = 2131427501;
			
			// aapt resource value: 0x7f0b00ae
			public const int CustomDialog = 2131427502;
			
			// aapt resource value: 0x7f0b00af
			public const int CustomDropDownItem = 2131427503;
			
			// aapt resource value: 0x7f0b00b0
			public const int DriverAccountSetup = 2131427504;
			
			// aapt resource value: 0x7f0b00b1
			public const int DriverAccountSetupOne = 2131427505;
			
			// aapt resource value: 0x7f0b00b2
			public const int fragment_change_password = 2131427506;
			
			// aapt resource value: 0x7f0b00b3
			public const int fragment_driver_settings = 2131427507;
			
			// aapt resource value: 0x7f0b00b4
			public const int fragment_driver_trip_search = 2131427508;
			
			// aapt resource value: 0x7f0b00b5
			public const int fragment_member_edit_profile = 2131427509;
			
			// aapt resource value: 0x7f0b00b6
			public const int fragment_member_home = 2131427510;
			
			// aapt resource value: 0x7f0b00b7
			public const int fragment_mobilityRequest_specification_ = 2131427511;
			
			// aapt resource value: 0x7f0b00b8
			public const int fragment_pickupDropoff = 2131427512;
			
			// aapt resource value: 0x7f0b00b9
			public const int fragment_provider_search_result_trip = 2131427513;
			
			// aapt resource value: 0x7f0b00ba
			public const int fragment_provider_search_trip = 2131427514;
			
			// aapt resource value: 0x7f0b00bb
			public const int fragment_requesttrip_appointmetroute = 2131427515;
			
			// aapt resource value: 0x7f0b00bc
			public const int fragmentDriverLocation = 2131427516;
			
			// aapt resource value: 0x7f0b00bd
			public const int fragmentRideDropOff = 2131427517;
			
			// aapt resource value: 0x7f0b00be
			public const int fragmentTripCountLOS = 2131427518;
			
			// aapt resource value: 0x7f0b00bf
			public const int frgt_member_rate_driver = 2131427519;
			
			// aapt resource value: 0x7f0b00c0
			public const int ImagePicker = 2131427520;
			
			// aapt resource value: 0x7f0b00c1
			public const int layout_reviewrequestfora_trip_screen = 2131427521;
			
			// aapt resource value: 0x7f0b00c2
			public const int listview_layout = 2131427522;
			
			// aapt resource value: 0x7f0b00c3
			public const int ListViewWithTableHeader = 2131427523;
			
			// aapt resource value: 0x7f0b00c4
			public const int LOSTrip = 2131427524;
			
			// aapt resource value: 0x7f0b00c5
			public const int member_home_pending_trips = 2131427525;
			
			// aapt resource value: 0x7f0b00c6
			public const int member_track_driver_fragment_layout = 2131427526;
			
			// aapt resource value: 0x7f0b00c7
			public const int MemberFragmentLayout = 2131427527;
			
			// aapt resource value: 0x7f0b00c8
			public const int MemberScheduledTripsData = 2131427528;
			
			// aapt resource value: 0x7f0b00c9
			public const int MemberSettings = 2131427529;
			
			// aapt resource value: 0x7f0b00ca
			public const int MembershipListLayout = 2131427530;
			
			// aapt resource value: 0x7f0b00cb
			public const int MemberTripCancellationFragment = 2131427531;
			
			// aapt resource value: 0x7f0b00cc
			public const int MemberTripFragment = 2131427532;
			
			// aapt resource value: 0x7f0b00cd
			public const int MemberTripViewView = 2131427533;
			
			// aapt resource value: 0x7f0b00ce
			public const int MenuItem = 2131427534;
			
			// aapt resource value: 0x7f0b00cf
			public const int MenuTitle = 2131427535;
			
			// aapt resource value: 0x7f0b00d0
			public const int NavigationDialog = 2131427536;
			
			// aapt resource value: 0x7f0b00d1
			public const int NMFragmentProviderEditProfile = 2131427537;
			
			// aapt resource value: 0x7f0b00d2
			public const int NMFragmentProviderTripsList = 2131427538;
			
			// aapt resource value: 0x7f0b00d3
			public const int OrderDetailListLayout = 2131427539;
			
			// aapt resource value: 0x7f0b00d4
			public const int overlay = 2131427540;
			
			// aapt resource value: 0x7f0b00d5
			public const int popUpUpdateVechileInformation = 2131427541;
			
			// aapt resource value: 0x7f0b00d6
			public const int ProviderAccountSetup = 2131427542;
			
			// aapt resource value: 0x7f0b00d7
			public const int ProviderAccountSetupDetails = 2131427543;
			
			// aapt resource value: 0x7f0b00d8
			public const int providerhome_fragment = 2131427544;
			
			// aapt resource value: 0x7f0b00d9
			public const int ProviderTrackDriver = 2131427545;
			
			// aapt resource value: 0x7f0b00da
			public const int ProviderTripView = 2131427546;
			
			// aapt resource value: 0x7f0b00db
			public const int ProviderTripViewItems = 2131427547;
			
			// aapt resource value: 0x7f0b00dc
			public const int RateDialog = 2131427548;
			
			// aapt resource value: 0x7f0b00dd
			public const int request_aditional_triplegdetails = 2131427549;
			
			// aapt resource value: 0x7f0b00de
			public const int request_trip_for_appointment_dropoff_route = 2131427550;
			
			// aapt resource value: 0x7f0b00df
			public const int request_trip_fragment_for_pu_time = 2131427551;
			
			// aapt resource value: 0x7f0b00e0
			public const int RequestTripFirst = 2131427552;
			
			// aapt resource value: 0x7f0b00e1
			public const int RequestTripForCreateTagFragment = 2131427553;
			
			// aapt resource value: 0x7f0b00e2
			public const int RequestTripForReviewTripRequest = 2131427554;
			
			// aapt resource value: 0x7f0b00e3
			public const int RequestTripForWalk = 2131427555;
			
			// aapt resource value: 0x7f0b00e4
			public const int RequestTripLeg = 2131427556;
			
			// aapt resource value: 0x7f0b00e5
			public const int RequestTripPopUpWithTwoButtons = 2131427557;
			
			// aapt resource value: 0x7f0b00e6
			public const int ReservationOrderDetail = 2131427558;
			
			// aapt resource value: 0x7f0b00e7
			public const int ReusablePopupForConflictTrip = 2131427559;
			
			// aapt resource value: 0x7f0b00e8
			public const int ReusablePopupForMultiSelection = 2131427560;
			
			// aapt resource value: 0x7f0b00e9
			public const int ReusablePopupForRequestTrip = 2131427561;
			
			// aapt resource value: 0x7f0b00ea
			public const int RowReservationTripList = 2131427562;
			
			// aapt resource value: 0x7f0b00eb
			public const int RRequestTripForWheelChair = 2131427563;
			
			// aapt resource value: 0x7f0b00ec
			public const int RTFRTrip = 2131427564;
			
			// aapt resource value: 0x7f0b00ed
			public const int SearchTripsLayout = 2131427565;
			
			// aapt resource value: 0x7f0b00ee
			public const int SpinnerDropDownStyle = 2131427566;
			
			// aapt resource value: 0x7f0b00ef
			public const int SpinnerStyle = 2131427567;
			
			// aapt resource value: 0x7f0b00f0
			public const int timepicker_layout = 2131427568;
			
			// aapt resource value: 0x7f0b00f1
			public const int UpcomingTripDetail = 2131427569;
			
			// aapt resource value: 0x7f0b00f2
			public const int UpcomingTripsLayout = 2131427570;
			
			// aapt resource value: 0x7f0b00f3
			public const int UploadImageLayout = 2131427571;
			
			// aapt resource value: 0x7f0b00f4
			public const int ValidateMemberDialogFragment = 2131427572;
			
			// aapt resource value: 0x7f0b00f5
			public const int VerificationCODEPopupLayout = 2131427573;
		}
		
		public partial class String
		{
			// aapt resource value: 0x7f0d015b
			public const int access_token = 2131558747;
			
			// aapt resource value: 0x7f0d015c
			public const int accessPermissionOk = 2131558748;
			
			// aapt resource value: 0x7f0d015d
			public const int AccessToken = 2131558749;
			
			// aapt resource value: 0x7f0d015e
			public const int accesstoken = 2131558750;
			
			// aapt resource value: 0x7f0d015f
			public const int accountcreated = 2131558751;
			
			// aapt resource value: 0x7f0d0160
			public const int accountsetupconfirmmessage = 2131558752;
			
			// aapt resource value: 0x7f0d0161
			public const int addDriverNotesProfile = 2131558753;
			
			// aapt resource value: 0x7f0d0162
			public const int address_required = 2131558754;
			
			// aapt resource value: 0x7f0d0163
			public const int addTrips = 2131558755;
			
			// aapt resource value: 0x7f0d0164
			public const int Alert = 2131558756;
			
			// aapt resource value: 0x7f0d0165
			public const int alert = 2131558757;
			
			// aapt resource value: 0x7f0d0166
			public const int alert_address_msg = 2131558758;
			
			// aapt resource value: 0x7f0d0167
			public const int alert_city_msg = 2131558759;
			
			// aapt resource value: 0x7f0d0168
			public const int alert_company_msg = 2131558760;
			
			// aapt resource value: 0x7f0d0169
			public const int alert_confirmpassword_msg = 2131558761;
			
			// aapt resource value: 0x7f0d016a
			public const int alert_email_msg = 2131558762;
			
			// aapt resource value: 0x7f0d016b
			public const int alert_firstname_msg = 2131558763;
			
			// aapt resource value: 0x7f0d016c
			public const int alert_lastname_msg = 2131558764;
			
			// aapt resource value: 0x7f0d016d
			public const int alert_Password_msg = 2131558765;
			
			// aapt resource value: 0x7f0d016e
			public const int alert_password_validation_msg = 2131558766;
			
			// aapt resource value: 0x7f0d016f
			public const int alert_phone_msg = 2131558767;
			
			// aapt resource value: 0x7f0d0170
			public const int alert_state_msg = 2131558768;
			
			// aapt resource value: 0x7f0d0171
			public const int alert_suite_msg = 2131558769;
			
			// aapt resource value: 0x7f0d0172
			public const int alert_valid_email = 2131558770;
			
			// aapt resource value: 0x7f0d0173
			public const int alert_valid_phone_msg = 2131558771;
			
			// aapt resource value: 0x7f0d0174
			public const int alert_zip_msg = 2131558772;
			
			// aapt resource value: 0x7f0d0175
			public const int ApiCatchMessage = 2131558773;
			
			// aapt resource value: 0x7f0d0176
			public const int apiCheckProviderAccount = 2131558774;
			
			// aapt resource value: 0x7f0d0177
			public const int apiGetStates = 2131558775;
			
			// aapt resource value: 0x7f0d0178
			public const int apikey = 2131558776;
			
			// aapt resource value: 0x7f0d0179
			public const int APIParam_Date = 2131558777;
			
			// aapt resource value: 0x7f0d017a
			public const int apiProviderCreateAccount = 2131558778;
			
			// aapt resource value: 0x7f0d017b
			public const int app_name = 2131558779;
			
			// aapt resource value: 0x7f0d017c
			public const int appCrashMessage = 2131558780;
			
			// aapt resource value: 0x7f0d017d
			public const int application_json = 2131558781;
			
			// aapt resource value: 0x7f0d017e
			public const int AreyouAbletoWalk = 2131558782;
			
			// aapt resource value: 0x7f0d017f
			public const int authCode = 2131558783;
			
			// aapt resource value: 0x7f0d0180
			public const int AUTHENTICATION = 2131558784;
			
			// aapt resource value: 0x7f0d0181
			public const int authorization = 2131558785;
			
			// aapt resource value: 0x7f0d0182
			public const int AuthorizationCode = 2131558786;
			
			// aapt resource value: 0x7f0d0183
			public const int AuthToken = 2131558787;
			
			// aapt resource value: 0x7f0d0184
			public const int call_contact_number = 2131558788;
			
			// aapt resource value: 0x7f0d0185
			public const int callNum = 2131558789;
			
			// aapt resource value: 0x7f0d0186
			public const int callStart = 2131558790;
			
			// aapt resource value: 0x7f0d0187
			public const int camera_permission = 2131558791;
			
			// aapt resource value: 0x7f0d0188
			public const int cancel = 2131558792;
			
			// aapt resource value: 0x7f0d0189
			public const int CancelRequestTrip = 2131558793;
			
			// aapt resource value: 0x7f0d018a
			public const int CannotContainSpace = 2131558794;
			
			// aapt resource value: 0x7f0d018b
			public const int catchExceptionPart1 = 2131558795;
			
			// aapt resource value: 0x7f0d018c
			public const int checkinternet = 2131558796;
			
			// aapt resource value: 0x7f0d018d
			public const int checkInternetConnection = 2131558797;
			
			// aapt resource value: 0x7f0d018e
			public const int ChkConnection = 2131558798;
			
			// aapt resource value: 0x7f0d018f
			public const int city_required = 2131558799;
			
			// aapt resource value: 0x7f0d0190
			public const int common_return_home = 2131558800;
			
			// aapt resource value: 0x7f0d0191
			public const int companyname_required = 2131558801;
			
			// aapt resource value: 0x7f0d0192
			public const int confirmPasswordValidation = 2131558802;
			
			// aapt resource value: 0x7f0d0193
			public const int connection_error = 2131558803;
			
			// aapt resource value: 0x7f0d0194
			public const int connection_failesafe = 2131558804;
			
			// aapt resource value: 0x7f0d0195
			public const int ConnectivityProblem = 2131558805;
			
			// aapt resource value: 0x7f0d0196
			public const int containsSpace = 2131558806;
			
			// aapt resource value: 0x7f0d0197
			public const int Content_Type = 2131558807;
			
			// aapt resource value: 0x7f0d0198
			public const int Content_Type_Label = 2131558808;
			
			// aapt resource value: 0x7f0d0199
			public const int Content_Type_Value = 2131558809;
			
			// aapt resource value: 0x7f0d019a
			public const int contentDisposition = 2131558810;
			
			// aapt resource value: 0x7f0d019b
			public const int contentType = 2131558811;
			
			// aapt resource value: 0x7f0d019c
			public const int contenttype = 2131558812;
			
			// aapt resource value: 0x7f0d019d
			public const int curr_location_error = 2131558813;
			
			// aapt resource value: 0x7f0d019e
			public const int current_smallCase = 2131558814;
			
			// aapt resource value: 0x7f0d019f
			public const int currentLocationNullText = 2131558815;
			
			// aapt resource value: 0x7f0d01a0
			public const int DateofBirth = 2131558816;
			
			// aapt resource value: 0x7f0d01a1
			public const int dateofbirthEmpty = 2131558817;
			
			// aapt resource value: 0x7f0d01a2
			public const int dateOfService = 2131558818;
			
			// aapt resource value: 0x7f0d01a3
			public const int dd_mm_yyyy = 2131558819;
			
			// aapt resource value: 0x7f0d01a4
			public const int dob = 2131558820;
			
			// aapt resource value: 0x7f0d01a5
			public const int driverComingSoon = 2131558821;
			
			// aapt resource value: 0x7f0d01a6
			public const int DriverId = 2131558822;
			
			// aapt resource value: 0x7f0d01a7
			public const int DriverMemberInfoEntity = 2131558823;
			
			// aapt resource value: 0x7f0d01a8
			public const int DriverNote = 2131558824;
			
			// aapt resource value: 0x7f0d01a9
			public const int DriverUserName = 2131558825;
			
			// aapt resource value: 0x7f0d01aa
			public const int EditTripsPopUpBody = 2131558826;
			
			// aapt resource value: 0x7f0d01ab
			public const int EditTripsPopUpHeader = 2131558827;
			
			// aapt resource value: 0x7f0d01ac
			public const int emptyString = 2131558828;
			
			// aapt resource value: 0x7f0d01ad
			public const int enter_validationcode = 2131558829;
			
			// aapt resource value: 0x7f0d01ae
			public const int ERROR = 2131558830;
			
			// aapt resource value: 0x7f0d01af
			public const int error_map = 2131558831;
			
			// aapt resource value: 0x7f0d01b0
			public const int error_message = 2131558832;
			
			// aapt resource value: 0x7f0d01b1
			public const int ErrorInCallingApi = 2131558833;
			
			// aapt resource value: 0x7f0d01b2
			public const int exception_is = 2131558834;
			
			// aapt resource value: 0x7f0d01b3
			public const int exception_message = 2131558835;
			
			// aapt resource value: 0x7f0d01b4
			public const int exception_occurred = 2131558836;
			
			// aapt resource value: 0x7f0d01b5
			public const int failedText = 2131558837;
			
			// aapt resource value: 0x7f0d01b6
			public const int favRadioStation = 2131558838;
			
			// aapt resource value: 0x7f0d01b7
			public const int file = 2131558839;
			
			// aapt resource value: 0x7f0d01b8
			public const int filepath = 2131558840;
			
			// aapt resource value: 0x7f0d01b9
			public const int firstname_required = 2131558841;
			
			// aapt resource value: 0x7f0d01ba
			public const int firstname_valid = 2131558842;
			
			// aapt resource value: 0x7f0d01bb
			public const int followTrips = 2131558843;
			
			// aapt resource value: 0x7f0d01bc
			public const int formData = 2131558844;
			
			// aapt resource value: 0x7f0d01bd
			public const int FullReservationId = 2131558845;
			
			// aapt resource value: 0x7f0d01be
			public const int GetDriverProfile = 2131558846;
			
			// aapt resource value: 0x7f0d01bf
			public const int GetMemberInfo = 2131558847;
			
			// aapt resource value: 0x7f0d01c0
			public const int getprovider_methodname = 2131558848;
			
			// aapt resource value: 0x7f0d01c1
			public const int getstates_methodname = 2131558849;
			
			// aapt resource value: 0x7f0d01c2
			public const int google_guidance_api = 2131558850;
			
			// aapt resource value: 0x7f0d01c3
			public const int googleMapGeoCoord = 2131558851;
			
			// aapt resource value: 0x7f0d01c4
			public const int hasError = 2131558852;
			
			// aapt resource value: 0x7f0d01c5
			public const int header_accept = 2131558853;
			
			// aapt resource value: 0x7f0d01c6
			public const int header_tripLegId = 2131558854;
			
			// aapt resource value: 0x7f0d01c7
			public const int HitCompletedDriverTripsURL = 2131558855;
			
			// aapt resource value: 0x7f0d01c8
			public const int HitDriverTripsURL = 2131558856;
			
			// aapt resource value: 0x7f0d01c9
			public const int HomeAddress = 2131558857;
			
			// aapt resource value: 0x7f0d01ca
			public const int http_auth_header = 2131558858;
			
			// aapt resource value: 0x7f0d01cb
			public const int HttpType_Get = 2131558859;
			
			// aapt resource value: 0x7f0d01cc
			public const int IncorrectPhoneNumber = 2131558860;
			
			// aapt resource value: 0x7f0d01cd
			public const int insuranceEmpty = 2131558861;
			
			// aapt resource value: 0x7f0d01ce
			public const int insuranceidtextfield = 2131558862;
			
			// aapt resource value: 0x7f0d01cf
			public const int Interminentmessage = 2131558863;
			
			// aapt resource value: 0x7f0d01d0
			public const int internet_error_message = 2131558864;
			
			// aapt resource value: 0x7f0d01d1
			public const int INTERNET_NOTAVAILABLE = 2131558865;
			
			// aapt resource value: 0x7f0d01d2
			public const int internet_problemMessage = 2131558866;
			
			// aapt resource value: 0x7f0d01d3
			public const int internetConnectionError = 2131558867;
			
			// aapt resource value: 0x7f0d01d4
			public const int InternetConnectionErrorMessage = 2131558868;
			
			// aapt resource value: 0x7f0d01d5
			public const int INVALID_AUTH_CODE = 2131558869;
			
			// aapt resource value: 0x7f0d01d6
			public const int invalid_insurance_number = 2131558870;
			
			// aapt resource value: 0x7f0d01d7
			public const int invalidaddress = 2131558871;
			
			// aapt resource value: 0x7f0d01d8
			public const int invalidCode = 2131558872;
			
			// aapt resource value: 0x7f0d01d9
			public const int invalidCodeMessage = 2131558873;
			
			// aapt resource value: 0x7f0d01da
			public const int invalidEmail = 2131558874;
			
			// aapt resource value: 0x7f0d01db
			public const int isRemembered = 2131558875;
			
			// aapt resource value: 0x7f0d01dc
			public const int Json_ErrorCode = 2131558876;
			
			// aapt resource value: 0x7f0d01dd
			public const int Json_StatusCode = 2131558877;
			
			// aapt resource value: 0x7f0d01de
			public const int keyAccessToken = 2131558878;
			
			// aapt resource value: 0x7f0d01df
			public const int lastname_required = 2131558879;
			
			// aapt resource value: 0x7f0d01e0
			public const int log_tag = 2131558880;
			
			// aapt resource value: 0x7f0d01e1
			public const int logError = 2131558881;
			
			// aapt resource value: 0x7f0d01e2
			public const int loggedDriverId = 2131558882;
			
			// aapt resource value: 0x7f0d01e3
			public const int map_failed_to_deserialized = 2131558883;
			
			// aapt resource value: 0x7f0d01e4
			public const int memberCreatedSuccessMessage = 2131558884;
			
			// aapt resource value: 0x7f0d01e5
			public const int memberget = 2131558885;
			
			// aapt resource value: 0x7f0d01e6
			public const int memberId = 2131558886;
			
			// aapt resource value: 0x7f0d01e7
			public const int MemberInfoPopUpBody = 2131558887;
			
			// aapt resource value: 0x7f0d01e8
			public const int MemberInfoPopUpHeader = 2131558888;
			
			// aapt resource value: 0x7f0d01e9
			public const int memberProfile = 2131558889;
			
			// aapt resource value: 0x7f0d01ea
			public const int MemberProfileUpdateSuccessfully = 2131558890;
			
			// aapt resource value: 0x7f0d01eb
			public const int membersearch = 2131558891;
			
			// aapt resource value: 0x7f0d01ec
			public const int membershipInformationExit = 2131558892;
			
			// aapt resource value: 0x7f0d01ed
			public const int memberUpdateURL = 2131558893;
			
			// aapt resource value: 0x7f0d01ee
			public const int mobileno_required = 2131558894;
			
			// aapt resource value: 0x7f0d01ef
			public const int mobileno_valid = 2131558895;
			
			// aapt resource value: 0x7f0d01f0
			public const int Msg_FireBase_Token_Error = 2131558896;
			
			// aapt resource value: 0x7f0d01f1
			public const int mt_upcomingTrip = 2131558897;
			
			// aapt resource value: 0x7f0d01f2
			public const int multipartFormData = 2131558898;
			
			// aapt resource value: 0x7f0d01f3
			public const int multipartFormDataContent = 2131558899;
			
			// aapt resource value: 0x7f0d01f4
			public const int MySettings = 2131558900;
			
			// aapt resource value: 0x7f0d01f5
			public const int networkAlert = 2131558901;
			
			// aapt resource value: 0x7f0d01f6
			public const int NetworkConnectionMessage = 2131558902;
			
			// aapt resource value: 0x7f0d01f7
			public const int no_internet = 2131558903;
			
			// aapt resource value: 0x7f0d01f8
			public const int no_internet_connection_error = 2131558904;
			
			// aapt resource value: 0x7f0d01f9
			public const int no_pending_trip_message = 2131558905;
			
			// aapt resource value: 0x7f0d01fa
			public const int NoDataFound = 2131558906;
			
			// aapt resource value: 0x7f0d01fb
			public const int NoFutureTripsFound = 2131558907;
			
			// aapt resource value: 0x7f0d01fc
			public const int Nointernet = 2131558908;
			
			// aapt resource value: 0x7f0d01fd
			public const int noInternet = 2131558909;
			
			// aapt resource value: 0x7f0d01fe
			public const int nointernetconnection = 2131558910;
			
			// aapt resource value: 0x7f0d01ff
			public const int notificationTripId = 2131558911;
			
			// aapt resource value: 0x7f0d0200
			public const int OCPKey = 2131558912;
			
			// aapt resource value: 0x7f0d0201
			public const int octetStream = 2131558913;
			
			// aapt resource value: 0x7f0d0202
			public const int ok = 2131558914;
			
			// aapt resource value: 0x7f0d0203
			public const int OkAlertBtnAlert = 2131558915;
			
			// aapt resource value: 0x7f0d0204
			public const int OverlapFooter = 2131558916;
			
			// aapt resource value: 0x7f0d0205
			public const int OverlapHeader = 2131558917;
			
			// aapt resource value: 0x7f0d0206
			public const int password = 2131558918;
			
			// aapt resource value: 0x7f0d0207
			public const int password_tit_tst_pasd_not_match = 2131558919;
			
			// aapt resource value: 0x7f0d0208
			public const int passwordMismatch = 2131558920;
			
			// aapt resource value: 0x7f0d0209
			public const int PasswordMustBe = 2131558921;
			
			// aapt resource value: 0x7f0d020a
			public const int passwordValidation = 2131558922;
			
			// aapt resource value: 0x7f0d020b
			public const int PAST = 2131558923;
			
			// aapt resource value: 0x7f0d020c
			public const int past_smallCase = 2131558924;
			
			// aapt resource value: 0x7f0d020d
			public const int PENDING = 2131558925;
			
			// aapt resource value: 0x7f0d020e
			public const int permissionCamera = 2131558926;
			
			// aapt resource value: 0x7f0d020f
			public const int phoneno = 2131558927;
			
			// aapt resource value: 0x7f0d0210
			public const int PhoneNumber = 2131558928;
			
			// aapt resource value: 0x7f0d0211
			public const int phoneNumber = 2131558929;
			
			// aapt resource value: 0x7f0d0212
			public const int Phonenumbererrormessage = 2131558930;
			
			// aapt resource value: 0x7f0d0213
			public const int PleaseEnterTenDigitPhoneNumber = 2131558931;
			
			// aapt resource value: 0x7f0d0214
			public const int pref_email = 2131558932;
			
			// aapt resource value: 0x7f0d0215
			public const int pref_token = 2131558933;
			
			// aapt resource value: 0x7f0d0216
			public const int PrefAccessToken = 2131558934;
			
			// aapt resource value: 0x7f0d0217
			public const int PREFS_TOKEN = 2131558935;
			
			// aapt resource value: 0x7f0d0218
			public const int profile_update_success = 2131558936;
			
			// aapt resource value: 0x7f0d0219
			public const int providerId = 2131558937;
			
			// aapt resource value: 0x7f0d021a
			public const int provideridKey = 2131558938;
			
			// aapt resource value: 0x7f0d021b
			public const int ProviderMemberTripsEntity = 2131558939;
			
			// aapt resource value: 0x7f0d021c
			public const int providerProfileData = 2131558940;
			
			// aapt resource value: 0x7f0d021d
			public const int PROVIDERTrackAssignedDriver = 2131558941;
			
			// aapt resource value: 0x7f0d021e
			public const int REQUEST_METHOD_TYPE_GET = 2131558942;
			
			// aapt resource value: 0x7f0d021f
			public const int requestCameraAllowAccessPermission = 2131558943;
			
			// aapt resource value: 0x7f0d0220
			public const int RequestFingerOnKey = 2131558944;
			
			// aapt resource value: 0x7f0d0221
			public const int requestGalleryAllowAccessPermission = 2131558945;
			
			// aapt resource value: 0x7f0d0222
			public const int requiredEmail = 2131558946;
			
			// aapt resource value: 0x7f0d0223
			public const int ReservationStatsus = 2131558947;
			
			// aapt resource value: 0x7f0d0224
			public const int ReservationStatsuWait = 2131558948;
			
			// aapt resource value: 0x7f0d0225
			public const int response_hasError = 2131558949;
			
			// aapt resource value: 0x7f0d0226
			public const int ScoringResultHeader = 2131558950;
			
			// aapt resource value: 0x7f0d0227
			public const int select_Picture = 2131558951;
			
			// aapt resource value: 0x7f0d0228
			public const int select_picture = 2131558952;
			
			// aapt resource value: 0x7f0d0229
			public const int selectImage = 2131558953;
			
			// aapt resource value: 0x7f0d022a
			public const int selectPicture = 2131558954;
			
			// aapt resource value: 0x7f0d022b
			public const int serverDateTimeFormat = 2131558955;
			
			// aapt resource value: 0x7f0d022c
			public const int service_date = 2131558956;
			
			// aapt resource value: 0x7f0d022d
			public const int service_driver_memberdetails = 2131558957;
			
			// aapt resource value: 0x7f0d022e
			public const int service_not_accessible = 2131558958;
			
			// aapt resource value: 0x7f0d022f
			public const int service_signout = 2131558959;
			
			// aapt resource value: 0x7f0d0230
			public const int setting_failure = 2131558960;
			
			// aapt resource value: 0x7f0d0231
			public const int setting_success = 2131558961;
			
			// aapt resource value: 0x7f0d0232
			public const int settings = 2131558962;
			
			// aapt resource value: 0x7f0d0233
			public const int sharedPreferenceNotificationRequestID = 2131558963;
			
			// aapt resource value: 0x7f0d0234
			public const int sharedPreferenceToken = 2131558964;
			
			// aapt resource value: 0x7f0d0235
			public const int sharedprefjobject = 2131558965;
			
			// aapt resource value: 0x7f0d0236
			public const int sharedprefUserToken = 2131558966;
			
			// aapt resource value: 0x7f0d0237
			public const int some_error = 2131558967;
			
			// aapt resource value: 0x7f0d0238
			public const int something_went_wrong = 2131558968;
			
			// aapt resource value: 0x7f0d0239
			public const int somethingWentWrong = 2131558969;
			
			// aapt resource value: 0x7f0d023a
			public const int SOMETHINGWENTWRONGPLEASETRYAGAIN = 2131558970;
			
			// aapt resource value: 0x7f0d023b
			public const int state_required = 2131558971;
			
			// aapt resource value: 0x7f0d023c
			public const int status = 2131558972;
			
			// aapt resource value: 0x7f0d023d
			public const int statusCode = 2131558973;
			
			// aapt resource value: 0x7f0d023e
			public const int StatusText = 2131558974;
			
			// aapt resource value: 0x7f0d023f
			public const int storage_permission = 2131558975;
			
			// aapt resource value: 0x7f0d0240
			public const int str_callSupport = 2131558976;
			
			// aapt resource value: 0x7f0d0241
			public const int str_memberTrip = 2131558977;
			
			// aapt resource value: 0x7f0d0242
			public const int str_next_day = 2131558978;
			
			// aapt resource value: 0x7f0d0243
			public const int str_noInterInConnection = 2131558979;
			
			// aapt resource value: 0x7f0d0244
			public const int str_placingaTrip = 2131558980;
			
			// aapt resource value: 0x7f0d0245
			public const int str_providerHome = 2131558981;
			
			// aapt resource value: 0x7f0d0246
			public const int str_today = 2131558982;
			
			// aapt resource value: 0x7f0d0247
			public const int str_tomorrow = 2131558983;
			
			// aapt resource value: 0x7f0d0248
			public const int str_tpca_call_number = 2131558984;
			
			// aapt resource value: 0x7f0d0249
			public const int str_unableToGetMap = 2131558985;
			
			// aapt resource value: 0x7f0d024a
			public const int str_userId = 2131558986;
			
			// aapt resource value: 0x7f0d024b
			public const int suite_required = 2131558987;
			
			// aapt resource value: 0x7f0d024c
			public const int sysException = 2131558988;
			
			// aapt resource value: 0x7f0d024d
			public const int telUri = 2131558989;
			
			// aapt resource value: 0x7f0d024e
			public const int Text_Copy_Clipboard = 2131558990;
			
			// aapt resource value: 0x7f0d024f
			public const int there_is_no_internet_connectivity = 2131558991;
			
			// aapt resource value: 0x7f0d0250
			public const int timeout_error = 2131558992;
			
			// aapt resource value: 0x7f0d0251
			public const int titleComingSoonPopups = 2131558993;
			
			// aapt resource value: 0x7f0d0252
			public const int tokenid = 2131558994;
			
			// aapt resource value: 0x7f0d0253
			public const int tokenkey = 2131558995;
			
			// aapt resource value: 0x7f0d0254
			public const int tripAddedSuccessfully = 2131558996;
			
			// aapt resource value: 0x7f0d0255
			public const int TripBeyondTwentyfourHours1 = 2131558997;
			
			// aapt resource value: 0x7f0d0256
			public const int tripId = 2131558998;
			
			// aapt resource value: 0x7f0d0257
			public const int tripLegId = 2131558999;
			
			// aapt resource value: 0x7f0d0258
			public const int TripLegId_Label = 2131559000;
			
			// aapt resource value: 0x7f0d0259
			public const int TripstatusPickup = 2131559001;
			
			// aapt resource value: 0x7f0d025a
			public const int txtCheckInternetConnection = 2131559002;
			
			// aapt resource value: 0x7f0d025b
			public const int txtError = 2131559003;
			
			// aapt resource value: 0x7f0d025c
			public const int txtImageUpload = 2131559004;
			
			// aapt resource value: 0x7f0d025d
			public const int txtLOS = 2131559005;
			
			// aapt resource value: 0x7f0d025e
			public const int txtMessageBackbutton = 2131559006;
			
			// aapt resource value: 0x7f0d025f
			public const int txtMyTrip = 2131559007;
			
			// aapt resource value: 0x7f0d0260
			public const int txtNewTripRequestCompleted = 2131559008;
			
			// aapt resource value: 0x7f0d0261
			public const int txtPassword = 2131559009;
			
			// aapt resource value: 0x7f0d0262
			public const int txtPleaseWait = 2131559010;
			
			// aapt resource value: 0x7f0d0263
			public const int txtRateYourRide = 2131559011;
			
			// aapt resource value: 0x7f0d0264
			public const int txtSettings = 2131559012;
			
			// aapt resource value: 0x7f0d0265
			public const int txtSomeoneLoggedMessage = 2131559013;
			
			// aapt resource value: 0x7f0d0266
			public const int txtTitle = 2131559014;
			
			// aapt resource value: 0x7f0d0267
			public const int txtTryAgain = 2131559015;
			
			// aapt resource value: 0x7f0d0268
			public const int txtUpcomingTrips = 2131559016;
			
			// aapt resource value: 0x7f0d0269
			public const int type = 2131559017;
			
			// aapt resource value: 0x7f0d026a
			public const int uiCommonError = 2131559018;
			
			// aapt resource value: 0x7f0d026b
			public const int uiSubmitRequestFailed = 2131559019;
			
			// aapt resource value: 0x7f0d026c
			public const int unablecreateaccount = 2131559020;
			
			// aapt resource value: 0x7f0d026d
			public const int UPCOMING = 2131559021;
			
			// aapt resource value: 0x7f0d026e
			public const int updateprovider_methodname = 2131559022;
			
			// aapt resource value: 0x7f0d026f
			public const int urlmemberupdate = 2131559023;
			
			// aapt resource value: 0x7f0d0270
			public const int user_not_active = 2131559024;
			
			// aapt resource value: 0x7f0d0271
			public const int user_not_exists = 2131559025;
			
			// aapt resource value: 0x7f0d0272
			public const int userAccessToken = 2131559026;
			
			// aapt resource value: 0x7f0d0273
			public const int username = 2131559027;
			
			// aapt resource value: 0x7f0d0274
			public const int validateAuthorizationCode = 2131559028;
			
			// aapt resource value: 0x7f0d0275
			public const int validationSettingMessage = 2131559029;
			
			// aapt resource value: 0x7f0d0276
			public const int validPassword = 2131559030;
			
			// aapt resource value: 0x7f0d0277
			public const int VerifyMemberDevice = 2131559031;
			
			// aapt resource value: 0x7f0d0278
			public const int w_API_GetMemberDetail = 2131559032;
			
			// aapt resource value: 0x7f0d0279
			public const int w_API_Role_Member = 2131559033;
			
			// aapt resource value: 0x7f0d027a
			public const int warning = 2131559034;
			
			// aapt resource value: 0x7f0d027b
			public const int wrong = 2131559035;
			
			// aapt resource value: 0x7f0d027c
			public const int yes = 2131559036;
			
			// aapt resource value: 0x7f0d027d
			public const int yourtrip = 2131559037;
			
			// aapt resource value: 0x7f0d027e
			public const int zipcode = 2131559038;
			
			// aapt resource value: 0x7f0d027f
			public const int zipcode_required = 2131559039;
			
			// aapt resource value: 0x7f0d0280
			public const int zipCodetextfield = 2131559040;
			
			// aapt resource value: 0x7f0d0281
			public const int zipEmpty = 2131559041;
			
			// aapt resource value: 0x7f0d0282
			public const int lastname_valid = 2131559042;
			
			// aapt resource value: 0x7f0d0283
			public const int zipcode_valid = 2131559043;
		}
		
		public partial class Drawable
		{
			// aapt resource value: 0x7f070000
			public const int BackButton = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int ChevronDown = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int ChevronRight = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int defaultriderimge = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int EditSelector = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int end_dot = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int etCloseIcon = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int gradient_border = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int gradient_borderLinearlayout = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int hide = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int hide_password = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public const int icon_car_mark = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public const int location = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int round_up_button_selected = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int SelectLocMapPin64 = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int show_password = 2131165199;
			
			// aapt resource value: 0x7f070010
			public const int signin_password_off = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int signin_password_on = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int star_grey = 2131165202;
			
			// aapt resource value: 0x7f070013
			public const int star_yellow = 2131165203;
			
			// aapt resource value: 0x7f070014
			public const int starborder = 2131165204;
			
			// aapt resource value: 0x7f070015
			public const int stargold = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int start_dot = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int transport_Now = 2131165207;
			
			// aapt resource value: 0x7f070018
			public const int trip_Card_Confirm_Icon = 2131165208;
			
			// aapt resource value: 0x7f070019
			public const int trip_Card_Pending_Icon = 2131165209;
			
			// aapt resource value: 0x7f07001a
			public const int unShow = 2131165210;
		}
		
		public partial class Style
		{
			// aapt resource value: 0x7f0e0000
			public const int AlertDialogCustom = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int datepickerStyle = 2131623937;
		}
		
		public partial class Mipmap
		{
			// aapt resource value: 0x7f0f0000
			public const int ic_launcher_round = 2131689472;
		}
	}
}
