/*
 * Setting paths on the view model stores them in the settings file, so a fresh SystemSettings
 * reads them back and a new view model starts with them and compile enabled.
 */
using System.IO;
using Xunit;
using XamlDocer.FrameworkExtensions;

namespace XamlDocer.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ChosenPathsSurviveARestart()
        {
            string xmlFile = Path.GetTempFileName();
            var viewModel = new MainWindowViewModel();
            viewModel.XmlFilePath = xmlFile;
            viewModel.DllFilePath = "/lib/Chosen.dll";

            var store = new SystemSettings();
            Assert.Equal(xmlFile, store["XmlFilePath", false]);
            Assert.Equal("/lib/Chosen.dll", store["DllFilePath", false]);

            var restarted = new MainWindowViewModel();
            Assert.Equal("/lib/Chosen.dll", restarted.DllFilePath);
            Assert.True(restarted.EnableCompile);
        }
    }
}
