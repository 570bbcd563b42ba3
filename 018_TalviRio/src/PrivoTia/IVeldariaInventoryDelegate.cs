using System;
using System.Linq;
using Android.Runtime;
using PrivoTia;

namespace PrivoTia
{
    // -------------------
    // This interface is used for providing callbacks by the inventory system onto a class that the developer implements. The developer can specify callbacks either
    // by creating a VeldariaInventoryDelegate and specifying function pointers, or by deriving a class from this one, and overriding its functions. Note that sometimes
    // an inventoryTagChanged can occur within the same read cycle.. this happens if a tag is mutated during the read cycle. Sometimes a tag will occur one cycle but not
    // another if it is heavily occluded. Sometimes a tag can have a new EPC if it is remagneitzed. This can all occur simultaneously in the same read cycle.
    // Given the architecture of the underlying system, the delegate is automatically called by the inventory system.
    public interface IUgiInventoryDelegate
    {
        /// <summary>
        /// This interface is called when the underlying inventory mechanism starts).
        /// </summary>
        void InventoryDidStart();

        /// <summary>
        /// This interface is called when the underlying inventory mechanism stops as determined by an inventory stop,
        /// or if the app is shutting down.. or if the connection to the hardware is lost.
        /// </summary>
        /// <param name="result">Indicates the output of inventory stop exactly.</param>
        void InventoryDidStop (UgiInventory.InventoryResults result);


        /// <summary>
        /// Autoamtically called by underlying inventory system (called before inventoryTagFound).. this is a pass-thru which gives you a chance
        /// to filter specific tags and decide if they are really named in your inventory
        /// </summary>
        /// <returns>true if the tag is to be allowed.. to be discovered by inventory, or false if the tag should be ignored totally..
        /// as if the underlying inventory didn't perceive the tag at all. The default behavior is that all tags are allowed, and 
        /// it isn't necessary to override this property unless you want to set some filtering conditions.</returns>
        /// <param name="epc">the tag specific EPC number as UTF8-encoded NSString.</param>
        bool InventoryFilter (UgiEpc epc);

        /// <summary>
        /// This interface is called after the underlying inventory mechanism starts, and under most circumstances if the
        /// "findNewTags" method is called in underlying inventory. This method is subtly different from nearly all methods
        /// since it defines a firstFind vs. non-firstFind. The goal of the interface is to allow you to (1) not worry about
        /// most tags that are found simultaneously within an inventory cycle (see inventoryTagFound above).. since that
        /// is a much more reliable timer to wait for in any actual Rfid system .. and most signficiant changes can occurr
        /// there... and (2) makes some models relating Mpc's a bit easier since tags that change EPC can be found simply
        /// allows a mapping in a dictionary and no other code using a 1:1 relationship between an Epc and an item.. which
        /// some might find desirable in certain models. The most important of these reasons is to allow a list to be built 
        /// of found tags in conjuction with other .. completely separate, and non time sensitive discoveries. So, you could for instance,
        /// find tags in this interface simultaneously with your own syncronization of housekeeping tags or the name of a warehouse
        /// so that simultaneously you have information about your Tag object discovery within this inventory interface..
        /// an item to do a Epc <:> TagID mapping in your own model iff you design to do that.. as well the name of the warehouse that
        /// you want to be associated with these tags.. all in the same inventory cycle.. since inventoryTagFound might be too early usually
        /// to try and sync in this way.
        /// 
        /// Now on some systems--low-FPS--and/or where findNewTags is called every cycle.. this method can be called for each and every cycle
        /// and in principle referred to as "subsequent finds." In many cases though, you will never see this firstFind method.. so you don't
        /// have to base your model/system/interface on whether a tag made it into this interface, or you can also expect every tag that you see within 2-3 cycles of a read to run this interface.. which means
        /// that the inventoryTagFirstFind would pretty much run every time, so that inventoryTagFirstFind superceeds inventoryDidFindTag but
        /// inventoryDidFindTag is still quite useful to a system as well. See these specs in invenoryDidFindTag as well for more details. 
        /// 
        /// This function is called before inventoryTagFound, usually.. but you shouldn't make a connection between these tags and inventoryTagFound unless you
        /// have a reason to do so through identity.
        /// </summary>
        /// <param name="tag">A VeldariaTag object found during inventory. This parameter is a little different from inventoryTagFound 
        /// </param>
        /// <param name="firstFind">True if this interval is executing a firstFind, or False if its in a system to allow subsequentFinds.
        /// Most applications might filter on a firstFind versus a subsequentFind, but the inverse can also be true--an application might
        /// filter this to handle most situations with a firstFind, and then treat subsequentFinds as somewhat edge cases.. which also depends
        /// upon the way inventory is being call.. inventoryOnce, continuous inventory, and so on.</param>
        void InventoryTagChanged (UgiTag tag, bool firstFind);


