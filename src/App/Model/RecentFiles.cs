using System;
using System.Collections;
using System.IO;

namespace App.Model
{
	// =======================================================================
	// Recently used files 'Open/Save As' list for single file mode.
	//
	// Up to five full path names are kept in the settings.
	// =======================================================================
	public class RecentFiles
	{
		#region Fields

		private ArrayList files;
		private int maxFiles;

		#endregion

		public RecentFiles()
		{
			files = new ArrayList();
			maxFiles = 5;

			// The stored list is read from the settings here.
			String[] startupFileNames = AppHost.Config.GetStringArray( Setting.RecentFileNames );
			int i = 0;
			foreach (String str in startupFileNames)
			{
				// Settings holding more than five names are cut to the first five.
				if (i < maxFiles)
					files.Add( str );
				i++;
			}
		}

		#region History list

		public void AddFile( String filename )
		{
			// A repeated file moves to the top instead of appearing twice.
			if (files.Contains( filename ))
				files.Remove( filename );
			files.Insert( 0, filename );
			// Only one name is added per call, so trimming one entry keeps the list at most five.
			if (files.Count == maxFiles+1)
				files.RemoveAt( maxFiles );

			// And write them back out to the settings.
			String[] newNames = new String[ files.Count ];
			for (int i = 0; i < files.Count; i++)
				newNames[i] = (String)files[i];
			// Saved on every add, so the settings always match the list.
			AppHost.Config.SetStringArray( Setting.RecentFileNames, newNames );
		}

		// Returns list of full path filenames: c:\Applications\DietDiary\MyDiet.xml
		public ArrayList Files
		{
			get { return files; }
		}

		// Returns list of display filenames: <file name without extension>
		public ArrayList GetNamesWithoutExtension()
		{
			ArrayList retval = new ArrayList();
			foreach (String filename in files)
			{
				String shortPath = Path.GetFileNameWithoutExtension( filename );
				retval.Add( shortPath );
			}
			return retval;
		}

		#endregion
	}
}
