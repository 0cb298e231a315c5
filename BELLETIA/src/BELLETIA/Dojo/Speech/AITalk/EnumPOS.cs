namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>読みの品詞コード</summary>
  public enum EnumPOS
  {
    /// <summary>名詞</summary>
    N_NORMAL,
    /// <summary>固有名詞</summary>
    N_PN_NORMAL,
    /// <summary>人名</summary>
    N_PN_NAME_NORMAL,
    /// <summary>姓</summary>
    N_PN_NAME_FAMILY,
    /// <summary>名</summary>
    N_PN_NAME_FIRST,
    /// <summary>組織・団体名</summary>
    N_PN_GROUP,
    /// <summary>地名</summary>
    N_PN_PLACE_NORMAL,
    /// <summary>サ変接続</summary>
    N_SA,
    /// <summary>語尾</summary>
    NOTE_NORMAL,
    /// <summary>不定詞</summary>
    INVAILD,
  }
}
