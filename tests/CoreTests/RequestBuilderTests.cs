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

            Assert.Equal("12,8,9", map["range"]);
            Assert.Equal("12,15", map["faculty[12]"]);
            Assert.Equal("1,2", map["faculty[8]"]);
            Assert.Equal("10115", map["zip"]);
            Assert.False(map.ContainsKey("lat"));
            Assert.Equal("50", map["radius"]);
        }
    }
}
