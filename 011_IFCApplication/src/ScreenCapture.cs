namespace IFCApplication
{
	public class ScreenCapture
	{
		public ScreenCapture()
		{}
	}
}
