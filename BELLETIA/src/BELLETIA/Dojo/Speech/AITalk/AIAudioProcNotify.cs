using System;

namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>通知関数</summary>
  /// <param name="tick">後で発声される音声の先頭データに割り当てられた tick</param>
  public delegate void AIAudioProcNotify(ulong tick, IntPtr userData);
}
