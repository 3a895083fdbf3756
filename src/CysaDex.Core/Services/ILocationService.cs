/*
 * Declares a cancellable location lookup that delivers result items, each with a name, a country
 * and float latitude and longitude, through a callback.
 */
using System;
using System.Collections.Generic;

namespace CysaDex.Core.Services
{
    public interface APILocationService
    {
        bool working { get; }

        void cancel();
        void getLocations(String location, Action<List<APILocationServiceResultItem>> callback);
    }

    public interface APILocationServiceResultItem
    {
        string name { get; }
        float latitude { get; }
        float longitude { get; }
        string country { get; }
    }
}
