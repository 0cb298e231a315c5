/*
 * Holds the audio output settings handed by reference to AIAudioAPI.Open, packed field by field.
 */
using System.Runtime.InteropServices;

namespace BELLETIA.Dojo.Speech.AITalk
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct AIAudio_TConfig
  {
    /// <summary>
    /// The delegate must stay referenced while native code may still call it.
    /// </summary>
    public AIAudioProcNotify procNotify;
    public uint msecLatency;
    public uint lenBufferBytes;
    public uint hzSamplesPerSec;
    public AIAudioFormatType formatTag;
    public AIAudioTickUnitType tickUnitType;
    public string descDevice;
  }
}
