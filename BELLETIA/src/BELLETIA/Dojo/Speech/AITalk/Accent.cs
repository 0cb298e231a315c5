namespace BELLETIA.Dojo.Speech.AITalk
{
    /// <summary>
    /// The declare accent.
    /// </summary>
    public class Accent
    {
        private string strChar = string.Empty;
        private string strBefore = string.Empty;

        private int intX;
        private int intY;
        private bool boolStart;
        private bool boolUp;
        private bool boolEnd;
        /// <summary>
        /// Y is a fixed position: 40 when Up is true and 85 when it is false. Setting Up always
        /// overwrites any Y set before.
        /// </summary>
        private const int INT_UP = 40;
        private const int INT_DOWN = 85;

        /// <summary>
        /// Gets or sets x.
        /// </summary>
        public int X
        {
            get { return intX; }
            set { intX = value; }
        }

        /// <summary>
        /// Gets or sets y.
        /// </summary>
        public int Y
        {
            get { return intY; }
            set { intY = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether start.
        /// </summary>
        public bool Start
        {
            get { return boolStart; }
            set { boolStart = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether up.
        /// </summary>
        public bool Up
        {
            get { return boolUp; }
            set
            {
                boolUp = value;
                if (boolUp)
                {
                    intY = INT_UP;
                }
                else
                {
                    intY = INT_DOWN;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to end.
        /// </summary>
        public bool End
        {
            get { return boolEnd; }
            set { boolEnd = value; }
        }

        /// <summary>
        /// Gets or sets char.
        /// </summary>
        public string Char
        {
            get { return strChar; }
            set { strChar = value; }
        }

        /// <summary>
        /// Gets or sets before.
        /// </summary>
        public string Before
        {
            get { return strBefore; }
            set { strBefore = value; }
        }
    }
}
