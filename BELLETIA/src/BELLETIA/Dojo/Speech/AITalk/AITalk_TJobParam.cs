/*
 * Holds the per-job settings for TextToSpeech and TextToKana: the mode and the caller's pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace BELLETIA.Dojo.Speech.AITalk
{
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct AITalk_TJobParam
  {
    public AITalkJobInOut modeInOut;
    public IntPtr userData;
  }
}
