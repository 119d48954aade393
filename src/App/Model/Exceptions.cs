/*
 * Declares two model exceptions: DataFormatException carries a message, EmptyLogException carries
 * none.
 */
using System;



using System.Windows.Forms;



namespace App.Model
{

	public class DataFormatException: Exception {
		public DataFormatException(string msg) : base (msg) {}
	}


	public class EmptyLogException: Exception {
		public EmptyLogException() {}
	}
}
