namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>(環境によって再確認してください)</summary>
  public enum AITalkUseCompressor
  {
    /// <summary>圧縮処理をしない</summary>
    AITALKCOMPRESSOR_OFF,
    /// <summary>圧縮処理をする</summary>
    AITALKCOMPRESSOR_ON,
  }
}
