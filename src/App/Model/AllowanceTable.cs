/*
 * Loads a table of text values keyed by integer id from the RDAs.dat resource once, on first
 * access to Instance, and answers lookups from it afterwards.
 */
using System;
using System.Collections;
using System.IO;

namespace App.Model
{
	/// <summary>
	/// Summary description for RdaTable.
	/// </summary>
	public class AllowanceTable
	{
		private Hashtable values;
		
		private static AllowanceTable instance = null;
		public static AllowanceTable Instance
		{
			get
			{
				if (instance == null) instance = new AllowanceTable();
				return instance;
			}
		}

		/// <summary>
		/// Removing CR first lets both CRLF and LF files parse. Each line containing '=' is split
		/// on '=': the left part must parse as an int, and the trimmed text between the first '='
		/// and any second '=' is stored. Lines without '=' are skipped, and a repeated id makes
		/// Hashtable.Add throw.
		/// </summary>
		private AllowanceTable()
		{
			values = new Hashtable();

			Stream stream = AppHost.OpenResourceStream("RDAs.dat");

			StreamReader read = new StreamReader(stream);
			string data = read.ReadToEnd();
			read.Close();
			stream.Close();

			// remove CR
			data = data.Replace("\r", "");

			// split to individual lines
			string[] lines = data.Split('\n');

			for (int i = 0; i < lines.Length; i++)
				if (lines[i].IndexOf("=") != -1) 
				{
					string[] pair = lines[i].Split('=');

					values.Add(int.Parse(pair[0]), pair[1].Trim());

					Console.WriteLine(int.Parse(pair[0]) + "," + pair[1]);
				}
		}
	
		public string GetValue(int id)
		{
			// Returns null for an id the file did not list.
			return (string)values[id];
		}
	}
}
