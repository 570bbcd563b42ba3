/*
 * Finds a GPS receiver through GeoFramework device detection and turns its NMEA fix into this
 * program's Position objects. start() subscribes to the static Devices events and begins
 * detection. When detection completes with a device, an NmeaInterpreter is created and opened, and
 * its fix events set HasFix; when no device is found, detection is retried a few times and then
 * the provider stops. getPosition polls the interpreter until a fix arrives or the timeout runs
 * out, while a private lock guards the interpreter and the open and start flags. Each received
 * sentence can be appended to an optional NMEA trace file.
 */
using System;
using System.Threading;
using GeoFramework;
using GeoFramework.Gps;
using GeoFramework.Gps.Nmea;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using System.IO;
using Position = NorreRex.Objects.Position;

namespace NorreRex.PositionProviders
{
	public class GPSPositionProvider : AbstractPositionProvider
	{
		#region Properties

		/// <summary>
		/// Path of the file that raw NMEA sentences are appended to; when null, no trace is
		/// written.
		/// </summary>
		public string NMEATraceFile { get; set; }

		/// <summary>
		/// These getters read the live interpreter under the lock and return 0 until detection has
		/// created one.
		/// </summary>
		public double HorizontalDilutionOfPrecision
		{
			get 
			{
				lock(lockObject)
				{
					if (mInterpreter != null)
					{
						DilutionOfPrecision hdop = mInterpreter.HorizontalDilutionOfPrecision;
						return hdop.Value;
					}
					return 0;
				}
			}
		}

		public double Speed
		{
			get
			{
				lock(lockObject)
				{
					if (mInterpreter != null)
					{
						// This is in the interpreter's own speed unit, unlike getPosition, which
						// converts to statute miles per hour.
						GeoFramework.Speed speed = mInterpreter.Speed;
						return speed.Value;
					}
					return 0;
				}
			}
		}

		public double VerticalDilutionOfPrecision
		{
			get
			{
				lock(lockObject)
				{
					if (mInterpreter != null)
					{
						DilutionOfPrecision vdop = mInterpreter.VerticalDilutionOfPrecision;
						return vdop.Value;
					}

					return 0;
				}
			}
		}

		/// <summary>
		/// Counts every satellite the interpreter tracks, while NumberOfSatellitesFixed counts only
		/// those in FixedSatellites.
		/// </summary>
		public int NumberOfSatellitesAvailable
		{
			get 
			{
				lock(lockObject)
				{
					if (mInterpreter != null)
					{
						return mInterpreter.Satellites.Count;
					}
					return 0;
				}
			}
		}

		public int NumberOfSatellitesFixed
		{
			get 
			{
				lock(lockObject)
				{
					if (mInterpreter != null)
					{
						return mInterpreter.Satellites.FixedSatellites.Count;
					}
					return 0;
				}
			}
		}

		/// <summary>
		/// Starts as detection in progress and is moved to DeviceFound or DeviceNotPresent by the
		/// detection handlers; it is read without the lock.
		/// </summary>
		private GPSDeviceState mGPSDeviceState = GPSDeviceState.DeviceDetectionInProgress;
		public GPSDeviceState DeviceState { get { return mGPSDeviceState; } }

		#endregion

		#region Object Methods
		public GPSPositionProvider() : base()
		{
			RetryCount = 0;
		}
		#endregion

		#region Device Events

		/// <summary>
		/// Static handlers only log, so they use no instance state.
		/// </summary>
		private static void Devices_DeviceFailure(object sender, DeviceEventArgs e)
		{
			TraceFileHelper.Exception("DeviceFailure - " + e.Device);
		}

		private static void Devices_DeviceDetectionExceptionOccurred(object sender, ExceptionEventArgs e)
		{
			TraceFileHelper.Exception(e.Exception);
		}

		private void Devices_DeviceDetectionCompleted(object sender, EventArgs e)
		{
			TraceFileHelper.Verbose("GPS Detection Complete.");

		    if ( Devices.GpsDevices.Count > 0)
		    {
		        // A device exists, so the interpreter attaches to any detected GPS device, has
		        // IsFixRequired set, and is then subscribed and started by open().
		        mInterpreter = NmeaInterpreter.FromAnyGpsDevice();
		        mInterpreter.IsFixRequired = true;
                string deviceName = mInterpreter.DeviceName;
                TraceFileHelper.Verbose(String.Format("GPS Device - {0}", deviceName));
                mGPSDeviceState = GPSDeviceState.DeviceFound; 

		        if (mInterpreter != null)
		        {
		            open();
		        }
            }
			else
			{
                // Gives up after four retries: failed passes raise RetryCount 0→1→2→3→4, so the
                // fifth empty completion (4 > 3) marks the device absent, stops the provider and
                // raises the static GPSDeviceNotFound event with a null sender.
                if (RetryCount > 3)
                {
                    mGPSDeviceState = GPSDeviceState.DeviceNotPresent;
                    stop();
                    if (GPSDeviceNotFound != null)
                    {
                        GPSDeviceNotFound(null, new PositionProviders.EventArguments.GPSDeviceNotFoundEventArgs());
                    }
                }

			    else
			    {
			        RetryCount++;
			        TraceFileHelper.Warning(String.Format("Retrying GPS Detection - {0}", RetryCount ));
			        // Re-running detection ends in this handler again.
			        Devices.Detect();
			    }
			}
		}

