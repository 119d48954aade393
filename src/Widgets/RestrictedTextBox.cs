/*
 * A text box that can limit typed characters to AllowedChars and can claim extra keys as input
 * keys.
 */
using System;
using System.Windows.Forms;

namespace Widgets
{
	public class RestrictedTextBox : TextBox
	{
		private string allowedChars = "";

		private bool allowAll = false;

		private Keys[] passThroughKeys;

		public string AllowedChars
		{
			get
			{
				return this.allowedChars;
			}
			set
			{
				this.allowedChars = value;
			}
		}

		public bool AllowAll
		{
			get
			{
				return this.allowAll;
			}
			set
			{
				this.allowAll = value;
			}
		}

		public Keys[] PassThroughKeys
		{
			get
			{
				return this.passThroughKeys;
			}
			set
			{
				this.passThroughKeys = value;
			}
		}

		/// <summary>
		/// An empty AllowedChars allows every character; otherwise characters outside it are marked
		/// handled and not inserted, with backspace always allowed. A null AllowedChars leaves only
		/// backspace.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (this.allowedChars != "")
			{
				string accepted = this.allowedChars + "\b";
				if (accepted.IndexOf(e.KeyChar) == -1)
				{
					e.Handled = true;
				}
			}
			base.OnKeyPress(e);
		}

		/// <summary>
		/// AllowAll claims every key. Otherwise a key matches a PassThroughKeys entry only if its
		/// modifiers match too, because keyData includes them.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			bool result;
			if (this.allowAll)
			{
				result = true;
			}
			else
			{
				if (this.passThroughKeys != null)
				{
					Keys[] passKeys = this.passThroughKeys;
					int i = 0;
					while (i < passKeys.Length)
					{
						Keys keys = passKeys[i];
						if (keyData == keys)
						{
							return true;
						}
						i++;
					}
				}
				result = base.IsInputKey(keyData);
			}
			return result;
		}
	}
}
