// Stands in for Plugin.SimpleAudioPlayer (CrossSimpleAudioPlayer, ISimpleAudioPlayer): sounds load from the app's assets; there is no audio output, so playing ends at once.
using System;
using System.IO;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer : IDisposable
    {
        bool Load(string fileName);
        bool Load(Stream audioStream);
        void Play();
        void Pause();
        void Stop();
        bool IsPlaying { get; }
        double Volume { get; set; }
        double Duration { get; }
        event EventHandler PlaybackEnded;
    }

    public static class CrossSimpleAudioPlayer
    {
        static readonly Lazy<ISimpleAudioPlayer> current = new Lazy<ISimpleAudioPlayer>(() => new SimpleAudioPlayerImplementation());
        public static ISimpleAudioPlayer Current => current.Value;
    }

    public class SimpleAudioPlayerImplementation : ISimpleAudioPlayer
    {
        byte[] sound;
        public bool IsPlaying { get; private set; }
        public double Volume { get; set; } = 0.5;
        public double Duration => 0;
        public event EventHandler PlaybackEnded;

        /// <summary>Reads the named asset; false when the app has no such asset.</summary>
        public bool Load(string fileName)
        {
            try { using (var s = Android.App.Application.Context.Assets.Open(fileName)) return Load(s); }
            catch (Java.IO.FileNotFoundException) { sound = null; return false; }
        }
        public bool Load(Stream audioStream)
        {
            var ms = new MemoryStream(); audioStream.CopyTo(ms); sound = ms.ToArray();
            return true;
        }
        public void Play()
        {
            if (sound == null) return;
            IsPlaying = true;
            // No audio is played: PlaybackEnded is posted to the handler's looper at once, whereas
            // the real plugin raises it when the sound finishes. Duration is likewise always 0
            // here.
            new Android.OS.Handler().Post(() => { IsPlaying = false; PlaybackEnded?.Invoke(this, EventArgs.Empty); });
        }
        public void Pause() => IsPlaying = false;
        public void Stop() => IsPlaying = false;
        public void Dispose() { sound = null; }
    }
}
