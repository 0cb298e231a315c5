/*
 * Holds the bit values for ISpeechVoice.Speak, combined with bitwise OR.
 */
using System.Runtime.InteropServices;

namespace SpeechLib
{
  [TypeIdentifier("c866ca3a-32f7-11d2-9602-00c04f8ee628", "SpeechLib.SpeechVoiceSpeakFlags")]
  public enum SpeechVoiceSpeakFlags
  {
    SVSFDefault = 0,
    SVSFlagsAsync = SVSFDefault | 1,
    SVSFPurgeBeforeSpeak = 2,
    SVSFIsFilename = 4,
    SVSFIsXML = 8,
    SVSFIsNotXML = 16, // 0x00000010
    SVSFPersistXML = 32, // 0x00000020
    SVSFNLPSpeakPunc = 64, // 0x00000040
    SVSFParseSapi = 128, // 0x00000080
    SVSFParseSsml = 256, // 0x00000100
    /// <summary>
    /// Shares the value 0 with SVSFDefault, so it sets no bit.
    /// </summary>
    SVSFParseAutodetect = SVSFDefault,
    SVSFNLPMask = 64, // 0x00000040
    /// <summary>
    /// 384 is 128 plus 256, so masking with it isolates the two parse bits.
    /// </summary>
    SVSFParseMask = 384, // 0x00000180
    /// <summary>
    /// 511 covers every bit from 1 to 256, and SVSFUnusedFlags, -512, is its complement.
    /// </summary>
    SVSFVoiceMask = 511, // 0x000001FF
    SVSFUnusedFlags = -512, // 0xFFFFFE00
  }
}
