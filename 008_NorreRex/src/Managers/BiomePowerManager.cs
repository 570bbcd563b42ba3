/*
 * Uses Android's PowerManager to keep the device awake. One static full wake lock is created
 * lazily and shared by every caller, and all static methods take the same lock object.
 * KeepDeviceAwake reports user activity only while the wake lock is not held. LockDeviceAwake
 * acquires the wake lock and UnlockDeviceAwake releases it.
 */
namespace NorreRex.Managers
{
    using System;

    using Android.OS;
    using Android.Views;

    using NorreRex.Helpers;

    public class BiomePowerManager
    {
        /// <summary>
        /// Created on the first LockDeviceAwake call and kept afterwards; it is never set back to
        /// null.
        /// </summary>
        private static PowerManager.WakeLock m_wakeLock = null;

        private static readonly object m_objLock = new object();

        public BiomePowerManager()
        {
        }

        public event PowerUpHandler PowerUp;

        public event PowerDownHandler PowerDown;

        private void PowerManagement_PowerDown()
        {
            TraceFileHelper.Info("Power Down Event Started");
            TraceFileHelper.Info("Power Down Event Complete");
        }

        private void PowerManagement_PowerUp()
        {
            TraceFileHelper.Info("Power Up Event Started");
            TraceFileHelper.Info("Power Up Event Complete");
        }

        public static void KeepDeviceAwake()
        {
            lock (m_objLock)
            {
                // While the wake lock is held the screen already stays on, so the activity report
                // is skipped.
                if (m_wakeLock == null || !m_wakeLock.IsHeld)
                {
                    // Wakelock stuff
                    PowerManager pM = (PowerManager)FileSystem.ApplicationContext.GetSystemService(Android.Content.Context.PowerService);
                    // Reporting user activity resets the system's inactivity timer without taking
                    // a wake lock.
                    pM.UserActivity(SystemClock.CurrentThreadTimeMillis(), false);
                }
            }
        }

        /// <summary>
        /// Force device awake, screen won't lock.
        /// </summary>
        public static void LockDeviceAwake()
        {
            lock (m_objLock)
            {
                if (m_wakeLock == null)
                {
                    // Wakelock stuff
                    PowerManager pM = (PowerManager)FileSystem.ApplicationContext.GetSystemService(Android.Content.Context.PowerService);
                    // A full wake lock keeps both the screen and the keyboard backlight on.
                    m_wakeLock = pM.NewWakeLock(WakeLockFlags.Full, "ME");
                }

                // Acquire runs on every call, including when the lock is already held.
                m_wakeLock.Acquire();
            }
        }

        /// <summary>
        /// This will restore the activity timeout to occur again such as screen locking.
        /// This should be done when return to the Login screen.
        /// </summary>
        public static void UnlockDeviceAwake()
        {
            lock (m_objLock)
            {
                // The IsHeld check matters because Android throws when a wake lock that is not
                // held is released.
                if (m_wakeLock != null && m_wakeLock.IsHeld)
                {
                    m_wakeLock.Release();
                }
            }
        }

        public delegate void PowerDownHandler(object sender, EventArgs e);

        public delegate void PowerUpHandler(object sender, EventArgs e);
    }
}
