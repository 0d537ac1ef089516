/*
 * Has no members beyond an empty constructor; IFCContext.IFCState holds this type.
 */
using System.Xml.Serialization;

using IFCInterface;

namespace IFCApplication
{
  public class IFCState
  {
    public IFCState()
    {
    }
  }
}
