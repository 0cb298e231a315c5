// Stand-in for the Windows speech API's file stream: names the WAV file that SpVoice writes.
namespace SpeechLib
{
  public class SpFileStream : ISpeechBaseStream
  {
    internal string FileName { get; private set; }

    public void Open(string FileName, SpeechStreamFileMode FileMode = SpeechStreamFileMode.SSFMOpenForRead, bool DoEvents = false)
    {
      this.FileName = FileName;
    }

    public void Close()
    {
    }
  }
}
