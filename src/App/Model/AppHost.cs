/*
 * Holds the application's shared state and services in static members. A static constructor loads
 * resources, settings and registration from XML files, then bumps a launch counter in isolated
 * storage. It then creates the journal, undo history, search worker, view list and main form, in
 * that order. Editing code calls the On... raisers, which pass the change to subscribers, fire a
 * combined ...Changed event for line edits and mark the open document dirty. Food and exercise
 * updates also walk every user's diary entries to recompute affected lines, and a food update
 * cascades to composite foods that use it as an ingredient.
 */
namespace App.Model {
	using System;
	using System.IO;
	using System.Drawing;
	using System.Text;
	using System.Xml;
	using System.Drawing.Drawing2D;
	using System.Resources;
	using System.Windows.Forms;
	using System.Security.Cryptography;
	using System.Reflection;
	using System.Collections;
	using Core;
	using Controls;
	using App.Commands;
	using DietOrganizer.Shell;

	public partial class AppHost {
		/// <summary>
		/// Used as the folder name under the local application data folder, where SaveConfig writes
		/// the settings and LoadConfig looks first.
		/// </summary>
		public const string AppName = "DietOrganizer";
		public const string AppVersion = "1.3";
		public const string WebsiteUrl = "www.nutritionplanner.example";
		public const string CopyrightNotice = "Copyright © 2004 TelteNor. All Rights Reserved.";
		public const string Disclaimer = "The tools and information in DietOrganizer are intended as an aid to dieting, and do not offer medical advice. This software is not intended for women who are pregnant or breast-feeding, or for any person under the age of 18.";
		public const int StartValue = 10;
		/// <summary>
		/// Name of the isolated storage file holding the launch counter, read by LoadLaunchCount
		/// and rewritten by SaveLaunchCount.
		/// </summary>
		public const string IndexFileName = "index.dat";
		public const string DataFolderName = "DietData";
		/// <summary>
		/// Looked up first under LocalApplicationData\AppName and then in Application.StartupPath,
		/// but SaveConfig writes only the first location. Once a save has happened, the copy beside
		/// the executable is no longer read.
		/// </summary>
		public const string ConfigFileName = "config.cfg";
		/// <summary>
		/// Unlike the config file, the registration file is read from and written to
		/// Application.StartupPath only.
		/// </summary>
		public const string RegistrationFileName = "registration.cfg";
		public static int ReuseLimit = 10;
		/// <summary>
		/// Set first in the static constructor; GetString reads from it.
		/// </summary>
		private static ResourceManager resources = null;
		/// <summary>
		/// Launch counter loaded by LoadLaunchCount at start; SaveLaunchCount persists whatever
		/// value it holds when called.
		/// </summary>
		private static int instanceIndex = 0;
		private static MainForm mainForm;
		private static Configuration config;
		private static RegistrationData registration;
		private static RecentFiles recentFiles;
		private static Journal journal;
		/// <summary>
		/// CurrentDocument returns this field unless useTemporaryDocument is set, in which case it
		/// returns temporaryDocument instead. MarkDirty, ConfirmSaveChanges and the line-update
		/// walks read this field directly rather than going through the property.
		/// </summary>
		private static Document document;
		private static bool useTemporaryDocument = false;
		private static Document temporaryDocument = null;
		private static SearchWorker searchWorker;
		/// <summary>
		/// Cleared every time CurrentDocument is assigned, so undo never crosses documents.
		/// </summary>
		private static CommandHistory commandStack;
		/// <summary>
		/// Untyped list; GetStatusBar casts every item to IStatusBarProvider, so anything added
		/// here must implement that interface.
		/// </summary>
		private static ArrayList views;
		/// <summary>
		/// Created and loaded on first read of ReportTemplate, then reused.
		/// </summary>
		private static SectionFileReader reportTemplate = null;
		/// <summary>
		/// Backing delegates for the events below. Each stays null until a handler subscribes,
		/// which is why every raiser tests for null before invoking.
		/// </summary>
		private static RefreshHandler viewHiding;
		private static RefreshHandler viewShowing;
		private static RefreshHandler cleared;
		private static RefreshHandler reloaded;
		private static PropertyChangedHandler settingChanged;
		private static StateChangedHandler stateChanged;
		private static FoodChangedHandler foodAdded;
		private static FoodSelectedHandler foodRemoved;
		private static FoodRemovedHandler foodUpdated;
		private static ExerciseAddedHandler exerciseAdded;
		private static ExerciseRemovedHandler exerciseRemoved;
		private static ExerciseSelectedHandler exerciseUpdated;
		private static UserSelectedHandler userAdded;
		private static UserUpdatedHandler userRemoved;
		private static UserRemovedHandler userUpdated;
		private static EntryAddedHandler entryAdding;
		private static EntryUpdatedHandler entryAdded;
		private static EntryRemovedHandler entryUpdated;
		private static EntryListAddedHandler foodLinesAdded;
		private static EntryListRemovedHandler foodLinesRemoved;
		private static EntryListMovedHandler foodLinesMoved;
		private static FoodLineAddedHandler foodLineChanged;
		private static EntryClearedHandler foodLinesChanged;
		private static EntryItemAddedHandler exerciseLinesAdded;
		private static EntryItemRemovedHandler exerciseLinesRemoved;
		private static EntryItemMovedHandler exerciseLinesMoved;
		private static ExerciseLineRemovedHandler exerciseLineChanged;
		private static EntryCompletedHandler exerciseLinesChanged;
		private static MeasurementChangedHandler measurementChanged;
		private static EntrySavedHandler notesChanged;
		private static RefreshHandler refreshing;
		private static RefreshHandler refreshed;
		private static FoodListAddedHandler ingredientLinesAdded;
		private static FoodListRemovedHandler ingredientLinesRemoved;
		private static FoodListMovedHandler ingredientLinesMoved;
		private static FoodIngredientAddedHandler ingredientLineChanged;

