using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Json;
using System.Linq;
using Android.Content;
using Android.Widget;
using Xunit;

namespace AppTests
{
    // J2 skill levels, J3 departments, J4 search phrase, J5 place, J7 delete search settings; the rules they rest on
    public class SearchMaskTests
    {
        [Fact]
        public void TheSkillButtonsSetTheTargetGroupsKeepOneAndReloadTheCountASecondLater()
        {
            using var phone = new Phone();
            var host = phone.Start();
            // Waiting for the startup count request first keeps it out of the timing and out of
            // the count below.
            phone.Until(() => phone.Requests("GET /search") == 1);
            var clock = Stopwatch.StartNew();
            // Tapping all four skill buttons unchecks the first three; the fourth stays checked
            // because one target group must always remain.
            for (int i = 0; i < 4; i++)
                host.Tap($"departmentButton[{i}]");
            Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(0, 4).Select(i => phone.Checked($"departmentCheckbox[{i}]")));
            phone.Until(() => phone.Requests("GET /search") == 2);
            // The four taps lead to only one reload, sent about a second after them; 950 ms allows
            // for timer slack and 3000 ms bounds a slow run.
            Assert.InRange(clock.ElapsedMilliseconds, 950, 3000);
            // The reload's query names only the one target group that is left.
            Assert.Equal(1, phone.Requests("GET /search?q=&target=5&"));
            Assert.Equal(new[] { "Berufseinsteiger" }, Names(phone.SavedSettings()["TargetGroups"]));
            host.Tap("departmentButton[0]");
            // Checking button 0 again puts its group in front, both in the query and in the saved
            // TargetGroups.
            phone.Until(() => phone.Requests("GET /search?q=&target=8,5&") == 1);
            Assert.Equal(new[] { "Senior Professional", "Berufseinsteiger" }, Names(phone.SavedSettings()["TargetGroups"]));
        }

        [Fact]
        public void TheDepartmentGroupsExpandToggleAndShowAllSomeOrNone()
        {
            using var phone = new Phone();
            var host = phone.Start();
            Assert.False(phone.Shown("department_subviews_container"));
            // Tapping a group label expands its container, which holds 7 departments.
            host.Tap("departmentButtonLabel[4]");
            Assert.True(phone.Shown("department_subviews_container"));
            Assert.Equal(7, ((Android.Views.ViewGroup)host.FindView("department_subviews_container")).ChildCount);
            // Tapping the overview box of a full group clears all its departments (indexes 4 to
            // 10) and shows the neutral look.
            host.Tap("searchDepartmentSuperCheckBox[0]");
            Assert.Equal("CheckboxNeutralOverview", Look(phone, 0));
            Assert.DoesNotContain(Enumerable.Range(4, 7), i => phone.Checked($"departmentCheckbox[{i}]"));
            host.Tap("departmentButton[5]");
            // With one of the group's departments checked, the overview shows the half-selected
            // look.
            Assert.Equal("CheckboxHalveSelectedOverview", Look(phone, 0));
            Change(phone, () => host.Tap("searchDepartmentSuperCheckBox[1]"));
            Assert.Equal("CheckboxNeutralOverview", Look(phone, 1));
            // Clearing group 1 leaves three departments saved.
            Assert.Equal(new[] { "Antrieb", "Personal", "Backoffice" }, Names(phone.SavedSettings()["Departments"]));
            Change(phone, () => host.Tap("searchDepartmentSuperCheckBox[0]"));
            Assert.Equal("CheckboxSelectedOverview", Look(phone, 0));
            Assert.All(Enumerable.Range(4, 7), i => Assert.True(phone.Checked($"departmentCheckbox[{i}]")));
            // Selecting the whole group again raises the saved departments to 9, with all seven of
            // the group included.
            Assert.Equal(9, phone.SavedSettings()["Departments"].Count);
            host.Tap("departmentButtonLabel[4]");
            Assert.False(phone.Shown("department_subviews_container"));
        }

        [Fact]
        public void OneDepartmentStaysSelectedAndTheGroupsShowTheirStateAgainAfterARestart()
        {
            using var phone = new Phone();
            var host = phone.Start();
            // Each overview tap clears a group; the last one stays selected because one department
            // must always remain.
            for (int n = 0; n < 4; n++)
                host.Tap($"searchDepartmentSuperCheckBox[{n}]");
            Assert.Equal("CheckboxSelectedOverview", Look(phone, 3));
            Assert.True(phone.Checked("searchDepartmentSuperCheckBox[3]"));
            host.Tap("departmentButtonLabel[4]");
            Change(phone, () => host.Tap("departmentButton[5]"));
            // Checking one department inside group 0 gives exactly two saved departments.
            Assert.Equal(new[] { "Antrieb", "Backoffice" }, Names(phone.SavedSettings()["Departments"]));
            // Restarting must restore each group's look from the saved settings: half, none, none,
            // full.
            phone.Start();
            Assert.Equal(new[] { "CheckboxHalveSelectedOverview", "CheckboxNeutralOverview", "CheckboxNeutralOverview", "CheckboxSelectedOverview" },
                Enumerable.Range(0, 4).Select(n => Look(phone, n)));
            Assert.True(phone.Checked("departmentCheckbox[5]"));
        }

