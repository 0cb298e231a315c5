/*
 * Plays text through SAPI voices in the background, writes spoken text to a sound file with a
 * matching .tts settings file, and offers helpers for voice lookup, WAV length and full-width to
 * half-width conversion. Speak replaces m_Voice and starts NewSpeak as a background call. NewSpeak
 * makes its own voice, applies VoiceDB, Volume, Speed and Delay, and speaks only if no Stop or
 * later Speak has replaced m_Voice in the meantime. Stop, IsReadDone and IsReadFinish work on that
 * same shared m_Voice and m_SpeakCall, so a caller polls IsReadDone after Speak and calls Stop to
 * cut playback short. WriteVoice uses a voice of its own and leaves that shared state alone.
 */
namespace BELLETIA.Dojo.Speech.MultiSpeech
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Threading;
    using SpeechLib;
    using BELLETIA.Dojo.Base;

    /// <summary>
    /// Class ChineseSpeechHelper
    /// </summary>
    public class ChineseSpeechHelper
    {
        /// <summary>
        /// The voice that playback, status checks and token lookups go through. Speak, NewSpeak and
        /// Stop each replace it, and NewSpeak compares against it to tell whether its own call is
        /// still the latest.
        /// </summary>
        private SpVoice m_Voice;
        /// <summary>
        /// Lets Speak run NewSpeak through BeginInvoke, so the caller does not wait for voice setup
        /// or the Delay sleep.
        /// </summary>
        private delegate void SpeakDelegate(string n);

        /// <summary>
        /// The background call of the last Speak; Stop drops it.
        /// </summary>
        private IAsyncResult m_SpeakCall;

        /// <summary>
        /// Gets or sets VoiceDB.
        /// </summary>
        public string VoiceDB { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets Speed.
        /// </summary>
        public int Speed { get; set; }

        /// <summary>
        /// Gets or sets Volumn.
        /// </summary>
        public int Volume { get; set; } = 100;

        /// <summary>
        /// Gets or sets Delay.
        /// </summary>
        public int Delay { get; set; }

        /// <summary>
        /// init ChineseSpeechHelper.
        /// </summary>
        public ChineseSpeechHelper()
        {
            // A voice exists from the start, so GetTokens, GetSelectToken and IsReadDone can be
            // called before any Speak.
            m_Voice = new SpVoice();
        }

        /// <summary>
        /// speek words.
        /// </summary>
        /// <param name="text">text.</param>
        public void Speak(string text)
        {
            LogCtrl.MethodStart();
            // A new voice is made before the background call, and IsReadDone counts the call as
            // reading until it has handed the text to its voice.
            m_Voice = new SpVoice();

            SpeakDelegate newSpeak = this.NewSpeak;
            // No callback or state is passed; the handle is kept only so IsReadDone can see
            // whether NewSpeak has finished.
            m_SpeakCall = newSpeak.BeginInvoke(text, null, null);
        }

        private void NewSpeak(string text)
        {
            LogCtrl.MethodStart();
            GC.Collect();

            // Empty text returns at once, before any voice is made, so the background call
            // completes and stops counting as reading.
            if (string.IsNullOrEmpty(text.ToString()))
            {
                return;
            }

            try
            {
                // Nothing is spoken when VoiceDB is empty or holds the "No DB" marker; the call
                // then just completes.
                if (!string.IsNullOrEmpty(this.VoiceDB) && this.VoiceDB != "No DB")
                {
                    SpVoice voice = new SpVoice();
                    m_Voice = voice;

                    // GetSelectToken enumerates through m_Voice, which at this point is the voice
                    // just made. When no description contains VoiceDB it returns null, and the
                    // voice keeps its default.
                    SpObjectToken objToken = this.GetSelectToken(this.VoiceDB);

                    if (objToken != null)
                    {
                        voice.Voice = objToken;
                    }

                    voice.Volume = this.Volume;
                    voice.Rate = this.Speed;

                    // The sleep comes before the replacement check below, so a Stop that arrives
                    // during the delay still keeps this voice silent.
                    if (this.Delay > 0)
                    {
                        Thread.Sleep(this.Delay);
                    }

                    // Speaks asynchronously, so this returns at once. A voice that Stop or a later
                    // Speak has replaced in the meantime speaks nothing.
                    if (m_Voice == voice)
                    {
                        voice.Speak(text, SpeechVoiceSpeakFlags.SVSFlagsAsync);
                    }

                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, because nothing collects the background
                // call's result.
                LogCtrl.WriteTrace(1, ex.GetType(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// stop speak mary words.
        /// </summary>
        public void Stop()
        {
            LogCtrl.MethodStart();
            try
            {
                // Pausing halts the current voice's output. Swapping in a fresh voice makes a
                // NewSpeak that has already made its voice fail its m_Voice check, and clearing
                // m_SpeakCall lets IsReadDone report done at once.
                if (m_Voice != null)
                {
                    m_Voice.Pause();
                    m_Voice = new SpVoice();
                    m_SpeakCall = null;
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(1, ex.GetType(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Gets microsoft speech tokens.
        /// </summary>
        /// <returns>DictionaryEntry[].</returns>
        public DictionaryEntry[] GetTokens()
        {
            // Returns one entry per installed voice, in enumeration order, with the token as key
            // and its description as value. No voices, or a failure, gives null rather than an
            // empty array.
            LogCtrl.MethodStart();
            try
            {
                ISpeechObjectTokens objTokens;

                objTokens = m_Voice.GetVoices(string.Empty, string.Empty);
                int count = objTokens.Count;

                if (count > 0)
                {
                    DictionaryEntry[] dictionaryEntries = new DictionaryEntry[count];
                    for (int i = 0; i < count; i++)
                    {
                        SpObjectToken objToken;
                        objToken = objTokens.Item(i);
                        string description = objToken.GetDescription(0);  // 0 means default language (English US)

                        dictionaryEntries[i] = new DictionaryEntry(objToken, description);
                    }

                    return dictionaryEntries;
                }
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(1, ex.GetType(), ex.Message, ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Gets microsoft speech token.
        /// </summary>
        /// <param name="DBVoice">DBVoice.</param>
        /// <returns>SpObjectToken.</returns>
        public SpObjectToken GetSelectToken(string DBVoice)
        {
            LogCtrl.MethodStart();
            SpObjectToken returnToken = null;
            try
            {
                ISpeechObjectTokens objTokens;

                objTokens = m_Voice.GetVoices(string.Empty, string.Empty);
                int count = objTokens.Count;

                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        SpObjectToken objToken;
                        objToken = objTokens.Item(i);
                        string description = objToken.GetDescription(0);  // 0 means default language (English US)
                        // The first voice whose description contains DBVoice wins, so a partial
                        // name picks the earliest match. The match is an ordinal, case-sensitive
                        // substring test.
                        if (description.Contains(DBVoice))
                        {
                            returnToken = objToken;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(1, ex.GetType(), ex.Message, ex.StackTrace);
            }

            return returnToken;
        }

        /// <summary>
        /// Gets microsoft speech token.
        /// </summary>
        /// <param name="DBVoice">DBVoice.</param>
        /// <param name="aVoice">aVoice.</param>
        /// <returns>SpObjectToken.</returns>
        public SpObjectToken GetSelectToken(string DBVoice, SpVoice aVoice)
        {
            LogCtrl.MethodStart();
            SpObjectToken returnToken = null;
            try
            {
                ISpeechObjectTokens objTokens;

                // Runs the same search as the one-argument overload, but enumerates through the
                // given voice instead of m_Voice, so WriteVoice never touches the shared voice.
                objTokens = aVoice.GetVoices(string.Empty, string.Empty);
                int count = objTokens.Count;

                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        SpObjectToken objToken;
                        objToken = objTokens.Item(i);
                        string description = objToken.GetDescription(0);  // 0 means default language (English US)
                        if (description.Contains(DBVoice))
                        {
                            returnToken = objToken;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(1, ex.GetType(), ex.Message, ex.StackTrace);
            }

            return returnToken;
        }

        /// <summary>
        /// Gets Wav time long.
        /// </summary>
        /// <param name="path">path.</param>
        /// <returns>int.</returns>
        public static int WavTimeLong(string path)
        {
            LogCtrl.MethodStart();
            int millisecond = 0;
            // A missing file gives 0 without opening anything.
            if (!File.Exists(path))
            {
                return millisecond;
            }

            FileStream stream = null;
            try
            {
                stream = new FileStream(path, FileMode.Open);
                byte[] byHead = new byte[44];
                // Reads the 44-byte WAV header; bytes 28 to 31 hold the byte rate in bytes per
                // second. The duration divides the whole file length, header included, by that
                // rate.
                stream.Read(byHead, 0, 44);
                double byteRate = BitConverter.ToInt32(byHead, 28);

                // Rounds to whole milliseconds. For example, 352800 bytes at 176400 bytes/s gives
                // 2000 ms.
                millisecond = Convert.ToInt32(stream.Length / byteRate * 1000);
            }
            catch (Exception ex)
            {
                // Any read error leaves the result at 0. This includes a zero byte rate, whose
                // infinite quotient makes Convert.ToInt32 throw.
                millisecond = 0;
                LogCtrl.WriteTrace(1, ex.GetType(), ex.Message, ex.StackTrace);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }

            return millisecond;
        }

        /// <summary>
        /// Convert.
        /// </summary>
        /// <param name="strInput">strInput.</param>
        /// <returns>string.</returns>
        public string ToDBC(string strInput)
        {
            LogCtrl.MethodStart();
            char[] c = strInput.ToCharArray();
            try
            {
                // Maps full-width forms to ASCII. U+3000 becomes a plain space, and U+FF01 to
                // U+FF5E shift down by 65248, so 'Ａ' (65313) becomes 'A' (65). Every other
                // character is kept as it is.
                for (int i = 0; i < c.Length; i++)
                {
                    if (c[i] == 12288)                              // 全角的空格要特別處理
                    {
                        c[i] = ' ';
                    }
                    else if (c[i] > 65280 && c[i] < 65375)          // 全角字符（除空格）根據關係轉化
                    {
                        c[i] = (char)(c[i] - 65248);
                    }
                }
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(1, ex.GetType(), ex.Message, ex.StackTrace);
            }

            return new string(c);
        }

        /// <summary>
        /// Is Read Finish.
        /// </summary>
        public void IsReadFinish()
        {
            LogCtrl.MethodStart();
            // Stops only while reading. Despite the name, nothing is returned.
            if (!this.IsReadDone())
            {
                this.Stop();
            }
        }

        /// <summary>
        /// IsReadDone.
        /// </summary>
        /// <returns>bool.</returns>
        public bool IsReadDone()
        {
            LogCtrl.MethodStart();
            // Before any Speak, m_SpeakCall is null, so only the voice's running state decides.
            bool isReadFinish = true;
            // A Speak whose background call has not yet handed over its text is still reading.
            if (m_Voice.Status.RunningState == SpeechRunState.SRSEIsSpeaking || (m_SpeakCall != null && !m_SpeakCall.IsCompleted))
            {
                isReadFinish = false;
            }

            return isReadFinish;
        }

        /// <summary>
        /// 產生聲檔
        /// </summary>
        /// <param name="ttsParam">voiceConfig</param>
        /// <param name="filePath">filePath</param>
        /// <param name="text">text</param>
        public void WriteVoice(TTSParam ttsParam, string filePath, string text)
        {
            LogCtrl.MethodStart();
            try
            {
                // A separate voice keeps file writing from disturbing playback on m_Voice. The
                // voice is chosen from ttsParam.VoiceDB_MS, while volume, rate and delay come from
                // this helper's own properties.
                SpVoice aVoice = new SpVoice();

                SpObjectToken objToken = this.GetSelectToken(ttsParam.VoiceDB_MS, aVoice);

                if (objToken != null)
                {
                    aVoice.Voice = objToken;
                }

                aVoice.Volume = this.Volume;
                aVoice.Rate = this.Speed;

                if (this.Delay > 0)
                {
                    Thread.Sleep(this.Delay);
                }

                SpFileStream objStream = new SpFileStream();
                // Speech goes to the newly created file instead of the speakers. The synchronous
                // Speak, followed by WaitUntilDone(-1), waits with no time limit until all audio
                // is written, so the stream is complete when it is closed.
                objStream.Open(filePath, SpeechStreamFileMode.SSFMCreateForWrite, false);
                aVoice.AudioOutputStream = objStream;
                aVoice.Speak(text, SpeechVoiceSpeakFlags.SVSFDefault);
                aVoice.WaitUntilDone(-1);

                objStream.Close();

                // The companion settings file takes the same name with its last four characters
                // replaced, so rec.wav becomes rec.tts. TTSFile.Save then stores the text and
                // ttsParam in it.
                string filePathTTS = filePath.Substring(0, filePath.Length - 4) + ".tts";
                new TTSFile() { Path = filePathTTS, Context = text, Param = ttsParam }.Save();
            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(1, ex.GetType(), ex.Message, ex.StackTrace);
                // Unlike the other methods, this one rethrows after logging, so the caller learns
                // that the file was not made.
                throw;
            }
        }
    }
}