		/// <summary>
		/// Every add and remove accessor here is marked Synchronized, which for static members
		/// takes a lock on the AppHost type. Subscriptions made from different threads at once
		/// therefore do not overwrite each other's handler lists.
		/// </summary>
		public static event RefreshHandler ViewHiding {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { viewHiding += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { viewHiding -= value; }
		}
		public static event RefreshHandler ViewShowing {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { viewShowing += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { viewShowing -= value; }
		}
		public static event RefreshHandler Cleared {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { cleared += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { cleared -= value; }
		}
		public static event RefreshHandler Reloaded {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { reloaded += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { reloaded -= value; }
		}
		/// <summary>
		/// Triggered whenever the user preferences are changed.
		/// </summary>
		public static event PropertyChangedHandler SettingChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { settingChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { settingChanged -= value; }
		}
		public static event StateChangedHandler StateChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { stateChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { stateChanged -= value; }
		}
		/// <summary>
		/// Called when a new food is added.
		/// </summary>
		public static event FoodChangedHandler FoodAdded {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { foodAdded += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { foodAdded -= value; }
		}
		public static event FoodSelectedHandler FoodRemoved {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { foodRemoved += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { foodRemoved -= value; }
		}
		/// <summary>
		/// Called when food details are changed.
		/// </summary>
		public static event FoodRemovedHandler FoodUpdated {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { foodUpdated += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { foodUpdated -= value; }
		}
		/// <summary>
		/// Called when a new exercise is added.
		/// </summary>
		public static event ExerciseAddedHandler ExerciseAdded {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { exerciseAdded += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { exerciseAdded -= value; }
		}
		public static event ExerciseRemovedHandler ExerciseRemoved {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { exerciseRemoved += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { exerciseRemoved -= value; }
		}
		/// <summary>
		/// Called when exercise details are changed.
		/// </summary>
		public static event ExerciseSelectedHandler ExerciseUpdated {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { exerciseUpdated += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { exerciseUpdated -= value; }
		}
		/// <summary>
		/// Called when a new user is added.
		/// </summary>
		public static event UserSelectedHandler UserAdded {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { userAdded += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { userAdded -= value; }
		}
		public static event UserUpdatedHandler UserRemoved {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { userRemoved += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { userRemoved -= value; }
		}
		/// <summary>
		/// Called when user details, goals etc. are changed.
		/// </summary>
		public static event UserRemovedHandler UserUpdated {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { userUpdated += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { userUpdated -= value; }
		}
		/// <summary>
		/// Called when a new diary entry is added.
		/// </summary>
		public static event EntryAddedHandler EntryAdding {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { entryAdding += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { entryAdding -= value; }
		}
		public static event EntryUpdatedHandler EntryAdded {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { entryAdded += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { entryAdded -= value; }
		}
		/// <summary>
		/// Called when diary entry details are changed.
		/// </summary>
		public static event EntryRemovedHandler EntryUpdated {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { entryUpdated += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { entryUpdated -= value; }
		}
		/// <summary>
		/// Called when a food line is added to a diary entry.
		/// </summary>
		public static event EntryListAddedHandler FoodLinesAdded {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { foodLinesAdded += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { foodLinesAdded -= value; }
		}
		public static event EntryListRemovedHandler FoodLinesRemoved {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { foodLinesRemoved += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { foodLinesRemoved -= value; }
		}
		/// <summary>
		/// Called when food lines are moved up or down within a diary entry.
		/// </summary>
		public static event EntryListMovedHandler FoodLinesMoved {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { foodLinesMoved += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { foodLinesMoved -= value; }
		}
		/// <summary>
		/// Called when a food line is changed in a diary entry.
		/// </summary>
		public static event FoodLineAddedHandler FoodLineChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { foodLineChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { foodLineChanged -= value; }
		}
		public static event EntryClearedHandler FoodLinesChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { foodLinesChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { foodLinesChanged -= value; }
		}
		/// <summary>
		/// Called when an exercise line is added to a diary entry.
		/// </summary>
		public static event EntryItemAddedHandler ExerciseLinesAdded {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { exerciseLinesAdded += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { exerciseLinesAdded -= value; }
		}
		public static event EntryItemRemovedHandler ExerciseLinesRemoved {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { exerciseLinesRemoved += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { exerciseLinesRemoved -= value; }
		}
		/// <summary>
		/// Called when exercise lines are moved up or down within a diary entry.
		/// </summary>
		public static event EntryItemMovedHandler ExerciseLinesMoved {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { exerciseLinesMoved += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { exerciseLinesMoved -= value; }
		}
		/// <summary>
		/// Called when an exercise line is changed in a diary entry.
		/// </summary>
		public static event ExerciseLineRemovedHandler ExerciseLineChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { exerciseLineChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { exerciseLineChanged -= value; }
		}
		public static event EntryCompletedHandler ExerciseLinesChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { exerciseLinesChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { exerciseLinesChanged -= value; }
		}
		public static event MeasurementChangedHandler MeasurementChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { measurementChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { measurementChanged -= value; }
		}
		public static event EntrySavedHandler NotesChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { notesChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { notesChanged -= value; }
		}
		public static event RefreshHandler Refreshing {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { refreshing += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { refreshing -= value; }
		}
		/// <summary>
		/// Called when we want the view to update itself.
		/// </summary>
		public static event RefreshHandler Refreshed {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { refreshed += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { refreshed -= value; }
		}
		public static event FoodListAddedHandler IngredientLinesAdded {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { ingredientLinesAdded += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { ingredientLinesAdded -= value; }
		}
		public static event FoodListRemovedHandler IngredientLinesRemoved {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { ingredientLinesRemoved += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { ingredientLinesRemoved -= value; }
		}
		/// <summary>
		/// Called when food lines are moved up or down.
		/// </summary>
		public static event FoodListMovedHandler IngredientLinesMoved {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { ingredientLinesMoved += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { ingredientLinesMoved -= value; }
		}
		/// <summary>
		/// Called when a food line is changed.
		/// </summary>
		public static event FoodIngredientAddedHandler IngredientLineChanged {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { ingredientLineChanged += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { ingredientLineChanged -= value; }
		}

		/// <summary>
		/// Runs once, before AppHost is first used. All steps share one try block. An exception at
		/// any step is written to the console, and every later step is skipped, leaving its field
		/// null.
		/// </summary>
		static AppHost() {
			try {
				// Strings are fetched lazily from this manager by GetString, under the base name
				// given here.
				resources = new ResourceManager("DietDiary.App", Assembly.GetExecutingAssembly());
				registration = new RegistrationData();
				config = new Configuration();
				// The configuration must be loaded before the registration fallback below, because
				// that fallback reads Setting58 and Setting59 from it.
				LoadConfig();
				LoadRegistration();
				// When the loaded registration name is empty, the name and key stored in the
				// settings are copied into it and saved to the registration file. Later starts
				// then read them from that file. An exception from SaveRegistration stops the rest
				// of this constructor.
				if (registration.Name == "") {
					string n = config.GetString(Setting.Setting58);
					string o = config.GetString(Setting.Setting59);
					// The copy happens only when the stored name is non-empty; the key is copied
					// as found, whatever its value.
					if (n != "") {
						registration.Name = n;
						registration.Key = o;
						SaveRegistration();
					}
				}
				// The stored registration is checked here, so a registered copy is known at start.
				ProductLicense.Instance.Register(registration.Name, registration.Key);
				// Everything below does not depend on the registration outcome; the launch counter
				// is loaded and immediately written back before the main form exists.
				recentFiles = new RecentFiles();
				LoadLaunchCount();
				journal = new Journal();
				commandStack = new CommandHistory();
				// Views register while the main form builds them, so the list exists first.
				searchWorker = new SearchWorker();
				views = new ArrayList();
				mainForm = new MainForm();
			}
			catch (Exception e) {
				Console.WriteLine(e);
			}
		}

		/// <summary>
		/// Gets the list of views that register with the application.
		/// </summary>
		/// <value></value>
		public static ArrayList Views {
			get { return views; }
		}

		/// <summary>
		/// Gets the SplitScreen form that contains the views.
		/// </summary>
		/// <value></value>
		public static MainForm MainWindow {
			get { return mainForm; }
		}

		/// <summary>
		/// Gets or sets the open document.
		/// </summary>
		/// <value></value>
		public static Document CurrentDocument {
			// Only the getter honours the temporary-document flag; while the flag is set, callers
			// see temporaryDocument rather than the field the setter writes.
			get { return (useTemporaryDocument) ? temporaryDocument : document; }
			set {
				// A new, opened or closed document starts with an empty undo history, and the
				// views are told to reload.
				document = value;
				// commandStack is null only if the static constructor stopped before creating it.
				if (commandStack != null)
					commandStack.Clear();
				// Reloaded subscribers run after the undo history has been cleared, so they see
				// the new document with an empty history.
				OnReloaded();
			}
		}

		/// <summary>
		/// Gets the global DietOrganizer preferences object.
		/// </summary>
		/// <value></value>
		public static Configuration Config {
			get { return config; }
		}

		/// <summary>
		/// Gets an object holding the user's registration details.
		/// </summary>
		/// <value></value>
		public static RegistrationData Registration {
			get { return registration; }
		}

		/// <summary>
		/// Gets the list of recently used files.
		/// </summary>
		/// <value></value>
		public static RecentFiles RecentFileList {
			get { return recentFiles; }
		}

		/// <summary>
		/// Gets or sets the index of this instance.
		/// </summary>
		/// <value></value>
		public static int InstanceIndex {
			get { return instanceIndex; }
			// Changing the value here does not persist it; SaveLaunchCount must be called to write
			// it back.
			set { instanceIndex = value; }
		}

		/// <summary>
		/// Gets the shared journal.
		/// </summary>
		/// <value></value>
		public static Journal SharedJournal {
			get { return journal; }
		}

		/// <summary>
		/// Gets the shared search worker.
		/// </summary>
		/// <value></value>
		public static SearchWorker Searcher {
			get { return searchWorker; }
		}

		/// <summary>
		/// The parameterless raisers such as this one only forward to subscribers; unlike the
		/// data-change raisers, they do not mark the document dirty.
		/// </summary>
		public static void OnViewHiding() {
			if (viewHiding != null)
				viewHiding();
		}

		public static void OnViewShowing() {
			if (viewShowing != null)
				viewShowing();
		}

		/// <summary>
		/// Sender and state are passed through untouched, and no dirty marking happens, so state
		/// changes alone never prompt a save.
		/// </summary>
		public static void OnStateChanged(object sender, object state) {
			if (stateChanged != null)
				stateChanged(sender, state);
		}

		/// <summary>
		/// Raised when preferences change.
		/// </summary>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		public static void OnSettingChanged(Setting p, object oldValue, object newValue) {
			// A preference change is not a document change, so no MarkDirty call follows.
			if (settingChanged != null)
				settingChanged(p, oldValue, newValue);
		}

		public static void OnCleared() {
			if (cleared != null)
				cleared();
		}

		/// <summary>
		/// Raised when a food is added.
		/// </summary>
		/// <param name="food"></param>
		public static void OnFoodAdded(Food food) {
			// Subscribers run before the document is marked dirty. MarkDirty dereferences the
			// document field, so this and every other raiser that calls it require a document to
			// be assigned.
			if (foodAdded != null)
				foodAdded(food);
			MarkDirty();
		}

		public static void OnFoodRemoved(Food food) {
			if (foodRemoved != null)
				foodRemoved(food);
			MarkDirty();
		}

		/// <summary>
		/// Raised when food details are changed.
		/// </summary>
		/// <param name="food"></param>
		public static void OnFoodUpdated(Food food, Hashtable unitRenames) {
			// Order matters: direct subscribers see the food first. Then every diary line and
			// ingredient line that uses it is recomputed, which may raise this event again for
			// composite foods. The document is marked dirty last.
			if (foodUpdated != null)
				foodUpdated(food);
			// unitRenames is only applied here, for the food that was edited; the cascaded calls
			// pass null, so containing foods keep their line units.
			UpdateFoodLines(food, unitRenames);
			MarkDirty();
		}

		/// <summary>
		/// Raised when an exercise is added.
		/// </summary>
		/// <param name="exercise"></param>
		public static void OnExerciseAdded(Exercise exercise) {
			if (exerciseAdded != null)
				exerciseAdded(exercise);
			MarkDirty();
		}

		public static void OnExerciseRemoved(Exercise exercise) {
			if (exerciseRemoved != null)
				exerciseRemoved(exercise);
			MarkDirty();
		}

		/// <summary>
		/// Raised when exercise details are changed.
		/// </summary>
		/// <param name="exercise"></param>
		public static void OnExerciseUpdated(Exercise exercise) {
			if (exerciseUpdated != null)
				exerciseUpdated(exercise);
			// Recomputes every diary exercise line that uses this exercise after subscribers have
			// seen the change, raising ExerciseLineChanged for each.
			UpdateExerciseLines(exercise);
			MarkDirty();
		}

		/// <summary>
		/// Raised when a new user is added.
		/// </summary>
		/// <param name="user"></param>
		public static void OnUserAdded(UserProfile user) {
			if (userAdded != null)
				userAdded(user);
			MarkDirty();
		}

		public static void OnUserRemoved(UserProfile user) {
			if (userRemoved != null)
				userRemoved(user);
			MarkDirty();
		}

		/// <summary>
		/// Raised when user's goals (etc.) or details are changed.
		/// </summary>
		/// <param name="user"></param>
		public static void OnUserUpdated(UserProfile user) {
			if (userUpdated != null)
				userUpdated(user);
			MarkDirty();
		}

		public static void OnRefreshing() {
			if (refreshing != null)
				refreshing();
		}

		/// <summary>
		/// Occurs when we request that the view update itself.
		/// </summary>
		public static void OnRefreshed() {
			if (refreshed != null)
				refreshed();
		}

		/// <summary>
		/// Raised when a diary entry is added.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="entry"></param>
		public static void OnEntryAdding(UserProfile user, DayEntry entry) {
			// Both EntryAdding and EntryAdded mark the document dirty, so a caller that raises
			// both marks it twice, which has no further effect.
			if (entryAdding != null)
				entryAdding(user, entry);
			MarkDirty();
		}

		public static void OnEntryAdded(UserProfile user, DayEntry entry) {
			if (entryAdded != null)
				entryAdded(user, entry);
			MarkDirty();
		}

		/// <summary>
		/// Raised when diary entry details are updated.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="entry"></param>
		public static void OnEntryUpdated(UserProfile user, DayEntry entry) {
			if (entryUpdated != null)
				entryUpdated(user, entry);
			MarkDirty();
		}

		/// <summary>
		/// Raised when a food line is added to the specified diary entry.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="entry"></param>
		/// <param name="list"></param>
		public static void OnFoodLinesAdded(UserProfile user, DayEntry entry, ItemList list) {
			// Line raisers follow one pattern: the specific event with its details, then the
			// combined FoodLinesChanged for the same user and entry, then MarkDirty. For example,
			// adding lines fires FoodLinesAdded, then FoodLinesChanged.
			if (foodLinesAdded != null)
				foodLinesAdded(user, entry, list);
			if (foodLinesChanged != null) foodLinesChanged(user, entry);
			MarkDirty();
		}

		public static void OnFoodLinesRemoved(UserProfile user, DayEntry entry, ItemList list) {
			if (foodLinesRemoved != null)
				foodLinesRemoved(user, entry, list);
			if (foodLinesChanged != null) foodLinesChanged(user, entry);
			MarkDirty();
		}

		/// <summary>
		/// Raised when a food line is shifted up or down in the specified diary entry.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="entry"></param>
		/// <param name="list"></param>
		/// <param name="up"></param>
		public static void OnFoodLinesMoved(UserProfile user, DayEntry entry, ItemList list, bool up) {
			// The up flag is passed through untouched for subscribers to know the move direction;
			// the combined event does not carry it.
			if (foodLinesMoved != null)
				foodLinesMoved(user, entry, list, up);
			if (foodLinesChanged != null) foodLinesChanged(user, entry);
			MarkDirty();
		}

		/// <summary>
		/// Raised when a foodline within the specified diary entry changes.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="entry"></param>
		/// <param name="line"></param>
		public static void OnFoodLineChanged(UserProfile user, DayEntry entry, FoodLine line) {
			// UpdateFoodLines calls this once per matching line. An entry with two lines using the
			// edited food therefore fires FoodLineChanged and FoodLinesChanged twice each.
			if (foodLineChanged != null)
				foodLineChanged(user, entry, line);
			if (foodLinesChanged != null) foodLinesChanged(user, entry);
			MarkDirty();
		}

		/// <summary>
		/// Raised when an exercise line is added to the specified diary entry.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="entry"></param>
		/// <param name="list"></param>
		public static void OnExerciseLinesAdded(UserProfile user, DayEntry entry, ExerciseLinePositions list) {
			if (exerciseLinesAdded != null)
				exerciseLinesAdded(user, entry, list);
			if (exerciseLinesChanged != null) exerciseLinesChanged(user, entry);
			MarkDirty();
		}

		public static void OnExerciseLinesRemoved(UserProfile user, DayEntry entry, ExerciseLinePositions list) {
			if (exerciseLinesRemoved != null)
				exerciseLinesRemoved(user, entry, list);
			if (exerciseLinesChanged != null) exerciseLinesChanged(user, entry);
			MarkDirty();
		}

		/// <summary>
		/// Raised when an exercise line is moved up or down within the specified diary entry.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="entry"></param>
		/// <param name="list"></param>
		/// <param name="up"></param>
		public static void OnExerciseLinesMoved(UserProfile user, DayEntry entry, ExerciseLinePositions list, bool up) {
			if (exerciseLinesMoved != null)
				exerciseLinesMoved(user, entry, list, up);
			if (exerciseLinesChanged != null) exerciseLinesChanged(user, entry);
			MarkDirty();
		}

		/// <summary>
		/// Raised when an exercise line within the specified diary entry changes.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="entry"></param>
		/// <param name="line"></param>
		public static void OnExerciseLineChanged(UserProfile user, DayEntry entry, ExerciseLine line) {
			// Also raised by both UpdateExerciseLines overloads once per recomputed line, each
			// time followed by ExerciseLinesChanged.
			if (exerciseLineChanged != null) 
				exerciseLineChanged(user, entry, line);
			if (exerciseLinesChanged != null) exerciseLinesChanged(user, entry);
			MarkDirty();
		}

		/// <summary>
		/// Notes changes have no combined event; subscribers get the user and entry only.
		/// </summary>
		public static void OnNotesChanged(UserProfile user, DayEntry entry) {
			if (notesChanged != null)
				notesChanged(user, entry);
			MarkDirty();
		}

		/// <summary>
		/// Ingredient raisers neither mark the document dirty nor fire a combined event, unlike the
		/// diary-line raisers.
		/// </summary>
		public static void OnIngredientLinesAdded(Food food, ItemList list) {
			if (ingredientLinesAdded != null)
				ingredientLinesAdded(food, list);
		}

		public static void OnIngredientLinesRemoved(Food food, ItemList list) {
			if (ingredientLinesRemoved != null)
				ingredientLinesRemoved(food, list);
		}

		/// <summary>
		/// Raised when a food line is moved up or down in the source food.
		/// </summary>
		/// <param name="food"></param>
		/// <param name="list"></param>
		public static void OnIngredientLinesMoved(Food food, ItemList list, bool up) {
			if (ingredientLinesMoved != null)
				ingredientLinesMoved(food, list, up);
		}

		/// <summary>
		/// Raised when a food line is changed in the source food.
		/// </summary>
		/// <param name="food"></param>
		/// <param name="line"></param>
		public static void OnIngredientLineChanged(Food food, FoodLine line) {
			// UpdateFoodLines does not raise this event when it recomputes ingredient lines; it
			// raises FoodUpdated for the containing food instead.
			if (ingredientLineChanged != null)
				ingredientLineChanged(food, line);
		}

		/// <summary>
		/// Called by functions above to mark the document as dirty.
		/// </summary>
		private static void MarkDirty() {
			// Throws if no document has been set; see the note in OnFoodAdded.
			document.SetDirty(true);
		}

		/// <summary>
		/// Walks every user's entries and recomputes calories for each line whose Exercise is the
		/// updated one, using that user and the entry's date. For example, two matching lines in
		/// one entry give two ExerciseLineChanged raises but one RecordChanged call.
		/// </summary>
		private static void UpdateExerciseLines(Exercise updatedExercise) {
			foreach (UserProfile user in document.GetUsers())
				foreach (DayEntry entry in user.Entries) {
					// Tracks whether any line in this entry matched, so RecordChanged is called
					// once per affected entry rather than per line, and not at all for untouched
					// entries.
					bool changed = false;
					foreach (ExerciseLine line in entry.ExerciseLog) {
						if (line.Exercise == updatedExercise) {
							line.UpdateCalories(user, entry.Date);
							OnExerciseLineChanged(user, entry, line);
							changed = true;
						}
					}
					if (changed) 
						entry.RecordChanged();
				}
		}

		/// <summary>
		/// Recomputes every exercise line for one user in entries where CompareDates(entry.Date,
		/// date) is zero or more, and raises a change for each.
		/// </summary>
		private static void UpdateExerciseLines(UserProfile user, DateTime date) {
			foreach (DayEntry entry in user.Entries) 
				if (CommonHelpers.CompareDates(entry.Date, date) >= 0) {
					foreach (ExerciseLine line in entry.ExerciseLog) {
						line.UpdateCalories(user, entry.Date);
						OnExerciseLineChanged(user, entry, line);
					}
					// Unlike the overload above, RecordChanged runs for every entry in range, even
					// one with an empty exercise log.
					entry.RecordChanged();
				}
		}

		/// <summary>
		/// Two passes over the document. The first recomputes diary food lines that use the food,
		/// and the second recomputes ingredient lines of composite foods.
		/// </summary>
		private static void UpdateFoodLines(Food updatedFood, Hashtable unitRenames) {
			foreach (UserProfile user in document.GetUsers())
				foreach (DayEntry entry in user.Entries) {
					bool changed = false;
					foreach (FoodLine line in entry.FoodLines) {
						if (line.Food == updatedFood) {
							// unitRenames maps old units to new ones for the edited food. Without
							// it, lines keep their current unit and only nutrients are recomputed.
							if (unitRenames != null) {
								// A Hashtable returns null for an absent key, so a line whose unit
								// was not renamed keeps it. For example, a map holding only cup to
								// mug changes cup lines and leaves gram lines alone.
								MeasurementUnit myNewValue = (MeasurementUnit) unitRenames[line.Unit];
								if (myNewValue != null)
									line.Unit = myNewValue;
							}
							// Nutrients are recomputed after the unit swap, so the new unit is the
							// one used.
							line.UpdateNutrients();
							OnFoodLineChanged(user, entry, line);
							changed = true;
						}
					}
					if (changed)
						entry.RecordChanged();
				}
			// Second pass: foods that list the updated food as an ingredient.
			foreach (Food domain in document.GetFoods())
				if (domain.Ingredients != null) {
					bool changed = false;
					foreach (FoodLine line in domain.Ingredients) {
						if (line.Food == updatedFood) {
							if (unitRenames != null) {
								MeasurementUnit myNewValue = (MeasurementUnit) unitRenames[line.Unit];
								if (myNewValue != null)
									line.Unit = myNewValue;
							}
							// Ingredient lines raise no line event of their own here; the
							// containing food is reported as a whole below.
							line.UpdateNutrients();
							changed = true;
						}
					}
					if (changed) {
						// References are resolved before subscribers hear of the change.
						domain.ResolveReferences(document);
						// Recurses: the containing food is treated as updated, so foods that use
						// it are recomputed in turn. With A in B and B in C, editing A updates B's
						// line and raises FoodUpdated for B, which updates C's line and raises it
						// for C. Each level also marks the document dirty.
						OnFoodUpdated(domain, null);
					}
				}
		}

		/// <summary>
		/// Reads an embedded resource under the DietDiary.Graphics prefix. A missing name yields a
		/// null stream, the Icon constructor throws, the error is logged, and null is returned.
		/// </summary>
		public static System.Drawing.Icon LoadIcon(string iconName) {
			String resourceName = "DietDiary.Graphics." + iconName;
			Icon bm = null;
			Stream s = null;
			try {
				s = typeof(AppHost).Assembly.GetManifestResourceStream(resourceName);
	            bm = new Icon(s);
			}
	        catch (Exception e) {
				Console.WriteLine(e);
			}
			finally {
				// The resource stream is closed on both success and failure.
				if (s != null) 
					s.Close();
			}
			return bm;
		}

		/// <summary>
		/// ResourceManager.GetString returns null when no string has that name, so callers get null
		/// rather than an exception for a missing entry.
		/// </summary>
		public static string GetString(string name) {
			return AppHost.resources.GetString(name);
		}

		/// <summary>
		/// Uses the DietDiary.Resources prefix, not the graphics one. The returned stream is the
		/// caller's to close, and it is null when no resource has that name.
		/// </summary>
		public static System.IO.Stream OpenResourceStream(string fileName) {
			String resourceName = "DietDiary.Resources." + fileName;
			Stream s = null;
			try {
				s = typeof(AppHost).Assembly.GetManifestResourceStream(resourceName);
			}
	        catch (Exception e) {
				Console.WriteLine(e);
			}
			return s;
		}

		/// <summary>
		/// Reads the whole resource as text with StreamReader's default UTF-8 decoding. It returns
		/// null when the resource is missing or unreadable.
		/// </summary>
		public static string ReadResourceText(string fileName) {
			String resourceName = "DietDiary.Resources." + fileName;
			string data = null;
			Stream s = null;
			try {
				s = typeof(AppHost).Assembly.GetManifestResourceStream(resourceName);
				StreamReader sr = new StreamReader(s);
				data = sr.ReadToEnd();
				sr.Close();
			}
	        catch (Exception e) {
				Console.WriteLine(e);
			}
			finally {
				if (s != null) 
					s.Close();
			}
			return data;
		}

		/// <summary>
		/// A missing resource leaves the stream null, the Bitmap constructor throws, the error is
		/// logged, and null is returned.
		/// </summary>
		public static System.Drawing.Bitmap LoadBitmap(string bmName) {
			String resourceName = "DietDiary.Graphics." + bmName;
			Bitmap bm = null;
			Stream s = null;
			try {
				s = typeof(AppHost).Assembly.GetManifestResourceStream(resourceName);
				// A copy, so the bitmap no longer needs the stream closed below.
	            using (Bitmap loaded = new Bitmap(s))
					bm = new Bitmap(loaded);
			}
	        catch (Exception e) {
				Console.WriteLine(e);
			}
			finally {
				if (s != null) 
					s.Close();
			}
			return bm;
		}

		/// <summary>
		/// Returns false when the caller should abandon the close or switch, and true otherwise. It
		/// returns false on Cancel or a dismissed save dialog. It returns true on No or when there
		/// is nothing to save. On Yes, it returns SaveDocument's result.
		/// </summary>
		public static bool ConfirmSaveChanges() {
			// The current view is hidden before the dirty test, whenever a document is open.
			if (document != null)
				MainWindow.CurrentView.HideView();
			if (document != null && document.IsDirty()) {
				FileInfo fi = new FileInfo(document.GetFileName());
				DialogResult rc = MessageBox.Show(mainForm, "Save changes to " + fi.Name, "DietOrganizer", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				if ((rc == DialogResult.Cancel))
					return false;
				else if ((rc == DialogResult.Yes)) {
					// CurrentDocument is the same object as document unless the temporary flag is
					// set.
					if (AppHost.CurrentDocument.IsUntitled()) {
						SaveFileDialog dlg = new SaveFileDialog();
						dlg.Filter = "DietOrganizer files (*.dto)|*.dto;";
						dlg.CheckPathExists = true;
						dlg.FileName = AppHost.CurrentDocument.GetFileName();
						// Dismissing the dialog returns false, so an untitled document is never
						// silently discarded after the user chose Yes.
						if (dlg.ShowDialog() == DialogResult.OK) 
							return SaveDocument(dlg.FileName);
						return false;
					}
					return SaveDocument(document.GetFileName());
				}
				// Reached on No: the changes are dropped and the caller may proceed.
				return true;
			}
			return true;
		}

		/// <summary>
		/// Sets instanceIndex to one more than the stored value and writes it straight back. If the
		/// file is missing or its first line is not an integer, the counter restarts at 0.
		/// </summary>
		private static void LoadLaunchCount() {
			instanceIndex = 0;
			try {
	 			Stream s = new System.IO.IsolatedStorage.IsolatedStorageFileStream(AppHost.IndexFileName, FileMode.Open);
				StreamReader sr = new StreamReader(s);
				string str = sr.ReadLine();
				// Negative stored values are clamped before the increment. For example, "4" gives
				// 5, and "-3" gives 1.
				instanceIndex = Math.Max(0, int.Parse(str)) + 1;
				sr.Close();
				SaveLaunchCount();
			}
			catch (System.Exception) {
				// Can't read it - index file is irrecoverable...
				instanceIndex = 0;
				SaveLaunchCount();
			}
		}

		public static void SaveLaunchCount() {
			try {
	 			// OpenOrCreate writes from the start of the existing file without truncating it.
	 			// Exceptions are logged and swallowed, so a failed write does not stop startup.
	 			System.IO.IsolatedStorage.IsolatedStorageFileStream s = new System.IO.IsolatedStorage.IsolatedStorageFileStream(AppHost.IndexFileName, FileMode.OpenOrCreate);
				StreamWriter sw = new StreamWriter(s);
				sw.WriteLine(instanceIndex.ToString());
				sw.Close();
			}
			catch (Exception e) {
				Console.WriteLine(e.Message);
			}
		}

		/// <summary>
		/// Fills config from the first readable location and ignores everything but non-empty
		/// Configuration elements. If neither file opens, the exception is logged and config keeps
		/// whatever state its constructor gave it.
		/// </summary>
		private static void LoadConfig() {
			Stream s = null;
			try {
				XmlTextReader xmlIn = null;
				try {
					// Tried first; any failure to open falls through to the copy beside the
					// executable.
					s = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + AppHost.AppName + "\\" + AppHost.ConfigFileName, FileMode.Open);
				}
				catch (Exception) {
					s = null;
				}
				if (s == null) 
					s = new FileStream(Path.Combine(Application.StartupPath, AppHost.ConfigFileName), FileMode.Open, FileAccess.Read);
				if (s != null) {
					xmlIn = new XmlTextReader(s);
					// With no resolver, external DTDs or entities referenced by the file are not
					// fetched.
					xmlIn.XmlResolver = null;
					while (xmlIn.Read()) {
						if (xmlIn.NodeType == XmlNodeType.Element && !xmlIn.IsEmptyElement) {
							// IsInterned returns the pooled instance or null. The case literal is
							// itself interned, so a Configuration element matches, and other names
							// fall through.
							switch (string.IsInterned(xmlIn.Name)) {
								case "Configuration": 
									// The reader is handed over positioned on the element; how far
									// ReadXml advances it decides where the outer loop resumes.
									config.ReadXml(xmlIn); 
									break;
							}
						}
					}
					xmlIn.Close();
				}
			}
			catch (Exception e) {
				Console.WriteLine(e);
			}
			finally {
				// Also closes the file when malformed XML makes the reader throw.
				if (s != null)
					s.Close();
			}
		}

		/// <summary>
		/// Always writes to the local application data folder. Nothing here catches errors, so a
		/// failure reaches the caller, and in Shutdown that happens before Application.Exit.
		/// </summary>
		public static void SaveConfig() {
			// CreateDirectory does nothing when the folder already exists, so this is needed only
			// on first save.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + AppHost.AppName);
			// FileMode.Create truncates any existing file, so the whole configuration is rewritten
			// each time.
			FileStream s = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + AppHost.AppName + "\\" + AppHost.ConfigFileName, FileMode.Create);
			XmlTextWriter xmlOut = new XmlTextWriter(s, Encoding.UTF8);
			xmlOut.Formatting = System.Xml.Formatting.Indented;
			xmlOut.Indentation = 1;
			xmlOut.WriteStartDocument();
			xmlOut.WriteComment("DietOrganizer Config");
			config.WriteXml(xmlOut);
			xmlOut.WriteEndDocument();
			xmlOut.Flush();
			xmlOut.Close();
			s.Close();
		}

		/// <summary>
		/// Reads only the file in Application.StartupPath. If it is absent or unreadable, the error
		/// is logged and registration keeps the values from its constructor, which triggers the
		/// settings fallback in the static constructor.
		/// </summary>
		private static void LoadRegistration() {
			try {
				XmlTextReader xmlIn = null;
				Stream s = null;
				s = new FileStream(Application.StartupPath + "\\" + AppHost.RegistrationFileName, FileMode.Open, FileAccess.Read);
				if (s != null) {
					xmlIn = new XmlTextReader(s);
					xmlIn.XmlResolver = null;
					while (xmlIn.Read()) {
						if (xmlIn.NodeType == XmlNodeType.Element && !xmlIn.IsEmptyElement) {
							switch (string.IsInterned(xmlIn.Name)) {
								case "Registration": 
									registration.ReadXml(xmlIn); 
									break;
							}
						}
					}
					xmlIn.Close();
				}
			}
			catch (Exception e) {
				Console.WriteLine(e);
			}
		}

		public static void SaveRegistration() {
			// FileMode.Create replaces the previous file. Errors are not caught, so a folder that
			// cannot be written makes this throw to its caller.
			FileStream s = new FileStream(Application.StartupPath + "\\" + AppHost.RegistrationFileName, FileMode.Create);
			XmlTextWriter xmlOut = new XmlTextWriter(s, Encoding.UTF8);
			xmlOut.Formatting = System.Xml.Formatting.Indented;
			xmlOut.Indentation = 1;
			xmlOut.WriteStartDocument();
			xmlOut.WriteComment("DietOrganizer Registration Details");
			registration.WriteXml(xmlOut);
			xmlOut.WriteEndDocument();
			xmlOut.Close();
			s.Close();
		}

		/// <summary>
		/// Derives a ten-character key from text, ignoring case and surrounding whitespace, and
		/// gives the same key for the same input every time.
		/// </summary>
		public static string GenerateActivationKey(string s) {
			s = s.ToUpper().Trim();
			string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			string letters = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
			int[] list = new int[10];
			int i = 0;
			for (i=0; i<list.Length; i++) {
				// Seeds the ten accumulators with 0, 7, 14, and so on up to 63.
				list[i] = i * 7;
			}
			// len starts at the full trimmed length, including characters that are later skipped,
			// and grows by one per accumulator update.
			int len = s.Length;
			for (i=0; i<s.Length; i++) {
				char c = s[i];
				// Digits map to 1 to 10 and letters to 11 to 36. Characters outside that set give
				// IndexOf -1, hence 0, and are skipped without touching the accumulators.
				int val = chars.IndexOf(c) + 1;
				if (val != 0) {
					for (int j=0; j<list.Length; j++) {
						len++;
						// Example for input "A": val is 11 and len starts at 1. list[0] becomes
						// (0*11*2)%11111+1 = 1, and list[1] becomes (7*11*3)%11111+1 = 232.
						list[j] = ((((list[j]*val) * len) % 11111) + 1);
					}
				}
			}
			string ret = "";
			for (i=0; i<list.Length; i++) {
				// Each accumulator picks one character from the 32-character output alphabet by
				// remainder. Continuing the example, 1 picks '3', and 232 % 32 = 8 picks 'A'.
				ret += letters[list[i] % letters.Length];
			}
			return ret;
		}

		public static string ComputeSha1Hex(string str) {
			// UnicodeEncoding hashes the UTF-16 little-endian bytes of the string, so the result
			// differs from a SHA-1 taken over its UTF-8 bytes.
			UnicodeEncoding encoding = new UnicodeEncoding();
			byte[] buffer=encoding.GetBytes(str);
			SHA1Managed sha = new SHA1Managed();
			byte[] result=sha.ComputeHash(buffer);
			StringBuilder sb = new StringBuilder();
			foreach(byte b in result) {
				// Each of the 20 hash bytes becomes two uppercase hex digits, for example 0x0A
				// gives "0A", making a 40-character result.
				sb.Append(string.Format("{0:X2}", b));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns the first non-null status bar object offered by the views in registration order,
		/// or null when none offers one or the list is empty.
		/// </summary>
		public static object GetStatusBar() {
			object ret = null;
			// The typed foreach casts each item, so a registered view that does not implement
			// IStatusBarProvider throws here.
			foreach (IStatusBarProvider view in views) {
				ret = view.GetStatusBarObject();
				if (ret != null) 
					break;
			}
			return ret;
		}

		public static SectionFileReader ReportTemplate {
			get {
				// Loaded from ReportTemplate.html on first read only; later reads return the same
				// reader without reloading.
				if (reportTemplate == null) {
					reportTemplate = new SectionFileReader();
					reportTemplate.LoadFile("ReportTemplate.html");
				}
				return reportTemplate;
			}
		}

		public static void Shutdown() {
			// The configuration is saved before exit; if saving throws, Application.Exit is not
			// reached.
			AppHost.SaveConfig();
	 		Application.Exit();
		}
	}
}
