/*
 * Builds and runs a search screen fragment where the user picks skill levels, departments, a
 * free-text search phrase and a place on a Google map. Every choice is written into the shared
 * SearchSettings object and followed by NotifySettingsChanged. OnCreateView inflates the layout
 * and creates the skill and department buttons. OnViewCreated wires their clicks and the map
 * search field, and OnResume calls updateData, which reloads the buttons from the settings, starts
 * the rotating hint timer and resumes or rebuilds the map fragment. A preventUpdates flag is
 * raised during setup and during every bulk checkbox pass, so settings and buttons do not
 * overwrite each other, while place and keyword suggestions arrive from asynchronous services
 * after a 500 ms debounce.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CysaDex.Core.BusinessLogic;
using CysaDex.Core.Database;
using job.Droid.GCM;
using job.Droid.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace job.Droid.UI
{
	/// <summary>
	/// Implements IOnMapReadyCallback so that GetMapAsync in initMapFragment calls back OnMapReady.
	/// Implements EndlessScroll.ScrollViewListener so that every scroll step re-checks whether the
	/// floating favorites button should be shown.
	/// </summary>
	public class SearchMaskSkillLevelFragment : SearchMaskFragment, IOnMapReadyCallback, EndlessScroll.ScrollViewListener
	{

		/// <summary>
		/// Re-entrancy guard: while true, the click handlers and the methods that copy state
		/// between buttons and SearchSettings return at once. It is set in OnCreateView and first
		/// cleared in updateData, so taps on skill or department buttons before the first OnResume
		/// change nothing.
		/// </summary>
		private bool preventUpdates;
		/// <summary>
		/// Skill-level button rows in creation order. A row's index here is the index used in
		/// UpdateSearchSettings to pick the matching target group from the ordered repository list.
		/// </summary>
		List<View> Buttons;
		View view;
		public TextView exTextView;
		/// <summary>
		/// Every department sub-button from all four category groups, appended group by group.
		/// PrefillDepartmentButtonsFromSearchSettings reads position Weight-1 here, and
		/// UpdateSearchSettingsFromDepartmentButtons pairs position i with the i-th ordered
		/// department, so this order has to follow department weight order.
		/// </summary>
		private List<View> departmentButtons;
		/// <summary>
		/// Hint texts read from resources by GenerateHintList and shown one after another in the
		/// empty search phrase field.
		/// </summary>
		private List<string> hintList;
		/// <summary>
		/// Posts UpdateHintList repeatedly; null means no rotation is running, and updateData only
		/// starts one in that case.
		/// </summary>
		private Handler hintListHandler;
		/// <summary>
		/// Index of the next hint to show; UpdateHintList wraps it back to 0 when it passes the end
		/// of hintList.
		/// </summary>
		private int hintCounter;
		/// <summary>
		/// When false, keyword replies that arrive are dropped, so a late service answer cannot
		/// reopen the dropdown after StopSuggestions or after updateData.
		/// </summary>
		private bool allowSuggestions;

		private CustomEditTextSearchPhrase searchPhraseAutoCompleteTextView;
		private ImageButton searchButtonPhrase;
		private ImageButton clearButtonPhrase;
		/// <summary>
		/// True while the search phrase field is open for typing; the phrase button then restores
		/// the saved phrase instead of applying the typed text.
		/// </summary>
		private bool searchPhraseViewExpanded;
		private ArrayAdapter<string> keywordSuggestionAdapter;
		private CysaDex.Core.Services.APIKeywordService keywordService;
		/// <summary>
		/// Backing list for the keyword adapters; it is cleared and refilled in place rather than
		/// replaced.
		/// </summary>
		private List<string> keywordsSuggestions = new List<string>();
		/// <summary>
		/// Number of keyword suggestions asked of the keyword service per request.
		/// </summary>
		private readonly int SUGGESTIONS_QTY = 25;

		//Map
		const int RequestLocationId = 0;
		/// <summary>
		/// Both location permissions are requested together under RequestLocationId, and the result
		/// handler checks only the first answer.
		/// </summary>
		readonly string[] PermissionsLocation =
		{
			Android.Manifest.Permission.AccessCoarseLocation,
			Android.Manifest.Permission.AccessFineLocation
		};
		private ViewGroup MapContainer;
		private GoogleMap map;
		private CustomMapView mapFrag;
		private RelativeLayout MapHolder;
		private RelativeLayout searchViewContainer;
		private ImageButton clearMapButton;
		private CustomEditText PlaceTextView;
		/// <summary>
		/// Fallback camera target, used by DefaultCameraPosition when the settings hold no usable
		/// location and by clearLocation when the place is removed.
		/// </summary>
		private double defaultLat = 50.11055555555;
		private double defaultLong = 10.21728515625;
		private CysaDex.Core.Services.APILocationService LocationService;
		/// <summary>
		/// Last list returned by the location service. SearchButtonMapClicked matches the typed
		/// text against it; it stays null until the first reply arrives.
		/// </summary>
		private List<CysaDex.Core.Services.APILocationServiceResultItem> LastRetrievedLocations;
		private ImageButton SearchButtonMap;
		/// <summary>
		/// True while the place field is open for typing; ShowMapTextView sets it and
		/// HideMapTextView clears it.
		/// </summary>
		public bool searchViewMapExpanded;
		/// <summary>
		/// Set just before a camera move made by code, so that CameraChanged skips exactly one
		/// following change instead of writing that position back into the settings.
		/// </summary>
		private bool dismissNextChange = false;
		/// <summary>
		/// Chooses the hint CameraChanged shows: true shows the GPS-activated hint; false shows the
		/// plain hint once and then flips to true.
		/// </summary>
		private bool overrideHint = false;
		/// <summary>
		/// True right after a place was picked or the map was expanded. The next camera change
		/// keeps the place name and sets this to false, so any later move clears the name in
		/// handleUserMovedOrChosenFromList.
		/// </summary>
		private bool isRealLocation = true;

		private EndlessScroll scrollBar;

		private Button FavButton;
		private TextView numberFavsTextView;
		private TextView numberFavsTextViewActionBar;
		private FrameLayout FavoritesButton;
		private FrameLayout favIcon;

		private RelativeLayout ClearSearchSettingsButton;
		private AppName app;

		private CheckBox techniqueCheckBox;
		private CheckBox distributionCheckBox;
		private CheckBox personalCheckBox;
		private CheckBox backofficeCheckBox;
		private ImageButton expandMapButton;
		private TextView textViewMapExpand;
		private CheckBox notificationCheckBox;
		private RelativeLayout toggleNotifications;
		private LinearLayout expandMapView;
		private TextView newJobsTextView;
		private LinearLayout newJobsFoundLayout;
		private TextView notificationsActivatedTextView;
		private TextView NotificationExplanationTextView;
		private RelativeLayout notificationsTextHolder;
		private View dividerView;
		/// <summary>
		/// Count shown in the new-jobs line; newJobsClicked sends it with the tracking event.
		/// </summary>
		private int amountNewJobs;
		private TextView notificationStateTextView;
		private ImageView imageViewIndicatorNotifications;
		/// <summary>
		/// Last count of new jobs returned with an OK status; it is shown again when a later
		/// request fails.
		/// </summary>
		private int notificationNumber;

		public static SearchMaskSkillLevelFragment NewInstance()
		{
			return new SearchMaskSkillLevelFragment();
		}

		/// <summary>
		/// Builds the view tree each time the view is created and leaves preventUpdates true. Click
		/// wiring for the skill and department buttons happens later in OnViewCreated, and state is
		/// loaded from the settings in updateData, called from OnResume.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			view = base.OnCreateView(inflater, container, savedInstanceState);
			this.preventUpdates = true;
			// The app variant is passed to the department button factory and later decides how
			// many checked departments make a category's overview checkbox count as fully
			// selected.
			app = ((BaseApplication)Activity.ApplicationContext).AppName;
			TitleTextView.SetText(Resource.String.search_mask_title);
			inflater.Inflate(Resource.Layout.skill_content_screen, ContentLayout, true);
			ClearSearchSettingsButton = view.FindViewById<RelativeLayout>(Resource.Id.delete_button_clear);
			ClearSearchSettingsButton.Click += (a, c) =>
			{
				DeleteSearchSettings();
			};

			notificationsTextHolder = view.FindViewById<RelativeLayout>(Resource.Id.notificationsTextHolder);
			dividerView = view.FindViewById(Resource.Id.divider_notifications);
			notificationStateTextView = view.FindViewById<TextView>(Resource.Id.activatedTextView);
			imageViewIndicatorNotifications = view.FindViewById<ImageView>(Resource.Id.imageViewIndicatorNotifications);

			toggleNotifications = view.FindViewById<RelativeLayout>(Resource.Id.activateNotifications_button);
			// The row and the checkbox reach the same result. Tapping the row flips the checkbox
			// by hand first. A tap on the checkbox itself has already flipped it by the time its
			// own Click handler runs, so that handler reads the new state.
			toggleNotifications.Click += (a, c) =>
			{
				if (!notificationCheckBox.Checked)
				{
					notificationCheckBox.Checked = true;
					this.ActivateNotificationButtonClicked();
				}
				else
				{
					this.DeactivateNotificationButtonClicked();
					// DeactivateNotificationButtonClicked only updates the views and tracking; the
					// stored enabled flag is cleared here by the caller.
					Settings.Instance(Activity.ApplicationContext).SetRemoteNotificationsEnabled(false);
				}
			};

			newJobsTextView = view.FindViewById<TextView>(Resource.Id.newJobsTextView);
			newJobsFoundLayout = view.FindViewById<LinearLayout>(Resource.Id.newJobsFoundLayout);
			newJobsFoundLayout.Click += (a, c) =>
			{
				this.newJobsClicked();
			};
			notificationsActivatedTextView = view.FindViewById<TextView>(Resource.Id.notificationsActivatedTextView);
			notificationCheckBox = view.FindViewById<CheckBox>(Resource.Id.notificationActivatedCheckBox);
			notificationCheckBox.Checked = Settings.Instance(Activity.ApplicationContext).RemoteNotificationsEnabled();
			notificationCheckBox.Click += (a, c) =>
			{
				if (notificationCheckBox.Checked)
				{
					this.ActivateNotificationButtonClicked();
				}
				else
				{
					this.DeactivateNotificationButtonClicked();
					Settings.Instance(Activity.ApplicationContext).SetRemoteNotificationsEnabled(false);
				}
			};

			FavButton = view.FindViewById<Button>(Resource.Id.favButton);
			FavButton.Click += (a, c) =>
			{
				this.Activity.StartActivity(typeof(FavoritesActivity));
			};
			numberFavsTextView = view.FindViewById<TextView>(Resource.Id.numberFavsTextView);
			FavoritesButton = view.FindViewById<FrameLayout>(Resource.Id.favFrameLayout);
			FavoritesButton.Click += (a, c) =>
			{
				this.Activity.StartActivity(typeof(FavoritesActivity));
			};
			// The floating favorites button starts hidden; handleFavButtonVisibility shows it once
			// the action-bar favorites icon scrolls out of view.
			FavoritesButton.Visibility = ViewStates.Gone;
			numberFavsTextViewActionBar = view.FindViewById<TextView>(Resource.Id.numberFavsText);
			favIcon = view.FindViewById<FrameLayout>(Resource.Id.favIconLayout);
			favIcon.Click += (a, c) =>
			{
				this.Activity.StartActivity(typeof(FavoritesActivity));
			};
			scrollBar = view.FindViewById<EndlessScroll>(Resource.Id.mainscroll);
			scrollBar.HorizontalScrollBarEnabled = false;
			scrollBar.VerticalScrollBarEnabled = false;
			scrollBar.setOnScrollViewListener(this);

			Buttons = new List<View>();
			ViewGroup vcontainer = view.FindViewById<ViewGroup>(Resource.Id.buttons_container);
			// Creates four skill buttons for types 5 to 8 in that order, so Buttons[0] is built
			// from type 5 and Buttons[3] from type 8.
			int num_buttons = 4;
			for (int i = 5; i < 5 + num_buttons; i++)
			{
				View button = SkillButtonFactory.StyleButtonOfType(i, inflater, Resources.GetBoolean(Resource.Boolean.isTablet));

				button.Clickable = true;
				Buttons.Add(button);
				vcontainer.AddView(button);
			}

			if (Resources.GetBoolean(Resource.Boolean.isTablet))
			{
				HeaderLayout.Visibility = ViewStates.Visible;
				this.exampleTextViewSkill = view.FindViewById<TextView>(Resource.Id.sampleTextView);

			}

			departmentButtons = new List<View>();
			vcontainer = view.FindViewById<ViewGroup>(Resource.Id.department_container);

			// Departments are sorted by Weight, and each one's 1-based position in that order goes
			// into the list for its category; any category not matched goes to Technik. Example:
			// five departments whose categories in weight order are Technik, Personal, Technik,
			// Backoffice, Vertrieb give Technik {1,3}, Personal {2}, Backoffice {4}, Vertrieb {5}.
			int numberDepartments = JobDatabase.Database().DepartmentRepository.GetItems().Count();
			List<Department> departments = JobDatabase.Database().DepartmentRepository.GetItems().OrderBy(x => x.Weight).ToList();
			List<int> technikWeights = new List<int>();
			List<int> vertriebWeights = new List<int>();
			List<int> personalWeights = new List<int>();
			List<int> backOfficeWeights = new List<int>();
			for (int j = 0; j < numberDepartments; ++j)
			{
				if (departments.ElementAt(j).Category == (int)DepartmentCategory.Personal)
				{
					personalWeights.Add(j + 1);
				}
				else if (departments.ElementAt(j).Category == (int)DepartmentCategory.Backoffice)
				{
					backOfficeWeights.Add(j + 1);
				}
				else if (departments.ElementAt(j).Category == (int)DepartmentCategory.Vertrieb)
				{
					vertriebWeights.Add(j + 1);
				}
				else
				{
					technikWeights.Add(j + 1);
				}
			}

			// The four category groups are added to the container in this fixed order, and
			// addDepartmentSuperViewsToList appends each group's sub-buttons to departmentButtons
			// in the same order.
			View technikDepartmentsSuperView = DepartmentButtonFactory.DepartmentButtonOfType("Technik", technikWeights, inflater, app, Resources.GetBoolean(Resource.Boolean.isTablet));
			this.techniqueCheckBox = addDepartmentSuperViewsToList(technikDepartmentsSuperView, vcontainer);
			
			View vertriebDepartmentsSuperView = DepartmentButtonFactory.DepartmentButtonOfType("Vertrieb", vertriebWeights, inflater, app, Resources.GetBoolean(Resource.Boolean.isTablet));
			this.distributionCheckBox = addDepartmentSuperViewsToList(vertriebDepartmentsSuperView, vcontainer);

			View personalDepartmentsSuperView = DepartmentButtonFactory.DepartmentButtonOfType("Personal", personalWeights, inflater, app, Resources.GetBoolean(Resource.Boolean.isTablet));
			this.personalCheckBox = addDepartmentSuperViewsToList(personalDepartmentsSuperView, vcontainer);

			View backOfficeDepartmentsSuperView = DepartmentButtonFactory.DepartmentButtonOfType("Backoffice", backOfficeWeights, inflater, app, Resources.GetBoolean(Resource.Boolean.isTablet));
			this.backofficeCheckBox = addDepartmentSuperViewsToList(backOfficeDepartmentsSuperView, vcontainer);

			if (Resources.GetBoolean(Resource.Boolean.isTablet))
			{
				HeaderLayout.Visibility = ViewStates.Visible;
				this.exampleTextViewDepartment = view.FindViewById<TextView>(Resource.Id.sampleTextViewDepartments);

			}

			GenerateHintList();

			searchPhraseAutoCompleteTextView = view.FindViewById<CustomEditTextSearchPhrase>(Resource.Id.searchPhraseTextView);
			searchPhraseAutoCompleteTextView.setCurrentFragment(this);
			searchPhraseAutoCompleteTextView.Hint = "Suchbegriff eingeben";
			JobDatabase.Database().JobRepository.GetItems();
			keywordService = CysaDex.Core.Services.ServiceProvider.APIKeywordService();
			keywordSuggestionAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.simple_dropdown_item_1line, keywordsSuggestions);
			searchPhraseAutoCompleteTextView.Adapter = keywordSuggestionAdapter;
			// Pressing Done commits the typed phrase to the settings, records it in the phrase
			// history, notifies listeners, and closes the field with suggestions switched off.
			searchPhraseAutoCompleteTextView.EditorAction += (sender, e) =>
			{
				if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
				{
					SearchSettings().SearchPhrase = searchPhraseAutoCompleteTextView.Text;
					SetSharedPrefsForSearchPhrase(searchPhraseAutoCompleteTextView.Text);
					NotifySettingsChanged();
					HideSearchPhraseTextView();
					StopSuggestions();
				}
			};

			clearButtonPhrase = view.FindViewById<ImageButton>(Resource.Id.searchPhraseButtonClear);
			UIHelper.ExpandClickableArea(clearButtonPhrase, 15);
			// Clearing writes the empty phrase into the settings and notifies at once, but leaves
			// the stored phrase history untouched.
			clearButtonPhrase.Click += (a, c) =>
			{
				searchPhraseAutoCompleteTextView.Text = "";
				searchPhraseAutoCompleteTextView.Hint = "Suchbegriff eingeben";
				SearchSettings().SearchPhrase = searchPhraseAutoCompleteTextView.Text;
				NotifySettingsChanged();
			};

			searchButtonPhrase = view.FindViewById<ImageButton>(Resource.Id.searchPhraseButton);
			searchButtonPhrase.Click += SearchPhraseButtonClicked;

			View exampleText = view.FindViewById(Resource.Id.sampleTextView);
			// On screens less than 400 dp high the example text is hidden.
			if (inflater.Context.Resources.Configuration.ScreenHeightDp < 400)
			{
				exampleText.Visibility = ViewStates.Gone;
			}

			if (Resources.GetBoolean(Resource.Boolean.isTablet))
			{
				this.exTextView = (TextView)view.FindViewById(Resource.Id.testtextview);
				this.exampleTextView = this.exTextView;
			}

			searchViewContainer = view.FindViewById<RelativeLayout>(Resource.Id.searchViewContainer);
			PlaceTextView = view.FindViewById<CustomEditText>(Resource.Id.searchviewText);

			MapContainer = view.FindViewById<ViewGroup>(Resource.Id.map_container);
			// The map container stays invisible until OnMapReady shows it.
			MapContainer.Visibility = ViewStates.Invisible;
			GoogleMapOptions options = new GoogleMapOptions().InvokeCamera(DefaultCameraPosition()).InvokeRotateGesturesEnabled(false);

			MapHolder = view.FindViewById<RelativeLayout>(Resource.Id.map_holder);
			expandMapButton = view.FindViewById<ImageButton>(Resource.Id.imageButtonMapExpand);
			// The button and the label row both toggle the map in the same way.
			expandMapButton.Click += (a, c) => { this.CollapseOrExpandMapView(); };
			expandMapView = view.FindViewById<LinearLayout>(Resource.Id.viewMapViewExpand);
			expandMapView.Click += (a, c) => { this.CollapseOrExpandMapView(); };
			textViewMapExpand = view.FindViewById<TextView>(Resource.Id.textViewMapExpand);

			// Runs after the content layout is inflated, because it looks up the section titles
			// and the explanation views inside it.
			SetTitleViewStyles(view);
			return view;
		}

		/// <summary>
		/// Applies the medium font to the section titles. It then hands the explanation text view
		/// and its holder to the base class fields before asking the base class to render the
		/// current search sentence, so UpdateSearchSentence finds its target views already set.
		/// </summary>
		private void SetTitleViewStyles(View view)
		{
            view.FindViewById<TextView>(Resource.Id.textViewDepartmentSelectText).SetTypeface(FontLoader.Instance(Activity).Medium, TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.textViewSearchPhraseText).SetTypeface(FontLoader.Instance(Activity).Medium, TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.locationSearchIconText).SetTypeface(FontLoader.Instance(Activity).Medium, TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.notificationTextView).SetTypeface(FontLoader.Instance(Activity).Medium, TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.newJobsTextView).SetTypeface(FontLoader.Instance(Activity).Medium, TypefaceStyle.Normal);
            view.FindViewById<TextView>(Resource.Id.activateNotificationsTextView).SetTypeface(FontLoader.Instance(Activity).Medium, TypefaceStyle.Normal);
            NotificationExplanationTextView = view.FindViewById<TextView>(Resource.Id.notificationExplanationTextView);
            this.searchSentenceTextView = NotificationExplanationTextView;
            this.explanationViewHolder = view.FindViewById<LinearLayout>(Resource.Id.explanationViewHolder);
			this.UpdateSearchSentence(this.SearchSettings().FormattedSearchSentence);

		}

		/// <summary>
		/// Makes every sub-button of one category group clickable, appends it to departmentButtons
		/// and hooks the group's overview checkbox. It then adds the group to the container and
		/// returns that checkbox, so the caller can redraw its state later.
		/// </summary>
		private CheckBox addDepartmentSuperViewsToList(View departmentSuperView, ViewGroup vcontainer)
		{
			LinearLayout departmentSubviewsContainer = departmentSuperView.FindViewById<LinearLayout>(Resource.Id.department_subviews_container);
			CheckBox departmentSuperCheckBox = departmentSuperView.FindViewById<CheckBox>(Resource.Id.searchDepartmentSuperCheckBox);

			for (int i = 0; i < departmentSubviewsContainer.ChildCount; i++)
			{
				View departmentSubview = departmentSubviewsContainer.GetChildAt(i);
				departmentSubview.Clickable = true;
				this.departmentButtons.Add(departmentSubview);
			}

			departmentSuperCheckBox.Click += this.DepartmentSuperCheckboxClicked;
			vcontainer.AddView(departmentSuperView);
			return departmentSuperCheckBox;
		}

		/// <summary>
		/// Applies the overview checkbox's new state to each sub-button of its group; the
		/// sub-button container is found two parents above the checkbox. Each child goes through
		/// DepartmentSubButtonClicked, so a group of four children rebuilds the department list and
		/// notifies four times. If unchecking a group leaves no department selected, the
		/// consistency check checks the last child again.
		/// </summary>
		private void DepartmentSuperCheckboxClicked(object sender, EventArgs e)
		{
			CheckBox departmentSuperCheckbox = sender as CheckBox;
			bool select = departmentSuperCheckbox.Checked;
			LinearLayout departmentSubviewsContainer = ((departmentSuperCheckbox.Parent as ViewGroup).Parent as ViewGroup).FindViewById<LinearLayout>(Resource.Id.department_subviews_container);

			for (int i = 0; i < departmentSubviewsContainer.ChildCount; i++)
			{
				DepartmentSubButtonClicked(departmentSubviewsContainer.GetChildAt(i), select);
			}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		/// <summary>
		/// Asks for confirmation, then has MainActivity delete the settings and reloads the screen
		/// from the emptied settings. When the map exists, dismissNextChange makes CameraChanged
		/// ignore the move back to the default position, so the cleared location is not refilled
		/// from the camera target.
		/// </summary>
		private void DeleteSearchSettings()
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(Activity)
				.SetMessage(Resource.String.dialogDeleteSearchSettings)
				.SetPositiveButton(Resource.String.dialogDeleteYes, (object sender, DialogClickEventArgs args) =>
				{
					(base.Activity as MainActivity).DeleteSearchSettings();
					this.updateData();
					if (this.map != null)
					{
						this.overrideHint = false;
						this.dismissNextChange = true;
						this.map.MoveCamera(CameraUpdateFactory.NewCameraPosition(DefaultCameraPosition()));
						this.PlaceTextView.Text = "";
						this.PlaceTextView.SetHint(Resource.String.mapSearchTextPlaceHolder);
						this.overrideHint = false;
					}
					this.NotifySettingsChanged();
				})
			.SetNegativeButton(Resource.String.dialogCancel, (object sender, DialogClickEventArgs args) => { })
			.SetTitle(Resource.String.dialogDeleteSearchSettingsHeader);
			builder.Create();
			builder.Show();
		}

		/// <summary>
		/// Tracks the toggle, shows the notification detail views and passes the current search
		/// settings to ActivateNotification, which registers them remotely and stores them locally.
		/// </summary>
		private void ActivateNotificationButtonClicked()
		{
			TrackingService.Instance().TrackEvent(Resource.String.ga_category_notifications,
				Resource.String.ga_action_toggled, "true");

			dividerView.Visibility = ViewStates.Visible;
			newJobsFoundLayout.Visibility = ViewStates.Visible;
			notificationsActivatedTextView.Visibility = ViewStates.Visible;
			NotificationExplanationTextView.Visibility = ViewStates.Visible;
			notificationsTextHolder.Visibility = ViewStates.Gone;
			notificationStateTextView.Text = Activity.Resources.GetString(Resource.String.notificationStateTextActivated);
			ActivateNotification(this.SearchSettings());
		}

		/// <summary>
		/// Opens the job list with the notification extra set, then tracks the number of new jobs
		/// that was on screen at that moment.
		/// </summary>
		public void newJobsClicked()
		{
			Android.Content.Intent intent = new Android.Content.Intent(Activity, typeof(JobsActivity));
			intent.PutExtra("notification", true);
			this.Activity.StartActivity(intent);

			TrackingService.Instance().TrackEvent(Resource.String.ga_category_notifications,
				Resource.String.ga_action_newjobsClicked, amountNewJobs.ToString());
		}

		/// <summary>
		/// Unchecks the box itself because the row handler calls this while the box is still
		/// checked; the stored flag is left to the caller.
		/// </summary>
		private void DeactivateNotificationButtonClicked()
		{
			TrackingService.Instance().TrackEvent(Resource.String.ga_category_notifications,
				Resource.String.ga_action_toggled, "false");

			notificationCheckBox.Checked = false;
			newJobsFoundLayout.Visibility = ViewStates.Gone;
			dividerView.Visibility = ViewStates.Gone;
			NotificationExplanationTextView.Visibility = ViewStates.Gone;
			notificationStateTextView.Text = Activity.Resources.GetString(Resource.String.notificationStateTextDeactivated);
		}

		public RelativeLayout GetDeleteButton()
		{
			return ClearSearchSettingsButton;
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			// Never call super's method to prevent crash
		}

		/// <summary>
		/// Forwards the low-memory signal to the map fragment when one exists.
		/// </summary>
		public override void OnLowMemory()
		{
			base.OnLowMemory();
			if (this.mapFrag != null)
			{
				this.mapFrag.OnLowMemory();
			}
		}

		/// <summary>
		/// Resumes the existing map fragment. If there is none, or if resuming throws, it builds a
		/// new one. It then shows the stored place name and re-wires the map search handlers with
		/// remove-then-add pairs, so repeated resumes attach each one once; OnPause removes them
		/// again. clearMapButton and SearchButtonMap come from SetupMapTextView, which
		/// OnViewCreated runs before OnResume.
		/// </summary>
		void onResumeMap()
		{
			if (this.mapFrag != null)
			{
				try
				{
					this.mapFrag.OnResume();
				}
				catch (Exception ex)
				{
					Android.Util.Log.Debug("Exception in map", ex.Message);
					this.initMapFragment();
				}
			}
			else
			{
				this.initMapFragment();
			}

			if (this.SearchSettings().Location != null)
			{
				PlaceTextView.Text = this.SearchSettings().Location.Name;
			}
			else
			{
				PlaceTextView.Text = "";
			}
			this.PlaceTextView.AfterTextChanged -= TextViewMapChanged;
			this.PlaceTextView.AfterTextChanged += TextViewMapChanged;
			this.clearMapButton.Click -= ClearSearch;
			this.clearMapButton.Click += ClearSearch;
			this.SearchButtonMap.Click -= SearchButtonMapClicked;
			this.SearchButtonMap.Click += SearchButtonMapClicked;
			this.searchViewContainer.Click -= SearchFieldClicked;
			this.searchViewContainer.Click += SearchFieldClicked;
			this.searchViewMapExpanded = false;
			this.SearchButtonMap.Visibility = ViewStates.Visible;
			this.HideMapTextView();
			this.PlaceTextView.DismissDropDown();
		}

		/// <summary>
		/// Toggles the map holder and swaps the icon and label. Expanding first sets
		/// isRealLocation, so the camera move it triggers keeps the place name, and then fits the
		/// camera to the stored location.
		/// </summary>
		private void CollapseOrExpandMapView()
		{
			if (MapHolder.Visibility == ViewStates.Visible)
			{
				MapHolder.Visibility = ViewStates.Gone;
				expandMapButton.SetImageResource(Resource.Drawable.expand_icon);
                textViewMapExpand.SetText(Resource.String.mapViewExpand);
			}
			else
			{
				isRealLocation = true;
				this.UpdateMapLocationFromSettings();
				MapHolder.Visibility = ViewStates.Visible;
				expandMapButton.SetImageResource(Resource.Drawable.collapse_icon);
                textViewMapExpand.SetText(Resource.String.mapViewCollapse);
            }
        }

		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
		}

		/// <summary>
		/// Replaces any map fragment already in the MyMapView slot with a fresh CustomMapView,
		/// wires its touch events to the scroll view and asks for the map asynchronously.
		/// </summary>
		void initMapFragment()
		{
			FragmentTransaction fragTx = this.FragmentManager.BeginTransaction();
			mapFrag = this.FragmentManager.FindFragmentById<CustomMapView>(Resource.Id.MyMapView);
			if (mapFrag != null)
				fragTx.Remove(mapFrag);

			mapFrag = new CustomMapView();

			this.mapFrag.TouchUp += delegate (object sender, EventArgs args)
			{
				// While a finger is down on the map the scroll view is told not to intercept
				// touches, so dragging moves the map instead of scrolling the page; lifting the
				// finger hands touches back.
				this.scrollBar.RequestDisallowInterceptTouchEvent(false);
			};
			this.mapFrag.TouchDown += delegate (object sender, EventArgs args)
			{
				this.scrollBar.RequestDisallowInterceptTouchEvent(true);
			};

			fragTx.Add(Resource.Id.MyMapView, mapFrag, "map");

			// The commit allows state loss because it can happen during resume; GetMapAsync then
			// calls OnMapReady when the map is available.
			fragTx.CommitAllowingStateLoss();
			mapFrag.GetMapAsync(this);
		}

		/// <summary>
		/// Stores the map and arms dismissNextChange and overrideHint before any camera move. It
		/// fits to the stored location bounds, moves to the default camera position, shows the
		/// container and then sets up location permissions.
		/// </summary>
		public void OnMapReady(GoogleMap map)
		{
			this.map = map;
			this.map.MapType = GoogleMap.MapTypeNormal;
			dismissNextChange = true;
			overrideHint = true;
			this.UpdateMapLocationFromSettings();
			this.map.CameraChange += CameraChanged;
			this.map.MyLocationButtonClick += async (sender, e) => await this.GetLocation();
			this.map.UiSettings.ZoomControlsEnabled = false;

			this.map.MoveCamera(CameraUpdateFactory.NewCameraPosition(DefaultCameraPosition()));
			this.MapContainer.Visibility = ViewStates.Visible;
			this.CheckPermissions();

			// Looks up the child with id 2 in the map fragment's view. When its layout params are
			// RelativeLayout params, it is pinned to the bottom-right corner with 10 px side and
			// top margins and a 20 px bottom margin.
			View locationButton = mapFrag.View.FindViewById(2);
			if (locationButton != null && locationButton.LayoutParameters is RelativeLayout.LayoutParams)
			{
				RelativeLayout.LayoutParams locationButtonLayoutParams = (locationButton.LayoutParameters as RelativeLayout.LayoutParams);
				locationButtonLayoutParams.AddRule(LayoutRules.AlignParentBottom);
				locationButtonLayoutParams.AddRule(LayoutRules.AlignParentRight);
				locationButtonLayoutParams.AddRule(LayoutRules.AlignParentLeft, 0);
				locationButtonLayoutParams.AddRule(LayoutRules.AlignParentTop, 0);
				int margin = 10;
				locationButtonLayoutParams.SetMargins(margin, margin, margin, 20);
				locationButton.LayoutParameters = locationButtonLayoutParams;
			}
		}

		/// <summary>
		/// Targets the stored location when its latitude is above 0, otherwise the fallback
		/// coordinates; zoom 5 with no tilt or bearing. A stored location at latitude 0 or below
		/// counts as none here.
		/// </summary>
		private CameraPosition DefaultCameraPosition()
		{
			LatLng pos = new LatLng(defaultLat, defaultLong);
			if (this.SearchSettings().Location != null && this.SearchSettings().Location.Latitude > 0f)
			{
				pos = new LatLng(this.SearchSettings().Location.Latitude, this.SearchSettings().Location.Longitude);
			}
			return new CameraPosition(pos, 5f, 0f, 0f);
		}

		/// <summary>
		/// Puts the stored place name back and closes the field; the Done or Next action also calls
		/// it when no suggestion is available.
		/// </summary>
		public void SoftKeyBoardOnBackPressed()
		{
			restoreLocationSearchString();
		}

		/// <summary>
		/// Does nothing without a stored location; otherwise the camera is fitted to it.
		/// </summary>
		private void UpdateMapLocationFromSettings()
		{
			if (this.SearchSettings().Location == null)
			{
				return;
			}
			PerformUpdateFromSettings();
		}
		/// <summary>
		/// Fits the camera to a square around the stored location. The half-side in degrees is the
		/// search radius divided by 111 km per degree of latitude. Example: a radius of 100 km
		/// gives 0.9009 degrees, so latitude 50 spans 49.099 to 50.901 and longitude is widened by
		/// the same number of degrees. It returns false without moving when the map container has
		/// zero width.
		/// </summary>
		private bool PerformUpdateFromSettings()
		{
			if (MapContainer.Width == 0)
			{
				return false;
			}

			float kmPerDegreeLatitude = 111;
			float radius = this.SearchSettings().SearchRadius / kmPerDegreeLatitude;

			LatLng southwest = new LatLng(this.SearchSettings().Location.Latitude - radius, this.SearchSettings().Location.Longitude - radius);
			LatLng northeast = new LatLng(this.SearchSettings().Location.Latitude + radius, this.SearchSettings().Location.Longitude + radius);

			LatLngBounds bounds = new LatLngBounds(southwest, northeast);
			try
			{
				CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngBounds(bounds, MapContainer.Width, MapContainer.Height, 0);

				this.map.AnimateCamera(cameraUpdate);

				// The animated move will raise CameraChanged, and this flag makes that handler
				// skip it. Any exception from the bounds update is swallowed and the camera stays
				// where it was.
				dismissNextChange = true;
			}
			catch (Exception)
			{
			}

			return true;
		}

		/// <summary>
		/// Turns the visible latitude span into a search radius: span times 111 km, halved, and
		/// raised to at least 50 km. Example: a 2-degree span gives 222 km and a radius of 111; a
		/// 0.5-degree span gives 27.75 km, which becomes 50.
		/// </summary>
		private float RadiusForCurrentMap()
		{
			LatLngBounds bounds = this.map.Projection.VisibleRegion.LatLngBounds;
			double lat = Math.Abs(bounds.Northeast.Latitude - bounds.Southwest.Latitude);
			double result = lat * 111;

			result = result / 2;
			if (result < 50)
			{
				result = 50;
			}

			return (float)result;
		}

		/// <summary>
		/// Handles only the location request code and decides on the first result, which is the
		/// coarse permission as listed in PermissionsLocation. Granted turns on the my-location
		/// layer; refused shows a dialog with an OK button that closes it.
		/// </summary>
		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
		{
			if (requestCode == RequestLocationId)
			{
				if (grantResults[0] == Permission.Granted)
				{
					this.map.MyLocationEnabled = true;
				}
				else
				{
					AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
					AlertDialog dialog = alert.Create();
					dialog.SetTitle(this.Activity.Resources.GetString(Resource.String.locationPermissionDeniedHeader));
					dialog.SetMessage(this.Activity.Resources.GetString(Resource.String.locationPermissionDeniedMessage));
					dialog.SetButton("OK", (s, ev) =>
					{
						dialog.Dismiss();
					});
					dialog.Show();
				}
			}
		}

		/// <summary>
		/// Turns on the my-location layer at once when fine location is already granted. Otherwise
		/// it requests both permissions, and OnRequestPermissionsResult finishes the job.
		/// </summary>
		void GetLocationCompatAsync()
		{
			if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
			{
				this.map.MyLocationEnabled = true;
				return;
			}

			Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Android.Manifest.Permission.AccessFineLocation);

			RequestPermissions(PermissionsLocation, RequestLocationId);
		}

		/// <summary>
		/// Called from OnMapReady, so map is set in both branches.
		/// </summary>
		void CheckPermissions()
		{
			// Early API didn't require checking permissions
			if (Build.VERSION.SdkInt < BuildVersionCodes.M)
			{
				this.map.MyLocationEnabled = true;
				return;
			}

			// Check to see if we have location permission
			this.GetLocationCompatAsync();
		}

		/// <summary>
		/// Handles the my-location button. It expands the map if collapsed, clears the place text
		/// and the stored location and notifies. It then zooms to the last GPS fix at level 7 and
		/// shows the GPS hint. With no last GPS fix the camera does not move and the location stays
		/// cleared; otherwise the move reaches CameraChanged, which writes the new camera target
		/// back as the location.
		/// </summary>
		async Task GetLocation()
		{
			if (MapHolder.Visibility == ViewStates.Gone)
			{
				this.CollapseOrExpandMapView();
			}
			this.PlaceTextView.Text = "";
			this.SearchSettings().Location = null;
			this.NotifySettingsChanged();

			Android.Locations.LocationManager locationManager = (Android.Locations.LocationManager)Activity.GetSystemService(Context.LocationService);
			Android.Locations.Location location = locationManager.GetLastKnownLocation(Android.Locations.LocationManager.GpsProvider);
			if (location != null)
			{
				LatLng locationLatLng = new LatLng(location.Latitude, location.Longitude);
				try
				{
					CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(locationLatLng, 7);

					this.map.AnimateCamera(cameraUpdate);
					this.PlaceTextView.SetHint(Resource.String.mapSearchTextPlaceHolderGpsActivated);
				}
				catch (Exception ex)
				{
					Android.Util.Log.Info("Map Exception in camera update", ex.Message);
				}
			}
		}

		/// <summary>
		/// After a camera change that did not come from a pick, a visible place name no longer
		/// matches the map. The name and the stored location are then cleared. Example: pick a
		/// place (flag true), its own move keeps the name and sets the flag false, and the user's
		/// next drag clears it.
		/// </summary>
		private void handleUserMovedOrChosenFromList()
		{
			if (!isRealLocation)
			{
				if (this.PlaceTextView.Text != "")
				{
					this.SearchSettings().Location = null;
					this.NotifySettingsChanged();
					this.PlaceTextView.Text = "";
				}
			}
		}

		/// <summary>
		/// Runs for every camera change. First it handles a stale place name and marks the location
		/// as no longer picked. Changes flagged by dismissNextChange are then skipped once. Other
		/// changes update the hint, store the camera target and a radius derived from the visible
		/// span, clamp them, and notify.
		/// </summary>
		void CameraChanged(object sender, GoogleMap.CameraChangeEventArgs e)
		{
			handleUserMovedOrChosenFromList();
			isRealLocation = false;
			if (dismissNextChange)
			{
				dismissNextChange = false;
				return;
			}
			if (overrideHint)
			{
				this.PlaceTextView.SetHint(Resource.String.mapSearchTextPlaceHolderGpsActivated);
			}
			else
			{
				this.PlaceTextView.SetHint(Resource.String.mapSearchTextPlaceHolder);
				overrideHint = true;
			}

			float radius = this.RadiusForCurrentMap();

			if (this.SearchSettings().Location == null)
			{
				this.SearchSettings().Location = new Location();
			}
			// Stores the radius and camera target. If clamping changed anything, the camera is
			// fitted again to the clamped settings, which raises one more camera change that runs
			// through this handler again.
			this.SearchSettings().SearchRadius = (int)radius;
			this.SearchSettings().Location.Latitude = (float)this.map.CameraPosition.Target.Latitude;
			this.SearchSettings().Location.Longitude = (float)this.map.CameraPosition.Target.Longitude;

			bool constrained = this.ConstrainSearchSettings();
			if (constrained)
			{
				this.UpdateMapLocationFromSettings();
			}

			this.NotifySettingsChanged();
		}

		/// <summary>
		/// Caps the radius at 700 km and clamps the target into a fixed latitude and longitude box,
		/// returning true when any value changed. Example: latitude 56.0 becomes 55.3951 and the
		/// method returns true; a 300 km radius inside the box returns false.
		/// </summary>
		bool ConstrainSearchSettings()
		{
			bool result = false;
			float maxLat = 55.3951f; // Flensburg
			float minLat = 45.11666f; // Nizza
			float maxLong = 13.89054f; // Görlitz
			float minLong = 5.14488f; // Aachen

			if (this.SearchSettings().SearchRadius > 700)
			{
				this.SearchSettings().SearchRadius =700;
				result = true;
			}

			if (this.SearchSettings().Location.Latitude > maxLat)
			{
				this.SearchSettings().Location.Latitude = maxLat;
				result = true;
			}

			if (this.SearchSettings().Location.Latitude < minLat)
			{
				this.SearchSettings().Location.Latitude = minLat;
				result = true;
			}

			if (this.SearchSettings().Location.Longitude > maxLong)
			{
				this.SearchSettings().Location.Longitude = maxLong;
				result = true;
			}

			if (this.SearchSettings().Location.Longitude < minLong)
			{
				this.SearchSettings().Location.Longitude = minLong;
				result = true;
			}

			// Changes to settings will trigger another camera updated
			return result;
		}

		/// <summary>
		/// Closes the place field. Only when the stored location exists and the field's text no
		/// longer equals its name are the text and the location cleared; a field still showing the
		/// stored name is left as is.
		/// </summary>
		public void ClearSearch()
		{
			this.HideMapTextView();
			if (this.SearchSettings().Location != null && !this.PlaceTextView.Text.Equals(this.SearchSettings().Location.Name))
			{
				this.PlaceTextView.Text = "";
				this.clearLocation();
			}
		}

		/// <summary>
		/// Removes the location and resets overrideHint, so the next camera change shows the plain
		/// hint. It then animates back to the fallback coordinates at zoom 5 and notifies.
		/// </summary>
		private void clearLocation()
		{
			this.SearchSettings().Location = null;
			this.overrideHint = false;
			LatLng latlng = new LatLng(defaultLat, defaultLong);
			this.map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(latlng, 5));
			this.NotifySettingsChanged();
		}

		/// <summary>
		/// Handler for the clear button: unlike ClearSearch() it clears the text and the location
		/// whatever the field shows.
		/// </summary>
		public void ClearSearch(object sender, EventArgs e)
		{
			this.HideMapTextView();
			this.PlaceTextView.Text = "";
			this.clearLocation();
		}

		/// <summary>
		/// Closes the place field and empties its text without touching the stored location.
		/// </summary>
		private void HideTextViewEvent(object sender, EventArgs args)
		{
			this.HideMapTextView();
			this.PlaceTextView.Text = "";
		}

		/// <summary>
		/// Reads this.View, so it has to run from OnViewCreated or later. It sets clearMapButton
		/// and SearchButtonMap, which onResumeMap and HideMapTextView depend on.
		/// </summary>
		void SetupMapTextView()
		{
			this.clearMapButton = this.View.FindViewById<ImageButton>(Resource.Id.textInputClearButton);
			UIHelper.ExpandClickableArea(this.clearMapButton, 15);
			this.clearMapButton.Visibility = ViewStates.Gone;

			PlaceTextView.setCurrentFragment(this);
			this.PlaceTextView.EditorAction += (sender, e) =>
			{
				// Done or Next takes the first entry of the current suggestion list as the place
				// name and closes the field; with no suggestions it reverts to the stored name.
				if (e.ActionId == Android.Views.InputMethods.ImeAction.Done || e.ActionId == Android.Views.InputMethods.ImeAction.Next)
				{
					if (this.PlaceTextView.Adapter != null && this.PlaceTextView.Adapter.Count > 0 && this.PlaceTextView.Adapter.GetItem(0) != null)
					{
						if(this.SearchSettings().Location != null)
						{
							this.SearchSettings().Location.Name = this.PlaceTextView.Adapter.GetItem(0).ToString();
						}
						this.PlaceTextView.Text = this.PlaceTextView.Adapter.GetItem(0).ToString();
						this.PlaceTextView.DismissDropDown();
						this.HideMapTextView();
					}
					else
					{
						this.SoftKeyBoardOnBackPressed();
					}
				}
			};
			// Click and Touch both open or close the field. SearchFieldClicked detaches the Touch
			// handler on first use and losing focus attaches it again, so further touches toggle
			// nothing until focus leaves the field.
			PlaceTextView.Click += this.SearchFieldClicked;
			PlaceTextView.Touch += this.SearchFieldClicked;
			this.PlaceTextView.FocusChange += (sender, e) =>
			{
				if (!e.HasFocus)
				{
					this.PlaceTextView.Touch += this.SearchFieldClicked;
				}
			};

			this.LocationService = CysaDex.Core.Services.ServiceProvider.APILocationService();
			// The GPS hint is used for a stored location with an empty name and a radius other
			// than 100; picks from the place list set a radius of 100.
			if (this.SearchSettings().Location != null && this.SearchSettings().Location.Name == "" && this.SearchSettings().SearchRadius != 100)
			{
				this.PlaceTextView.SetHint(Resource.String.mapSearchTextPlaceHolderGpsActivated);
			}
			else
			{
				this.PlaceTextView.SetHint(Resource.String.mapSearchTextPlaceHolder);
			}

			this.SearchButtonMap = View.FindViewById<ImageButton>(Resource.Id.mapSearchButton);
			this.HideMapTextView();
		}

		/// <summary>
		/// Keeps at most five recent place names in a string set plus a newline-joined order
		/// string. The saved entry is moved to the end of the order. When the set reaches six, the
		/// first set entry missing from the order is dropped, or else the oldest ordered one.
		/// Example: order a,b,c,d,e plus f drops a, while saving c again only moves c to the end.
		/// Empty names are not stored.
		/// </summary>
		private void SetSharedPrefsForLocations(string location)
		{
			ISharedPreferences prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Activity);
			// Copies the stored set into a new HashSet, so additions and removals work on this
			// collection before it is written back.
			ICollection<string> locationPrefs = new HashSet<string>(prefs.GetStringSet("searchLocation", new List<string>()));
			if (!location.Equals(""))
			{
				// a string set keeps no order: the order of entry is kept beside it, oldest first
				List<string> order = prefs.GetString("searchLocationOrder", "").Split('\n').Where(l => locationPrefs.Contains(l) && !l.Equals(location)).ToList();
				order.Add(location);
				locationPrefs.Add(location);
				if (locationPrefs.Count == 6)
				{
					// Set entries absent from the order list come first in this sequence, so they
					// are dropped before the oldest ordered entry.
					string lastEntry = locationPrefs.Except(order).Concat(order).ElementAt(0);
					locationPrefs.Remove(lastEntry);
					order.Remove(lastEntry);
				}
				ISharedPreferencesEditor editor = prefs.Edit();
				editor.PutStringSet("searchLocation", locationPrefs);
				editor.PutString("searchLocationOrder", string.Join("\n", order));
				editor.Apply();
			}
		}

		/// <summary>
		/// Shows the stored place name, or an empty field when there is no location, then closes
		/// the field and its dropdown.
		/// </summary>
		public void restoreLocationSearchString()
		{
			if (this.SearchSettings().Location != null)
			{
				PlaceTextView.Text = this.SearchSettings().Location.Name;
			}
			else
			{
				PlaceTextView.Text = "";
			}
			this.HideMapTextView();
			this.PlaceTextView.DismissDropDown();
		}

		/// <summary>
		/// With the field open, the button reverts to the stored name. Otherwise, for text of three
		/// or more characters, it looks for a result in the last service reply whose name equals
		/// the text without its country suffix. The first match becomes the location with a 100 km
		/// radius and is saved in the history.
		/// </summary>
		private void SearchButtonMapClicked(object sender, EventArgs args)
		{
			if (this.searchViewMapExpanded)
			{
				restoreLocationSearchString();
			}
			else
			{
				if (!PlaceTextView.Text.Equals(""))
				{
					if (this.PlaceTextView.Text.Length >= 3 && this.LastRetrievedLocations != null)
					{
						foreach (CysaDex.Core.Services.APILocationServiceResultItem foundLocation in LastRetrievedLocations)
						{
							string cleanSearchString = PlaceTextView.Text;
							if (Regex.IsMatch(cleanSearchString, @"[(][A-Za-z]{2}[)]"))
							{
								// Cuts the last five characters, the length of a " (XX)" country
								// suffix like those built for the suggestion list, so "Lyon (FR)"
								// becomes "Lyon".
								cleanSearchString = cleanSearchString.Substring(0, cleanSearchString.Length - 5);
							}

							if (foundLocation.name == cleanSearchString)
							{
								Location searchSettingslocation = new Location();
								searchSettingslocation.Name = foundLocation.name;
								searchSettingslocation.Longitude = foundLocation.longitude;
								searchSettingslocation.Latitude = foundLocation.latitude;
								this.SearchSettings().Location = searchSettingslocation;
								this.isRealLocation = true;

								if (!foundLocation.country.Equals("DE"))
								{
									SetSharedPrefsForLocations(cleanSearchString + " (" + foundLocation.country + ")");
								}
								else
								{
									SetSharedPrefsForLocations(cleanSearchString);
								}

								// A place picked this way gets a 100 km radius, the value
								// SetupMapTextView treats as a list pick when choosing the hint.
								this.SearchSettings().SearchRadius = 100;
								this.NotifySettingsChanged();
								this.UpdateMapLocationFromSettings();
								this.HideMapTextView();
								return;
							}
						}
					}
					else if (this.LastRetrievedLocations == null)
					{
						LocationService.getLocations(PlaceTextView.Text, delegate (List<CysaDex.Core.Services.APILocationServiceResultItem> result)
						{
							if (result == null)
							{
								return;
							}
							LastRetrievedLocations = result;
						});
					}
				}
			}
		}

		/// <summary>
		/// Detaches its Touch subscription so further touches are ignored until the field loses
		/// focus, then opens the field if it is closed or closes it if it is open.
		/// </summary>
		private void SearchFieldClicked(object sender, EventArgs args)
		{
			PlaceTextView.Touch -= this.SearchFieldClicked;
			if (this.searchViewMapExpanded == false)
			{
				this.ShowMapTextView();
			}
			else
			{
				this.HideMapTextView();
			}
		}

		private void SearchMapOverlayClicked(object sender, EventArgs args)
		{
			this.HideMapTextView();
		}

		/// <summary>
		/// Closes the phrase field first, so the two inputs are not open together. It then focuses
		/// and enables the place field, shows the clear button and keyboard, hides the search
		/// button and offers the stored place history as suggestions.
		/// </summary>
		void ShowMapTextView()
		{
			this.HideSearchPhraseTextView();
			InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			PlaceTextView.RequestFocus();
			PlaceTextView.Enabled = true;
			clearMapButton.Visibility = ViewStates.Visible;
			this.searchViewMapExpanded = true;
			this.SearchButtonMap.Visibility = ViewStates.Gone;
			imm.ShowSoftInput(PlaceTextView, ShowFlags.Implicit);
			if (Resources.GetBoolean(Resource.Boolean.isTablet))
				HeaderLayout.Visibility = ViewStates.Visible;
			this.loadLocationHistory();
		}

		/// <summary>
		/// Shows the stored place history as suggestions; the set has no defined order, so the
		/// dropdown lists entries in whatever order the set returns them.
		/// </summary>
		void loadLocationHistory()
		{
			List<string> locationHistory = new List<string>();
			ISharedPreferences prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Activity);
			ICollection<string> locationPrefs = prefs.GetStringSet("searchLocation", new List<string>());
			locationHistory.AddRange(locationPrefs);
			Activity.RunOnUiThread(() =>
			{
				ArrayAdapter<string> suggestionAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.simple_dropdown_item_1line, locationHistory);
				PlaceTextView.Adapter = suggestionAdapter;
				PlaceTextView.ShowDropDown();
			});
		}

		/// <summary>
		/// Hides the clear button and the keyboard, marks the field closed and shows the search
		/// button and header again.
		/// </summary>
		public void HideMapTextView()
		{
			this.clearMapButton.Visibility = ViewStates.Gone;
			InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			imm.HideSoftInputFromWindow(View.WindowToken, HideSoftInputFlags.None);
			this.searchViewMapExpanded = false;
			this.SearchButtonMap.Visibility = ViewStates.Visible;
			HeaderLayout.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Debounced place search: the text is acted on only if its length is the same 500 ms after
		/// the edit. An empty field gets the plain hint. Three or more characters send a query
		/// without the country suffix. An empty open field shows the history again.
		/// </summary>
		private async void TextViewMapChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
		{
			TextView tb = (TextView)sender;
			int startLength = tb.Text.Length;
			// Only the length is compared, so an edit that keeps the same length within the 500 ms
			// also counts as settled.
			await Task.Delay(500);
			if (startLength == tb.Text.Length)
			{
				if (PlaceTextView.Text.Length == 0)
				{
					PlaceTextView.SetHint(Resource.String.mapSearchTextPlaceHolder);
				}

				if (PlaceTextView.Text.Length >= 3)
				{
					string currentSearchString = PlaceTextView.Text;
					if (Regex.IsMatch(currentSearchString, @"[(][A-Za-z]{2}[)]"))
					{
						currentSearchString = currentSearchString.Substring(0, currentSearchString.Length - 5);
					}
					// The reply callback may arrive after more typing, so it re-reads the current
					// field text for matching rather than using the text that was sent.
					LocationService.getLocations(currentSearchString, delegate (List<CysaDex.Core.Services.APILocationServiceResultItem> result)
					{
						if (result == null)
						{
							return;
						}

						LastRetrievedLocations = result;
						// An exact name match sets the location at once, records it in the history
						// and, on the UI thread, sets a 100 km radius, notifies, fits the map and
						// closes the field. No suggestion list is shown in that case.
						foreach (CysaDex.Core.Services.APILocationServiceResultItem foundLocation in LastRetrievedLocations)
						{
							currentSearchString = PlaceTextView.Text;
							if (Regex.IsMatch(currentSearchString, @"[(][A-Za-z]{2}[)]"))
							{
								currentSearchString= currentSearchString.Substring(0, currentSearchString.Length - 5);
							}

							if (foundLocation.name == currentSearchString)
							{
								Location location = new Location();
								location.Name = foundLocation.name;
								location.Longitude = foundLocation.longitude;
								location.Latitude = foundLocation.latitude;
								this.SearchSettings().Location = location;
								this.isRealLocation = true;
								if (!foundLocation.country.Equals("DE"))
								{
									SetSharedPrefsForLocations(currentSearchString + " (" + foundLocation.country + ")");
								}
								else
								{
									SetSharedPrefsForLocations(currentSearchString);
								}
								this.Activity.RunOnUiThread(() =>
								{
									this.SearchSettings().SearchRadius = 100;
									this.NotifySettingsChanged();
									this.UpdateMapLocationFromSettings();
									this.HideMapTextView();
								});
								return;
							}
						}
						// Without a match every result becomes a suggestion; results whose country
						// is not "DE" get the code in parentheses, so Lyon with FR shows as "Lyon
						// (FR)".
						List<string> textFields = new List<string>();
						foreach (CysaDex.Core.Services.APILocationServiceResultItem foundLocation in result)
						{
							if (!foundLocation.country.Equals("DE"))
							{
								textFields.Add(foundLocation.name + " (" + foundLocation.country + ")");
							}
							else
							{
								textFields.Add(foundLocation.name);
							}
						}

						Activity.RunOnUiThread(() =>
						{
							ArrayAdapter<string> suggestionAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.simple_dropdown_item_1line, textFields);
							PlaceTextView.Adapter = suggestionAdapter;
							PlaceTextView.ShowDropDown();
						});
					});
				}

				// With an empty field that is open (clear button visible), the stored history is
				// shown instead of service results.
				if (PlaceTextView.Text.Length == 0)
				{
					if (this.clearMapButton.Visibility == ViewStates.Visible)
					{
						this.loadLocationHistory();
					}
	
					return;
				}
			}
		}

		/// <summary>
		/// Switches suggestions off, detaches the text listener and drops the adapter, so no
		/// dropdown appears until AllowSuggestions runs again.
		/// </summary>
		void StopSuggestions()
		{
			this.allowSuggestions = false;
			searchPhraseAutoCompleteTextView.AfterTextChanged -= SearchPhraseTextViewChanged;
			searchPhraseAutoCompleteTextView.DismissDropDown();
			searchPhraseAutoCompleteTextView.Adapter = null;
			keywordSuggestionAdapter = null;
		}

		/// <summary>
		/// Debounced keyword lookup: after 500 ms with an unchanged length it asks for up to
		/// SUGGESTIONS_QTY keywords. The reply is dropped when suggestions are off. Otherwise it
		/// refills the shared list on the UI thread and opens the dropdown, unless the only
		/// suggestion equals the typed text exactly.
		/// </summary>
		private async void SearchPhraseTextViewChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
		{
			TextView tb = (TextView)sender;
			int startLength = tb.Text.Length;
			await Task.Delay(500);
			if (startLength == tb.Text.Length)
			{
				this.keywordService.getKeywords(searchPhraseAutoCompleteTextView.Text, SUGGESTIONS_QTY, delegate (List<string> result)
				{
					if (!this.allowSuggestions)
					{
						return;
					}
					Activity.RunOnUiThread(() =>
					{
						this.keywordsSuggestions.Clear();
						this.keywordsSuggestions.AddRange(result);
						keywordSuggestionAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.simple_dropdown_item_1line, this.keywordsSuggestions);
						if (keywordSuggestionAdapter.Count == 1)
						{
							if (this.searchPhraseAutoCompleteTextView.Text.Equals(keywordSuggestionAdapter.GetItem(0)))
							{
								return;
							}
						}
						searchPhraseAutoCompleteTextView.Adapter = keywordSuggestionAdapter;
						keywordSuggestionAdapter.NotifyDataSetChanged();
						searchPhraseAutoCompleteTextView.ShowDropDown();
					});

				});
			}
		}

		/// <summary>
		/// Toggles between restoring the saved phrase when the field is open and applying the typed
		/// phrase when it is closed.
		/// </summary>
		private void SearchPhraseButtonClicked(object sender, EventArgs args)
		{
			if (searchPhraseViewExpanded == true)
			{
				this.restoreSearchSettingPhrase();
			}
			else
			{
				this.updateSearchPhrase();
			}
		}

		/// <summary>
		/// Writes the field's text into the settings, records it in the phrase history and notifies
		/// listeners.
		/// </summary>
		public void updateSearchPhrase()
		{
			this.SearchSettings().SearchPhrase = searchPhraseAutoCompleteTextView.Text;
			SetSharedPrefsForSearchPhrase(searchPhraseAutoCompleteTextView.Text);
			NotifySettingsChanged();
		}

		/// <summary>
		/// Detaches the text listener while the saved phrase is written back, so setting the text
		/// does not start a keyword request, then attaches it again.
		/// </summary>
		public void restoreSearchSettingPhrase() {
			searchPhraseAutoCompleteTextView.AfterTextChanged -= SearchPhraseTextViewChanged;
			searchPhraseAutoCompleteTextView.Text = this.SearchSettings().SearchPhrase;
			searchPhraseAutoCompleteTextView.AfterTextChanged += SearchPhraseTextViewChanged;
			HideSearchPhraseTextView();
			searchPhraseAutoCompleteTextView.DismissDropDown();
		}

		/// <summary>
		/// Picking a suggestion commits the field text the same way as the Done action; once
		/// StopSuggestions has dropped the adapter, further picks are ignored.
		/// </summary>
		private void SearchPhraseListItemSelected(object sender, AdapterView.ItemClickEventArgs e)
		{
			if (keywordSuggestionAdapter != null)
			{
				SearchSettings().SearchPhrase = searchPhraseAutoCompleteTextView.Text;
				SetSharedPrefsForSearchPhrase(searchPhraseAutoCompleteTextView.Text);
				NotifySettingsChanged();
				HideSearchPhraseTextView();
				StopSuggestions();
			}
		}

		/// <summary>
		/// Turns suggestions on and attaches the text listener with a remove-then-add pair, so it
		/// is subscribed once.
		/// </summary>
		void AllowSuggestions()
		{
			this.allowSuggestions = true;
			searchPhraseAutoCompleteTextView.AfterTextChanged -= SearchPhraseTextViewChanged;
			searchPhraseAutoCompleteTextView.AfterTextChanged += SearchPhraseTextViewChanged;
		}

		/// <summary>
		/// Restarts the hint rotation at the first hint of the resource array.
		/// </summary>
		void GenerateHintList()
		{
			hintCounter = 0;
			hintList = new List<string>(Activity.Resources.GetStringArray(Resource.Array.list_of_hints));
		}

		/// <summary>
		/// Attaches the phrase field handlers with remove-then-add pairs, so repeated updateData
		/// calls leave one subscription each.
		/// </summary>
		void SetupSearchPhraseEvents()
		{
			searchPhraseAutoCompleteTextView.Click -= SearchPhraseViewClicked;
			searchPhraseAutoCompleteTextView.Click += SearchPhraseViewClicked;
			searchPhraseAutoCompleteTextView.ItemClick -= SearchPhraseListItemSelected;
			searchPhraseAutoCompleteTextView.ItemClick += SearchPhraseListItemSelected;
			searchPhraseAutoCompleteTextView.Touch -= SearchPhraseViewClicked;
			searchPhraseAutoCompleteTextView.Touch += SearchPhraseViewClicked;
			searchPhraseAutoCompleteTextView.FocusChange -= SearchPhraseFocusChanged;
			searchPhraseAutoCompleteTextView.FocusChange += SearchPhraseFocusChanged;
		}

		/// <summary>
		/// Attaches the Touch handler again once the field loses focus, undoing the detach done in
		/// SearchPhraseViewClicked.
		/// </summary>
		void SearchPhraseFocusChanged(object sender, View.FocusChangeEventArgs e)
		{
			if (!e.HasFocus)
			{
				searchPhraseAutoCompleteTextView.Touch += SearchPhraseViewClicked;
			}
		}

		/// <summary>
		/// Closes the phrase field: it hides the clear button and keyboard, shows the search button
		/// and puts the fixed hint back when the field is empty.
		/// </summary>
		void HideSearchPhraseTextView()
		{
			clearButtonPhrase.Visibility = ViewStates.Gone;
			InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			imm.HideSoftInputFromWindow(View.WindowToken, HideSoftInputFlags.None);
			searchPhraseViewExpanded = false;
			searchButtonPhrase.Visibility = ViewStates.Visible;
			if(searchPhraseAutoCompleteTextView.Text.Length==0)
			{
				searchPhraseAutoCompleteTextView.Hint = "Suchbegriff eingeben";
			}
			HeaderLayout.Visibility = ViewStates.Visible;
		}

		private void SearchPhraseOverlayClicked(object sender, EventArgs args)
		{
			HideSearchPhraseTextView();
		}

		/// <summary>
		/// Closes the place field first, then focuses the phrase field, shows the clear button and
		/// keyboard and hides the search button.
		/// </summary>
		void ShowSearchPhraseTextView()
		{
			this.HideMapTextView();
			InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			searchPhraseAutoCompleteTextView.RequestFocus();
			clearButtonPhrase.Visibility = ViewStates.Visible;
			searchPhraseViewExpanded = true;
			searchButtonPhrase.Visibility = ViewStates.Gone;
			imm.ShowSoftInput(searchPhraseAutoCompleteTextView, ShowFlags.Implicit);
			if (Resources.GetBoolean(Resource.Boolean.isTablet))
				HeaderLayout.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Opening the field enables suggestions and fills the dropdown from the stored phrase
		/// history, skipping it when the only entry equals the current text. Touch is detached
		/// first, so further touches toggle nothing until focus leaves the field.
		/// </summary>
		void SearchPhraseViewClicked(object sender, EventArgs args)
		{
			searchPhraseAutoCompleteTextView.Touch -= SearchPhraseViewClicked;
			if (searchPhraseViewExpanded == false)
			{
				this.AllowSuggestions();
				Activity.RunOnUiThread(() =>
				{
					this.keywordsSuggestions.Clear();
					ICollection<string> searchPhrases =Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Activity).GetStringSet("searchPhrases", new List<string>());
					this.keywordsSuggestions.AddRange(searchPhrases);
					keywordSuggestionAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.simple_dropdown_item_1line, this.keywordsSuggestions);
					if (keywordSuggestionAdapter.Count == 1)
					{
						if (this.searchPhraseAutoCompleteTextView.Text.Equals(keywordSuggestionAdapter.GetItem(0)))
						{
							return;
						}
					}
					searchPhraseAutoCompleteTextView.Adapter = keywordSuggestionAdapter;
                    searchPhraseAutoCompleteTextView.ShowDropDown();
				});
				this.ShowSearchPhraseTextView();
			}
			else
			{
				this.HideSearchPhraseTextView();
			}
		}

		/// <summary>
		/// Same capped history as SetSharedPrefsForLocations under the phrase keys: at most five
		/// phrases, the saved one moved to the end, the oldest or an unordered entry dropped when a
		/// sixth arrives, empty text ignored.
		/// </summary>
		private void SetSharedPrefsForSearchPhrase(string searchString)
		{
			ISharedPreferences prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Activity);
			ICollection<string> searchPrefs = new HashSet<string>(prefs.GetStringSet("searchPhrases", new List<string>()));
			if (!searchString.Equals(""))
			{
				// a string set keeps no order: the order of entry is kept beside it, oldest first
				List<string> order = prefs.GetString("searchPhrasesOrder", "").Split('\n').Where(p => searchPrefs.Contains(p) && !p.Equals(searchString)).ToList();
				order.Add(searchString);
				searchPrefs.Add(searchString);
				if (searchPrefs.Count == 6)
				{
					string lastEntry = searchPrefs.Except(order).Concat(order).ElementAt(0);
					searchPrefs.Remove(lastEntry);
					order.Remove(lastEntry);
				}
				ISharedPreferencesEditor editor = prefs.Edit();
				editor.PutStringSet("searchPhrases", searchPrefs);
				editor.PutString("searchPhrasesOrder", string.Join("\n", order));
				editor.Apply();
			}
		}

		/// <summary>
		/// Shows the hint at hintCounter and schedules itself again after 2 s. Example with three
		/// hints: it shows 0, 1, 2, and on the fourth run the counter is 3, so it is reset to 0 and
		/// the first hint shows again.
		/// </summary>
		void UpdateHintList()
		{
			if (hintCounter >= hintList.Count)
			{
				hintCounter = 0;
			}
			searchPhraseAutoCompleteTextView.Hint = hintList.ElementAt(hintCounter);
			hintListHandler.PostDelayed(UpdateHintList, 2000);
			hintCounter++;
		}

		/// <summary>
		/// The tapped view's parent is the row kept in departmentButtons. Its checkbox is flipped,
		/// the consistency check keeps at least one department checked, and the department settings
		/// are rebuilt.
		/// </summary>
		public void DepartmentButtonClicked(object sender, EventArgs e)
		{
			if (this.preventUpdates)
			{
				return;
			}
			var button = (sender as View).Parent as View;
			DepartmentButtonHolder holder = button.Tag as DepartmentButtonHolder;
			holder.checkBox.Checked = !holder.checkBox.Checked;
			int id = this.departmentButtons.IndexOf(button);
			CheckButtonConsistencyForDepartments(id);

			this.UpdateSearchSettingsFromDepartmentButtons();
		}

		/// <summary>
		/// Sets one sub-button to the given state, keeps at least one department checked and
		/// rebuilds the department settings.
		/// </summary>
		private void DepartmentSubButtonClicked(View view, bool select)
		{
			if (this.preventUpdates)
			{
				return;
			}

			DepartmentButtonHolder holder = view.Tag as DepartmentButtonHolder;
			holder.checkBox.Checked = select;

			int id = this.departmentButtons.IndexOf(view);
			CheckButtonConsistencyForDepartments(id);
			this.UpdateSearchSettingsFromDepartmentButtons();
		}

		/// <summary>
		/// Raises the guard, detaches the click handlers added in OnViewCreated and empties both
		/// button lists. The map fragment is removed unless the activity is finishing; a failing
		/// removal is only logged.
		/// </summary>
		public override void OnDestroyView()
		{
			base.OnDestroyView();
			this.preventUpdates = true;
			foreach (View v in Buttons)
			{
				SkillButtonHolder holder = v.Tag as SkillButtonHolder;
				holder.button.Click -= ButtonClicked;
			}
			Buttons.Clear();

			foreach (View v in departmentButtons)
			{
				DepartmentButtonHolder departmentHolder = v.Tag as DepartmentButtonHolder;
				departmentHolder.button.Click -= DepartmentButtonClicked;
			}
			departmentButtons.Clear();

			if (this.mapFrag != null)
			{
				CustomMapView fragment = this.FragmentManager.FindFragmentById<CustomMapView>(Resource.Id.MyMapView);
				if (fragment != null && this.Activity != null && !this.Activity.IsFinishing)
				{
					try
					{
						this.FragmentManager.BeginTransaction().Remove(fragment).CommitAllowingStateLoss();
					}
					catch (Exception ex)
					{
						System.Console.WriteLine(ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds options.Departments from the checked sub-buttons, pairing the i-th button with
		/// the i-th department of GetOrderedItems. It counts checked departments per category and
		/// redraws each overview checkbox. Technik, and Vertrieb in the ixrovex app, use the
		/// three-state rule; the other overview boxes count as selected only when exactly one of
		/// their departments is checked.
		/// </summary>
		private void UpdateSearchSettingsFromDepartmentButtons()
		{
			if (this.preventUpdates)
			{
				return;
			}
			this.preventUpdates = true;

			SearchSettings options = this.SearchSettings();
			List<Department> departments = JobDatabase.Database().DepartmentRepository.GetOrderedItems();
			int index = 0;

			options.Departments.Clear();
			int technikCounter = 0;
			int vertriebCounter = 0;
			int backOfficeCounter = 0;
			int personalCounter = 0;
			foreach (View v in this.departmentButtons)
			{
				DepartmentButtonHolder holder = v.Tag as DepartmentButtonHolder;
				if (holder.checkBox.Checked)
				{
					Department department = departments[index];
					if (department.Category == (int)DepartmentCategory.Vertrieb)
					{
						vertriebCounter++;
					}
					else if (department.Category == (int)DepartmentCategory.Personal)
					{
						personalCounter++;
					}
					else if (department.Category == (int)DepartmentCategory.Backoffice)
					{
						backOfficeCounter++;
					}
					else if (department.Category == (int)DepartmentCategory.Technik)
					{
						technikCounter++;
					}
					options.Departments.Add(department);
				}
				++index;
			}

			if(this.app == AppName.ixrovex)
			{
				this.handleSubDepartmentButtonClicked(this.distributionCheckBox, vertriebCounter, false);
			}
			else
			{
				if (vertriebCounter == 1)
				{
					this.distributionCheckBox.Checked = true;
					this.distributionCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxSelectedOverview));
				}
				else
				{
					this.distributionCheckBox.Checked = false;
					this.distributionCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxNeutralOverview));
				}
			}

			this.handleSubDepartmentButtonClicked(this.techniqueCheckBox, technikCounter, true);

			if (personalCounter == 1)
			{
				this.personalCheckBox.Checked = true;
				this.personalCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxSelectedOverview));
			}
			else
			{
				this.personalCheckBox.Checked = false;
				this.personalCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxNeutralOverview));
			}

			if (backOfficeCounter == 1)
			{
				this.backofficeCheckBox.Checked = true;
				this.backofficeCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxSelectedOverview));
			}
			else
			{
				this.backofficeCheckBox.Checked = false;
				this.backofficeCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxNeutralOverview));
			}

			NotifySettingsChanged();
			this.preventUpdates = false;
		}

		/// <summary>
		/// Three-state overview checkbox. With all of the group checked (8, or 7 for Technik in the
		/// mividor app) it shows selected; with none it shows neutral; anything in between shows
		/// half-selected and stays unchecked. Example in mividor: 7 Technik departments give
		/// selected and 3 give half-selected.
		/// </summary>
		private void handleSubDepartmentButtonClicked(CheckBox cb, int counter, bool isTechnique)
		{
			int totalValue = 8; // in iSK only
			if (this.app == AppName.mividor && isTechnique == true)
			{
				totalValue = 7;
			}
			if (counter == totalValue)
			{
				cb.Checked = true;
				cb.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxSelectedOverview));
			}
			else if (counter == 0)
			{
				cb.Checked = false;
				cb.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxNeutralOverview));
			}
			else
			{
				cb.Checked = false;
				cb.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxHalveSelectedOverview));
			}
		}

		/// <summary>
		/// Called from OnViewCreated; OnDestroyView removes the same handlers.
		/// </summary>
		private void initDepartmentButtons()
		{
			foreach (View v in departmentButtons)
			{
				DepartmentButtonHolder holder = v.Tag as DepartmentButtonHolder;
				holder.button.Click += DepartmentButtonClicked;
			}
		}

		/// <summary>
		/// Called from OnViewCreated; OnDestroyView removes the same handlers.
		/// </summary>
		private void initButtons()
		{
			foreach (View v in Buttons)
			{
				SkillButtonHolder holder = v.Tag as SkillButtonHolder;
				holder.button.Click += ButtonClicked;
			}
		}

		/// <summary>
		/// The tapped view's parent is the row kept in Buttons. Its checkbox is flipped, the
		/// consistency check keeps at least one skill level checked, and the target groups are
		/// rebuilt.
		/// </summary>
		public void ButtonClicked(object sender, EventArgs e)
		{
			if (this.preventUpdates)
			{
				return;
			}
			var button = (sender as View).Parent as View;
			SkillButtonHolder holder = button.Tag as SkillButtonHolder;
			holder.checkBox.Checked = !holder.checkBox.Checked;
			int id = this.Buttons.IndexOf(button);
			CheckButtonConsistency(id);

			this.UpdateSearchSettings();
		}

		public void OnScrollChanged(EndlessScroll scrollView, int l, int t, int oldl, int oldt)
		{
			this.handleFavButtonVisibility();
		}
		/// <summary>
		/// Shows the floating favorites button only while the action-bar favorites icon is not
		/// visible inside the scroll view's bounds.
		/// </summary>
		private void handleFavButtonVisibility()
		{
			Rect scrollBounds = new Rect();
			scrollBar.GetHitRect(scrollBounds);
			if (favIcon.GetLocalVisibleRect(scrollBounds))
			{
				FavoritesButton.Visibility = ViewStates.Gone;
			}
			else
			{
				FavoritesButton.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Keeps at least one skill level checked: if the tap left none checked, the tapped button
		/// is checked again. Example: unchecking the only checked button re-checks it, so the
		/// settings keep that one target group.
		/// </summary>
		private void CheckButtonConsistency(int lastButtonTapped)
		{
			if (this.preventUpdates)
			{
				return;
			}
			this.preventUpdates = true;

			int selected = 0;
			foreach (View v in Buttons)
			{
				SkillButtonHolder holder = v.Tag as SkillButtonHolder;
				if (holder.checkBox.Checked)
				{
					++selected;
				}
			}
			if (selected == 0)
			{
				SkillButtonHolder holder = Buttons[lastButtonTapped].Tag as SkillButtonHolder;
				holder.checkBox.Checked = true;
			}
			this.preventUpdates = false;
		}

		/// <summary>
		/// Same rule for departments: when the last tapped sub-button left none checked, it is
		/// checked again.
		/// </summary>
		private void CheckButtonConsistencyForDepartments(int lastButtonTapped)
		{
			if (this.preventUpdates)
			{
				return;
			}
			this.preventUpdates = true;

			int selected = 0;
			foreach (View v in this.departmentButtons)
			{
				DepartmentButtonHolder holder = v.Tag as DepartmentButtonHolder;
				if (holder.checkBox.Checked)
				{
					++selected;
				}
			}
			if (selected == 0)
			{
				DepartmentButtonHolder holder = this.departmentButtons[lastButtonTapped].Tag as DepartmentButtonHolder;
				holder.checkBox.Checked = true;
			}
			this.preventUpdates = false;
		}

		/// <summary>
		/// Wires the skill and department button clicks and sets up the place field, all before the
		/// first OnResume.
		/// </summary>
		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			initButtons();
			initDepartmentButtons();
			SetupMapTextView();
		}

		/// <summary>
		/// Reloads everything from the settings each time the fragment comes back to the
		/// foreground.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
			this.updateData();
		}

		/// <summary>
		/// Undoes what updateData and onResumeMap attached: the phrase field handlers, the hint
		/// timer and the map search handlers, and pauses the map fragment. The handler is dropped
		/// so the next updateData starts a new rotation.
		/// </summary>
		public override void OnPause()
		{
			base.OnPause();
			this.searchPhraseAutoCompleteTextView.Click -= this.SearchPhraseViewClicked;
			this.searchPhraseAutoCompleteTextView.Touch -= this.SearchPhraseViewClicked;
			this.searchPhraseAutoCompleteTextView.ItemClick -= this.SearchPhraseListItemSelected;
			this.searchPhraseAutoCompleteTextView.AfterTextChanged -= SearchPhraseTextViewChanged;
			try
			{
				this.hintListHandler.RemoveCallbacksAndMessages(null);
				this.hintListHandler = null;
			}
			catch (Exception e)
			{
				Android.Util.Log.Error("HandlerException", e.Message);
			}

			if (this.mapFrag != null)
			{
				this.mapFrag.OnPause();
			}

			this.PlaceTextView.AfterTextChanged -= TextViewMapChanged;
			this.clearMapButton.Click -= ClearSearch;
			this.SearchButtonMap.Click -= SearchButtonMapClicked;
			this.searchViewContainer.Click -= SearchFieldClicked;

		}

		/// <summary>
		/// Maps a target group's remote id to a position in Buttons: 8 to 0, 7 to 1, 5 to 3, and
		/// any other id to 2. Example: a stored target group with remote id 6 checks Buttons[2].
		/// </summary>
		private int GetButtonIndexFromRemoteId(int RemoteId)
		{
			if (RemoteId == 7)
			{
				return 1;
			}
			if (RemoteId == 8)
			{
				return 0;
			}
			if (RemoteId == 5)
			{
				return 3;
			}
            return 2;
		}

		/// <summary>
		/// Sends the settings to the remote notification profile, stores them as the notification
		/// settings and marks remote notifications enabled.
		/// </summary>
		protected void ActivateNotification(SearchSettings newNotificationSearchSettings)
		{
			GCMHelper.GetInstance(Activity.ApplicationContext).UpdateRemoteProfile(newNotificationSearchSettings, null);

			Settings.Instance(Activity.ApplicationContext).SaveNotificationSearchSettings(newNotificationSearchSettings);

			Settings.Instance(Activity.ApplicationContext).SetRemoteNotificationsEnabled(true);
		}

		/// <summary>
		/// One-shot handler: it unsubscribes itself on the first reply. With an OK status it shows
		/// the number of results; otherwise it shows the last good count again, 0 if none has
		/// arrived yet.
		/// </summary>
		public void NotificationNumberRequestCompleted(object o, EventArgs args)
		{
			NotificationNumberEventArgs eventArgs = (NotificationNumberEventArgs)args;
			ManagerProvider.JobManager().NotificationNumberRequestCompleted -= NotificationNumberRequestCompleted;
			if (eventArgs.status == CysaDex.Core.Services.APIJobServiceResultStatus.OK)
			{
				notificationNumber = eventArgs.results.Count;
				setCurrentAmountOfNewJobs(notificationNumber);
			}
			else
			{
				setCurrentAmountOfNewJobs(notificationNumber);
			}
		}

		/// <summary>
		/// Refreshes the screen from stored state. It sets the favorites count text, loads the
		/// skill and department buttons, resets the phrase field, starts the hint rotation and
		/// resumes the map. When notifications are on, it also starts a request for the number of
		/// new jobs.
		/// </summary>
		public void updateData()
		{
			IReadOnlyCollection<Job> favorites = ManagerProvider.JobManager().GetOrderedFavorites();
			if (favorites.Count == 0)
			{
				// Three wordings: none, one, or the count followed by the plural text, e.g. "3 "
				// plus the plural string.
				FavButton.Text = Resources.GetString(Resource.String.favButtonNothingFavorite);
			}
			else if (favorites.Count == 1)
			{
				FavButton.Text = favorites.Count + " " + Resources.GetString(Resource.String.favButtonOneFavorite);
			}
			else
			{
				FavButton.Text = favorites.Count + " " + Resources.GetString(Resource.String.favButtonSeveralFavorites);
			}
			numberFavsTextViewActionBar.Text = favorites.Count.ToString();
			numberFavsTextView.Text = favorites.Count.ToString();

			// Clears the guard left from OnCreateView or a previous pass; the two fill methods
			// below raise it again while they work.
			this.preventUpdates = false;
			this.UpdateFromSearchSettings();
			this.PrefillDepartmentButtonsFromSearchSettings();

			SetupSearchPhraseEvents();
			HideSearchPhraseTextView();
			searchPhraseAutoCompleteTextView.Text = SearchSettings().SearchPhrase;
			this.allowSuggestions = false;
			searchPhraseAutoCompleteTextView.DismissDropDown();

			// A rotation is started only when no handler exists; OnPause drops it, so each resume
			// starts one rotation that first fires after 5 s and then every 2 s.
			if (hintListHandler == null)
			{
				hintListHandler = new Handler();
				hintListHandler.PostDelayed(UpdateHintList, 5000);
			}

			onResumeMap();

			if (notificationCheckBox.Checked)
			{
				notificationStateTextView.Text = Activity.Resources.GetString(Resource.String.notificationStateTextActivated);
				dividerView.Visibility = ViewStates.Visible;
				NotificationExplanationTextView.Visibility = ViewStates.Visible;
				newJobsFoundLayout.Visibility = ViewStates.Visible;
				notificationsActivatedTextView.Visibility = ViewStates.Gone;
				notificationsTextHolder.Visibility = ViewStates.Visible;
				imageViewIndicatorNotifications.Visibility = ViewStates.Visible;
				// The handler is attached before the request is started, and it detaches itself
				// when the reply comes.
				ManagerProvider.JobManager().NotificationNumberRequestCompleted += NotificationNumberRequestCompleted;
				ManagerProvider.JobManager().LoadNewJobsNumber();
			}
			else
			{
				notificationStateTextView.Text = Activity.Resources.GetString(Resource.String.notificationStateTextDeactivated);
				newJobsFoundLayout.Visibility = ViewStates.Gone;
				dividerView.Visibility = ViewStates.Gone;
				NotificationExplanationTextView.Visibility = ViewStates.Gone;
			}

		}

		/// <summary>
		/// Stores the count and updates the text on the UI thread: zero uses the no-jobs text and
		/// hides the indicator, one uses the single-job text, and larger counts replace "XXX" in
		/// the plural text, so 3 turns "XXX" into "3".
		/// </summary>
		private void setCurrentAmountOfNewJobs(int amountNewJobs)
		{
			this.amountNewJobs = amountNewJobs;
			Activity.RunOnUiThread(() =>
			{
				if (amountNewJobs == 0)
				{
					newJobsTextView.Text = Resources.GetString(Resource.String.notificationNumberNoJobsText);
					imageViewIndicatorNotifications.Visibility = ViewStates.Gone;
				}
				else if (amountNewJobs == 1)
				{
					string newText = Resources.GetString(Resource.String.notificationNumberOneJobText);
					newJobsTextView.Text = newText;
				}
				else
				{
					string newText = Resources.GetString(Resource.String.notificationNumberJobsText);
					newText = newText.Replace("XXX", amountNewJobs.ToString());
					newJobsTextView.Text = newText;
				}

			});

		}


		/// <summary>
		/// Unchecks every department, then checks button Weight-1 for each stored department, so
		/// weights must be 1-based positions in departmentButtons. Overview checkboxes follow the
		/// same rules as UpdateSearchSettingsFromDepartmentButtons. When exactly 11 departments are
		/// stored, every sub-button is checked.
		/// </summary>
		private void PrefillDepartmentButtonsFromSearchSettings()
		{
			if (this.preventUpdates)
			{
				return;
			}
			this.preventUpdates = true;
			SearchSettings options = this.SearchSettings();

			bool beSelected = false;
			int technikCounter = 0;
			int vertriebCounter = 0;
			int personalCounter = 0;
			int backOfficeCounter = 0;
			foreach (View v in departmentButtons)
			{
				DepartmentButtonHolder holder = v.Tag as DepartmentButtonHolder;
				holder.checkBox.Checked = beSelected;
			}

			foreach (Department department in options.Departments)
			{
				DepartmentButtonHolder holder = departmentButtons[department.Weight - 1].Tag as DepartmentButtonHolder;
				holder.checkBox.Checked = true;

				if (department.Category == (int)DepartmentCategory.Vertrieb)
				{
					vertriebCounter++;
				}
				else if (department.Category == (int)DepartmentCategory.Personal)
				{
					personalCounter++;
				}
				else if (department.Category == (int)DepartmentCategory.Backoffice)
				{
					backOfficeCounter++;
				}
				else if (department.Category == (int)DepartmentCategory.Technik)
				{
					technikCounter++;
				}
			}

			if (this.app == AppName.ixrovex)
			{
				handleSubDepartmentButtonClicked(this.distributionCheckBox, vertriebCounter, false);
			}
			else
			{
                if (vertriebCounter == 1)
				{
					this.distributionCheckBox.Checked = true;
					this.distributionCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxSelectedOverview));
				}
				else
				{
					this.distributionCheckBox.Checked = false;
					this.distributionCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxNeutralOverview));
				}
			}
			this.handleSubDepartmentButtonClicked(this.techniqueCheckBox, technikCounter, true);

			if (personalCounter == 1)
			{
				this.personalCheckBox.Checked = true;
				this.personalCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxSelectedOverview));
			}
			else
			{
				this.personalCheckBox.Checked = false;
				this.personalCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxNeutralOverview));
			}

			if (backOfficeCounter == 1)
			{
				this.backofficeCheckBox.Checked = true;
				this.backofficeCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxSelectedOverview));
			}
			else
			{
				this.backofficeCheckBox.Checked = false;
				this.backofficeCheckBox.SetButtonDrawable(Resources.GetDrawable(Resource.Drawable.CheckboxNeutralOverview));
			}

            if (options.Departments.Count == 11)
            {
                foreach (View v in departmentButtons)
                {
                    DepartmentButtonHolder holder = v.Tag as DepartmentButtonHolder;
                    holder.checkBox.Checked = true;
                }
            }
            this.preventUpdates = false;
		}

		/// <summary>
		/// Unchecks every skill button, then checks the one given by GetButtonIndexFromRemoteId for
		/// each stored target group. With exactly four stored groups, all buttons are checked.
		/// </summary>
		private void UpdateFromSearchSettings()
		{
			if (this.preventUpdates)
			{
				return;
			}
			this.preventUpdates = true;

			SearchSettings options = this.SearchSettings();

			bool beSelected = false;
			foreach (View v in Buttons)
			{
				SkillButtonHolder holder = v.Tag as SkillButtonHolder;
				holder.checkBox.Checked = beSelected;
			}
			foreach (TargetGroup targetGroup in options.TargetGroups)
			{
				SkillButtonHolder holder = Buttons[GetButtonIndexFromRemoteId(targetGroup.RemoteID)].Tag as SkillButtonHolder;
				holder.checkBox.Checked = true;
			}

			if (options.TargetGroups.Count == 4)
			{
				foreach (View v in Buttons)
				{
					SkillButtonHolder holder = v.Tag as SkillButtonHolder;
					holder.checkBox.Checked = true;
				}
			}

			this.preventUpdates = false;
		}

		/// <summary>
		/// Rebuilds options.TargetGroups from the checked skill buttons, pairing the i-th button
		/// with the i-th entry of the ordered repository list. It notifies listeners while still
		/// inside the guard.
		/// </summary>
		private void UpdateSearchSettings()
		{
			if (this.preventUpdates)
			{
				return;
			}
			this.preventUpdates = true;

			SearchSettings options = this.SearchSettings();
			List<TargetGroup> targetGroups = JobDatabase.Database().TargetGroupRepository.GetOrderedItems();
			options.TargetGroups.Clear();
			int index = 0;
			foreach (View v in Buttons)
			{
				SkillButtonHolder holder = v.Tag as SkillButtonHolder;
				if (holder.checkBox.Checked)
				{
					TargetGroup targetGroup = targetGroups[index];
					options.TargetGroups.Add(targetGroup);
				}
				++index;
			}

			this.NotifySettingsChanged();
			this.preventUpdates = false;
		}

		/// <summary>
		/// Identifier 1 reported to the base fragment for this screen.
		/// </summary>
		public override int GetFragmentId()
		{
			return 1;
		}

		/// <summary>
		/// Reports to the base fragment that this screen uses popups.
		/// </summary>
		public override bool UsesPopups()
		{
			return true;
		}
	}
}
