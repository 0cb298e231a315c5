namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>ステータスコード</summary>
  public enum AITalkStatusCode
  {
    /// <summary>不正使用状態</summary>
    AITALKSTAT_WRONG_STATE = -1, // 0xFFFFFFFF
    /// <summary>ジョブ起動</summary>
    AITALKSTAT_INPROGRESS = 10, // 0x0000000A
    /// <summary>思考中</summary>
    AITALKSTAT_STILL_RUNNING = 11, // 0x0000000B
    /// <summary>ジョブ終了</summary>
    AITALKSTAT_DONE = 12, // 0x0000000C
  }
}
