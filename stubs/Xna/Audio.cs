// Stand-in for the XNA Framework 3.1 audio (Microsoft.Xna.Framework.Audio): a plain stand-in with
// the types the game names; there is no sound here.
namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions { Immediate }

    public class AudioEngine
    {
    }

    public class WaveBank
    {
    }

    public class SoundBank
    {
        public Cue GetCue(string name)
        {
            return new Cue();
        }
    }

    public class Cue
    {
        public void Play()
        {
        }

        public void Stop(AudioStopOptions options)
        {
        }
    }

    public class SoundEffect
    {
    }

    public class SoundEffectInstance
    {
    }
}
