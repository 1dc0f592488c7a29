// Declares the Styleable arrays that Resource.Styleable.designer.cs and Resource.designer.cs assign.
namespace Fenmerio.Droid
{
    public partial class Resource
    {
        public partial class Styleable
        {
            /// <summary>
            /// Each of these static array fields is null until the designer code assigns it, so a
            /// read that comes before that assignment gets null rather than an empty array.
            /// </summary>
            public static int[] ActionBar, ActionBarLayout, ActionMenuItemView, ActionMenuView, ActionMode, ActivityChooserView, AlertDialog, AppBarLayout;
            public static int[] AppBarLayoutStates, AppBarLayout_Layout, AppCompatImageView, AppCompatSeekBar, AppCompatTextHelper, AppCompatTextView, AppCompatTheme, BottomNavigationView;
            public static int[] BottomSheetBehavior_Layout, ButtonBarLayout, CardView, CollapsingToolbarLayout, CollapsingToolbarLayout_Layout, ColorStateListItem, CompoundButton, CoordinatorLayout;
            public static int[] CoordinatorLayout_Layout, DesignTheme, DrawerArrowToggle, FloatingActionButton, FloatingActionButton_Behavior_Layout, FontFamily, FontFamilyFont, ForegroundLinearLayout;
            public static int[] LinearLayoutCompat, LinearLayoutCompat_Layout, ListPopupWindow, LoadingImageView, LottieAnimationView, MapAttrs, MediaRouteButton, MenuGroup;
            public static int[] MenuItem, MenuView, NavigationView, PopupWindow, PopupWindowBackgroundState, RecycleListView, RecyclerView, ScrimInsetsFrameLayout;
            public static int[] ScrollingViewBehavior_Layout, SearchView, SignInButton, SnackbarLayout, Spinner, SwitchCompat, TabItem, TabLayout;
            /// <summary>
            /// Being public and static, each array is shared across the process, so a write into
            /// one of its elements is seen by every reader.
            /// </summary>
            public static int[] TextAppearance, TextInputLayout, Toolbar, View, ViewBackgroundHelper, ViewStubCompat;
        }
    }
}
