/*
 * Declares the job API client, its result shape and its result statuses. Paging is driven by the
 * settable Quantity and Offset properties rather than by method arguments, and every call reports
 * through a callback that receives an APIJobServiceResult. The result's status separates success
 * from no network, an API error and a busy service, and the result also carries the offset, total
 * amount, deleted job IDs and a search sentence.
 */
using System;

using CysaDex.Core.BusinessLogic;
using CysaDex.Core.Database;
using System.Collections.Generic;
using System.Collections;

namespace CysaDex.Core.Services
{
    public interface APIJobService
    {
        bool Working { get; }

        APISettingsRequest SettingsRequest { get; set; }
        bool SortByNewest { get; set; }
        bool FetchFullResults { get; set; }
        int Quantity { get; set; }
        int Offset { get; set; }

        void GetJobs(Action<APIJobServiceResult> callback, bool activeUserSearch = false);
        void GetNewJobs(Action<APIJobServiceResult> callback);
        void ValidateJobs(IReadOnlyList<Job> jobs, Action<APIJobServiceResult> callback);
        void Cancel();
    }

    public interface APIJobServiceResult
    {
        APIJobServiceResultStatus status { get; }
        IEnumerable Jobs { get; }
        int Offset { get; }
        int AmountTotal { get; }
        List<int> deletedJobIDs { get; }
        string SearchSentence { get; }
    }

    public enum APIJobServiceResultStatus
    {
        OK,
        NoNetwork,
        APIError,
        ServiceBusy
    }
}
