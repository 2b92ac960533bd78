using System;
using System.Runtime.InteropServices;

namespace Elledor.App.Command {
    /// <summary>
    /// Utilities for handling sounds
    /// </summary>
    internal static class SoundUtils {

        [DllImport("WinMM.dll")]
        private static extern bool PlaySound(string fname, int mod, SoundFlags flags);
        
        /// <summary>
        /// The default flags play the file asynchronously, so the call returns without waiting for
        /// the sound to finish.
        /// </summary>
        public static void Play(string soundPath, SoundFlags flags = SoundFlags.Async | SoundFlags.FileName) {
            // Where winmm does not exist (no Windows sound device) the alarm is silent rather than a crash.
            try { PlaySound(soundPath, 0, flags); } catch (DllNotFoundException) { }
        }

        public static void StopPlay() {
            // A null sound with Purge stops whatever is playing.
            try { PlaySound(null, 0, SoundFlags.Purge); } catch (DllNotFoundException) { }
        }
    }
}
