namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>処理モード</summary>
  public enum AITalkJobInOut
  {
    /// <summary>文章から音声波形を生成</summary>
    AITALKIOMODE_PLAIN_TO_WAVE = 11, // 0x0000000B
    /// <summary>かな漢字テキストから音声波形を生成</summary>
    AITALKIOMODE_AIKANA_TO_WAVE = 12, // 0x0000000C
    /// <summary>JEITA ルビからの音声波形を生成</summary>
    AITALKIOMODE_JEITA_TO_WAVE = 13, // 0x0000000D
    /// <summary>文章からJEITAルビを生成</summary>
    AITALKIOMODE_PLAIN_TO_AIKANA = 21, // 0x00000015
    /// <summary>かな漢字テキストから生成</summary>
    AITALKIOMODE_AIKANA_TO_JEITA = 32, // 0x00000020
  }
}
