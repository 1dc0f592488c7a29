#pragma warning disable 1591

namespace Fenmerio.Droid {
	
	public partial class Resource {
		
		/// <summary>
		/// Each constant is an Android resource id, not a measurement. Pass it to
		/// Resources.GetDimension or GetDimensionPixelSize to get the size for the current device
		/// configuration. Ids follow the 0xPPTTEEEE layout: package byte, type byte, then entry.
		/// For example, abc_action_bar_content_inset_material is 2131361819, which is 0x7F0A001B:
		/// package 0x7F, type 0x0A, entry 0x1B (27). Every id here shares the 0x7F0A prefix, and
		/// entries run from 0x0000 (2131361792) to 0x00A7 (2131361959). The fields are in name
		/// order, not id order, so no meaning should be drawn from which id comes before another.
		/// Ids can change when resources are added or removed, so they should not be stored across
		/// builds or compared by arithmetic. Because the fields are const, the C# compiler copies
		/// each number into any code that uses it. Assemblies built against an older copy keep
		/// their old numbers until they are recompiled.
		/// </summary>
		public class Dimension {
			// aapt resource value: 2131361819
			public const int abc_action_bar_content_inset_material = 2131361819;
			
			// aapt resource value: 2131361820
			public const int abc_action_bar_content_inset_with_nav = 2131361820;
			
			// aapt resource value: 2131361808
			public const int abc_action_bar_default_height_material = 2131361808;
			
			// aapt resource value: 2131361821
			public const int abc_action_bar_default_padding_end_material = 2131361821;
			
			// aapt resource value: 2131361822
			public const int abc_action_bar_default_padding_start_material = 2131361822;
			
			// aapt resource value: 2131361824
			public const int abc_action_bar_elevation_material = 2131361824;
			
			// aapt resource value: 2131361825
			public const int abc_action_bar_icon_vertical_padding_material = 2131361825;
			
			// aapt resource value: 2131361826
			public const int abc_action_bar_overflow_padding_end_material = 2131361826;
			
			// aapt resource value: 2131361827
			public const int abc_action_bar_overflow_padding_start_material = 2131361827;
			
			// aapt resource value: 2131361809
			public const int abc_action_bar_progress_bar_size = 2131361809;
			
			// aapt resource value: 2131361828
			public const int abc_action_bar_stacked_max_height = 2131361828;
			
			// aapt resource value: 2131361829
			public const int abc_action_bar_stacked_tab_max_width = 2131361829;
			
			// aapt resource value: 2131361830
			public const int abc_action_bar_subtitle_bottom_margin_material = 2131361830;
			
			// aapt resource value: 2131361831
			public const int abc_action_bar_subtitle_top_margin_material = 2131361831;
			
			// aapt resource value: 2131361832
			public const int abc_action_button_min_height_material = 2131361832;
			
			// aapt resource value: 2131361833
			public const int abc_action_button_min_width_material = 2131361833;
			
			// aapt resource value: 2131361834
			public const int abc_action_button_min_width_overflow_material = 2131361834;
			
			// aapt resource value: 2131361807
			public const int abc_alert_dialog_button_bar_height = 2131361807;
			
			// aapt resource value: 2131361835
			public const int abc_button_inset_horizontal_material = 2131361835;
			
			// aapt resource value: 2131361836
			public const int abc_button_inset_vertical_material = 2131361836;
			
			// aapt resource value: 2131361837
			public const int abc_button_padding_horizontal_material = 2131361837;
			
			// aapt resource value: 2131361838
			public const int abc_button_padding_vertical_material = 2131361838;
			
			// aapt resource value: 2131361839
			public const int abc_cascading_menus_min_smallest_width = 2131361839;
			
			// aapt resource value: 2131361812
			public const int abc_config_prefDialogWidth = 2131361812;
			
			// aapt resource value: 2131361840
			public const int abc_control_corner_material = 2131361840;
			
