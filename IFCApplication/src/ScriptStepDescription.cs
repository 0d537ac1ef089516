/*
 * Describes one script step: its name, a bitmap prefix and index, and script and step times. The
 * times start at 0 and are filled in through the properties after construction.
 */
using IFCInterface;

namespace IFCApplication
{
    public class ScriptStepDescription
    {
        private int scriptTime;
        private int stepTime;
        private int bitmapIndex;
        private string bitmapPrefix;
        private string name;
   

        /// <summary>
        /// The arguments are in the order name, prefix, index. The times are not parameters and
        /// remain 0 until set.
        /// </summary>
        public ScriptStepDescription(string name, string prefix, int bi)
        {
        
            this.name = name;
            this.bitmapIndex = bi;
            this.bitmapPrefix = prefix;
        }
        public int ScriptTime
        {
            get { return scriptTime; }
            set { scriptTime = value; }
        }
        public int StepTime
        {
            get { return stepTime; }
            set { stepTime = value; }
        }
        public int BitmapIndex
        {
            get { return bitmapIndex; }
            set { bitmapIndex = value; }
        }
        public string BitmapPrefix
        {
            get { return bitmapPrefix; }
            set { bitmapPrefix = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
