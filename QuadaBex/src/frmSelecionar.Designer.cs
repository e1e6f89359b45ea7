namespace QuadaBex
{
    partial class frmSelecionar
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lstProdutos = new System.Windows.Forms.ListBox();
            this.btnAtualizar = new System.Windows.Forms.Button();
            this.tmrAguardar = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lstProdutos
            // 
            this.lstProdutos.FormattingEnabled = true;
            this.lstProdutos.Items.AddRange(new object[] {
            "evoldx",
            "evol3d",
            "dsd",
            "3dvd",
            "proseg",
            "suzuki",
            "fotonx3d",
            "digitals",
            "diagx",
            "planimp5",
            "evoldxviewer",
            "evoldxs",
            "evoldxtech",
            "evolcloud",
            "fw",
            "so",
            "suporte"});
            this.lstProdutos.Location = new System.Drawing.Point(12, 12);
            this.lstProdutos.Name = "lstProdutos";
            this.lstProdutos.Size = new System.Drawing.Size(200, 238);
            this.lstProdutos.TabIndex = 0;
            this.lstProdutos.DoubleClick += new System.EventHandler(this.btnAtualizar_Click);
            // 
            // btnAtualizar
            // 
            this.btnAtualizar.FlatAppearance.BorderSize = 2;
            this.btnAtualizar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAtualizar.Location = new System.Drawing.Point(12, 258);
            this.btnAtualizar.Name = "btnAtualizar";
            this.btnAtualizar.Size = new System.Drawing.Size(200, 29);
            this.btnAtualizar.TabIndex = 1;
            this.btnAtualizar.Text = "Update";
            this.btnAtualizar.UseVisualStyleBackColor = true;
            this.btnAtualizar.Click += new System.EventHandler(this.btnAtualizar_Click);
            // 
            // tmrAguardar
            // 
            this.tmrAguardar.Enabled = true;
            this.tmrAguardar.Interval = 5000;
            this.tmrAguardar.Tick += new System.EventHandler(this.tmrAguardar_Tick);
            // 
            // frmSelecionar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(224, 299);
            this.Controls.Add(this.btnAtualizar);
            this.Controls.Add(this.lstProdutos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmSelecionar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QuadaBex - Downloads";
            this.Load += new System.EventHandler(this.frmSelecionar_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox lstProdutos;
        private System.Windows.Forms.Button btnAtualizar;
        private System.Windows.Forms.Timer tmrAguardar;
    }
}
