/*
 * Gives the stream file open modes, numbered 0 to 3, for reading, read-write access or creation.
 */
using System.Runtime.InteropServices;

namespace SpeechLib
{
  [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SpeechStreamFileMode")]
  public enum SpeechStreamFileMode
  {
    SSFMOpenForRead,
    SSFMOpenReadWrite,
    SSFMCreate,
    SSFMCreateForWrite,
  }
}
