/*
 * Holds the wave file format passed by reference to AIAudioAPI.SaveWave, packed without padding.
 */
using System.Runtime.InteropServices;

namespace BELLETIA.Dojo.Speech.AITalk
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct AIAudio_TWaveFormat
  {
    public int header;
    public uint hzSamplesPerSec;
    public AIAudioFormatType formatTag;
  }
}
