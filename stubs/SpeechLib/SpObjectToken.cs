// Stand-in for the Windows speech API's voice token: one espeak-ng voice.
namespace SpeechLib
{
  public class SpObjectToken
  {
    internal SpObjectToken(string id, string language, string name)
    {
      Id = id;
      Language = language;
      Name = name;
    }

    /// <summary>
    /// The voice as espeak-ng's -v option takes it.
    /// </summary>
    internal string Id { get; }

    internal string Language { get; }

    internal string Name { get; }

    /// <summary>
    /// The voice's language and name, whatever the locale asked for.
    /// </summary>
    public string GetDescription(int Locale = 0)
    {
      return Language + " " + Name.Replace('_', ' ');
    }
  }
}
