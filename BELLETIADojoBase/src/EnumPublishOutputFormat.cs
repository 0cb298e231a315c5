/*
 * Numbers output formats explicitly from 1 to 16 with no gaps, so 0 matches nothing; these numbers
 * differ from EnumGenerateType, e.g. PDF is 11 here but 1 there.
 */
using System.Runtime.CompilerServices;

namespace BELLETIA.Dojo.Base
{
    public enum EnumPublishOutputFormat
    {
        POF_HTML5 = 1,
        POF_DhtmlHi = 2,
        POF_SCORMHtml5 = 3,
        POF_SCORMHi = 4,
        POF_TWORD = 5,
        POF_MSWORD = 6,
        POF_TPOWERPOINT = 7,
        POF_MSPPT = 8,
        POF_MSEXCEL = 9,
        POF_BPO = 10,
        POF_ADOBEPDF = 11,
        POF_MANUAL = 12,
        POF_SBHTML5 = 13,
        POF_SBDhtmlHi = 14,
        POF_MP4 = 15,
        POF_SHAREPOINT = 16

    }
}
