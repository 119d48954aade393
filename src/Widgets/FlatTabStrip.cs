namespace Widgets
{
	public class FlatTabStrip : TabStrip
	{
		public FlatTabStrip() : base()
		{
			// Border on a tab strip sets fillTabs.
			this.Border = true;
		}
	}
}
