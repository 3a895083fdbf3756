/*
 * Checks how APIRequestBuilder turns an APISettingsRequest into query parameters and JSON.
 * Department ids are split into a range of categories plus per-category faculty lists. Ids like 12
 * and 15 go under faculty[12]. Thousands go under faculty[8], divided by 1000, and a plain 9 only
 * joins the range. A postal code is sent instead of coordinates.
 */
using System.Collections.Generic;
using CysaDex.Core.Services;
using Xunit;

namespace CoreTests
{
    public class RequestBuilderTests
    {
        [Fact]
        public void RequestMapSplitsDepartmentsIntoRangeAndFaculties()
        {
            var request = new APISettingsRequest
            {
                SearchPhrase = "Ingenieur",
                Departments = new List<string> { "12", "15", "1000", "2000", "9" },
                Postalcode = "10115",
                Latitude = 52.5f,
                Longitude = 13.4f,
                Radius = 50
            };

            var map = new APIRequestBuilder().RequestMap(request);

            // The range lists category 12 (for 12 and 15), category 8 (for 1000 and 2000) and then
            // the plain id 9.
            Assert.Equal("12,8,9", map["range"]);
            Assert.Equal("12,15", map["faculty[12]"]);
            // The ids 1000 and 2000 are listed here as 1 and 2.
            Assert.Equal("1,2", map["faculty[8]"]);
            Assert.Equal("10115", map["zip"]);
            Assert.False(map.ContainsKey("lat"));
            Assert.Equal("50", map["radius"]);
        }

        [Fact]
        public void WithoutZipTheCoordinatesGoInvariantAndJsonQuotesEachValue()
        {
            var request = new APISettingsRequest
            {
                SearchPhrase = "",
                TargetGroup = new List<string> { "5", "6" },
                Departments = new List<string> { "8", "10" },
                Latitude = 52.5f,
                Longitude = 13.25f,
                Radius = 100
            };
            var builder = new APIRequestBuilder();

            var map = builder.RequestMap(request);

            Assert.Equal("5,6", map["target"]);
            Assert.Equal("8,10", map["range"]);
            Assert.False(map.ContainsKey("faculty[12]"));
            // Without a zip the coordinates are sent, written with a decimal point.
            Assert.Equal("52.5", map["lat"]);
            Assert.Equal("13.25", map["lon"]);
            // In JSON every value is a quoted string, numbers included, and a null request gives
            // an empty map.
            Assert.Equal("{\"q\":\"\",\"target\":\"5,6\",\"range\":\"8,10\",\"lat\":\"52.5\",\"lon\":\"13.25\",\"radius\":\"100\"}", builder.Json(request));
            Assert.Empty(builder.RequestMap(null));
            // A backslash and quotes in the phrase must survive the JSON round trip unchanged.
            request.SearchPhrase = "C\\C++ \"Embedded\"";
            Assert.Equal(request.SearchPhrase, (string)System.Json.JsonValue.Parse(builder.Json(request))["q"]);
        }
    }
}
