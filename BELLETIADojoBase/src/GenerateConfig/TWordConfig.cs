namespace BELLETIA.Dojo.Base.GenerateConfig
{
    /// <summary>
    /// Word generator settings, under the generation node m_strNodeGeneration.
    /// </summary>
    public class TWordConfig
    {
        protected string m_strNodeGeneration;

        public TWordConfig()
        {
            m_strNodeGeneration = "Word";
        }
    }
}