			// aapt resource value: 2131361841
			public const int abc_control_inset_material = 2131361841;
			
			// aapt resource value: 2131361842
			public const int abc_control_padding_material = 2131361842;
			
			// aapt resource value: 2131361813
			public const int abc_dialog_fixed_height_major = 2131361813;
			
			// aapt resource value: 2131361814
			public const int abc_dialog_fixed_height_minor = 2131361814;
			
			// aapt resource value: 2131361815
			public const int abc_dialog_fixed_width_major = 2131361815;
			
			// aapt resource value: 2131361816
			public const int abc_dialog_fixed_width_minor = 2131361816;
			
			// aapt resource value: 2131361843
			public const int abc_dialog_list_padding_bottom_no_buttons = 2131361843;
			
			// aapt resource value: 2131361844
			public const int abc_dialog_list_padding_top_no_title = 2131361844;
			
			// aapt resource value: 2131361817
			public const int abc_dialog_min_width_major = 2131361817;
			
			// aapt resource value: 2131361818
			public const int abc_dialog_min_width_minor = 2131361818;
			
			// aapt resource value: 2131361845
			public const int abc_dialog_padding_material = 2131361845;
			
			// aapt resource value: 2131361846
			public const int abc_dialog_padding_top_material = 2131361846;
			
			// aapt resource value: 2131361847
			public const int abc_dialog_title_divider_material = 2131361847;
			
			// aapt resource value: 2131361848
			public const int abc_disabled_alpha_material_dark = 2131361848;
			
			// aapt resource value: 2131361849
			public const int abc_disabled_alpha_material_light = 2131361849;
			
			// aapt resource value: 2131361850
			public const int abc_dropdownitem_icon_width = 2131361850;
			
			// aapt resource value: 2131361851
			public const int abc_dropdownitem_text_padding_left = 2131361851;
			
			// aapt resource value: 2131361852
			public const int abc_dropdownitem_text_padding_right = 2131361852;
			
			// aapt resource value: 2131361853
			public const int abc_edit_text_inset_bottom_material = 2131361853;
			
			// aapt resource value: 2131361854
			public const int abc_edit_text_inset_horizontal_material = 2131361854;
			
			// aapt resource value: 2131361855
			public const int abc_edit_text_inset_top_material = 2131361855;
			
			// aapt resource value: 2131361856
			public const int abc_floating_window_z = 2131361856;
			
			// aapt resource value: 2131361857
			public const int abc_list_item_padding_horizontal_material = 2131361857;
			
			// aapt resource value: 2131361858
			public const int abc_panel_menu_list_width = 2131361858;
			
			// aapt resource value: 2131361859
			public const int abc_progress_bar_height_material = 2131361859;
			
			// aapt resource value: 2131361860
			public const int abc_search_view_preferred_height = 2131361860;
			
			// aapt resource value: 2131361861
			public const int abc_search_view_preferred_width = 2131361861;
			
			// aapt resource value: 2131361862
			public const int abc_seekbar_track_background_height_material = 2131361862;
			
			// aapt resource value: 2131361863
			public const int abc_seekbar_track_progress_height_material = 2131361863;
			
			// aapt resource value: 2131361864
			public const int abc_select_dialog_padding_start_material = 2131361864;
			
			// aapt resource value: 2131361823
			public const int abc_switch_padding = 2131361823;
			
			// aapt resource value: 2131361865
			public const int abc_text_size_body_1_material = 2131361865;
			
			// aapt resource value: 2131361866
			public const int abc_text_size_body_2_material = 2131361866;
			
			// aapt resource value: 2131361867
			public const int abc_text_size_button_material = 2131361867;
			
			// aapt resource value: 2131361868
			public const int abc_text_size_caption_material = 2131361868;
			
			// aapt resource value: 2131361869
			public const int abc_text_size_display_1_material = 2131361869;
			
			// aapt resource value: 2131361870
			public const int abc_text_size_display_2_material = 2131361870;
			
