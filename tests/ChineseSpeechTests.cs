/*
 * Exercises the Chinese speech helper end to end: writing WAV and TTS files, listing and picking
 * voices, background speaking with stop and delay, and full-width to half-width text conversion.
 * Background speech is checked by polling IsReadDone through Within, so each test waits for a
 * state change rather than sleeping a fixed time. Each test runs inside its own temporary folder
 * from TempFolder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using BELLETIA.Dojo.Speech;
using BELLETIA.Dojo.Speech.MultiSpeech;
using Xunit;

namespace Tests
{
    public class ChineseSpeechTests : TempFolder
    {
        /// <summary>
        /// Polls the condition every 10 ms and returns true as soon as it holds, or false once more
        /// than 10 seconds have passed. The condition is checked before the clock, so a condition
        /// that already holds returns true at once.
        /// </summary>
        private static bool Within(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 10000)
                {
                    return false;
                }
                Thread.Sleep(10);
            }
            return true;
        }

        [Fact]
        public void WriteVoiceWritesTheWavAndTheTtsFile()
        {
            // One parameter set serves all three writes, so only Speed or Volume differs between
            // the files.
            var param = new TTSParam { VoiceDB_MS = "Mandarin", Delay_MS = 5 };
            new ChineseSpeechHelper().WriteVoice(param, Dir + "/a.wav", "你好，世界");
            new ChineseSpeechHelper { Speed = 10 }.WriteVoice(param, Dir + "/fast.wav", "你好，世界");
            new ChineseSpeechHelper { Volume = 0 }.WriteVoice(param, Dir + "/silent.wav", "你好，世界");

            byte[] wav = File.ReadAllBytes(Dir + "/a.wav");
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(wav, 0, 4));
            // A higher Speed should give shorter audio, so a smaller file than the default write.
            Assert.True(new FileInfo(Dir + "/fast.wav").Length < wav.Length);
            // Skips the standard 44-byte RIFF/WAVE header, so only sample bytes are checked;
            // default volume must give at least one non-zero sample.
            Assert.Contains(wav.Skip(44), b => b != 0);
            Assert.DoesNotContain(File.ReadAllBytes(Dir + "/silent.wav").Skip(44), b => b != 0);
            // WriteVoice also leaves a .tts file with the same base name, holding the spoken text
            // and the parameters.
            var tts = new TTSFile(Dir + "/a.tts");
            Assert.Equal("你好，世界", tts.Context);
            Assert.Equal("Mandarin", tts.Param.VoiceDB_MS);

            // Bytes 28 to 31 of a WAV header hold the byte rate. The expected duration divides the
            // whole file length, header included, by it: 88244 bytes at 44100 bytes per second
            // gives 2000.997, rounded to 2001 ms.
            int byteRate = BitConverter.ToInt32(wav, 28);
            Assert.Equal((int)Math.Round((double)wav.Length / byteRate * 1000), ChineseSpeechHelper.WavTimeLong(Dir + "/a.wav"));
            // A missing file gives 0 instead of an exception.
            Assert.Equal(0, ChineseSpeechHelper.WavTimeLong(Dir + "/none.wav"));
            // The folder "none" does not exist, so the write must fail with an IOException or a
            // subclass of it.
            Assert.ThrowsAny<IOException>(() => new ChineseSpeechHelper().WriteVoice(param, Dir + "/none/b.wav", "你好"));
        }

        [Fact]
        public void TokensListTheVoicesAndSelectByDescription()
        {
            var helper = new ChineseSpeechHelper();
            var tokens = helper.GetTokens();
            Assert.Contains(tokens, t => ((string)t.Value).Contains("Mandarin"));
            Assert.Contains("Mandarin", helper.GetSelectToken("Mandarin").GetDescription(0));
            // An unknown description gives null rather than throwing.
            Assert.Null(helper.GetSelectToken("no such voice"));
        }

        [Fact]
        public void SpeakRunsInTheBackgroundUntilDoneOrStopped()
        {
            var helper = new ChineseSpeechHelper { VoiceDB = "Mandarin" };
            helper.Speak("你好");
            // Speak returns before reading starts, so the test first waits for IsReadDone to turn
            // false and then for it to turn true again.
            Assert.True(Within(() => !helper.IsReadDone()));
            Assert.True(Within(helper.IsReadDone));

            helper.Speak("你好，世界。你好，世界。你好，世界。");
            Assert.True(Within(() => !helper.IsReadDone()));
            // Stop must end the reading at once: IsReadDone is checked with no wait.
            helper.Stop();
            Assert.True(helper.IsReadDone());

            helper.Speak("你好，世界。你好，世界。你好，世界。");
            Assert.True(Within(() => !helper.IsReadDone()));
            // Once IsReadFinish returns, the reading is expected to be over.
            helper.IsReadFinish();
            Assert.True(helper.IsReadDone());

            // With a 1000 ms Delay, the delay itself counts as not done. Stopping at 500 ms must
            // end it, and after the rest of the delay has passed it must still be done, so no
            // speech starts late.
            helper.Delay = 1000;
            helper.Speak("你好");
            Assert.False(helper.IsReadDone());
            Thread.Sleep(500);
            helper.Stop();
            Assert.True(helper.IsReadDone());
            Thread.Sleep(1000);
            Assert.True(helper.IsReadDone());
        }

        [Fact]
        public void NothingIsSpokenWithoutAVoiceDB()
        {
            // Both an empty name and an unknown name must leave the helper idle; the 300 ms sleep
            // gives any background work time to start before the check.
            foreach (string db in new[] { "", "No DB" })
            {
                var helper = new ChineseSpeechHelper { VoiceDB = db };
                helper.Speak("你好");
                Thread.Sleep(300);
                Assert.True(helper.IsReadDone());
            }
        }

        [Fact]
        public void ToDBCTurnsFullWidthIntoHalfWidth()
        {
            // Full-width letters, digits, the comma and the ideographic space U+3000 become their
            // half-width forms, while CJK characters stay as they are.
            Assert.Equal("ABC 123,中文", new ChineseSpeechHelper().ToDBC("ＡＢＣ\u3000１２３，中文"));
        }
    }
}
