/*
 * Defines the fixed set of averaging periods as shared instances that register themselves, so
 * callers can look one up by id or by display name.
 */
namespace App.Model
{
	public class AveragingPeriod : Core.NamedItem
	{
		/// <summary>
		/// Declared before the instances because static initializers run in text order. If it were
		/// moved below them, it would still be null when their constructors call Add.
		/// </summary>
		public static Core.NamedItemList registry = new Core.NamedItemList();
		
		public static AveragingPeriod Daily = new AveragingPeriod("Daily", "Daily");
		public static AveragingPeriod Monthly = new AveragingPeriod("Monthly", "Monthly Average");
		public static AveragingPeriod Weekly = new AveragingPeriod("Weekly", "Weekly Average");
		public static AveragingPeriod All = new AveragingPeriod("All", "All");
		
		public AveragingPeriod(string id, string name) : base(id, name)
		{
			registry.Add(this);
		}

		public static AveragingPeriod FromId(string id)
		{
			return (AveragingPeriod)registry.FindById(id);
		}

		public static AveragingPeriod FromName(string name)
		{
			return (AveragingPeriod)registry.FindByName(name);
		}
	}
}