			// aapt resource value: 2131361871
			public const int abc_text_size_display_3_material = 2131361871;
			
			// aapt resource value: 2131361872
			public const int abc_text_size_display_4_material = 2131361872;
			
			// aapt resource value: 2131361873
			public const int abc_text_size_headline_material = 2131361873;
			
			// aapt resource value: 2131361874
			public const int abc_text_size_large_material = 2131361874;
			
			// aapt resource value: 2131361875
			public const int abc_text_size_medium_material = 2131361875;
			
			// aapt resource value: 2131361876
			public const int abc_text_size_menu_header_material = 2131361876;
			
			// aapt resource value: 2131361877
			public const int abc_text_size_menu_material = 2131361877;
			
			// aapt resource value: 2131361878
			public const int abc_text_size_small_material = 2131361878;
			
			// aapt resource value: 2131361879
			public const int abc_text_size_subhead_material = 2131361879;
			
			// aapt resource value: 2131361810
			public const int abc_text_size_subtitle_material_toolbar = 2131361810;
			
			// aapt resource value: 2131361880
			public const int abc_text_size_title_material = 2131361880;
			
			// aapt resource value: 2131361811
			public const int abc_text_size_title_material_toolbar = 2131361811;
			
			// aapt resource value: 2131361956
			public const int activity_horizontal_margin = 2131361956;
			
			// aapt resource value: 2131361957
			public const int activity_vertical_margin = 2131361957;
			
			// aapt resource value: 2131361959
			public const int bb_height = 2131361959;
			
			// aapt resource value: 2131361958
			public const int bottom_bar_elevation = 2131361958;
			
			// aapt resource value: 2131361804
			public const int cardview_compat_inset_shadow = 2131361804;
			
			// aapt resource value: 2131361805
			public const int cardview_default_elevation = 2131361805;
			
			// aapt resource value: 2131361806
			public const int cardview_default_radius = 2131361806;
			
			// aapt resource value: 2131361940
			public const int compat_button_inset_horizontal_material = 2131361940;
			
			// aapt resource value: 2131361941
			public const int compat_button_inset_vertical_material = 2131361941;
			
			// aapt resource value: 2131361942
			public const int compat_button_padding_horizontal_material = 2131361942;
			
			// aapt resource value: 2131361943
			public const int compat_button_padding_vertical_material = 2131361943;
			
			// aapt resource value: 2131361944
			public const int compat_control_corner_material = 2131361944;
			
			// aapt resource value: 2131361906
			public const int design_appbar_elevation = 2131361906;
			
			// aapt resource value: 2131361907
			public const int design_bottom_navigation_active_item_max_width = 2131361907;
			
			// aapt resource value: 2131361908
			public const int design_bottom_navigation_active_text_size = 2131361908;
			
			// aapt resource value: 2131361909
			public const int design_bottom_navigation_elevation = 2131361909;
			
			// aapt resource value: 2131361910
			public const int design_bottom_navigation_height = 2131361910;
			
			// aapt resource value: 2131361911
			public const int design_bottom_navigation_item_max_width = 2131361911;
			
			// aapt resource value: 2131361912
			public const int design_bottom_navigation_item_min_width = 2131361912;
			
			// aapt resource value: 2131361913
			public const int design_bottom_navigation_margin = 2131361913;
			
			// aapt resource value: 2131361914
			public const int design_bottom_navigation_shadow_height = 2131361914;
			
			// aapt resource value: 2131361915
			public const int design_bottom_navigation_text_size = 2131361915;
			
			// aapt resource value: 2131361916
			public const int design_bottom_sheet_modal_elevation = 2131361916;
			
			// aapt resource value: 2131361917
			public const int design_bottom_sheet_peek_height_min = 2131361917;
			
			// aapt resource value: 2131361918
			public const int design_fab_border_width = 2131361918;
			
			// aapt resource value: 2131361919
			public const int design_fab_elevation = 2131361919;
			
