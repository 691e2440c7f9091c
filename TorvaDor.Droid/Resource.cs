#pragma warning disable 1591

namespace BribeNor.Droid
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
			global::XLabs.Platform.Resource.String.ApplicationName = global::BribeNor.Droid.Resource.String.ApplicationName;
			global::XLabs.Platform.Resource.String.Hello = global::BribeNor.Droid.Resource.String.Hello;
			global::XLabs.Forms.Resource.Color.calendar_active_month_bg = global::BribeNor.Droid.Resource.Color.calendar_active_month_bg;
			global::XLabs.Forms.Resource.Color.calendar_bg = global::BribeNor.Droid.Resource.Color.calendar_bg;
			global::XLabs.Forms.Resource.Color.calendar_divider = global::BribeNor.Droid.Resource.Color.calendar_divider;
			global::XLabs.Forms.Resource.Color.calendar_highlighted_day_bg = global::BribeNor.Droid.Resource.Color.calendar_highlighted_day_bg;
			global::XLabs.Forms.Resource.Color.calendar_inactive_month_bg = global::BribeNor.Droid.Resource.Color.calendar_inactive_month_bg;
			global::XLabs.Forms.Resource.Color.calendar_selected_day_bg = global::BribeNor.Droid.Resource.Color.calendar_selected_day_bg;
			global::XLabs.Forms.Resource.Color.calendar_selected_range_bg = global::BribeNor.Droid.Resource.Color.calendar_selected_range_bg;
			global::XLabs.Forms.Resource.Color.calendar_text_active = global::BribeNor.Droid.Resource.Color.calendar_text_active;
			global::XLabs.Forms.Resource.Color.calendar_text_inactive = global::BribeNor.Droid.Resource.Color.calendar_text_inactive;
			global::XLabs.Forms.Resource.Color.calendar_text_selected = global::BribeNor.Droid.Resource.Color.calendar_text_selected;
			global::XLabs.Forms.Resource.Color.calendar_text_selector = global::BribeNor.Droid.Resource.Color.calendar_text_selector;
			global::XLabs.Forms.Resource.Color.calendar_text_unselectable = global::BribeNor.Droid.Resource.Color.calendar_text_unselectable;
			global::XLabs.Forms.Resource.Dimension.calendar_day_headers_paddingbottom = global::BribeNor.Droid.Resource.Dimension.calendar_day_headers_paddingbottom;
			global::XLabs.Forms.Resource.Dimension.calendar_month_title_bottommargin = global::BribeNor.Droid.Resource.Dimension.calendar_month_title_bottommargin;
			global::XLabs.Forms.Resource.Dimension.calendar_month_topmargin = global::BribeNor.Droid.Resource.Dimension.calendar_month_topmargin;
			global::XLabs.Forms.Resource.Dimension.calendar_text_medium = global::BribeNor.Droid.Resource.Dimension.calendar_text_medium;
			global::XLabs.Forms.Resource.Dimension.calendar_text_small = global::BribeNor.Droid.Resource.Dimension.calendar_text_small;
			global::XLabs.Forms.Resource.Drawable.ad16 = global::BribeNor.Droid.Resource.Drawable.ad16;
			global::XLabs.Forms.Resource.Drawable.calendar_bg_selector = global::BribeNor.Droid.Resource.Drawable.calendar_bg_selector;
			global::XLabs.Forms.Resource.Id.calendar_grid = global::BribeNor.Droid.Resource.Id.calendar_grid;
			global::XLabs.Forms.Resource.Id.calendar_view = global::BribeNor.Droid.Resource.Id.calendar_view;
			global::XLabs.Forms.Resource.Id.left_arrow = global::BribeNor.Droid.Resource.Id.left_arrow;
			global::XLabs.Forms.Resource.Id.right_arrow = global::BribeNor.Droid.Resource.Id.right_arrow;
			global::XLabs.Forms.Resource.Id.title = global::BribeNor.Droid.Resource.Id.title;
			global::XLabs.Forms.Resource.Layout.calendar_pager_layout = global::BribeNor.Droid.Resource.Layout.calendar_pager_layout;
			global::XLabs.Forms.Resource.Layout.calendar_picker = global::BribeNor.Droid.Resource.Layout.calendar_picker;
			global::XLabs.Forms.Resource.Layout.dialog = global::BribeNor.Droid.Resource.Layout.dialog;
			global::XLabs.Forms.Resource.Layout.month = global::BribeNor.Droid.Resource.Layout.month;
			global::XLabs.Forms.Resource.Layout.week = global::BribeNor.Droid.Resource.Layout.week;
			global::XLabs.Forms.Resource.String.ApplicationName = global::BribeNor.Droid.Resource.String.ApplicationName;
			global::XLabs.Forms.Resource.String.Hello = global::BribeNor.Droid.Resource.String.Hello;
			global::XLabs.Forms.Resource.String.day_name_format = global::BribeNor.Droid.Resource.String.day_name_format;
			global::XLabs.Forms.Resource.String.full_date_format = global::BribeNor.Droid.Resource.String.full_date_format;
			global::XLabs.Forms.Resource.String.invalid_date = global::BribeNor.Droid.Resource.String.invalid_date;
			global::XLabs.Forms.Resource.String.library_name = global::BribeNor.Droid.Resource.String.library_name;
			global::XLabs.Forms.Resource.String.month_name_format = global::BribeNor.Droid.Resource.String.month_name_format;
			global::XLabs.Forms.Resource.Style.CalendarCell = global::BribeNor.Droid.Resource.Style.CalendarCell;
			global::XLabs.Forms.Resource.Style.CalendarCell_CalendarDate = global::BribeNor.Droid.Resource.Style.CalendarCell_CalendarDate;
			global::XLabs.Forms.Resource.Style.CalendarCell_DayHeader = global::BribeNor.Droid.Resource.Style.CalendarCell_DayHeader;
			global::XLabs.Forms.Resource.Style.CalendarTitle = global::BribeNor.Droid.Resource.Style.CalendarTitle;
			global::SQLite.Net.Platform.XamarinAndroid.Resource.String.ApplicationName = global::BribeNor.Droid.Resource.String.ApplicationName;
			global::SQLite.Net.Platform.XamarinAndroid.Resource.String.Hello = global::BribeNor.Droid.Resource.String.Hello;
			global::Xamarin.Forms.Platform.Resource.String.ApplicationName = global::BribeNor.Droid.Resource.String.ApplicationName;
			global::Xamarin.Forms.Platform.Resource.String.Hello = global::BribeNor.Droid.Resource.String.Hello;
			global::PCLStorage.Resource.String.ApplicationName = global::BribeNor.Droid.Resource.String.ApplicationName;
			global::PCLStorage.Resource.String.Hello = global::BribeNor.Droid.Resource.String.Hello;
		}

		public partial class Attribute
		{
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Attribute()
			{
			}
		}

		public partial class Color
		{
			// aapt resource value: 0x7f050000
			public const int calendar_active_month_bg = 2131034112;

			// aapt resource value: 0x7f050001
			public const int calendar_bg = 2131034113;

			// aapt resource value: 0x7f050002
			public const int calendar_divider = 2131034114;

			// aapt resource value: 0x7f050005
			public const int calendar_highlighted_day_bg = 2131034117;

			// aapt resource value: 0x7f050003
			public const int calendar_inactive_month_bg = 2131034115;

			// aapt resource value: 0x7f050004
			public const int calendar_selected_day_bg = 2131034116;

			// aapt resource value: 0x7f050006
			public const int calendar_selected_range_bg = 2131034118;

			// aapt resource value: 0x7f050008
			public const int calendar_text_active = 2131034120;

			// aapt resource value: 0x7f050007
			public const int calendar_text_inactive = 2131034119;

			// aapt resource value: 0x7f050009
			public const int calendar_text_selected = 2131034121;

			// aapt resource value: 0x7f05000b
			public const int calendar_text_selector = 2131034123;

			// aapt resource value: 0x7f05000a
			public const int calendar_text_unselectable = 2131034122;

			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color()
			{
			}
		}

		public partial class Dimension
		{
			// aapt resource value: 0x7f060000
			public const int calendar_day_headers_paddingbottom = 2131099648;

			// aapt resource value: 0x7f060002
			public const int calendar_month_title_bottommargin = 2131099650;

			// aapt resource value: 0x7f060001
			public const int calendar_month_topmargin = 2131099649;

			// aapt resource value: 0x7f060003
			public const int calendar_text_medium = 2131099651;

			// aapt resource value: 0x7f060004
			public const int calendar_text_small = 2131099652;

			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Dimension()
			{
			}
		}

		public partial class Drawable
		{
			// aapt resource value: 0x7f020000
			public const int ad16 = 2130837504;

			// aapt resource value: 0x7f020001
			public const int AddToPrefers_Icon = 2130837505;

			// aapt resource value: 0x7f020002
			public const int AddUserProfileItem_Icon = 2130837506;

			// aapt resource value: 0x7f020003
			public const int Appunti_TabBarIcon = 2130837507;

			// aapt resource value: 0x7f020004
			public const int Appunti_TabBarIcon_ActiveContext = 2130837508;

			// aapt resource value: 0x7f020005
			public const int Background = 2130837509;

			// aapt resource value: 0x7f020006
			public const int blurred_background = 2130837510;

			// aapt resource value: 0x7f020007
			public const int calendar_bg_selector = 2130837511;

			// aapt resource value: 0x7f020008
			public const int CloseDispatchPage_Icon = 2130837512;

			// aapt resource value: 0x7f020009
			public const int CopyTextToClipboard_Icon = 2130837513;

			// aapt resource value: 0x7f02000a
			public const int Default2x = 2130837514;

			// aapt resource value: 0x7f02000b
			public const int DisclaimerImage = 2130837515;

			// aapt resource value: 0x7f02000c
			public const int DispatchPageCredits_Icon = 2130837516;

			// aapt resource value: 0x7f02000d
			public const int DispatchPageDisclaimer_Icon = 2130837517;

			// aapt resource value: 0x7f02000e
			public const int DispatchPageIstruzioni_Icon = 2130837518;

			// aapt resource value: 0x7f02000f
			public const int DispatchPageMappa_Icon = 2130837519;

			// aapt resource value: 0x7f020010
			public const int DispatchPageSync_Icon = 2130837520;

			// aapt resource value: 0x7f020011
			public const int FarmaWorld_DisturboIcon = 2130837521;

			// aapt resource value: 0x7f020012
			public const int FarmaWorld_FarmacoEsteroIcon = 2130837522;

			// aapt resource value: 0x7f020013
			public const int FarmaWorld_FarmacoItaIcon = 2130837523;

			// aapt resource value: 0x7f020014
			public const int FarmaWorld_PaeseIcon = 2130837524;

			// aapt resource value: 0x7f020015
			public const int FarmaWorld_SearchIcon = 2130837525;

			// aapt resource value: 0x7f020016
			public const int FarmaWorld_TabBarIcon = 2130837526;

			// aapt resource value: 0x7f020017
			public const int FarmaWorld_TabBarIcon_ActiveContext = 2130837527;

			// aapt resource value: 0x7f020018
			public const int FindInNotesBackground = 2130837528;

			// aapt resource value: 0x7f020019
			public const int FindInNotesText = 2130837529;

			// aapt resource value: 0x7f02001a
			public const int GoBackToHome = 2130837530;

			// aapt resource value: 0x7f02001b
			public const int goToListIcon = 2130837531;

			// aapt resource value: 0x7f02001c
			public const int GruppoSanguignoUtenteIcon = 2130837532;

			// aapt resource value: 0x7f02001d
			public const int HomePage_Logo = 2130837533;

			// aapt resource value: 0x7f02001e
			public const int htscrew = 2130837534;

			// aapt resource value: 0x7f02001f
			public const int i1 = 2130837535;

			// aapt resource value: 0x7f020020
			public const int i10 = 2130837536;

			// aapt resource value: 0x7f020021
			public const int i2 = 2130837537;

			// aapt resource value: 0x7f020022
			public const int i3 = 2130837538;

			// aapt resource value: 0x7f020023
			public const int i4 = 2130837539;

			// aapt resource value: 0x7f020024
			public const int i5 = 2130837540;

			// aapt resource value: 0x7f020025
			public const int i6 = 2130837541;

			// aapt resource value: 0x7f020026
			public const int i7 = 2130837542;

			// aapt resource value: 0x7f020027
			public const int i8 = 2130837543;

			// aapt resource value: 0x7f020028
			public const int i9 = 2130837544;

			// aapt resource value: 0x7f020029
			public const int icon = 2130837545;

			// aapt resource value: 0x7f02002a
			public const int InfoMolecola_Background = 2130837546;

			// aapt resource value: 0x7f02002b
			public const int InfoMolecola_CloseButtonSeparator = 2130837547;

			// aapt resource value: 0x7f02002c
			public const int InfoMolecola_Icon = 2130837548;

			// aapt resource value: 0x7f02002d
			public const int left_arrow = 2130837549;

			// aapt resource value: 0x7f02002e
			public const int MedicoUtenteIcon = 2130837550;

			// aapt resource value: 0x7f02002f
			public const int MenuIcon = 2130837551;

			// aapt resource value: 0x7f020030
			public const int NavigationBar_TextLogo = 2130837552;

			// aapt resource value: 0x7f020031
			public const int Preferiti_TabBarIcon = 2130837553;

			// aapt resource value: 0x7f020032
			public const int Preferiti_TabBarIcon_ActiveContext = 2130837554;

			// aapt resource value: 0x7f020033
			public const int Profile_TabBarIcon = 2130837555;

			// aapt resource value: 0x7f020034
			public const int Profile_TabBarIcon_ActiveContext = 2130837556;

			// aapt resource value: 0x7f020035
			public const int RemoveFromPrefers_Icon = 2130837557;

			// aapt resource value: 0x7f020036
			public const int right_arrow = 2130837558;

			// aapt resource value: 0x7f020037
			public const int Search_TabBarIcon = 2130837559;

			// aapt resource value: 0x7f020038
			public const int Search_TabBarIcon_ActiveContext = 2130837560;

			// aapt resource value: 0x7f020039
			public const int SearchIcon = 2130837561;

			// aapt resource value: 0x7f02003a
			public const int SearchMedicationsByMoleculeLabelPlaceholder = 2130837562;

			// aapt resource value: 0x7f02003b
			public const int SearchMedicationsByNameLabelPlaceholder = 2130837563;

			// aapt resource value: 0x7f02003c
			public const int SearchMedicationsByTypeLabelPlaceholder = 2130837564;

			// aapt resource value: 0x7f02003d
			public const int ShowAllNotes = 2130837565;

			// aapt resource value: 0x7f02003e
			public const int SplashScreen_Logo = 2130837566;

			// aapt resource value: 0x7f02003f
			public const int SyncBackground = 2130837567;

			// aapt resource value: 0x7f020040
			public const int TabBar_DeleteIcon = 2130837568;

			// aapt resource value: 0x7f020041
			public const int UrologiciGinecologici = 2130837569;

			// aapt resource value: 0x7f020042
			public const int User_Icon = 2130837570;

			// aapt resource value: 0x7f020043
			public const int UserContact_Icon = 2130837571;

			// aapt resource value: 0x7f020044
			public const int WriteANote_Icon = 2130837572;

			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Drawable()
			{
			}
		}

		public partial class Id
		{
			// aapt resource value: 0x7f080004
			public const int calendar_grid = 2131230724;

			// aapt resource value: 0x7f080001
			public const int calendar_view = 2131230721;

			// aapt resource value: 0x7f080003
			public const int left_arrow = 2131230723;

			// aapt resource value: 0x7f080002
			public const int right_arrow = 2131230722;

			// aapt resource value: 0x7f080000
			public const int title = 2131230720;

			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}

		public partial class Layout
		{
			// aapt resource value: 0x7f030000
			public const int calendar_pager_layout = 2130903040;

			// aapt resource value: 0x7f030001
			public const int calendar_picker = 2130903041;

			// aapt resource value: 0x7f030002
			public const int dialog = 2130903042;

			// aapt resource value: 0x7f030003
			public const int month = 2130903043;

			// aapt resource value: 0x7f030004
			public const int week = 2130903044;

			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}

		public partial class String
		{
			// aapt resource value: 0x7f070001
			public const int ApplicationName = 2130968577;

			// aapt resource value: 0x7f070000
			public const int Hello = 2130968576;

			// aapt resource value: 0x7f070003
			public const int day_name_format = 2130968579;

			// aapt resource value: 0x7f070006
			public const int full_date_format = 2130968582;

			// aapt resource value: 0x7f070004
			public const int invalid_date = 2130968580;

			// aapt resource value: 0x7f070002
			public const int library_name = 2130968578;

			// aapt resource value: 0x7f070005
			public const int month_name_format = 2130968581;

			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
		}

		public partial class Style
		{
			// aapt resource value: 0x7f090001
			public const int CalendarCell = 2131165185;

			// aapt resource value: 0x7f090003
			public const int CalendarCell_CalendarDate = 2131165187;

			// aapt resource value: 0x7f090002
			public const int CalendarCell_DayHeader = 2131165186;

			// aapt resource value: 0x7f090000
			public const int CalendarTitle = 2131165184;

			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
