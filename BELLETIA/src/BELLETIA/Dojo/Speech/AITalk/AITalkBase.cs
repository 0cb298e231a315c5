/*
 * Wraps a text-to-speech engine, held in one shared static AITalkUtil instance plus direct
 * AITalkAPI calls. It starts the engine, loads the language, pause and voice dictionaries, and
 * sets speaking parameters. It then either speaks text aloud or writes it to a numbered audio file
 * with a companion .tts file. It also backs up and restores the user dictionary through a zip. All
 * state is static: the engine object, one parameter struct reused by every call, and the name of
 * the loaded voice database, which tells InitVoice whether the engine still has to be started.
 * Nonzero engine and audio result codes are logged and turned into UserDefinedException message
 * IDs by AITalkException and AITalkAudioException, which always throw.
 */
using System;
using BELLETIA.Dojo.Base;
using BELLETIA.Dojo.Base.Xml;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.ComponentModel;
using System.Windows.Forms;

namespace BELLETIA.Dojo.Speech.AITalk
{
    /// <summary>
    /// AItalkの音声合成クラス
    /// </summary>
    public class AITalkBase
    {

        #region メンバー変数

        /// <summary>
        /// AITALKのメンバー変数
        /// </summary>
        protected static AITalkUtil aitalk = AITalkUtil.GetInstance();
        /// <summary>
        /// TTSのメンバー変数
        /// </summary>
        private static AITalk_TTtsParam _TTSParam = new AITalk_TTtsParam();
        /// <summary>
        /// ライセンスキーのメンバー変数
        /// </summary>
        public static string STR_LICENSE_KEY_NO = "YOUR_LICENSE_KEY";
        #endregion

        #region 定数

        #region 音声データベース

        /// <summary>
        /// 定数：あかり（女性）
        /// </summary>
        public const string STR_TTS_VOICE_AKARI_FEMALE = "akari_48";
        /// <summary>
        /// 定数：のぞみ（女性）
        /// </summary>
        public const string STR_TTS_VOICE_NOZOMI_FEMALE = "nozomi_emo_os48";
        /// <summary>
        /// 定数：Seiji（男性）
        /// </summary>
        public const string STR_TTS_VOICE_SEIJI_MALE = "seiji_emo_os48";
        /// <summary>
        /// 定数：Kenta（男性）
        /// </summary>
        public const string STR_TTS_VOICE_KENTA_MALE = "kenta_emo_os48";

        #endregion
        #region 改行コード

        /// <summary>
        /// 定数：改行
        /// </summary>
        public const string STR_TTS_LINE_BREAK = "\r\n";

        #endregion
        #region 拡張子

        /// <summary>
        /// 定数：.tts
        /// </summary>
        public const string STR_EXTENSION_TTS = ".tts";

        #endregion
        #region フォルダ

        /// <summary>
        /// 定数：Dic保存フォルダ
        /// </summary>
        public const string STR_TTS_DB = "\\AITalk\\dic";

        #endregion

        #region 音声ファイル名

        /// <summary>
        /// 定数：音声ファイル名
        /// </summary>
        private const string STR_VOICEFILE = "v0000000";

        #endregion

        /// <summary>
        /// 定数：AITALK
        /// </summary>
        public const Int32 INT_AITALK_SHIFT_JIS = 932;

        //ユーザー辞書
        /// <summary>
        /// 定数：ユーザー辞書ディレクトリ
        /// </summary>
        public static string STR_UDIC_PATH = GlobalInfo.CustomDataFolderPath + "\\AITalk";

        /// <summary>
        /// 定数：ユーザー辞書ファイル名
        /// </summary>
        public static string STR_UDIC_FULL_FILENAME = STR_UDIC_PATH + "\\user.wdic";
        
        /// <summary>
        /// 定数：ポーズ辞書ファイル名
        /// </summary>
        public static string PAUSE_UDIC_FULL_FILENAME 
            = STR_UDIC_PATH + "\\user.sdic";

        #endregion

        #region プロパティ

        /// <summary>
        /// Name of the voice database last loaded successfully. Empty means the engine has not been
        /// started, so InitVoice runs the full startup. Null means the engine was started but a
        /// voice swap is under way or failed. Only ReloadVoiceDB and Dispose change it.
        /// </summary>
        private static string _currentVoiceDB = string.Empty;
        /// <summary>
        /// Read-only from outside. SetVoiceParam copies this name into the engine parameters, so a
        /// voice must be loaded before parameters are set.
        /// </summary>
        public static string CurrentVoiceDB { get { return _currentVoiceDB; } }

        #endregion

        #region パブリックメソッド

        #region オーディオファイルのフルパス名求める

