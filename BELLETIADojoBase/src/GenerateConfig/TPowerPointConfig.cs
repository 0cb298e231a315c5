/*
 * Sets the generation node name to PowerPoint, reusing TWordConfig otherwise.
 */
namespace BELLETIA.Dojo.Base.GenerateConfig
{
    public class TPowerPointConfig : TWordConfig
    {
        public TPowerPointConfig()
        {
            m_strNodeGeneration = "PowerPoint";
        }
    }
}