			// aapt resource value: 2131361920
			public const int design_fab_image_size = 2131361920;
			
			// aapt resource value: 2131361921
			public const int design_fab_size_mini = 2131361921;
			
			// aapt resource value: 2131361922
			public const int design_fab_size_normal = 2131361922;
			
			// aapt resource value: 2131361923
			public const int design_fab_translation_z_pressed = 2131361923;
			
			// aapt resource value: 2131361924
			public const int design_navigation_elevation = 2131361924;
			
			// aapt resource value: 2131361925
			public const int design_navigation_icon_padding = 2131361925;
			
			// aapt resource value: 2131361926
			public const int design_navigation_icon_size = 2131361926;
			
			// aapt resource value: 2131361898
			public const int design_navigation_max_width = 2131361898;
			
			// aapt resource value: 2131361927
			public const int design_navigation_padding_bottom = 2131361927;
			
			// aapt resource value: 2131361928
			public const int design_navigation_separator_vertical_padding = 2131361928;
			
			// aapt resource value: 2131361899
			public const int design_snackbar_action_inline_max_width = 2131361899;
			
			// aapt resource value: 2131361900
			public const int design_snackbar_background_corner_radius = 2131361900;
			
			// aapt resource value: 2131361929
			public const int design_snackbar_elevation = 2131361929;
			
			// aapt resource value: 2131361901
			public const int design_snackbar_extra_spacing_horizontal = 2131361901;
			
			// aapt resource value: 2131361902
			public const int design_snackbar_max_width = 2131361902;
			
			// aapt resource value: 2131361903
			public const int design_snackbar_min_width = 2131361903;
			
			// aapt resource value: 2131361930
			public const int design_snackbar_padding_horizontal = 2131361930;
			
			// aapt resource value: 2131361931
			public const int design_snackbar_padding_vertical = 2131361931;
			
			// aapt resource value: 2131361904
			public const int design_snackbar_padding_vertical_2lines = 2131361904;
			
			// aapt resource value: 2131361932
			public const int design_snackbar_text_size = 2131361932;
			
			// aapt resource value: 2131361933
			public const int design_tab_max_width = 2131361933;
			
			// aapt resource value: 2131361905
			public const int design_tab_scrollable_min_width = 2131361905;
			
			// aapt resource value: 2131361934
			public const int design_tab_text_size = 2131361934;
			
			// aapt resource value: 2131361935
			public const int design_tab_text_size_2line = 2131361935;
			
			// aapt resource value: 2131361881
			public const int disabled_alpha_material_dark = 2131361881;
			
			// aapt resource value: 2131361882
			public const int disabled_alpha_material_light = 2131361882;
			
			// aapt resource value: 2131361792
			public const int fastscroll_default_thickness = 2131361792;
			
			// aapt resource value: 2131361793
			public const int fastscroll_margin = 2131361793;
			
			// aapt resource value: 2131361794
			public const int fastscroll_minimum_range = 2131361794;
			
			// aapt resource value: 2131361883
			public const int highlight_alpha_material_colored = 2131361883;
			
			// aapt resource value: 2131361884
			public const int highlight_alpha_material_dark = 2131361884;
			
			// aapt resource value: 2131361885
			public const int highlight_alpha_material_light = 2131361885;
			
			// aapt resource value: 2131361886
			public const int hint_alpha_material_dark = 2131361886;
			
			// aapt resource value: 2131361887
			public const int hint_alpha_material_light = 2131361887;
			
			// aapt resource value: 2131361888
			public const int hint_pressed_alpha_material_dark = 2131361888;
			
			// aapt resource value: 2131361889
			public const int hint_pressed_alpha_material_light = 2131361889;
			
			// aapt resource value: 2131361795
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131361795;
			
			// aapt resource value: 2131361796
			public const int item_touch_helper_swipe_escape_max_velocity = 2131361796;
			
			// aapt resource value: 2131361797
			public const int item_touch_helper_swipe_escape_velocity = 2131361797;
			
