// Stand-in for GeoFramework.Gps device detection (Devices, Device, SerialDevice, DeviceEventArgs, FixMethod): scans serial ports for a receiver that talks NMEA.
namespace GeoFramework.Gps
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Threading;

    /// <summary>How the current position was fixed: none, a satellite fix, or an RTK float solution.</summary>
    public enum FixMethod
    {
        NoFix,
        Fixed,
        Float
    }

    public abstract class Device
    {
        public abstract string Name { get; }

        /// <summary>Opens the device and returns the stream its sentences arrive on.</summary>
        public abstract Stream Open();

        public abstract void Close();

        public override string ToString() { return Name; }
    }

    public class SerialDevice : Device
    {
        SerialPort m_port;

        public SerialDevice(string _portName, int _baudRate)
        {
            PortName = _portName;
            BaudRate = _baudRate;
        }

        public string PortName { get; private set; }

        public int BaudRate { get; private set; }

        public override string Name => string.Format("{0} ({1} baud)", PortName, BaudRate);

        public override Stream Open()
        {
            Close();
            m_port = new SerialPort(PortName, BaudRate) { ReadTimeout = 2000, NewLine = "\r\n" };
            m_port.Open();
            return m_port.BaseStream;
        }

        public override void Close()
        {
            if (m_port != null)
            {
                m_port.Close();
                m_port = null;
            }
        }
    }

    public class DeviceEventArgs : EventArgs
    {
        public DeviceEventArgs(Device _device) { Device = _device; }

        public Device Device { get; private set; }
    }

    public delegate void DeviceEventHandler(object sender, DeviceEventArgs e);

    /// <summary>
    /// Finds GPS receivers: each serial port (up to MaximumSerialPortToScan) is opened at the
    /// usual NMEA baud rate (and, with exhaustive detection, at the others) and listened to for a
    /// well-formed NMEA sentence. Detection runs on its own thread and raises the events from it.
    /// </summary>
    public static class Devices
    {
        static readonly int[] s_baudRates = { 4800, 9600, 19200, 38400, 57600, 115200 };
        static readonly List<Device> s_gpsDevices = new List<Device>();
        static Thread s_thread;

        public static event EventHandler DeviceDetectionStarted;
        public static event EventHandler DeviceDetectionCompleted;
        public static event DeviceEventHandler DeviceDetected;
        public static event DeviceEventHandler SerialDeviceDetected;
        public static event DeviceEventHandler DeviceFailure;
        public static event ExceptionEventHandler DeviceDetectionExceptionOccurred;

        public static int MaximumSerialPortToScan { get; set; } = 16;
        public static ThreadPriority DetectionThreadPriority { get; set; } = ThreadPriority.Normal;
        public static bool IsExhaustiveDetectionEnabled { get; set; }
        public static bool IsOnlyFirstDeviceDetected { get; set; } = true;
        public static bool AllowSerialConnections { get; set; } = true;

        /// <summary>How long a port is listened to for a sentence.</summary>
        public static TimeSpan DetectionTimeout { get; set; } = TimeSpan.FromSeconds(2);

        public static IList<Device> GpsDevices
        {
            get { lock (s_gpsDevices) return s_gpsDevices.ToList(); }
        }

        public static bool IsDetectionInProgress => s_thread != null && s_thread.IsAlive;

        /// <summary>Starts detection in the background; does nothing while one is running.</summary>
        public static void Detect()
        {
            if (IsDetectionInProgress)
                return;
            s_thread = new Thread(DetectAll) { IsBackground = true, Priority = DetectionThreadPriority, Name = "GPS device detection" };
            s_thread.Start();
        }

        static void DetectAll()
        {
            DeviceDetectionStarted?.Invoke(null, EventArgs.Empty);
            try
            {
                lock (s_gpsDevices)
                    s_gpsDevices.Clear();
                if (AllowSerialConnections)
                {
                    foreach (string port in SerialPort.GetPortNames().OrderBy(p => p).Take(MaximumSerialPortToScan))
                    {
                        foreach (int baud in IsExhaustiveDetectionEnabled ? s_baudRates : s_baudRates.Take(1))
                        {
                            var device = new SerialDevice(port, baud);
                            if (!Probe(device))
                                continue;
                            lock (s_gpsDevices)
                                s_gpsDevices.Add(device);
                            SerialDeviceDetected?.Invoke(null, new DeviceEventArgs(device));
                            DeviceDetected?.Invoke(null, new DeviceEventArgs(device));
                            break;
                        }
                        if (IsOnlyFirstDeviceDetected && GpsDevices.Count > 0)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                DeviceDetectionExceptionOccurred?.Invoke(null, new ExceptionEventArgs(ex));
            }
            DeviceDetectionCompleted?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>True when a sentence with a good checksum arrives before the timeout.</summary>
        static bool Probe(Device _device)
        {
            try
            {
                Stream stream = _device.Open();
                try
                {
                    var reader = new Nmea.NmeaReader(stream);
                    DateTime until = DateTime.UtcNow + DetectionTimeout;
                    while (DateTime.UtcNow < until)
                    {
                        Nmea.NmeaSentence sentence = reader.ReadSentence();
                        if (sentence == null)
                            return false;
                        if (sentence.IsValid)
                            return true;
                    }
                    return false;
                }
                finally
                {
                    _device.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static void RaiseDeviceFailure(Device _device)
        {
            DeviceFailure?.Invoke(null, new DeviceEventArgs(_device));
        }
    }
}
