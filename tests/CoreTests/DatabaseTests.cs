/*
 * Checks the core's database and search settings for a brand; each test starts from
 * CoreEnvironment.Brand, which sets the brand and resets the database and managers. The
 * repositories are seeded per brand with target groups and departments. SearchSettings reads
 * values from a string dictionary and round-trips through its serialized form. The configuration
 * repository migrates settings that were stored under an older API version. Parallel test runs are
 * disabled for the assembly because every test goes through the one JobDatabase.Database()
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CysaDex.Core.BusinessLogic;
using CysaDex.Core.Database;
using Xunit;

namespace CoreTests
{
    public class DatabaseTests
    {
        [Fact]
        public void CorePublicCallsWorkOnTheDatabase()
        {
            var db = CoreEnvironment.Brand(AppName.mividor);

            // The seeded target groups come back in this fixed order, and their remote ids do not
            // follow it: "Young Professional" is 6.
            Assert.Equal(new List<string> { "Senior Professional", "Professional", "Young Professional", "Berufseinsteiger" }, db.TargetGroupRepository.GetOrderedItemNames());
            Assert.Equal(6, db.TargetGroupRepository.GetItemWithName("Young Professional").RemoteID);

            var settings = new SearchSettings();
            Assert.Equal("TargetGroups: false, SearchPhrase: false, Location: false, Departments: false", settings.analyticsString());
            // Target group 99 is not seeded and is dropped, which leaves 5 and 7; the radius
            // arrives as text and becomes the integer 50.
            settings.updateWithDictionary(new Dictionary<string, string> { { "searchphrase", "Ingenieur" }, { "searchradius", "50" }, { "targetgroups", "5,7,99" }, { "departments", "12,8" } });
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // The coordinates are parsed under a culture that uses a decimal comma, so the test
            // checks that "52.52" still reads as 52.52. The culture is restored right after, so
            // later tests are not affected.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            settings.updateWithDictionary(new Dictionary<string, string> { { "lat", "52.52" }, { "long", "13.4" }, { "locationname", "Berlin" } });
            System.Globalization.CultureInfo.CurrentCulture = culture;
            Assert.Equal((52.52f, 13.4f, "Berlin"), (settings.Location.Latitude, settings.Location.Longitude, settings.Location.Name));
            // Setting coordinates replaces the location. While it has no name, the expanded name
            // is the coordinates ("48.1,11.5" once spaces are removed); a name set later takes its
            // place.
            settings.SetCoordinates(48.1, 11.5);
            Assert.Equal(new[] { 5, 7 }, settings.TargetGroups.Select(t => t.RemoteID).OrderBy(i => i));
            Assert.Equal(new[] { 8, 12 }, settings.Departments.Select(d => d.RemoteID).OrderBy(i => i));
            Assert.Equal(50, settings.SearchRadius);
            Assert.Equal("TargetGroups: true, SearchPhrase: true, Location: true, Departments: true", settings.analyticsString());
            Assert.Equal("48.1,11.5", settings.Location.GetExpandedName().Replace(" ", ""));
            settings.Location.Name = "München";
            Assert.Equal("München", settings.Location.GetExpandedName());

            // The profile that is both created and saved later is listed first by GetOrderedItems.
            db.ProfileRepository.SaveItem(new Profile { Name = "alt", CreatedDate = new DateTime(2020, 1, 1) });
            int id = db.ProfileRepository.SaveItem(new Profile { Name = "neu", CreatedDate = new DateTime(2024, 1, 1) });
            Assert.Equal("neu", db.ProfileRepository.GetItem(id).Name);
            Assert.Equal(new[] { "neu", "alt" }, db.ProfileRepository.GetOrderedItems().Select(p => p.Name));

            // ClearAllData empties both the user profiles and the seeded departments. Reset seeds
            // the departments again (10 for this brand) but does not bring back the profiles.
            db.ClearAllData();
            Assert.Empty(db.ProfileRepository.GetItems());
            Assert.Empty(db.DepartmentRepository.GetItems());
            db.Reset();
            Assert.Equal(10, db.DepartmentRepository.GetItems().Count());
            Assert.Empty(db.ProfileRepository.GetItems());
        }

        [Fact]
        public void EachBrandHasItsDepartmentSetAndMapsItsOldIds()
        {
            // This brand has 18 departments, eight each in categories 12 and 8.
            var db = CoreEnvironment.Brand(AppName.ixrovex);
            var departments = db.DepartmentRepository.GetOrderedItems();
            Assert.Equal(18, departments.Count);
            Assert.Equal(8, departments.Count(d => d.Category == 12));
            Assert.Equal(8, departments.Count(d => d.Category == 8));
            // Under this brand, old id 8 expands to 1000 through 7000 plus 11000, and 9 is kept as
            // it is, giving nine ids.
            Assert.Equal(new List<int> { 1000, 2000, 3000, 4000, 5000, 6000, 7000, 11000, 9 }, DepartmentRepository.ValidatedRemoteIDs(new List<int> { 8, 9 }));

            db = CoreEnvironment.Brand(AppName.mividor);
            departments = db.DepartmentRepository.GetOrderedItems();
            Assert.Equal(new[] { 12, 15, 18, 21, 24, 27, 30, 8, 9, 10 }, departments.Select(d => d.RemoteID));
            // Under this brand, 99 expands to the seven ids from 12 to 30 in steps of 3, 8 is kept
            // and null stays null. The static method gives different results depending on the
            // brand set last.
            Assert.Equal(new List<int> { 12, 15, 18, 21, 24, 27, 30, 8 }, DepartmentRepository.ValidatedRemoteIDs(new List<int> { 99, 8 }));
            Assert.Null(DepartmentRepository.ValidatedRemoteIDs(null));
        }

        [Fact]
        public void SetupTwiceKeepsOneItemPerRemoteId()
        {
            var db = CoreEnvironment.Brand(AppName.mividor);
            // Setup runs again on an already seeded database, and the counts stay at 4 and 10, so
            // seeding adds no duplicate remote ids.
            db.TargetGroupRepository.Setup();
            db.DepartmentRepository.Setup();

            Assert.Equal(4, db.TargetGroupRepository.GetItems().Count());
            Assert.Equal(10, db.DepartmentRepository.GetItems().Count());
            // Storing the API version twice keeps a single configuration row; once stored, the
            // version no longer counts as changed.
            db.ConfigurationRepository.UpdateAPIVersion();
            db.ConfigurationRepository.UpdateAPIVersion();
            Assert.Single(db.ConfigurationRepository.GetItems());
            Assert.False(db.ConfigurationRepository.APIVersionChanged());
        }

        [Fact]
        public void SearchSettingsSurviveSerialization()
        {
            CoreEnvironment.Brand(AppName.mividor);
            // Every kind of field is set, so the round trip covers strings, the radius, the
            // coordinates and both sets.
            var settings = new SearchSettings { SearchPhrase = "Vertrieb", PostalCode = "80331", SearchRadius = 70, FormattedSearchSentence = "Satz" };
            settings.SetCoordinates(48.5, 11.25);
            // Both sets are narrowed from the seeded entries, down to target group 6 and the
            // category-9 department, whose remote id is also 9.
            settings.TargetGroups = new HashSet<TargetGroup>(settings.TargetGroups.Where(t => t.RemoteID == 6));
            settings.Departments = new HashSet<Department>(settings.Departments.Where(d => d.Category == 9));

            var copy = new SearchSettings();
            // The round trip goes through the serialized string into a fresh instance; the
            // department must keep its category as well as its id.
            copy.Deserialize(settings.Serialize());

            Assert.Equal("Vertrieb", copy.SearchPhrase);
            Assert.Equal("80331", copy.PostalCode);
            Assert.Equal(70, copy.SearchRadius);
            Assert.Equal("Satz", copy.FormattedSearchSentence);
            Assert.Equal(48.5f, copy.Location.Latitude);
            Assert.Equal(11.25f, copy.Location.Longitude);
            Assert.Equal(new[] { 6 }, copy.TargetGroups.Select(t => t.RemoteID));
            Assert.Equal(new[] { 9 }, copy.Departments.Select(d => d.RemoteID));
            Assert.Equal(9, copy.Departments.Single().Category);
        }

        [Fact]
        public void SettingsOfAnOlderApiVersionAreMigrated()
        {
            var db = CoreEnvironment.Brand(AppName.mividor);
            // Deleting the configuration rows removes the stored API version, so the next
            // validation treats the input as settings from an older version.
            db.ConfigurationRepository.deleteAllItems();
            var old = new SearchSettings { SearchPhrase = "Alt" };
            // These are old ids: target groups 4 and 3, and departments 99 and 9.
            old.TargetGroups = new HashSet<TargetGroup> { new TargetGroup { Name = "Alle", RemoteID = 4 }, new TargetGroup { Name = "Absolventen", RemoteID = 3 } };
            old.Departments = new HashSet<Department> { new Department { Name = "Technik", RemoteID = 99 }, new Department { Name = "Personal", RemoteID = 9 } };

            var migrated = db.ConfigurationRepository.ValidatedSearchSettings(old.Serialize());

            Assert.True(migrated.Item1);
            var settings = new SearchSettings();
            settings.Deserialize(migrated.Item2);
            Assert.Equal("Alt", settings.SearchPhrase);
            // The two old target groups become 5 through 8, and departments 99 and 9 become 12
            // through 30 plus 9.
            Assert.Equal(new[] { 5, 6, 7, 8 }, settings.TargetGroups.Select(t => t.RemoteID).OrderBy(i => i));
            Assert.Equal(new[] { 9, 12, 15, 18, 21, 24, 27, 30 }, settings.Departments.Select(d => d.RemoteID).OrderBy(i => i));
            // Empty input gives (false, null) even while a migration is due.
            Assert.Equal(Tuple.Create(false, (string)null), db.ConfigurationRepository.ValidatedSearchSettings(""));

            // Once the current version is stored, input comes back unchanged with false, even a
            // string that is not serialized settings.
            db.ConfigurationRepository.UpdateAPIVersion();
            Assert.Equal(Tuple.Create(false, "unverändert"), db.ConfigurationRepository.ValidatedSearchSettings("unverändert"));
        }
    }
}
