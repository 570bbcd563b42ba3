/*
 * Reads battery charge levels through the WMI class Win32_Battery. The constructor takes a
 * snapshot with Refresh, and Count, the per-battery lookup and the average all read that stored
 * snapshot, so Refresh must be called again to see new values. Errors are written through
 * TraceFileHelper and show up to callers as zero values, not as exceptions.
 */
using System.Management;
using NorreRex.Helpers;

namespace NorreRex.Controllers
{
    public class BatteryController
    {
        /// <summary>
        /// Result of the last successful query; it stays null if the first query fails and keeps
        /// its old value if a later Refresh fails.
        /// </summary>
        private ManagementObjectCollection m_Batteries;

        public BatteryController()
        {
            Refresh();
        }

        public void Refresh()
        {
            try
            {
                ManagementObjectSearcher _search = new ManagementObjectSearcher(new SelectQuery("SELECT * FROM Win32_Battery"));
                m_Batteries = _search.Get();
            }
            catch (System.SystemException _e)
            {
                TraceFileHelper.Exception("Error refreshing battery information");
                TraceFileHelper.Exception(_e);
            }
        }

        /// <summary>
        /// Returns 0 both when no query result is stored and when reading Count throws.
        /// </summary>
        public int Count
        {
            get
            {
                int _count = 0;
                if (m_Batteries == null)
                    return _count;

                try
                {
                    _count = m_Batteries.Count;
                }
                catch
                {
                }

                return _count;
            }
        }

        /// <summary>
        /// ManagementObjectCollection has no indexer, so this walks the collection and counts up to
        /// the wanted position. The result is 0 when the index is negative or past the end, or when
        /// the property is null or not a ushort (the unbox throws and is swallowed). A null
        /// collection fails in the foreach and is logged by the outer catch.
        /// </summary>
        private ushort GetBatteryProperty(int _nBatteryIndex, string _strPropName)
        {
            int _nIndex = 0;
            ushort _value = 0;
            try
            {
                foreach (ManagementObject _battery in m_Batteries)
                {
                    if (_nIndex == _nBatteryIndex)
                    {
                        try
                        {
                            // EstimatedChargeRemaining is a uint16 in WMI, which arrives boxed as
                            // a ushort, so it is unboxed directly.
                            _value = (ushort)_battery[_strPropName];
                        }
                        catch (System.SystemException)
                        {
                        }
                    }
                    ++_nIndex;
                }
            }
            catch (System.SystemException _e)
            {
                TraceFileHelper.Exception("GetBatteryProperty Failed");
                TraceFileHelper.Exception(_e);
            }
            return _value;
        }

        public int GetPercentChargeRemaining(int _nBatteryIndex)
        {
            ushort _value = GetBatteryProperty(_nBatteryIndex, "EstimatedChargeRemaining");
            return _value;
        }

        /// <summary>
        /// Integer average, truncated: batteries at 80 and 45 give 125 / 2 = 62. An unreadable
        /// battery counts as 0, so 80 and an unreadable one give 40. With no batteries the division
        /// is skipped and 0 is returned.
        /// </summary>
        public int GetAveragePercentChargeRemaining()
        {
            int _avg = 0;
            int _sum = 0;
            try
            {
                int _cnt = Count;
                if (_cnt > 0)
                {
                    for (int _i = 0; _i < _cnt; _i++)
                    {
                        _sum = _sum + GetPercentChargeRemaining(_i);
                    }
                    _avg = _sum / _cnt;
                }
            }
            catch (System.Exception ex)
            {
                TraceFileHelper.Exception("GetAveragePercentChargeRemaining Failed");
                TraceFileHelper.Exception(ex);
            }
            return _avg;
        }
    }
}
