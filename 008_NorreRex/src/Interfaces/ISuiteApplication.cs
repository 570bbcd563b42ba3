/*
 * Contract that SuiteManager drives. It assigns SuiteManager and InstanceGuid, calls SetStartParam
 * and applicationName, then runs start on its own thread. For a single-instance relaunch it uses
 * ApplicationGuid to match and bringToFront. The new* and breadcrumb members receive
 * notifications.
 */
using System;
using System.Collections.Generic;
using NorreRex.Managers;
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface ISuiteApplication
    {
        SuiteManager SuiteManager { get; set; }
        Guid InstanceGuid { get; set; }

        Guid ApplicationGuid { get; }

        void start();
        void bringToFront();
        string applicationName();
        bool shutdown();

        void newClientReceived();
        void breadcrumbDropped(Position breadcrumb);

        void newItems(List<Guid> items);
        void newParties(List<Guid> parties);
        void newInspections(List<Guid> inspections);
        void newSystemUsers(List<Guid> systemUsers);
        void newListTypes(List<Guid> listTypes);
        void newListTypeGroups(List<Guid> listTypeGroups);
        void SetStartParam(object _param);
    }
}