        /// <summary>
        /// 新しいオーディオのナンバリング付きフルパス名
        /// </summary>
        /// <param name="strSoundFormat">音声ファイル拡張子</param>
        /// <returns>新しいオーディオフルネーム</returns>
        public static string CalNewAudioFullPathName(string strSoundFormat)
        {
            LogCtrl.MethodStart();
            try
            {
                string strAudioFileName = "";
                // Lists every file directly inside the current lesson folder. Only files with a
                // wav or mp3 suffix and a name of the expected length take part in numbering.
                string[] filePath = Directory.GetFiles(GlobalInfo.currentLessonPath);

                // -1 marks "no numbered file found", so an empty or unnumbered folder yields
                // v0000000 below.
                long nTmaxNo = -1;
                long nTresultNo = 0;
                // Lower-cased so the new name's extension is lower case, e.g. "WAV" becomes
                // ".wav". The suffix test below also compares in lower case.
                strSoundFormat = strSoundFormat.ToLower();

                // With an empty folder the loop is skipped and the default name is used.
                if (filePath.Length != 0 && filePath != null)
                {
                    foreach (string moji in filePath)
                    {
                        // .wav / .mp3 拡張子以外の音声ファイル名は無視
                        if (moji.Substring(moji.Length - 3, 3).ToLower() == "wav" ||
                            moji.Substring(moji.Length - 3, 3).ToLower() == "mp3")
                        {
                            // 音声ファイル名を取得
                            if (moji.Length ==
                                GlobalInfo.currentLessonPath.Length + 12)
                            {
                                // Only paths exactly 12 characters longer than the lesson folder
                                // path get here. For example, "v0000123.wav" after a folder path
                                // ending in a separator qualifies, and its last 11 characters
                                // start with the seven digits "0000123".
                                try
                                {
                                    // Reads the seven characters before ".ext" as a number, e.g.
                                    // "0000123" gives 123. Names whose seven characters do not
                                    // parse are skipped by the catch.
                                    nTresultNo = long.Parse(moji.Substring(moji.Length - 11, 7));
                                }
                                catch
                                {
                                    continue;
                                }

                                // Keeps the highest number seen across all qualifying files,
                                // whether wav or mp3.
                                if (nTresultNo > nTmaxNo)
                                {
                                    nTmaxNo = long.Parse(moji.Substring(moji.Length - 11, 7));
                                }
                            }
                        }
                    }
                }

                if (nTmaxNo != -1)
                {
                    // The next free number is one past the highest. For example, a highest file
                    // v0000123.mp3 with format "wav" gives "v0000124.wav", padded to seven digits
                    // by D7.
                    strAudioFileName = "v" + string.Format("{0:D7}", nTmaxNo + 1) + "." + strSoundFormat;
                }
                else
                {
                    // First file in a folder with no numbered audio.
                    strAudioFileName = "v0000000." + strSoundFormat;
                }
                // Returns a full path inside the lesson folder; no file is created here.
                return Path.Combine(GlobalInfo.currentLessonPath, strAudioFileName);
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing lesson folder, is logged with type, message and
                // stack before being passed on.
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, ex.GetType(), ex.Message, ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region 音声クリア

        /// <summary>
        /// ボイスをクリアする関数
        /// </summary>
        public static void VoiceClear()
        {
            // Unloads the voice currently held by the engine. A nonzero code is logged, then
            // AITalkException throws the mapped message ID.
            AITalkResultCode IntError = aitalk.VoiceClear();
            if (IntError != 0)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, IntError.ToString(), string.Empty);
                AITalkException(IntError);
            }
        }
        #endregion
        
        #region 音声合成パラメータを設定
        /// <summary>
        /// 音声合成パラメータを設定する関数
        /// </summary>
        /// <param name="volumn">音量</param>
        /// <param name="speed">速度</param>
        /// <param name="pitch">ピッチ</param>
        /// <param name="range">ピッチ上下幅</param>
        /// <param name="endPose">文末の休止時間</param>
        public static void SetVoiceParam(double volumn, double speed, double pitch, double range, int endPose)
        {
            // Starts from the engine's current parameter set, stored in the shared static struct,
            // so fields not assigned here keep the engine's values.
            AITalkResultCode IntError = aitalk.GetParam(ref _TTSParam);
            // The voice name comes from the last loaded voice, so ReloadVoiceDB must have run
            // first.
            _TTSParam.voiceName = CurrentVoiceDB;
            // Fixed raw buffer length in bytes, set on every call.
            _TTSParam.lenRawBufBytes = UInt32.Parse("384000");
            _TTSParam.pauseBegin = -1;
            _TTSParam.pauseTerm = -1;
            try
            {
                // numSpeakers is the count reported by the engine. Every speaker slot gets the
                // same values, narrowed from double to float.
                for (int i = 0; i < _TTSParam.numSpeakers; i++)
                {
                    _TTSParam.Speaker[i].volume = (float)volumn;
                    _TTSParam.Speaker[i].speed = (float)speed;
                    _TTSParam.Speaker[i].pitch = (float)pitch;
                    _TTSParam.Speaker[i].range = (float)range;
                    // The middle and long pauses are fixed at 150 and 370. Only the sentence-end
                    // pause comes from the caller.
                    _TTSParam.Speaker[i].pauseMiddle = int.Parse("150");
                    _TTSParam.Speaker[i].pauseLong = int.Parse("370");
                    _TTSParam.Speaker[i].pauseSentence = endPose;
                }
            }
            catch (FormatException)
            {
                // On a FormatException a warning box is shown and the method returns before
                // SetParam, so the engine keeps its previous parameters.
                MessageBox.Show("設定したパラメータの値に誤りがあります。", "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Writes the whole struct back to the engine. A nonzero code is logged and converted
            // to a thrown UserDefinedException.
            IntError = aitalk.SetParam(ref _TTSParam);
            if (IntError != 0)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, IntError.ToString(), string.Empty);
                AITalkException(IntError);
            }
        }
        #endregion

