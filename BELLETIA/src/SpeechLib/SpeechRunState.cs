/*
 * Gives the run states read from ISpeechVoiceStatus.RunningState: done is 1, speaking is 2.
 */
using System.Runtime.InteropServices;

namespace SpeechLib
{
  [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SpeechRunState")]
  public enum SpeechRunState
  {
    SRSEDone = 1,
    SRSEIsSpeaking = 2,
  }
}
