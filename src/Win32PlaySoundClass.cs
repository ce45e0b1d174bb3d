using System;
using System.Runtime.InteropServices;

namespace IrrTrainer
{
    /// <summary>
    /// Win32PlaySoundClass encapsulates PlaySound() of WinMM.dll, 
    /// a Win32 API that plays a sound on speaker.
    /// </summary>
    public class Win32PlaySoundClass
    {
        /// <summary>
        /// Returns true when the sound started; fdwSound takes the WinMM flag bits.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint="PlaySound")]
        public static extern bool PlaySound_DllImport(string pszSound, IntPtr hmod, int fdwSound);
    }

}
