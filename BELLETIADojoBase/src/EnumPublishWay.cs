/*
 * Selects wide-area (1) or local-area (2) publishing; 0 is unnamed.
 */
using System.Runtime.CompilerServices;

namespace BELLETIA.Dojo.Base
{
    public enum EnumPublishWay
    {
        PW_WIDEAREA = 1,
        PW_LOCALAREA = 2
    }
}
