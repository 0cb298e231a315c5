/*
 * Exposes the status of a voice, reached through ISpeechVoice.Status; RunningState at DispId 4
 * reports whether speech is done.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SpeechLib
{
  [Guid("8BE47B07-57F6-11D2-9EEE-00C04F797396")]
  [TypeIdentifier]
  [ComImport]
  public interface ISpeechVoiceStatus
  {
    [DispId(4)]
    SpeechRunState RunningState { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; }
  }
}