			// aapt resource value: 2131361798
			public const int mr_controller_volume_group_list_item_height = 2131361798;
			
			// aapt resource value: 2131361799
			public const int mr_controller_volume_group_list_item_icon_size = 2131361799;
			
			// aapt resource value: 2131361800
			public const int mr_controller_volume_group_list_max_height = 2131361800;
			
			// aapt resource value: 2131361803
			public const int mr_controller_volume_group_list_padding_top = 2131361803;
			
			// aapt resource value: 2131361801
			public const int mr_dialog_fixed_width_major = 2131361801;
			
			// aapt resource value: 2131361802
			public const int mr_dialog_fixed_width_minor = 2131361802;
			
			// aapt resource value: 2131361945
			public const int notification_action_icon_size = 2131361945;
			
			// aapt resource value: 2131361946
			public const int notification_action_text_size = 2131361946;
			
			// aapt resource value: 2131361947
			public const int notification_big_circle_margin = 2131361947;
			
			// aapt resource value: 2131361937
			public const int notification_content_margin_start = 2131361937;
			
			// aapt resource value: 2131361948
			public const int notification_large_icon_height = 2131361948;
			
			// aapt resource value: 2131361949
			public const int notification_large_icon_width = 2131361949;
			
			// aapt resource value: 2131361938
			public const int notification_main_column_padding_top = 2131361938;
			
			// aapt resource value: 2131361939
			public const int notification_media_narrow_margin = 2131361939;
			
			// aapt resource value: 2131361950
			public const int notification_right_icon_size = 2131361950;
			
			// aapt resource value: 2131361936
			public const int notification_right_side_padding_top = 2131361936;
			
			// aapt resource value: 2131361951
			public const int notification_small_icon_background_padding = 2131361951;
			
			// aapt resource value: 2131361952
			public const int notification_small_icon_size_as_large = 2131361952;
			
			// aapt resource value: 2131361953
			public const int notification_subtext_size = 2131361953;
			
			// aapt resource value: 2131361954
			public const int notification_top_pad = 2131361954;
			
			// aapt resource value: 2131361955
			public const int notification_top_pad_large_text = 2131361955;
			
			// aapt resource value: 2131361890
			public const int tooltip_corner_radius = 2131361890;
			
			// aapt resource value: 2131361891
			public const int tooltip_horizontal_padding = 2131361891;
			
			// aapt resource value: 2131361892
			public const int tooltip_margin = 2131361892;
			
			// aapt resource value: 2131361893
			public const int tooltip_precise_anchor_extra_offset = 2131361893;
			
			// aapt resource value: 2131361894
			public const int tooltip_precise_anchor_threshold = 2131361894;
			
			// aapt resource value: 2131361895
			public const int tooltip_vertical_padding = 2131361895;
			
			// aapt resource value: 2131361896
			public const int tooltip_y_offset_non_touch = 2131361896;
			
			// aapt resource value: 2131361897
			public const int tooltip_y_offset_touch = 2131361897;
			
			/// <summary>
			/// The C# runtime runs this at most once, just before the first static field other than
			/// a const is read, or when an instance is made, which the private constructor stops
			/// code outside the class from doing. Reading a const does not count: the value is
			/// already built into the caller, so plain use of these ids never triggers this
			/// constructor. If the call below throws, the runtime turns it into a
			/// TypeInitializationException, and every later use of the type that needs
			/// initialization fails the same way.
			/// </summary>
			static Dimension() {
				// Tells the Xamarin.Android runtime to bring resource id values up to date once
				// this type is initialized. Anything that depends on that update happening has to
				// reach this type in a way that runs the static constructor, not just through the
				// const ids.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// A private constructor means no public default constructor is added, so this class
			/// only serves as a holder for ids. A static class could not be used here, because C#
			/// does not allow a static class to declare instance constructors.
			/// </summary>
			private Dimension() {
			}
		}
	}
}
#pragma warning restore 1591
