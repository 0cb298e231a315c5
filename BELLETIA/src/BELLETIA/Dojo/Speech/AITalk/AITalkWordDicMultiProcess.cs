/*
 * Gives off and on the values 0 and 1, taken from declaration order.
 */
namespace BELLETIA.Dojo.Speech.AITalk
{
  public enum AITalkWordDicMultiProcess
  {
    AITALKWORDDIC_MULTI_PROCESS_OFF,
    AITALKWORDDIC_MULTI_PROCESS_ON,
  }
}