        #region 音声エンジンの初期化
        /// <summary>
        /// 音声エンジンの初期化する
        /// </summary>
        public static void InitVoice(TTSParam ttsParam, BackgroundWorker bGworker=null)
        {
            // Initializes the engine and loads a voice, reporting progress 10, 30, 60 and 100 to
            // an optional background worker. The null-conditional calls skip reporting when no
            // worker is given.
            LogCtrl.MethodStart();
            try
            {
                // Engine start and dictionary loading run only while the recorded voice name is
                // empty. After a voice has been loaded, or a swap has left it null, only the voice
                // reload below runs.
                bGworker?.ReportProgress(10);
                // 音声エンジンを初期化する
                if (CurrentVoiceDB == string.Empty)
                {
                    // 音声エンジンを初期化する
                    AITalkResultCode IntError = AITalkInit((uint)ttsParam.SampleRate_AIT);
                    // AITalkInit has already opened audio. An engine start failure throws here, so
                    // no dictionaries or voice are loaded.
                    if (IntError != 0)
                    {
                        LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, IntError.ToString(), string.Empty);
                        AITalkException(IntError);
                    }
                    bGworker?.ReportProgress(30);
                    // 辞書のパスを呼出す
                    string dicPath = Path.GetFullPath(GlobalInfo.dojoExecutablePath + STR_TTS_DB);
                    // 解析辞書の読込
                    IntError = aitalk.LangLoad(dicPath + @"\lang\standard.aildic");
                    // On a failed language dictionary load, GlobalInfo.TTSType is switched to OLD
                    // before the exception is thrown. The pause dictionary branch does the same.
                    if (IntError != 0)
                    {
                        GlobalInfo.TTSType = TTSTypeFlag.OLD;
                        LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, IntError.ToString(), string.Empty);
                        AITalkException(IntError);
                    }
                    //ポーズ辞書の読込
                    if(!File.Exists(PAUSE_UDIC_FULL_FILENAME))
                    {
                        // When the pause dictionary file is absent, a default one is generated so
                        // the reload below has a file to read.
                        PauseDic.MakeDefaultPauseDic();
                    }
                    IntError = aitalk.ReloadSymbolDic(PAUSE_UDIC_FULL_FILENAME);
                    if (IntError != 0)
                    {
                        GlobalInfo.TTSType = TTSTypeFlag.OLD;
                        LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, IntError.ToString(), string.Empty);
                        AITalkException(IntError);
                    }
                }

