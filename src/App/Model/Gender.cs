/*
 * Provides the two gender values as self-registering shared instances with lookup by id or name.
 * Registry must stay declared above them so it exists when their constructors add to it.
 */
namespace App.Model
{
	public class Gender : Core.NamedItem
	{
		public static Core.NamedItemList Registry = new Core.NamedItemList();

		public static Gender Male = new Gender("Male", "Male");
		public static Gender Female = new Gender("Female", "Female");

		public Gender(string id, string name) : base(id, name)
		{
			Registry.Add(this);
		}

		public static Gender FromId(string id)
		{
			return (Gender)Registry.FindById(id);
		}

		public static Gender FromName(string name)
		{
			return (Gender)Registry.FindByName(name);
		}
	}
}