        [Fact]
        public void ThePhraseFieldSuggestsKeywordsDoneOrSearchSetsThePhraseTheLastFiveAreRememberedAndClearEmptiesIt()
        {
            using var phone = new Phone();
            var host = phone.Start();
            host.Tap("searchPhraseTextView");
            host.TypeText("searchPhraseTextView", "Ing");
            phone.Until(() => Suggestions(phone, "searchPhraseTextView") == "Ingenieur");
            // Typing sends exactly one keyword request for the typed text, and its answer fills
            // the dropdown.
            Assert.Equal(1, phone.Requests("GET /keywords?q=Ing&"));
            // Done searches for the typed text as it stands, "Ing", not the suggestion.
            Change(phone, () => host.PressDone("searchPhraseTextView"));
            Assert.Equal(1, phone.Requests("GET /search?q=Ing&"));
            Assert.Equal("Ing", (string)phone.SavedSettings()["SearchPhrase"]);
            Assert.Equal(new[] { "Ing" }, Remembered(phone, "searchPhrases"));
            host.Tap("searchPhraseTextView");
            host.TypeText("searchPhraseTextView", "Vertrieb");
            host.Tap("searchPhraseTextView");
            // The search button sets the phrase in the same way as Done.
            Change(phone, () => host.Tap("searchPhraseButton"));
            Assert.Equal("Vertrieb", (string)phone.SavedSettings()["SearchPhrase"]);
            var phrases = new[] { "Vertrieb", "Recruiter", "Software", "Elektronik", "Trainee" };
            foreach (var phrase in phrases.Skip(1))
            {
                host.Tap("searchPhraseTextView");
                host.TypeText("searchPhraseTextView", phrase);
                host.PressDone("searchPhraseTextView");
            }
            // Six phrases were used, but only the last five are remembered, so "Ing" has dropped
            // out; a string set has no order, so both sides are sorted.
            Assert.Equal(phrases.OrderBy(p => p), Remembered(phone, "searchPhrases").OrderBy(p => p));
            host.Tap("searchPhraseTextView");
            // Clearing empties the field and the saved phrase, which also triggers a reload.
            Change(phone, () => host.Tap("searchPhraseButtonClear"));
            Assert.Equal("", phone.Text("searchPhraseTextView"));
            Assert.Equal("", (string)phone.SavedSettings()["SearchPhrase"]);
        }

        [Fact]
        public void ThePlaceComesFromACityTheMapOrTheGpsAndClearResetsTheMap()
        {
            using var phone = new Phone();
            var host = phone.Start();
            host.Tap("searchviewText");
            host.TypeText("searchviewText", "Mün");
            phone.Until(() => Suggestions(phone, "searchviewText") == "München");
            // Picking the city stores its name and coordinates, sets the radius to 100 and adds
            // the city to the remembered places.
            Change(phone, () => host.PickItem("searchviewText", 0));
            Assert.Equal("München", (string)Place(phone)["Name"]);
            Assert.True(Near(Place(phone), 48.1372, 11.5756));
            Assert.Equal(100, (int)phone.SavedSettings()["SearchRadius"]);
            Assert.Contains("München", Remembered(phone, "searchLocation"));
            // Dragging the map takes the map's center as the place with an empty name, and the
            // zoom sets a radius between 200 and 300.
            Change(phone, () => host.DragMap(52.52, 13.40, 7));
            Assert.True(Near(Place(phone), 52.52, 13.40));
            Assert.Equal("", (string)Place(phone)["Name"]);
            Assert.InRange((int)phone.SavedSettings()["SearchRadius"], 200, 300);
            host.Tap("searchviewText");
            Change(phone, () => host.Tap("textInputClearButton"));
            Assert.Equal("", phone.Text("searchviewText"));
            // Clearing the place field moves the place back to this fixed point.
            Assert.True(Near(Place(phone), 50.1106, 10.2173));
            host.SetGps(48.40, 10.90);
            // After the GPS position is set, tapping the view with id "2" takes the place from
            // GPS.
            Change(phone, () => host.Tap("2"));
            Assert.True(Near(Place(phone), 48.40, 10.90));
        }

        [Fact]
        public void TheMapKeepsThePlaceInsideGermanyAndTheRadiusBetween50And700Km()
        {
            using var phone = new Phone();
            var host = phone.Start();
            Change(phone, () => host.DragMap(60.0, 25.0, 4));
            // Dragged far outside the bounds at zoom 4, the place is clamped to this corner and
            // the radius to its maximum of 700.
            Assert.True(Near(Place(phone), 55.3951, 13.89054));
            Assert.Equal(700, (int)phone.SavedSettings()["SearchRadius"]);
            Change(phone, () => host.DragMap(40.0, 0.0, 14));
            // Dragged outside on the other side at zoom 14, the place is clamped to the opposite
            // corner and the radius to its minimum of 50.
            Assert.True(Near(Place(phone), 45.11666, 5.14488));
            Assert.Equal(50, (int)phone.SavedSettings()["SearchRadius"]);
        }

