/*
 * Exposes a Java configuration object, its builder and four of its nested Java enums to C#, doing
 * all work through JNI field reads and writes and method calls. Each instance property keeps one
 * static field ID; whichever of its getter or setter runs first looks the ID up, and every later
 * access by any instance reuses it. The nested builder is configured through with* calls that each
 * return a builder wrapper, and Build returns a new configuration wrapper. The enum wrappers
 * supply the values taken by the object-typed fields and builder methods, and static members read
 * Java-side presets and limits. Static n_ callbacks carry calls that arrive from Java into C#
 * overrides of the virtual methods.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace TalviRio
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']"
	[global::Android.Runtime.Register ("com/dratanex/api/UgiRfidConfiguration", DoNotGenerateAcw=true)]
	public class UgiRfidConfiguration : global::Java.Lang.Object {

		/// <summary>
		/// Static slot for the JNI field ID of the Java boolean field continual, shared by every
		/// wrapper instance; IntPtr.Zero means it has not been looked up yet. A field ID stays
		/// valid while its class is loaded, so one lookup per process is enough and later accesses
		/// skip the by-name search.
		/// </summary>
		static IntPtr continual_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='continual']"
		[Register ("continual")]
		public bool Continual {
			// The first read on any instance resolves the ID against class_ref with signature Z,
			// the JNI code for a Java boolean. Every later read goes straight to GetBooleanField
			// on this object's Handle, so the wrapper must still hold a live Java reference when
			// it is read.
			get {
				if (continual_jfieldId == IntPtr.Zero)
					continual_jfieldId = JNIEnv.GetFieldID (class_ref, "continual", "Z");
				return JNIEnv.GetBooleanField (Handle, continual_jfieldId);
			}
			// The setter repeats the lookup guard because it can be the first accessor called on
			// any instance. Whichever accessor runs first fills the shared ID and the other reuses
			// it. The value is written as given, with no check in this wrapper.
			set {
				if (continual_jfieldId == IntPtr.Zero)
					continual_jfieldId = JNIEnv.GetFieldID (class_ref, "continual", "Z");
				JNIEnv.SetField (Handle, continual_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached field ID for the boolean field delayAfterSelect, filled on first use by either
		/// accessor below and reused for every instance afterwards.
		/// </summary>
		static IntPtr delayAfterSelect_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='delayAfterSelect']"
		[Register ("delayAfterSelect")]
		public bool DelayAfterSelect {
			// Reads the Java boolean each time; only the field ID is kept on the C# side, so a
			// change made by Java code is seen by the next read.
			get {
				if (delayAfterSelect_jfieldId == IntPtr.Zero)
					delayAfterSelect_jfieldId = JNIEnv.GetFieldID (class_ref, "delayAfterSelect", "Z");
				return JNIEnv.GetBooleanField (Handle, delayAfterSelect_jfieldId);
			}
			// Writes the flag into the Java object at once; there is no pending managed copy, so
			// Java code reading this object sees the new value right away.
			set {
				if (delayAfterSelect_jfieldId == IntPtr.Zero)
					delayAfterSelect_jfieldId = JNIEnv.GetFieldID (class_ref, "delayAfterSelect", "Z");
				JNIEnv.SetField (Handle, delayAfterSelect_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID slot for detailedPerReadData, resolved lazily with signature Z like the other
		/// boolean fields.
		/// </summary>
		static IntPtr detailedPerReadData_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='detailedPerReadData']"
		[Register ("detailedPerReadData")]
		public bool DetailedPerReadData {
			// A JNI boolean maps straight to a C# bool, so the returned value needs no conversion.
			get {
				if (detailedPerReadData_jfieldId == IntPtr.Zero)
					detailedPerReadData_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadData", "Z");
				return JNIEnv.GetBooleanField (Handle, detailedPerReadData_jfieldId);
			}
			// Only this flag is stored; the memory-bank, word-offset and read-count fields below
			// are set through their own properties, and nothing here keeps them consistent with
			// this flag.
			set {
				if (detailedPerReadData_jfieldId == IntPtr.Zero)
					detailedPerReadData_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadData", "Z");
				JNIEnv.SetField (Handle, detailedPerReadData_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID slot for detailedPerReadMemoryBank1, an object field whose Java type is the
		/// nested MemoryBank enum. Its signature is the L...; form naming that nested class, with $
		/// separating the outer and inner class names as JNI requires.
		/// </summary>
		static IntPtr detailedPerReadMemoryBank1_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='detailedPerReadMemoryBank1']"
		[Register ("detailedPerReadMemoryBank1")]
		public global::TalviRio.UgiRfidConfiguration.MemoryBank DetailedPerReadMemoryBank1 {
			// Object fields need a reference round trip. GetObjectField hands back a new local
			// reference, and TransferLocalRef passes ownership of it to GetObject, which releases
			// it once the managed wrapper has been found or made. A Java null in the field comes
			// back as null.
			get {
				if (detailedPerReadMemoryBank1_jfieldId == IntPtr.Zero)
					detailedPerReadMemoryBank1_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadMemoryBank1", "Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;");
				return GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (JNIEnv.GetObjectField (Handle, detailedPerReadMemoryBank1_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			// Storing an object field needs a JNI reference to the Java object behind the managed
			// enum wrapper; the three steps below make one, store it and then free it.
			set {
				if (detailedPerReadMemoryBank1_jfieldId == IntPtr.Zero)
					detailedPerReadMemoryBank1_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadMemoryBank1", "Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;");
				// ToLocalJniHandle creates a new local reference to the enum constant's Java
				// object, which is the form SetField takes for object fields.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				// Once SetField returns, the Java field holds its own strong reference to the enum
				// constant, so the local reference is no longer needed to keep the constant
				// reachable.
				JNIEnv.SetField (Handle, detailedPerReadMemoryBank1_jfieldId, local_value);
				// Deleting the local reference at once keeps the JNI local reference table from
				// growing when many setters run before control returns to Java; the local table
				// has a bounded size per native frame.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID slot for detailedPerReadMemoryBank2; it has the same MemoryBank signature as
		/// the first bank field but is resolved and cached on its own.
		/// </summary>
		static IntPtr detailedPerReadMemoryBank2_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='detailedPerReadMemoryBank2']"
		[Register ("detailedPerReadMemoryBank2")]
		public global::TalviRio.UgiRfidConfiguration.MemoryBank DetailedPerReadMemoryBank2 {
			// Same ownership transfer as the first bank getter: the local reference from
			// GetObjectField ends up released by GetObject, leaving only the returned wrapper.
			get {
				if (detailedPerReadMemoryBank2_jfieldId == IntPtr.Zero)
					detailedPerReadMemoryBank2_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadMemoryBank2", "Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;");
				return GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (JNIEnv.GetObjectField (Handle, detailedPerReadMemoryBank2_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			// Mirrors the first bank setter; the two bank fields are independent, and nothing here
			// makes them equal or different.
			set {
				if (detailedPerReadMemoryBank2_jfieldId == IntPtr.Zero)
					detailedPerReadMemoryBank2_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadMemoryBank2", "Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, detailedPerReadMemoryBank2_jfieldId, local_value);
				// The reference is freed only after SetField has copied it into the field;
				// reversing these two lines would store a reference that had already been deleted.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID for detailedPerReadNumReads, resolved with signature I, the JNI code for a
		/// 32-bit Java int.
		/// </summary>
		static IntPtr detailedPerReadNumReads_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='detailedPerReadNumReads']"
		[Register ("detailedPerReadNumReads")]
		public int DetailedPerReadNumReads {
			// GetIntField returns the Java int unchanged; Java int and C# int are both 32-bit
			// signed, so no conversion or overflow can occur between them.
			get {
				if (detailedPerReadNumReads_jfieldId == IntPtr.Zero)
					detailedPerReadNumReads_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadNumReads", "I");
				return JNIEnv.GetIntField (Handle, detailedPerReadNumReads_jfieldId);
			}
			// Any int is written without checks, negatives included; for example -1 is stored as
			// -1, and only Java code reading the field decides what it means.
			set {
				if (detailedPerReadNumReads_jfieldId == IntPtr.Zero)
					detailedPerReadNumReads_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadNumReads", "I");
				JNIEnv.SetField (Handle, detailedPerReadNumReads_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for detailedPerReadWordOffset1, an int field handled with the same lazy lookup
		/// as the others.
		/// </summary>
		static IntPtr detailedPerReadWordOffset1_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='detailedPerReadWordOffset1']"
		[Register ("detailedPerReadWordOffset1")]
		public int DetailedPerReadWordOffset1 {
			// Returns the Java int as is; the range is the full 32-bit signed range, -2147483648
			// to 2147483647.
			get {
				if (detailedPerReadWordOffset1_jfieldId == IntPtr.Zero)
					detailedPerReadWordOffset1_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadWordOffset1", "I");
				return JNIEnv.GetIntField (Handle, detailedPerReadWordOffset1_jfieldId);
			}
			// No bound against any memory-bank size is applied in this wrapper; the value goes
			// straight into the Java field.
			set {
				if (detailedPerReadWordOffset1_jfieldId == IntPtr.Zero)
					detailedPerReadWordOffset1_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadWordOffset1", "I");
				JNIEnv.SetField (Handle, detailedPerReadWordOffset1_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for detailedPerReadWordOffset2, the int counterpart of the first offset field,
		/// cached separately from it.
		/// </summary>
		static IntPtr detailedPerReadWordOffset2_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='detailedPerReadWordOffset2']"
		[Register ("detailedPerReadWordOffset2")]
		public int DetailedPerReadWordOffset2 {
			// Reads the second offset from the Java object on each call, with no managed copy kept
			// between calls.
			get {
				if (detailedPerReadWordOffset2_jfieldId == IntPtr.Zero)
					detailedPerReadWordOffset2_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadWordOffset2", "I");
				return JNIEnv.GetIntField (Handle, detailedPerReadWordOffset2_jfieldId);
			}
			// Writes the second offset unchanged; setting it has no effect on
			// detailedPerReadWordOffset1.
			set {
				if (detailedPerReadWordOffset2_jfieldId == IntPtr.Zero)
					detailedPerReadWordOffset2_jfieldId = JNIEnv.GetFieldID (class_ref, "detailedPerReadWordOffset2", "I");
				JNIEnv.SetField (Handle, detailedPerReadWordOffset2_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for the boolean field forceTari25, cached on first use with signature Z.
		/// </summary>
		static IntPtr forceTari25_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='forceTari25']"
		[Register ("forceTari25")]
		public bool ForceTari25 {
			// Reads the current Java value; between a getter and a later setter no lock is held,
			// so a read-then-write from two threads can interleave.
			get {
				if (forceTari25_jfieldId == IntPtr.Zero)
					forceTari25_jfieldId = JNIEnv.GetFieldID (class_ref, "forceTari25", "Z");
				return JNIEnv.GetBooleanField (Handle, forceTari25_jfieldId);
			}
			// Stores the flag directly in the Java object with no validation.
			set {
				if (forceTari25_jfieldId == IntPtr.Zero)
					forceTari25_jfieldId = JNIEnv.GetFieldID (class_ref, "forceTari25", "Z");
				JNIEnv.SetField (Handle, forceTari25_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID slot for the boolean field hf, resolved with signature Z on first access.
		/// </summary>
		static IntPtr hf_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='hf']"
		[Register ("hf")]
		public bool Hf {
			// Reads the Java boolean hf from this object on each call.
			get {
				if (hf_jfieldId == IntPtr.Zero)
					hf_jfieldId = JNIEnv.GetFieldID (class_ref, "hf", "Z");
				return JNIEnv.GetBooleanField (Handle, hf_jfieldId);
			}
			// Writes hf directly; the hfInventory* flags and hfIso15693use16slots below are
			// separate fields and are not changed by this setter.
			set {
				if (hf_jfieldId == IntPtr.Zero)
					hf_jfieldId = JNIEnv.GetFieldID (class_ref, "hf", "Z");
				JNIEnv.SetField (Handle, hf_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID slot for the boolean field hfInventoryFelica, one of four hfInventory* flags
		/// each cached in its own slot.
		/// </summary>
		static IntPtr hfInventoryFelica_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='hfInventoryFelica']"
		[Register ("hfInventoryFelica")]
		public bool HfInventoryFelica {
			// Reads this one flag; the other hfInventory* flags must be read through their own
			// properties.
			get {
				if (hfInventoryFelica_jfieldId == IntPtr.Zero)
					hfInventoryFelica_jfieldId = JNIEnv.GetFieldID (class_ref, "hfInventoryFelica", "Z");
				return JNIEnv.GetBooleanField (Handle, hfInventoryFelica_jfieldId);
			}
			// Writes this flag only; nothing here requires hf to be set as well.
			set {
				if (hfInventoryFelica_jfieldId == IntPtr.Zero)
					hfInventoryFelica_jfieldId = JNIEnv.GetFieldID (class_ref, "hfInventoryFelica", "Z");
				JNIEnv.SetField (Handle, hfInventoryFelica_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID slot for hfInventoryISO14443A, resolved lazily with signature Z.
		/// </summary>
		static IntPtr hfInventoryISO14443A_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='hfInventoryISO14443A']"
		[Register ("hfInventoryISO14443A")]
		public bool HfInventoryISO14443A {
			// Reads the flag from the Java object each time it is called.
			get {
				if (hfInventoryISO14443A_jfieldId == IntPtr.Zero)
					hfInventoryISO14443A_jfieldId = JNIEnv.GetFieldID (class_ref, "hfInventoryISO14443A", "Z");
				return JNIEnv.GetBooleanField (Handle, hfInventoryISO14443A_jfieldId);
			}
			// Writes the flag as given; setting several hfInventory* flags at once is not
			// prevented here.
			set {
				if (hfInventoryISO14443A_jfieldId == IntPtr.Zero)
					hfInventoryISO14443A_jfieldId = JNIEnv.GetFieldID (class_ref, "hfInventoryISO14443A", "Z");
				JNIEnv.SetField (Handle, hfInventoryISO14443A_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID slot for hfInventoryISO15693, cached on first use.
		/// </summary>
		static IntPtr hfInventoryISO15693_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='hfInventoryISO15693']"
		[Register ("hfInventoryISO15693")]
		public bool HfInventoryISO15693 {
			// Reads the flag straight from the Java object.
			get {
				if (hfInventoryISO15693_jfieldId == IntPtr.Zero)
					hfInventoryISO15693_jfieldId = JNIEnv.GetFieldID (class_ref, "hfInventoryISO15693", "Z");
				return JNIEnv.GetBooleanField (Handle, hfInventoryISO15693_jfieldId);
			}
			// Writes the flag; it is stored apart from hfIso15693use16slots, which has its own
			// field.
			set {
				if (hfInventoryISO15693_jfieldId == IntPtr.Zero)
					hfInventoryISO15693_jfieldId = JNIEnv.GetFieldID (class_ref, "hfInventoryISO15693", "Z");
				JNIEnv.SetField (Handle, hfInventoryISO15693_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID slot for hfInventoryTopaz, the last of the four hfInventory* flags.
		/// </summary>
		static IntPtr hfInventoryTopaz_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='hfInventoryTopaz']"
		[Register ("hfInventoryTopaz")]
		public bool HfInventoryTopaz {
			// Reads the Java boolean each call.
			get {
				if (hfInventoryTopaz_jfieldId == IntPtr.Zero)
					hfInventoryTopaz_jfieldId = JNIEnv.GetFieldID (class_ref, "hfInventoryTopaz", "Z");
				return JNIEnv.GetBooleanField (Handle, hfInventoryTopaz_jfieldId);
			}
			// Writes the Java boolean directly.
			set {
				if (hfInventoryTopaz_jfieldId == IntPtr.Zero)
					hfInventoryTopaz_jfieldId = JNIEnv.GetFieldID (class_ref, "hfInventoryTopaz", "Z");
				JNIEnv.SetField (Handle, hfInventoryTopaz_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID slot for hfIso15693use16slots; the digits are part of the Java field name
		/// passed to GetFieldID, so the name string must match that spelling exactly or the lookup
		/// fails.
		/// </summary>
		static IntPtr hfIso15693use16slots_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='hfIso15693use16slots']"
		[Register ("hfIso15693use16slots")]
		public bool HfIso15693use16slots {
			// Resolves the ID with signature Z and reads the flag.
			get {
				if (hfIso15693use16slots_jfieldId == IntPtr.Zero)
					hfIso15693use16slots_jfieldId = JNIEnv.GetFieldID (class_ref, "hfIso15693use16slots", "Z");
				return JNIEnv.GetBooleanField (Handle, hfIso15693use16slots_jfieldId);
			}
			// Writes the flag with no link to hfInventoryISO15693.
			set {
				if (hfIso15693use16slots_jfieldId == IntPtr.Zero)
					hfIso15693use16slots_jfieldId = JNIEnv.GetFieldID (class_ref, "hfIso15693use16slots", "Z");
				JNIEnv.SetField (Handle, hfIso15693use16slots_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for historyDepth, an int field read and written with signature I.
		/// </summary>
		static IntPtr historyDepth_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='historyDepth']"
		[Register ("historyDepth")]
		public int HistoryDepth {
			// Returns the Java int unchanged on each call.
			get {
				if (historyDepth_jfieldId == IntPtr.Zero)
					historyDepth_jfieldId = JNIEnv.GetFieldID (class_ref, "historyDepth", "I");
				return JNIEnv.GetIntField (Handle, historyDepth_jfieldId);
			}
			// Accepts any int, including 0 and negatives, and stores it without checks.
			set {
				if (historyDepth_jfieldId == IntPtr.Zero)
					historyDepth_jfieldId = JNIEnv.GetFieldID (class_ref, "historyDepth", "I");
				JNIEnv.SetField (Handle, historyDepth_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for historyIntervalMSec, another int field cached on first use.
		/// </summary>
		static IntPtr historyIntervalMSec_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='historyIntervalMSec']"
		[Register ("historyIntervalMSec")]
		public int HistoryIntervalMSec {
			// Reads the int as stored; the wrapper applies no unit conversion, so the value
			// reaches C# exactly as Java holds it.
			get {
				if (historyIntervalMSec_jfieldId == IntPtr.Zero)
					historyIntervalMSec_jfieldId = JNIEnv.GetFieldID (class_ref, "historyIntervalMSec", "I");
				return JNIEnv.GetIntField (Handle, historyIntervalMSec_jfieldId);
			}
			// Writes the int unchanged; for example 250 is stored as 250 with no scaling.
			set {
				if (historyIntervalMSec_jfieldId == IntPtr.Zero)
					historyIntervalMSec_jfieldId = JNIEnv.GetFieldID (class_ref, "historyIntervalMSec", "I");
				JNIEnv.SetField (Handle, historyIntervalMSec_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for initialPowerLevel, resolved with signature D, the JNI code for a 64-bit
		/// Java double.
		/// </summary>
		static IntPtr initialPowerLevel_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='initialPowerLevel']"
		[Register ("initialPowerLevel")]
		public double InitialPowerLevel {
			// GetDoubleField returns the Java double bit for bit as a C# double, since both are
			// IEEE 754 64-bit values.
			get {
				if (initialPowerLevel_jfieldId == IntPtr.Zero)
					initialPowerLevel_jfieldId = JNIEnv.GetFieldID (class_ref, "initialPowerLevel", "D");
				return JNIEnv.GetDoubleField (Handle, initialPowerLevel_jfieldId);
			}
			// Writes the double unchanged; NaN and infinities pass through too, and no comparison
			// with MinAllowablePowerLevel or MaxAllowablePowerLevel happens here.
			set {
				if (initialPowerLevel_jfieldId == IntPtr.Zero)
					initialPowerLevel_jfieldId = JNIEnv.GetFieldID (class_ref, "initialPowerLevel", "D");
				JNIEnv.SetField (Handle, initialPowerLevel_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for initialQValue, an int field.
		/// </summary>
		static IntPtr initialQValue_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='initialQValue']"
		[Register ("initialQValue")]
		public int InitialQValue {
			// Reads the int from this object on each call.
			get {
				if (initialQValue_jfieldId == IntPtr.Zero)
					initialQValue_jfieldId = JNIEnv.GetFieldID (class_ref, "initialQValue", "I");
				return JNIEnv.GetIntField (Handle, initialQValue_jfieldId);
			}
			// Stores the value as given; a caller who wants it inside
			// MinAllowableQValue..MaxAllowableQValue, or between MinQValue and MaxQValue, has to
			// check that before setting.
			set {
				if (initialQValue_jfieldId == IntPtr.Zero)
					initialQValue_jfieldId = JNIEnv.GetFieldID (class_ref, "initialQValue", "I");
				JNIEnv.SetField (Handle, initialQValue_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for the boolean field listenBeforeTalk; it is a different field from
		/// setListenBeforeTalk further down, and the two are cached and stored apart.
		/// </summary>
		static IntPtr listenBeforeTalk_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='listenBeforeTalk']"
		[Register ("listenBeforeTalk")]
		public bool ListenBeforeTalk {
			// Reads listenBeforeTalk only; setListenBeforeTalk is not consulted.
			get {
				if (listenBeforeTalk_jfieldId == IntPtr.Zero)
					listenBeforeTalk_jfieldId = JNIEnv.GetFieldID (class_ref, "listenBeforeTalk", "Z");
				return JNIEnv.GetBooleanField (Handle, listenBeforeTalk_jfieldId);
			}
			// Writes listenBeforeTalk only; the other flag keeps its value.
			set {
				if (listenBeforeTalk_jfieldId == IntPtr.Zero)
					listenBeforeTalk_jfieldId = JNIEnv.GetFieldID (class_ref, "listenBeforeTalk", "Z");
				JNIEnv.SetField (Handle, listenBeforeTalk_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for maxPowerLevel, a double field with signature D.
		/// </summary>
		static IntPtr maxPowerLevel_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='maxPowerLevel']"
		[Register ("maxPowerLevel")]
		public double MaxPowerLevel {
			// Reads the stored maximum as a double.
			get {
				if (maxPowerLevel_jfieldId == IntPtr.Zero)
					maxPowerLevel_jfieldId = JNIEnv.GetFieldID (class_ref, "maxPowerLevel", "D");
				return JNIEnv.GetDoubleField (Handle, maxPowerLevel_jfieldId);
			}
			// Writes the maximum without comparing it to minPowerLevel or initialPowerLevel; for
			// example setting 10.0 while minPowerLevel holds 20.0 is stored as is.
			set {
				if (maxPowerLevel_jfieldId == IntPtr.Zero)
					maxPowerLevel_jfieldId = JNIEnv.GetFieldID (class_ref, "maxPowerLevel", "D");
				JNIEnv.SetField (Handle, maxPowerLevel_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for maxQValue, an int field.
		/// </summary>
		static IntPtr maxQValue_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='maxQValue']"
		[Register ("maxQValue")]
		public int MaxQValue {
			// Reads the stored upper Q value each time.
			get {
				if (maxQValue_jfieldId == IntPtr.Zero)
					maxQValue_jfieldId = JNIEnv.GetFieldID (class_ref, "maxQValue", "I");
				return JNIEnv.GetIntField (Handle, maxQValue_jfieldId);
			}
			// Writes the value with no check against minQValue or the static allowable limits.
			set {
				if (maxQValue_jfieldId == IntPtr.Zero)
					maxQValue_jfieldId = JNIEnv.GetFieldID (class_ref, "maxQValue", "I");
				JNIEnv.SetField (Handle, maxQValue_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for maxReservedBytes, an int field paired by name with minReservedBytes further
		/// down.
		/// </summary>
		static IntPtr maxReservedBytes_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='maxReservedBytes']"
		[Register ("maxReservedBytes")]
		public int MaxReservedBytes {
			// Reads the int unchanged.
			get {
				if (maxReservedBytes_jfieldId == IntPtr.Zero)
					maxReservedBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "maxReservedBytes", "I");
				return JNIEnv.GetIntField (Handle, maxReservedBytes_jfieldId);
			}
			// Stores the int as is; the static MaxAllowableMemoryBankBytes limit is not applied
			// here.
			set {
				if (maxReservedBytes_jfieldId == IntPtr.Zero)
					maxReservedBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "maxReservedBytes", "I");
				JNIEnv.SetField (Handle, maxReservedBytes_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for maxRoundsPerSecond, an int field.
		/// </summary>
		static IntPtr maxRoundsPerSecond_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='maxRoundsPerSecond']"
		[Register ("maxRoundsPerSecond")]
		public int MaxRoundsPerSecond {
			// Returns the stored int each time.
			get {
				if (maxRoundsPerSecond_jfieldId == IntPtr.Zero)
					maxRoundsPerSecond_jfieldId = JNIEnv.GetFieldID (class_ref, "maxRoundsPerSecond", "I");
				return JNIEnv.GetIntField (Handle, maxRoundsPerSecond_jfieldId);
			}
			// Writes any int, zero and negatives included, without checks.
			set {
				if (maxRoundsPerSecond_jfieldId == IntPtr.Zero)
					maxRoundsPerSecond_jfieldId = JNIEnv.GetFieldID (class_ref, "maxRoundsPerSecond", "I");
				JNIEnv.SetField (Handle, maxRoundsPerSecond_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for maxTidBytes, an int field cached on first use.
		/// </summary>
		static IntPtr maxTidBytes_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='maxTidBytes']"
		[Register ("maxTidBytes")]
		public int MaxTidBytes {
			// Reads the int unchanged.
			get {
				if (maxTidBytes_jfieldId == IntPtr.Zero)
					maxTidBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "maxTidBytes", "I");
				return JNIEnv.GetIntField (Handle, maxTidBytes_jfieldId);
			}
			// Writes the int unchanged; minTidBytes is not compared against it.
			set {
				if (maxTidBytes_jfieldId == IntPtr.Zero)
					maxTidBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "maxTidBytes", "I");
				JNIEnv.SetField (Handle, maxTidBytes_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for maxUserBytes, the last of the max*Bytes int fields.
		/// </summary>
		static IntPtr maxUserBytes_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='maxUserBytes']"
		[Register ("maxUserBytes")]
		public int MaxUserBytes {
			// Reads the stored int.
			get {
				if (maxUserBytes_jfieldId == IntPtr.Zero)
					maxUserBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "maxUserBytes", "I");
				return JNIEnv.GetIntField (Handle, maxUserBytes_jfieldId);
			}
			// Stores the int with no upper bound applied in this wrapper.
			set {
				if (maxUserBytes_jfieldId == IntPtr.Zero)
					maxUserBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "maxUserBytes", "I");
				JNIEnv.SetField (Handle, maxUserBytes_jfieldId, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='MAX_RFID_CONFIGURATION_MASK_LENGTH_BYTES']"
		[Register ("MAX_RFID_CONFIGURATION_MASK_LENGTH_BYTES")]
		public const int MaxRfidConfigurationMaskLengthBytes = (int) 12;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='INVENTORY_DISTANCE']"
		[Register ("INVENTORY_DISTANCE")]
		public static global::TalviRio.UgiRfidConfiguration InventoryDistance {
			// Reads the static field INVENTORY_DISTANCE with GetStaticObjectField on the class
			// itself, so no instance Handle is involved. The field is read again on each call, so
			// if Java code reassigns it the next call sees the new object.
			get {
				if (InventoryDistance_jfieldId == IntPtr.Zero)
					InventoryDistance_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INVENTORY_DISTANCE", "Lcom/dratanex/api/UgiRfidConfiguration;");
				// The wrapper returned refers to the same Java object the static field holds, so
				// setting properties on it writes into that shared object and every later reader
				// of this preset sees the change; to alter a preset, pass it to a new Builder
				// instead.
				return GetObject<global::TalviRio.UgiRfidConfiguration> (JNIEnv.GetStaticObjectField (class_ref, InventoryDistance_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='INVENTORY_SHORT_RANGE']"
		[Register ("INVENTORY_SHORT_RANGE")]
		public static global::TalviRio.UgiRfidConfiguration InventoryShortRange {
			// Same static-field read for INVENTORY_SHORT_RANGE, using the ID cached in
			// InventoryShortRange_jfieldId declared near the end of the class.
			get {
				if (InventoryShortRange_jfieldId == IntPtr.Zero)
					InventoryShortRange_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INVENTORY_SHORT_RANGE", "Lcom/dratanex/api/UgiRfidConfiguration;");
				// Ownership of the local reference from the static read passes to GetObject, which
				// frees it after wrapping the shared object.
				return GetObject<global::TalviRio.UgiRfidConfiguration> (JNIEnv.GetStaticObjectField (class_ref, InventoryShortRange_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='LOCATE_DISTANCE']"
		[Register ("LOCATE_DISTANCE")]
		public static global::TalviRio.UgiRfidConfiguration LocateDistance {
			// Reads the LOCATE_DISTANCE preset from the class on each call.
			get {
				if (LocateDistance_jfieldId == IntPtr.Zero)
					LocateDistance_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOCATE_DISTANCE", "Lcom/dratanex/api/UgiRfidConfiguration;");
				// As with the other presets, writes through this wrapper change the shared Java
				// object.
				return GetObject<global::TalviRio.UgiRfidConfiguration> (JNIEnv.GetStaticObjectField (class_ref, LocateDistance_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='LOCATE_SHORT_RANGE']"
		[Register ("LOCATE_SHORT_RANGE")]
		public static global::TalviRio.UgiRfidConfiguration LocateShortRange {
			// Reads the LOCATE_SHORT_RANGE preset from the class on each call.
			get {
				if (LocateShortRange_jfieldId == IntPtr.Zero)
					LocateShortRange_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOCATE_SHORT_RANGE", "Lcom/dratanex/api/UgiRfidConfiguration;");
				// The returned wrapper refers to the Java object in the static field, not to a
				// copy of it.
				return GetObject<global::TalviRio.UgiRfidConfiguration> (JNIEnv.GetStaticObjectField (class_ref, LocateShortRange_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='LOCATE_VERY_SHORT_RANGE']"
		[Register ("LOCATE_VERY_SHORT_RANGE")]
		public static global::TalviRio.UgiRfidConfiguration LocateVeryShortRange {
			// Reads the LOCATE_VERY_SHORT_RANGE preset; its field ID lives in
			// LocateVeryShortRange_jfieldId near the end of the class.
			get {
				if (LocateVeryShortRange_jfieldId == IntPtr.Zero)
					LocateVeryShortRange_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOCATE_VERY_SHORT_RANGE", "Lcom/dratanex/api/UgiRfidConfiguration;");
				// Setting properties on this wrapper writes into the shared preset object.
				return GetObject<global::TalviRio.UgiRfidConfiguration> (JNIEnv.GetStaticObjectField (class_ref, LocateVeryShortRange_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='SINGLE_FIND']"
		[Register ("SINGLE_FIND")]
		public static global::TalviRio.UgiRfidConfiguration SingleFind {
			// Reads the SINGLE_FIND preset from the class on each call.
			get {
				if (SingleFind_jfieldId == IntPtr.Zero)
					SingleFind_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SINGLE_FIND", "Lcom/dratanex/api/UgiRfidConfiguration;");
				// As with every preset here, the result refers to the Java object held by the
				// static field.
				return GetObject<global::TalviRio.UgiRfidConfiguration> (JNIEnv.GetStaticObjectField (class_ref, SingleFind_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Field ID for minPowerLevel, a double field with signature D.
		/// </summary>
		static IntPtr minPowerLevel_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='minPowerLevel']"
		[Register ("minPowerLevel")]
		public double MinPowerLevel {
			// Reads the stored minimum as a double.
			get {
				if (minPowerLevel_jfieldId == IntPtr.Zero)
					minPowerLevel_jfieldId = JNIEnv.GetFieldID (class_ref, "minPowerLevel", "D");
				return JNIEnv.GetDoubleField (Handle, minPowerLevel_jfieldId);
			}
			// Writes the minimum without comparing it to maxPowerLevel, initialPowerLevel or
			// MinAllowablePowerLevel.
			set {
				if (minPowerLevel_jfieldId == IntPtr.Zero)
					minPowerLevel_jfieldId = JNIEnv.GetFieldID (class_ref, "minPowerLevel", "D");
				JNIEnv.SetField (Handle, minPowerLevel_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for minQValue, an int field.
		/// </summary>
		static IntPtr minQValue_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='minQValue']"
		[Register ("minQValue")]
		public int MinQValue {
			// Reads the stored lower Q value.
			get {
				if (minQValue_jfieldId == IntPtr.Zero)
					minQValue_jfieldId = JNIEnv.GetFieldID (class_ref, "minQValue", "I");
				return JNIEnv.GetIntField (Handle, minQValue_jfieldId);
			}
			// Writes the value unchanged; no order with maxQValue is enforced here.
			set {
				if (minQValue_jfieldId == IntPtr.Zero)
					minQValue_jfieldId = JNIEnv.GetFieldID (class_ref, "minQValue", "I");
				JNIEnv.SetField (Handle, minQValue_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for minReservedBytes, the lower partner of maxReservedBytes.
		/// </summary>
		static IntPtr minReservedBytes_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='minReservedBytes']"
		[Register ("minReservedBytes")]
		public int MinReservedBytes {
			// Reads the int unchanged.
			get {
				if (minReservedBytes_jfieldId == IntPtr.Zero)
					minReservedBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "minReservedBytes", "I");
				return JNIEnv.GetIntField (Handle, minReservedBytes_jfieldId);
			}
			// Stores any int without checks; for example 8 with maxReservedBytes at 4 is stored as
			// 8.
			set {
				if (minReservedBytes_jfieldId == IntPtr.Zero)
					minReservedBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "minReservedBytes", "I");
				JNIEnv.SetField (Handle, minReservedBytes_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for minTidBytes, an int field.
		/// </summary>
		static IntPtr minTidBytes_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='minTidBytes']"
		[Register ("minTidBytes")]
		public int MinTidBytes {
			// Reads the int unchanged.
			get {
				if (minTidBytes_jfieldId == IntPtr.Zero)
					minTidBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "minTidBytes", "I");
				return JNIEnv.GetIntField (Handle, minTidBytes_jfieldId);
			}
			// Writes the int unchanged.
			set {
				if (minTidBytes_jfieldId == IntPtr.Zero)
					minTidBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "minTidBytes", "I");
				JNIEnv.SetField (Handle, minTidBytes_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for minUserBytes, an int field.
		/// </summary>
		static IntPtr minUserBytes_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='minUserBytes']"
		[Register ("minUserBytes")]
		public int MinUserBytes {
			// Reads the int unchanged.
			get {
				if (minUserBytes_jfieldId == IntPtr.Zero)
					minUserBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "minUserBytes", "I");
				return JNIEnv.GetIntField (Handle, minUserBytes_jfieldId);
			}
			// Writes the int unchanged; maxUserBytes is not consulted.
			set {
				if (minUserBytes_jfieldId == IntPtr.Zero)
					minUserBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "minUserBytes", "I");
				JNIEnv.SetField (Handle, minUserBytes_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for powerLevelWrite, a double field kept apart from initialPowerLevel.
		/// </summary>
		static IntPtr powerLevelWrite_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='powerLevelWrite']"
		[Register ("powerLevelWrite")]
		public double PowerLevelWrite {
			// Reads the double as stored.
			get {
				if (powerLevelWrite_jfieldId == IntPtr.Zero)
					powerLevelWrite_jfieldId = JNIEnv.GetFieldID (class_ref, "powerLevelWrite", "D");
				return JNIEnv.GetDoubleField (Handle, powerLevelWrite_jfieldId);
			}
			// Writes the double with no range check.
			set {
				if (powerLevelWrite_jfieldId == IntPtr.Zero)
					powerLevelWrite_jfieldId = JNIEnv.GetFieldID (class_ref, "powerLevelWrite", "D");
				JNIEnv.SetField (Handle, powerLevelWrite_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for the boolean field reportRssi.
		/// </summary>
		static IntPtr reportRssi_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='reportRssi']"
		[Register ("reportRssi")]
		public bool ReportRssi {
			// Reads the flag on each call.
			get {
				if (reportRssi_jfieldId == IntPtr.Zero)
					reportRssi_jfieldId = JNIEnv.GetFieldID (class_ref, "reportRssi", "Z");
				return JNIEnv.GetBooleanField (Handle, reportRssi_jfieldId);
			}
			// Writes the flag directly; the deprecated WantsReportRssi method further down is a
			// separate Java call and is not used by this setter.
			set {
				if (reportRssi_jfieldId == IntPtr.Zero)
					reportRssi_jfieldId = JNIEnv.GetFieldID (class_ref, "reportRssi", "Z");
				JNIEnv.SetField (Handle, reportRssi_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for the boolean field reportSubsequentFinds.
		/// </summary>
		static IntPtr reportSubsequentFinds_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='reportSubsequentFinds']"
		[Register ("reportSubsequentFinds")]
		public bool ReportSubsequentFinds {
			// Reads the flag from this object.
			get {
				if (reportSubsequentFinds_jfieldId == IntPtr.Zero)
					reportSubsequentFinds_jfieldId = JNIEnv.GetFieldID (class_ref, "reportSubsequentFinds", "Z");
				return JNIEnv.GetBooleanField (Handle, reportSubsequentFinds_jfieldId);
			}
			// Writes the flag directly.
			set {
				if (reportSubsequentFinds_jfieldId == IntPtr.Zero)
					reportSubsequentFinds_jfieldId = JNIEnv.GetFieldID (class_ref, "reportSubsequentFinds", "Z");
				JNIEnv.SetField (Handle, reportSubsequentFinds_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for roundsWithNoFindsToToggleAB, an int field.
		/// </summary>
		static IntPtr roundsWithNoFindsToToggleAB_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='roundsWithNoFindsToToggleAB']"
		[Register ("roundsWithNoFindsToToggleAB")]
		public int RoundsWithNoFindsToToggleAB {
			// Reads the int unchanged.
			get {
				if (roundsWithNoFindsToToggleAB_jfieldId == IntPtr.Zero)
					roundsWithNoFindsToToggleAB_jfieldId = JNIEnv.GetFieldID (class_ref, "roundsWithNoFindsToToggleAB", "I");
				return JNIEnv.GetIntField (Handle, roundsWithNoFindsToToggleAB_jfieldId);
			}
			// Writes the int without comparing it to the static
			// MaxAllowableRoundsWithNoFindsToToggleAB limit.
			set {
				if (roundsWithNoFindsToToggleAB_jfieldId == IntPtr.Zero)
					roundsWithNoFindsToToggleAB_jfieldId = JNIEnv.GetFieldID (class_ref, "roundsWithNoFindsToToggleAB", "I");
				JNIEnv.SetField (Handle, roundsWithNoFindsToToggleAB_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for selectBank, an object field of the nested MemoryBank enum type.
		/// </summary>
		static IntPtr selectBank_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='selectBank']"
		[Register ("selectBank")]
		public global::TalviRio.UgiRfidConfiguration.MemoryBank SelectBank {
			// GetObject takes ownership of the local reference from GetObjectField and returns the
			// wrapper of the enum constant, or null when the field holds a Java null.
			get {
				if (selectBank_jfieldId == IntPtr.Zero)
					selectBank_jfieldId = JNIEnv.GetFieldID (class_ref, "selectBank", "Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;");
				return GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (JNIEnv.GetObjectField (Handle, selectBank_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			// Stores the chosen bank using the same make-store-free reference sequence as the
			// detailed-per-read bank fields.
			set {
				if (selectBank_jfieldId == IntPtr.Zero)
					selectBank_jfieldId = JNIEnv.GetFieldID (class_ref, "selectBank", "Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;");
				// Makes the local reference SetField needs for the enum constant.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, selectBank_jfieldId, local_value);
				// Freed after the store; the field keeps its own reference, so the constant stays
				// reachable from this object.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID for selectMask, a Java byte array; [B is the JNI signature for byte[].
		/// </summary>
		static IntPtr selectMask_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='selectMask']"
		[Register ("selectMask")]
		public global::System.Collections.Generic.IList<byte>? SelectMask {
			// Wraps the Java byte array in a JavaArray<byte>, exposed as IList<byte>; a Java null
			// in the field gives null, which is why the property is nullable.
			// MaxRfidConfigurationMaskLengthBytes, 12, is the constant paired with this field, and
			// 12 bytes hold 12 × 8 = 96 bits.
			get {
				if (selectMask_jfieldId == IntPtr.Zero)
					selectMask_jfieldId = JNIEnv.GetFieldID (class_ref, "selectMask", "[B");
				// TransferLocalRef hands the local reference from GetObjectField to the JavaArray
				// conversion, so no separate delete is needed here.
				return global::Android.Runtime.JavaArray<byte>.FromJniHandle (JNIEnv.GetObjectField (Handle, selectMask_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			// Replaces the whole Java array held by the field rather than editing its elements.
			set {
				if (selectMask_jfieldId == IntPtr.Zero)
					selectMask_jfieldId = JNIEnv.GetFieldID (class_ref, "selectMask", "[B");
				// JavaArray<byte>.ToLocalJniHandle builds a Java byte array from the list and
				// returns a local reference to it; this wrapper does not check its length against
				// MaxRfidConfigurationMaskLengthBytes.
				IntPtr local_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
				// The field now holds the new Java array, so the array outlives the local
				// reference freed on the next line.
				JNIEnv.SetField (Handle, selectMask_jfieldId, local_value);
				// Frees the local reference only after it has been stored, keeping the local
				// reference table small.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID for selectMaskBitLength, an int field stored apart from selectMask.
		/// </summary>
		static IntPtr selectMaskBitLength_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='selectMaskBitLength']"
		[Register ("selectMaskBitLength")]
		public int SelectMaskBitLength {
			// Reads the stored bit count; it is not derived from the length of selectMask.
			get {
				if (selectMaskBitLength_jfieldId == IntPtr.Zero)
					selectMaskBitLength_jfieldId = JNIEnv.GetFieldID (class_ref, "selectMaskBitLength", "I");
				return JNIEnv.GetIntField (Handle, selectMaskBitLength_jfieldId);
			}
			// Writes the bit count as given; for example setting 96 while selectMask holds 4 bytes
			// (32 bits) is not rejected here.
			set {
				if (selectMaskBitLength_jfieldId == IntPtr.Zero)
					selectMaskBitLength_jfieldId = JNIEnv.GetFieldID (class_ref, "selectMaskBitLength", "I");
				JNIEnv.SetField (Handle, selectMaskBitLength_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for selectOffset, an int field.
		/// </summary>
		static IntPtr selectOffset_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='selectOffset']"
		[Register ("selectOffset")]
		public int SelectOffset {
			// Reads the int unchanged.
			get {
				if (selectOffset_jfieldId == IntPtr.Zero)
					selectOffset_jfieldId = JNIEnv.GetFieldID (class_ref, "selectOffset", "I");
				return JNIEnv.GetIntField (Handle, selectOffset_jfieldId);
			}
			// Writes the int with no check against the bank chosen by selectBank.
			set {
				if (selectOffset_jfieldId == IntPtr.Zero)
					selectOffset_jfieldId = JNIEnv.GetFieldID (class_ref, "selectOffset", "I");
				JNIEnv.SetField (Handle, selectOffset_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for sensitivity, an int field.
		/// </summary>
		static IntPtr sensitivity_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='sensitivity']"
		[Register ("sensitivity")]
		public int Sensitivity {
			// Reads the int unchanged.
			get {
				if (sensitivity_jfieldId == IntPtr.Zero)
					sensitivity_jfieldId = JNIEnv.GetFieldID (class_ref, "sensitivity", "I");
				return JNIEnv.GetIntField (Handle, sensitivity_jfieldId);
			}
			// Writes the int unchanged.
			set {
				if (sensitivity_jfieldId == IntPtr.Zero)
					sensitivity_jfieldId = JNIEnv.GetFieldID (class_ref, "sensitivity", "I");
				JNIEnv.SetField (Handle, sensitivity_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for sensitivityWrite, an int field kept apart from sensitivity.
		/// </summary>
		static IntPtr sensitivityWrite_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='sensitivityWrite']"
		[Register ("sensitivityWrite")]
		public int SensitivityWrite {
			// Reads the int unchanged.
			get {
				if (sensitivityWrite_jfieldId == IntPtr.Zero)
					sensitivityWrite_jfieldId = JNIEnv.GetFieldID (class_ref, "sensitivityWrite", "I");
				return JNIEnv.GetIntField (Handle, sensitivityWrite_jfieldId);
			}
			// Writes the int unchanged; sensitivity is not touched.
			set {
				if (sensitivityWrite_jfieldId == IntPtr.Zero)
					sensitivityWrite_jfieldId = JNIEnv.GetFieldID (class_ref, "sensitivityWrite", "I");
				JNIEnv.SetField (Handle, sensitivityWrite_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for session, an int field.
		/// </summary>
		static IntPtr session_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='session']"
		[Register ("session")]
		public int Session {
			// Reads the int unchanged.
			get {
				if (session_jfieldId == IntPtr.Zero)
					session_jfieldId = JNIEnv.GetFieldID (class_ref, "session", "I");
				return JNIEnv.GetIntField (Handle, session_jfieldId);
			}
			// Writes any int without range checks.
			set {
				if (session_jfieldId == IntPtr.Zero)
					session_jfieldId = JNIEnv.GetFieldID (class_ref, "session", "I");
				JNIEnv.SetField (Handle, session_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for the boolean field setListenBeforeTalk, which is separate from
		/// listenBeforeTalk even though the property names differ only by a prefix.
		/// </summary>
		static IntPtr setListenBeforeTalk_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='setListenBeforeTalk']"
		[Register ("setListenBeforeTalk")]
		public bool SetListenBeforeTalk {
			// Reads setListenBeforeTalk only.
			get {
				if (setListenBeforeTalk_jfieldId == IntPtr.Zero)
					setListenBeforeTalk_jfieldId = JNIEnv.GetFieldID (class_ref, "setListenBeforeTalk", "Z");
				return JNIEnv.GetBooleanField (Handle, setListenBeforeTalk_jfieldId);
			}
			// Writes setListenBeforeTalk only; listenBeforeTalk keeps its value.
			set {
				if (setListenBeforeTalk_jfieldId == IntPtr.Zero)
					setListenBeforeTalk_jfieldId = JNIEnv.GetFieldID (class_ref, "setListenBeforeTalk", "Z");
				JNIEnv.SetField (Handle, setListenBeforeTalk_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for the boolean field singleFindContinueInventory.
		/// </summary>
		static IntPtr singleFindContinueInventory_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='singleFindContinueInventory']"
		[Register ("singleFindContinueInventory")]
		public bool SingleFindContinueInventory {
			// Reads the flag each call.
			get {
				if (singleFindContinueInventory_jfieldId == IntPtr.Zero)
					singleFindContinueInventory_jfieldId = JNIEnv.GetFieldID (class_ref, "singleFindContinueInventory", "Z");
				return JNIEnv.GetBooleanField (Handle, singleFindContinueInventory_jfieldId);
			}
			// Writes the flag directly with no dependence on singleFindMode.
			set {
				if (singleFindContinueInventory_jfieldId == IntPtr.Zero)
					singleFindContinueInventory_jfieldId = JNIEnv.GetFieldID (class_ref, "singleFindContinueInventory", "Z");
				JNIEnv.SetField (Handle, singleFindContinueInventory_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for the boolean field singleFindMode.
		/// </summary>
		static IntPtr singleFindMode_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='singleFindMode']"
		[Register ("singleFindMode")]
		public bool SingleFindMode {
			// Reads the flag each call.
			get {
				if (singleFindMode_jfieldId == IntPtr.Zero)
					singleFindMode_jfieldId = JNIEnv.GetFieldID (class_ref, "singleFindMode", "Z");
				return JNIEnv.GetBooleanField (Handle, singleFindMode_jfieldId);
			}
			// Writes the flag directly; singleFindRampPowerMode and singleFindContinueInventory
			// keep their own values.
			set {
				if (singleFindMode_jfieldId == IntPtr.Zero)
					singleFindMode_jfieldId = JNIEnv.GetFieldID (class_ref, "singleFindMode", "Z");
				JNIEnv.SetField (Handle, singleFindMode_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for singleFindRampPowerMode, an object field of the nested
		/// SingleFindRampPowerModes enum type.
		/// </summary>
		static IntPtr singleFindRampPowerMode_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='singleFindRampPowerMode']"
		[Register ("singleFindRampPowerMode")]
		public global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes SingleFindRampPowerMode {
			// Returns the wrapper for the enum constant in the field, or null for a Java null,
			// after GetObject frees the local reference it was given.
			get {
				if (singleFindRampPowerMode_jfieldId == IntPtr.Zero)
					singleFindRampPowerMode_jfieldId = JNIEnv.GetFieldID (class_ref, "singleFindRampPowerMode", "Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;");
				return GetObject<global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes> (JNIEnv.GetObjectField (Handle, singleFindRampPowerMode_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			// Stores a new enum constant with the same make-store-free reference sequence as the
			// other object fields.
			set {
				if (singleFindRampPowerMode_jfieldId == IntPtr.Zero)
					singleFindRampPowerMode_jfieldId = JNIEnv.GetFieldID (class_ref, "singleFindRampPowerMode", "Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;");
				// Creates the local reference to the constant's Java object that SetField
				// requires.
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, singleFindRampPowerMode_jfieldId, local_value);
				// Released after the store, as the field keeps its own reference.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID for soundType, an object field of the nested SoundTypes enum type.
		/// </summary>
		static IntPtr soundType_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='soundType']"
		[Register ("soundType")]
		public global::TalviRio.UgiRfidConfiguration.SoundTypes SoundType {
			// Reads the enum constant and returns its wrapper; ownership of the local reference
			// passes to GetObject.
			get {
				if (soundType_jfieldId == IntPtr.Zero)
					soundType_jfieldId = JNIEnv.GetFieldID (class_ref, "soundType", "Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;");
				return GetObject<global::TalviRio.UgiRfidConfiguration.SoundTypes> (JNIEnv.GetObjectField (Handle, soundType_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			// Replaces the stored constant through a temporary local reference.
			set {
				if (soundType_jfieldId == IntPtr.Zero)
					soundType_jfieldId = JNIEnv.GetFieldID (class_ref, "soundType", "Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;");
				IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, soundType_jfieldId, local_value);
				// The local reference is deleted only after SetField has used it.
				JNIEnv.DeleteLocalRef (local_value);
			}
		}

		/// <summary>
		/// Field ID for the boolean field useLocalSoundIfPossible.
		/// </summary>
		static IntPtr useLocalSoundIfPossible_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='useLocalSoundIfPossible']"
		[Register ("useLocalSoundIfPossible")]
		public bool UseLocalSoundIfPossible {
			// Reads the flag each call.
			get {
				if (useLocalSoundIfPossible_jfieldId == IntPtr.Zero)
					useLocalSoundIfPossible_jfieldId = JNIEnv.GetFieldID (class_ref, "useLocalSoundIfPossible", "Z");
				return JNIEnv.GetBooleanField (Handle, useLocalSoundIfPossible_jfieldId);
			}
			// Writes the flag directly.
			set {
				if (useLocalSoundIfPossible_jfieldId == IntPtr.Zero)
					useLocalSoundIfPossible_jfieldId = JNIEnv.GetFieldID (class_ref, "useLocalSoundIfPossible", "Z");
				JNIEnv.SetField (Handle, useLocalSoundIfPossible_jfieldId, value);
			}
		}

		/// <summary>
		/// Field ID for volume, a double field with signature D.
		/// </summary>
		static IntPtr volume_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/field[@name='volume']"
		[Register ("volume")]
		public double Volume {
			// Reads the double as stored.
			get {
				if (volume_jfieldId == IntPtr.Zero)
					volume_jfieldId = JNIEnv.GetFieldID (class_ref, "volume", "D");
				return JNIEnv.GetDoubleField (Handle, volume_jfieldId);
			}
			// Writes the double with no range check; for example 1.5 or -1.0 is stored unchanged.
			set {
				if (volume_jfieldId == IntPtr.Zero)
					volume_jfieldId = JNIEnv.GetFieldID (class_ref, "volume", "D");
				JNIEnv.SetField (Handle, volume_jfieldId, value);
			}
		}

		/// <summary>
		/// Binds this C# type to its Java class by JNI name and holds the tables of cached method
		/// and constructor IDs used by every Invoke* and *CreateInstance call in the class. Static
		/// readonly initialisation sets it before any other static member of the class is touched,
		/// so class_ref is always available to the accessors above.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiRfidConfiguration", typeof (UgiRfidConfiguration));

		/// <summary>
		/// Returns the JNI class reference held by _members; every GetFieldID, GetStaticFieldID and
		/// static field read above passes it to name the Java class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this class's own table makes member calls on this peer resolve against
		/// com/dratanex/api/VeldariaRfidConfiguration.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning this class's own table makes instance and static calls made through
			// JniPeerMembers use this class's Java methods rather than those of the base
			// Java.Lang.Object.
			get { return _members; }
		}

		/// <summary>
		/// Gives the base peer code this wrapper's Java class, taken from _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Gives the base peer code the managed type registered in _members; together with
		/// ThresholdClass it marks where this wrapper ends and a C# subclass begins.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object: javaReference is its JNI reference,
		/// and transfer says whether the wrapper takes ownership of that reference or only borrows
		/// it.
		/// </summary>
		protected UgiRfidConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/constructor[@name='VeldariaRfidConfiguration' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.VeldariaRfidConfiguration.Builder']]"
		[Register (".ctor", "(Lcom/dratanex/api/UgiRfidConfiguration$Builder;)V", "")]
		protected unsafe UgiRfidConfiguration (global::TalviRio.UgiRfidConfiguration.Builder p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves Handle empty for ordinary C# construction; it is already set
			// only when the runtime is building this peer for a Java object that already exists,
			// and then no second Java object may be created.
			if (Handle != IntPtr.Zero)
				return;

			// One argument slot on the stack for the single Builder parameter; stackalloc needs no
			// heap allocation and the slot disappears when the constructor returns.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null builder goes to Java as a null reference; otherwise the builder's own Java
			// handle is passed, reached through the cast to Java.Lang.Object.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// StartCreateInstance allocates the Java object for the given constructor signature
			// and GetType(), so a C# subclass gets an instance of its own Java class rather than
			// of this base class.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/dratanex/api/UgiRfidConfiguration$Builder;)V", GetType (), __args);
			// The handle is attached before the Java constructor body runs, so that if that
			// constructor calls an overridden method back into C#, the managed peer is already
			// registered and can be found.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor with the builder argument on the object allocated above.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/dratanex/api/UgiRfidConfiguration$Builder;)V", this, __args);
			// Keeps the builder wrapper reachable until the Java constructor has finished, so its
			// finaliser cannot release the Java reference passed in the argument slot while the
			// call is still using it.
			GC.KeepAlive (p0);
		}

		/// <summary>
		/// Calls the static Java method getMaxAllowableMemoryBankBytes on every read; nothing is
		/// cached, so a value that changes on the Java side shows up on the next read.
		/// </summary>
		public static unsafe int MaxAllowableMemoryBankBytes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='getMaxAllowableMemoryBankBytes' and count(parameter)=0]"
			[Register ("getMaxAllowableMemoryBankBytes", "()I", "GetGetMaxAllowableMemoryBankBytesHandler")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getMaxAllowableMemoryBankBytes.()I", null);
			}
		}

		/// <summary>
		/// Static upper limit for power levels, read from Java on each access; D in the signature
		/// makes the result a double.
		/// </summary>
		public static unsafe double MaxAllowablePowerLevel {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='getMaxAllowablePowerLevel' and count(parameter)=0]"
			[Register ("getMaxAllowablePowerLevel", "()D", "GetGetMaxAllowablePowerLevelHandler")]
			get {
				// The wrapper only reports this limit; none of the power-level setters above
				// compare against it.
				return _members.StaticMethods.InvokeDoubleMethod ("getMaxAllowablePowerLevel.()D", null);
			}
		}

		/// <summary>
		/// Static upper limit for Q values, read from getMaxAllowableQValue on each access.
		/// </summary>
		public static unsafe int MaxAllowableQValue {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='getMaxAllowableQValue' and count(parameter)=0]"
			[Register ("getMaxAllowableQValue", "()I", "GetGetMaxAllowableQValueHandler")]
			get {
				// A caller keeping initialQValue within range must itself check MinAllowableQValue
				// <= minQValue <= initialQValue <= maxQValue <= MaxAllowableQValue, since no
				// setter here does.
				return _members.StaticMethods.InvokeInt32Method ("getMaxAllowableQValue.()I", null);
			}
		}

		/// <summary>
		/// Static upper limit for roundsWithNoFindsToToggleAB, read from Java on each access.
		/// </summary>
		public static unsafe int MaxAllowableRoundsWithNoFindsToToggleAB {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='getMaxAllowableRoundsWithNoFindsToToggleAB' and count(parameter)=0]"
			[Register ("getMaxAllowableRoundsWithNoFindsToToggleAB", "()I", "GetGetMaxAllowableRoundsWithNoFindsToToggleABHandler")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getMaxAllowableRoundsWithNoFindsToToggleAB.()I", null);
			}
		}

		/// <summary>
		/// Static lower limit for power levels, paired with MaxAllowablePowerLevel.
		/// </summary>
		public static unsafe double MinAllowablePowerLevel {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='getMinAllowablePowerLevel' and count(parameter)=0]"
			[Register ("getMinAllowablePowerLevel", "()D", "GetGetMinAllowablePowerLevelHandler")]
			get {
				return _members.StaticMethods.InvokeDoubleMethod ("getMinAllowablePowerLevel.()D", null);
			}
		}

		/// <summary>
		/// Static lower limit for Q values, paired with MaxAllowableQValue.
		/// </summary>
		public static unsafe int MinAllowableQValue {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='getMinAllowableQValue' and count(parameter)=0]"
			[Register ("getMinAllowableQValue", "()I", "GetGetMinAllowableQValueHandler")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getMinAllowableQValue.()I", null);
			}
		}

		/// <summary>
		/// Static count read from getNumInventoryTypes on every access.
		/// </summary>
		public static unsafe int NumInventoryTypes {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='getNumInventoryTypes' and count(parameter)=0]"
			[Register ("getNumInventoryTypes", "()I", "GetGetNumInventoryTypesHandler")]
			get {
				return _members.StaticMethods.InvokeInt32Method ("getNumInventoryTypes.()I", null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='forInventoryType' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.VeldariaRfidConfiguration.InventoryTypes']]"
		[Register ("forInventoryType", "(Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;)Lcom/dratanex/api/UgiRfidConfiguration;", "")]
		public static unsafe global::TalviRio.UgiRfidConfiguration? ForInventoryType (global::TalviRio.UgiRfidConfiguration.InventoryTypes? p0)
		{
			// One argument slot for the enum parameter; a null p0 goes to Java as a null
			// reference, and what that does is left to the Java method.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Calls the static Java method and receives a local reference to the configuration it
			// returns.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("forInventoryType.(Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;)Lcom/dratanex/api/UgiRfidConfiguration;", __args);
			// GetObject takes ownership of that local reference and returns a wrapper, or null
			// when Java returned null.
			var __r = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps the enum wrapper alive until after the static call has finished with its
			// handle, then the wrapper built above is returned.
			GC.KeepAlive (p0);
			return __r;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='forInventoryType' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("forInventoryType", "(I)Lcom/dratanex/api/UgiRfidConfiguration;", "")]
		public static unsafe global::TalviRio.UgiRfidConfiguration? ForInventoryType (int p0)
		{
			// The int overload passes a plain value, so there is no handle to keep alive and no
			// GC.KeepAlive step.
			const string __id = "forInventoryType.(I)Lcom/dratanex/api/UgiRfidConfiguration;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The int goes into the single slot unchanged.
			__args [0] = new JniArgumentValue (p0);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// The returned local reference is owned and freed by GetObject; a Java null gives
			// null.
			return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='getNameForInventoryType' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getNameForInventoryType", "(I)Ljava/lang/String;", "")]
		public static unsafe string? GetNameForInventoryType (int p0)
		{
			// Calls the static Java method returning java.lang.String for the given int.
			const string __id = "getNameForInventoryType.(I)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// JNIEnv.GetString converts the Java string to a C# string and, through
			// TransferLocalRef, frees the local reference; a Java null comes back as null.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the Java-to-C# entry of wantsContinual; null until
		/// GetWantsContinualHandler first builds it.
		/// </summary>
		static Delegate? cb_wantsContinual;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the connector string in the Register attribute on WantsContinual,
		/// and used when the native method is registered for a C# subclass that overrides
		/// WantsContinual.
		/// </summary>
		static Delegate GetWantsContinualHandler ()
		{
			// Built once and kept in a static so every registration reuses the same delegate; the
			// static reference also keeps the GC from collecting a delegate that native code still
			// calls.
			if (cb_wantsContinual == null)
				cb_wantsContinual = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_WantsContinual);
			return cb_wantsContinual;
		}

		/// <summary>
		/// Native entry point: jnienv is the calling thread's JNI environment and native__this is
		/// the Java object on which Java called wantsContinual.
		/// </summary>
		static bool n_WantsContinual (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the JNI call frame and must not be
			// deleted by the wrapper; the lookup returns the managed peer of that Java object.
			global::TalviRio.UgiRfidConfiguration __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the C# virtual, so a subclass override supplies the boolean that Java
			// receives.
			return __this.WantsContinual ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the wantsDelayAfterSelect entry point, filled on first request.
		/// </summary>
		static Delegate? cb_wantsDelayAfterSelect;
#pragma warning disable 0169
		/// <summary>
		/// Reached by name from the connector string on WantsDelayAfterSelect when a subclass
		/// override needs a native entry.
		/// </summary>
		static Delegate GetWantsDelayAfterSelectHandler ()
		{
			// Built once; the static reference keeps the delegate alive for as long as native code
			// may call it.
			if (cb_wantsDelayAfterSelect == null)
				cb_wantsDelayAfterSelect = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_WantsDelayAfterSelect);
			return cb_wantsDelayAfterSelect;
		}

		/// <summary>
		/// Runs when Java calls wantsDelayAfterSelect on an object whose managed peer overrides it.
		/// </summary>
		static bool n_WantsDelayAfterSelect (IntPtr jnienv, IntPtr native__this)
		{
			// Borrows the JNI-owned reference to find the existing peer without taking ownership.
			global::TalviRio.UgiRfidConfiguration __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The C# override's result is returned to Java as a JNI boolean.
			return __this.WantsDelayAfterSelect ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the wantsDetailedPerReadData entry point.
		/// </summary>
		static Delegate? cb_wantsDetailedPerReadData;
#pragma warning disable 0169
		/// <summary>
		/// Named by the connector string on WantsDetailedPerReadData.
		/// </summary>
		static Delegate GetWantsDetailedPerReadDataHandler ()
		{
			// Created lazily through JNINativeWrapper.CreateDelegate and reused afterwards.
			if (cb_wantsDetailedPerReadData == null)
				cb_wantsDetailedPerReadData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_WantsDetailedPerReadData);
			return cb_wantsDetailedPerReadData;
		}

		/// <summary>
		/// Entry from Java for wantsDetailedPerReadData.
		/// </summary>
		static bool n_WantsDetailedPerReadData (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer of the calling Java object without owning the reference.
			global::TalviRio.UgiRfidConfiguration __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Dispatches to the C# virtual, so an override decides the answer.
			return __this.WantsDetailedPerReadData ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the wantsForceTari25 entry point.
		/// </summary>
		static Delegate? cb_wantsForceTari25;
#pragma warning disable 0169
		/// <summary>
		/// Named by the connector string on WantsForceTari25.
		/// </summary>
		static Delegate GetWantsForceTari25Handler ()
		{
			// Built on first request and kept for reuse.
			if (cb_wantsForceTari25 == null)
				cb_wantsForceTari25 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_WantsForceTari25);
			return cb_wantsForceTari25;
		}

		/// <summary>
		/// Entry from Java for wantsForceTari25.
		/// </summary>
		static bool n_WantsForceTari25 (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the existing peer with a borrowed reference.
			global::TalviRio.UgiRfidConfiguration __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the result of the C# virtual to Java.
			return __this.WantsForceTari25 ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the wantsReportRssi entry point.
		/// </summary>
		static Delegate? cb_wantsReportRssi;
#pragma warning disable 0169
		/// <summary>
		/// Named by the connector string on WantsReportRssi.
		/// </summary>
		static Delegate GetWantsReportRssiHandler ()
		{
			// Created once, then reused for every registration.
			if (cb_wantsReportRssi == null)
				cb_wantsReportRssi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_WantsReportRssi);
			return cb_wantsReportRssi;
		}

		/// <summary>
		/// Entry from Java for wantsReportRssi.
		/// </summary>
		static bool n_WantsReportRssi (IntPtr jnienv, IntPtr native__this)
		{
			// Borrowed-reference lookup of the managed peer.
			global::TalviRio.UgiRfidConfiguration __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The override's boolean goes back to the Java caller.
			return __this.WantsReportRssi ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the wantsReportSubsequentFinds entry point.
		/// </summary>
		static Delegate? cb_wantsReportSubsequentFinds;
#pragma warning disable 0169
		/// <summary>
		/// Named by the connector string on WantsReportSubsequentFinds.
		/// </summary>
		static Delegate GetWantsReportSubsequentFindsHandler ()
		{
			// Created lazily and kept alive by the static field.
			if (cb_wantsReportSubsequentFinds == null)
				cb_wantsReportSubsequentFinds = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_WantsReportSubsequentFinds);
			return cb_wantsReportSubsequentFinds;
		}

		/// <summary>
		/// Entry from Java for wantsReportSubsequentFinds.
		/// </summary>
		static bool n_WantsReportSubsequentFinds (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the peer without taking ownership of the frame's reference.
			global::TalviRio.UgiRfidConfiguration __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Dispatches to the C# virtual.
			return __this.WantsReportSubsequentFinds ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the wantsSingleFindContinueInventory entry point.
		/// </summary>
		static Delegate? cb_wantsSingleFindContinueInventory;
#pragma warning disable 0169
		/// <summary>
		/// Named by the connector string on WantsSingleFindContinueInventory.
		/// </summary>
		static Delegate GetWantsSingleFindContinueInventoryHandler ()
		{
			// Created once and reused.
			if (cb_wantsSingleFindContinueInventory == null)
				cb_wantsSingleFindContinueInventory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_WantsSingleFindContinueInventory);
			return cb_wantsSingleFindContinueInventory;
		}

		/// <summary>
		/// Entry from Java for wantsSingleFindContinueInventory.
		/// </summary>
		static bool n_WantsSingleFindContinueInventory (IntPtr jnienv, IntPtr native__this)
		{
			// Borrowed-reference lookup of the managed peer.
			global::TalviRio.UgiRfidConfiguration __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the override's answer to Java.
			return __this.WantsSingleFindContinueInventory ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the wantsSingleFindMode entry point.
		/// </summary>
		static Delegate? cb_wantsSingleFindMode;
#pragma warning disable 0169
		/// <summary>
		/// Named by the connector string on WantsSingleFindMode.
		/// </summary>
		static Delegate GetWantsSingleFindModeHandler ()
		{
			// Created lazily and kept for reuse.
			if (cb_wantsSingleFindMode == null)
				cb_wantsSingleFindMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_WantsSingleFindMode);
			return cb_wantsSingleFindMode;
		}

		/// <summary>
		/// Entry from Java for wantsSingleFindMode.
		/// </summary>
		static bool n_WantsSingleFindMode (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the existing peer without owning the reference.
			global::TalviRio.UgiRfidConfiguration __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Dispatches to the C# virtual and returns its result.
			return __this.WantsSingleFindMode ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='wantsContinual' and count(parameter)=0]"
		[Obsolete (@"deprecated")]
		[Register ("wantsContinual", "()Z", "GetWantsContinualHandler")]
		public virtual unsafe bool WantsContinual ()
		{
			// InvokeVirtualBooleanMethod calls the Java method virtually when this object's type
			// is exactly this wrapper; for a C# subclass it calls this class's Java implementation
			// directly, so an override that calls base does not loop back into itself through
			// Java.
			const string __id = "wantsContinual.()Z";
			// null means no argument slots; the result is the Java boolean as a C# bool.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='wantsDelayAfterSelect' and count(parameter)=0]"
		[Obsolete (@"deprecated")]
		[Register ("wantsDelayAfterSelect", "()Z", "GetWantsDelayAfterSelectHandler")]
		public virtual unsafe bool WantsDelayAfterSelect ()
		{
			// Same call pattern as WantsContinual, for wantsDelayAfterSelect with signature ()Z.
			const string __id = "wantsDelayAfterSelect.()Z";
			// The Java method is called on each invocation; the result is not cached and is
			// separate from reading the DelayAfterSelect property.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='wantsDetailedPerReadData' and count(parameter)=0]"
		[Obsolete (@"deprecated")]
		[Register ("wantsDetailedPerReadData", "()Z", "GetWantsDetailedPerReadDataHandler")]
		public virtual unsafe bool WantsDetailedPerReadData ()
		{
			// Calls wantsDetailedPerReadData with no arguments and a boolean result.
			const string __id = "wantsDetailedPerReadData.()Z";
			// Base-call safety for subclasses comes from the virtual-or-direct choice made inside
			// InvokeVirtualBooleanMethod.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='wantsForceTari25' and count(parameter)=0]"
		[Obsolete (@"deprecated")]
		[Register ("wantsForceTari25", "()Z", "GetWantsForceTari25Handler")]
		public virtual unsafe bool WantsForceTari25 ()
		{
			// Calls wantsForceTari25 with no arguments.
			const string __id = "wantsForceTari25.()Z";
			// Returns the Java result unchanged.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='wantsReportRssi' and count(parameter)=0]"
		[Obsolete (@"deprecated")]
		[Register ("wantsReportRssi", "()Z", "GetWantsReportRssiHandler")]
		public virtual unsafe bool WantsReportRssi ()
		{
			// Calls wantsReportRssi with no arguments.
			const string __id = "wantsReportRssi.()Z";
			// Each call crosses into Java; the ReportRssi property reads the field instead.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='wantsReportSubsequentFinds' and count(parameter)=0]"
		[Obsolete (@"deprecated")]
		[Register ("wantsReportSubsequentFinds", "()Z", "GetWantsReportSubsequentFindsHandler")]
		public virtual unsafe bool WantsReportSubsequentFinds ()
		{
			// Calls wantsReportSubsequentFinds with no arguments.
			const string __id = "wantsReportSubsequentFinds.()Z";
			// Returns the Java result unchanged.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='wantsSingleFindContinueInventory' and count(parameter)=0]"
		[Obsolete (@"deprecated")]
		[Register ("wantsSingleFindContinueInventory", "()Z", "GetWantsSingleFindContinueInventoryHandler")]
		public virtual unsafe bool WantsSingleFindContinueInventory ()
		{
			// Calls wantsSingleFindContinueInventory with no arguments.
			const string __id = "wantsSingleFindContinueInventory.()Z";
			// Returns the Java result unchanged.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration']/method[@name='wantsSingleFindMode' and count(parameter)=0]"
		[Obsolete (@"deprecated")]
		[Register ("wantsSingleFindMode", "()Z", "GetWantsSingleFindModeHandler")]
		public virtual unsafe bool WantsSingleFindMode ()
		{
			// Calls wantsSingleFindMode with no arguments.
			const string __id = "wantsSingleFindMode.()Z";
			// Returns the Java result unchanged.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		/// <summary>
		/// Static field ID slots for the six preset getters above; they sit here rather than beside
		/// each getter but follow the same rule, zero until the first read and reused afterwards.
		/// </summary>
		static IntPtr InventoryDistance_jfieldId;
		static IntPtr InventoryShortRange_jfieldId;
		static IntPtr LocateDistance_jfieldId;
		static IntPtr LocateShortRange_jfieldId;
		static IntPtr LocateVeryShortRange_jfieldId;
		static IntPtr SingleFind_jfieldId;
		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']"
		[Obsolete ("This class is obsoleted in this android platform")]
		[global::Android.Runtime.Register ("com/dratanex/api/UgiRfidConfiguration$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {

			/// <summary>
			/// Nested Java classes are named with '$' in JNI, so this key must read
			/// VeldariaRfidConfiguration$Builder.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiRfidConfiguration$Builder", typeof (Builder));

			/// <summary>
			/// Returns the JNI class reference of the builder's Java class from the builder's own
			/// _members, which is separate from the outer class's table.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives peer calls on a builder the builder's own method table, so with* and build
			/// resolve on the builder's Java class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the builder's Java class to the base peer code.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Reports the managed builder type registered in _members.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java builder; transfer tells whether the wrapper owns
			/// javaReference.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/constructor[@name='VeldariaRfidConfiguration.Builder' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register (".ctor", "(I)V", "")]
			protected unsafe Builder (int p0)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creating a Java builder when the runtime is already attaching this peer to
				// one that exists.
				if (Handle != IntPtr.Zero)
					return;

				// One slot for the int argument of the (I)V constructor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Allocates the Java builder for GetType(), so a C# subclass gets its own Java
				// class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
				// Attaches the handle before the Java constructor runs, so callbacks from that
				// constructor can find this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the int constructor on the new object; an int needs no GC.KeepAlive.
				_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/constructor[@name='VeldariaRfidConfiguration.Builder' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.VeldariaRfidConfiguration']]"
			[Register (".ctor", "(Lcom/dratanex/api/UgiRfidConfiguration;)V", "")]
			public unsafe Builder (global::TalviRio.UgiRfidConfiguration? p0)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips Java construction when the peer is being attached to an existing builder.
				if (Handle != IntPtr.Zero)
					return;

				// One slot for the configuration argument; a null configuration is passed to Java
				// as a null reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Allocates the Java builder for the constructor that takes a configuration.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/dratanex/api/UgiRfidConfiguration;)V", GetType (), __args);
				// Attaches the handle before the Java constructor body runs.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the configuration's handle.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/dratanex/api/UgiRfidConfiguration;)V", this, __args);
				// Keeps the configuration wrapper alive until the Java constructor is done with
				// its handle.
				GC.KeepAlive (p0);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/constructor[@name='VeldariaRfidConfiguration.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder ()
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips Java construction when the peer is being attached to an existing builder.
				if (Handle != IntPtr.Zero)
					return;

				// ()V names the no-argument constructor, so no argument slots are allocated and
				// null is passed below.
				const string __id = "()V";
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// Attaches the new handle before running the constructor, as in the other two
				// constructors.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			/// <summary>
			/// Delegate cache for the Java-to-C# entry of build.
			/// </summary>
			static Delegate? cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Named by the connector string GetBuildHandler on Build and used when a C# subclass
			/// overriding Build registers its native method.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				// Created once; the static field keeps it reachable while native code may call it.
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Entry from Java for build; the IntPtr result is the reference Java receives.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				// Finds the builder's managed peer with a borrowed reference.
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// ToLocalJniHandle makes a new local reference to the built configuration's Java
				// object; it belongs to the native frame and JNI frees it when control returns to
				// Java.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withContinual; the _Z suffix tracks the boolean parameter in the
			/// JNI signature.
			/// </summary>
			static Delegate? cb_withContinual_Z;
#pragma warning disable 0169
			/// <summary>
			/// Named by the connector string on WithContinual.
			/// </summary>
			static Delegate GetWithContinual_ZHandler ()
			{
				// The Func type lists env, this, the bool argument and the returned reference,
				// matching the native method's shape.
				if (cb_withContinual_Z == null)
					cb_withContinual_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithContinual_Z);
				return cb_withContinual_Z;
			}

			/// <summary>
			/// Entry from Java for withContinual(boolean).
			/// </summary>
			static IntPtr n_WithContinual_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				// Borrowed-reference lookup of the builder peer.
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The builder returned by the C# override is handed back to Java as a new local
				// reference.
				return JNIEnv.ToLocalJniHandle (__this.WithContinual (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withDelayAfterSelect(boolean).
			/// </summary>
			static Delegate? cb_withDelayAfterSelect_Z;
#pragma warning disable 0169
			static Delegate GetWithDelayAfterSelect_ZHandler ()
			{
				// Created on first request and reused.
				if (cb_withDelayAfterSelect_Z == null)
					cb_withDelayAfterSelect_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithDelayAfterSelect_Z);
				return cb_withDelayAfterSelect_Z;
			}

			/// <summary>
			/// Entry from Java for withDelayAfterSelect.
			/// </summary>
			static IntPtr n_WithDelayAfterSelect_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder as a local reference owned by the native frame.
				return JNIEnv.ToLocalJniHandle (__this.WithDelayAfterSelect (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withDetailedPerReadData(boolean).
			/// </summary>
			static Delegate? cb_withDetailedPerReadData_Z;
#pragma warning disable 0169
			static Delegate GetWithDetailedPerReadData_ZHandler ()
			{
				// Created once and reused.
				if (cb_withDetailedPerReadData_Z == null)
					cb_withDetailedPerReadData_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithDetailedPerReadData_Z);
				return cb_withDetailedPerReadData_Z;
			}

			/// <summary>
			/// Entry from Java for withDetailedPerReadData.
			/// </summary>
			static IntPtr n_WithDetailedPerReadData_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder as a local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithDetailedPerReadData (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withDetailedPerReadMemoryBank1; the long suffix spells out the
			/// MemoryBank parameter type so overloads cannot share a name.
			/// </summary>
			static Delegate? cb_withDetailedPerReadMemoryBank1_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_;
#pragma warning disable 0169
			static Delegate GetWithDetailedPerReadMemoryBank1_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_Handler ()
			{
				// The Func shape has three IntPtr inputs because the enum argument arrives as a
				// JNI reference.
				if (cb_withDetailedPerReadMemoryBank1_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_ == null)
					cb_withDetailedPerReadMemoryBank1_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithDetailedPerReadMemoryBank1_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_);
				return cb_withDetailedPerReadMemoryBank1_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_;
			}

			/// <summary>
			/// Entry from Java for withDetailedPerReadMemoryBank1(MemoryBank).
			/// </summary>
			static IntPtr n_WithDetailedPerReadMemoryBank1_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The enum argument is also borrowed with DoNotTransfer, since JNI owns argument
				// references for the duration of the call.
				global::TalviRio.UgiRfidConfiguration.MemoryBank p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithDetailedPerReadMemoryBank1 (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withDetailedPerReadMemoryBank2.
			/// </summary>
			static Delegate? cb_withDetailedPerReadMemoryBank2_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_;
#pragma warning disable 0169
			static Delegate GetWithDetailedPerReadMemoryBank2_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_Handler ()
			{
				// Created once; same three-reference Func shape as the first bank handler.
				if (cb_withDetailedPerReadMemoryBank2_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_ == null)
					cb_withDetailedPerReadMemoryBank2_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithDetailedPerReadMemoryBank2_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_);
				return cb_withDetailedPerReadMemoryBank2_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_;
			}

			/// <summary>
			/// Entry from Java for withDetailedPerReadMemoryBank2(MemoryBank).
			/// </summary>
			static IntPtr n_WithDetailedPerReadMemoryBank2_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the borrowed enum reference without taking ownership.
				global::TalviRio.UgiRfidConfiguration.MemoryBank p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.WithDetailedPerReadMemoryBank2 (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withDetailedPerReadNumReads; the _I suffix tracks the int
			/// parameter.
			/// </summary>
			static Delegate? cb_withDetailedPerReadNumReads_I;
#pragma warning disable 0169
			static Delegate GetWithDetailedPerReadNumReads_IHandler ()
			{
				// The int arrives as a plain value, so the Func takes an int rather than an
				// IntPtr.
				if (cb_withDetailedPerReadNumReads_I == null)
					cb_withDetailedPerReadNumReads_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithDetailedPerReadNumReads_I);
				return cb_withDetailedPerReadNumReads_I;
			}

			/// <summary>
			/// Entry from Java for withDetailedPerReadNumReads(int).
			/// </summary>
			static IntPtr n_WithDetailedPerReadNumReads_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int unchanged to the C# virtual.
				return JNIEnv.ToLocalJniHandle (__this.WithDetailedPerReadNumReads (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withDetailedPerReadWordOffset1(int).
			/// </summary>
			static Delegate? cb_withDetailedPerReadWordOffset1_I;
#pragma warning disable 0169
			static Delegate GetWithDetailedPerReadWordOffset1_IHandler ()
			{
				// Created once and reused.
				if (cb_withDetailedPerReadWordOffset1_I == null)
					cb_withDetailedPerReadWordOffset1_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithDetailedPerReadWordOffset1_I);
				return cb_withDetailedPerReadWordOffset1_I;
			}

			/// <summary>
			/// Entry from Java for withDetailedPerReadWordOffset1.
			/// </summary>
			static IntPtr n_WithDetailedPerReadWordOffset1_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through and returns the resulting builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithDetailedPerReadWordOffset1 (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withDetailedPerReadWordOffset2(int).
			/// </summary>
			static Delegate? cb_withDetailedPerReadWordOffset2_I;
#pragma warning disable 0169
			static Delegate GetWithDetailedPerReadWordOffset2_IHandler ()
			{
				// Created once and reused.
				if (cb_withDetailedPerReadWordOffset2_I == null)
					cb_withDetailedPerReadWordOffset2_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithDetailedPerReadWordOffset2_I);
				return cb_withDetailedPerReadWordOffset2_I;
			}

			/// <summary>
			/// Entry from Java for withDetailedPerReadWordOffset2.
			/// </summary>
			static IntPtr n_WithDetailedPerReadWordOffset2_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through and returns the resulting builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithDetailedPerReadWordOffset2 (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withForceTari25(boolean).
			/// </summary>
			static Delegate? cb_withForceTari25_Z;
#pragma warning disable 0169
			static Delegate GetWithForceTari25_ZHandler ()
			{
				// Created once and reused.
				if (cb_withForceTari25_Z == null)
					cb_withForceTari25_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithForceTari25_Z);
				return cb_withForceTari25_Z;
			}

			/// <summary>
			/// Entry from Java for withForceTari25.
			/// </summary>
			static IntPtr n_WithForceTari25_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder to Java.
				return JNIEnv.ToLocalJniHandle (__this.WithForceTari25 (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withHistoryDepth(int).
			/// </summary>
			static Delegate? cb_withHistoryDepth_I;
#pragma warning disable 0169
			static Delegate GetWithHistoryDepth_IHandler ()
			{
				// Created once and reused.
				if (cb_withHistoryDepth_I == null)
					cb_withHistoryDepth_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithHistoryDepth_I);
				return cb_withHistoryDepth_I;
			}

			/// <summary>
			/// Entry from Java for withHistoryDepth.
			/// </summary>
			static IntPtr n_WithHistoryDepth_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithHistoryDepth (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withHistoryIntervalMSec(int).
			/// </summary>
			static Delegate? cb_withHistoryIntervalMSec_I;
#pragma warning disable 0169
			static Delegate GetWithHistoryIntervalMSec_IHandler ()
			{
				// Created once and reused.
				if (cb_withHistoryIntervalMSec_I == null)
					cb_withHistoryIntervalMSec_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithHistoryIntervalMSec_I);
				return cb_withHistoryIntervalMSec_I;
			}

			/// <summary>
			/// Entry from Java for withHistoryIntervalMSec.
			/// </summary>
			static IntPtr n_WithHistoryIntervalMSec_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithHistoryIntervalMSec (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withInitialPowerLevel; the _D suffix tracks the double parameter.
			/// </summary>
			static Delegate? cb_withInitialPowerLevel_D;
#pragma warning disable 0169
			static Delegate GetWithInitialPowerLevel_DHandler ()
			{
				// The Func takes a double, the managed form of a JNI jdouble.
				if (cb_withInitialPowerLevel_D == null)
					cb_withInitialPowerLevel_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, IntPtr>) n_WithInitialPowerLevel_D);
				return cb_withInitialPowerLevel_D;
			}

			/// <summary>
			/// Entry from Java for withInitialPowerLevel(double).
			/// </summary>
			static IntPtr n_WithInitialPowerLevel_D (IntPtr jnienv, IntPtr native__this, double p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the double through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithInitialPowerLevel (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withInitialQValue(int).
			/// </summary>
			static Delegate? cb_withInitialQValue_I;
#pragma warning disable 0169
			static Delegate GetWithInitialQValue_IHandler ()
			{
				// Created once and reused.
				if (cb_withInitialQValue_I == null)
					cb_withInitialQValue_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithInitialQValue_I);
				return cb_withInitialQValue_I;
			}

			/// <summary>
			/// Entry from Java for withInitialQValue.
			/// </summary>
			static IntPtr n_WithInitialQValue_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithInitialQValue (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withListenBeforeTalk(boolean), separate from the handler for
			/// withSetListenBeforeTalk.
			/// </summary>
			static Delegate? cb_withListenBeforeTalk_Z;
#pragma warning disable 0169
			static Delegate GetWithListenBeforeTalk_ZHandler ()
			{
				// Created once and reused.
				if (cb_withListenBeforeTalk_Z == null)
					cb_withListenBeforeTalk_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithListenBeforeTalk_Z);
				return cb_withListenBeforeTalk_Z;
			}

			/// <summary>
			/// Entry from Java for withListenBeforeTalk.
			/// </summary>
			static IntPtr n_WithListenBeforeTalk_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithListenBeforeTalk (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMaxPowerLevel(double).
			/// </summary>
			static Delegate? cb_withMaxPowerLevel_D;
#pragma warning disable 0169
			static Delegate GetWithMaxPowerLevel_DHandler ()
			{
				// Created once and reused.
				if (cb_withMaxPowerLevel_D == null)
					cb_withMaxPowerLevel_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, IntPtr>) n_WithMaxPowerLevel_D);
				return cb_withMaxPowerLevel_D;
			}

			/// <summary>
			/// Entry from Java for withMaxPowerLevel.
			/// </summary>
			static IntPtr n_WithMaxPowerLevel_D (IntPtr jnienv, IntPtr native__this, double p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the double through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMaxPowerLevel (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMaxQValue(int).
			/// </summary>
			static Delegate? cb_withMaxQValue_I;
#pragma warning disable 0169
			static Delegate GetWithMaxQValue_IHandler ()
			{
				// Created once and reused.
				if (cb_withMaxQValue_I == null)
					cb_withMaxQValue_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithMaxQValue_I);
				return cb_withMaxQValue_I;
			}

			/// <summary>
			/// Entry from Java for withMaxQValue.
			/// </summary>
			static IntPtr n_WithMaxQValue_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMaxQValue (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMaxReservedBytes(int).
			/// </summary>
			static Delegate? cb_withMaxReservedBytes_I;
#pragma warning disable 0169
			static Delegate GetWithMaxReservedBytes_IHandler ()
			{
				// Created once and reused.
				if (cb_withMaxReservedBytes_I == null)
					cb_withMaxReservedBytes_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithMaxReservedBytes_I);
				return cb_withMaxReservedBytes_I;
			}

			/// <summary>
			/// Entry from Java for withMaxReservedBytes.
			/// </summary>
			static IntPtr n_WithMaxReservedBytes_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMaxReservedBytes (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMaxRoundsPerSecond(int).
			/// </summary>
			static Delegate? cb_withMaxRoundsPerSecond_I;
#pragma warning disable 0169
			static Delegate GetWithMaxRoundsPerSecond_IHandler ()
			{
				// Created once and reused.
				if (cb_withMaxRoundsPerSecond_I == null)
					cb_withMaxRoundsPerSecond_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithMaxRoundsPerSecond_I);
				return cb_withMaxRoundsPerSecond_I;
			}

			/// <summary>
			/// Entry from Java for withMaxRoundsPerSecond.
			/// </summary>
			static IntPtr n_WithMaxRoundsPerSecond_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMaxRoundsPerSecond (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMaxTidBytes(int).
			/// </summary>
			static Delegate? cb_withMaxTidBytes_I;
#pragma warning disable 0169
			static Delegate GetWithMaxTidBytes_IHandler ()
			{
				// Created once and reused.
				if (cb_withMaxTidBytes_I == null)
					cb_withMaxTidBytes_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithMaxTidBytes_I);
				return cb_withMaxTidBytes_I;
			}

			/// <summary>
			/// Entry from Java for withMaxTidBytes.
			/// </summary>
			static IntPtr n_WithMaxTidBytes_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMaxTidBytes (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMaxUserBytes(int).
			/// </summary>
			static Delegate? cb_withMaxUserBytes_I;
#pragma warning disable 0169
			static Delegate GetWithMaxUserBytes_IHandler ()
			{
				// Created once and reused.
				if (cb_withMaxUserBytes_I == null)
					cb_withMaxUserBytes_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithMaxUserBytes_I);
				return cb_withMaxUserBytes_I;
			}

			/// <summary>
			/// Entry from Java for withMaxUserBytes.
			/// </summary>
			static IntPtr n_WithMaxUserBytes_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMaxUserBytes (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMinPowerLevel(double).
			/// </summary>
			static Delegate? cb_withMinPowerLevel_D;
#pragma warning disable 0169
			static Delegate GetWithMinPowerLevel_DHandler ()
			{
				// Created once and reused.
				if (cb_withMinPowerLevel_D == null)
					cb_withMinPowerLevel_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, IntPtr>) n_WithMinPowerLevel_D);
				return cb_withMinPowerLevel_D;
			}

			/// <summary>
			/// Entry from Java for withMinPowerLevel.
			/// </summary>
			static IntPtr n_WithMinPowerLevel_D (IntPtr jnienv, IntPtr native__this, double p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the double through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMinPowerLevel (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMinQValue(int).
			/// </summary>
			static Delegate? cb_withMinQValue_I;
#pragma warning disable 0169
			static Delegate GetWithMinQValue_IHandler ()
			{
				// Created once and reused.
				if (cb_withMinQValue_I == null)
					cb_withMinQValue_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithMinQValue_I);
				return cb_withMinQValue_I;
			}

			/// <summary>
			/// Entry from Java for withMinQValue.
			/// </summary>
			static IntPtr n_WithMinQValue_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMinQValue (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMinReservedBytes(int).
			/// </summary>
			static Delegate? cb_withMinReservedBytes_I;
#pragma warning disable 0169
			static Delegate GetWithMinReservedBytes_IHandler ()
			{
				// Created once and reused.
				if (cb_withMinReservedBytes_I == null)
					cb_withMinReservedBytes_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithMinReservedBytes_I);
				return cb_withMinReservedBytes_I;
			}

			/// <summary>
			/// Entry from Java for withMinReservedBytes.
			/// </summary>
			static IntPtr n_WithMinReservedBytes_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMinReservedBytes (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMinTidBytes(int).
			/// </summary>
			static Delegate? cb_withMinTidBytes_I;
#pragma warning disable 0169
			static Delegate GetWithMinTidBytes_IHandler ()
			{
				// Created once and reused.
				if (cb_withMinTidBytes_I == null)
					cb_withMinTidBytes_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithMinTidBytes_I);
				return cb_withMinTidBytes_I;
			}

			/// <summary>
			/// Entry from Java for withMinTidBytes.
			/// </summary>
			static IntPtr n_WithMinTidBytes_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMinTidBytes (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withMinUserBytes(int).
			/// </summary>
			static Delegate? cb_withMinUserBytes_I;
#pragma warning disable 0169
			static Delegate GetWithMinUserBytes_IHandler ()
			{
				// Created once and reused.
				if (cb_withMinUserBytes_I == null)
					cb_withMinUserBytes_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithMinUserBytes_I);
				return cb_withMinUserBytes_I;
			}

			/// <summary>
			/// Entry from Java for withMinUserBytes.
			/// </summary>
			static IntPtr n_WithMinUserBytes_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithMinUserBytes (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withPowerLevelWrite(double).
			/// </summary>
			static Delegate? cb_withPowerLevelWrite_D;
#pragma warning disable 0169
			static Delegate GetWithPowerLevelWrite_DHandler ()
			{
				// Created once and reused.
				if (cb_withPowerLevelWrite_D == null)
					cb_withPowerLevelWrite_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, IntPtr>) n_WithPowerLevelWrite_D);
				return cb_withPowerLevelWrite_D;
			}

			/// <summary>
			/// Entry from Java for withPowerLevelWrite.
			/// </summary>
			static IntPtr n_WithPowerLevelWrite_D (IntPtr jnienv, IntPtr native__this, double p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the double through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithPowerLevelWrite (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withReportRssi(boolean).
			/// </summary>
			static Delegate? cb_withReportRssi_Z;
#pragma warning disable 0169
			static Delegate GetWithReportRssi_ZHandler ()
			{
				// Created once and reused.
				if (cb_withReportRssi_Z == null)
					cb_withReportRssi_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithReportRssi_Z);
				return cb_withReportRssi_Z;
			}

			/// <summary>
			/// Entry from Java for withReportRssi.
			/// </summary>
			static IntPtr n_WithReportRssi_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithReportRssi (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withReportSubsequentFinds(boolean).
			/// </summary>
			static Delegate? cb_withReportSubsequentFinds_Z;
#pragma warning disable 0169
			static Delegate GetWithReportSubsequentFinds_ZHandler ()
			{
				// Created once and reused.
				if (cb_withReportSubsequentFinds_Z == null)
					cb_withReportSubsequentFinds_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithReportSubsequentFinds_Z);
				return cb_withReportSubsequentFinds_Z;
			}

			/// <summary>
			/// Entry from Java for withReportSubsequentFinds.
			/// </summary>
			static IntPtr n_WithReportSubsequentFinds_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithReportSubsequentFinds (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withRoundsWithNoFindsToToggleAB(int).
			/// </summary>
			static Delegate? cb_withRoundsWithNoFindsToToggleAB_I;
#pragma warning disable 0169
			static Delegate GetWithRoundsWithNoFindsToToggleAB_IHandler ()
			{
				// Created once and reused.
				if (cb_withRoundsWithNoFindsToToggleAB_I == null)
					cb_withRoundsWithNoFindsToToggleAB_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithRoundsWithNoFindsToToggleAB_I);
				return cb_withRoundsWithNoFindsToToggleAB_I;
			}

			/// <summary>
			/// Entry from Java for withRoundsWithNoFindsToToggleAB.
			/// </summary>
			static IntPtr n_WithRoundsWithNoFindsToToggleAB_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithRoundsWithNoFindsToToggleAB (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSelectBank(MemoryBank).
			/// </summary>
			static Delegate? cb_withSelectBank_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_;
#pragma warning disable 0169
			static Delegate GetWithSelectBank_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_Handler ()
			{
				// Created once; the enum argument makes this a three-IntPtr Func.
				if (cb_withSelectBank_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_ == null)
					cb_withSelectBank_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithSelectBank_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_);
				return cb_withSelectBank_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_;
			}

			/// <summary>
			/// Entry from Java for withSelectBank.
			/// </summary>
			static IntPtr n_WithSelectBank_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the borrowed enum reference without owning it.
				global::TalviRio.UgiRfidConfiguration.MemoryBank p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithSelectBank (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSelectMask; arrayB in the name tracks the byte[] parameter.
			/// </summary>
			static Delegate? cb_withSelectMask_arrayB;
#pragma warning disable 0169
			static Delegate GetWithSelectMask_arrayBHandler ()
			{
				// Created once and reused.
				if (cb_withSelectMask_arrayB == null)
					cb_withSelectMask_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithSelectMask_arrayB);
				return cb_withSelectMask_arrayB;
			}

			/// <summary>
			/// Entry from Java for withSelectMask(byte[]); native_p0 is the Java array.
			/// </summary>
			static IntPtr n_WithSelectMask_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// GetArray copies the Java bytes into a new managed byte[], so the C# override
				// works on a copy rather than on the Java array itself.
				byte[] p0 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
				// The result is turned into a local reference before the copy-back below, so it is
				// ready whatever the copy does.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithSelectMask (p0));
				// Copies the managed bytes back into the Java array, so changes the override made
				// to its copy become visible to the Java caller; for example an override that
				// zeroes byte 0 leaves byte 0 zero in the caller's Java array. A null array skips
				// the copy.
				if (p0 != null)
					global::Android.Runtime.JNIEnv.CopyArray (p0, native_p0);
				// Returns the builder reference produced above.
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSelectMaskBitLength(int).
			/// </summary>
			static Delegate? cb_withSelectMaskBitLength_I;
#pragma warning disable 0169
			static Delegate GetWithSelectMaskBitLength_IHandler ()
			{
				// Created once and reused.
				if (cb_withSelectMaskBitLength_I == null)
					cb_withSelectMaskBitLength_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithSelectMaskBitLength_I);
				return cb_withSelectMaskBitLength_I;
			}

			/// <summary>
			/// Entry from Java for withSelectMaskBitLength.
			/// </summary>
			static IntPtr n_WithSelectMaskBitLength_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithSelectMaskBitLength (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSelectOffset(int).
			/// </summary>
			static Delegate? cb_withSelectOffset_I;
#pragma warning disable 0169
			static Delegate GetWithSelectOffset_IHandler ()
			{
				// Created once and reused.
				if (cb_withSelectOffset_I == null)
					cb_withSelectOffset_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithSelectOffset_I);
				return cb_withSelectOffset_I;
			}

			/// <summary>
			/// Entry from Java for withSelectOffset.
			/// </summary>
			static IntPtr n_WithSelectOffset_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithSelectOffset (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSensitivity(int).
			/// </summary>
			static Delegate? cb_withSensitivity_I;
#pragma warning disable 0169
			static Delegate GetWithSensitivity_IHandler ()
			{
				// Created once and reused.
				if (cb_withSensitivity_I == null)
					cb_withSensitivity_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithSensitivity_I);
				return cb_withSensitivity_I;
			}

			/// <summary>
			/// Entry from Java for withSensitivity.
			/// </summary>
			static IntPtr n_WithSensitivity_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithSensitivity (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSensitivityWrite(int).
			/// </summary>
			static Delegate? cb_withSensitivityWrite_I;
#pragma warning disable 0169
			static Delegate GetWithSensitivityWrite_IHandler ()
			{
				// Created once and reused.
				if (cb_withSensitivityWrite_I == null)
					cb_withSensitivityWrite_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithSensitivityWrite_I);
				return cb_withSensitivityWrite_I;
			}

			/// <summary>
			/// Entry from Java for withSensitivityWrite.
			/// </summary>
			static IntPtr n_WithSensitivityWrite_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithSensitivityWrite (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSession(int).
			/// </summary>
			static Delegate? cb_withSession_I;
#pragma warning disable 0169
			static Delegate GetWithSession_IHandler ()
			{
				// Created once and reused.
				if (cb_withSession_I == null)
					cb_withSession_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_WithSession_I);
				return cb_withSession_I;
			}

			/// <summary>
			/// Entry from Java for withSession.
			/// </summary>
			static IntPtr n_WithSession_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the int through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithSession (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSetListenBeforeTalk(boolean), separate from the
			/// withListenBeforeTalk handler.
			/// </summary>
			static Delegate? cb_withSetListenBeforeTalk_Z;
#pragma warning disable 0169
			static Delegate GetWithSetListenBeforeTalk_ZHandler ()
			{
				// Created once and reused.
				if (cb_withSetListenBeforeTalk_Z == null)
					cb_withSetListenBeforeTalk_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithSetListenBeforeTalk_Z);
				return cb_withSetListenBeforeTalk_Z;
			}

			/// <summary>
			/// Entry from Java for withSetListenBeforeTalk.
			/// </summary>
			static IntPtr n_WithSetListenBeforeTalk_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithSetListenBeforeTalk (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSingleFindContinueInventory(boolean).
			/// </summary>
			static Delegate? cb_withSingleFindContinueInventory_Z;
#pragma warning disable 0169
			static Delegate GetWithSingleFindContinueInventory_ZHandler ()
			{
				// Created once and reused.
				if (cb_withSingleFindContinueInventory_Z == null)
					cb_withSingleFindContinueInventory_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithSingleFindContinueInventory_Z);
				return cb_withSingleFindContinueInventory_Z;
			}

			/// <summary>
			/// Entry from Java for withSingleFindContinueInventory.
			/// </summary>
			static IntPtr n_WithSingleFindContinueInventory_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithSingleFindContinueInventory (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSingleFindMode(boolean).
			/// </summary>
			static Delegate? cb_withSingleFindMode_Z;
#pragma warning disable 0169
			static Delegate GetWithSingleFindMode_ZHandler ()
			{
				// Created once and reused.
				if (cb_withSingleFindMode_Z == null)
					cb_withSingleFindMode_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithSingleFindMode_Z);
				return cb_withSingleFindMode_Z;
			}

			/// <summary>
			/// Entry from Java for withSingleFindMode.
			/// </summary>
			static IntPtr n_WithSingleFindMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithSingleFindMode (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSingleFindRampPowerMode; the suffix spells out the
			/// SingleFindRampPowerModes parameter type.
			/// </summary>
			static Delegate? cb_withSingleFindRampPowerMode_Lcom_dratanex_api_UgiRfidConfiguration_SingleFindRampPowerModes_;
#pragma warning disable 0169
			static Delegate GetWithSingleFindRampPowerMode_Lcom_dratanex_api_UgiRfidConfiguration_SingleFindRampPowerModes_Handler ()
			{
				// Created once; the enum argument arrives as a reference, hence three IntPtr
				// inputs.
				if (cb_withSingleFindRampPowerMode_Lcom_dratanex_api_UgiRfidConfiguration_SingleFindRampPowerModes_ == null)
					cb_withSingleFindRampPowerMode_Lcom_dratanex_api_UgiRfidConfiguration_SingleFindRampPowerModes_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithSingleFindRampPowerMode_Lcom_dratanex_api_UgiRfidConfiguration_SingleFindRampPowerModes_);
				return cb_withSingleFindRampPowerMode_Lcom_dratanex_api_UgiRfidConfiguration_SingleFindRampPowerModes_;
			}

			/// <summary>
			/// Entry from Java for withSingleFindRampPowerMode.
			/// </summary>
			static IntPtr n_WithSingleFindRampPowerMode_Lcom_dratanex_api_UgiRfidConfiguration_SingleFindRampPowerModes_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the borrowed enum reference without owning it.
				global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithSingleFindRampPowerMode (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withSoundType(SoundTypes).
			/// </summary>
			static Delegate? cb_withSoundType_Lcom_dratanex_api_UgiRfidConfiguration_SoundTypes_;
#pragma warning disable 0169
			static Delegate GetWithSoundType_Lcom_dratanex_api_UgiRfidConfiguration_SoundTypes_Handler ()
			{
				// Created once and reused.
				if (cb_withSoundType_Lcom_dratanex_api_UgiRfidConfiguration_SoundTypes_ == null)
					cb_withSoundType_Lcom_dratanex_api_UgiRfidConfiguration_SoundTypes_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithSoundType_Lcom_dratanex_api_UgiRfidConfiguration_SoundTypes_);
				return cb_withSoundType_Lcom_dratanex_api_UgiRfidConfiguration_SoundTypes_;
			}

			/// <summary>
			/// Entry from Java for withSoundType.
			/// </summary>
			static IntPtr n_WithSoundType_Lcom_dratanex_api_UgiRfidConfiguration_SoundTypes_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the borrowed enum reference without owning it.
				global::TalviRio.UgiRfidConfiguration.SoundTypes p0 = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.SoundTypes> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's builder reference.
				return JNIEnv.ToLocalJniHandle (__this.WithSoundType (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for withVolume(double), the last builder entry point.
			/// </summary>
			static Delegate? cb_withVolume_D;
#pragma warning disable 0169
			static Delegate GetWithVolume_DHandler ()
			{
				// Created once and reused.
				if (cb_withVolume_D == null)
					cb_withVolume_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, IntPtr>) n_WithVolume_D);
				return cb_withVolume_D;
			}

			/// <summary>
			/// Entry from Java for withVolume.
			/// </summary>
			static IntPtr n_WithVolume_D (IntPtr jnienv, IntPtr native__this, double p0)
			{
				global::TalviRio.UgiRfidConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Passes the double through unchanged.
				return JNIEnv.ToLocalJniHandle (__this.WithVolume (p0));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/dratanex/api/UgiRfidConfiguration;", "GetBuildHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration Build ()
			{
				// Calls the Java build method with no arguments; the signature's return part names
				// the configuration class.
				const string __id = "build.()Lcom/dratanex/api/UgiRfidConfiguration;";
				// Virtual-or-direct dispatch as in the outer class, so a C# override of Build can
				// call base without recursing.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject takes ownership of the returned local reference and wraps the new
				// configuration.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withContinual' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withContinual", "(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithContinual_ZHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithContinual (bool p0)
			{
				// Calls withContinual with one boolean; Z inside the parentheses is the argument
				// type and the part after them the builder return type.
				const string __id = "withContinual.(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bool is stored directly in the slot as a JNI boolean.
				__args [0] = new JniArgumentValue (p0);
				// The Java method's returned builder comes back as a local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result is whatever builder the Java method returned, wrapped; chain further
				// calls on this returned value rather than on the original.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withDelayAfterSelect' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withDelayAfterSelect", "(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithDelayAfterSelect_ZHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithDelayAfterSelect (bool p0)
			{
				// Calls withDelayAfterSelect with one boolean argument.
				const string __id = "withDelayAfterSelect.(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Invokes the Java method with the single slot.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps and returns the builder Java returned; TransferLocalRef frees the
				// reference.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withDetailedPerReadData' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withDetailedPerReadData", "(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithDetailedPerReadData_ZHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithDetailedPerReadData (bool p0)
			{
				// Calls withDetailedPerReadData with one boolean argument.
				const string __id = "withDetailedPerReadData.(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder and releases the local reference.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withDetailedPerReadMemoryBank1' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.VeldariaRfidConfiguration.MemoryBank']]"
			[Register ("withDetailedPerReadMemoryBank1", "(Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithDetailedPerReadMemoryBank1_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_Handler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithDetailedPerReadMemoryBank1 (global::TalviRio.UgiRfidConfiguration.MemoryBank? p0)
			{
				// Calls withDetailedPerReadMemoryBank1 with a MemoryBank argument.
				const string __id = "withDetailedPerReadMemoryBank1.(Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null bank goes to Java as a null reference; otherwise the enum constant's
				// handle is passed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The wrapper is built before GC.KeepAlive so the enum argument is still alive for
				// the whole Java call.
				var __r = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				// Keeps the enum wrapper reachable until after the call has finished with its
				// handle.
				GC.KeepAlive (p0);
				return __r;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withDetailedPerReadMemoryBank2' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.VeldariaRfidConfiguration.MemoryBank']]"
			[Register ("withDetailedPerReadMemoryBank2", "(Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithDetailedPerReadMemoryBank2_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_Handler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithDetailedPerReadMemoryBank2 (global::TalviRio.UgiRfidConfiguration.MemoryBank? p0)
			{
				// Calls withDetailedPerReadMemoryBank2 with a MemoryBank argument.
				const string __id = "withDetailedPerReadMemoryBank2.(Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a Java null; otherwise the constant's handle is used.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				var __r = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				// Keeps the enum wrapper alive across the call.
				GC.KeepAlive (p0);
				return __r;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withDetailedPerReadNumReads' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withDetailedPerReadNumReads", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithDetailedPerReadNumReads_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithDetailedPerReadNumReads (int p0)
			{
				// Calls withDetailedPerReadNumReads with one int.
				const string __id = "withDetailedPerReadNumReads.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int is passed unchanged; no range check happens before the Java call.
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withDetailedPerReadWordOffset1' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withDetailedPerReadWordOffset1", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithDetailedPerReadWordOffset1_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithDetailedPerReadWordOffset1 (int p0)
			{
				// Calls withDetailedPerReadWordOffset1 with one int.
				const string __id = "withDetailedPerReadWordOffset1.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withDetailedPerReadWordOffset2' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withDetailedPerReadWordOffset2", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithDetailedPerReadWordOffset2_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithDetailedPerReadWordOffset2 (int p0)
			{
				// Calls withDetailedPerReadWordOffset2 with one int.
				const string __id = "withDetailedPerReadWordOffset2.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withForceTari25' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withForceTari25", "(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithForceTari25_ZHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithForceTari25 (bool p0)
			{
				// Calls withForceTari25 with one boolean.
				const string __id = "withForceTari25.(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withHistoryDepth' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withHistoryDepth", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithHistoryDepth_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithHistoryDepth (int p0)
			{
				// Calls withHistoryDepth with one int.
				const string __id = "withHistoryDepth.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withHistoryIntervalMSec' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withHistoryIntervalMSec", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithHistoryIntervalMSec_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithHistoryIntervalMSec (int p0)
			{
				// Calls withHistoryIntervalMSec with one int.
				const string __id = "withHistoryIntervalMSec.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withInitialPowerLevel' and count(parameter)=1 and parameter[1][@type='double']]"
			[Register ("withInitialPowerLevel", "(D)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithInitialPowerLevel_DHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithInitialPowerLevel (double p0)
			{
				// Calls withInitialPowerLevel with one double; D in the parentheses is the
				// argument type.
				const string __id = "withInitialPowerLevel.(D)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The double is passed unchanged; NaN is not filtered here.
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withInitialQValue' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withInitialQValue", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithInitialQValue_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithInitialQValue (int p0)
			{
				// Calls withInitialQValue with one int.
				const string __id = "withInitialQValue.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withListenBeforeTalk' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withListenBeforeTalk", "(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithListenBeforeTalk_ZHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithListenBeforeTalk (bool p0)
			{
				// Calls withListenBeforeTalk with one boolean.
				const string __id = "withListenBeforeTalk.(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMaxPowerLevel' and count(parameter)=1 and parameter[1][@type='double']]"
			[Register ("withMaxPowerLevel", "(D)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMaxPowerLevel_DHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMaxPowerLevel (double p0)
			{
				// Calls withMaxPowerLevel with one double.
				const string __id = "withMaxPowerLevel.(D)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMaxQValue' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withMaxQValue", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMaxQValue_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMaxQValue (int p0)
			{
				// Calls withMaxQValue with one int.
				const string __id = "withMaxQValue.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMaxReservedBytes' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withMaxReservedBytes", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMaxReservedBytes_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMaxReservedBytes (int p0)
			{
				// Calls withMaxReservedBytes with one int.
				const string __id = "withMaxReservedBytes.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMaxRoundsPerSecond' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withMaxRoundsPerSecond", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMaxRoundsPerSecond_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMaxRoundsPerSecond (int p0)
			{
				// Calls withMaxRoundsPerSecond with one int.
				const string __id = "withMaxRoundsPerSecond.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMaxTidBytes' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withMaxTidBytes", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMaxTidBytes_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMaxTidBytes (int p0)
			{
				// Calls withMaxTidBytes with one int.
				const string __id = "withMaxTidBytes.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMaxUserBytes' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withMaxUserBytes", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMaxUserBytes_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMaxUserBytes (int p0)
			{
				// Calls withMaxUserBytes with one int.
				const string __id = "withMaxUserBytes.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMinPowerLevel' and count(parameter)=1 and parameter[1][@type='double']]"
			[Register ("withMinPowerLevel", "(D)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMinPowerLevel_DHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMinPowerLevel (double p0)
			{
				// Calls withMinPowerLevel with one double.
				const string __id = "withMinPowerLevel.(D)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMinQValue' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withMinQValue", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMinQValue_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMinQValue (int p0)
			{
				// Calls withMinQValue with one int.
				const string __id = "withMinQValue.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMinReservedBytes' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withMinReservedBytes", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMinReservedBytes_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMinReservedBytes (int p0)
			{
				// Calls withMinReservedBytes with one int.
				const string __id = "withMinReservedBytes.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMinTidBytes' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withMinTidBytes", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMinTidBytes_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMinTidBytes (int p0)
			{
				// Calls withMinTidBytes with one int.
				const string __id = "withMinTidBytes.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withMinUserBytes' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withMinUserBytes", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithMinUserBytes_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithMinUserBytes (int p0)
			{
				// Calls withMinUserBytes with one int.
				const string __id = "withMinUserBytes.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withPowerLevelWrite' and count(parameter)=1 and parameter[1][@type='double']]"
			[Register ("withPowerLevelWrite", "(D)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithPowerLevelWrite_DHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithPowerLevelWrite (double p0)
			{
				// Calls withPowerLevelWrite with one double.
				const string __id = "withPowerLevelWrite.(D)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withReportRssi' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withReportRssi", "(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithReportRssi_ZHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithReportRssi (bool p0)
			{
				// Calls withReportRssi with one boolean.
				const string __id = "withReportRssi.(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withReportSubsequentFinds' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withReportSubsequentFinds", "(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithReportSubsequentFinds_ZHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithReportSubsequentFinds (bool p0)
			{
				// Calls withReportSubsequentFinds with one boolean.
				const string __id = "withReportSubsequentFinds.(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withRoundsWithNoFindsToToggleAB' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withRoundsWithNoFindsToToggleAB", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithRoundsWithNoFindsToToggleAB_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithRoundsWithNoFindsToToggleAB (int p0)
			{
				// Calls withRoundsWithNoFindsToToggleAB with one int.
				const string __id = "withRoundsWithNoFindsToToggleAB.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSelectBank' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.VeldariaRfidConfiguration.MemoryBank']]"
			[Register ("withSelectBank", "(Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSelectBank_Lcom_dratanex_api_UgiRfidConfiguration_MemoryBank_Handler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSelectBank (global::TalviRio.UgiRfidConfiguration.MemoryBank? p0)
			{
				// Calls withSelectBank with a MemoryBank argument.
				const string __id = "withSelectBank.(Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a Java null; otherwise the constant's handle is passed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Builds the result wrapper while the enum argument is still held alive.
				var __r = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				// Keeps the enum wrapper reachable until the Java call is complete.
				GC.KeepAlive (p0);
				return __r;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSelectMask' and count(parameter)=1 and parameter[1][@type='byte[]']]"
			[Register ("withSelectMask", "([B)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSelectMask_arrayBHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSelectMask (byte[]? p0)
			{
				// Calls withSelectMask with a byte array; [B inside the parentheses is the JNI
				// signature for byte[].
				const string __id = "withSelectMask.([B)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				// NewArray copies the managed bytes into a new Java byte array; for example a
				// 12-byte mask, the MaxRfidConfigurationMaskLengthBytes value, becomes a
				// 12-element Java byte[].
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
				// The try ensures the copy-back and cleanup in finally run even when the Java call
				// throws.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The Java array reference fills the single argument slot.
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The builder is wrapped and returned before the finally block runs.
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Cleanup applies only to a non-null managed array.
					if (p0 != null) {
						// Copies the Java array back into p0, so any change Java made to the
						// array's elements shows up in the caller's byte[].
						global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
						// Frees the local reference to the Java array once its contents have been
						// copied back.
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
					}
					// Keeps p0 reachable until the copy-back is done.
					GC.KeepAlive (p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSelectMaskBitLength' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withSelectMaskBitLength", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSelectMaskBitLength_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSelectMaskBitLength (int p0)
			{
				// Calls withSelectMaskBitLength with one int; it is not derived from the length of
				// any mask passed to WithSelectMask.
				const string __id = "withSelectMaskBitLength.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSelectOffset' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withSelectOffset", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSelectOffset_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSelectOffset (int p0)
			{
				// Calls withSelectOffset with one int.
				const string __id = "withSelectOffset.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSensitivity' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withSensitivity", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSensitivity_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSensitivity (int p0)
			{
				// Calls withSensitivity with one int.
				const string __id = "withSensitivity.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSensitivityWrite' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withSensitivityWrite", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSensitivityWrite_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSensitivityWrite (int p0)
			{
				// Calls withSensitivityWrite with one int.
				const string __id = "withSensitivityWrite.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSession' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("withSession", "(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSession_IHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSession (int p0)
			{
				// Calls withSession with one int.
				const string __id = "withSession.(I)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSetListenBeforeTalk' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withSetListenBeforeTalk", "(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSetListenBeforeTalk_ZHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSetListenBeforeTalk (bool p0)
			{
				// Calls withSetListenBeforeTalk with one boolean.
				const string __id = "withSetListenBeforeTalk.(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSingleFindContinueInventory' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withSingleFindContinueInventory", "(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSingleFindContinueInventory_ZHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSingleFindContinueInventory (bool p0)
			{
				// Calls withSingleFindContinueInventory with one boolean.
				const string __id = "withSingleFindContinueInventory.(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSingleFindMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withSingleFindMode", "(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSingleFindMode_ZHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSingleFindMode (bool p0)
			{
				// Calls withSingleFindMode with one boolean.
				const string __id = "withSingleFindMode.(Z)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSingleFindRampPowerMode' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.VeldariaRfidConfiguration.SingleFindRampPowerModes']]"
			[Register ("withSingleFindRampPowerMode", "(Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSingleFindRampPowerMode_Lcom_dratanex_api_UgiRfidConfiguration_SingleFindRampPowerModes_Handler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSingleFindRampPowerMode (global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes? p0)
			{
				// Calls withSingleFindRampPowerMode with a SingleFindRampPowerModes argument.
				const string __id = "withSingleFindRampPowerMode.(Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a Java null; otherwise the constant's handle is passed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				var __r = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				// Keeps the enum wrapper alive across the call.
				GC.KeepAlive (p0);
				return __r;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withSoundType' and count(parameter)=1 and parameter[1][@type='com.dratanex.api.VeldariaRfidConfiguration.SoundTypes']]"
			[Register ("withSoundType", "(Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithSoundType_Lcom_dratanex_api_UgiRfidConfiguration_SoundTypes_Handler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithSoundType (global::TalviRio.UgiRfidConfiguration.SoundTypes? p0)
			{
				// Calls withSoundType with a SoundTypes argument.
				const string __id = "withSoundType.(Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null becomes a Java null; otherwise the constant's handle is passed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				var __r = global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				// Keeps the enum wrapper alive across the call.
				GC.KeepAlive (p0);
				return __r;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.Builder']/method[@name='withVolume' and count(parameter)=1 and parameter[1][@type='double']]"
			[Register ("withVolume", "(D)Lcom/dratanex/api/UgiRfidConfiguration$Builder;", "GetWithVolume_DHandler")]
			public virtual unsafe global::TalviRio.UgiRfidConfiguration.Builder? WithVolume (double p0)
			{
				// Calls withVolume with one double.
				const string __id = "withVolume.(D)Lcom/dratanex/api/UgiRfidConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The double is passed unchanged.
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned builder.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']"
		[global::Android.Runtime.Register ("com/dratanex/api/UgiRfidConfiguration$InventoryTypes", DoNotGenerateAcw=true)]
		public sealed class InventoryTypes : global::Java.Lang.Enum {

			/// <summary>
			/// Static field ID for the enum constant HF_INVENTORY, resolved on first read of
			/// HfInventory.
			/// </summary>
			static IntPtr HfInventory_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/field[@name='HF_INVENTORY']"
			[Register ("HF_INVENTORY")]
			public static global::TalviRio.UgiRfidConfiguration.InventoryTypes? HfInventory {
				// Reads the constant from the enum class's static field; the signature names this
				// nested enum class itself.
				get {
					if (HfInventory_jfieldId == IntPtr.Zero)
						HfInventory_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HF_INVENTORY", "Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;");
					// Each read gets a fresh local reference that GetObject owns and frees,
					// returning the wrapper for that constant.
					return GetObject<global::TalviRio.UgiRfidConfiguration.InventoryTypes> (JNIEnv.GetStaticObjectField (class_ref, HfInventory_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for HF_SINGLE_FIND.
			/// </summary>
			static IntPtr HfSingleFind_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/field[@name='HF_SINGLE_FIND']"
			[Register ("HF_SINGLE_FIND")]
			public static global::TalviRio.UgiRfidConfiguration.InventoryTypes? HfSingleFind {
				// Reads the HF_SINGLE_FIND constant from the enum class.
				get {
					if (HfSingleFind_jfieldId == IntPtr.Zero)
						HfSingleFind_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HF_SINGLE_FIND", "Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.InventoryTypes> (JNIEnv.GetStaticObjectField (class_ref, HfSingleFind_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for INVENTORY_DISTANCE in the enum class; it is a different slot
			/// from the outer class's preset field of the same Java name, since that one holds a
			/// configuration.
			/// </summary>
			static IntPtr InventoryDistance_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/field[@name='INVENTORY_DISTANCE']"
			[Register ("INVENTORY_DISTANCE")]
			public static global::TalviRio.UgiRfidConfiguration.InventoryTypes? InventoryDistance {
				// Reads the enum constant, not the configuration preset that the outer class
				// exposes under the same name.
				get {
					if (InventoryDistance_jfieldId == IntPtr.Zero)
						InventoryDistance_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INVENTORY_DISTANCE", "Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.InventoryTypes> (JNIEnv.GetStaticObjectField (class_ref, InventoryDistance_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for INVENTORY_SHORT_RANGE in this enum.
			/// </summary>
			static IntPtr InventoryShortRange_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/field[@name='INVENTORY_SHORT_RANGE']"
			[Register ("INVENTORY_SHORT_RANGE")]
			public static global::TalviRio.UgiRfidConfiguration.InventoryTypes? InventoryShortRange {
				// Reads the INVENTORY_SHORT_RANGE constant.
				get {
					if (InventoryShortRange_jfieldId == IntPtr.Zero)
						InventoryShortRange_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INVENTORY_SHORT_RANGE", "Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.InventoryTypes> (JNIEnv.GetStaticObjectField (class_ref, InventoryShortRange_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for LOCATE_DISTANCE in this enum.
			/// </summary>
			static IntPtr LocateDistance_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/field[@name='LOCATE_DISTANCE']"
			[Register ("LOCATE_DISTANCE")]
			public static global::TalviRio.UgiRfidConfiguration.InventoryTypes? LocateDistance {
				// Reads the LOCATE_DISTANCE constant.
				get {
					if (LocateDistance_jfieldId == IntPtr.Zero)
						LocateDistance_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOCATE_DISTANCE", "Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.InventoryTypes> (JNIEnv.GetStaticObjectField (class_ref, LocateDistance_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for LOCATE_SHORT_RANGE in this enum.
			/// </summary>
			static IntPtr LocateShortRange_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/field[@name='LOCATE_SHORT_RANGE']"
			[Register ("LOCATE_SHORT_RANGE")]
			public static global::TalviRio.UgiRfidConfiguration.InventoryTypes? LocateShortRange {
				// Reads the LOCATE_SHORT_RANGE constant.
				get {
					if (LocateShortRange_jfieldId == IntPtr.Zero)
						LocateShortRange_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOCATE_SHORT_RANGE", "Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.InventoryTypes> (JNIEnv.GetStaticObjectField (class_ref, LocateShortRange_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for LOCATE_VERY_SHORT_RANGE in this enum.
			/// </summary>
			static IntPtr LocateVeryShortRange_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/field[@name='LOCATE_VERY_SHORT_RANGE']"
			[Register ("LOCATE_VERY_SHORT_RANGE")]
			public static global::TalviRio.UgiRfidConfiguration.InventoryTypes? LocateVeryShortRange {
				// Reads the LOCATE_VERY_SHORT_RANGE constant.
				get {
					if (LocateVeryShortRange_jfieldId == IntPtr.Zero)
						LocateVeryShortRange_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LOCATE_VERY_SHORT_RANGE", "Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.InventoryTypes> (JNIEnv.GetStaticObjectField (class_ref, LocateVeryShortRange_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for SINGLE_FIND in this enum.
			/// </summary>
			static IntPtr SingleFind_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/field[@name='SINGLE_FIND']"
			[Register ("SINGLE_FIND")]
			public static global::TalviRio.UgiRfidConfiguration.InventoryTypes? SingleFind {
				// Reads the SINGLE_FIND constant; the result can be passed to the enum overload of
				// ForInventoryType in the outer class.
				get {
					if (SingleFind_jfieldId == IntPtr.Zero)
						SingleFind_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SINGLE_FIND", "Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.InventoryTypes> (JNIEnv.GetStaticObjectField (class_ref, SingleFind_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Method and field table for the inventory-type enum's own Java class, separate from
			/// the outer class's table.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiRfidConfiguration$InventoryTypes", typeof (InventoryTypes));

			/// <summary>
			/// new hides the class_ref inherited through the Java.Lang.Enum wrapper, so static
			/// field lookups in this class use this enum's Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Makes peer calls on these constants resolve against this enum's Java class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports this enum's Java class to the base peer code.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Reports the managed enum type registered in _members.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal because enum constants are only obtained from Java, through the static
			/// properties, FromInt, ValueOf or Values.
			/// </summary>
			internal InventoryTypes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Reads an int from the Java method getInternalCode on this constant.
			/// </summary>
			public unsafe int InternalCode {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/method[@name='getInternalCode' and count(parameter)=0]"
				[Register ("getInternalCode", "()I", "GetGetInternalCodeHandler")]
				get {
					const string __id = "getInternalCode.()I";
					// InvokeAbstractInt32Method dispatches virtually on the Java side, so if a
					// constant has its own body for getInternalCode, that body is the one called.
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/method[@name='fromInt' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("fromInt", "(I)Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.InventoryTypes? FromInt (int p0)
			{
				// Calls the static Java method fromInt to map an int to a constant.
				const string __id = "fromInt.(I)Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned constant; GetObject frees the local reference.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.InventoryTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.InventoryTypes? ValueOf (string p0)
			{
				// Calls the enum's standard valueOf, which looks a constant up by its exact Java
				// name.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;";
				// Makes a Java string from the name; it must be freed after the call.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// An unknown name makes the Java valueOf throw, which surfaces in C# as an
					// exception; the finally block still runs.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.InventoryTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Frees the Java string whether the call returned or threw.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.InventoryTypes']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.InventoryTypes?[] Values ()
			{
				// Calls the enum's standard values method, which returns the constants in
				// declaration order.
				const string __id = "values.()[Lcom/dratanex/api/UgiRfidConfiguration$InventoryTypes;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray converts the Java array into a managed array of wrappers and, through
				// TransferLocalRef, frees the array reference.
				return (global::TalviRio.UgiRfidConfiguration.InventoryTypes?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::TalviRio.UgiRfidConfiguration.InventoryTypes));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.MemoryBank']"
		[global::Android.Runtime.Register ("com/dratanex/api/UgiRfidConfiguration$MemoryBank", DoNotGenerateAcw=true)]
		public sealed class MemoryBank : global::Java.Lang.Enum {

			/// <summary>
			/// Static field ID for the Epc constant of the memory-bank enum.
			/// </summary>
			static IntPtr Epc_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.MemoryBank']/field[@name='Epc']"
			[Register ("Epc")]
			public static global::TalviRio.UgiRfidConfiguration.MemoryBank? Epc {
				// Reads the Epc constant; this is one of the values the bank fields and builder
				// methods of the outer class take.
				get {
					if (Epc_jfieldId == IntPtr.Zero)
						Epc_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Epc", "Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;");
					// GetObject owns and frees the local reference from the static read.
					return GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (JNIEnv.GetStaticObjectField (class_ref, Epc_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for the Reserved constant.
			/// </summary>
			static IntPtr Reserved_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.MemoryBank']/field[@name='Reserved']"
			[Register ("Reserved")]
			public static global::TalviRio.UgiRfidConfiguration.MemoryBank? Reserved {
				// Reads the Reserved constant.
				get {
					if (Reserved_jfieldId == IntPtr.Zero)
						Reserved_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Reserved", "Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (JNIEnv.GetStaticObjectField (class_ref, Reserved_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for the Tid constant.
			/// </summary>
			static IntPtr Tid_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.MemoryBank']/field[@name='Tid']"
			[Register ("Tid")]
			public static global::TalviRio.UgiRfidConfiguration.MemoryBank? Tid {
				// Reads the Tid constant.
				get {
					if (Tid_jfieldId == IntPtr.Zero)
						Tid_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Tid", "Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (JNIEnv.GetStaticObjectField (class_ref, Tid_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for the User constant.
			/// </summary>
			static IntPtr User_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.MemoryBank']/field[@name='User']"
			[Register ("User")]
			public static global::TalviRio.UgiRfidConfiguration.MemoryBank? User {
				// Reads the User constant.
				get {
					if (User_jfieldId == IntPtr.Zero)
						User_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "User", "Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (JNIEnv.GetStaticObjectField (class_ref, User_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Method and field table for the memory-bank enum's Java class.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiRfidConfiguration$MemoryBank", typeof (MemoryBank));

			/// <summary>
			/// Hides the inherited class_ref so lookups here target this enum's Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Makes peer calls on these constants resolve against this enum.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports this enum's Java class to the base peer code.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Reports the managed type registered in _members.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal because constants come only from Java through the static members of this
			/// class.
			/// </summary>
			internal MemoryBank (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Reads getInternalCode from this constant.
			/// </summary>
			public unsafe int InternalCode {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.MemoryBank']/method[@name='getInternalCode' and count(parameter)=0]"
				[Register ("getInternalCode", "()I", "GetGetInternalCodeHandler")]
				get {
					const string __id = "getInternalCode.()I";
					// Virtual dispatch on the Java side reaches any body a constant declares for
					// getInternalCode.
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.MemoryBank']/method[@name='fromInt' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("fromInt", "(I)Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.MemoryBank? FromInt (int p0)
			{
				// Calls the static fromInt to map an int to a memory-bank constant.
				const string __id = "fromInt.(I)Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned constant and frees its local reference.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.MemoryBank']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.MemoryBank? ValueOf (string p0)
			{
				// Looks up a memory-bank constant by its exact Java name.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;";
				// Creates a Java string for the name, freed in the finally block.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// An unknown name throws from the Java valueOf; the wrapper is returned only
					// on success.
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.MemoryBank> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Frees the Java string on both success and failure.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.MemoryBank']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.MemoryBank?[] Values ()
			{
				// Calls values to get every memory-bank constant.
				const string __id = "values.()[Lcom/dratanex/api/UgiRfidConfiguration$MemoryBank;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts the Java array to a managed array and frees the array reference.
				return (global::TalviRio.UgiRfidConfiguration.MemoryBank?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::TalviRio.UgiRfidConfiguration.MemoryBank));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SingleFindRampPowerModes']"
		[global::Android.Runtime.Register ("com/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes", DoNotGenerateAcw=true)]
		public sealed class SingleFindRampPowerModes : global::Java.Lang.Enum {

			/// <summary>
			/// Static field ID for the Fast constant of the ramp-mode enum.
			/// </summary>
			static IntPtr Fast_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SingleFindRampPowerModes']/field[@name='Fast']"
			[Register ("Fast")]
			public static global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes? Fast {
				// Reads the Fast constant; values of this enum are what singleFindRampPowerMode
				// and WithSingleFindRampPowerMode take.
				get {
					if (Fast_jfieldId == IntPtr.Zero)
						Fast_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Fast", "Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;");
					// GetObject owns and frees the local reference.
					return GetObject<global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes> (JNIEnv.GetStaticObjectField (class_ref, Fast_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for the Medium constant.
			/// </summary>
			static IntPtr Medium_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SingleFindRampPowerModes']/field[@name='Medium']"
			[Register ("Medium")]
			public static global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes? Medium {
				// Reads the Medium constant.
				get {
					if (Medium_jfieldId == IntPtr.Zero)
						Medium_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Medium", "Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes> (JNIEnv.GetStaticObjectField (class_ref, Medium_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for the NoRamp constant.
			/// </summary>
			static IntPtr NoRamp_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SingleFindRampPowerModes']/field[@name='NoRamp']"
			[Register ("NoRamp")]
			public static global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes? NoRamp {
				// Reads the NoRamp constant.
				get {
					if (NoRamp_jfieldId == IntPtr.Zero)
						NoRamp_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NoRamp", "Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes> (JNIEnv.GetStaticObjectField (class_ref, NoRamp_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for the Slow constant.
			/// </summary>
			static IntPtr Slow_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SingleFindRampPowerModes']/field[@name='Slow']"
			[Register ("Slow")]
			public static global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes? Slow {
				// Reads the Slow constant.
				get {
					if (Slow_jfieldId == IntPtr.Zero)
						Slow_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "Slow", "Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes> (JNIEnv.GetStaticObjectField (class_ref, Slow_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Method and field table for the ramp-mode enum's Java class.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes", typeof (SingleFindRampPowerModes));

			/// <summary>
			/// Hides the inherited class_ref so lookups here target this enum's Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Makes peer calls on these constants resolve against this enum.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports this enum's Java class to the base peer code.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Reports the managed type registered in _members.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal because constants come only from Java.
			/// </summary>
			internal SingleFindRampPowerModes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Reads getInternalCode from this constant.
			/// </summary>
			public unsafe int InternalCode {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SingleFindRampPowerModes']/method[@name='getInternalCode' and count(parameter)=0]"
				[Register ("getInternalCode", "()I", "GetGetInternalCodeHandler")]
				get {
					const string __id = "getInternalCode.()I";
					// Virtual dispatch on the Java side reaches any per-constant body.
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SingleFindRampPowerModes']/method[@name='fromInt' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("fromInt", "(I)Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes? FromInt (int p0)
			{
				// Calls the static fromInt to map an int to a ramp-mode constant.
				const string __id = "fromInt.(I)Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned constant and frees its local reference.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SingleFindRampPowerModes']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes? ValueOf (string p0)
			{
				// Looks up a ramp-mode constant by its exact Java name.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;";
				// Creates a Java string for the name, freed in the finally block.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// An unknown name throws from the Java valueOf.
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Frees the Java string on both success and failure.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SingleFindRampPowerModes']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes?[] Values ()
			{
				// Calls values to get every ramp-mode constant.
				const string __id = "values.()[Lcom/dratanex/api/UgiRfidConfiguration$SingleFindRampPowerModes;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts the Java array to a managed array and frees the array reference.
				return (global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::TalviRio.UgiRfidConfiguration.SingleFindRampPowerModes));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SoundTypes']"
		[global::Android.Runtime.Register ("com/dratanex/api/UgiRfidConfiguration$SoundTypes", DoNotGenerateAcw=true)]
		public sealed class SoundTypes : global::Java.Lang.Enum {

			/// <summary>
			/// Static field ID for the FIRST_FIND constant of the sound-type enum.
			/// </summary>
			static IntPtr FirstFind_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SoundTypes']/field[@name='FIRST_FIND']"
			[Register ("FIRST_FIND")]
			public static global::TalviRio.UgiRfidConfiguration.SoundTypes? FirstFind {
				// Reads FIRST_FIND; values of this enum are what soundType and WithSoundType take.
				get {
					if (FirstFind_jfieldId == IntPtr.Zero)
						FirstFind_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FIRST_FIND", "Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;");
					// GetObject owns and frees the local reference.
					return GetObject<global::TalviRio.UgiRfidConfiguration.SoundTypes> (JNIEnv.GetStaticObjectField (class_ref, FirstFind_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for FIRST_FIND_AND_LAST.
			/// </summary>
			static IntPtr FirstFindAndLast_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SoundTypes']/field[@name='FIRST_FIND_AND_LAST']"
			[Register ("FIRST_FIND_AND_LAST")]
			public static global::TalviRio.UgiRfidConfiguration.SoundTypes? FirstFindAndLast {
				// Reads FIRST_FIND_AND_LAST.
				get {
					if (FirstFindAndLast_jfieldId == IntPtr.Zero)
						FirstFindAndLast_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FIRST_FIND_AND_LAST", "Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.SoundTypes> (JNIEnv.GetStaticObjectField (class_ref, FirstFindAndLast_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for GEIGER_COUNTER.
			/// </summary>
			static IntPtr GeigerCounter_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SoundTypes']/field[@name='GEIGER_COUNTER']"
			[Register ("GEIGER_COUNTER")]
			public static global::TalviRio.UgiRfidConfiguration.SoundTypes? GeigerCounter {
				// Reads GEIGER_COUNTER.
				get {
					if (GeigerCounter_jfieldId == IntPtr.Zero)
						GeigerCounter_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GEIGER_COUNTER", "Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.SoundTypes> (JNIEnv.GetStaticObjectField (class_ref, GeigerCounter_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Static field ID for NONE.
			/// </summary>
			static IntPtr None_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SoundTypes']/field[@name='NONE']"
			[Register ("NONE")]
			public static global::TalviRio.UgiRfidConfiguration.SoundTypes? None {
				// Reads NONE; it is an enum constant, not a C# null.
				get {
					if (None_jfieldId == IntPtr.Zero)
						None_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NONE", "Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;");
					return GetObject<global::TalviRio.UgiRfidConfiguration.SoundTypes> (JNIEnv.GetStaticObjectField (class_ref, None_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Method and field table for the sound-type enum's Java class.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/dratanex/api/UgiRfidConfiguration$SoundTypes", typeof (SoundTypes));

			/// <summary>
			/// Hides the inherited class_ref so lookups here target this enum's Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Makes peer calls on these constants resolve against this enum.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports this enum's Java class to the base peer code.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Reports the managed type registered in _members.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal because constants come only from Java.
			/// </summary>
			internal SoundTypes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Reads getInternalCode from this constant.
			/// </summary>
			public unsafe int InternalCode {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SoundTypes']/method[@name='getInternalCode' and count(parameter)=0]"
				[Register ("getInternalCode", "()I", "GetGetInternalCodeHandler")]
				get {
					const string __id = "getInternalCode.()I";
					// Virtual dispatch on the Java side reaches any per-constant body.
					return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SoundTypes']/method[@name='fromInt' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("fromInt", "(I)Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.SoundTypes? FromInt (int p0)
			{
				// Calls the static fromInt to map an int to a sound-type constant.
				const string __id = "fromInt.(I)Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned constant and frees its local reference.
				return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.SoundTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SoundTypes']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.SoundTypes? ValueOf (string p0)
			{
				// Looks up a sound-type constant by its exact Java name.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;";
				// Creates a Java string for the name, freed in the finally block.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// An unknown name throws from the Java valueOf.
					return global::Java.Lang.Object.GetObject<global::TalviRio.UgiRfidConfiguration.SoundTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Frees the Java string on both success and failure.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dratanex.api']/class[@name='VeldariaRfidConfiguration.SoundTypes']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;", "")]
			public static unsafe global::TalviRio.UgiRfidConfiguration.SoundTypes?[] Values ()
			{
				// Calls values to get every sound-type constant.
				const string __id = "values.()[Lcom/dratanex/api/UgiRfidConfiguration$SoundTypes;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts the Java array to a managed array and frees the array reference.
				return (global::TalviRio.UgiRfidConfiguration.SoundTypes?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::TalviRio.UgiRfidConfiguration.SoundTypes));
			}

		}

	}
}
