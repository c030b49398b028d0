// Stand-in for Vlc.DotNet, the VLC media player controls, which the package registry here does not
// serve. A media player is not rebuilt: the control keeps the state that the calls give it
// (Play gives Playing, Pause Paused, Stop Stopped) and raises Opening when a file is played, but
// it decodes and shows nothing, so it never reports time, position or an end.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms.Integration;
using Vlc.DotNet.Core;
using Vlc.DotNet.Core.Interops.Signatures;

namespace Vlc.DotNet.Core.Interops.Signatures
{
    public enum MediaStates
    {
        NothingSpecial,
        Opening,
        Playing,
        Paused,
        Stopped,
    }
}

namespace Vlc.DotNet.Core
{
    public class VlcMediaPlayerOpeningEventArgs : EventArgs
    {
    }

    public class VlcMediaPlayerPositionChangedEventArgs : EventArgs
    {
        public float NewPosition { get; set; }
    }

    public class VlcMediaPlayerTimeChangedEventArgs : EventArgs
    {
        public long NewTime { get; set; }
    }

    public class VlcMediaPlayerEndReachedEventArgs : EventArgs
    {
    }
}

namespace Vlc.DotNet.Forms
{
    public class VlcLibDirectoryNeededEventArgs : EventArgs
    {
        public DirectoryInfo VlcLibDirectory { get; set; }
    }

    public class VlcAudio
    {
        public int Volume { get; set; } = 100;
    }

    public class VlcControl : System.Windows.Forms.Control, ISupportInitialize
    {
        public event EventHandler<VlcLibDirectoryNeededEventArgs> VlcLibDirectoryNeeded;
        public event EventHandler<VlcMediaPlayerOpeningEventArgs> Opening;
#pragma warning disable CS0067 // Nothing is decoded, so these are never raised.
        public event EventHandler<VlcMediaPlayerPositionChangedEventArgs> PositionChanged;
        public event EventHandler<VlcMediaPlayerTimeChangedEventArgs> TimeChanged;
        public event EventHandler<VlcMediaPlayerEndReachedEventArgs> EndReached;
#pragma warning restore CS0067

        public MediaStates State { get; private set; } = MediaStates.NothingSpecial;

        public bool IsPlaying
        {
            get { return State == MediaStates.Playing; }
        }

        /// <summary>
        /// The playing time in milliseconds, as the player last set it.
        /// </summary>
        public long Time { get; set; }

        /// <summary>
        /// The length in milliseconds; 0, since nothing is decoded.
        /// </summary>
        public long Length { get; private set; }

        public float Rate { get; set; } = 1f;

        public VlcAudio Audio { get; } = new VlcAudio();

        public void BeginInit()
        {
        }

        /// <summary>
        /// Asks for the folder of the native player, as the control does when it is set up.
        /// </summary>
        public void EndInit()
        {
            VlcLibDirectoryNeeded?.Invoke(this, new VlcLibDirectoryNeededEventArgs());
        }

        public void Play()
        {
            State = MediaStates.Playing;
        }

        public void Play(FileInfo file)
        {
            Opening?.Invoke(this, new VlcMediaPlayerOpeningEventArgs());
            State = MediaStates.Playing;
        }

        public void Pause()
        {
            State = MediaStates.Paused;
        }

        public void Stop()
        {
            State = MediaStates.Stopped;
        }

        /// <summary>
        /// No frame is decoded, so there is no picture to save.
        /// </summary>
        public bool TakeSnapshot(string path, uint width, uint height)
        {
            return false;
        }
    }
}

namespace Vlc.DotNet.Wpf
{
    /// <summary>
    /// The WPF host of the WinForms player control.
    /// </summary>
    public class VlcControl : WindowsFormsHost
    {
        public VlcControl()
        {
            MediaPlayer = new Vlc.DotNet.Forms.VlcControl();
            Child = MediaPlayer;
        }

        public Vlc.DotNet.Forms.VlcControl MediaPlayer { get; }
    }
}
