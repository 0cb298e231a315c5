/*
 * Unnumbered members take the previous value plus one, so GMANUAL is 0, GWORD 4, GTPOWERPOINT 5
 * and GBPO 13.
 */
using System.Runtime.CompilerServices;

namespace BELLETIA.Dojo.Base
{
    public enum EnumGenerateType
    {
        GMANUAL,
        GPDF=1,
        GEXCEL=2,
        GTWORD=3,
        GWORD,
        GTPOWERPOINT,
        GPPT=6,
        GNEWDHTML,
        GNEWSBFORDHTML,
        GSCORMFORDHTML=9,
        GHTML5=10,
        GSBHTML5,
        GSCORMFORHTML5,
        GBPO,
        GMP4=14,
        GSharePoint=15
    }
}