		private void Devices_DeviceDetected(object sender, DeviceEventArgs e)
		{
            // Only records the state; the interpreter is created when detection completes.
            mGPSDeviceState = GPSDeviceState.DeviceFound;
			TraceFileHelper.Info ( "GPS Device Found" );
		}

		private static void Devices_DeviceDetectionStarted(object sender, EventArgs e)
		{
			TraceFileHelper.Verbose("GPS Detection Started.");
		}

		#endregion

        /// <summary>
        /// Subscribes to the interpreter's fix and sentence events and starts it. mIsOpened keeps a
        /// second call from adding the handlers twice, and mInterpreter must already be set.
        /// </summary>
        private void open()
        {
            lock(lockObject)
            {
                if (!mIsOpened)
                {
					mInterpreter.FixLost += new EventHandler(mInterpreter_FixLost);
                    mInterpreter.FixObtained += new EventHandler(mInterpreter_FixObtained);
                    mInterpreter.SentenceReceived += new NmeaSentenceEventHandler(mInterpreter_SentenceReceived);
                    mInterpreter.Start();

                    mIsOpened = true;
                }
            }
        }

		/// <summary>
		/// Returns the most recent NMEA sentence text, or null before any has arrived; it is read
		/// without the lock.
		/// </summary>
		public string getLastSentence()
		{
		  return mLastSentence;
		}

        private string mLastSentence = null;
        private StreamWriter mStreamWriter = null;

        /// <summary>
        /// Opens the trace file in append mode on first use, so earlier trace content is kept. The
        /// writer is reused until close() disposes it and clears the field.
        /// </summary>
        private StreamWriter StreamWriter
        {
            get 
            {
                if ( mStreamWriter == null )
                {
                    mStreamWriter = File.AppendText(NMEATraceFile);
                }
                return mStreamWriter;
            }
        }

        /// <summary>
        /// Runs on the interpreter's event without taking the lock. It records the sentence and
        /// writes it to the trace file when a path is set.
        /// </summary>
        void mInterpreter_SentenceReceived(object sender, NmeaSentenceEventArgs e)
		{
		    mLastSentence = e.Sentence.ToString();
		    if ( NMEATraceFile != null )
		    {
		        StreamWriter.WriteLine (mLastSentence);
		    }		        
		}

        /// <summary>
        /// HasFix, set here and in FixLost, is the flag getPosition polls. Neither handler takes
        /// the lock, so both can update it while getPosition waits holding the lock.
        /// </summary>
        void mInterpreter_FixObtained(object sender, EventArgs e)
        {
            this.HasFix = true;
            TraceFileHelper.Verbose("GPS Fix Obtained.");
        }

        void mInterpreter_FixLost(object sender, EventArgs e)
        {
            this.HasFix = false;
            TraceFileHelper.Verbose("GPS Fix Lost");
        }

        /// <summary>
        /// Stops the interpreter, removes the fix handlers and closes the trace writer. Once
        /// mIsOpened is false, a further call does nothing.
        /// </summary>
        private void close()
        {
            lock(lockObject)
            {
                if (mIsOpened)
                {
                    if (mInterpreter != null)
                    {
                        mInterpreter.Stop();
                        mInterpreter.FixLost -= new EventHandler (mInterpreter_FixLost);
						mInterpreter.FixObtained -= new EventHandler(mInterpreter_FixObtained);
                    }
                    if ( mStreamWriter != null )
                    {
                        mStreamWriter.Close ();
                        mStreamWriter.Dispose();
                        mStreamWriter = null;
                    }
                    mIsOpened = false;
                }
            }
        }

