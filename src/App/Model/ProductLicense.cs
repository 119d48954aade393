/*
 * Holds the registration state in memory in one lazily created instance and decides whether the
 * trial is still running.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace App.Model
{
	public class ProductLicense
	{
		private bool registered;

        private static ProductLicense instance = null;
        private ProductLicense()
		{
		}

        public static ProductLicense Instance
        {
            get
            {
                if (instance == null) instance = new ProductLicense();
                return instance;
            }
        }
        public bool IsRegistered
        {
            get
            {
                return registered;
            }
        }
        
		public bool IsTrialActive
		{
			get
			{
				// Positive while InstanceIndex is below ReuseLimit. With a limit of 30, index 29
				// gives 1 and the trial stays active; index 30 gives 0, and only registration
				// keeps the result true.
				int value = AppHost.ReuseLimit - AppHost.InstanceIndex;
				return (value > 0 || Instance.IsRegistered);
			}
		}
		/// <summary>
		/// Sets registered only when the key, trimmed and upper-cased, equals the key generated for
		/// the name. A mismatch leaves the flag as it was, and any exception, such as one from a
		/// null key, is printed and swallowed.
		/// </summary>
		public void Register(string name, string key)
		{
			try
			{
				if (AppHost.GenerateActivationKey(name) == key.Trim().ToUpper()) registered = true;
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}

		/// <summary>
		/// Returns the 20-byte SHA-1 of the trimmed, upper-cased name encoded as UTF-16
		/// little-endian, so letter case and surrounding spaces do not change the result.
		/// </summary>
		public byte[] HashName(string name)
		{
			string naked = name.Trim().ToUpper();

			UnicodeEncoding encoding = new UnicodeEncoding();

			byte[] data = encoding.GetBytes(naked);
	
			SHA1Managed hash = new SHA1Managed();

			return hash.ComputeHash(data);
		}
	}

}
