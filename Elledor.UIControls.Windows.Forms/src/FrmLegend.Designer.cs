namespace Elledor.UIControls.Windows.Forms
{
	/// <summary>
	/// Legend of responders
	/// </summary>
	partial class FrmLegend
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
			    new System.ComponentModel.ComponentResourceManager(typeof (FrmLegend));
			this._pbLegendOfResponders = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize) (this._pbLegendOfResponders)).BeginInit();
			this.SuspendLayout();
			//
			// _pbLegendOfResponders
			//
			this._pbLegendOfResponders.Image = Properties.Resources.ResponderLegend;
			this._pbLegendOfResponders.Location = new System.Drawing.Point(2, 2);
			this._pbLegendOfResponders.Name = "_pbLegendOfResponders";
			this._pbLegendOfResponders.Size = new System.Drawing.Size(904, 604);
			this._pbLegendOfResponders.TabIndex = 0;
			this._pbLegendOfResponders.TabStop = false;
			//
			// FrmLegend
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(894, 572);
			this.Controls.Add(this._pbLegendOfResponders);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FrmLegend";
			this.Text = "Legend of Responders";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmLegend_FormClosed);
			((System.ComponentModel.ISupportInitialize) (this._pbLegendOfResponders)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.PictureBox _pbLegendOfResponders;
	}
}
