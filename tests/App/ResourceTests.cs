using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using IFCApplication;
using Xunit;

namespace Tests.App
{
    public class ResourceTests
    {
        [Fact]
        public void ProgramAssemblyLoadsWithAllItsTypes()
        {
            // GetTypes throws when any type of the program fails to resolve against its libraries.
            Type[] types = typeof(RootForm).Assembly.GetTypes();
            Assert.Contains(typeof(RunCompleteScreen), types);
        }

        [Theory]
        [InlineData(typeof(HeaderControl), "pictureBoxMainHeader.Image")]
        [InlineData(typeof(HeaderControl), "panelChipWhiteCover.Image")]
        [InlineData(typeof(HeaderControl), "fluidSquareProgress1.BackgroundBitmap")]
        [InlineData(typeof(BootScreen), "pictureBoxBackground.Image")]
        [InlineData(typeof(SynchronizationStepScreen), "pictureBox1.Image")]
        [InlineData(typeof(GenericConfirmScreen), "pictureBox1.Image")]
        [InlineData(typeof(GenericErrorScreen), "pictureBox1.Image")]
        [InlineData(typeof(GenericInfoScreen), "pictureBox1.Image")]
        [InlineData(typeof(LoadBarcodeErrorScreen), "pictureBox1.Image")]
        [InlineData(typeof(EjectLoadScreen), "pictureBoxCleaning.Image")]
        [InlineData(typeof(EjectLoadScreen), "pictureBoxEjectLoadError.Image")]
        [InlineData(typeof(MasterModeScreen), "footer.Image")]
        [InlineData(typeof(SlaveModeScreen), "footer.Image")]
        [InlineData(typeof(SlavesDonePage), "pictureBoxHotWarnning.Image")]
        [InlineData(typeof(RunningScreen), "runningScriptPanel1.BackgroundBitmap")]
        [InlineData(typeof(SlavesRunningPage), "runningScriptPanel.BackgroundBitmap")]
        [InlineData(typeof(AddMoreSlavesScreen), "fluidLabel2.Text")]
        public void ControlFindsItsResource(Type type, string resource)
        {
            string[] parts = resource.Split('.');
            using (Control control = (Control)Activator.CreateInstance(type))
            {
                Control child = (Control)type.GetField(parts[0], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                object value = child.GetType().GetProperty(parts[1]).GetValue(child, null);
                Image image = value as Image;
                if (image != null)
                    Assert.Equal(child.Size, image.Size);
                else
                    Assert.False(String.IsNullOrEmpty((string)value));
            }
        }

        [Fact]
        public void RootFormAndPropertiesResourcesHoldTheirImages()
        {
            // RootForm's constructor starts the whole program, so its resources are read directly.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RootForm));
            Assert.Equal(new Size(640, 60), ((Image)resources.GetObject("footer.Image")).Size);
            Assert.Equal(new Size(16, 16), ((Image)resources.GetObject("pictureBoxTopazIcon.Image")).Size);
            PropertyInfo topaz = typeof(RootForm).Assembly.GetType("IFCApplication.Properties.Resources")
                .GetProperty("topaz_32pix", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(new Size(32, 32), ((Image)topaz.GetValue(null, null)).Size);
        }
    }
}
