/*
 * Tests AITalkBase's static entry points. Every test starts and ends with AITalkBase.Dispose, so
 * engine and audio state from one test does not carry into the next. Initialization is refused in
 * these runs. The tests check which message id the refusal carries and that no voice is left
 * loaded. They also check that saving, playback, file naming, dictionary handling and string
 * lookups still work.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using BELLETIA.Dojo.Base;
using BELLETIA.Dojo.Base.Xml;
using BELLETIA.Dojo.Speech;
using BELLETIA.Dojo.Speech.AITalk;
using Xunit;

namespace Tests
{
    public class AITalkTests : TempFolder
    {
        public AITalkTests()
        {
            AITalkBase.Dispose();
        }

        public override void Dispose()
        {
            AITalkBase.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Asserts that InitVoice with default parameters throws UserDefinedException and that its
        /// Message is the given id.
        /// </summary>
        private static void InitVoiceRefused(string messageId)
        {
            var ex = Assert.Throws<UserDefinedException>(() => AITalkBase.InitVoice(new TTSParam()));
            Assert.Equal(messageId, ex.Message);
        }

        [Fact]
        public void InitVoiceStopsAtTheLicenceWithTheAudioOpened()
        {
            InitVoiceRefused("TTS_E_017");
            var config = new AIAudio_TConfig();
            // Even though init is refused, the audio device has already been opened, so a second
            // Open reports ALREADY_OPENED.
            Assert.Equal(AIAudioResultCode.AIAUDIOERR_ALREADY_OPENED, AIAudioAPI.Open(ref config));
            Assert.Equal(string.Empty, AITalkBase.CurrentVoiceDB);

            Directory.CreateDirectory(Dir + "/AITalk/dic");
            File.WriteAllText(Dir + "/AITalk/dic/aitalk.lic", "key");
            // Once a licence file exists under the executable folder, the refusal moves on to a
            // different id.
            GlobalInfo.dojoExecutablePath = Dir;
            InitVoiceRefused("TTS_E_019");
        }

        [Fact]
        public void ReloadVoiceDBNamesTheVoice()
        {
            var ex = Assert.Throws<UserDefinedException>(() => AITalkBase.ReloadVoiceDB(AITalkBase.STR_TTS_VOICE_NOZOMI_FEMALE));
            Assert.Equal("TTS_E_006", ex.Message);
            Assert.Equal(string.Empty, AITalkBase.CurrentVoiceDB);
            var xml = new AppInfoXml();
            // The default reload is checked with a voice set in the user settings, and it gets the
            // same refusal as a named voice.
            xml.SetNodeText("Content/TTS/Aitalk/DBName", AITalkBase.STR_TTS_VOICE_KENTA_MALE);
            xml.Save();
            ex = Assert.Throws<UserDefinedException>(() => AITalkBase.ReloadDefaultVoiceDB());
            Assert.Equal("TTS_E_006", ex.Message);
            Assert.Equal(string.Empty, AITalkBase.CurrentVoiceDB);
            InitVoiceRefused("TTS_E_017");
        }

        [Fact]
        public void SaveWritesTheWavAndTheTtsFile()
        {
            InitVoiceRefused("TTS_E_017");
            string lesson = GlobalInfo.currentLessonPath;
            // Save works after a refused init; each call writes a WAV file and a .tts file with
            // the same base name.
            AITalkBase.Save("アイウエオ", lesson + "a.wav", new TTSParam { SampleRate_AIT = 22050, Pitch_AIT = 1.5 });
            AITalkBase.Save("アイウエオカキクケコ", lesson + "long.wav", new TTSParam());
            AITalkBase.Save("アイウエオ", lesson + "fast.wav", new TTSParam { Speed_AIT = 2.0 });

            byte[] wav = File.ReadAllBytes(lesson + "a.wav");
            Assert.Equal("RIFF", Encoding.ASCII.GetString(wav, 0, 4));
            // Bytes 24 to 27 of a WAV header hold the sample rate, here 22050.
            Assert.Equal(22050, System.BitConverter.ToInt32(wav, 24));
            Assert.True(new FileInfo(lesson + "long.wav").Length > wav.Length);
            // Compared with a.wav, longer text gives a larger file and doubled speed gives a
            // smaller one.
            Assert.True(new FileInfo(lesson + "fast.wav").Length < wav.Length);
            var tts = new TTSFile(lesson + "a.tts");
            Assert.Equal("アイウエオ", tts.Context);
            Assert.Equal(new object[] { 22050, 1.5 }, new object[] { tts.Param.SampleRate_AIT, tts.Param.Pitch_AIT });
        }

        [Fact]
        public void SpeekTextPlaysAndStopStops()
        {
            InitVoiceRefused("TTS_E_017");
            AITalkBase.SpeekText("テスト");
            // SUCCESS from ClearData shows that SpeekText left data queued.
            Assert.Equal(AIAudioResultCode.AIAUDIOERR_SUCCESS, AIAudioAPI.ClearData());
            AITalkBase.SpeekText("テスト");
            AITalkBase.Stop();
            // Stop already cleared the queue, so nothing is left to clear; the second Stop must
            // not throw when nothing is playing.
            Assert.Equal(AIAudioResultCode.AIAUDIOERR_NO_PLAYING, AIAudioAPI.ClearData());
            AITalkBase.Stop();
        }

        [Fact]
        public void NewAudioNameFollowsTheHighestNumber()
        {
            string lesson = GlobalInfo.currentLessonPath;
            Assert.Equal(lesson + "v0000000.wav", AITalkBase.CalNewAudioFullPathName("WAV"));
            foreach (string name in new[] { "v0000004.wav", "v0000009.mp3", "v00000099.wav", "vabcdefg.wav", "v0000050.txt" })
            {
                File.WriteAllText(lesson + name, "");
            }
            // The result 10 is the highest counted number plus one, where 9 comes from the .mp3.
            // So the 8-digit name and the .txt name are not counted, or the result would be
            // higher.
            Assert.Equal(lesson + "v0000010.wav", AITalkBase.CalNewAudioFullPathName("WAV"));
        }

        [Fact]
        public void UserDictionarySavesBacksUpAndExtracts()
        {
            const string line = "名詞-一般;東京;2000;トウキョウ;0-4:*";
            Directory.CreateDirectory(Dir + "/custom/AITalk");
            string zip = Dir + "/custom/AITalk/backup.zip";
            AITalkBase.BackupZip(AITalkBase.STR_UDIC_FULL_FILENAME, zip);
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            {
                // Backing up before any dictionary was saved still stores user.wdic, as an empty
                // entry.
                Assert.Equal(0, archive.Entries.Single(e => e.Name == "user.wdic").Length);
            }

            AITalkBase.SaveUserDic(AITalkBase.STR_UDIC_FULL_FILENAME, new UserDic(line));
            byte[] saved = File.ReadAllBytes(AITalkBase.STR_UDIC_FULL_FILENAME);
            // SaveUserDic writes a UTF-8 byte order mark and ends each line with CRLF.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Encoding.UTF8.GetBytes(line + "\r\n")), saved);
            AITalkBase.BackupZip(AITalkBase.STR_UDIC_FULL_FILENAME, zip);
            File.WriteAllText(AITalkBase.STR_UDIC_FULL_FILENAME, "changed");
            AITalkBase.ExtractZip(zip);
            Assert.Equal(saved, File.ReadAllBytes(AITalkBase.STR_UDIC_FULL_FILENAME));
            Assert.ThrowsAny<IOException>(() => AITalkBase.BackupZip(AITalkBase.STR_UDIC_FULL_FILENAME, Dir + "/none/backup.zip"));
            File.WriteAllText(zip, "not a zip");
            // A broken archive throws, and the dictionary keeps the bytes saved earlier.
            Assert.ThrowsAny<InvalidDataException>(() => AITalkBase.ExtractZip(zip));
            Assert.Equal(saved, File.ReadAllBytes(AITalkBase.STR_UDIC_FULL_FILENAME));

            // Both loads must finish without throwing.
            AITalkBase.LoadDictionary();
            AITalkBase.LoadPoseDictionary();
        }

        [Fact]
        public void VoiceAndSampleRateNamesComeFromTheStringsFile()
        {
            Assert.Equal("Kenta（男性）", AITalkBase.GetTTSVoiceName(AITalkBase.STR_TTS_VOICE_KENTA_MALE));
            // An unknown voice id falls back to the name that heads the voice list.
            Assert.Equal("あかり（女性）", AITalkBase.GetTTSVoiceName("unknown"));
            Assert.Equal(new object[] { "あかり（女性）", "のぞみ（女性）", "Seiji（男性）", "Kenta（男性）" }, AITalkBase.GetVoiceDBList());
            Assert.Equal(6, AITalkBase.GetSamepleRateList().Length);
            Assert.Equal("48000", AITalkBase.GetSamepleRateList()[5]);
        }

        [Fact]
        public void DisposeEndsTheEngine()
        {
            Assert.Equal("TTS_E_006", Assert.Throws<UserDefinedException>(() => AITalkBase.ReloadVoiceDB(AITalkBase.STR_TTS_VOICE_SEIJI_MALE)).Message);
            InitVoiceRefused("TTS_E_017");
            AITalkBase.Dispose();
            Assert.Equal(string.Empty, AITalkBase.CurrentVoiceDB);
            var config = new AIAudio_TConfig();
            // Open succeeds again, which shows that Dispose closed the audio device.
            Assert.Equal(AIAudioResultCode.AIAUDIOERR_SUCCESS, AIAudioAPI.Open(ref config));
        }
    }
}
