using System;

namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>
  /// Flags combine with |: JeitaRuby | AutoBookmark gives 0x11.
  /// </summary>
  [Flags]
  public enum ExtendFormat : uint
  {
    /// <summary>
    /// 通常
    /// </summary>
    None = 0x0,
    /// <summary>
    /// ルビ拡張
    /// </summary>
    JeitaRuby = 0x00000001,
    /// <summary>
    /// ブックマーク拡張
    /// </summary>
    AutoBookmark = 0x00000010,
  }
}
