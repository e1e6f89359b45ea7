namespace QuadaBex
{
    partial class frmAtualizar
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAtualizar));
            this.btnAtualizar = new System.Windows.Forms.Button();
            this.chkStableVersion = new System.Windows.Forms.CheckBox();
            this.lblMensagem = new System.Windows.Forms.Label();
            this.chkDados = new System.Windows.Forms.CheckBox();
            this.chkSobrepor = new System.Windows.Forms.CheckBox();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblFechar = new System.Windows.Forms.Label();
            this.lblLogo = new System.Windows.Forms.Label();
            this.btnRestaurar = new System.Windows.Forms.Button();
            this.chkAlfa = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnAtualizar
            // 
            this.btnAtualizar.FlatAppearance.BorderSize = 2;
            this.btnAtualizar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAtualizar.Location = new System.Drawing.Point(355, 93);
            this.btnAtualizar.Name = "btnAtualizar";
            this.btnAtualizar.Size = new System.Drawing.Size(161, 29);
            this.btnAtualizar.TabIndex = 0;
            this.btnAtualizar.Text = "Update";
            this.btnAtualizar.UseVisualStyleBackColor = true;
            this.btnAtualizar.Click += new System.EventHandler(this.btnAtualizar_Click);
            // 
            // chkStableVersion
            // 
            this.chkStableVersion.AutoSize = true;
            this.chkStableVersion.Checked = true;
            this.chkStableVersion.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStableVersion.Location = new System.Drawing.Point(400, 128);
            this.chkStableVersion.Name = "chkStableVersion";
            this.chkStableVersion.Size = new System.Drawing.Size(93, 17);
            this.chkStableVersion.TabIndex = 1;
            this.chkStableVersion.Text = "Stable version";
            this.chkStableVersion.UseVisualStyleBackColor = true;
            // 
            // lblMensagem
            // 
            this.lblMensagem.AutoSize = true;
            this.lblMensagem.Location = new System.Drawing.Point(170, 32);
            this.lblMensagem.Name = "lblMensagem";
            this.lblMensagem.Size = new System.Drawing.Size(16, 13);
            this.lblMensagem.TabIndex = 2;
            this.lblMensagem.Text = "...";
            // 
            // chkDados
            // 
            this.chkDados.AutoSize = true;
            this.chkDados.Location = new System.Drawing.Point(294, 128);
            this.chkDados.Name = "chkDados";
            this.chkDados.Size = new System.Drawing.Size(100, 17);
            this.chkDados.TabIndex = 3;
            this.chkDados.Text = "Download Data";
            this.chkDados.UseVisualStyleBackColor = true;
            // 
            // chkSobrepor
            // 
            this.chkSobrepor.AutoSize = true;
            this.chkSobrepor.Location = new System.Drawing.Point(198, 128);
            this.chkSobrepor.Name = "chkSobrepor";
            this.chkSobrepor.Size = new System.Drawing.Size(71, 17);
            this.chkSobrepor.TabIndex = 4;
            this.chkSobrepor.Text = "Overwrite";
            this.chkSobrepor.UseVisualStyleBackColor = true;
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.Black;
            this.lblTitulo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTitulo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitulo.ForeColor = System.Drawing.Color.White;
            this.lblTitulo.Location = new System.Drawing.Point(0, 0);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(540, 23);
            this.lblTitulo.TabIndex = 5;
            this.lblTitulo.Text = "Update";
            this.lblTitulo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitulo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblTitulo_MouseDown);
            this.lblTitulo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblTitulo_MouseMove);
            // 
            // lblFechar
            // 
            this.lblFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFechar.BackColor = System.Drawing.Color.Black;
            this.lblFechar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFechar.ForeColor = System.Drawing.Color.White;
            this.lblFechar.Location = new System.Drawing.Point(518, 1);
            this.lblFechar.Name = "lblFechar";
            this.lblFechar.Size = new System.Drawing.Size(21, 21);
            this.lblFechar.TabIndex = 6;
            this.lblFechar.Text = "X";
            this.lblFechar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFechar.Click += new System.EventHandler(this.lblFechar_Click);
            this.lblFechar.MouseEnter += new System.EventHandler(this.lblFechar_MouseEnter);
            this.lblFechar.MouseLeave += new System.EventHandler(this.lblFechar_MouseLeave);
            // 
            // lblLogo
            // 
            this.lblLogo.Image = ((System.Drawing.Image)(resources.GetObject("lblLogo.Image")));
            this.lblLogo.Location = new System.Drawing.Point(15, 23);
            this.lblLogo.Name = "lblLogo";
            this.lblLogo.Size = new System.Drawing.Size(132, 132);
            this.lblLogo.TabIndex = 7;
            this.lblLogo.DoubleClick += new System.EventHandler(this.lblLogo_DoubleClick);
            // 
            // btnRestaurar
            // 
            this.btnRestaurar.FlatAppearance.BorderSize = 2;
            this.btnRestaurar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRestaurar.Location = new System.Drawing.Point(188, 93);
            this.btnRestaurar.Name = "btnRestaurar";
            this.btnRestaurar.Size = new System.Drawing.Size(161, 29);
            this.btnRestaurar.TabIndex = 8;
            this.btnRestaurar.Text = "Restore Version";
            this.btnRestaurar.UseVisualStyleBackColor = true;
            this.btnRestaurar.Click += new System.EventHandler(this.btnRestaurar_Click);
            // 
            // chkAlfa
            // 
            this.chkAlfa.AutoSize = true;
            this.chkAlfa.Location = new System.Drawing.Point(500, 128);
            this.chkAlfa.Name = "chkAlfa";
            this.chkAlfa.Size = new System.Drawing.Size(44, 17);
            this.chkAlfa.TabIndex = 9;
            this.chkAlfa.Text = "Alfa";
            this.chkAlfa.UseVisualStyleBackColor = true;
            this.chkAlfa.Visible = false;
            // 
            // frmAtualizar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(540, 157);
            this.Controls.Add(this.chkAlfa);
            this.Controls.Add(this.btnRestaurar);
            this.Controls.Add(this.lblLogo);
            this.Controls.Add(this.lblFechar);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.chkSobrepor);
            this.Controls.Add(this.chkDados);
            this.Controls.Add(this.lblMensagem);
            this.Controls.Add(this.chkStableVersion);
            this.Controls.Add(this.btnAtualizar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAtualizar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmAtualizar_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblTitulo_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblTitulo_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnAtualizar;
        private System.Windows.Forms.CheckBox chkStableVersion;
        private System.Windows.Forms.Label lblMensagem;
        private System.Windows.Forms.CheckBox chkDados;
        private System.Windows.Forms.CheckBox chkSobrepor;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblFechar;
        private System.Windows.Forms.Label lblLogo;
        private System.Windows.Forms.Button btnRestaurar;
        private System.Windows.Forms.CheckBox chkAlfa;
    }
}
