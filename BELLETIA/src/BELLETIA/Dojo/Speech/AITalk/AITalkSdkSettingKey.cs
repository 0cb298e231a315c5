namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>関数 AITalkAPI_SetConfigValue で引数 key に使用</summary>
  public enum AITalkSdkSettingKey
  {
    /// <summary>言語辞書と外国語辞書が存在するディレクトリ</summary>
    AITALKSETTING_KEY_WORDDICBIN_DIR = 1,
    /// <summary>ワード辞書の複数プロセス間での共有の ON/OFF</summary>
    AITALKSETTING_KEY_WORDDIC_MULTI_PROCESS = 2,
    /// <summary>圧縮処理の ON/OFF</summary>
    AITALKSETTING_KEY_USE_COMPRESSOR = 3,
    /// <summary>tick の単位</summary>
    AITALKSETTING_KEY_TICKUNIT_TYPE = 4,
    /// <summary>口形素生成の ON/OFF</summary>
    AITALKSETTING_KEY_USE_LIPSYNC = 6,
    /// <summary>入力テキストの文字コードを指定</summary>
    AITALKSETTING_KEY_INPUT_TEXT_CHARSET = 7,
    /// <summary>出力テキストの文字コードを指定</summary>
    AITALKSETTING_KEY_OUTPUT_TEXT_CHARSET = 8,
  }
}
