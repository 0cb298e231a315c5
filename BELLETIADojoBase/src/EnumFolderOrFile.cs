/*
 * Distinguishes a folder (1) from a file (2); zero names no member.
 */
using System.Runtime.CompilerServices;


namespace BELLETIA.Dojo.Base
{
    public enum EnumFolderOrFile
    {
        FOF_Folder = 1,
        FOF_File = 2
 
    }
}
