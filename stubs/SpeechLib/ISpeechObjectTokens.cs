// Stand-in for the Windows speech API's token list, which these machines lack.
namespace SpeechLib
{
  public interface ISpeechObjectTokens
  {
    int Count { get; }

    SpObjectToken Item(int Index);
  }
}
