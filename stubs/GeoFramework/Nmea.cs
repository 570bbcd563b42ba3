// Stand-in for GeoFramework.Gps.Nmea (NmeaInterpreter, NmeaSentence, NmeaSentenceEventArgs): reads NMEA 0183 sentences from a GPS device's stream and keeps the position, fix, speed, bearing, altitude, DOPs and satellites they report.
namespace GeoFramework.Gps.Nmea
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;

    public class NmeaSentence
    {
        public NmeaSentence(string _sentence)
        {
            Sentence = _sentence.Trim();
            string body = Sentence.StartsWith("$") ? Sentence.Substring(1) : Sentence;
            int star = body.IndexOf('*');
            if (star >= 0)
            {
                int given;
                int sum = 0;
                foreach (char c in body.Substring(0, star))
                    sum ^= c;
                IsValid = Sentence.StartsWith("$") && int.TryParse(body.Substring(star + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out given) && given == sum;
                body = body.Substring(0, star);
            }
            string[] parts = body.Split(',');
            CommandWord = "$" + parts[0];
            Words = parts.Skip(1).ToArray();
        }

        public string Sentence { get; private set; }

        /// <summary>"$GPGGA", "$GNRMC" …</summary>
        public string CommandWord { get; private set; }

        public string[] Words { get; private set; }

        /// <summary>True when the sentence starts with "$" and its checksum matches.</summary>
        public bool IsValid { get; private set; }

        /// <summary>The sentence type without the talker id: "GGA", "RMC" …</summary>
        public string SentenceType => CommandWord.Length >= 6 ? CommandWord.Substring(3) : CommandWord.TrimStart('$');

        public override string ToString() { return Sentence; }
    }

    /// <summary>Reads one NMEA line at a time from a byte stream.</summary>
    internal class NmeaReader
    {
        readonly Stream m_stream;
        readonly StringBuilder m_line = new StringBuilder();

        internal NmeaReader(Stream _stream) { m_stream = _stream; }

        /// <summary>The next line that starts with "$", or null at the end of the stream.</summary>
        internal NmeaSentence ReadSentence()
        {
            while (true)
            {
                int b = m_stream.ReadByte();
                if (b < 0)
                    return null;
                if (b == '\n' || b == '\r')
                {
                    string line = m_line.ToString();
                    m_line.Clear();
                    int start = line.IndexOf('$');
                    if (start >= 0)
                        return new NmeaSentence(line.Substring(start));
                    continue;
                }
                if (m_line.Length < 256)
                    m_line.Append((char)b);
            }
        }
    }

    public class NmeaSentenceEventArgs : EventArgs
    {
        public NmeaSentenceEventArgs(NmeaSentence _sentence) { Sentence = _sentence; }

        public NmeaSentence Sentence { get; private set; }
    }

    public delegate void NmeaSentenceEventHandler(object sender, NmeaSentenceEventArgs e);

    public class Satellite
    {
        public int PseudorandomNumber { get; internal set; }
        public double Elevation { get; internal set; }
        public double Azimuth { get; internal set; }
        public int SignalToNoiseRatio { get; internal set; }
        public bool IsFixed { get; internal set; }
    }

    /// <summary>The satellites in view; FixedSatellites are those used in the fix.</summary>
    public class SatelliteCollection : List<Satellite>
    {
        internal SatelliteCollection(IEnumerable<Satellite> _items) : base(_items) { }

        public List<Satellite> FixedSatellites => this.Where(s => s.IsFixed).ToList();
    }

    public class NmeaInterpreter
    {
        readonly Device m_device;
        readonly object m_lock = new object();
        Thread m_thread;
        volatile bool m_running;
        bool m_hasFix;

        List<Satellite> m_inView = new List<Satellite>();
        List<Satellite> m_gsvPending = new List<Satellite>();
        HashSet<int> m_usedPrns = new HashSet<int>();

        public NmeaInterpreter(Device _device)
        {
            m_device = _device;
        }

        /// <summary>An interpreter on the first detected GPS device.</summary>
        public static NmeaInterpreter FromAnyGpsDevice()
        {
            Device device = Devices.GpsDevices.FirstOrDefault();
            if (device == null)
                throw new InvalidOperationException("No GPS device has been detected.");
            return new NmeaInterpreter(device);
        }

        public event EventHandler FixObtained;
        public event EventHandler FixLost;
        public event NmeaSentenceEventHandler SentenceReceived;

        /// <summary>With this set, FixObtained and FixLost are raised as the fix comes and goes.</summary>
        public bool IsFixRequired { get; set; }

        public string DeviceName => m_device.Name;

        public bool IsRunning => m_running;

        public Position Position { get; private set; }
        public Distance Altitude { get; private set; }
        public Azimuth Bearing { get; private set; }
        public Speed Speed { get; private set; }
        public FixMethod FixMethod { get; private set; }
        public DilutionOfPrecision HorizontalDilutionOfPrecision { get; private set; }
        public DilutionOfPrecision VerticalDilutionOfPrecision { get; private set; }
        public DilutionOfPrecision PositionDilutionOfPrecision { get; private set; }
        public DateTime UtcDateTime { get; private set; }

        public SatelliteCollection Satellites
        {
            get { lock (m_lock) return new SatelliteCollection(m_inView.Select(s => new Satellite { PseudorandomNumber = s.PseudorandomNumber, Elevation = s.Elevation, Azimuth = s.Azimuth, SignalToNoiseRatio = s.SignalToNoiseRatio, IsFixed = m_usedPrns.Contains(s.PseudorandomNumber) })); }
        }

        /// <summary>Opens the device and reads its sentences on a background thread.</summary>
        public void Start()
        {
            if (m_running)
                return;
            Stream stream = m_device.Open();
            m_running = true;
            m_thread = new Thread(() => Run(stream)) { IsBackground = true, Name = "NMEA " + m_device.Name };
            m_thread.Start();
        }

        public void Stop()
        {
            m_running = false;
            m_device.Close();
            if (m_thread != null && m_thread != Thread.CurrentThread)
                m_thread.Join(3000);
            m_thread = null;
        }

        void Run(Stream _stream)
        {
            var reader = new NmeaReader(_stream);
            try
            {
                while (m_running)
                {
                    NmeaSentence sentence = reader.ReadSentence();
                    if (sentence == null)
                        break;
                    Parse(sentence);
                }
            }
            catch (TimeoutException)
            {
                if (m_running)
                    Devices.RaiseDeviceFailure(m_device);
            }
            catch (Exception)
            {
                if (m_running)
                    Devices.RaiseDeviceFailure(m_device);
            }
            m_running = false;
        }

        /// <summary>Applies one sentence (GGA, GLL, RMC, VTG, GSA, GSV; others are only passed on).</summary>
        public void Parse(NmeaSentence _sentence)
        {
            if (_sentence.IsValid)
            {
                string[] w = _sentence.Words;
                lock (m_lock)
                {
                    switch (_sentence.SentenceType)
                    {
                        case "GGA": ParseGga(w); break;
                        case "GLL": ParseGll(w); break;
                        case "RMC": ParseRmc(w); break;
                        case "VTG": ParseVtg(w); break;
                        case "GSA": ParseGsa(w); break;
                        case "GSV": ParseGsv(w); break;
                    }
                }
                UpdateFix();
            }
            SentenceReceived?.Invoke(this, new NmeaSentenceEventArgs(_sentence));
        }

        void ParseGga(string[] w)
        {
            // time, lat, N/S, lon, E/W, quality, satellites used, HDOP, altitude, M, ...
            if (w.Length < 9)
                return;
            SetTime(Word(w, 0), null);
            SetPosition(Word(w, 1), Word(w, 2), Word(w, 3), Word(w, 4));
            int quality;
            if (int.TryParse(Word(w, 5), out quality))
                FixMethod = quality >= 1 && quality <= 4 ? FixMethod.Fixed : quality == 5 ? FixMethod.Float : FixMethod.NoFix;
            double value;
            if (TryDouble(Word(w, 7), out value))
                HorizontalDilutionOfPrecision = new DilutionOfPrecision(value);
            if (TryDouble(Word(w, 8), out value))
                Altitude = Distance.FromMeters(value);
        }

        void ParseGll(string[] w)
        {
            // lat, N/S, lon, E/W, time, status
            if (w.Length < 4)
                return;
            if (w.Length > 5 && Word(w, 5) == "V")
                return;
            SetPosition(Word(w, 0), Word(w, 1), Word(w, 2), Word(w, 3));
        }

        void ParseRmc(string[] w)
        {
            // time, status, lat, N/S, lon, E/W, speed (knots), course, date
            if (w.Length < 9)
                return;
            if (Word(w, 1) != "A")
            {
                FixMethod = FixMethod.NoFix;
                return;
            }
            if (FixMethod == FixMethod.NoFix)
                FixMethod = FixMethod.Fixed;
            SetTime(Word(w, 0), Word(w, 8));
            SetPosition(Word(w, 2), Word(w, 3), Word(w, 4), Word(w, 5));
            double value;
            if (TryDouble(Word(w, 6), out value))
                Speed = Speed.FromKilometersPerHour(value * 1.852);
            if (TryDouble(Word(w, 7), out value))
                Bearing = new Azimuth(value);
        }

        void ParseVtg(string[] w)
        {
            // course (true), T, course (magnetic), M, speed (knots), N, speed (km/h), K
            double value;
            if (TryDouble(Word(w, 0), out value))
                Bearing = new Azimuth(value);
            if (TryDouble(Word(w, 6), out value))
                Speed = Speed.FromKilometersPerHour(value);
            else if (TryDouble(Word(w, 4), out value))
                Speed = Speed.FromKilometersPerHour(value * 1.852);
        }

        void ParseGsa(string[] w)
        {
            // mode, fix type (1 none, 2 2D, 3 3D), 12 satellite ids, PDOP, HDOP, VDOP
            if (w.Length < 17)
                return;
            if (Word(w, 1) == "1")
                FixMethod = FixMethod.NoFix;
            var used = new HashSet<int>();
            for (int i = 2; i < 14; i++)
            {
                int prn;
                if (int.TryParse(Word(w, i), out prn))
                    used.Add(prn);
            }
            m_usedPrns = used;
            double value;
            if (TryDouble(Word(w, 14), out value))
                PositionDilutionOfPrecision = new DilutionOfPrecision(value);
            if (TryDouble(Word(w, 15), out value))
                HorizontalDilutionOfPrecision = new DilutionOfPrecision(value);
            if (TryDouble(Word(w, 16), out value))
                VerticalDilutionOfPrecision = new DilutionOfPrecision(value);
        }

        void ParseGsv(string[] w)
        {
            // total messages, message number, satellites in view, then (id, elevation, azimuth, SNR) x up to 4
            int total, number;
            if (w.Length < 3 || !int.TryParse(Word(w, 0), out total) || !int.TryParse(Word(w, 1), out number))
                return;
            if (number == 1)
                m_gsvPending = new List<Satellite>();
            for (int i = 3; i < w.Length; i += 4)
            {
                int prn;
                if (!int.TryParse(Word(w, i), out prn))
                    continue;
                double elevation, azimuth;
                int snr;
                TryDouble(Word(w, i + 1), out elevation);
                TryDouble(Word(w, i + 2), out azimuth);
                int.TryParse(Word(w, i + 3), out snr);
                m_gsvPending.Add(new Satellite { PseudorandomNumber = prn, Elevation = elevation, Azimuth = azimuth, SignalToNoiseRatio = snr });
            }
            if (number == total)
                m_inView = m_gsvPending;
        }

        void UpdateFix()
        {
            bool hasFix = FixMethod != FixMethod.NoFix;
            if (hasFix == m_hasFix)
                return;
            m_hasFix = hasFix;
            if (!IsFixRequired)
                return;
            if (hasFix)
                FixObtained?.Invoke(this, EventArgs.Empty);
            else
                FixLost?.Invoke(this, EventArgs.Empty);
        }

        void SetPosition(string _lat, string _ns, string _lon, string _ew)
        {
            double lat, lon;
            if (!TryCoordinate(_lat, 2, out lat) || !TryCoordinate(_lon, 3, out lon))
                return;
            if (_ns == "S") lat = -lat;
            if (_ew == "W") lon = -lon;
            Position = new Position(new Latitude(lat), new Longitude(lon));
        }

        void SetTime(string _time, string _date)
        {
            if (string.IsNullOrEmpty(_time) || _time.Length < 6)
                return;
            DateTime day = UtcDateTime == default(DateTime) ? DateTime.UtcNow.Date : UtcDateTime.Date;
            DateTime parsedDate;
            if (_date != null && DateTime.TryParseExact(_date, "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                day = parsedDate;
            double seconds;
            if (TryDouble(_time.Substring(4), out seconds))
                UtcDateTime = DateTime.SpecifyKind(day.AddHours(int.Parse(_time.Substring(0, 2))).AddMinutes(int.Parse(_time.Substring(2, 2))).AddSeconds(seconds), DateTimeKind.Utc);
        }

        /// <summary>"ddmm.mmmm" / "dddmm.mmmm" to decimal degrees.</summary>
        static bool TryCoordinate(string _value, int _degreeDigits, out double _degrees)
        {
            _degrees = 0;
            double minutes;
            int degrees;
            if (string.IsNullOrEmpty(_value) || _value.Length <= _degreeDigits
                || !int.TryParse(_value.Substring(0, _degreeDigits), out degrees)
                || !TryDouble(_value.Substring(_degreeDigits), out minutes))
                return false;
            _degrees = degrees + minutes / 60.0;
            return true;
        }

        static string Word(string[] _words, int _index)
        {
            return _index < _words.Length ? _words[_index] : null;
        }

        static bool TryDouble(string _value, out double _result)
        {
            return double.TryParse(_value, NumberStyles.Float, CultureInfo.InvariantCulture, out _result);
        }
    }
}
