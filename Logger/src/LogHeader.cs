/*
 * The header name and text that Log.WriteHeader passes to each open, active writer.
 */
namespace Logger
{
	public class LogHeader
	{
		private string header;
		public string Header
		{
			get { return header; }
			set { header = value; }
		}
		private string name;
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
	}
}
