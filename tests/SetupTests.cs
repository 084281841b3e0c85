/*
 * xUnit tests that drive Form1 and Setup through controls found by name, then check the two Form1
 * fields and the registry key. The constructor clears saved settings before each test. MainWindow
 * shows a Form1 with chosen field values. WhileModal reaches a modal form opened by a blocking
 * click by polling from a timer, so the test can close it and the click can return.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using Xunit;

namespace Eyecat
{
   public class SetupTests
   {
      private const string KeyName = "Software\\Eyecat\\MapSetting";
      /// <summary>
      /// Index i is the radio button for map type code i, and the theories check the button at the
      /// code's index.
      /// </summary>
      private static readonly string[] MapTypes = { "Rad_MapType_Road", "Rad_MapType_Satellite", "Rad_MapType_Hybrid", "Rad_MapType_Terrain" };

      public SetupTests()
      {
         // Every test starts with nothing saved.
         Registry.LocalMachine.DeleteSubKeyTree("Software\\Eyecat", false);
      }

      private static T Find<T>(Form form, string name) where T : Control
      {
         // Searches nested containers too, and throws when no control has the name.
         return (T)form.Controls.Find(name, true)[0];
      }

      private static Form1 MainWindow(int useMap, int mapType)
      {
         Form1 form1 = new Form1();
         form1.m_nUseMap  = useMap;
         form1.m_nMapType = mapType;
         // PerformClick does nothing on a button that cannot be selected, and the form must be
         // shown for its buttons to be selectable.
         form1.Show();
         return form1;
      }

      // Runs act on the modal form that run opens, while it is open, as a user would; returns that form.
      private static Form WhileModal(Action run, Action<Form> act)
      {
         Form modal = null;
         // A Windows Forms timer ticks on this thread through the message loop, which ShowDialog
         // keeps pumping while run blocks.
         Timer timer = new Timer();
         timer.Interval = 100;
         timer.Tick += delegate
         {
            foreach(Form form in Application.OpenForms)
            {
               if(form.Modal)
               {
                  modal = form;
               }
            }
            if(modal != null)
            {
               // Stopped before act so that no later tick acts on the same form again.
               timer.Stop();
               act(modal);
            }
         };
         timer.Start();
         run();
         // Reached once run returns, and modal stays null if no modal form ever opened.
         timer.Stop();
         return modal;
      }

      [Fact]
      public void Start_ReadsSavedSettings_OrDefaults()
      {
         Form1 form1 = new Form1();
         Assert.Equal(new[] { 1, 0 }, new[] { form1.m_nUseMap, form1.m_nMapType });

         RegistryKey MapSetting = Registry.LocalMachine.CreateSubKey(KeyName);
         // Only MapType is stored, so UseMap keeps its default of 1.
         MapSetting.SetValue("MapType", 2);
         form1 = new Form1();
         Assert.Equal(new[] { 1, 2 }, new[] { form1.m_nUseMap, form1.m_nMapType });

         MapSetting.SetValue("UseMap", 0);
         form1 = new Form1();
         Assert.Equal(new[] { 0, 2 }, new[] { form1.m_nUseMap, form1.m_nMapType });
      }

      [Theory]
      [InlineData(1, 0, 0)]
      [InlineData(1, 1, 1)]
      [InlineData(0, 2, 2)]
      [InlineData(1, 7, 3)]  // out of range: Terrain
      public void SetupButton_OpensSetup_ShowingMainWindowSettings(int useMap, int mapType, int checkedType)
      {
         using(Form1 form1 = MainWindow(useMap, mapType))
         {
            bool ticked = false;
            bool[] enabled = new bool[4], checkedTypes = new bool[4];
            // The click blocks inside ShowDialog until the delegate closes the dialog, so the
            // reads happen while it is open.
            Form setup = WhileModal(Find<Button>(form1, "Btn_Setup").PerformClick, delegate(Form form)
            {
               ticked = Find<CheckBox>(form, "Chk_Map").Checked;
               for(int i = 0; i < 4; i++)
               {
                  enabled[i]      = Find<RadioButton>(form, MapTypes[i]).Enabled;
                  checkedTypes[i] = Find<RadioButton>(form, MapTypes[i]).Checked;
               }
               form.Close();
            });

            Assert.IsType<Setup>(setup);
            Assert.Equal(useMap == 1, ticked);
            Assert.All(enabled, e => Assert.Equal(useMap == 1, e));
            for(int i = 0; i < 4; i++)
            {
               Assert.Equal(i == checkedType, checkedTypes[i]);
            }
         }
      }

      [Fact]
      public void UseMapBox_EnablesAndDisablesMapTypes()
      {
         using(Form1 form1 = MainWindow(1, 0))
         using(Setup setup = new Setup(form1))
         {
            CheckBox Chk_Map = Find<CheckBox>(setup, "Chk_Map");
            // Setting Checked in code fires the same handlers as a user click, even though this
            // form is never shown.
            Chk_Map.Checked = false;
            Assert.All(MapTypes, name => Assert.False(Find<RadioButton>(setup, name).Enabled));
            Chk_Map.Checked = true;
            Assert.All(MapTypes, name => Assert.True(Find<RadioButton>(setup, name).Enabled));
         }
      }

      [Theory]
      [InlineData(1, 0, true, 1)]   // another map type picked
      [InlineData(1, 0, false, 0)]  // map turned off
      [InlineData(0, 3, false, 3)]  // opened with the map off, saved untouched
      public void Save_WritesRegistryAndMainWindow_ThenCloses(int useMap, int mapType, bool tick, int pickType)
      {
         using(Form1 form1 = MainWindow(useMap, mapType))
         {
            Setup setup = new Setup(form1);
            // Shown so its buttons can be clicked, and so that Visible turning false proves Save
            // closed it.
            setup.Show();
            Find<CheckBox>(setup, "Chk_Map").Checked = tick;
            Find<RadioButton>(setup, MapTypes[pickType]).Checked = true;

            // Saving opens a further modal form, which must be closed before the click can return.
            Form box = WhileModal(Find<Button>(setup, "Btn_Save").PerformClick, form => form.Close());

            // For example, the map-off case picks type 0 and expects 0 for both values.
            int savedUseMap = tick ? 1 : 0;
            RegistryKey MapSetting = Registry.LocalMachine.OpenSubKey(KeyName);
            // Registry values come back boxed, so they are compared as objects.
            Assert.Equal(new object[] { savedUseMap, pickType }, new[] { MapSetting.GetValue("UseMap"), MapSetting.GetValue("MapType") });
            Assert.Equal(new[] { savedUseMap, pickType }, new[] { form1.m_nUseMap, form1.m_nMapType });
            Assert.NotNull(box);
            Assert.NotSame(setup, box);
            Assert.False(setup.Visible);
         }
      }

      [Fact]
      public void Close_ChangesNothing()
      {
         using(Form1 form1 = MainWindow(1, 0))
         {
            Setup setup = new Setup(form1);
            setup.Show();
            Find<CheckBox>(setup, "Chk_Map").Checked = false;
            Find<RadioButton>(setup, "Rad_MapType_Hybrid").Checked = true;

            Find<Button>(setup, "Btn_Close").PerformClick();

            Assert.Equal(new[] { 1, 0 }, new[] { form1.m_nUseMap, form1.m_nMapType });
            // No key means nothing was written after the constructor's cleanup.
            Assert.Null(Registry.LocalMachine.OpenSubKey(KeyName));
            Assert.False(setup.Visible);
         }
      }
   }
}
