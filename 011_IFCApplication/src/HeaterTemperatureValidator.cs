/*
 * Takes the AppContext in its constructor, whose body is empty; it has no other members.
 */
using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
  public class HeaterTemperatureValidator
  {
    public HeaterTemperatureValidator(AppContext ctx)
    {
    }
  }
}
