/*
 * Declares an API check that reports through a callback whether the API is OK or gone.
 */
using System;

namespace CysaDex.Core.Services
{
    public interface APIValidationService
    {
        void ValidateAPI(Action<APIValidationServiceStatus> callback);
    }

    public enum APIValidationServiceStatus
    {
        APIGone,
        OK
    }
}
