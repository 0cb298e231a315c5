using System;

namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary> 関数 AITalkAPI_TextToKana用のコールバック関数</summary>
  /// <param name="reasonCode">理由を指定するコード</param>
  /// <param name="jobID">コールバックを発生させたジョブID</param>
  /// <param name="userData">AIAudio_TConfig.procNotify に渡したデータをそのまま使用</param>
  /// <returns>ログ出力に使用したデータ量</returns>
  public delegate int AITalkProcTextBuf(
    AITalkEventReasonCode reasonCode,
    IntPtr jobID,
    IntPtr userData);
}
