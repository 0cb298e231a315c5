namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>文字コード</summary>
  public enum AITalkCharSet
  {
    /// <summary>UTF-8標準</summary>
    AITALKCHARSET_UTF8 = 1,
    /// <summary>CP932基準の Shift_JIS字形集合を使用(Microsoft Windows 標準)</summary>
    AITALKCHARSET_SJIS_CP932 = 3,
  }
}
