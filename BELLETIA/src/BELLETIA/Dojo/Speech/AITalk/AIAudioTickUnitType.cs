namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>tick の単位</summary>
  public enum AIAudioTickUnitType
  {
    /// <summary>サンプリング周波数に依存したサンプル単位</summary>
    AIAUDIOTICK_UNIT_SAMPLE = 1,
    /// <summary>ミリ秒単位</summary>
    AIAUDIOTICK_UNIT_MILLISECOND = 3,
  }
}
