/*
 * Holds one user's personal data, weight-loss plan, nutrient goals and dated day entries. From
 * these it derives goal dates, projected weights, calorie figures and nutrient requirements.
 * Weights are stored as a number plus a unit and multiplied by the unit's factor to reach a common
 * base before any arithmetic, so different units can be mixed. WriteXml and ReadXml convert the
 * profile to and from a User element; CopyFrom and Clone duplicate the settings but not the day
 * entries.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;

namespace App.Model
{
	public partial class UserProfile
	{
		public const string User = "User";
		public const string NutrientGoalsMin = "NutrientGoalsMin";
		public const string NutrientGoalsMax = "NutrientGoalsMax";

		private string name;
		private int age;
		private float height;
		private MeasurementUnit heightUnit;
		private Gender gender;
		private ActivityLevel activityLevel;
		private float losePerWeek;
		private MeasurementUnit losePerWeekUnit;
		private float targetWeight;
		private MeasurementUnit targetWeightUnit;
		private float startWeight;
		private MeasurementUnit startWeightUnit;
		private DateTime startDate;
		private float fatGoal;
		private float carbohydrateGoal;
		private float proteinGoal;
		private float alcoholGoal;
		private NutrientValues minimumNutrientGoals;
		private NutrientValues maximumNutrientGoals;
		private DayCollection entries;

		/// <summary>
		/// Height and the four macronutrient goals keep their zero defaults. startDate includes the
		/// current time of day, which the date calculations drop through .Date.
		/// </summary>
		public UserProfile()
		{
			name = "";
			age = 0;
			heightUnit = MeasurementUnit.Inch;
			gender = Gender.Female;
			activityLevel = ActivityLevel.Sedentary;
			losePerWeek = 0;
			losePerWeekUnit = MeasurementUnit.Pound;
			targetWeight = 0;
			targetWeightUnit = MeasurementUnit.Pound;
			startWeight = 0;
			startWeightUnit = MeasurementUnit.Pound;
			startDate = DateTime.Now;
			minimumNutrientGoals = new NutrientValues();
			maximumNutrientGoals = new NutrientValues();
			entries = new DayCollection();
		}

		public string Name
		{
			get {return name;}
			set {name = value;}
		}

		public int Age
		{
			get {return age;}
			set {age = value;}
		}

		public float Height
		{
			get {return height;}
			set {height = value;}
		}

		public MeasurementUnit HeightUnit
		{
			get {return heightUnit;}
			set {heightUnit = value;}
		}

		public Gender Gender
		{
			get {return gender;}
			set {gender = value;}
		}

		public ActivityLevel ActivityLevel
		{
			get {return activityLevel;}
			set {activityLevel = value;}
		}

		public float TargetWeight
		{
			get {return targetWeight;}
			set {targetWeight = value;}
		}

		public MeasurementUnit TargetWeightUnit
		{
			get {return targetWeightUnit;}
			set {targetWeightUnit = value;}
		}

		/// <summary>
		/// Returns DateTime.MinValue unless start weight, target weight and weekly loss are all
		/// non-zero. Otherwise the day count is the weight to lose divided by the daily loss, cut
		/// to a whole number: 200 lb to 180 lb at 2 lb a week gives (90720 - 81648) / (907.2 / 7) =
		/// 70 days after the start date. A target above the start yields a negative count and a
		/// date before the start.
		/// </summary>
		public DateTime GoalDate
		{
			get
			{
				if (startWeight != 0 && targetWeight != 0 && losePerWeek != 0)
				{
					double start = startWeight * startWeightUnit.Factor;
					double target = targetWeight * targetWeightUnit.Factor;
					double perWeek = losePerWeek * losePerWeekUnit.Factor;
					int days = (int)((start - target) / (perWeek / 7d));
					return startDate.Date.AddDays(days);
				}
				return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Projects the weight on a date by subtracting the weekly loss pro rata from the start
		/// weight, then converts the result to the requested unit. For 200 lb at 2 lb a week, 14
		/// days on gives (90720 - 907.2 * 14 / 7) / 453.6 = 196 lb. Dates before the start
		/// extrapolate upward, and a zero start weight or weekly loss gives 0 rather than the start
		/// weight.
		/// </summary>
		public double WeightOnDate(DateTime date, MeasurementUnit unit)
		{
			if (startWeight != 0 && losePerWeek != 0)
			{
				double start = startWeight * startWeightUnit.Factor;
				double perWeek = losePerWeek * losePerWeekUnit.Factor;
				int days = (date.Date - startDate.Date).Days;
				double weight = start - perWeek * days / 7d;
				return weight / unit.Factor;
			}
			return 0d;
		}

		public float StartWeight
		{
			get {return startWeight;}
			set {startWeight = value;}
		}

		public MeasurementUnit StartWeightUnit
		{
			get {return startWeightUnit;}
			set {startWeightUnit = value;}
		}

		public DateTime StartDate
		{
			get {return startDate;}
			set {startDate = value;}
		}

		public float LosePerWeek
		{
			get {return losePerWeek;}
			set {losePerWeek = value;}
		}

		public MeasurementUnit LosePerWeekUnit
		{
			get {return losePerWeekUnit;}
			set {losePerWeekUnit = value;}
		}

		public DayCollection Entries
		{
			get {return entries;}
		}

		public float FatGoal
		{
			get {return fatGoal;}
			set {fatGoal = value;}
		}

		public float CarbohydrateGoal
		{
			get {return carbohydrateGoal;}
			set {carbohydrateGoal = value;}
		}

		public float ProteinGoal
		{
			get {return proteinGoal;}
			set {proteinGoal = value;}
		}

		public float AlcoholGoal
		{
			get {return alcoholGoal;}
			set {alcoholGoal = value;}
		}

		public NutrientValues MinimumNutrientGoals
		{
			get {return minimumNutrientGoals;}
		}

		public NutrientValues MaximumNutrientGoals
		{
			get {return maximumNutrientGoals;}
		}

		/// <summary>
		/// Returns the entry that Entries holds for the date, or creates one stamped with that date
		/// and adds it to Entries.
		/// </summary>
		public DayEntry GetOrCreateEntry(DateTime date)
		{
			DayEntry entry = this.Entries[date];
			if (entry == null)
			{
				entry = new DayEntry();
				entry.Date = date;
				this.Entries.Add(entry);
			}
			return entry;
		}

		/// <summary>
		/// Unit, gender and activity level references are shared with the source. The goal values
		/// are copied into this profile's own NutrientValues objects, and entries are left as they
		/// are.
		/// </summary>
		public void CopyFrom(UserProfile copy)
		{
			name = copy.name;
			age = copy.age;
			height = copy.height;
			heightUnit = copy.HeightUnit;
			gender = copy.gender;
			activityLevel = copy.activityLevel;
			losePerWeek = copy.losePerWeek;
			losePerWeekUnit = copy.losePerWeekUnit;
			targetWeight = copy.targetWeight;
			targetWeightUnit = copy.targetWeightUnit;
			startWeight = copy.startWeight;
			startWeightUnit = copy.startWeightUnit;
			startDate = copy.startDate;
			fatGoal = copy.fatGoal;
			carbohydrateGoal = copy.carbohydrateGoal;
			proteinGoal = copy.proteinGoal;
			alcoholGoal = copy.alcoholGoal;
			minimumNutrientGoals.CopyFrom(copy.minimumNutrientGoals);
			maximumNutrientGoals.CopyFrom(copy.maximumNutrientGoals);
		}

		/// <summary>
		/// The new profile starts with an empty DayCollection, since CopyFrom does not copy
		/// entries.
		/// </summary>
		public UserProfile Clone()
		{
			UserProfile user = new UserProfile();
			user.CopyFrom(this);
			return user;
		}

		/// <summary>
		/// Entries are written last, and any entry reporting IsEmpty is left out.
		/// </summary>
		public void WriteXml(Document db, XmlWriter writer)
		{
			Trace.Assert(writer != null);

			writer.WriteStartElement(User);
			writer.WriteElementString("Name", name);
			writer.WriteElementString("Age", age.ToString());
			// These numbers use the invariant culture, and ReadXml parses them the same way, so a
			// file moved between cultures with different decimal marks reads back the same.
			writer.WriteElementString("Height", height.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("HeightUnit", heightUnit.Id);
			writer.WriteElementString("Gender", gender.Id);
			writer.WriteElementString("ActivityLevel", activityLevel.Id);
			writer.WriteElementString("LosePerWeek", losePerWeek.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("LosePerWeekUnit", losePerWeekUnit.Id);
			writer.WriteElementString("TargetWeight", targetWeight.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("TargetWeightUnit", targetWeightUnit.Id);
			writer.WriteElementString("StartWeight", startWeight.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("StartWeightUnit", startWeightUnit.Id);
			writer.WriteElementString("StartDate", string.Format("{0:yyyy/MM/dd}", startDate));
			writer.WriteElementString("FatGoal", fatGoal.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("CarbohydrateGoal", carbohydrateGoal.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("ProteinGoal", proteinGoal.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("AlcoholGoal", alcoholGoal.ToString(CultureInfo.InvariantCulture));
			minimumNutrientGoals.WriteElements(writer, NutrientGoalsMin);
			maximumNutrientGoals.WriteElements(writer, NutrientGoalsMax);

			foreach (DayEntry entry in entries)
			{
				if (!entry.IsEmpty()) entry.WriteXml(db, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Must be called with the reader on the User start element; it stops at the matching end
		/// tag. Recognised children overwrite the current field, and empty or unknown elements are
		/// skipped. Each Day element becomes a new DayEntry appended to Entries, so reading into a
		/// profile that already has entries adds to them.
		/// </summary>
		public void ReadXml(Document db, XmlReader reader)
		{
			string endElement = reader.Name;

			// A freshly constructed DateTimeFormatInfo is culture-independent, so StartDate parses
			// the same under any current culture.
			DateTimeFormatInfo format = new DateTimeFormatInfo();
			format.LongDatePattern = "yyyy/MM/dd";

			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
				{
					switch (reader.Name)
					{
						case "Name":
							name = reader.ReadString();
							break;
						case "Age":
							age = int.Parse(reader.ReadString());
							break;
						case "Height":
							height = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
							break;
						case "HeightUnit":
							heightUnit = MeasurementUnit.GetById(reader.ReadString());
							break;
						case "Gender":
							gender = Gender.FromId(reader.ReadString());
							break;
						case "ActivityLevel":
							activityLevel = ActivityLevel.FromId(reader.ReadString());
							break;
						case "LosePerWeek":
							losePerWeek = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
							break;
						case "LosePerWeekUnit":
							losePerWeekUnit = MeasurementUnit.GetById(reader.ReadString());
							break;
						case "TargetWeight":
							targetWeight = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
							break;
						case "TargetWeightUnit":
							targetWeightUnit = MeasurementUnit.GetById(reader.ReadString());
							break;
						case "StartWeight":
							startWeight = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
							break;
						case "StartWeightUnit":
							startWeightUnit = MeasurementUnit.GetById(reader.ReadString());
							break;
						case "StartDate":
							startDate = DateTime.Parse(reader.ReadString(), format);
							break;
						case "FatGoal":
							fatGoal = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
							break;
						case "CarbohydrateGoal":
							carbohydrateGoal = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
							break;
						case "ProteinGoal":
							proteinGoal = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
							break;
						case "AlcoholGoal":
							alcoholGoal = float.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
							break;
						case "NutrientGoalsMin":
							minimumNutrientGoals.ReadElements(reader);
							break;
						case "NutrientGoalsMax":
							maximumNutrientGoals.ReadElements(reader);
							break;
						case "Day":
							DayEntry entry = new DayEntry();
							entry.ReadXml(db, reader);
							this.Entries.Add(entry);
							break;
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == endElement)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Converts the weekly loss to pounds, multiplies by 3500, divides by 7 and truncates. So 1
		/// lb a week gives 500, and 1 kg a week gives 1000 / 453.6 * 500 = 1102. A zero or negative
		/// loss gives 0.
		/// </summary>
		public int GetDailyCalorieDeficit()
		{
			int deficit = 0;
			if (losePerWeek > 0)
			{
				deficit = (int)(losePerWeek * losePerWeekUnit.Factor / MeasurementUnit.Pound.Factor * 3500f / 7f);
			}
			return deficit;
		}

		/// <summary>
		/// Returns CalculateBmi's result for the weight recorded for the date and the height
		/// converted by its unit's factor, for example 70 in to 177.8 with Inch's 2.54. A
		/// non-positive weight or height gives 0.
		/// </summary>
		public double GetIdealWeight(DateTime date, bool showMessageBox)
		{
			double weight = this.GetMeasurement(MeasurementKind.Weight, date);
			if (weight > 0 && height > 0)
			{
				return Core.CommonHelpers.CalculateBmi(weight, height * this.HeightUnit.Factor, showMessageBox);
			}
			return 0d;
		}

		/// <summary>
		/// Unlike GetIdealWeight, this passes the weight for the date to CalculateBmr without a
		/// positivity check. It rounds the result with Math.Round, so halves go to the even
		/// neighbour.
		/// </summary>
		public int GetDailyCalorieNeeds(DateTime date, bool showMessageBox)
		{
			float weight = this.GetMeasurement(MeasurementKind.Weight, date);
			return (int)Math.Round(Core.CommonHelpers.CalculateBmr(gender == Gender.Male, weight, height * this.HeightUnit.Factor, age, activityLevel, showMessageBox));
		}

		/// <summary>
		/// Passes the weight and chest measurements recorded for the date straight to
		/// CalculateLeanBodyMass, with no unit conversion here.
		/// </summary>
		public double GetLeanBodyMass(DateTime date, bool showMessageBox)
		{
			double weight = this.GetMeasurement(MeasurementKind.Weight, date);
			double chest = this.GetMeasurement(MeasurementKind.Chest, date);
			return Core.CommonHelpers.CalculateLeanBodyMass(age, weight, chest, gender == Gender.Male, showMessageBox);
		}

		public float GetNutrientRequirement(Nutrient nutrient)
		{
			// The RDA group depends only on gender.
			return nutrient.GetRecommended(this.RdaGroup, age);
		}

		/// <summary>
		/// Every gender other than Male, including null, maps to the Female group.
		/// </summary>
		public RdaGroup RdaGroup
		{
			get
			{
				if (gender == Gender.Male)
				{
					return RdaGroup.Male;
				}
				return RdaGroup.Female;
			}
		}
	}
}
