using System;
using BELLETIA.Dojo.Speech;
using BELLETIA.Dojo.Speech.MultiSpeech;

namespace Example
{
    /// <summary>
    /// Speaks a text into a WAV file in a Mandarin voice, then prints the WAV's length and the text
    /// read back from the .tts file beside it.
    /// Usage: Example.exe TEXT WAVPATH
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string text = args[0];
            string wavPath = args[1];
            new ChineseSpeechHelper().WriteVoice(new TTSParam { VoiceDB_MS = "Mandarin" }, wavPath, text);
            Console.WriteLine("length: " + ChineseSpeechHelper.WavTimeLong(wavPath) + " ms");
            Console.WriteLine("text: " + new TTSFile(wavPath.Substring(0, wavPath.Length - 4) + ".tts").Context);
        }
    }
}
