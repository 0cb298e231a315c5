/*
 * Names the parameter keys, numbered 0 to 7 by declaration order.
 */
namespace BELLETIA.Dojo.Speech
{
  public enum TTSParamKey
  {
    AITSampleRateName,
    AITVolumnName,
    AITSpeedName,
    AITPitchName,
    AITRangeName,
    MSVolumnName,
    MSSpeedName,
    MSDelayName,
  }
}
