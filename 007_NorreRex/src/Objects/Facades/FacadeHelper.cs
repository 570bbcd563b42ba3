using System;
using System.Linq;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects.InputMethods;

namespace NorreRex.Objects.Facades
{
    /* This will ensure that all of the facade objects can be initialized with their
     * appropriate dates and creator details.
     */
    public static class FacadeHelper
    {
        /// <summary>
        /// Creation and modification details get the same timestamp and user, so a freshly imported
        /// object reads as never modified since it was created.
        /// </summary>
        public static void InitializeTrackedObject(ITrackedObject _to, IClientDataProvider _dataProvider)
        {
            DateTime utcNow = DateTime.UtcNow;
            Guid currentUserGuid = _dataProvider.GetCurrentLoggedInUserGuid();
            _to.CreatedDateTime = utcNow;
            _to.CreatedBySystemUserGuid = currentUserGuid;
            _to.CreatedByDeviceId = DeviceHelper.GetDeviceID();
            _to.LastModifiedBySystemUserGuid = currentUserGuid;
            _to.LastModifiedDateTime = utcNow;
            _to.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();

        }

        /// <summary>
        /// Accepts only a well-formed, non-empty Guid string; null, garbage or an all-zero Guid
        /// gives a new random Guid, so repeated imports of such input never share identities.
        /// </summary>
        public static Guid ParseGuid(string _guidString) {
            if (GuidHelper.IsValidGuidString(_guidString) && !GuidHelper.IsNullOrEmpty(new Guid(_guidString))) {
                return new Guid(_guidString);
            }
            return Guid.NewGuid();
        }

        /// <summary>
        /// Returns the key of the first list type that matches the BonId, or null when the BonId is
        /// empty or nothing matches.
        /// </summary>
        public static Guid? GetListTypeGuidByBonId(IClientDataProvider _dataProvider, string _bonid) {
            if (!string.IsNullOrEmpty(_bonid)) {
                var listTypes = _dataProvider.GetListTypesByBonId(_bonid);
                if (listTypes != null && listTypes.Count > 0) {
                    return listTypes.First().Key;
                }
            }
            return null;
        }

        // We are taking a listValue BonID sting and checking to see if that value exists within the ListType that's being supplied.
        public static ListValue GetListValueByBonId(IClientDataProvider _dataProvider, Guid _listTypeGuid, string _bonid)
        {
           if (!string.IsNullOrEmpty(_bonid)) {
                var listValues = _dataProvider.GetListValuesByBonId(_listTypeGuid, _bonid);
                if (listValues != null && listValues.Count > 0) {
                    return listValues.First().Value;
                }
            }
           return null;
        }

        // This is a method to get the listValue GUIDs out of the supplied listType, returning null when no value is found.
        public static Guid? GetListValueGuidByBonId(IClientDataProvider _dataProvider, Guid _listTypeGuid, string _bonid) {
            ListValue listValue = FacadeHelper.GetListValueByBonId(_dataProvider, _listTypeGuid, _bonid);
            if (listValue != null) {
                return listValue.Guid;
            }
            return null;
        }
    }
}
