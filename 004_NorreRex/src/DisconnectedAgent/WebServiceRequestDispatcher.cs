/*
 * Runs one queued Request by invoking its named method on an AppCommAgent through
 * WebServiceFactory, retrying while the exception callback asks for it, then reports Succeeded or
 * Failed. Callbacks named in the request's OfflineBehavior are looked up by reflection in Call and
 * run on an instance from TypeFactory. An expired session and a failing return callback are thrown
 * to the caller rather than turned into a DispatchResult.
 */
using System;
using System.Reflection;
using NorreRex.Communication.Factories;
using NorreRex.DisconnectedAgent.Exceptions;
using NorreRex.Endpoints;
using NorreRex.Factories;
using NorreRex.RestAgents;
using NorreRex.WebServiceAgents.Exceptions;

namespace NorreRex.DisconnectedAgent
{
    /// <summary>
    /// Sends a queued request to the AppCommAgent method named by its MethodName, then calls the
    /// request's return callback with the result, or its exception callback with the failure.
    /// </summary>
    public class WebServiceRequestDispatcher : IRequestDispatcher
    {
        public WebServiceRequestDispatcher(EndpointCatalog _endpoints, AppCommAgent _appCommAgent)
        {
            Endpoints = _endpoints;
            AppCommAgent = _appCommAgent;
        }

        public EndpointCatalog Endpoints { get; private set; }

        public AppCommAgent AppCommAgent { get; set; }

        public DispatchResult Dispatch(Request request, string networkName, AppCommAgent agent = null)
        {
            // An agent passed in overrides the dispatcher's own agent for this call only;
            // networkName is not used here.
            AppCommAgent commAgent = agent ?? AppCommAgent;
            // Counts retries for this dispatch only; nothing is stored on the request.
            uint retries = 0;

            while (true)
            {
                object result;
                try
                {
                    result = WebServiceFactory.Invoke(commAgent, request.MethodName, request.CallParameters);
                }
                catch (ExpiredSessionException)
                {
                    // The caller logs in again and sends the request once more.
                    throw;
                }
                catch (Exception ex)
                {
                    // Reflection wraps the target's exception in TargetInvocationException, so the
                    // inner exception is what the callback receives.
                    Exception cause = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    // Without a callback, or when the callback answers with anything other than an
                    // OnExceptionAction, the failure is dismissed.
                    OnExceptionAction action = OnExceptionAction.Dismiss;
                    if (request.Behavior != null && request.Behavior.ExceptionCallback != null)
                    {
                        object answer = Call(request.Behavior.ExceptionCallback, request, cause);
                        if (answer is OnExceptionAction)
                        {
                            action = (OnExceptionAction)answer;
                        }
                    }

                    // For example, MaxRetries 2 with a callback that always answers Retry gives
                    // three attempts in all before Failed.
                    if (action == OnExceptionAction.Retry && request.Behavior != null && retries < request.Behavior.MaxRetries)
                    {
                        retries++;
                        continue;
                    }
                    return DispatchResult.Failed;
                }

                if (request.Behavior != null && request.Behavior.ReturnCallback != null)
                {
                    try
                    {
                        // The callback receives the request, its parameter array and the result,
                        // cut down to as many as the method takes.
                        Call(request.Behavior.ReturnCallback, request, request.CallParameters, result);
                    }
                    catch (Exception ex)
                    {
                        // The inner exception is the one thrown inside the callback, unwrapped
                        // from TargetInvocationException when reflection wrapped it.
                        throw new ReturnCallbackException(string.Format("Return callback {0} failed for request {1}",
                            request.Behavior.ReturnCallback.TargetMethodName, request.Guid), ex.InnerException ?? ex);
                    }
                }
                return DispatchResult.Succeeded;
            }
        }

        /// <summary>
        /// Calls the callback method on a new instance of its class, with as many of the arguments
        /// as the method takes: through the delegate a FindInstanceMethod handler hands out, else
        /// by reflection.
        /// </summary>
        private static object Call(CommandCallback _callback, params object[] _arguments)
        {
            // The lookup is by name alone, so only public methods are found.
            MethodInfo method = _callback.TargetType.GetMethod(_callback.TargetMethodName);
            if (method == null)
            {
                throw new MissingMethodException(_callback.TargetType.FullName, _callback.TargetMethodName);
            }
            object target = method.IsStatic ? null : TypeFactory.GetInstance(_callback.TargetType);
            // Extra arguments are dropped and missing ones stay null; a callback with one
            // parameter, for example, receives only the request.
            object[] arguments = new object[method.GetParameters().Length];
            Array.Copy(_arguments, arguments, Math.Min(arguments.Length, _arguments.Length));
            // A delegate handed out by TypeFactory takes precedence over plain reflection.
            Delegate found = TypeFactory.GetInstanceMethod(target, _callback.TargetMethodName);
            return found != null ? found.DynamicInvoke(arguments) : method.Invoke(target, arguments);
        }
    }
}
