using System;

namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>関数 AITalkAPI_TextToSpeech用のコールバック関数</summary>
  /// <param name="reasonCode">理由を指定するコード</param>
  /// <param name="jobID">コールバックを発生させたジョブID</param>
  /// <param name="tick">tickの値がわかるなら指定</param>
  /// <param name="userData">AIAudio_TConfig.procNotify に渡したデータをそのまま使用</param>
  /// <returns>ログ出力に使用したデータバイト数</returns>
  public delegate int AITalkProcRawBuf(
    AITalkEventReasonCode reasonCode,
    IntPtr jobID,
    ulong tick,
    IntPtr userData);
}
