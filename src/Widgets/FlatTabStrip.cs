namespace Widgets
{
	public class FlatTabStrip : TabStrip
	{
		public FlatTabStrip() : base()
		{
			// The tabs share the strip's whole height.
			this.FillTabs = true;
		}
	}
}