        /// <summary>
        /// Automatically called by underlying inventory system.. see supportInventory and supportContinuousInventory for details.
        /// This is also generally one of the more useful callbacks of the inventory system. It is called at least
        /// once for every tag discovered, but you also can discover tags at a high rate if you wish. This also means that you also can assume that tags can
        /// flow in and out of inventory without realizing it since the underlying system usually tries to find everything it can.. and return things as it can.
        /// This function can also become relevant to questions of beamforming times, or how many times you see particular tags, and other timing related questions.
        /// </summary>
        /// <param name="tag">the tag <see cref="PrivoTia.VeldariaTag"/></param>
        /// <param name="detailedPerReadData">this extra data is returned per read. Note that the tag is only in existence across
        /// the complete read of inventory.. so if a tag is read two times in a sequential read, there will two of these data objects
        /// in sequence. You can also use the "channel" value to see a reflection of the number of reads that the hardware actually did.
        /// In some cases, the FPS tried performed equals the "channel" rate... or, if a tag is found on a unique channel, but the system
        /// is configured for N number of channels, you could in that system see channel counts go 1,2,3....100 a well.. depending upon the system.
        /// Usually this library configures a grokkerRFID with just two channels per read.. so channel counts increase to just 2 per read in the
        /// output...</param>
        void InventoryTagFound (UgiTag tag, UgiDetailedPerReadData[] detailedPerReadData);


        /// <summary>
        /// Called each time a subsequent locate of a tag is performed, and because of the means of identifying when this tag was
        /// discovered, usually is already in a tag subsequent to the first find, so that this is actually identifying non-firstFind search
        /// things.
        /// </summary>
        /// <param name="tag">the tag</param>
        void InventoryTagSubsequentFinds (UgiTag tag, int count, UgiDetailedPerReadData[] detailedPerReadData);

        /// <summary>
        /// Called after a given number of hardware cycles has been run. Timing of this interval is controlled by (VeldariaInventory) setHistoryIntervalTime
        /// per second. You can use this interval to do periodic tasks while inventory is running.. but this interval is quite versatile and in
        /// general should be implemented in 3 ways. The "natural" way that the internal grokker hardware and internal tag database works is that
        /// shared information is emitted and consumed with this call--read the VeldariaInventory class comments for (VeldariaInventory) setInventoryHistoryIntervalTime
        /// for high detail. Basically debugging systems should use this. For instance, you could call Grokker.updateInformation within this, or download
        /// information that you would ordinarily want between reads.. this process can also add in some offset delays between lists without harming
        /// overnall performance. As well you can find tags quite easily during this interval period.
        /// 
        /// The philosophy of this call back is complex simultaneously with inventoryStart.. since the Grokker Rfid hardware can be executing inventory
        /// perpetually. During this time, it assembles information using all FPM's, and takes 2 channel readings per FPM, readings which are both stored
        /// and informational. Once this info is transfered to the client, this information can be used to adaptively assess noise during time of flight
        /// calculations so that the beam forming can adapt to noisy RF conditions. In addition, during this cycle, the complete list of tags found during
        /// the last cycle are available, and this list is always being duplicated and copied for the client--it is process/thread safe, providing
        /// an independent history of tag discovery to the client at any time. The vast majority of these lists are unchanged, so it isn't expensive.
        /// The irregularity design this algorithm stems from antenna design and commonly seen tag physics-- which requires overlap in reading tags,
        /// so that low read rate scenarios (low QPS) can be better designed, including covering RF dead zones better.. where greater density and availbility
        /// of FPMs is advantageous. As well, this algorithm becomes necessary when channel hopping is enabled so that long channel hop dead zones,
        /// specificaly with every VeldariaTag and its historical values that persist for a time period can be considered during timestep steps.
        /// 
        /// This philosophy, of a continually running inventory thread saving ultra-rich information to a data structure from which one can safely copy
        /// information from, necessarily introduces multi-threaded system design into an application. External code usually discerns what a start of inventory
        /// means, or end of inventory means, or certain informational styles means on its own. What this delivery mechanism means is that the "primary" source
        /// of information comes from inventory_did_find_tag, which is shared by but not limited to inventory start/end. What this delivery mechanism implies
        /// to a multithreaded system is that in practice, both individual parameters within certain VeldariaTags, and perhaps most significantly atomic transactions
        /// involving VeldariaTags that update over time can transpire between copy-start and copy-end, and so at any moment on a busy workload, the information you
        /// are given lags reality by a bit, and so for instance, has the array length of the tags you have been delivered, and the contents of VeldariaTags, etc.
        /// All of this is fine and in this paradigm since a perpertually running system is models a "big" now, where information is generated and complete and
        /// citational and not detached from history..So a new model emerges. One in which race conditions don'Tag accidentally happen. A
        /// contrived example: Imagine a system that copies a tag list within the inventory cycle, but then tries to do UI updates from that tag list during
        /// inventory_did_stop... copy times for tag lists are usually overlapping a start and end of inventory, and so at that point in time, while starting is
        /// safe, ending isn't.. and so its natural to sever, take, end inventory, to assume completion of work, and then use that work in call back.
        ///
        /// Interference between such callback's and multithreaded systems are avoided by neatly packaging these interfaces.. with inventory_did_start and inventory_did_stop
        /// letting you know when a tag list is actually available as creating a well defined portal, within which you do can do a lot work, a lot of the time
        /// to avoid interference.
        /// </summary>
        ///
        void InventoryHistoryInterval ();
    }
}

