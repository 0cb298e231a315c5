/*
 * Lays out one speaker's four float settings and three integer pauses in native order with no
 * padding, matching one element of AITalk_TTtsParam.Speaker.
 */
using System.Runtime.InteropServices;

namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>
  /// One speaker's parameters inside AITalk_TTtsParam.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1)]
  public struct AITalk_TSpeakerParam
  {
    public float volume;
    public float speed;
    public float pitch;
    public float range;
    public int pauseMiddle;
    public int pauseLong;
    public int pauseSentence;
  }
}
