using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace App.Model
{
	// =======================================================================
	// The open diary document: users with their days, the food index, the
	// exercise catalogue, the usage counts and the meals. It reads and writes
	// the whole .dto file through the element readers and writers of the
	// model classes.
	// =======================================================================
	public class Document
	{
		#region Fields

		public const String RootElement = "DietOrganizer";
		public const String FoodsElement = "Foods";
		public const String ExercisesElement = "Exercises";
		public const String UsersElement = "Users";
		public const String VersionAttribute = "Version";

		// Version written to new files; "1.00" files get the legacy portion conversion.
		public const String CurrentVersion = "1.01";

		// Catalogue file in AppHost.DataFolderName that a new document starts from.
		public const String CatalogFileName = "Catalog.dto";
		public const String UntitledName = "Untitled.dto";

		private UserList users;
		private FoodIndex foods;
		private ExerciseCatalog exercises;
		private FoodUsage foodUsage;
		private ExerciseUsage exerciseUsage;
		private String version;
		private String fileName;
		private bool untitled;
		private bool dirty;
		private UserProfile currentUser;

		#endregion

		public Document()
		{
			users = new UserList();
			foods = new FoodIndex();
			exercises = new ExerciseCatalog();
			foodUsage = new FoodUsage();
			exerciseUsage = new ExerciseUsage();
			version = CurrentVersion;
			fileName = UntitledName;
			untitled = true;
			dirty = false;
			currentUser = null;
		}

		#region New/Open/Save

		// Full path of the catalogue file beside the executable.
		public static String GetCatalogPath()
		{
			String folder = Path.GetDirectoryName( typeof(Document).Assembly.Location );
			return Path.Combine( Path.Combine( folder, AppHost.DataFolderName ), CatalogFileName );
		}

		// An untitled document with the shipped foods and exercises and one new user.
		public static Document CreateNew()
		{
			return CreateNew( GetCatalogPath() );
		}

		public static Document CreateNew( String catalogFile )
		{
			Document doc = new Document();
			doc.ReadFile( catalogFile );
			doc.version = CurrentVersion;
			UserProfile user = new UserProfile();
			doc.users.Add( user );
			doc.currentUser = user;
			doc.fileName = UntitledName;
			doc.untitled = true;
			doc.dirty = false;
			return doc;
		}

		public static Document Open( String fileName )
		{
			Document doc = new Document();
			doc.ReadFile( fileName );
			doc.fileName = fileName;
			doc.untitled = false;
			doc.dirty = false;
			return doc;
		}

		// Writes the whole document; afterwards it carries the new name and is clean.
		public void Save( String fileName )
		{
			version = CurrentVersion;
			using (FileStream s = new FileStream( fileName, FileMode.Create ))
			{
				XmlTextWriter writer = new XmlTextWriter( s, Encoding.UTF8 );
				writer.Formatting = Formatting.Indented;
				writer.Indentation = 1;
				writer.WriteStartDocument();
				writer.WriteComment( "DietOrganizer Document" );
				WriteXml( writer );
				writer.WriteEndDocument();
				writer.Flush();
				writer.Close();
			}
			this.fileName = fileName;
			untitled = false;
			dirty = false;
		}

		private void ReadFile( String fileName )
		{
			using (FileStream s = new FileStream( fileName, FileMode.Open, FileAccess.Read ))
			{
				XmlTextReader reader = new XmlTextReader( s );
				reader.XmlResolver = null;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element && reader.Name == RootElement)
					{
						ReadXml( reader );
						break;
					}
				}
				reader.Close();
			}
		}

		#endregion

		#region Input/Output

		public void WriteXml( XmlWriter writer )
		{
			writer.WriteStartElement( RootElement );
			writer.WriteAttributeString( VersionAttribute, version );

			// Foods and exercises come before the users, whose lines refer to them by id.
			writer.WriteStartElement( FoodsElement );
			foreach (Food food in foods)
				food.WriteXml( this, writer, true );
			writer.WriteEndElement();

			writer.WriteStartElement( ExercisesElement );
			foreach (Exercise exercise in exercises)
				exercise.WriteXml( this, writer );
			writer.WriteEndElement();

			writer.WriteStartElement( UsersElement );
			foreach (UserProfile user in users)
				user.WriteXml( this, writer );
			writer.WriteEndElement();

			writer.WriteEndElement();
		}

		// The reader must sit on the root element.
		public void ReadXml( XmlReader reader )
		{
			String endTag = reader.Name;
			String v = reader.GetAttribute( VersionAttribute );
			if (v != null)
				version = v;
			bool resolved = false;
			if (!reader.IsEmptyElement)
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
					{
						switch (string.IsInterned( reader.Name ))
						{
							case Food.FoodElement:
								Food food = new Food();
								food.ReadXml( this, reader, true );
								foods.Add( food );
								break;
							case Exercise.ExerciseElement:
								Exercise exercise = new Exercise();
								exercise.ReadXml( this, reader );
								exercises.AddExercise( exercise );
								break;
							case UserProfile.User:
								// Day lines compute their nutrients as they are read, so recipes
								// must be resolved before the first user.
								if (!resolved)
								{
									ResolveReferences();
									resolved = true;
								}
								UserProfile user = new UserProfile();
								user.ReadXml( this, reader );
								users.Add( user );
								// Only exercise ids and minutes are stored; calories are worked out
								// again from the user's weight on each day.
								foreach (DayEntry entry in user.Entries)
									foreach (ExerciseLine line in entry.ExerciseLog)
										line.UpdateCalories( user, entry.Date );
								break;
						}
					}
					else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == endTag)
					{
						break;
					}
				}
			}
			if (!resolved)
				ResolveReferences();
			if (users.Count > 0)
				currentUser = users[0];
		}

		// Resolves recipe ingredients and builds the name indexes.
		private void ResolveReferences()
		{
			foreach (Food food in foods)
			{
				if (food.Ingredients != null && !food.IsResolved)
					food.ResolveReferences( this );
			}
			foods.BuildNameIndex();
			exercises.BuildNameIndex();
		}

		#endregion

		#region Properties

		public UserList GetUsers()
		{
			return users;
		}

		public FoodIndex GetFoods()
		{
			return foods;
		}

		public ExerciseCatalog GetExercises()
		{
			return exercises;
		}

		public FoodUsage GetFoodUsage()
		{
			return foodUsage;
		}

		public ExerciseUsage GetExerciseUsage()
		{
			return exerciseUsage;
		}

		public MealList Meals
		{
			get { return MealList.Standard; }
		}

		public String Version
		{
			get { return version; }
			set { version = value; }
		}

		// An id no food in the index uses yet.
		public int NextFoodId
		{
			get
			{
				int id = 0;
				foreach (Food food in foods)
					id = Math.Max( id, food.FoodId );
				return id + 1;
			}
		}

		public int NextExerciseId
		{
			get
			{
				int id = 0;
				foreach (Exercise exercise in exercises)
					id = Math.Max( id, exercise.ExerciseId );
				return id + 1;
			}
		}

		// The user the views work on; falls back to the first user when the current one was removed.
		public UserProfile GetCurrentUser()
		{
			if (currentUser == null || users.IndexOf( currentUser ) < 0)
				currentUser = (users.Count > 0) ? users[0] : null;
			return currentUser;
		}

		public void SetCurrentUser( UserProfile user )
		{
			if (user != currentUser)
			{
				currentUser = user;
				if (AppHost.CurrentDocument == this)
					AppHost.OnRefreshed();
			}
		}

		public void SetDirty( bool dirty )
		{
			this.dirty = dirty;
		}

		public bool IsDirty()
		{
			return dirty;
		}

		public bool IsUntitled()
		{
			return untitled;
		}

		public String GetFileName()
		{
			return fileName;
		}

		#endregion
	}

	// =======================================================================
	// The meals of a day, indexed by Meal.Index.
	// =======================================================================
	public class MealList : IEnumerable
	{
		private ArrayList meals;

		// Breakfast, Lunch, Dinner and Snacks, as older files name them.
		public static MealList Standard = new MealList( new String[] { "Breakfast", "Lunch", "Dinner", "Snacks" } );

		public MealList( String[] names )
		{
			meals = new ArrayList();
			for (int i = 0; i < names.Length; i++)
				meals.Add( new Meal( i, names[i] ) );
		}

		public int Count
		{
			get { return meals.Count; }
		}

		public Meal this[int index]
		{
			get { return (Meal)meals[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return meals.GetEnumerator();
		}
	}
}
