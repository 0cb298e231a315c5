namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>通知イベント理由</summary>
  public enum AITalkEventReasonCode
  {
    /// <summary>指定した数に達したため(AITalkProcEventTTS)</summary>
    AITALKEVENT_TEXTBUF_FULL = 101, // 0x00000065
    /// <summary>サーバー又はクライアントが保持するデータが消滅したため(AITalkProcEventTTS)</summary>
    AITALKEVENT_TEXTBUF_FLUSH = 102, // 0x00000066
    /// <summary>処理が正常に終了したため(AITalkProcEventTTS)</summary>
    AITALKEVENT_TEXTBUF_CLOSE = 103, // 0x00000067
    /// <summary>指定した数に達したため(AITalkProcRawBuf)</summary>
    AITALKEVENT_RAWBUF_FULL = 201, // 0x000000C9
    /// <summary>サーバーが保持するデータが消滅したため(AITalkProcRawBuf)</summary>
    AITALKEVENT_RAWBUF_FLUSH = 202, // 0x000000CA
    /// <summary>処理が正常に終了したため(AITalkProcRawBuf)</summary>
    AITALKEVENT_RAWBUF_CLOSE = 203, // 0x000000CB
    /// <summary>音素リリース(AITalkProcEventTTS)</summary>
    AITALKEVENT_PH_LABEL = 301, // 0x0000012D
    /// <summary>かな文に存在したしるし文を発見した(AITalkProcEventTTS)</summary>
    AITALKEVENT_BOOKMARK = 302, // 0x0000012E
  }
}
