/*
 * Three PlateAdaptor subclasses, each with only a parameterless constructor.
 */
namespace IFCApplication
{
	public class SmartChipAdaptor: PlateAdaptor
	{
		public SmartChipAdaptor()
		{}
	}
	public class M96Adaptor: PlateAdaptor
	{
		public M96Adaptor()
		{}
	}
	public class M48Adaptor: PlateAdaptor
	{
		public M48Adaptor()
		{}
	}
}