                // Runs on every call. ReloadVoiceDB does nothing when the requested voice is
                // already loaded, so repeated calls with the same settings are cheap.
                bGworker?.ReportProgress(60);
                ReloadVoiceDB(ttsParam.VoiceDB_AIT);
                bGworker?.ReportProgress(100);
            }
            catch (Exception ex)
            {
                // Every exception from the steps above reaches the caller.
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// 音声エンジンの初期化する（DoWorkEventArgs）
        /// </summary>
        public static void InitVoice(BackgroundWorker bGworker, DoWorkEventArgs e)
        {
            // Form suited to a BackgroundWorker DoWork handler: it reads TTS settings from the
            // application info XML and passes the worker on for progress reports.
            LogCtrl.MethodStart();
            // Cancellation is checked once, before any work. A pending cancel marks the work as
            // canceled and skips initialization entirely.
            if (bGworker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                TTSParam ttsParam = new TTSParam();
                ttsParam.LoadFromAppInfoXml();
                AITalkBase.InitVoice(ttsParam, bGworker);
            }
        }


        #region 音声合成中断
        /// <summary>
        /// 音声合成を中断する
        /// </summary>
        public static void Stop()
        {
            LogCtrl.MethodStart();
            try
            {
                // StopAudio's code decides the outcome. NO_PLAYING counts as success, so calling
                // Stop when nothing is playing does not throw.
                AIAudioResultCode IntError = aitalk.StopAudio();
                switch(IntError)
                {
                    case AIAudioResultCode.AIAUDIOERR_SUCCESS:
                    case AIAudioResultCode.AIAUDIOERR_NO_PLAYING:
                        break;
                    default:
                        LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, IntError.ToString(), string.Empty);
                        // Any other code is logged and thrown as its mapped TTS_E message ID.
                        AITalkAudioException(IntError);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, ex.GetType(), ex.Message, ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region 音声合成結果を保存

        /// <summary>
        /// 音声合成結果を保存
        /// </summary>
        public static void Save(string context, string audioFileFullPath, TTSParam param)
        {
            LogCtrl.MethodStart();
            try
            {
                // The caller's parameters are applied first because the static parameter struct
                // may still hold values from an earlier call.
                SetVoiceParam(param.Volumn_AIT, param.Speed_AIT, param.Pitch_AIT, param.Range_AIT, param.EndPause_AIT);
                short[] mySampleData;
                // Synthesizes the whole text in memory as 16-bit samples.
                AITalkResultCode IntError = aitalk.TextToWave(context, out mySampleData);
                // A success code with null samples still fails: AITalkException gets code 0, which
                // falls to the default case and throws COM_E_003.
                if (IntError != 0 || mySampleData == null)
                {
                    LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, IntError.ToString(), string.Empty);
                    AITalkException(IntError);
                    return;
                }
                // Writes the samples as 16-bit PCM at the parameter set's sample rate to the given
                // path. A nonzero audio code throws its mapped ID.
                AIAudioResultCode nAudioErr = SaveWave(mySampleData, param.SampleRate_AIT, audioFileFullPath);
                if (nAudioErr != 0)
                {
                    LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, nAudioErr.ToString(), string.Empty);
                    AITalkAudioException(nAudioErr);
                    return;
                }

                //保存tts文件
                string ttsFullPath = audioFileFullPath.Substring(0, audioFileFullPath.Length - 4) + STR_EXTENSION_TTS;
                // The companion file path swaps the audio path's last four characters for ".tts",
                // e.g. v0000004.wav becomes v0000004.tts. It records the spoken text and the
                // parameters beside the audio.
                TTSFile ttsFile = new TTSFile();
                ttsFile.Path = ttsFullPath;
                ttsFile.Context = context;
                ttsFile.Param = param;
                ttsFile.Save();
            }
            catch (UserDefinedException UDEx)
            {
                // Message-ID exceptions from the error mappers pass through unchanged.
                throw UDEx;
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, ex.GetType(), ex.Message, ex.StackTrace);
                // Any other failure, such as a file write error, is logged and replaced by the
                // generic COM_E_003.
                throw new UserDefinedException("COM_E_003");
            }
        }

        #endregion

        /// <summary>
        /// 音声合成結果を再生
        /// </summary>
        public static void SpeekText(string strText)
        {
            LogCtrl.MethodStart();
            try
            {
                // 音声合成文章
                AITalkResultCode IntError = aitalk.TextToSpeech(strText);
                // Speaks through the engine's own playback rather than a file. A nonzero code is
                // logged and thrown as its mapped message ID.
                if (IntError != 0)
                {
                    LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, IntError.ToString(), string.Empty);
                    AITalkException(IntError);
                }
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, ex.GetType(), ex.Message, ex.StackTrace);
                throw ex;
            }
        }

        #region  オープン音声デバイス
        /// <summary>
        /// オープンオーディオを開く
        /// </summary>
        private static void OpenAudio()
        {
            // Builds the engine's audio output settings from fixed values held as strings: 100 ms
            // latency, a 176400-byte buffer and a 48000 Hz device rate.
            AIAudio_TConfig config = new AIAudio_TConfig();
            string strlatency = "100";
            string strBufSize = "176400";
            string strSampleRate = "48000";
            //レイテンシー
            try
            {
                // Each parse sits in its own try. A FormatException shows a warning naming the
                // field and returns without opening audio.
                config.msecLatency = UInt32.Parse(strlatency);
            }
            catch (FormatException FE)
            {
                MessageBox.Show("レイテンシ: " + FE.Message, "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The device is set for 16-bit PCM, matching the samples that Save writes.
            config.formatTag = AIAudioFormatType.AIAUDIOTYPE_PCM_16;

            //オーディオファーハーサイズ
            try
            {
                config.lenBufferBytes = UInt32.Parse(strBufSize);
            }
            catch (FormatException FE)
            {
                MessageBox.Show("オーディオバッファサイズ: " + FE.Message, "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //オーディオデバイスのサンプリング レートを選択ため
            try
            {
                config.hzSamplesPerSec = UInt32.Parse(strSampleRate);
            }
            catch (FormatException FE)
            {
                MessageBox.Show("オーディオデバイスサンプルレート: " + FE.Message, "エラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //チケット測定単位 バイト単位
            config.tickUnitType = AIAudioTickUnitType.AIAUDIOTICK_UNIT_MILLISECOND;
            // No device descriptor is given; the engine's choice of device is not set here.
            config.descDevice = null;
            // Opens engine audio with this configuration. It is called only from AITalkInit, after
            // the engine start attempt.
            aitalk.OpenAudio(ref config);
        }
        #endregion
        
        #region wavファイルに保存

        /// <summary>
        /// WaveExで作成したWAVファイルを保存する関数
        /// </summary>
        /// <returns>WAVEにする合成データ</returns>
        public static AIAudioResultCode SaveWave(short[] wave, int sampleRate, string strOutputFilePath)
        {
            // Describes the output as 16-bit PCM at the requested rate. The same rate is also
            // passed to the engine separately.
            AIAudio_TWaveFormat format;
            format.header = 1;
            uint nSampleRate = (uint)sampleRate;
            format.hzSamplesPerSec = nSampleRate;
            format.formatTag = AIAudioFormatType.AIAUDIOTYPE_PCM_16;
            // Returns the engine's code without throwing. Save checks it and maps failures.
            return aitalk.SaveWave(strOutputFilePath, ref format, nSampleRate, wave);
        }
        #endregion

        #region 解放
        /// <summary>
        /// 解放
        /// </summary>
        public static void Dispose()
        {
            // Shuts the engine down. On success, the voice name is reset to empty so the next
            // InitVoice performs a full engine start again.
            LogCtrl.MethodStart();
            try
            {
                // 解析辞書を解放する
                // The engine end code decides whether the voice DB name is cleared; if End fails,
                // the name is kept and the exception skips aitalk.Dispose.
                AITalkResultCode IntError = AITalkAPI.End();
                if (IntError != 0)
                {
                    LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, IntError.ToString(), string.Empty);
                    AITalkException(IntError);
                }
                else
                {
                    _currentVoiceDB = string.Empty;
                }
                // Releases the shared wrapper. The static field still refers to the same instance,
                // which a later AITalkInit calls Init on again.
                aitalk.Dispose();
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, ex.GetType(), ex.Message, ex.StackTrace);
                // Errors are logged and rethrown, including the UserDefinedException raised for a
                // failed End.
                throw ex;
            }
        }
        #endregion

        #endregion

        #region AITALK例外処理

        #region AITALKティヘキ例外
        /// <summary>
        /// AITALK例外処理
        /// </summary>
        /// <param name="intError">エラー情報</param>
        protected static void AITalkException(AITalkResultCode intError)
        {
            // Maps each listed engine result code to a message ID. Unlisted codes, including
            // success (0), fall to COM_E_003, and the method always ends by throwing, so callers
            // never continue past it.
            string strMsg;
            switch (intError)
            {
                case AITalkResultCode.AITALKERR_INTERNAL_ERROR:
                    strMsg = "TTS_E_001";//内部エラー
                    break;
                case AITalkResultCode.AITALKERR_UNSUPPORTED:
                    strMsg = "TTS_E_002";//未対応の機能
                    break;
                case AITalkResultCode.AITALKERR_INVALID_ARGUMENT:
                    strMsg = "TTS_E_003";//不正な呼出し
                    break;
                case AITalkResultCode.AITALKERR_WAIT_TIMEOUT:
                    strMsg = "TTS_E_005";//応答待ちのタイムアウト
                    break;
                case AITalkResultCode.AITALKERR_NOT_INITIALIZED:
                    strMsg = "TTS_E_006";//未初期化
                    break;
                case AITalkResultCode.AITALKERR_ALREADY_INITIALIZED:
                    strMsg = "TTS_E_012";//初期化済み
                    break;
                case AITalkResultCode.AITALKERR_NOT_LOADED:
                    strMsg = "TTS_E_013";//未ロード
                    break;
                case AITalkResultCode.AITALKERR_ALREADY_LOADED:
                    strMsg = "TTS_E_014";//既にロード済み
                    break;
                case AITalkResultCode.AITALKERR_INSUFFICIENT:
                    strMsg = "TTS_E_015";//リソース不足
                    break;
                case AITalkResultCode.AITALKERR_PARTIALLY_REGISTERED:
                    strMsg = "TTS_E_016";//エントリの一部の登録失敗
                    break;
                case AITalkResultCode.AITALKERR_LICENSE_ABSENT:
                    strMsg = "TTS_E_017";//ライセンスファイルがない
                    break;
                case AITalkResultCode.AITALKERR_LICENSE_EXPIRED:
                    strMsg = "TTS_E_018";//ライセンスの有効期限切れ
                    break;
                case AITalkResultCode.AITALKERR_LICENSE_REJECTED:
                    strMsg = "TTS_E_019";//無効なライセンス
                    break;
                case AITalkResultCode.AITALKERR_TOO_MANY_JOBS:
                    strMsg = "TTS_E_020";//ジョブ数オーバー(多すぎるジョブが設定)
                    break;
                case AITalkResultCode.AITALKERR_INVALID_JOBID:
                    strMsg = "TTS_E_021";//無効なジョブID
                    break;
                case AITalkResultCode.AITALKERR_JOB_BUSY:
                    strMsg = "TTS_E_022";//合成処理中
                    break;
                case AITalkResultCode.AITALKERR_NOMORE_DATA:
                    strMsg = "TTS_E_023";//データなし
                    break;
                case AITalkResultCode.AITALKERR_OUT_OF_MEMORY:
                    strMsg = "TTS_E_024";//メモリオーバー
                    break;
                case AITalkResultCode.AITALKERR_PATH_NOT_FOUND:
                    strMsg = "TTS_E_025";//パスが見つからない
                    break;
                case AITalkResultCode.AITALKERR_READ_FAULT:
                    strMsg = "TTS_E_026";//読み込みエラー(データファイルに不正な可能性)
                    break;
                case AITalkResultCode.AITALKERR_COUNT_LIMIT:
                    strMsg = "TTS_E_027";//登録数オーバー
                    break;
                case AITalkResultCode.AITALKERR_USERDIC_LOCKED:
                    strMsg = "TTS_E_028";//ユーザー辞書はロック中
                    break;
                case AITalkResultCode.AITALKERR_USERDIC_NOENTRY:
                    strMsg = "TTS_E_029";//ユーザー辞書に指定エントリがない
                    break;
                case AITalkResultCode.AITALKERR_SOME_RECORDS_INVALID:
                    strMsg = "TTS_E_030";//一度に複数のエントリを登録した際の、一部の登録失敗
                    break;
                default:
                    strMsg = "COM_E_003";
                    break;
            }
            // The ID is passed to UserDefinedException, which Save lets through unchanged to its
            // caller.
            throw new UserDefinedException(strMsg);
        }
        #endregion

        #region AITALK_AUDIO例外

        /// <summary>
        /// Same pattern for audio result codes, always throwing. NO_PLAYING has an ID here, but
        /// Stop filters it out before calling this method.
        /// </summary>
        protected static void AITalkAudioException(AIAudioResultCode intError)
        {
            string strMsg = string.Empty;
            switch (intError)
            {
                case AIAudioResultCode.AIAUDIOERR_INTERNAL_ERROR:
                    strMsg = "TTS_E_031";//内部エラー
                    break;
                case AIAudioResultCode.AIAUDIOERR_UNSUPPORTED:
                    strMsg = "TTS_E_032";//転送中止
                    break;
                case AIAudioResultCode.AIAUDIOERR_INVALID_ARGUMENT:
                    strMsg = "TTS_E_033";//不正な呼出し
                    break;
                case AIAudioResultCode.AIAUDIOERR_WAIT_TIMEOUT:
                    strMsg = "TTS_E_034";//応答待ちタイムアウト
                    break;
                case AIAudioResultCode.AIAUDIOERR_NOT_INITIALIZED:
                    strMsg = "TTS_E_035";//未初期化
                    break;
                case AIAudioResultCode.AIAUDIOERR_NOT_OPENED:
                    strMsg = "TTS_E_036";//未オープン 
                    break;
                case AIAudioResultCode.AIAUDIOERR_ALREADY_OPENED:
                    strMsg = "TTS_E_037";//既にオープン済み
                    break;
                case AIAudioResultCode.AIAUDIOERR_NO_AUDIO_HARDWARE:
                    strMsg = "TTS_E_038";//オーディオハードウェアがない
                    break;
                case AIAudioResultCode.AIAUDIOERR_DEVICE_INVALIDATED:
                    strMsg = "TTS_E_039";//デバイスの使用中止
                    break;
                case AIAudioResultCode.AIAUDIOERR_INSUFFICIENT:
                    strMsg = "TTS_E_040";//リソース不足
                    break;
                case AIAudioResultCode.AIAUDIOERR_OUT_OF_MEMORY:
                    strMsg = "TTS_E_041";//メモリ不足
                    break;
                case AIAudioResultCode.AIAUDIOERR_INVALID_CALL:
                    strMsg = "TTS_E_042";//不正な呼出し
                    break;
                case AIAudioResultCode.AIAUDIOERR_INVALID_EVENT_ORDINAL:
                    strMsg = "TTS_E_043";//不適切なイベントの序数値
                    break;
                case AIAudioResultCode.AIAUDIOERR_NO_NOTIFICATION_CALLBACK:
                    strMsg = "TTS_E_044";//通知するためのコールバック関数が登録されていない
                    break;
                case AIAudioResultCode.AIAUDIOERR_NO_PLAYING:
                    strMsg = "TTS_E_045";//（波形・音声イベントが）キューイングされていない
                    break;
                case AIAudioResultCode.AIAUDIOERR_WRITE_FAULT:
                    strMsg = "TTS_E_046";//書き込みエラー
                    break;
                default:
                    strMsg = "COM_E_003";
                    break;
            }
            throw new UserDefinedException(strMsg);
        }
        #endregion

        #endregion

        #region AITALK

        #region ユーザー辞書を読み込む
        /// <summary>
        /// ユーザー辞書を読み込む
        /// </summary>
        public static void LoadDictionary()
        {
            LogCtrl.MethodStart();
            try
            {
                // Reloads the user word dictionary from the fixed path. Any exception is only
                // logged, so callers are not told that a reload failed.
                aitalk.ReloadWordDic(STR_UDIC_FULL_FILENAME);
            }
            catch (UserDefinedException e1)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, e1.GetType(), e1.Message, e1.StackTrace);
            }
            catch (Exception e2)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, e2.GetType(), e2.Message, e2.StackTrace);
            }
        }
        #endregion

        #region ユーザー辞書ポーズを読み込む
        /// <summary>
        /// ユーザー辞書ポーズを読み込む
        /// </summary>
        public static void LoadPoseDictionary()
        {
            LogCtrl.MethodStart();
            try
            {
                // Same for the pause (symbol) dictionary: failures are logged and swallowed.
                // InitVoice, by contrast, throws when this same reload fails at startup.
                aitalk.ReloadSymbolDic(PAUSE_UDIC_FULL_FILENAME);
            }
            catch (UserDefinedException e1)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, e1.GetType(), e1.Message, e1.StackTrace);
            }
            catch (Exception e2)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, e2.GetType(), e2.Message, e2.StackTrace);
            }
        }
        #endregion

        #region ZIP書庫に圧縮し保存
        /// <summary>
        /// ZIP形式にファイルを圧縮して書庫
        /// </summary>
        /// <param name="strUserDicName">ファイル名</param>
        /// <param name="strZipName">ZIP名</param>
        public static void BackupZip(string strUserDicName, string strZipName)
        {
            LogCtrl.MethodStart();
            try
            {
                // An existing dictionary is added as is. When the file is missing, an empty one is
                // created first, so the archive always gets an entry named after the file.
                if (File.Exists(strUserDicName))
                {

                    using (System.IO.Compression.ZipArchive zipArchive =
                            System.IO.Compression.ZipFile.Open(strZipName,
                            System.IO.Compression.ZipArchiveMode.Update))
                    {
                        // Update mode opens an existing zip or creates a new one. An entry of the
                        // same name is removed first, so a repeated backup replaces it.
                        zipArchive.GetEntry(Path.GetFileName(strUserDicName))?.Delete();
                        // Stores the file under its bare file name without folders, using the
                        // fastest compression level.
                        zipArchive.CreateEntryFromFile(strUserDicName, Path.GetFileName(strUserDicName),
                                System.IO.Compression.CompressionLevel.Fastest);
                    }   
                }
                else
                {
                    // File.Create returns an open stream. Closing it at once leaves an empty file
                    // that the zip call can read.
                    File.Create(strUserDicName).Close();
                    using (System.IO.Compression.ZipArchive zipArchive =
                            System.IO.Compression.ZipFile.Open(strZipName,
                            System.IO.Compression.ZipArchiveMode.Update))
                    {
                        zipArchive.GetEntry(Path.GetFileName(strUserDicName))?.Delete();
                        zipArchive.CreateEntryFromFile(strUserDicName, Path.GetFileName(strUserDicName),
                                System.IO.Compression.CompressionLevel.Fastest);
                    }
                }
            }
            catch (Exception ex)
            {
                // All backup errors are logged and go on to the caller.
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, ex.GetType(), ex.Message, ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region ZIP書庫抽出ヲ実施する
        /// <summary>
        /// ZIP形式にファイルを圧縮して書庫を実施する
        /// </summary>
        /// <param name="strZipName">ZIP名</param>
        public static void ExtractZip(string strZipName)
        {
            LogCtrl.MethodStart();
            try
            {
                // When the zip does not exist, nothing happens and no error is raised.
                if (File.Exists(strZipName))
                {
                    // The current user dictionary is deleted first because ExtractToDirectory
                    // fails on files that already exist; if extraction then fails, the dictionary
                    // is written back and the error goes on to the caller.
                    byte[] oldUserDic = File.Exists(STR_UDIC_FULL_FILENAME) ? File.ReadAllBytes(STR_UDIC_FULL_FILENAME) : null;
                    try
                    {
                        if (File.Exists(STR_UDIC_FULL_FILENAME))
                        {
                            File.Delete(STR_UDIC_FULL_FILENAME);
                        }
                        // Extracts into the folder that holds the zip. The dictionary returns to
                        // STR_UDIC_FULL_FILENAME only when the zip sits in STR_UDIC_PATH and holds
                        // an entry named user.wdic.
                        System.IO.Compression.ZipFile.ExtractToDirectory(strZipName, Path.GetDirectoryName(strZipName));//書庫抽出
                    }
                    catch (Exception)
                    {
                        if (oldUserDic != null)
                        {
                            File.WriteAllBytes(STR_UDIC_FULL_FILENAME, oldUserDic);
                        }
                        throw;
                    }
                    FileCtrl fc = new FileCtrl();
                    // Called only after a successful extraction, with the zip's own path as
                    // argument.
                    fc.DirectoryDelete(strZipName);//アーカイブを解凍するテンポラリフォルダー
                }
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, ex.GetType(), ex.Message, ex.StackTrace);
                // Errors, including a failed extraction after the dictionary was restored, are
                // logged and rethrown with their original stack.
                throw;
            }
        }
        #endregion

        #region 度辞書ファイルの保存
        /// <summary>
        /// 辞書ファイルの保存
        /// </summary>
        /// <param name="strSavePath">保存先</param>
        /// <param name="userDic">辞書</param>
        public static void SaveUserDic(string strSavePath, UserDic userDic)
        {
            LogCtrl.MethodStart();
            // A null dictionary writes nothing and leaves any existing file untouched.
            if (userDic != null)
            {
                //保存先のファイルが既にあるなら、読み取り属性、隠し属性など解除
                if (File.Exists(strSavePath))
                {
                    // Clears read-only or hidden attributes first so that opening the file for
                    // writing is not refused.
                    File.SetAttributes(strSavePath, FileAttributes.Normal);
                }
                // FileMode.Create replaces an existing file's contents or creates a new file.
                FileStream fs = new FileStream(strSavePath, FileMode.Create, FileAccess.ReadWrite);
                // Encoding.UTF8 makes the writer emit a byte-order mark at the start of the file.
                StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8);

                StringBuilder strLine = new StringBuilder();
                // The whole file is the dictionary's ToString text followed by one CRLF.
                strLine.Append(userDic.ToString());
                strLine.Append(AITalkBase.STR_TTS_LINE_BREAK);

                // The length is always above zero here because the line break was appended.
                if (strLine.Length > 0)
                {
                    sw.Write(strLine.ToString());
                }
                // The writer is closed before its stream so buffered text is flushed to the file.
                sw.Close();
                fs.Close();
            }
        }
        #endregion

        #region 読音エンジン初期化する
        /// <summary>
        /// 読音エンジン初期化する
        /// </summary> 
        /// <param name="nSampleRate"></param>
        /// <returns></returns>
        private static AITalkResultCode AITalkInit(uint nSampleRate)
        {
            // The engine folder sits under the executable path. The voice databases and license
            // file are looked up inside its dic subfolder.
            string aitalkPath = GlobalInfo.dojoExecutablePath + @"\AITalk";
            // AITALKが使用するフォルダパスをカレントに設定。
            System.IO.Directory.SetCurrentDirectory(aitalkPath);

            AITalk_TConfig stuConfig = new AITalk_TConfig();
            // The database sample rate comes from the caller's settings, and the engine timeout is
            // fixed at 10000 ms.
            stuConfig.hzVoiceDB = nSampleRate;//データベースが対応しているサンプリングレートを設定
            stuConfig.msecTimeout = 10000; //タイムアウト時間を設定
            stuConfig.dirVoiceDBS = aitalkPath + @"\dic";//音声DBのパス
            stuConfig.pathLicense = aitalkPath + @"\dic\aitalk.lic";
            // The license key is read from the public static field, so any change to it must
            // happen before this runs.
            stuConfig.codeAuthSeed = STR_LICENSE_KEY_NO;
            stuConfig.__reserved__ = 0;

            // The current directory is set to the engine folder during this call and restored
            // right after.
            AITalkResultCode IntError = aitalk.Init(stuConfig);

            // AITALKの使用を終了し、カレントに戻す。
            System.IO.Directory.SetCurrentDirectory(GlobalInfo.dojoExecutablePath);

            // Audio is opened whatever Init returned. The result code is handed back for InitVoice
            // to check.
            OpenAudio();
            return IntError;
        }
        #endregion
        #endregion

        #region メソット

        /// <summary>
        /// 音声合成言語名獲得メソット
        /// </summary>
        public static string GetTTSVoiceName(string ttsVoiceDB)
        {
            // Maps each of the four voice database names to its localized display string. Any
            // other name, including empty or null, falls back to the string for the first voice
            // (TTS_D_107).
            switch (ttsVoiceDB)
            {
                case AITalkBase.STR_TTS_VOICE_AKARI_FEMALE:
                    return LangStrXml.GetStrById("TTS_D_107");
                case AITalkBase.STR_TTS_VOICE_NOZOMI_FEMALE:
                    return LangStrXml.GetStrById("TTS_D_108");
                case AITalkBase.STR_TTS_VOICE_SEIJI_MALE:
                    return LangStrXml.GetStrById("TTS_D_109");
                case AITalkBase.STR_TTS_VOICE_KENTA_MALE:
                    return LangStrXml.GetStrById("TTS_D_152");
            }
            return LangStrXml.GetStrById("TTS_D_107");
        }

        public static void ReloadDefaultVoiceDB()
        {
            // Reads the configured voice name, defaulting to empty. With the node missing, the
            // empty default equals an unstarted engine's name, so ReloadVoiceDB loads nothing.
            AppInfoXml appInfo = new AppInfoXml();
            string ttsVoiceDB = appInfo.GetNodeText("Content/TTS/Aitalk/DBName", "");
            AITalkBase.ReloadVoiceDB(ttsVoiceDB);
        }

        public static void ReloadVoiceDB(string voiceDB)
        {
            // Nothing happens when the requested voice is already current.
            if (AITalkBase.CurrentVoiceDB != voiceDB)
            {
                // The current voice is cleared before loading the new one. Until a load succeeds,
                // a started engine's name is null: it matches no voice, so the next call loads
                // again, and it is not empty, so InitVoice still takes the engine as started.
                VoiceClear();
                if (_currentVoiceDB != string.Empty)
                {
                    _currentVoiceDB = null;
                }
                // Loads through the API directly. A failure throws before the name is recorded,
                // leaving null for a started engine or empty for an unstarted one.
                var IntError = AITalkAPI.VoiceLoad(voiceDB);
                if (IntError != 0)
                {
                    LogCtrl.WriteTrace(LogCtrl.LogType.ERROR, null, IntError.ToString(), string.Empty);
                    AITalkException(IntError);
                }
                // Recorded only after a successful load; SetVoiceParam copies it into later
                // parameter sets.
                _currentVoiceDB = voiceDB;
            }
        }
        /// <summary>
        /// 音声合成言語取得メソット
        /// </summary>
        /// <returns>対応言語</returns>
        public static Object[] GetVoiceDBList()
        {
            // Returns the four voice display strings in the same order and with the same IDs as
            // GetTTSVoiceName's cases.
            return new Object[] { 
                          LangStrXml.GetStrById("TTS_D_107")
                        , LangStrXml.GetStrById("TTS_D_108")
                        , LangStrXml.GetStrById("TTS_D_109")
                        , LangStrXml.GetStrById("TTS_D_152")
                    };
        }

        /// <summary>
        /// サンプリングレート取得メソット(TTS_I_035-TTS_I_040)
        /// </summary>
        /// <returns></returns>
        public static Object[] GetSamepleRateList()
        {
            // Returns six localized sample-rate labels, TTS_I_035 to TTS_I_040, in ID order. The
            // rates they name are not defined here.
            return new Object[] {
                          LangStrXml.GetStrById("TTS_I_035")
                        , LangStrXml.GetStrById("TTS_I_036")
                        , LangStrXml.GetStrById("TTS_I_037")
                        , LangStrXml.GetStrById("TTS_I_038")
                        , LangStrXml.GetStrById("TTS_I_039")
                        , LangStrXml.GetStrById("TTS_I_040")
                    };
        }

        #endregion

    }
}
