/*
 * Contract for a queue of Request objects. Enqueue goes with the RequestEnqueued event. Requests
 * can be counted, taken next, listed all at once or by tag or stamp threshold, looked up by id,
 * and removed.
 */
namespace NorreRex.DisconnectedAgent
{
    using System;
    using System.Collections.Generic;

    public interface IRequestQueue
    {
        event EventHandler RequestEnqueued;

        void Enqueue(Request request);

        int GetCount();

        Request GetNextRequest();

        IEnumerable<Request> GetRequests(string tag);

        /// <summary>
        /// Stamp threshold is unsigned and inclusive: stamps equal to it also match.
        /// </summary>
        IEnumerable<Request> GetRequests(uint stampsEqualOrMoreThan);

        IEnumerable<Request> GetRequests();

        Request GetRequest(Guid requestId);

        void Remove(Request request);
    }
}
