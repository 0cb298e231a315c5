namespace BELLETIA.Dojo.Speech.AITalk
{
  /// <summary>リザルトコード</summary>
  public enum AITalkResultCode
  {
    /// <summary>成功</summary>
    AITALKERR_SUCCESS = 0,
    /// <summary>予期せぬ内部エラー</summary>
    AITALKERR_INTERNAL_ERROR = -1, // 0xFFFFFFFF
    /// <summary>対応していない機能</summary>
    AITALKERR_UNSUPPORTED = -2, // 0xFFFFFFFE
    /// <summary>引数に問題がある</summary>
    AITALKERR_INVALID_ARGUMENT = -3, // 0xFFFFFFFD
    /// <summary>待機タイムアウト</summary>
    AITALKERR_WAIT_TIMEOUT = -4, // 0xFFFFFFFC
    /// <summary>ライブラリが初期化されていない</summary>
    AITALKERR_NOT_INITIALIZED = -10, // 0xFFFFFFF6
    /// <summary>ライブラリはすでに初期化されている</summary>
    AITALKERR_ALREADY_INITIALIZED = 10, // 0x0000000A
    /// <summary>言語資源がロードされていない</summary>
    AITALKERR_NOT_LOADED = -11, // 0xFFFFFFF5
    /// <summary>言語資源はすでにロードされている</summary>
    AITALKERR_ALREADY_LOADED = 11, // 0x0000000B
    /// <summary>リソースが不足</summary>
    AITALKERR_INSUFFICIENT = -20, // 0xFFFFFFEC
    /// <summary>一部登録</summary>
    AITALKERR_PARTIALLY_REGISTERED = 21, // 0x00000015
    /// <summary>ライセンスコードが見つからない</summary>
    AITALKERR_LICENSE_ABSENT = -100, // 0xFFFFFF9C
    /// <summary>ライセンスの有効期限が切れている</summary>
    AITALKERR_LICENSE_EXPIRED = -101, // 0xFFFFFF9B
    /// <summary>ライセンスが不正</summary>
    AITALKERR_LICENSE_REJECTED = -102, // 0xFFFFFF9A
    /// <summary>内部ジョブ数が上限数を超えた</summary>
    AITALKERR_TOO_MANY_JOBS = -201, // 0xFFFFFF37
    /// <summary>引数 jobId の値が異常(SDK 内で定義されていないIDの値を指定)</summary>
    AITALKERR_INVALID_JOBID = -202, // 0xFFFFFF36
    /// <summary>パイプライン動作で下流からの返事を待っている</summary>
    AITALKERR_JOB_BUSY = -203, // 0xFFFFFF35
    /// <summary>データ終端</summary>
    AITALKERR_NOMORE_DATA = 204, // 0x000000CC
    /// <summary>メモリを割り当てられない</summary>
    AITALKERR_OUT_OF_MEMORY = -206, // 0xFFFFFF32
    /// <summary>TTS言語(AITalkAPI_LangLoad)の引数 dirLang の値に指定したパスが見つからない</summary>
    AITALKERR_PATH_NOT_FOUND = -1002, // 0xFFFFFC16
    /// <summary>TTS言語(AITalkAPI_LangLoad)の引数 dirLang の値に指定したパス中にあるファイルが見つからない</summary>
    AITALKERR_FILE_NOT_FOUND = -1002, // 0xFFFFFC16
    /// <summary>読み込みに失敗した</summary>
    AITALKERR_READ_FAULT = -1003, // 0xFFFFFC15
    /// <summary>辞書ファイルに含まれるレコードが一定を超えた</summary>
    AITALKERR_COUNT_LIMIT = -1004, // 0xFFFFFC14
    /// <summary>ユーザー辞書がすでにロック状態</summary>
    AITALKERR_USERDIC_LOCKED = -1011, // 0xFFFFFC0D
    /// <summary>ユーザー辞書にレコードが存在しない</summary>
    AITALKERR_USERDIC_NOENTRY = -1012, // 0xFFFFFC0C
    /// <summary>辞書の初期化で不正なレコードを無視した</summary>
    AITALKERR_SOME_RECORDS_INVALID = 1013, // 0x000003F5
  }
}
