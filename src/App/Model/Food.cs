/*
 * Describes a food whose nutrient values hold for Quantity of Unit; the values are either given
 * directly or summed from ingredient lines by ResolveReferences. Portions relate other units to
 * the food's unit. ComputeNutrients uses them, through ToFoodUnits, to scale the nutrients to any
 * quantity entered, and GetUnits lists the units that can work. WriteXml and ReadXml store the
 * food as one element, with nutrients in a long or short form chosen by the caller, ingredients as
 * FoodLine elements and portions as Portion elements. ReadXml also turns an older set of portion
 * fields into one portion.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using Core;
using System.Diagnostics;

namespace App.Model
{
	public class Food : System.ICloneable
	{
		public const string FoodElement = "Food";
		public const string IngredientsElement = "Ingredients";
		public const string PortionsElement = "Portions";

		/// <summary>
		/// Static initializers run in textual order before the static constructor, so Empty exists
		/// when NewFood is built. ResolveReferences puts Empty in place of an ingredient food whose
		/// id is not found.
		/// </summary>
		public static Food Empty = new Food();
		public static Food NewFood;

		public static bool IsInitialized = false;
		
		//-----------------------------------------------------------------
		private int foodId;
		private string name;
		private float quantity;
		private MeasurementUnit unit;

		private FoodGroup foodGroup;
		private NutrientValues nutrients;
		private FoodLineList ingredients;
		private ArrayList portions;

		/// <summary>
		/// False only while ingredient lines read from XML still carry food ids; ResolveReferences
		/// sets it back to true.
		/// </summary>
		private bool isResolved; 

		private string description;
		private string source;
		private bool isFavorite;
		private bool isHidden;

		static Food()
		{
			NewFood = new Food();
			NewFood.Name = "--- New Food ---";			
		}

		//-----------------------------------------------------------------
		// A plain food: 100 g with every nutrient missing, no ingredients and no portions.
		public Food()
		{
			foodId = -1;
			name = "";
			quantity = 100;
			unit = MeasurementUnit.Gram;
			foodGroup = FoodGroup.Undefined;
			nutrients = new NutrientValues();
			// Null ingredients mark a food with its own nutrient values. A list, even an empty
			// one, marks a food built from ingredients, and WriteXml and IsEquivalentTo branch on
			// that.
			ingredients = null;
			portions = new ArrayList();
			isResolved = true;
			description = null;
			source = null;
			isFavorite = false;
			isHidden = false;
		}
	
		//---------------------------------------------------------------------
		public object Clone()
		{
			Food clone = new Food();
			clone.CopyFrom( this );
			return clone;
		}

		//-----------------------------------------------------------------
		public void CopyFrom( Food copy ) 
		{
			Trace.Assert( !( copy == null ) );

			foodId = copy.foodId;
			name = copy.name;			
			quantity = copy.quantity;
			unit = copy.unit;

			foodGroup = copy.foodGroup;
			// Values are copied into this food's own NutrientValues object, and ingredient lines
			// and portions are cloned, so no list is shared with the source; unit and foodGroup
			// stay shared references.
			nutrients.CopyFrom( copy.nutrients );
			
			if( copy.Ingredients == null ) {

				ingredients = null;

			} else {
				
				ingredients = new FoodLineList();

				foreach( FoodLine line in copy.Ingredients ) {
					 
					ingredients.Add( (FoodLine) line.Clone() );
				}
			}

			// The existing list is emptied and refilled rather than replaced, so this food keeps
			// its own ArrayList.
			portions.Clear();

			foreach( Portion port in copy.Portions ) { 

				portions.Add( (Portion) port.Clone() );
			}
			

			isResolved = copy.isResolved;

			description = copy.description;
			source = copy.source;
			isFavorite = copy.isFavorite;
			isHidden = copy.isHidden;
		}

		//-----------------------------------------------------------------
		public int FoodId
		{
			get{ return foodId; }
			set{ foodId = value; }
		}

		public string Name
		{
			get{ return name; }
			set{ name = value; }
		}

		//-----------------------------------------------------------------
		public float Quantity
		{
			get{ return quantity; }
			set{ quantity = value; }
		}
		
		public MeasurementUnit Unit
		{
			get{ return unit; }
			set{ unit = value; }
		}

		//-----------------------------------------------------------------
		public FoodGroup FoodGroup
		{
			get{ return foodGroup; }
			set{ foodGroup = value; }
		}


		//-----------------------------------------------------------------
		public string Description
		{
			get{ return description; }
			set{ description = value; }
		}

		public string Source
		{
			get{ return source; }
			set{ source = value; }			
		}

		public bool IsFavorite
		{
			get{ return isFavorite; }
			set{ isFavorite = value; }			
		}

		public bool IsHidden
		{
			get{ return isHidden; }
			set{ isHidden = value; }
		}

		//-----------------------------------------------------------------
		public NutrientValues Nutrients { get{ return nutrients; } }

		public FoodLineList Ingredients 
		{ 
			get{ return ingredients; }
			set{ ingredients = value; }
		}

		public ArrayList Portions
		{
			get{ return portions; }
			set{ portions = value; }
		}
		
		//-----------------------------------------------------------------
		public bool IsResolved { get{ return isResolved; } }

		//-----------------------------------------------------------------		
		public void ResolveReferences( Document db )
		{			
			// Nutrients are rebuilt from zero, so running this twice does not double them.
			nutrients.Reset(); //clear existing nutrients

			foreach( FoodLine line in ingredients ) {

				// A FoodId other than -1 is an id still to be looked up; it is cleared after the
				// lookup, so later runs keep the food already found.
				if( line.FoodId != -1  ) {
					
					line.Food = db.GetFoods()[ line.FoodId ];
					
					if( line.Food == null ) {

						// An id not in the food list gives Empty, whose nutrients are all missing,
						// instead of null.
						line.Food = Empty;
					}

					line.FoodId = -1;
				}
				
				// An ingredient food that has unresolved ingredients of its own is resolved first,
				// so its nutrients are complete before this line's are computed.
				if( line.Food != null && line.Food.isResolved == false ) {				

					line.Food.ResolveReferences( db );				
				}
				
				line.UpdateNutrients();
				nutrients.Add( line.Nutrients ); //add nutrients from this line
			}
			
			// Set only at the end, after every line has been added.
			isResolved = true;
		}
		
		//-----------------------------------------------------------------------------
		public void WriteXml( Document db, XmlWriter writer, bool longForm )
		{
			Trace.Assert( !( writer == null ) );

			writer.WriteStartElement( FoodElement );
			writer.WriteElementString( "FoodId", foodId.ToString() );
			writer.WriteElementString( "Name", name );
			writer.WriteElementString( "Qty", quantity.ToString( CultureInfo.InvariantCulture ) );
			writer.WriteElementString( "Unit", unit.Id );

			// Undefined is left out, and ReadXml keeps its default Undefined when the element is
			// absent.
			if( foodGroup != FoodGroup.Undefined ) {

				writer.WriteElementString( "FoodGroup", foodGroup.Id );
			}
				
			if( source != "" && source != null ) {
			
				writer.WriteElementString( "Source", source );
			}

			if( ingredients == null ) { //full food

				// Only a food without ingredients writes its nutrients; one with ingredients
				// writes the lines and gets its nutrients back through ResolveReferences after
				// reading. ReadXml must get the same longForm flag to pick the matching reader.
				if( longForm ) {

					nutrients.WriteElements( writer );

				} else {

					nutrients.WriteXml( db, writer );
				}

			} else { //food ingredients

				writer.WriteStartElement( IngredientsElement );

				foreach( FoodLine line in ingredients ) {
					
					line.WriteXml( db, writer, false ); //food ingredients may have ingredients too!
				}

				writer.WriteEndElement();
			}

			// Portions are written with true, the same flag ReadPortions reads them with.
			if( portions.Count > 0 ) {

				writer.WriteStartElement( PortionsElement );
				
				foreach( Portion portion in portions ) {
					
					portion.WriteXml( db, writer, true );
				}

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
	
		//-----------------------------------------------------------------------------
		public void ReadXml( Document db, XmlReader reader, bool longForm )
		{
			// The reader must be on the food's start element; the loop stops at the end tag of the
			// same name.
			String parentNode = reader.Name;
			bool addPort = false;
			// Collects the older portion fields into one portion, added after the loop only if one
			// of them was seen and the document version is exactly "1.00".
			Portion tempPort = new Portion();
			
			while( reader.Read() ) {
				
				if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement) {
								
					switch( reader.Name ) {

						case "FoodId":
							foodId = Int32.Parse( reader.ReadString() );
							break;
				
						case "Name":
							name = reader.ReadString();
							break;		
							
						case "Qty":
							
							quantity = float.Parse( reader.ReadString(), CultureInfo.InvariantCulture );
							break;		
					
						case "Unit":
							{
								string unitId = reader.ReadString();
								unit = MeasurementUnit.GetOrAddById( unitId );
								break;
							}
						
						case "FoodGroup":
							
							foodGroup = FoodGroup.FromId( reader.ReadString() );
							
							// An unknown group Id falls back to Undefined instead of null.
							if( foodGroup == null ) { foodGroup = FoodGroup.Undefined; }
							break;		

						case "Source":
							
							source = reader.ReadString(); 
							break;		
							
						case "FromCalories":
							
							// The element's text is not read: its presence alone makes this a
							// calorie portion, and a FromUnit seen afterwards is then ignored.
							addPort = true;
							tempPort.ToUnit = MeasurementUnit.Calories;
							break;		
							
						case "FromQty":
							
							addPort = true;
							// The names cross over: FromQty fills the portion's ToQty and ToQty
							// fills FromQty, and likewise for the units, so the portion runs from
							// the stored To side to the stored From side.
							tempPort.ToQty = float.Parse( reader.ReadString(), CultureInfo.InvariantCulture );
							break;		

						case "FromUnit":
							
							if( tempPort.ToUnit != MeasurementUnit.Calories ) {

								addPort = true;
								tempPort.ToUnit = MeasurementUnit.GetOrAddById( reader.ReadString() );
							}

							break;											
						
						case "ToQty":
							
							addPort = true;
							tempPort.FromQty = float.Parse( reader.ReadString(), CultureInfo.InvariantCulture );
							break;		
							
						case "ToUnit":
							
							addPort = true;
							tempPort.FromUnit = MeasurementUnit.GetOrAddById( reader.ReadString() );
							break;
					
						case "Nutrients":

							if( longForm ) {

								nutrients.ReadElements( reader );

							} else {
								
								nutrients.ReadXml( db, reader );
							}
							break;							
							
						case "Ingredients":
							
							this.ReadIngredients( reader, db );
							// At this point the ingredient lines hold only food ids, so the food
							// must go through ResolveReferences before its nutrients are used.
							isResolved = false;
							break;
							
						case "Portions":
								
							// Replaces any portions already on the food.
							this.ReadPortions( reader, db );
							break;							
					}
				} else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == parentNode) {					
					break;
				}					
			}
			
			if( addPort && db.Version == "1.00" ) {

				portions.Add( tempPort );
			}	
		}

		//-----------------------------------------------------------------------------
		public void ReadIngredients( XmlReader reader, Document db )
		{
			String parentNode = reader.Name;

			// A new list each time, so reading Ingredients again replaces the earlier lines.
			ingredients = new FoodLineList();

			while( reader.Read() ) {
				
				if( reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement ) {

					switch( string.IsInterned( reader.Name ) ) {

						case "FoodLine":
							
							FoodLine ingre = new FoodLine();
							ingre.ReadXml( db, reader, false );
							ingredients.Add( ingre ); 								
							break;
					}
	
				} else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == parentNode) {
					
					break;
				}					
			}
		}

		//-----------------------------------------------------------------------------
		public void ReadPortions( XmlReader reader, Document db )
		{						
			String parentNode = reader.Name;

			portions.Clear();

			while( reader.Read() ) {
				
				if( reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement ) {										
							
					switch( string.IsInterned( reader.Name ) ) {

						case "Portion":
							
							Portion por = new Portion();
							por.ReadXml( db, reader, true );
							portions.Add( por );
							break;
					}

				} else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == parentNode) {
					
					break;
				}					
			}
		}

		//-----------------------------------------------------------------
		// Fills result with the nutrients of qty of the given unit: the food's nutrients are for
		// Quantity of Unit, reached through an equivalent unit or through a portion. With no way
		// from the unit to the food's unit, every value is missing.
		public void ComputeNutrients( MeasurementUnit qtyUnit, float qty, NutrientValues result )
		{
			// For a food of 100 g with 250 calories, 50 g gives amount 50, factor 0.5 and 125
			// calories, and every other present nutrient is halved the same way.
			float amount = ToFoodUnits( qtyUnit, qty );

			// A food quantity of 0 or less gives no usable factor and is treated like a failed
			// conversion.
			if( amount < 0 || quantity <= 0 ) {

				result.Reset();
				return;
			}

			float factor = amount / quantity;

			foreach( Nutrient nutrient in Nutrient.Registry ) {

				float value = nutrients[nutrient];
				// Missing values stay missing instead of being scaled, so a gap in the data does
				// not turn into a number.
				result[nutrient] = ( value == NutrientValues.Missing ) ? NutrientValues.Missing : value * factor;
			}
		}

		//-----------------------------------------------------------------
		// qty of qtyUnit expressed in the food's own unit, or -1 when no conversion is known.
		private float ToFoodUnits( MeasurementUnit qtyUnit, float qty )
		{
			if( qtyUnit == null || unit == null ) {

				return -1;
			}

			if( MeasurementUnit.AreEquivalent( qtyUnit, unit ) ) {

				// Equivalent units convert through their factors: 2 of a unit with factor 1000,
				// into a unit with factor 1, gives 2000.
				return qty * qtyUnit.Factor / unit.Factor;
			}

			// Portions are tried in list order and the first usable one decides; a portion with a
			// zero or negative quantity on either side is skipped.
			foreach( Portion portion in portions ) {

				if( portion.FromQty <= 0 || portion.ToQty <= 0 ) {

					continue;
				}

				if( portion.ToUnit == MeasurementUnit.Calories ) {

					// Legacy portion: FromQty of FromUnit give ToQty calories.
					float calories = nutrients[Nutrient.Calories];

					if( calories > 0 && MeasurementUnit.AreEquivalent( qtyUnit, portion.FromUnit ) ) {

						// This needs the food's calories above 0, otherwise the portion is passed
						// over. With a portion of 1 cup giving 200 calories, a food of 100 g with
						// 400 calories, and all cups in one unit so the factors cancel, 2 cups
						// give 400 kcal, and 400 / 400 * 100 = 100 g.
						float kcal = qty * qtyUnit.Factor / portion.FromUnit.Factor * portion.ToQty / portion.FromQty;
						return kcal / calories * quantity;
					}

				} else if( MeasurementUnit.AreEquivalent( qtyUnit, portion.FromUnit ) && MeasurementUnit.AreEquivalent( portion.ToUnit, unit ) ) {

					// Forward use: qty in the portion's From unit scales by ToQty / FromQty into
					// its To unit, then into the food's unit. A portion of 1 slice = 30 g turns 3
					// slices into 90 g.
					float to = qty * qtyUnit.Factor / portion.FromUnit.Factor * portion.ToQty / portion.FromQty;
					return to * portion.ToUnit.Factor / unit.Factor;

				} else if( MeasurementUnit.AreEquivalent( qtyUnit, portion.ToUnit ) && MeasurementUnit.AreEquivalent( portion.FromUnit, unit ) ) {

					// The same portion used backwards, from its To unit to its From unit: with 1
					// slice = 30 g and a food measured in slices, 60 g becomes 2 slices.
					float from = qty * qtyUnit.Factor / portion.ToUnit.Factor * portion.FromQty / portion.ToQty;
					return from * portion.FromUnit.Factor / unit.Factor;
				}
			}

			// -1 tells ComputeNutrients that no conversion exists.
			return -1;
		}

		//-----------------------------------------------------------------
		// The units a quantity of this food can be given in: its own unit, the units of its
		// portions, and the units equivalent to those.
		public ArrayList GetUnits()
		{
			ArrayList units = new ArrayList();

			// The food's own unit goes in first, so it heads the list.
			AddUnit( units, unit );

			foreach( Portion portion in portions ) {

				AddUnit( units, portion.FromUnit );

				// A calorie portion's To side is not a quantity of the food, so only its From unit
				// is offered.
				if( portion.ToUnit != MeasurementUnit.Calories ) {

					AddUnit( units, portion.ToUnit );
				}
			}

			return units;
		}

		private static void AddUnit( ArrayList units, MeasurementUnit added )
		{
			if( added == null ) {

				return;
			}

			// Contains keeps each unit once even when several portions share it.
			if( !units.Contains( added ) ) {

				units.Add( added );
			}

			MeasurementUnit[] others = null;

			// A mass unit brings in the mass units, and a volume unit the volume units, since
			// ToFoodUnits converts between equivalent units by factor.
			if( MeasurementUnit.AreEquivalent( added, MeasurementUnit.Gram ) ) {

				others = MeasurementUnit.GetMassUnits();

			} else if( MeasurementUnit.AreEquivalent( added, MeasurementUnit.Milliliter ) ) {

				others = MeasurementUnit.GetVolumeUnits();
			}

			if( others != null ) {

				foreach( MeasurementUnit other in others ) {

					if( !units.Contains( other ) ) {

						units.Add( other );
					}
				}
			}
		}

		//-----------------------------------------------------------------
		public bool IsEquivalentTo( Food food )
		{
			//compare values
			if( foodId == food.foodId && name == food.name && quantity == food.quantity &&
					unit == food.unit && foodGroup == food.foodGroup && isHidden == food.isHidden && isFavorite == food.isFavorite &&
					source == food.source && nutrients.HasSameValues( food.nutrients ) ) {
					
					// Either both foods have no ingredient list, or both have lists with equal
					// content in the same order; a list against null is unequal.
					if( ( ingredients == null && food.Ingredients == null ) || ( ingredients != null && food.ingredients != null && ingredients.ContentEquals( food.ingredients ) ) ) {
						
						if( this.HasSamePortions( food ) == true ) {

							return true;							
						}
					}
			}
			
			return false;
		}

		//-----------------------------------------------------------------
		private bool HasSamePortions( Food food )
		{
			// Portions are compared by position with Portion.Matches, so the same portions in
			// another order are unequal.
			if( portions.Count != food.Portions.Count ) {

				return false;

			} else {

				for( int i=0; i<portions.Count; i++ ) {
					
					Portion mine = (Portion) portions[i];
					Portion theirs = (Portion) food.portions[i];

					if( !mine.Matches( theirs ) ) {

						return false;
					}
				}
				
				return true;
			}
		}

		public override string ToString()
		{
			// For example, id 7 named Apple prints as "Food: 7 Apple".
			return "Food: " + foodId + " " + name;
		}

	}//end of class food
}
