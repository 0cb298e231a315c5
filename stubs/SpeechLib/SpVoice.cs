// Stand-in for the Windows speech API's voice, which these machines lack. It hands the speaking
// to espeak-ng: into the WAV file of AudioOutputStream when one is set, else to the sound device,
// which these machines lack, so the sound is dropped after as long as it would have played.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SpeechLib
{
  public class SpVoice : ISpeechVoice, ISpeechVoiceStatus
  {
    private readonly ManualResetEvent paused = new ManualResetEvent(false);
    private Task speech;
    private Process process;

    public ISpeechVoiceStatus Status => this;

    public SpeechRunState RunningState => speech != null && !speech.IsCompleted ? SpeechRunState.SRSEIsSpeaking : SpeechRunState.SRSEDone;

    public SpObjectToken Voice { get; set; }

    public ISpeechBaseStream AudioOutputStream { get; set; }

    /// <summary>
    /// -10 speaks at a third of the normal speed, 10 at three times it.
    /// </summary>
    public int Rate { get; set; }

    public int Volume { get; set; } = 100;

    public int Speak(string Text, SpeechVoiceSpeakFlags Flags = SpeechVoiceSpeakFlags.SVSFDefault)
    {
      string output = (AudioOutputStream as SpFileStream)?.FileName;
      var start = new ProcessStartInfo("espeak-ng")
      {
        UseShellExecute = false,
        RedirectStandardInput = true,
        RedirectStandardOutput = true,
      };
      start.Arguments = string.Format("-b 1 -v \"{0}\" -s {1} -a {2} {3}", Voice?.Id ?? "en", (int)(175 * Math.Pow(3, Rate / 10.0)), Volume,
        output == null ? "--stdout" : "-w \"" + output + "\"");
      paused.Reset();
      process = Process.Start(start);
      byte[] text = Encoding.UTF8.GetBytes(Text);
      process.StandardInput.BaseStream.Write(text, 0, text.Length);
      process.StandardInput.Close();
      Process running = process;
      speech = Task.Run(() => Play(running, output == null));
      if ((Flags & SpeechVoiceSpeakFlags.SVSFlagsAsync) == 0)
      {
        speech.Wait();
      }
      return 1;
    }

    private void Play(Process running, bool toDevice)
    {
      var wave = new MemoryStream();
      running.StandardOutput.BaseStream.CopyTo(wave);
      running.WaitForExit();
      if (toDevice && wave.Length > 44)
      {
        int byteRate = BitConverter.ToInt32(wave.GetBuffer(), 28);
        paused.WaitOne(TimeSpan.FromSeconds((wave.Length - 44) / (double)byteRate));
      }
    }

    public void Pause()
    {
      paused.Set();
      try
      {
        if (process != null && !process.HasExited)
        {
          process.Kill();
        }
      }
      catch (InvalidOperationException)
      {
      }
    }

    public bool WaitUntilDone(int msTimeout)
    {
      return speech == null || speech.Wait(msTimeout);
    }

    /// <summary>
    /// espeak-ng's voices, as "espeak-ng --voices" lists them.
    /// </summary>
    public ISpeechObjectTokens GetVoices(string RequiredAttributes = "", string OptionalAttributes = "")
    {
      var start = new ProcessStartInfo("espeak-ng", "--voices") { UseShellExecute = false, RedirectStandardOutput = true };
      var tokens = new Tokens();
      using (Process list = Process.Start(start))
      {
        list.StandardOutput.ReadLine();
        string line;
        while ((line = list.StandardOutput.ReadLine()) != null)
        {
          string[] columns = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
          tokens.Add(new SpObjectToken(columns[4], columns[1], columns[3]));
        }
        list.WaitForExit();
      }
      return tokens;
    }

    private class Tokens : List<SpObjectToken>, ISpeechObjectTokens
    {
      public SpObjectToken Item(int Index) => this[Index];
    }
  }
}
