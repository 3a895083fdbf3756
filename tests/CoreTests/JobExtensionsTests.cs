/*
 * Fills a Job from one server JSON record and checks the converted fields and the plain-text
 * descriptions. The descriptions differ by brand: one brand adds section headings and the other
 * does not. Each test sets the brand through AppConfiguration before building the job, because the
 * output depends on it.
 */
using System.Json;
using CysaDex.Core.BusinessLogic;
using CysaDex.Core.Database;
using Xunit;

namespace CoreTests
{
    public class JobExtensionsTests
    {
        /// <summary>
        /// In this sample the two timestamps, 0 and 86400, are one day apart, and the task and
        /// requirement fields hold HTML that includes a list.
        /// </summary>
        static JsonValue JobJson()
        {
            return JsonValue.Parse(@"{""njobid"": 7, ""sjobbez"": ""Ingenieur (m/w)"", ""sjobnr"": ""J-7"", ""dtstand"": 0, ""dtanlage"": 86400,
                ""nentfernung"": 12, ""seinsatzort"": ""Berlin"", ""nbreite"": ""52.5"", ""nlaenge"": ""13.4"",
                ""saufgabe"": ""<p>Planen</p>\n\n<ul><li>Bauen</li><li>Testen</li></ul>"", ""svoraussetzung"": ""<b>Studium</b>"", ""sabbinder"": ""Bewerben"",
                ""sorganisationbez"": ""Org"", ""sniederlassungbez"": ""NL Berlin"", ""sstrasse"": ""Weg 1"", ""splz"": ""10115"", ""sort"": ""Berlin"",
                ""semail"": ""a@b.example"", ""sfon"": ""1"", ""sfax"": ""2"", ""sanspemail"": ""c@b.example"", ""sanspfon"": ""3"", ""sanspkomplett"": ""Frau C""}");
        }

        [Fact]
        public void DescriptionKeepsBulletMarkersAndDropsTags()
        {
            AppConfiguration.Instance.Init(DeviceType.Android, AppName.mividor);
            var job = new Job();

            job.PopulateFromJson(JobJson());

            Assert.Equal(7, job.RemoteID);
            Assert.Equal("Ingenieur (\uFEFFm\uFEFF/\uFEFFw\uFEFF)", job.Title);
            Assert.Equal(12, job.Distance);
            Assert.Equal("52.5", job.Latitude);
            Assert.Equal(1, (job.CreatedOnServer - job.LastUpdatedOnServer).Days);
            // List items become @li-start@/@li-end@ markers and other tags are dropped, with
            // heading and " " spacer lines framing each section. The short text holds only the
            // task, with tags removed and the paragraph break turned into one space.
            Assert.Equal("Aufgabengebiet\n \nPlanen\n@li-start@Bauen@li-end@@li-start@Testen@li-end@\n \nVoraussetzung\n \nStudium\nBewerben\n", job.DescriptionText);
            Assert.Equal("Planen BauenTesten", job.ShortDescriptionText);
            Assert.Equal("Frau C", job.ContactPersonName);
        }

        [Fact]
        public void OtherBrandHasNoHeadings()
        {
            AppConfiguration.Instance.Init(DeviceType.Android, AppName.ixrovex);
            var job = new Job();

            job.PopulateFromJson(JobJson());

            // The other brand starts straight with the task text and leaves out the requirement
            // heading.
            Assert.StartsWith("Planen\n@li-start@", job.DescriptionText);
            Assert.DoesNotContain("Voraussetzung", job.DescriptionText);
        }

        [Fact]
        public void AJobWithoutItsTaskHasNoShortDescription()
        {
            AppConfiguration.Instance.Init(DeviceType.Android, AppName.mividor);
            // The task is removed in two ways, by deleting the key and by setting it to null. Both
            // must leave the short description empty and the requirement section intact.
            var missing = (JsonObject)JobJson();
            missing.Remove("saufgabe");
            var empty = (JsonObject)JobJson();
            empty["saufgabe"] = null;

            foreach (var json in new[] { missing, empty })
            {
                var job = new Job();
                job.PopulateFromJson(json);
                Assert.Equal("", job.ShortDescriptionText);
                Assert.Contains("Voraussetzung\n \nStudium", job.DescriptionText);
            }
        }
    }
}