        [Fact]
        public void DeletingTheSearchSettingsAfterConfirmingRestoresTheDefaultsAndKeepsTheSentence()
        {
            using var phone = new Phone();
            var host = phone.Start();
            Change(phone, () => { host.Tap("departmentButton[0]"); host.DragMap(52.52, 13.40, 7); });
            host.Tap("JobsButtonLayout");
            // Opening the results publishes the sentence with the three target groups left after
            // button 0 was unchecked.
            phone.Until(() => ((string)phone.SavedSettings()["FormattedSearchSentence"]).Contains("3 Zielgruppen"));
            host.Back();
            // after coming back the phrase field's hints rotate again
            string hint = ((TextView)host.FindView("searchPhraseTextView")).Hint;
            // The hint read before is compared with later ones until a different hint shows,
            // proving the rotation restarted.
            phone.Until(() => ((TextView)host.FindView("searchPhraseTextView")).Hint != hint);
            // after coming back one tap opens the phrase field, also after it lost its focus
            host.Tap("searchPhraseTextView");
            host.Tap("searchviewText");
            host.Tap("searchPhraseTextView");
            // The clear button only shows when the phrase field is open.
            Assert.True(phone.Shown("searchPhraseButtonClear"));
            host.Tap("delete_button_clear");
            Assert.Equal("Suche zurücksetzen", host.Dialogs.Last().Title);
            host.PressDialogButton(DialogButtonType.Positive);
            // Reset goes back to the default query with all four target groups; the count is 2
            // because the startup search used the same query.
            phone.Until(() => phone.Requests("GET /search?q=&target=8,7,6,5&") == 2);
            var settings = phone.SavedSettings();
            // Reset restores 4 target groups, 10 departments, no place, an empty phrase and a
            // radius of 100, but the published sentence stays as it was.
            Assert.Equal((4, 10), (settings["TargetGroups"].Count, settings["Departments"].Count));
            Assert.False(settings.ContainsKey("Location"));
            Assert.Equal(("", 100), ((string)settings["SearchPhrase"], (int)settings["SearchRadius"]));
            Assert.Contains("3 Zielgruppen", (string)settings["FormattedSearchSentence"]);
            Assert.True(phone.Checked("departmentCheckbox[0]"));
            host.Tap("searchViewContainer");
            // Tapping the place container opens the place field, shown by its clear button.
            Assert.True(phone.Shown("textInputClearButton"));
        }

        // Makes a change and waits for the job count's reload (a new GET /search), which comes after the settings are saved
        static void Change(Phone phone, Action change)
        {
            // Waiting for at least one search keeps the startup count load from being taken as the
            // reload caused by the change.
            phone.Until(() => phone.Requests("GET /search") > 0);
            int searches = phone.Requests("GET /search");
            change();
            phone.Until(() => phone.Requests("GET /search") > searches);
        }

        /// <summary>
        /// Each list entry is saved as a JSON string that holds an object, so every entry is parsed
        /// again to read its Name.
        /// </summary>
        static string[] Names(JsonValue list) => list.Cast<JsonValue>().Select(v => (string)JsonValue.Parse((string)v)["Name"]).ToArray();

        /// <summary>
        /// The drawable's string names the checkbox's look; a checkbox without a drawable gives
        /// null.
        /// </summary>
        static string Look(Phone phone, int group) => ((CheckBox)phone.Host.FindView($"searchDepartmentSuperCheckBox[{group}]")).ButtonDrawable?.ToString();

        static JsonValue Place(Phone phone)
        {
            var settings = phone.SavedSettings();
            // The place is saved as a JSON string under Location; when the key is missing the
            // result is null, which Near treats as not near.
            return settings.ContainsKey("Location") ? JsonValue.Parse((string)settings["Location"]) : null;
        }

        static bool Near(JsonValue place, double lat, double lon) =>
            place != null && Math.Abs((double)place["Latitude"] - lat) < 0.001 && Math.Abs((double)place["Longitude"] - lon) < 0.001;

        static string Suggestions(Phone phone, string idName)
        {
            var field = (AutoCompleteTextView)phone.Host.FindView(idName);
            // Gives "" while the dropdown is hidden or has no adapter, so Until keeps polling, and
            // otherwise all items joined by commas.
            return field.IsPopupShowing && field.Adapter != null ? string.Join(",", Enumerable.Range(0, field.Adapter.Count).Select(i => field.Adapter.GetItem(i).ToString())) : "";
        }

        static ICollection<string> Remembered(Phone phone, string key) =>
            phone.Host.Prefs(phone.Host.TopActivity.PackageName + "_preferences").GetStringSet(key, new List<string>());
    }
}
