namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>フォーマットタグ</summary>
  public enum AIAudioFormatType
  {
    /// <summary>16ビットPCM</summary>
    AIAUDIOTYPE_PCM_16 = 1,
    /// <summary>8ビットPCM</summary>
    AIAUDIOTYPE_PCM_8 = 769, // 0x00000301
    /// <summary>G.711 μ-law(音声圧縮)</summary>
    AIAUDIOTYPE_MULAW_8 = 7,
    /// <summary>G.711 A-law(音声圧縮)</summary>
    AIAUDIOTYPE_ALAW_8 = 6,
  }
}
