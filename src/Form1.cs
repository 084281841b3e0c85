/*
 * Main window that, when built, loads map settings from a registry key under HKEY_LOCAL_MACHINE
 * into two public fields and keeps a field's default for any value not found. Its Setup button
 * opens Setup as a modal dialog and hands it this form.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace Eyecat
{
   public class Form1 : System.Windows.Forms.Form
   {
      private System.Windows.Forms.Button Btn_Setup;

      // Read and written by Setup; codes as Setup uses them.
      public int m_nUseMap = 1;
      public int m_nMapType;

      public Form1()
      {
         InitializeComponent();

         // Saved by Setup's Btn_Save_Click; absent key or values keep the defaults above.
         RegistryKey MapSetting = Registry.LocalMachine.OpenSubKey("Software\\Eyecat\\MapSetting");
         if(MapSetting != null)
         {
            // Each value falls back on its own, so a key that holds only MapType leaves UseMap at
            // 1.
            m_nUseMap  = (int)MapSetting.GetValue("UseMap", m_nUseMap);
            m_nMapType = (int)MapSetting.GetValue("MapType", m_nMapType);
            MapSetting.Close();
         }
      }

      [STAThread]
      static void Main()
      {
         Application.Run(new Form1());
      }

      private void Btn_Setup_Click(object sender, System.EventArgs e)
      {
         new Setup(this).ShowDialog(this);
      }

      #region Windows Form Designer generated code
      private void InitializeComponent()
      {
         this.Btn_Setup = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // Btn_Setup
         // 
         this.Btn_Setup.Location = new System.Drawing.Point(12, 12);
         this.Btn_Setup.Name = "Btn_Setup";
         this.Btn_Setup.Size = new System.Drawing.Size(75, 23);
         this.Btn_Setup.TabIndex = 0;
         this.Btn_Setup.Text = "Setup";
         this.Btn_Setup.UseVisualStyleBackColor = true;
         this.Btn_Setup.Click += new System.EventHandler(this.Btn_Setup_Click);
         // 
         // Form1
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(292, 188);
         this.Controls.Add(this.Btn_Setup);
         this.Name = "Form1";
         this.Text = "Eyecat";
         this.ResumeLayout(false);

      }
      #endregion
   }
}
