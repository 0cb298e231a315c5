using System;

namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>関数 AITalkAPI_TextToSpeech用のコールバック関数</summary>
  /// <param name="reasonCode">理由を指定するコード</param>
  /// <param name="jobID">コールバックを発生させたジョブID</param>
  /// <param name="tick">tickの値がわかるなら指定</param>
  /// <param name="name">名称、特定できる場合のみ</param>
  /// <param name="userData">AIAudio_TConfig.procNotify に渡したデータをそのまま使用</param>
  public delegate int AITalkProcEventTTS(
    AITalkEventReasonCode reasonCode,
    IntPtr jobID,
    ulong tick,
    string name,
    IntPtr userData);
}
