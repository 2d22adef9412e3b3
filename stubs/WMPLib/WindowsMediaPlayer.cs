// Stand-in for WMPLib, the COM interop of Windows Media Player, a Windows host program that
// cannot run here. It keeps what the game tells it (the URL, the loop mode, playing or stopped)
// and plays nothing.
namespace WMPLib
{
    public class WindowsMediaPlayer
    {
        public string URL { get; set; }
        public Settings settings { get; } = new Settings();
        public Controls controls { get; } = new Controls();
    }

    public class Settings
    {
        public bool loop { get; private set; }

        public void setMode(string modeName, bool value)
        {
            if (modeName == "loop") loop = value;
        }
    }

    public class Controls
    {
        public bool playing { get; private set; }

        public void play()
        {
            playing = true;
        }

        public void stop()
        {
            playing = false;
        }
    }
}
