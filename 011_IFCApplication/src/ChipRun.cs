/*
 * One chip run: its barcode, chip type, IDs, name, description, start and FID start times, and
 * chip definition ID. Every property is write-only with an empty setter.
 */
using System;

using IFCInterface;

namespace IFCApplication
{
  public class ChipRun
  {
    public ChipRun()
    {
    }

    public string Barcode { set {} }
    public string ChipType { set {} }

    public int ID { set {} }
    public int GroupID { set {} }
    public string Name { set {} }
    public string Description { set {} }

    public DateTime StartTime { set {} }
    public DateTime FIDStartTime { set {} }

    public int ChipDefinitionID { set {} }
  }
}
