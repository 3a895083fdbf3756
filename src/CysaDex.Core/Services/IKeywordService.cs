/*
 * Declares a cancellable keyword lookup whose string results arrive through a callback.
 */
using System;
using System.Collections.Generic;

namespace CysaDex.Core.Services
{
    public interface APIKeywordService
    {
        bool working { get; }

        void cancel();
        void getKeywords(String searchString, int limit, Action<List<string>> callback);
    }
}
