/*
 * Copies a stored search's settings onto an API request. The phrase and radius are copied
 * directly. Target groups and departments are sent as lists of their remote IDs turned into
 * strings, and an empty collection becomes null rather than an empty list. Only one form of
 * location is filled: a non-empty postal code takes precedence over the coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CysaDex.Core.Services;

namespace CysaDex.Core.BusinessLogic
{
    public static class APIJobServiceExtensions
    {
        public static void LoadSearchSettings(this APISettingsRequest request, Database.SearchSettings searchSettings)
        {
            request.SearchPhrase = searchSettings.SearchPhrase;
            request.Radius = searchSettings.SearchRadius;

            if (searchSettings.TargetGroups.Count() > 0)
            {
                List<string> remoteIDs = new List<string>();
                foreach(var targetGroup in searchSettings.TargetGroups)
                {
                    remoteIDs.Add(targetGroup.RemoteID.ToString());
                }
                request.TargetGroup = remoteIDs;
            }
            else
            {
                request.TargetGroup = null;
            }

            if (searchSettings.Departments.Count() > 0)
            {
                List<string> remoteIDs = new List<string>();
                foreach (var department in searchSettings.Departments)
                {
                    remoteIDs.Add(department.RemoteID.ToString());
                }
                request.Departments = remoteIDs;
            }
            else
            {
                request.Departments = null;
            }

            // Both location forms are reset first, so a reused request keeps no postal code or
            // coordinates from an earlier call.
            request.Latitude = 0;
            request.Longitude = 0;
            request.Postalcode = "";
            
            // Example: PostalCode "12345" with a Location set sends only the postal code, with
            // latitude and longitude at 0. A null or empty PostalCode falls back to Location. With
            // neither set, all three fields stay at their defaults.
            if (searchSettings.PostalCode != null && searchSettings.PostalCode.Length > 0)
            {
                request.Postalcode = searchSettings.PostalCode;
            }
            else if (searchSettings.Location != null)
            {
                request.Latitude = searchSettings.Location.Latitude;
                request.Longitude = searchSettings.Location.Longitude;
            }
        }
    }
}
