// Stand-in for the Windows speech API's audio stream interface, which these machines lack.
namespace SpeechLib
{
  public interface ISpeechBaseStream
  {
  }
}