namespace TalviRio
{
    // -------------------------------
    [Register("com/dratanex/api/UgiInventoryDelegate$InventoryDidStartListener", "", "TalviRio.IUgiInventoryDelegateInventoryDidStartListenerInvoker")]
    public interface IUgiInventoryDelegateInventoryDidStartListener : IJavaObject, IDisposable
    {
        /// <summary>
        /// The Register attribute binds this method to the Java method inventoryDidStart with the
        /// JNI signature "()V", meaning no arguments and no result. The third part names the
        /// invoker type and the assembly ZalbeBex, so renaming either stops the runtime from
        /// finding the handler.
        /// </summary>
        [global::Android.Runtime.Register("inventoryDidStart", "()V", "GetInventoryDidStartHandler:TalviRio.IUgiInventoryDelegateInventoryDidStartListenerInvoker, ZalbeBex")]
        void InventoryDidStart();
        
    }

    // -------------------------------
    [Register("com/dratanex/api/UgiInventoryDelegate$InventoryDidStopListener", "", "TalviRio.IUgiInventoryDelegateInventoryDidStopListenerInvoker")]
    public interface IUgiInventoryDelegateInventoryDidStopListener : IJavaObject, IDisposable
    {
        /// <summary>
        /// The signature "(I)V" means the Java side passes a plain int. The C# delegate uses
        /// VeldariaInventory.InventoryResults instead, so the int must be turned into that type
        /// somewhere before it reaches the delegate.
        /// </summary>
        [global::Android.Runtime.Register("inventoryDidStop", "(I)V", "GetInventoryDidStop_IHandler:TalviRio.IUgiInventoryDelegateInventoryDidStopListenerInvoker, ZalbeBex")]
        void InventoryDidStop(int p0);
        
    }

    // -------------------------------
    [Register("com/dratanex/api/UgiInventoryDelegate$InventoryFilterListener", "", "TalviRio.IUgiInventoryDelegateInventoryFilterListenerInvoker")]
    public interface IUgiInventoryDelegateInventoryFilterListener : IJavaObject, IDisposable
    {
        /// <summary>
        /// The signature "(Lcom/dratanex/api/VeldariaEpc;)Z" takes a VeldariaEpc object and returns
        /// a boolean. That boolean decides whether the tag is kept or ignored.
        /// </summary>
        [global::Android.Runtime.Register("inventoryFilter", "(Lcom/dratanex/api/UgiEpc;)Z", "GetInventoryFilter_Lcom_dratanex_api_UgiEpc_Handler:TalviRio.IUgiInventoryDelegateInventoryFilterListenerInvoker, ZalbeBex")]
        bool InventoryFilter(UgiEpc p0);
        
    }

    // -------------------------------
    [Register("com/dratanex/api/UgiInventoryDelegate$InventoryFilterLowLevelListener", "", "TalviRio.IUgiInventoryDelegateInventoryFilterLowLevelListenerInvoker")]
    public interface IUgiInventoryDelegateInventoryFilterLowLevelListener : IJavaObject, IDisposable
    {
        /// <summary>
        /// The signature "([B)Z" takes a raw byte array and returns a boolean. This is a
        /// lower-level filter than InventoryFilter: it works on bytes, not a VeldariaEpc. Nothing
        /// in the C# IVeldariaInventoryDelegate matches it.
        /// </summary>
        [global::Android.Runtime.Register("inventoryFilterLowLevel", "([B)Z", "GetInventoryFilterLowLevel_arrayBHandler:TalviRio.IUgiInventoryDelegateInventoryFilterLowLevelListenerInvoker, ZalbeBex")]
        bool InventoryFilterLowLevel(byte[] p0);
        
    }

