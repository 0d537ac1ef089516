/*
 * A chip definition's ID, group ID, name and barcode prefix, each write-only with an empty setter.
 */
namespace IFCApplication
{
  public class ChipDefinition
  {
    public ChipDefinition()
    {
    }

    public int ID { set {} }
    public int GroupID { set {} }
    public string Name { set {} }
    public string BarcodePrefix { set {} }
  }
}
