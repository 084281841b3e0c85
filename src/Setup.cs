/*
 * Dialog that lets the user turn the map on or off and pick one of four map types, then stores
 * both choices in the registry and on the owning Form1. The constructor copies Form1's current
 * values into the check box and radio buttons, and the CheckedChanged handlers keep the two
 * private fields in step with those controls. Only Save writes the fields back, to
 * HKLM\Software\Eyecat\MapSetting and to Form1, while Close discards them. The map type buttons
 * are disabled whenever the map is off.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Eyecat
{
   public class Setup : System.Windows.Forms.Form
   {
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Button Btn_Save;
      private System.Windows.Forms.Button Btn_Close;
      private System.Windows.Forms.CheckBox Chk_Map;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.RadioButton Rad_MapType_Road;
      private System.Windows.Forms.RadioButton Rad_MapType_Terrain;
      private System.Windows.Forms.RadioButton Rad_MapType_Hybrid;
      private System.Windows.Forms.RadioButton Rad_MapType_Satellite;

      public Form1 form1;
      /// <summary>
      /// Map type code that follows the checked radio button: 0 Road, 1 Satellite, 2 Hybrid, 3
      /// Terrain.
      /// </summary>
      private int m_nMapType;
      /// <summary>
      /// 1 when the map check box is on, 0 when it is off.
      /// </summary>
      private int m_nUseMap = 1;

      public Setup(Form1 frm)
      {
         form1    = frm;
         // Must run before the checks below, because it creates the controls and hooks up the
         // CheckedChanged handlers that those assignments fire.
         InitializeComponent();

         // Any value other than 1 counts as off.
         if(form1.m_nUseMap == 1)
         {
            Chk_Map.Checked = true;
            Rad_MapType_Road.Enabled = true;
            Rad_MapType_Satellite.Enabled = true;
            Rad_MapType_Hybrid.Enabled = true;
            Rad_MapType_Terrain.Enabled = true;
         }
         else
         {
            // Set directly because the box starts unchecked, so assigning false raises no
            // CheckedChanged to do it.
            m_nUseMap = 0;
            Chk_Map.Checked = false;
            Rad_MapType_Road.Enabled = false;
            Rad_MapType_Satellite.Enabled = false;
            Rad_MapType_Hybrid.Enabled = false;
            Rad_MapType_Terrain.Enabled = false;
         }

         // Checking a button here fires its handler, which sets m_nMapType. Any code other than 0
         // to 2 selects Terrain, so 7 gives 3.
         if(form1.m_nMapType == 0) // Road
         {
            Rad_MapType_Road.Checked = true;
         }
         else if(form1.m_nMapType == 1) // Satellite
         {
            Rad_MapType_Satellite.Checked = true;
         }
         else if(form1.m_nMapType == 2) // Hybrid
         {
            Rad_MapType_Hybrid.Checked = true;
         }
         else  // Terrain
         {
            Rad_MapType_Terrain.Checked = true;
         }
      }

      private void Btn_Save_Click(object sender, System.EventArgs e)
      {
         // Opens HKLM\Software for writing and creates or opens Eyecat\MapSetting beneath it. Both
         // values are written as integers.
         RegistryKey Software   = Registry.LocalMachine.OpenSubKey("Software", true);
         RegistryKey Eyecat     = Software.CreateSubKey("Eyecat");
         RegistryKey MapSetting = Eyecat.CreateSubKey("MapSetting");

         MapSetting.SetValue("UseMap", m_nUseMap);
         MapSetting.SetValue("MapType", m_nMapType);
         MapSetting.Close();
         Eyecat.Close();
         Software.Close();

         // Form1 is updated only after the registry writes return, so an exception above leaves it
         // unchanged.
         form1.m_nUseMap       = m_nUseMap;
         form1.m_nMapType      = m_nMapType;
         
         MessageBox.Show("Please restart Eyecat\nChange setttings");

         this.Close();
      }

      /// <summary>
      /// Closes without writing anything, so the choices made in the dialog are dropped.
      /// </summary>
      private void Btn_Close_Click(object sender, System.EventArgs e)
      {
         this.Close();
      }

      /// <summary>
      /// Keeps m_nUseMap in step with the box and disables the map type buttons while the map is
      /// off. The selected type is kept.
      /// </summary>
      private void Chk_Map_CheckedChanged(object sender, System.EventArgs e)
      {
         if(Chk_Map.Checked)
         {
            m_nUseMap = 1;
            Rad_MapType_Road.Enabled = true;
            Rad_MapType_Satellite.Enabled = true;
            Rad_MapType_Hybrid.Enabled = true;
            Rad_MapType_Terrain.Enabled = true;
         }
         else
         {
            m_nUseMap = 0;
            Rad_MapType_Road.Enabled = false;
            Rad_MapType_Satellite.Enabled = false;
            Rad_MapType_Hybrid.Enabled = false;
            Rad_MapType_Terrain.Enabled = false;
         }
      }

      /// <summary>
      /// Each radio handler acts only when its button becomes checked, because the button being
      /// unchecked also raises CheckedChanged.
      /// </summary>
      private void Rad_MapType_Road_CheckedChanged(object sender, System.EventArgs e)
      {
         if(Rad_MapType_Road.Checked)
         {
            m_nMapType = 0; // Road
         }
      }

      private void Rad_MapType_Satellite_CheckedChanged(object sender, System.EventArgs e)
      {
         if(Rad_MapType_Satellite.Checked)
         {
            m_nMapType = 1; // Satellite
         }
      }

      private void Rad_MapType_Hybrid_CheckedChanged(object sender, System.EventArgs e)
      {
         if(Rad_MapType_Hybrid.Checked)
         {
            m_nMapType = 2; // Hybrid
         }
      }

      private void Rad_MapType_Terrain_CheckedChanged(object sender, System.EventArgs e)
      {
         if(Rad_MapType_Terrain.Checked)
         {
            m_nMapType = 3; // Terrain
         }
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// 사용 중인 모든 리소스를 정리합니다.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // The components are disposed only on an explicit Dispose call, not on the finalizer
         // path.
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// 디자이너 지원에 필요한 메서드입니다. 
      /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
      /// </summary>
      private void InitializeComponent()
      {
         this.Btn_Save = new System.Windows.Forms.Button();
         this.Btn_Close = new System.Windows.Forms.Button();
         this.Chk_Map = new System.Windows.Forms.CheckBox();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.Rad_MapType_Terrain = new System.Windows.Forms.RadioButton();
         this.Rad_MapType_Hybrid = new System.Windows.Forms.RadioButton();
         this.Rad_MapType_Satellite = new System.Windows.Forms.RadioButton();
         this.Rad_MapType_Road = new System.Windows.Forms.RadioButton();
         this.groupBox1.SuspendLayout();
         this.SuspendLayout();
         // 
         // Btn_Save
         // 
         this.Btn_Save.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.Btn_Save.Location = new System.Drawing.Point(124, 157);
         this.Btn_Save.Name = "Btn_Save";
         this.Btn_Save.Size = new System.Drawing.Size(75, 23);
         this.Btn_Save.TabIndex = 0;
         this.Btn_Save.Text = "Save";
         this.Btn_Save.UseVisualStyleBackColor = true;
         this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
         // 
         // Btn_Close
         // 
         this.Btn_Close.Location = new System.Drawing.Point(205, 157);
         this.Btn_Close.Name = "Btn_Close";
         this.Btn_Close.Size = new System.Drawing.Size(75, 23);
         this.Btn_Close.TabIndex = 1;
         this.Btn_Close.Text = "Close";
         this.Btn_Close.UseVisualStyleBackColor = true;
         this.Btn_Close.Click += new System.EventHandler(this.Btn_Close_Click);
         // 
         // Chk_Map
         // 
         this.Chk_Map.AutoSize = true;
         this.Chk_Map.Location = new System.Drawing.Point(17, 20);
         this.Chk_Map.Name = "Chk_Map";
         this.Chk_Map.Size = new System.Drawing.Size(117, 16);
         this.Chk_Map.TabIndex = 2;
         this.Chk_Map.Text = "Use google map";
         this.Chk_Map.UseVisualStyleBackColor = true;
         this.Chk_Map.CheckedChanged += new System.EventHandler(this.Chk_Map_CheckedChanged);
         // 
         // groupBox1
         // 
         this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
         this.groupBox1.Controls.Add(this.Rad_MapType_Terrain);
         this.groupBox1.Controls.Add(this.Rad_MapType_Hybrid);
         this.groupBox1.Controls.Add(this.Rad_MapType_Satellite);
         this.groupBox1.Controls.Add(this.Rad_MapType_Road);
         this.groupBox1.Controls.Add(this.Chk_Map);
         this.groupBox1.Location = new System.Drawing.Point(12, 12);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(268, 139);
         this.groupBox1.TabIndex = 3;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "Google Map";
         // 
         // Rad_MapType_Terrain
         // 
         this.Rad_MapType_Terrain.AutoSize = true;
         this.Rad_MapType_Terrain.Location = new System.Drawing.Point(42, 108);
         this.Rad_MapType_Terrain.Name = "Rad_MapType_Terrain";
         this.Rad_MapType_Terrain.Size = new System.Drawing.Size(92, 16);
         this.Rad_MapType_Terrain.TabIndex = 6;
         this.Rad_MapType_Terrain.TabStop = true;
         this.Rad_MapType_Terrain.Text = "Terrain map";
         this.Rad_MapType_Terrain.UseVisualStyleBackColor = true;
         this.Rad_MapType_Terrain.CheckedChanged += new System.EventHandler(this.Rad_MapType_Terrain_CheckedChanged);
         // 
         // Rad_MapType_Hybrid
         // 
         this.Rad_MapType_Hybrid.AutoSize = true;
         this.Rad_MapType_Hybrid.Location = new System.Drawing.Point(42, 86);
         this.Rad_MapType_Hybrid.Name = "Rad_MapType_Hybrid";
         this.Rad_MapType_Hybrid.Size = new System.Drawing.Size(88, 16);
         this.Rad_MapType_Hybrid.TabIndex = 5;
         this.Rad_MapType_Hybrid.TabStop = true;
         this.Rad_MapType_Hybrid.Text = "Hybrid map";
         this.Rad_MapType_Hybrid.UseVisualStyleBackColor = true;
         this.Rad_MapType_Hybrid.CheckedChanged += new System.EventHandler(this.Rad_MapType_Hybrid_CheckedChanged);
         // 
         // Rad_MapType_Satellite
         // 
         this.Rad_MapType_Satellite.AutoSize = true;
         this.Rad_MapType_Satellite.Location = new System.Drawing.Point(42, 64);
         this.Rad_MapType_Satellite.Name = "Rad_MapType_Satellite";
         this.Rad_MapType_Satellite.Size = new System.Drawing.Size(89, 16);
         this.Rad_MapType_Satellite.TabIndex = 4;
         this.Rad_MapType_Satellite.TabStop = true;
         this.Rad_MapType_Satellite.Text = "Stellite map";
         this.Rad_MapType_Satellite.UseVisualStyleBackColor = true;
         this.Rad_MapType_Satellite.CheckedChanged += new System.EventHandler(this.Rad_MapType_Satellite_CheckedChanged);
         // 
         // Rad_MapType_Road
         // 
         this.Rad_MapType_Road.AutoSize = true;
         this.Rad_MapType_Road.Location = new System.Drawing.Point(42, 42);
         this.Rad_MapType_Road.Name = "Rad_MapType_Road";
         this.Rad_MapType_Road.Size = new System.Drawing.Size(81, 16);
         this.Rad_MapType_Road.TabIndex = 3;
         this.Rad_MapType_Road.TabStop = true;
         this.Rad_MapType_Road.Text = "Road map";
         this.Rad_MapType_Road.UseVisualStyleBackColor = true;
         this.Rad_MapType_Road.CheckedChanged += new System.EventHandler(this.Rad_MapType_Road_CheckedChanged);
         // 
         // Setup
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(292, 188);
         this.Controls.Add(this.groupBox1);
         this.Controls.Add(this.Btn_Close);
         this.Controls.Add(this.Btn_Save);
         this.Name = "Setup";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Setup";
         this.groupBox1.ResumeLayout(false);
         this.groupBox1.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion
   }
}
