  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Xml;

  namespace XamlDocer.FrameworkExtensions
  {
    /// <summary>
    /// A store of named string settings, kept in one XML file in the user's application data
    /// folder (XamlDocer\settings.xml there), so that the values survive a restart.
    /// </summary>
    public class SystemSettings
    {
      private static SystemSettings _instance = null;
      private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();
      /// <summary>
      /// Gets the singleton instance. Lazy constructed on first call.
      /// </summary>
      public static SystemSettings Instance
      {
      get
        {
      if (_instance == null) _instance = new SystemSettings();
      return _instance;
        }
      }
      private static string FilePath
      {
      get { return(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "XamlDocer", "settings.xml")); }
      }
      /// <summary>
      /// Constructor. Reads the settings file, if there is one.
      /// </summary>
      public SystemSettings()
      {
      if (!File.Exists(FilePath)) return;
      XmlDocument document = new XmlDocument();
      document.Load(FilePath);
      foreach (XmlNode node in document.DocumentElement.ChildNodes)
        if (node.Name == "setting") _settings[node.AttributeValue("name", "")] = node.InnerText;
      }
      /// <summary>
      /// Gets or sets the setting of the given name. A name that was never set reads as "".
      /// </summary>
      /// <param name="name">The name of the setting.</param>
      /// <param name="writeNow">On set, true writes the settings file at once; on get it has no effect.</param>
      public string this[string name, bool writeNow]
      {
      get
        {
      string value;
      return(_settings.TryGetValue(name, out value) ? value : "");
        }
      set
        {
      _settings[name] = value;
      if (writeNow) WriteSettings();
        }
      }
      /// <summary>
      /// Writes every setting to the settings file, creating its folder if needed.
      /// </summary>
      public void WriteSettings()
      {
      Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
      XmlDocument document = new XmlDocument();
      document.AppendChild(document.CreateElement("settings"));
      foreach (KeyValuePair<string, string> setting in _settings)
      {
        XmlElement element = document.CreateElement("setting");
        element.SetAttribute("name", setting.Key);
        element.InnerText = setting.Value;
        document.DocumentElement.AppendChild(element);
      }
      document.Save(FilePath);
      }
    }
  }
