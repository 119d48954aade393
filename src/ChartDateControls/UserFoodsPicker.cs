/*
 * A user control for the user foods report: a checked list of every registered nutrient, up and
 * down buttons that reorder checked entries, and a refresh button that raises Changed. A nutrient
 * starts checked when it appears among the configured report columns after the first three. Unlike
 * the other filters, it has no date range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Core;
using App.Model;

namespace ChartDateControls
{
	public class UserFoodsPicker : System.Windows.Forms.UserControl
	{
		private EventHandler changed;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.CheckedListBox nutrientList;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.Button downButton;
		private System.Windows.Forms.Button upButton;
		private System.ComponentModel.IContainer components;

		public event EventHandler Changed
		{
			add{ this.changed += value; }
			remove{ this.changed -= value; }
		}
		public UserFoodsPicker()
		{
			this.InitializeComponent();

			this.InitializeList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Window initialization
		/// <summary>
		/// Builds the layout in code. The list is anchored on all sides so it grows with the
		/// control, while the up, down and refresh buttons stay pinned to the right edge. The
		/// button images come from this type's resource set.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserFoodsPicker));
			this.refreshButton = new System.Windows.Forms.Button();
			this.nutrientList = new System.Windows.Forms.CheckedListBox();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.downButton = new System.Windows.Forms.Button();
			this.upButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// refreshButton
			//
			this.refreshButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.refreshButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.refreshButton.Location = new System.Drawing.Point(577, 73);
			this.refreshButton.Name = "btnRefresh_";
			this.refreshButton.Size = new System.Drawing.Size(80, 24);
			this.refreshButton.TabIndex = 23;
			this.refreshButton.Text = "Refresh (F5)";
			this.refreshButton.Click += new System.EventHandler(this.OnRefreshClick);
			//
			// nutrientList
			//
			this.nutrientList.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right);
			this.nutrientList.CheckOnClick = true;
			this.nutrientList.Location = new System.Drawing.Point(8, 5);
			this.nutrientList.Name = "cmbData_";
			this.nutrientList.Size = new System.Drawing.Size(560, 94);
			this.nutrientList.TabIndex = 26;
			//
			// imageList
			//
			this.imageList.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new global::System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList.TransparentColor = global::System.Drawing.Color.Silver;
			//
			// downButton
			//
			this.downButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
			this.downButton.Image = ((global::System.Drawing.Bitmap)(resources.GetObject("btnDown_.Image")));
			this.downButton.ImageIndex = 1;
			this.downButton.ImageList = this.imageList;
			this.downButton.Location = new global::System.Drawing.Point(577, 34);
			this.downButton.Name = "btnDown_";
			this.downButton.Size = new global::System.Drawing.Size(24, 24);
			this.downButton.TabIndex = 32;
			this.downButton.Click += new global::System.EventHandler(this.OnDownClick);
			//
			// upButton
			//
			this.upButton.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right);
			this.upButton.Image = ((global::System.Drawing.Bitmap)(resources.GetObject("btnUp_.Image")));
			this.upButton.ImageIndex = 0;
			this.upButton.ImageList = this.imageList;
			this.upButton.Location = new global::System.Drawing.Point(577, 5);
			this.upButton.Name = "btnUp_";
			this.upButton.Size = new global::System.Drawing.Size(24, 24);
			this.upButton.TabIndex = 31;
			this.upButton.Click += new global::System.EventHandler(this.OnUpClick);
			//
			// UserFoodsOptions
			//
			this.Controls.AddRange(new global::System.Windows.Forms.Control[] {
				this.downButton,
				this.upButton,
				this.nutrientList,
				this.refreshButton});
			this.Name = "UserFoodsOptions";
			this.Size = new global::System.Drawing.Size(664, 105);
			this.ResumeLayout(false);
		}
		private void InitializeList()
		{
			global::System.Collections.ArrayList nutrients = new global::System.Collections.ArrayList();
			foreach(Nutrient nutrient in Nutrient.Registry)
			{
				nutrients.Add(nutrient);
			}
			// Copying into an ArrayList first lets the same sequence serve both AddRange and the
			// matching loop below.
			this.nutrientList.Items.AddRange(nutrients.ToArray());
			{
				global::System.Collections.ArrayList columnNutrients = new global::System.Collections.ArrayList();
				{
					ColumnList columns = AppHost.Config.GetColumns(Setting.ReportColumns);
					{
						{
							// Index 3 onward are the nutrient columns; the earlier columns are
							// skipped.
							for (int i = 3; i < columns.Count; i++)
							{
								Nutrient nutrient = (Nutrient)Nutrient.Registry.FindById(columns.GetId(i));
								columnNutrients.Add(nutrient);
							}
							{
								int index = 0;
								foreach (Nutrient nutrient in nutrients)
								{
									if(columnNutrients.Contains(nutrient))
									{
										// index follows the list because items were added in
										// the order of nutrients.
										this.nutrientList.SetItemChecked(index,true);
									}
									index++;
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region Event handling
		private void OnRefreshClick(object sender, EventArgs e)
		{
			if(this.changed != null) this.changed(this, EventArgs.Empty);
		}
		private void OnUpClick(object sender, EventArgs e)
		{
			// Moves the item within the list itself, which changes the column order the report
			// later reads.
			CommonHelpers.MoveCheckedItemUp(this.nutrientList);
		}
		private void OnDownClick(object sender, EventArgs e)
		{
			CommonHelpers.MoveCheckedItemDown(this.nutrientList);
		}
		#endregion

		/// <summary>
		/// The live checked collection, in the order the up and down buttons leave it.
		/// </summary>
		public System.Collections.IList SelectedNutrients{get {return this.nutrientList.CheckedItems;}}
	}
}
