/*
 * Starts an RFID inventory on the singleton with no reader attached, using a recorder delegate
 * whose filter accepts every EPC and which counts found tags. The started inventory becomes the
 * active one, holds no tags and reports no finds. A second start while it runs throws. The Android
 * application host and the singleton are created first, before Singleton() and the connection are
 * used.
 */
using System;
using Android.App;
using PrivoTia;
using Xunit;

namespace NorreRex.Tests
{
    public class UgiTests
    {
        class Recorder : IUgiInventoryDelegate
        {
            /// <summary>
            /// Found is raised only by InventoryTagFound; every other callback does nothing.
            /// </summary>
            public int Found;
            public void InventoryDidStart() { }
            public void InventoryDidStop(UgiInventory.InventoryResults result) { }
            public bool InventoryFilter(UgiEpc epc) => true;
            public void InventoryTagChanged(UgiTag tag, bool firstFind) { }
            public void InventoryTagFound(UgiTag tag, UgiDetailedPerReadData[] detailedPerReadData) { Found++; }
            public void InventoryTagSubsequentFinds(UgiTag tag, int count, UgiDetailedPerReadData[] detailedPerReadData) { }
            public void InventoryHistoryInterval() { }
        }

        [Fact]
        public void InventoryRunsWithoutAReaderAndAllowsOneAtATime()
        {
            AndroidHost.CreateApplication();
            Ugi.CreateSingleton();
            var ugi = Ugi.Singleton();
            ugi.OpenConnection();
            var config = UgiRfidConfiguration.ConfigWithInventoryType(UgiRfidConfiguration.InventoryTypes.InventoryDistance);
            var recorder = new Recorder();

            var inventory = ugi.StartInventory(recorder, config);
            Assert.Same(inventory, ugi.ActiveInventory);
            Assert.Empty(inventory.Tags);
            Assert.Equal(0, recorder.Found);
            // xUnit's Throws demands exactly Exception, not a subclass of it.
            Assert.Throws<Exception>(() => ugi.StartInventory(recorder, config));

            // The inventory is stopped before the connection is closed, with an empty completion
            // callback.
            inventory.StopInventory(() => { });
            ugi.CloseConnection();
        }
    }
}