		/// <summary>
		/// Polls every 100 ms while holding the lock and returns a new Position once HasFix is set
		/// and the fix method is Float or Fixed, or null when the timeout in milliseconds has
		/// passed. The do-while checks at least once, so a timeout of 0 still costs one 100 ms
		/// sleep, and a 1000 ms timeout gives about ten checks.
		/// </summary>
		public override Position getPosition(int _nTimeout)
		{
			lock(lockObject)
			{			
			    //Initialize the StartTime
			    int StartTime = Environment.TickCount;

		        do
				{
					if (HasFix && mInterpreter != null && (mInterpreter.FixMethod == FixMethod.Float || mInterpreter.FixMethod == FixMethod.Fixed) )
                    {
						GeoFramework.Position position = mInterpreter.Position;

                        // Units are converted here: elevation to meters, heading to radians and
                        // speed to statute miles per hour. The timestamp comes from the machine
                        // clock in UTC.
                        Position NewPosition = new Position()
                                                              {
                                                                  DataSource = PositionDataSource.GPSDevice,
                                                                  Latitude = position.Latitude.DecimalDegrees,
                                                                  Longitude = position.Longitude.DecimalDegrees,
                                                                  Elevation = mInterpreter.Altitude.ToMeters().Value,
                                                                  Heading = mInterpreter.Bearing.ToRadians().Value,
                                                                  HorizontalDilutionOfPrecision = (double)mInterpreter.HorizontalDilutionOfPrecision,
                                                                  NumberOfSatellites = mInterpreter.Satellites.Count,
                                                                  Speed = mInterpreter.Speed.ToStatuteMilesPerHour().Value,
                                                                  VerticalDilutionOfPrecision = (double)mInterpreter.VerticalDilutionOfPrecision,
                                                                  UTCDateTime = DateTime.UtcNow,
                                                                  DeviceId = DeviceHelper.GetDeviceID()
                                                              };
                        return NewPosition;
                    }

			        Thread.Sleep(100);
                } while ( mInterpreter != null && (Environment.TickCount - StartTime < _nTimeout) );
				return null;
			}
		}

		/// <summary>
		/// Guarded by mIsStarted, this hooks the static detection events, sets an exhaustive scan
		/// of all devices on serial ports up to number 20 and calls Detect(). Results come back
		/// through the detection handlers. An exception is logged and swallowed and leaves
		/// mIsStarted false, so a later start() tries again.
		/// </summary>
		public override void start()
		{
			lock(lockObject)
			{
				try
				{
					if (!mIsStarted)
					{
						Devices.DeviceDetected += new DeviceEventHandler(Devices_DeviceDetected);
						Devices.DeviceDetectionStarted += new EventHandler(Devices_DeviceDetectionStarted);
						Devices.DeviceDetected += new DeviceEventHandler(Devices_DeviceDetected);
						Devices.DeviceDetectionCompleted += new EventHandler(Devices_DeviceDetectionCompleted);
						Devices.DeviceDetectionExceptionOccurred += new ExceptionEventHandler(Devices_DeviceDetectionExceptionOccurred);
						Devices.DeviceFailure += new DeviceEventHandler(Devices_DeviceFailure);
	                    Devices.SerialDeviceDetected += new DeviceEventHandler(Devices_SerialDeviceDetected);

						Devices.MaximumSerialPortToScan = 20;

						TraceFileHelper.Verbose("Starting GPS Device Detection");

						Devices.DetectionThreadPriority = System.Threading.ThreadPriority.Normal;
						Devices.IsExhaustiveDetectionEnabled = true;
						Devices.IsOnlyFirstDeviceDetected = false;
						Devices.AllowSerialConnections = true;
						Devices.Detect();

						mIsStarted = true;
					}
				}
				catch (Exception ex)
				{
					TraceFileHelper.Exception(ex);
				}
			}
		}

        private void Devices_SerialDeviceDetected(object sender, DeviceEventArgs e)
        {
        }

        private void Devices_UsbDeviceDetected(object sender, DeviceEventArgs e)
        {
        }

		public override string ProviderName
        {
		  	get { return "ME GPS Provider"; }
        }

		/// <summary>
		/// Closes the interpreter and trace file, detaches the detection handlers and clears the
		/// running and started flags, so start() can be called again.
		/// </summary>
		public override void stop()
		{
			lock (lockObject)
			{
				if (mIsStarted)
				{
					TraceFileHelper.Verbose("Stopping GPS Device");
					close();
					Devices.DeviceDetectionStarted -= new EventHandler(Devices_DeviceDetectionStarted);
					Devices.DeviceDetected -= new DeviceEventHandler(Devices_DeviceDetected);
					Devices.DeviceDetectionCompleted -= new EventHandler(Devices_DeviceDetectionCompleted);
					Devices.DeviceDetectionExceptionOccurred -= new ExceptionEventHandler(Devices_DeviceDetectionExceptionOccurred);
					Devices.DeviceFailure -= new DeviceEventHandler(Devices_DeviceFailure);
					isRunning = false;
					mIsStarted = false;
				}
			}
		}

        /// <summary>
        /// Set when detection completes; the getters and getPosition check it for null before use.
        /// </summary>
        private NmeaInterpreter mInterpreter = null;
        private bool mIsOpened = false;
		private bool mIsStarted = false;

        /// <summary>
        /// Guards the interpreter, the open and start flags and the polling loop; the GPS event
        /// handlers do not take it.
        /// </summary>
        private readonly object lockObject = new object();

        public delegate void GPSDeviceFoundHandler(object sender, PositionProviders.EventArguments.GPSDeviceFoundEventArgs e);
        public delegate void GPSDeviceNotFoundHandler(object sender, PositionProviders.EventArguments.GPSDeviceNotFoundEventArgs e);
        /// <summary>
        /// These events are static, so subscribers hear from every provider instance.
        /// </summary>
        public static event GPSDeviceFoundHandler GPSDeviceFound;
        public static event GPSDeviceNotFoundHandler GPSDeviceNotFound;
	}
}