    // -------------------------------
    [Register("com/dratanex/api/UgiInventoryDelegate$InventoryHistoryIntervalListener", "", "TalviRio.IUgiInventoryDelegateInventoryHistoryIntervalListenerInvoker")]
    public interface IUgiInventoryDelegateInventoryHistoryIntervalListener : IJavaObject, IDisposable
    {
        /// <summary>
        /// The signature "()V" takes no data. The callback only marks that a history interval has
        /// passed.
        /// </summary>
        [global::Android.Runtime.Register("inventoryHistoryInterval", "()V", "GetInventoryHistoryIntervalHandler:TalviRio.IUgiInventoryDelegateInventoryHistoryIntervalListenerInvoker, ZalbeBex")]
        void InventoryHistoryInterval();
        
    }

    // -------------------------------
    [Register("com/dratanex/api/UgiInventoryDelegate$InventoryTagChangedListener", "", "TalviRio.IUgiInventoryDelegateInventoryTagChangedListenerInvoker")]
    public interface IUgiInventoryDelegateInventoryTagChangedListener : IJavaObject, IDisposable
    {
        /// <summary>
        /// The signature "(Lcom/dratanex/api/VeldariaTag;Z)V" takes the tag and a boolean, which
        /// maps to firstFind in IVeldariaInventoryDelegate.
        /// </summary>
        [global::Android.Runtime.Register("inventoryTagChanged", "(Lcom/dratanex/api/UgiTag;Z)V", "GetInventoryTagChanged_Lcom_dratanex_api_UgiTag_ZHandler:TalviRio.IUgiInventoryDelegateInventoryTagChangedListenerInvoker, ZalbeBex")]
        void InventoryTagChanged(UgiTag p0, bool p1);
        
    }

    // -------------------------------
	[Register("com/dratanex/api/UgiInventoryDelegate$InventoryTagFoundListener", "", "TalviRio.IUgiInventoryDelegateInventoryTagFoundListenerInvoker")]
	public interface IUgiInventoryDelegateInventoryTagFoundListener : IJavaObject, IDisposable
    {
        /// <summary>
        /// The "[L...;" part of the signature is a Java array of objects. The "$" in
        /// VeldariaInventory$DetailedPerReadData marks a class nested inside VeldariaInventory. The
        /// array order follows what the Java side sends.
        /// </summary>
        [global::Android.Runtime.Register("inventoryTagFound", "(Lcom/dratanex/api/UgiTag;[Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)V", "GetInventoryTagFound_Lcom_dratanex_api_UgiTag_arrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_Handler:TalviRio.IUgiInventoryDelegateInventoryTagFoundListenerInvoker, ZalbeBex")]
        void InventoryTagFound(UgiTag p0, UgiInventory.DetailedPerReadData [] p1);
        
    }

    // -------------------------------
    [Register("com/dratanex/api/UgiInventoryDelegate$InventoryTagSubsequentFindsListener", "", "TalviRio.IUgiInventoryDelegateInventoryTagSubsequentFindsListenerInvoker")]
    public interface IUgiInventoryDelegateInventoryTagSubsequentFindsListener : IJavaObject, IDisposable
    {

        /// <summary>
        /// The signature "(Lcom/dratanex/api/VeldariaTag;I[L...;)V" takes the tag, an int count, and
        /// the per-read data array, in that order. The C# parameters must stay in the same order
        /// for the binding to match.
        /// </summary>
        [global::Android.Runtime.Register("inventoryTagSubsequentFinds", "(Lcom/dratanex/api/UgiTag;I[Lcom/dratanex/api/UgiInventory$DetailedPerReadData;)V", "GetInventoryTagSubsequentFinds_Lcom_dratanex_api_UgiTag_IarrayLcom_dratanex_api_UgiInventory_DetailedPerReadData_Handler:TalviRio.IUgiInventoryDelegateInventoryTagSubsequentFindsListenerInvoker, ZalbeBex")]
        void InventoryTagSubsequentFinds(UgiTag p0, int p1, UgiInventory.DetailedPerReadData [] p2);
        
    }
}
