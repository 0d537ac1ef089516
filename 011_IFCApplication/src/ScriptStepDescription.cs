/*
 * A step's bitmap prefix, name and bitmap index, as taken by the constructor, plus script and step
 * times as ints; all setters are empty.
 */
namespace IFCApplication
{
  public class ScriptStepDescription
  {
    public ScriptStepDescription(string bitmapPrefix, string name, int bitmapIndex)
    {
    }

    public int ScriptTime { set {} }
    public int StepTime { set {} }
    public int BitmapIndex { set {} }
    public string BitmapPrefix { set {} }
    public string Name { set {} }
  }
}
