/*
 * Plays named cues from a static sound bank and keeps every cue it starts in a list, so
 * stopAllSounds can stop them together.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Doppeldecker.Characters;
using Doppeldecker.SceneGraph;
using Doppeldecker.Interface;
#endregion

namespace Doppeldecker
{
    class Sound
    {

        private static AudioEngine audioEngine;
        private static WaveBank waveBank;

        private static SoundBank soundBank;

        private static List<Cue> sounds = new List<Cue>();


        public static void Initialize()
        {
            
        }

        public static Cue play(string soundName)
        {
            
            // Any failure, including a missing cue name or an unloaded bank, is logged and returns
            // null, so callers must accept a null cue.
            try
            {
                Cue cue = soundBank.GetCue(soundName);
                cue.Play();
                sounds.Add(cue);
                return cue;
            }
            catch (Exception)
            {
                SceneGui.log("Can't play sound: " + soundName);
                return null;
            }
        }

        public static void stop(Cue cue)
        {
            // Errors while stopping, such as a null cue, are swallowed, so stopping never throws.
            try
            {
                cue.Stop(AudioStopOptions.Immediate);
            }
            catch (Exception)
            {

            }
        }

        public static void stopAllSounds()
        {
            foreach (Cue cue in sounds)
            {
                stop(cue);
            }
            // Clears the list after stopping, so the next round of tracking starts empty.
            sounds.Clear();
        }

    }

}
