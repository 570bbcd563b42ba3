/*
 * Holds the configured position providers and periodically records the current user's position as
 * a breadcrumb. The static constructor runs on first use of any static member: it reads the
 * interval (default 60), builds each provider by reflection in configuration order, and starts
 * them all. A caller must invoke Tick repeatedly; once StartCrumbing has set Running, a tick that
 * passes the interval calls DropCrumb. DropCrumb gets a position, queues a SystemUserPosition for
 * the current user to the archive, and raises BreadcrumbDropped. m_LockObject guards every
 * provider-list walk, and m_CrumbLockObject makes crumb drops run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using NorreRex.Configuration;
using NorreRex.Controllers.EventArguments;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.PositionProviders;

namespace NorreRex.Controllers
{
    public static class PositionController
    {
        /// <summary>
        /// The interval is measured in Tick calls, not in time; Tick only crumbs while this is
        /// above 0, so 0 or a negative value disables crumbing.
        /// </summary>
        private static int m_CrumbingInterval;
        /// <summary>
        /// Counts Tick calls since the last crumb attempt. It keeps rising even while Running is
        /// false.
        /// </summary>
        private static int m_TickCount;

        /// <summary>
        /// Filled once in the static constructor, in configuration order. That order matters
        /// because GetPosition and GetGPSProvider take the earliest matching entries.
        /// </summary>
        private static readonly List<AbstractPositionProvider> m_PositionProviders;

        private static readonly object m_LockObject = new object();
        /// <summary>
        /// Separate from m_LockObject because DropCrumb holds this lock while GetPosition takes
        /// m_LockObject, so the order is always crumb lock first, then provider lock.
        /// </summary>
        private static readonly object m_CrumbLockObject = new object();

        static PositionController()
        {
            // Load the breadcrumb settings
            ConfigurationFile configFile = ConfigurationManager.GetConfiguration();
            // Fallback used when no configuration file is returned.
            m_CrumbingInterval = 60;

            if (configFile != null)
            {
                // The configured value replaces the default even when it is 0, which turns
                // crumbing off.
                m_CrumbingInterval =
                    configFile.MobileCoreControllerSettings.BreadcrumbingSettings.BreadcrumbInterval;
            }

            //initialize the position providers - switching would have to update/reload the configuration file.
            m_PositionProviders = new List<AbstractPositionProvider>();
            if (configFile != null && configFile.PositionProviders != null)
            {
                foreach (var posProviderItem in configFile.PositionProviders)
                {
                    // The explicit cast throws InvalidCastException if the configured class does
                    // not derive from AbstractPositionProvider, and that failure surfaces as a
                    // TypeInitializationException.
                    var newProvider =
                        (AbstractPositionProvider)
                        ReflectionHelper.GetClass(posProviderItem.Assembly, posProviderItem.ClassName);

                    m_PositionProviders.Add(newProvider);
                }
            }

            // Providers start as soon as the class is first touched, before StartCrumbing is ever
            // called.
            StartPositionProviders();
            TraceFileHelper.Verbose("Position Controller Initialized");
        }

        /// <summary>
        /// DropCrumb always raises this with a null sender.
        /// </summary>
        public delegate void BreadcrumbDroppedHandler(object _sender, BreadcrumbDroppedEventArgs _e);

        public static List<AbstractPositionProvider> PositionProviders
        {
            get { return m_PositionProviders; }
        }

        /// <summary>
        /// True only while a Tick call is executing.
        /// </summary>
        public static bool Processing { get; private set; }
        /// <summary>
        /// Set by StartCrumbing; cleared by StopCrumbing or by Tick when no provider is configured.
        /// </summary>
        public static bool Running { get; private set; }

        public static void UserInactive()
        {
        }

        public static void UserActive()
        {
        }

        /// <summary>
        /// Changes take effect at the next Tick comparison. The tick count is not reset when this
        /// changes.
        /// </summary>
        public static int CrumbingInterval
        {
            get { return m_CrumbingInterval; }
            set { m_CrumbingInterval = value; }
        }

        public static event BreadcrumbDroppedHandler BreadcrumbDropped;

        public static Position GetPosition()
        {
            // Passes a timeout of 0; the provider decides what 0 means.
            return GetPosition(0);
        }

        public static Position GetPosition(int _timeout)
        {
            // The lock stays held while a provider's getPosition waits up to the timeout, so other
            // lookups on this class block meanwhile.
            Monitor.Enter(m_LockObject);

            TraceFileHelper.Verbose(String.Format("Getting Position - (Timeout - {0})", _timeout));

            try
            {
                // Only the first provider that reports HasFix is asked; providers without a fix
                // are skipped.
                foreach (AbstractPositionProvider positionProvider in m_PositionProviders)
                {
                    if (positionProvider.HasFix)
                    {
                        Position position = positionProvider.getPosition(_timeout);

                        // A null or exactly 0,0 result ends the search, and null is returned
                        // without trying later providers. For example, with A (no fix), B (fix,
                        // returns 0,0) and C (fix), the result is null.
                        if (position == null || (position.Latitude == 0 && position.Longitude == 0))
                        {
                            break;
                        }

                        return position;
                    }
                }

                return null;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Returns true whenever at least one provider is configured; it does not check HasFix or
        /// whether start succeeded.
        /// </summary>
        private static bool IsAnyProviderRunning()
        {
            Monitor.Enter(m_LockObject);
            try
            {
                if (m_PositionProviders.Count > 0)
                {
                    return true;
                }

                TraceFileHelper.Verbose("No Providers running");
                return false;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Returns the first provider in the list, whatever its type, or null when the list is
        /// empty.
        /// </summary>
        public static AbstractPositionProvider GetGPSProvider()
        {
            Monitor.Enter(m_LockObject);
            try
            {
                foreach (AbstractPositionProvider positionProvider in m_PositionProviders)
                {
                    return positionProvider;
                }

                TraceFileHelper.Verbose("GPS Provider not available");
                return null;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Requires an exact type match, so a subclass of _positionProviderType is not returned.
        /// </summary>
        public static AbstractPositionProvider GetPositionProvider(Type _positionProviderType)
        {
            Monitor.Enter(m_LockObject);
            try
            {
                foreach (AbstractPositionProvider positionProvider in m_PositionProviders)
                {
                    if (positionProvider.GetType() == _positionProviderType)
                    {
                        TraceFileHelper.Verbose(String.Format("Provider Available ({0})", _positionProviderType));
                        return positionProvider;
                    }
                }

                TraceFileHelper.Verbose(String.Format("Provider is not available ({0})", _positionProviderType));
                return null;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// If one provider's start throws, the providers after it are not started and the exception
        /// propagates; the finally block still logs completion and releases the lock.
        /// </summary>
        private static void StartPositionProviders()
        {
            Monitor.Enter(m_LockObject);
            try
            {
                TraceFileHelper.Info("Starting Position Providers");

                foreach (AbstractPositionProvider positionProvider in m_PositionProviders)
                {
                    positionProvider.start();
                }
            }
            finally
            {
                TraceFileHelper.Info("Starting Position Providers - Complete");
                Monitor.Exit(m_LockObject);
            }
        }

        public static void StartCrumbing()
        {
            Running = true;
        }

        /// <summary>
        /// Example with an interval of 60: the test uses greater-than, so the crumb fires on the
        /// 61st tick after a reset. Because the count grows even while Running is false, the first
        /// tick after StartCrumbing can crumb at once.
        /// </summary>
        public static void Tick()
        {
            try
            {
                Processing = true;

                m_TickCount++;

                if (Running &&
                    (m_CrumbingInterval > 0) &&
                    m_TickCount > m_CrumbingInterval)
                {
                    // With no providers, crumbing turns itself off and needs StartCrumbing again;
                    // the tick count is left as is.
                    if (IsAnyProviderRunning())
                    {
                        DropCrumb();
                        // Reset even when DropCrumb found no position, so a retry waits a full
                        // interval.
                        m_TickCount = 0;
                    }
                    else
                    {
                        Running = false;
                    }
                }
            }
            finally
            {
                Processing = false;
            }
        }

        public static void StopCrumbing()
        {
            Running = false;
        }

        private static void DropCrumb()
        {
            Monitor.Enter(m_CrumbLockObject);
            try
            {
                TraceFileHelper.Verbose("Drop Crumb - Started");
                // Taken under the crumb lock, so two overlapping drops cannot interleave.
                Position position = GetPosition();

                if (position != null)
                {
                    MobileCoreController mobileCoreController = MobileCoreController.GetInstance();

                    if (mobileCoreController != null)
                    {
                        SystemUser currentSystemUser = mobileCoreController.MemoryCachedObjects.CurrentSystemUser;
                        // With no current user, the crumb is skipped with no trace message.
                        if (currentSystemUser != null)
                        {
                            SystemUserPosition systemUserPosition = new SystemUserPosition(position);
                            // Ties the stored position to the user who was current at the moment
                            // of the drop.
                            systemUserPosition.SystemUserGuid = currentSystemUser.Guid;
                            PersistanceQueueManager.Instance.PersistToArchive(systemUserPosition.GetQueuedObject());
                            TraceFileHelper.Verbose("Breadcrumb dropped.");

                            if (BreadcrumbDropped != null)
                            {
                                BreadcrumbDroppedEventArgs e = new BreadcrumbDroppedEventArgs(position);
                                // Handlers run on the thread that called Tick, while the crumb
                                // lock is still held.
                                BreadcrumbDropped(null, e);
                            }
                        }
                    }
                    else
                    {
                        TraceFileHelper.Warning("Mobile Core Controller is null in Position Controller");
                    }
                }
                else
                {
                    TraceFileHelper.Verbose("Unable to drop crumb due to lack of position data.");
                    // The finally block still logs completion and releases the crumb lock on this
                    // early return.
                    return;
                }
            }
            finally
            {
                TraceFileHelper.Verbose("Drop Crumb - Complete");
                Monitor.Exit(m_CrumbLockObject);
            }
        }
    }
}
