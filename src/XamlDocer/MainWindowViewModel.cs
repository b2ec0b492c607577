/*
 * Builds static HTML help pages for a .NET assembly from reflection data and its XML documentation
 * file, and serves as the bound view model of the main window. Commands pick the DLL and XML
 * paths, which are saved to SystemSettings on every assignment. Other commands flip option labels,
 * and the label's "show"/"hide" or "skip"/"create" wording is itself the option state. The Compile
 * action turns those labels into private flags, clears and refills the shared DocerTree singleton
 * by reflection, attaches summaries and other tags from the XML members, then writes an images
 * folder, a members folder of pages and an _index.html frame page. Progress goes to StatusText and
 * errors pile up in Output, both announced through PropertyChanged, so the order flags,
 * reflection, XML, welcome file, index must be kept.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using XamlDocer.FrameworkExtensions;
using System.Xml.Serialization;
using System.Resources;
using System.Diagnostics;
using System.IO;

namespace XamlDocer
{
    /// <summary>
    /// Every state change the window can see passes through a property setter that raises
    /// PropertyChanged, and every button or menu entry maps to a RelayCommand built in the
    /// constructor from an Action method and a CanAction method of this class. The HTML writers
    /// further down are ordinary methods that read the private option flags and the DocerTree
    /// singleton, so they give the intended result only after ActionareaCompile_Action has set
    /// those flags and filled the tree.
    /// </summary>
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by OnPropertyChanged with the name of the changed property. The setters below
        /// have no equality check, so it is raised on every assignment, even when the new value
        /// equals the old one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Created in the constructor and exposed through Model; apart from that getter and setter,
        /// nothing in this class reads or writes it.
        /// </summary>
        private MainModel _model = null;

        /// <summary>
        /// Backing value of DllFilePath. It starts empty and is replaced in the constructor by
        /// whatever SystemSettings holds under "DllFilePath".
        /// </summary>
        private String _dllFile = "";
        private String _xmlFile = "";
        /// <summary>
        /// Backing value of EnableCompile. The constructor sets it true only when the stored XML
        /// path names an existing file, and the DLL dialog sets it from the existence of the chosen
        /// DLL; nothing else changes it.
        /// </summary>
        private Boolean _enableCompile = false;
        /// <summary>
        /// Collects error lines and "Unable to find" notes from the reading and writing passes.
        /// Each addition appends after a newline unless the text is still empty, and the Compile
        /// action clears it only after the assembly has loaded, so a failed load leaves the
        /// previous run's text in place.
        /// </summary>
        private String _output = "";
        /// <summary>
        /// Holds the latest progress or cancel message. Every writer overwrites it, so only the
        /// most recent step is visible, never a history.
        /// </summary>
        private String _statusText = "";

        /// <summary>
        /// Display text non-public scew menu item.
        /// </summary>
        private String _nonPublicTypesText = "hide non-public\ntypes";

        /// <summary>
        /// Display text non-public events widget.
        /// </summary>
        private String _nonPublicEventsText = "hide non-public\nevents";

        /// <summary>
        /// Display text non-public fields widget.
        /// </summary>
        private String _nonPublicFieldsText = "hide non-public\nfields";

        /// <summary>
        /// Display text non-public methods widget.
        /// </summary>
        private String _nonPublicMethodsText = "hide non-public\nmethods";

        /// <summary>
        /// Display text non-public properties widget.
        /// </summary>
        private String _nonPublicPropertiesText = "hide non-public\nproperties";

        /// <summary>
        /// Display text object inherited member scew menu item.
        /// </summary>
        private String _objectInheritedMemberText = "show object\ninherited member";

        /// <summary>
        /// Display text member detail pages scew menu item.
        /// </summary>
        private String _memberDetailPagesText = "skip member\ndetails page";

        /// <summary>
        /// Property show non-public events value.
        /// </summary>
        private Boolean _showNonPublicEvents = false;

        /// <summary>
        /// Property show non-public types value.
        /// </summary>
        private Boolean _showNonPublicTypes = false;

        /// <summary>
        /// Property show non-public fields value.
        /// </summary>
        private Boolean _showNonPublicFields = false;

        /// <summary>
        /// Property show non-public methods value.
        /// </summary>
        private Boolean _showNonPublicMethods = false;

        /// <summary>
        /// Property show non-public properties value.
        /// </summary>
        private Boolean _showNonPublicProperties = false;

        /// <summary>
        /// Property show object inherited members value.
        /// </summary>
        private Boolean _showObjectInheritedMember = true;

        /// <summary>
        /// Property create member detail pages value.
        /// </summary>
        private Boolean _createMemberDetailPages = false;

        /// <summary>
        /// File menu item and menu item RelayCommand Command.
        /// </summary>

        private RelayCommand _menuitemFileExit_Command = null;

        /// <summary>
        /// File menu item and menu item RelayCommand Command.
        /// </summary>
        private RelayCommand _menuitemQmarkHelp_Command = null;

        /// <summary>
        /// File menu item and menu item RelayCommand Command.
        /// </summary>
        private RelayCommand _menuitemQmarkAbout_Command = null;

        /// <summary>
        /// ActionArea widget and button RelayCommand Command.
        /// </summary>
        private RelayCommand _actionareaDllFile_Command = null;

        /// <summary>
        /// ActionArea widget and button RelayCommand Command.
        /// </summary>
        private RelayCommand _actionareaXmlFile_Command = null;

        /// <summary>
        /// ActionArea widget and button RelayCommand Command.
        /// </summary>
        private RelayCommand _actionareaCompile_Command = null;

        /// <summary>
        /// ActionArea widget and button RelayCommand Command.
        /// </summary>
        private RelayCommand _actionareaNonPublicTypes_Command = null;

        /// <summary>
        /// ActionArea widget and button RelayCommand Command.
        /// </summary>
        private RelayCommand _actionareaNonPublicProperties_Command = null;

        /// <summary>
        /// ActionArea widget and button RelayCommand Command.
        /// </summary>
        private RelayCommand _actionareaNonPublicMethods_Command = null;

        /// <summary>
        /// ActionArea widget and button RelayCommand Command.
        /// </summary>
        private RelayCommand _actionareaNonPublicFields_Command = null;

        /// <summary>
        /// ActionArea widget and button RelayCommand Command.
        /// </summary>
        private RelayCommand _actionareaNonPublicEvents_Command = null;

        /// <summary>
        /// ActionArea widget and button RelayCommand Command.
        /// </summary>
        private RelayCommand _actionareaObjectInheritedMember_Command = null;

        /// <summary>
        /// ActionArea widget and button RelayCommand Command.
        /// </summary>
        private RelayCommand _actionareaMemberDetailPages_Command = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MainWindowViewModel()
        {
            // The model and the commands are created before the two paths are restored. While the
            // constructor runs no handler can be attached yet, so the PropertyChanged events
            // raised by the restoring setters reach nobody; a view bound afterwards reads the
            // restored values through the getters.
            _model = new MainModel();

            // wire up the commands
            _menuitemFileExit_Command = new RelayCommand(new Action<object>(this.MenuItem_FileExit_Action), new Predicate<object>(this.MenuItem_FileExit_CanAction));
            // Each of the thirteen commands gets a predicate that returns true unconditionally, so
            // no command is ever disabled through CanAction. EnableCompile is a separate property
            // that no predicate consults.
            _menuitemQmarkHelp_Command = new RelayCommand(new Action<object>(this.MenuitemQmarkHelp_Action), new Predicate<object>(this.MenuitemQmarkHelp_CanAction));
            _menuitemQmarkAbout_Command = new RelayCommand(new Action<object>(this.MenuitemQmarkAbout_Action), new Predicate<object>(this.MenuitemQmarkAbout_CanAction));
            _actionareaDllFile_Command = new RelayCommand(new Action<object>(this.ActionareaDllFile_Action), new Predicate<object>(this.ActionareaDllFile_CanAction));
            _actionareaXmlFile_Command = new RelayCommand(new Action<object>(this.ActionareaXmlFile_Action), new Predicate<object>(this.ActionareaXmlFile_CanAction));
            _actionareaCompile_Command = new RelayCommand(new Action<object>(this.ActionareaCompile_Action), new Predicate<object>(this.ActionareaCompile_CanAction));
            _actionareaNonPublicTypes_Command = new RelayCommand(new Action<object>(this.ActionareaNonPublicTypes_Action), new Predicate<object>(this.ActionareaNonPublicTypes_CanAction));
            _actionareaNonPublicProperties_Command = new RelayCommand(new Action<object>(this.ActionareaNonPublicProperties_Action), new Predicate<object>(this.ActionareaNonPublicProperties_CanAction));
            _actionareaNonPublicMethods_Command = new RelayCommand(new Action<object>(this.ActionareaNonPublicMethods_Action), new Predicate<object>(this.ActionareaNonPublicMethods_CanAction));
            _actionareaNonPublicFields_Command = new RelayCommand(new Action<object>(this.ActionareaNonPublicFields_Action), new Predicate<object>(this.ActionareaNonPublicFields_CanAction));
            _actionareaNonPublicEvents_Command = new RelayCommand(new Action<object>(this.ActionareaNonPublicEvents_Action), new Predicate<object>(this.ActionareaNonPublicEvents_CanAction));
            _actionareaObjectInheritedMember_Command = new RelayCommand(new Action<object>(this.ActionareaObjectInheritedMember_Action), new Predicate<object>(this.ActionareaObjectInheritedMember_CanAction));
            _actionareaMemberDetailPages_Command = new RelayCommand(new Action<object>(this.ActionareaMemberDetailPages_Action), new Predicate<object>(this.ActionareaMemberDetailPages_CanAction));

            // Assigning through the setter rather than the field writes the value straight back
            // into SystemSettings and calls WriteSettings, so constructing the view model saves
            // the settings once for each restored path.
            XmlFilePath = SystemSettings.Instance["XmlFilePath", false];
            // Only the XML path is checked here. A stored DLL path that no longer exists does not
            // affect EnableCompile at startup, and the Compile action itself catches a missing DLL
            // through its load check.
            if (System.IO.File.Exists(this.XmlFilePath)) EnableCompile = true;

            // Restored after the XML path. Its setter likewise persists the value again and raises
            // PropertyChanged without checking that the file still exists.
            DllFilePath = SystemSettings.Instance["DllFilePath", false];
        }

        /// <summary>
        /// MainModel Property.
        /// </summary>
        public MainModel Model
        {
            get
            {
                return _model;
            }

            set
            {
                _model = value;
            }
        }

        /// <summary>
        /// DllFilePath Property.
        /// </summary>
        public String DllFilePath
        {
            get
            {
                return _dllFile;
            }

            set
            {
                // There is no comparison with the old value: every assignment, whether from the
                // dialog or the constructor, stores the path under "DllFilePath", saves the
                // settings, and then raises PropertyChanged, in that order.
                _dllFile = value;
                SystemSettings.Instance["DllFilePath", false] = _dllFile;
                SystemSettings.Instance.WriteSettings();

                OnPropertyChanged("DllFilePath");
            }
        }

        /// <summary>
        /// XmlFilePath Property.
        /// </summary>
        public String XmlFilePath
        {
            get
            {
                return _xmlFile;
            }

            set
            {
                // Same sequence as DllFilePath under the "XmlFilePath" key. The path is persisted
                // even when it names a file that no longer exists; the Compile action checks
                // existence before loading it.
                _xmlFile = value;
                SystemSettings.Instance["XmlFilePath", false] = _xmlFile;
                SystemSettings.Instance.WriteSettings();

                OnPropertyChanged("XmlFilePath");
            }
        }

        /// <summary>
        /// EnableCompile Property.
        /// </summary>
        public Boolean EnableCompile
        {
            get
            {
                return _enableCompile;
            }

            set
            {
                // Raised on every assignment. Callers set it to true or false after checking the
                // DLL or XML file on disk, not from any other state.
                _enableCompile = value;
                OnPropertyChanged("EnableCompile");
            }
        }

        /// <summary>
        /// Output Property.
        /// </summary>
        public String Output
        {
            get
            {
                return _output;
            }

            set
            {
                // The error paths build this text with "+=" through the setter, so the bound view
                // is notified once per appended message, which can be many times during one run.
                _output = value;
                OnPropertyChanged("Output");
            }
        }

        /// <summary>
        /// StatusText Property.
        /// </summary>
        public String StatusText
        {
            get
            {
                return _statusText;
            }

            set
            {
                // Set once at the start of each reading pass and once per top-level type while the
                // index is written, which gives a running "Write type ... n of m" display.
                _statusText = value;
                OnPropertyChanged("StatusText");
            }
        }

        /// <summary>
        /// NonPublicPropertiesText Property.
        /// </summary>
        public String NonPublicPropertiesText
        {
            get
            {
                return _nonPublicPropertiesText;
            }

            set
            {
                // The label wording is the option itself: the Compile action looks for "show" in
                // this text to decide whether non-public properties are listed, so any wording
                // without the word "show" counts as hide.
                _nonPublicPropertiesText = value;
                OnPropertyChanged("NonPublicPropertiesText");
            }
        }


        /// <summary>
        /// NonPublicMethodsText Property.
        /// </summary>
        public String NonPublicMethodsText
        {
            get
            {
                return _nonPublicMethodsText;
            }

            set
            {
                // As for properties, "show" in this text turns on non-public methods and
                // constructors when the Compile action reads the labels.
                _nonPublicMethodsText = value;
                OnPropertyChanged("NonPublicMethodsText");
            }
        }


        /// <summary>
        /// NonPublicFieldsText Property.
        /// </summary>
        public String NonPublicFieldsText
        {
            get
            {
                return _nonPublicFieldsText;
            }

            set
            {
                // "show" in this text turns on non-public fields in the Fields tables of the type
                // pages.
                _nonPublicFieldsText = value;
                OnPropertyChanged("NonPublicFieldsText");
            }
        }


        /// <summary>
        /// NonPublicEventsText Property.
        /// </summary>
        public String NonPublicEventsText
        {
            get
            {
                return _nonPublicEventsText;
            }

            set
            {
                // "show" in this text turns on non-public events in the Events tables of the type
                // pages.
                _nonPublicEventsText = value;
                OnPropertyChanged("NonPublicEventsText");
            }
        }

        /// <summary>
        /// NonPublicTypesText Property.
        /// </summary>
        public String NonPublicTypesText
        {
            get
            {
                return _nonPublicTypesText;
            }

            set
            {
                // "show" in this text makes non-exported types appear in the index, in namespace
                // pages and as links in the hierarchy sections.
                _nonPublicTypesText = value;
                OnPropertyChanged("NonPublicTypesText");
            }
        }

        /// <summary>
        /// ObjectInheritedMemberText Property.
        /// </summary>
        public String ObjectInheritedMemberText
        {
            get
            {
                return _objectInheritedMemberText;
            }

            set
            {
                // "show" in this text keeps inherited members in the reflection pass; any other
                // wording adds DeclaredOnly to every member lookup.
                _objectInheritedMemberText = value;
                OnPropertyChanged("ObjectInheritedMemberText");
            }
        }

        /// <summary>
        /// MemberDetailPagesText Property.
        /// </summary>
        public String MemberDetailPagesText
        {
            get
            {
                return _memberDetailPagesText;
            }

            set
            {
                // Unlike the other labels, the word tested here is "create": with it, member names
                // in the type tables become links to their detail pages.
                _memberDetailPagesText = value;
                OnPropertyChanged("MemberDetailPagesText");
            }
        }

        /// <summary>
        /// File menu item and menu item RelayCommand Command property.
        /// </summary>
        public ICommand MenuitemFileExit_Command
        {
            get
            {
                // Exposed as ICommand so the view can bind to it. The RelayCommand behind it is
                // created once in the constructor and never replaced, so the binding never needs
                // to be refreshed.
                return _menuitemFileExit_Command;
            }
        }

        /// <summary>
        /// File menu item and menu item RelayCommand Command property.
        /// </summary>
        public ICommand MenuitemQmarkHelp_Command
        {
            get
            {
                return _menuitemQmarkHelp_Command;
            }
        }

        /// <summary>
        /// File menu item and menu item RelayCommand Command property.
        /// </summary>
        public ICommand MenuitemQmarkAbout_Command
        {
            get
            {
                return _menuitemQmarkAbout_Command;
            }
        }

        /// <summary>
        /// ActionArea widget and button RelayCommand Command property.
        /// </summary>
        public ICommand ActionareaDllFile_Command
        {
            get
            {
                return _actionareaDllFile_Command;
            }
        }

        /// <summary>
        /// ActionArea widget and button RelayCommand Command property.
        /// </summary>
        public ICommand ActionareaXmlFile_Command
        {
            get
            {
                return _actionareaXmlFile_Command;
            }
        }

        /// <summary>
        /// ActionArea widget and button RelayCommand Command property.
        /// </summary>
        public ICommand ActionareaCompile_Command
        {
            get
            {
                return _actionareaCompile_Command;
            }
        }

        /// <summary>
        /// ActionArea widget and button RelayCommand Command property.
        /// </summary>
        public ICommand ActionareaNonPublicTypes_Command
        {
            get
            {
                return _actionareaNonPublicTypes_Command;
            }
        }

        /// <summary>
        /// ActionArea widget and button RelayCommand Command property.
        /// </summary>
        public ICommand ActionareaNonPublicProperties_Command
        {
            get
            {
                return _actionareaNonPublicProperties_Command;
            }
        }

        /// <summary>
        /// ActionArea widget and button RelayCommand Command property.
        /// </summary>
        public ICommand ActionareaNonPublicMethods_Command
        {
            get
            {
                return _actionareaNonPublicMethods_Command;
            }
        }

        /// <summary>
        /// ActionArea widget and button RelayCommand Command property.
        /// </summary>
        public ICommand ActionareaNonPublicFields_Command
        {
            get
            {
                return _actionareaNonPublicFields_Command;
            }
        }

        /// <summary>
        /// ActionArea widget and button RelayCommand Command property.
        /// </summary>
        public ICommand ActionareaNonPublicEvents_Command
        {
            get
            {
                return _actionareaNonPublicEvents_Command;
            }
        }

        /// <summary>
        /// ActionArea widget and button RelayCommand Command property.
        /// </summary>
        public ICommand ActionareaObjectInheritedMember_Command
        {
            get
            {
                return _actionareaObjectInheritedMember_Command;
            }
        }

        /// <summary>
        /// ActionArea widget and button RelayCommand Command property.
        /// </summary>
        public ICommand ActionareaMemberDetailPages_Command
        {
            get
            {
                return _actionareaMemberDetailPages_Command;
            }
        }

        #region Action implementations ==========================================

        /// <summary>
        /// File menu item and menu item Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void MenuItem_FileExit_Action(object o)
        {
            // Closes whatever window Application.Current.MainWindow refers to. The command
            // parameter is ignored here, as it is in every action of this class.
            Application.Current.MainWindow.Close();
        }

        /// <summary>
        /// File menu item and menu item Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean MenuItem_FileExit_CanAction(object o)
        {
            // Returns true unconditionally, so the Exit entry is always available.
            return true;
        }

        /// <summary>
        /// File menu item and menu item Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void MenuitemQmarkHelp_Action(object o)
        {
            // The result of the OK/Cancel box is discarded, so both buttons only dismiss it and
            // nothing else happens.
            MessageBox.Show("This application creates HTML help for assemblies.\n\nThe application supports X11 32 Bit, X11 64 Bit and Microsoft Windows platforms.\nAll platforms use ***exactly the same*** XAML file for GUI definition and code behind.\nThe X11 trageted applications use XrwXAML Mono controls, the Window targeted application uses WPF .NET controls.", "Help", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// File menu item and menu item Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean MenuitemQmarkHelp_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// File menu item and menu item Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void MenuitemQmarkAbout_Action(object o)
        {
            // As with Help, the dialog result is ignored; the text is fixed and reads no state of
            // the view model.
            MessageBox.Show("This is XamlDocer version 0.30, an application that creates HTML help for assemblies.\n\nIt also demonstrates how to use the XrwXAML DockPanel, Menu, Label, Button and TextBlock including\nRelayCommand (ICommand implementation) to transfer user interaction within a XAML defined GUI.\nThis application is a complete MVVM sample since it also implements the ModelView to feed back results to the GUI.\n\nThe application supports X11 32 Bit, X11 64 Bit and Microsoft Windows platforms.\nAll platforms use ***exactly the same*** XAML file for GUI definition and code behind.\nThe X11 trageted applications use XrwXAML Mono controls, the Window targeted application uses WPF .NET controls.", "About", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// File menu item and menu item Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean MenuitemQmarkAbout_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void ActionareaDllFile_Action(object o)
        {
            // A new dialog is built on every click, so the dialog itself remembers no previous
            // selection or folder between uses.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = ".NET assembly DLL|*.dll";
            ofd.FilterIndex = 0;
            // Starts in the folder of the running executable, found from the location of the
            // executing assembly, not in the folder of the last chosen DLL.
            ofd.InitialDirectory = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
            // With CheckFileExists the dialog refuses a name that does not exist, so the
            // File.Exists test below is a second check made after the path has already been saved
            // through the setter.
            ofd.CheckFileExists = true;

            // ShowDialog returns a nullable Boolean and uses the main window as owner. Only an
            // explicit true counts as a choice; false or null leaves all state unchanged.
            Nullable<Boolean> result = ofd.ShowDialog(Application.Current.MainWindow);

            // Get the selected file name and display in Text View
            if (result == true)
            {
                // The setter persists the path before the existence test, so even a path that
                // fails the test is remembered for the next start.
                this.DllFilePath = ofd.FileName;
                if (System.IO.File.Exists(this.DllFilePath))
                {
                    // Enabled as soon as the DLL exists, even when no XML file has been chosen;
                    // the Compile action then writes pages from reflection data alone, with empty
                    // summaries.
                    EnableCompile = true;
                    // The documentation file is guessed by changing the DLL's extension to ".xml". It
                    // is taken only when that file exists; otherwise the previous XML path is kept.
                    string xmlFile = Path.ChangeExtension(this.DllFilePath, ".xml");
                    if (System.IO.File.Exists(xmlFile))
                    {
                        // Saved through the setter exactly like a manual choice. Example: choosing
                        // C:\lib\Widgets.dll sets XmlFilePath to C:\lib\Widgets.xml when that file
                        // is present, and leaves the old XML path when it is not.
                        this.XmlFilePath = xmlFile;
                    }
                }
                else EnableCompile = false;
            }
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean ActionareaDllFile_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void ActionareaXmlFile_Action(object o)
        {
            // Mirrors the DLL dialog but never touches EnableCompile, so choosing only an XML file
            // does not by itself enable compiling during the session.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = ".NET assembly documentation XML|*.xml";
            ofd.FilterIndex = 0;
            ofd.InitialDirectory = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
            ofd.CheckFileExists = true;

            Nullable<Boolean> result = ofd.ShowDialog(Application.Current.MainWindow);

            // Get the selected file name and display in Text View
            if (result == true)
            {
                // Any existing file accepted by the dialog is stored; its content is not read
                // until the Compile action runs.
                this.XmlFilePath = ofd.FileName;
            }
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void ActionareaNonPublicProperties_Action(object o)
        {
            // Flips the label between its two wordings by swapping the word itself. Example: "hide
            // non-public\nproperties" contains no "show", so "hide" is replaced and the label
            // becomes "show non-public\nproperties"; the next click finds "show" and turns it
            // back.
            if (NonPublicPropertiesText.Contains("show")) NonPublicPropertiesText = NonPublicPropertiesText.Replace("show", "hide");
            else NonPublicPropertiesText = NonPublicPropertiesText.Replace("hide", "show");
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean ActionareaNonPublicProperties_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void ActionareaNonPublicMethods_Action(object o)
        {
            // Same swap as for properties. The label starts in its "hide" wording, so the first
            // click shows non-public methods and constructors.
            if (NonPublicMethodsText.Contains("show")) NonPublicMethodsText = NonPublicMethodsText.Replace("show", "hide");
            else NonPublicMethodsText = NonPublicMethodsText.Replace("hide", "show");
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean ActionareaNonPublicMethods_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void ActionareaNonPublicFields_Action(object o)
        {
            // Same swap; fields start hidden, so the first click shows non-public fields.
            if (NonPublicFieldsText.Contains("show")) NonPublicFieldsText = NonPublicFieldsText.Replace("show", "hide");
            else NonPublicFieldsText = NonPublicFieldsText.Replace("hide", "show");
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean ActionareaNonPublicFields_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void ActionareaNonPublicEvents_Action(object o)
        {
            // Same swap; events start hidden, so the first click shows non-public events.
            if (NonPublicEventsText.Contains("show")) NonPublicEventsText = NonPublicEventsText.Replace("show", "hide");
            else NonPublicEventsText = NonPublicEventsText.Replace("hide", "show");
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean ActionareaNonPublicEvents_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void ActionareaNonPublicTypes_Action(object o)
        {
            // Same swap; non-public types start hidden, so the first click shows them in the index
            // and on namespace pages.
            if (NonPublicTypesText.Contains("show")) NonPublicTypesText = NonPublicTypesText.Replace("show", "hide");
            else NonPublicTypesText = NonPublicTypesText.Replace("hide", "show");
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean ActionareaNonPublicTypes_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void ActionareaObjectInheritedMember_Action(object o)
        {
            // This label starts as "show object\ninherited member", so the first click gives "hide
            // object\ninherited member" and the next compile limits reflection to members declared
            // by each type.
            if (ObjectInheritedMemberText.Contains("show")) ObjectInheritedMemberText = ObjectInheritedMemberText.Replace("show", "hide");
            else ObjectInheritedMemberText = ObjectInheritedMemberText.Replace("hide", "show");
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean ActionareaObjectInheritedMember_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void ActionareaMemberDetailPages_Action(object o)
        {
            // Uses the words "skip" and "create" instead of "show" and "hide". Example: "skip
            // member\ndetails page" becomes "create member\ndetails page", which the Compile
            // action reads as turning on detail-page links.
            if (MemberDetailPagesText.Contains("skip")) MemberDetailPagesText = MemberDetailPagesText.Replace("skip", "create");
            else MemberDetailPagesText = MemberDetailPagesText.Replace("create", "skip");
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean ActionareaMemberDetailPages_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean ActionareaXmlFile_CanAction(object o)
        {
            return true;
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        private void ActionareaCompile_Action(object o)
        {
            // Determine output path
            string outputFolderPath = "";
            // The output goes into the DLL's own folder. Example: "C:\lib\Widgets.dll" on Windows
            // gives lidx 6, so the folder text becomes "C:\lib\". A path with no platform
            // separator, such as the empty default, yields -1 and the run is canceled before
            // anything is read or written.
            int lidx = DllFilePath.LastIndexOf(Path.DirectorySeparatorChar);
            if (lidx < 0 || lidx >= DllFilePath.Length)
            {
                StatusText = "Unable to determine output path. Canceled.";
                return;
            }
            // Keeping the trailing separator lets every writer build paths by plain concatenation,
            // such as outputFolderPath + "images" or outputFolderPath + "_index.html".
            outputFolderPath = DllFilePath.Substring(0, lidx + 1);

            // Get visibility flags
            if (NonPublicPropertiesText.Contains("show")) _showNonPublicProperties = true;     
            else _showNonPublicProperties = false;
            // The labels are turned into the private flags here, once per run and before any
            // reading or writing. ReadMembers and the page writers read only the flags, never the
            // labels.
            if (NonPublicMethodsText.Contains("show")) _showNonPublicMethods = true;
            else _showNonPublicMethods = false;
            if (NonPublicFieldsText.Contains("show")) _showNonPublicFields = true;
            else _showNonPublicFields = false;
            if (NonPublicEventsText.Contains("show")) _showNonPublicEvents = true;
            else _showNonPublicEvents = false;
            if (NonPublicTypesText.Contains("show")) _showNonPublicTypes = true;
            else _showNonPublicTypes = false;
            if (ObjectInheritedMemberText.Contains("show")) _showObjectInheritedMember = true;
            else _showObjectInheritedMember = false;
            // The detail-page flag is the only one keyed on the word "create" rather than "show".
            if (MemberDetailPagesText.Contains("create")) _createMemberDetailPages = true;
            else _createMemberDetailPages = false;

            // Read assembly
            Assembly assembly = null;
            // Only IO and bad-image errors are swallowed, which leaves assembly null; any other
            // exception type from LoadFile is not caught in this method and leaves it.
            try { assembly = Assembly.LoadFile(DllFilePath); }
            catch (Exception exc) when (exc is IOException || exc is BadImageFormatException) { }
            // A failed load returns before Output is cleared and before the tree is touched, so
            // the previous run's messages and tree remain as they were.
            if (assembly == null)
            {
                StatusText = "Unable to load assembly '" + DllFilePath + "'. Canceled.";
                return;
            }
            // Cleared only now, so the messages of this run start from an empty text.
            Output = "";

            // Create members
            DocerTree docerTree = DocerTree.Instance;
            // DocerTree is reached through a static Instance, so the same tree object serves every
            // run; it is cleared here before the reflection pass adds the new assembly.
            docerTree.Clear();
            // Reflection runs first because the XML pass only attaches text to nodes it can look
            // up; XML entries for members that reflection did not add are reported as "Unable to
            // find".
            ReadMembers(assembly);

            // Read members from XML
            String xmlPath = XmlFilePath;
            XmlDocument xmlDocument = new XmlDocument();
            // Without a path or an existing file the document stays empty. A file that exists but
            // is not well-formed makes Load throw, and that exception is not caught here.
            if (!string.IsNullOrEmpty(xmlPath) && File.Exists(xmlPath)) xmlDocument.Load(xmlPath);
            // The root element, whether or not the file starts with an XML declaration. If the
            // file was not loaded, this is null and the XML pass is skipped below.
            XmlNode doxygen = xmlDocument.DocumentElement;
            // The loop keeps the last child named "assembly" and the last child named "members";
            // other children of the root are ignored.
            XmlNode assemblyNode = null;
            XmlNode membersNode = null;
            if (doxygen != null)
            {
                foreach (XmlNode node in doxygen.ChildNodes)
                {
                    if (node != null && node.Name == "assembly") assemblyNode = node;
                    if (node != null && node.Name == "members") membersNode = node;
                }
            }
            // The XML pass runs only when both children exist. The "assembly" element is tested
            // for presence only; its content is not read here.
            if (assemblyNode != null && membersNode != null) ReadMembers(membersNode);
            // Write image file
            WriteImageFiles(outputFolderPath);
            // Write welcome file
            if (docerTree.RootNodes.Count > 0 && docerTree.RootNodes[0] != null)
            {
                // RootNodes is sorted by name and the first node after sorting is handed to both
                // writers; each writer checks that it is an Assembly node and writes nothing
                // otherwise.
                docerTree.RootNodes.Sort(delegate (DocerNode d1, DocerNode d2) { return d1.Name.CompareTo(d2.Name); });
                // Order matters: the welcome writer creates the members folder or deletes every
                // file in it, and the index writer then fills that folder with type and member
                // pages; in the reverse order the new pages would be deleted.
                WriteWelcomeFile(outputFolderPath, docerTree.RootNodes[0]);
                WriteIndexFile(outputFolderPath, docerTree.RootNodes[0]);
            }
        }

        /// <summary>
        /// ActionArea widget and button Command method.
        /// </summary>
        /// <param name="o">Parameter object.</param>
        /// <returns>Returns true if it is save to execute the method.
        /// Returns false to disable the command.</returns>
        private Boolean ActionareaCompile_CanAction(object o)
        {
            // Returns true unconditionally; a missing or unreadable DLL is handled inside the
            // action by the output-path and load checks.
            return true;
        }

        // Create the OnPropertyChanged method to raise the event
        private void OnPropertyChanged(string propertyName)
        {
            // With no subscriber the call does nothing. The event field is read twice, once for
            // the test and once for the call.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Action implementations
        #region Methods =========================================================

        /// <summary>
        /// Returns the CSS style block of the generated HTML pages.
        /// </summary>
        private String HtmlStyle()
        {
            // Every generated page embeds this same block. The index uses calcC for the left
            // panel, 8px from the left and 280px wide, and calcD for the right panel starting at
            // 300px; its standard width calc(100vw - 312px) is 968px on a 1280px wide viewport.
            // The table classes shape the member tables, code marks inline and block code, and
            // compact tightens the index lines.
            return "    <style type=\"text/css\">\n" +
                   "      .compact {line-height: 0.8em;}\n" +
                   "      .gray {background: #C0C0C0;}\n" +
                   "      .typemembertable {border: 1px solid #BBBBBB; border-collapse: collapse; width: 100%}\n" +
                   "      .typememberrow {border-collapse: collapse;}\n" +
                   "      .typememberrow_greay {border-collapse: collapse; background: #C0C0C0;}\n" +
                   "      .typemembercell {border: 1px solid #BBBBBB; border-collapse: collapse;}\n" +
                   "      .blankcell {border: 0;}\n" +
                   "      .code {font-weight: bold; font-size: smaller; font-family: Consolas,Monaco,Lucida Console,Liberation Mono,DejaVu Sans Mono,Bitstream Vera Sans Mono,Courier New, monospace;}\n" +
                   "      .calcC {position:absolute; left:8px; width:280px; height: 93%; height: calc(100vh - 7em);}\n" +
                   "      .calcD {position:absolute; left:300px; width: 90%; height: 93%; height: calc(100vh - 7em); /* Firefox */ width: -moz-calc(75% - 100px); /* WebKit */ width: -webkit-calc(75% - 100px); /* Opera */ width: -o-calc(75% - 100px); /* Standard */ width: calc(100vw - 312px);}\n" +
                   "    </style>";
        }

        /// <summary>
        /// Fills the tree from reflection: one assembly node, one node per type, and under each
        /// type its fields, properties, constructors, methods and events, with names converted to
        /// the display forms that the XML pass and the page writers later look up.
        /// </summary>
        private void ReadMembers(Assembly assembly)
        {
            DocerTree docerTree = DocerTree.Instance;

            // Checked after the singleton is fetched; a null assembly leaves the tree as it is.
            if (assembly == null) return;

            try
            {
                // The assembly node is keyed by the file name of the manifest module, for example
                // "Widgets.dll".
                DocerNode docerNodeAssembly = docerTree.FindOrCreateAssemblyDocerNode(assembly.ManifestModule.Name);
                if (docerNodeAssembly != null)
                {
                    // This is the runtime type of the Assembly object itself, not a type defined
                    // in the loaded library.
                    docerNodeAssembly.DeterminedType = assembly.GetType();
                    StatusText = "Read assembly file '" + DllFilePath + "' for type details.";
                    // GetTypes throws if any type cannot be loaded; that exception reaches the
                    // catch at the end, stops the whole read and keeps the types already added.
                    foreach (var type in assembly.GetTypes())
                    {
                        // Types whose full name ends in NamespaceDoc get no type node; the XML
                        // pass uses their entries to document the namespace instead.
                        if (type.FullName.EndsWith("NamespaceDoc"))
                        {
                            continue;
                        }

                        // Types whose names contain "PrivateImplementationDetails" or
                        // "$ArrayType$" are left out of the tree.
                        if (!type.FullName.Contains("PrivateImplementationDetails") && !type.FullName.Contains("$ArrayType$"))
                        {
                            // The cleaned name is both the lookup argument and the stored
                            // FullName. The XML pass and the inheritance listing convert names
                            // with the same helper, which is how they reach this node again.
                            String cleanName = DocerNode.ToDisplayFriendlyTypeName(type.FullName);

                            // Note a type
                            DocerNode docerNodeType = docerNodeAssembly.FindOrCreateTypeDocerNode(cleanName);
                            if (docerNodeType != null)
                            {
                                // Set basic data
                                docerNodeType.DeterminedType = type;
                                docerNodeType.FullName = cleanName;
                                docerNodeType.Attributes = type.Attributes.ToString();
                                docerNodeType.BaseType = type.BaseType;
                                // RootType starts at the direct base and climbs until it reaches
                                // System.Enum, a type the IsStruct extension accepts, or a type
                                // with no base. Example: for C : B, B : A and A : object it goes
                                // B, then A, then object, whose BaseType is null. An enum stops at
                                // once on System.Enum.
                                docerNodeType.RootType = type.BaseType;
                                while (docerNodeType.RootType != null && docerNodeType.RootType != typeof(System.Enum) && docerNodeType.RootType.IsStruct() == false && docerNodeType.RootType.BaseType != null) docerNodeType.RootType = docerNodeType.RootType.BaseType;
                                // Interfaces are joined by short name with ", ", including those
                                // inherited from base types, and the whole list is cleaned in one
                                // call. Example: IDisposable and IComparable give "IDisposable,
                                // IComparable". A type without interfaces keeps an empty string,
                                // which the type page reports as no interfaces implemented.
                                String interfaces = "";
                                foreach (var ifs in type.GetInterfaces())
                                {
                                    if (interfaces == "") interfaces += ifs.Name;
                                    else interfaces +=  ", " + ifs.Name;
                                }
                                docerNodeType.Interfaces = DocerNode.ToDisplayFriendlyTypeName(interfaces);

                                // Note fields
                                for (int i=0; i<8; i++)
                                {
                                    // Eight passes cover public and non-public, instance and
                                    // static, first including inherited members and then, in
                                    // passes 4 to 7, with DeclaredOnly. A member returned by
                                    // several passes has its BindingFlags overwritten each time,
                                    // so the last pass that returns it decides the stored value;
                                    // for a declared member that is one of the DeclaredOnly
                                    // passes.
                                    BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
                                    if (i == 0) flags = BindingFlags.Instance | BindingFlags.Public;
                                    else if (i == 1) flags = BindingFlags.Static | BindingFlags.Public;
                                    else if (i == 2) flags = BindingFlags.Instance | BindingFlags.NonPublic;
                                    else if (i == 3) flags = BindingFlags.Static | BindingFlags.NonPublic;
                                    else if (i == 4) flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public;
                                    else if (i == 5) flags = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public;
                                    else if (i == 6) flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic;
                                    else flags = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.NonPublic;
                                    // When inherited members are hidden, DeclaredOnly joins every
                                    // pass, so passes 0 to 3 return the same members as passes 4
                                    // to 7.
                                    if (_showObjectInheritedMember == false) flags |= BindingFlags.DeclaredOnly;

                                    foreach (var field in type.GetFields(flags))
                                    {
                                        // The name has every "System." removed before it is
                                        // passed, together with the Field kind, to
                                        // FindOrCreateTypeMember.
                                        TypeMemberDocerNode fieldDocerNode = docerNodeType.FindOrCreateTypeMember(field.Name.Replace("System.", ""), TypeMemberDocerNodeType.Field);
                                        fieldDocerNode.BindingFlags = flags;
                                        fieldDocerNode.Attributes = field.Attributes.ToString();
                                        // DataType keeps the full reflection text of the field
                                        // type, for example "System.Int32", while the declaring
                                        // type is cleaned and any "&" becomes " ByRef". The
                                        // writers compare DeclaringType with the type's FullName
                                        // to decide on an "Inherited from" note.
                                        fieldDocerNode.DataType = field.FieldType.ToString();
                                        fieldDocerNode.DeclaringType = DocerNode.ToDisplayFriendlyTypeName(field.DeclaringType.ToString()).Replace("&", " ByRef");
                                    }
                                }
                                // Sorted once after all eight passes with culture-sensitive string
                                // comparison, so the Fields table lists names alphabetically.
                                docerNodeType.FieldMember.Sort(delegate (TypeMemberDocerNode d1, TypeMemberDocerNode d2) { return d1.Name.CompareTo(d2.Name); });

                                // Note properties
                                for (int i = 0; i < 8; i++)
                                {
                                    BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
                                    if (i == 0) flags = BindingFlags.Instance | BindingFlags.Public;
                                    else if (i == 1) flags = BindingFlags.Static | BindingFlags.Public;
                                    else if (i == 2) flags = BindingFlags.Instance | BindingFlags.NonPublic;
                                    else if (i == 3) flags = BindingFlags.Static | BindingFlags.NonPublic;
                                    else if (i == 4) flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public;
                                    else if (i == 5) flags = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public;
                                    else if (i == 6) flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic;
                                    else flags = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.NonPublic;
                                    if (_showObjectInheritedMember == false) flags |= BindingFlags.DeclaredOnly;

                                    // Properties follow the same eight-pass scheme as fields,
                                    // including the DeclaredOnly rule and the overwritten
                                    // BindingFlags.
                                    foreach (var property in type.GetProperties(flags))
                                    {
                                        TypeMemberDocerNode propertyDocerNode = docerNodeType.FindOrCreateTypeMember(property.Name.Replace("System.", ""), TypeMemberDocerNodeType.Property);
                                        propertyDocerNode.BindingFlags = flags;
                                        propertyDocerNode.Attributes = property.Attributes.ToString();
                                        // As for fields, DataType is the raw reflection text of
                                        // the property type and appears unchanged on the detail
                                        // page.
                                        propertyDocerNode.DataType = property.PropertyType.ToString();
                                        propertyDocerNode.DeclaringType = DocerNode.ToDisplayFriendlyTypeName(property.DeclaringType.ToString()).Replace("&", " ByRef");
                                    }
                                }
                                // Sorted after all passes, so the Properties table is
                                // alphabetical.
                                docerNodeType.PropertyMember.Sort(delegate (TypeMemberDocerNode d1, TypeMemberDocerNode d2) { return d1.Name.CompareTo(d2.Name); });
                                // Note constructors
                                for (int i = 0; i < 8; i++)
                                {
                                    BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
                                    if (i == 0) flags = BindingFlags.Instance | BindingFlags.Public;
                                    else if (i == 1) flags = BindingFlags.Static | BindingFlags.Public;
                                    else if (i == 2) flags = BindingFlags.Instance | BindingFlags.NonPublic;
                                    else if (i == 3) flags = BindingFlags.Static | BindingFlags.NonPublic;
                                    else if (i == 4) flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public;
                                    else if (i == 5) flags = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public;
                                    else if (i == 6) flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic;
                                    else flags = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.NonPublic;
                                    if (_showObjectInheritedMember == false) flags |= BindingFlags.DeclaredOnly;

                                    // Constructor names come from ConstructorInfo.ToString.
                                    // Example: "Void .ctor(Int32, System.String)" loses "System."
                                    // and the text up to the first blank, giving ".ctor(Int32,
                                    // String)", and becomes "#ctor(Int32, String)" before the
                                    // display helper runs. The "#ctor" form is the one XML
                                    // documentation IDs use; a static ".cctor" is not touched by
                                    // that replacement.
                                    foreach (var ctor in type.GetConstructors(flags))
                                    {
                                        string constructorSignature = ctor.ToString().Replace("System.", "");
                                        int spaceIdx = constructorSignature.IndexOf(' ');
                                        constructorSignature = spaceIdx > 0 ? constructorSignature.Substring(spaceIdx + 1) : constructorSignature;
                                        constructorSignature = TypeMemberDocerNode.UnqualifyParameters(constructorSignature, true);
                                        constructorSignature = TypeMemberDocerNode.ToDisplayFriendlyName(constructorSignature.Replace(".ctor", "#ctor"), true);
                                        // Constructors are stored with the Method kind in the same
                                        // MethodMember list as methods; the page writers tell them
                                        // apart only by the "#ctor" and "cctor" name tests.
                                        TypeMemberDocerNode constructorDocerNode = docerNodeType.FindOrCreateTypeMember(constructorSignature, TypeMemberDocerNodeType.Method);
                                        constructorDocerNode.BindingFlags = flags;
                                        constructorDocerNode.Attributes = ctor.Attributes.ToString();
                                        // Nested type names carry "+" in reflection text; it
                                        // becomes "." so the declaring type reads in the dotted
                                        // form used for FullName. Constructors get no DataType.
                                        constructorDocerNode.DeclaringType = DocerNode.ToDisplayFriendlyTypeName(ctor.DeclaringType.ToString().Replace("+", "."));
                                    }
                                }
                                // Constructors and methods share MethodMember; this sort runs
                                // before methods are added, and the sort after the methods
                                // pass sorts the merged list again.
                                docerNodeType.MethodMember.Sort(delegate (TypeMemberDocerNode d1, TypeMemberDocerNode d2) { return d1.Name.CompareTo(d2.Name); });

                                // Note methods
                                for (int i = 0; i < 8; i++)
                                {
                                    BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
                                    if (i == 0) flags = BindingFlags.Instance | BindingFlags.Public;
                                    else if (i == 1) flags = BindingFlags.Static | BindingFlags.Public;
                                    else if (i == 2) flags = BindingFlags.Instance | BindingFlags.NonPublic;
                                    else if (i == 3) flags = BindingFlags.Static | BindingFlags.NonPublic;
                                    else if (i == 4) flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public;
                                    else if (i == 5) flags = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public;
                                    else if (i == 6) flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic;
                                    else flags = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.NonPublic;
                                    if (_showObjectInheritedMember == false) flags |= BindingFlags.DeclaredOnly;

                                    foreach (var method in type.GetMethods(flags))
                                    {
                                        // Property accessors are skipped by their "get_" and
                                        // "set_" prefixes; event accessors such as "add_" and
                                        // "remove_" are not filtered and appear as methods.
                                        if (method.Name.StartsWith("get_") || method.Name.StartsWith("set_")) continue;
                                        string methodSignature = method.ToString().Replace("System.", "");
                                        int spaceIdx = methodSignature.IndexOf(' ');
                                        // Example: "Int32 Add(Int32, Int32)" drops the return type
                                        // up to the first blank and becomes "Add(Int32, Int32)";
                                        // any "&" still present after the display helper becomes "
                                        // ByRef". The return type is kept separately in DataType.
                                        methodSignature = spaceIdx > 0 ? methodSignature.Substring(spaceIdx + 1) : methodSignature;
                                        methodSignature = TypeMemberDocerNode.UnqualifyParameters(methodSignature, true);
                                        methodSignature = TypeMemberDocerNode.ToDisplayFriendlyName(methodSignature, true).Replace("&", " ByRef");
                                        // Overloads get separate nodes because the name passed
                                        // here includes the parameter list, not only the method
                                        // name.
                                        TypeMemberDocerNode methodDocerNode = docerNodeType.FindOrCreateTypeMember(methodSignature, TypeMemberDocerNodeType.Method);
                                        methodDocerNode.BindingFlags = flags;
                                        methodDocerNode.Attributes = method.Attributes.ToString();
                                        methodDocerNode.DataType = method.ReturnType.ToString();
                                        methodDocerNode.DeclaringType = DocerNode.ToDisplayFriendlyTypeName(method.DeclaringType.ToString().Replace("+", "."));
                                    }
                                }
                                docerNodeType.MethodMember.Sort(delegate (TypeMemberDocerNode d1, TypeMemberDocerNode d2) { return d1.Name.CompareTo(d2.Name); });

                                // Note events
                                for (int i = 0; i < 8; i++)
                                {
                                    BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
                                    if (i == 0) flags = BindingFlags.Instance | BindingFlags.Public;
                                    else if (i == 1) flags = BindingFlags.Static | BindingFlags.Public;
                                    else if (i == 2) flags = BindingFlags.Instance | BindingFlags.NonPublic;
                                    else if (i == 3) flags = BindingFlags.Static | BindingFlags.NonPublic;
                                    else if (i == 4) flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public;
                                    else if (i == 5) flags = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public;
                                    else if (i == 6) flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic;
                                    else flags = BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.NonPublic;
                                    if (_showObjectInheritedMember == false) flags |= BindingFlags.DeclaredOnly;

                                    foreach (var evi in type.GetEvents(flags))
                                    {
                                        // Events are named without a parameter list, and the
                                        // display helper is called with false where methods and
                                        // constructors pass true.
                                        string eventSignature = evi.Name.Replace("System.", "");
                                        eventSignature = TypeMemberDocerNode.ToDisplayFriendlyName(eventSignature, false).Replace("&", " ByRef");
                                        TypeMemberDocerNode eventDocerNode = docerNodeType.FindOrCreateTypeMember(eventSignature, TypeMemberDocerNodeType.Event);
                                        eventDocerNode.BindingFlags = flags;
                                        eventDocerNode.Attributes = evi.Attributes.ToString();
                                        // The delegate type of the event, for example
                                        // "System.EventHandler", becomes its DataType.
                                        eventDocerNode.DataType = evi.EventHandlerType.ToString();
                                        eventDocerNode.DeclaringType = DocerNode.ToDisplayFriendlyTypeName(evi.DeclaringType.ToString().Replace("+", "."));
                                    }
                                }
                                // Sorted after all passes, so the Events table is alphabetical.
                                docerNodeType.EventMember.Sort(delegate (TypeMemberDocerNode d1, TypeMemberDocerNode d2) { return d1.Name.CompareTo(d2.Name); });
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception abandons the remaining types, keeps those already added, and
                // appends the message and stack trace to Output as well as writing them to the
                // console.
                if (!string.IsNullOrEmpty(Output)) Output += "\nERROR " + exc.Message + "\n" + exc.StackTrace;
                else Output = "ERROR " + exc.Message + "\n" + exc.StackTrace;
                Console.WriteLine(exc.Message + "\n" + exc.StackTrace);
            }
        }

        /// <summary>
        /// Enriches the reflection tree from the children of the documentation's members element.
        /// Each child's name attribute starts with a kind prefix (T:, F:, P:, M:, E:); the rest is
        /// normalised like the reflection names, looked up in the tree, and the child tags are
        /// copied as inner XML. Entries without a matching node are listed in Output.
        /// </summary>
        private void ReadMembers(XmlNode membersNode)
        {
            DocerTree docerTree = DocerTree.Instance;
            XmlNode memberElement = null;

            try
            {
                // Set once for the whole pass; individual members do not update the status.
                StatusText = "Read XML file '" + XmlFilePath + "' for type details.";

                // For each child node of 'members' node, extract details
                for (int i = 0; i < membersNode.ChildNodes.Count; i++)
                {
                    memberElement = membersNode.ChildNodes[i];
                    // Text, whitespace and comment nodes carry no attributes and are skipped here.
                    if (memberElement != null && memberElement.Attributes != null && memberElement.Attributes.Count > 0)
                    {
                        // An element without a name attribute yields "" and is skipped by the next
                        // test.
                        string name = memberElement.AttributeValue("name", "");

                        if (!string.IsNullOrEmpty(name))
                        {
                            if (name.StartsWith("T:"))
                            {
                                // Example: "T:Widgets.Panel" becomes "Widgets.Panel" and is
                                // cleaned by the same helper used when the node was created.
                                string typeName = DocerNode.ToDisplayFriendlyTypeName(name.Replace("T:", ""));

                                DocerNode typeDocerNode;
                                // A type named NamespaceDoc documents its namespace:
                                // "T:Widgets.NamespaceDoc" looks up the namespace node "Widgets".
                                // When that node is missing nothing is reported, unlike missing
                                // types.
                                if (typeName.EndsWith("NamespaceDoc"))
                                {
                                    // Namespace
                                    DocerNode namespaceDocerNode = docerTree.FindDocerNode(typeName.Replace(".NamespaceDoc", ""), DocerNodeType.Namespace);
                                    if (namespaceDocerNode != null)
                                    {
                                        // Get details
                                        foreach (XmlNode node in memberElement)
                                        {
                                            // Tags are stored as inner XML, so nested code, see
                                            // and inline-code markup survives for FormatText and
                                            // ExtractCode. A repeated code or summary tag keeps
                                            // only the last one, while example and remarks tags
                                            // accumulate in document order.
                                            if (node.Name == "code") namespaceDocerNode.Code = node.InnerXml;
                                            if (node.Name == "example") namespaceDocerNode.Examples.Add(node.InnerXml);
                                            if (node.Name == "summary") namespaceDocerNode.Summary = node.InnerXml;
                                            if (node.Name == "remarks") namespaceDocerNode.Remarks.Add(node.InnerXml);
                                        }
                                    }
                                }
                                else
                                {
                                    // type
                                    typeDocerNode = docerTree.FindDocerNode(typeName, DocerNodeType.Type);
                                    // The lookup searches the whole tree by the cleaned type name,
                                    // not only the current assembly node.
                                    if (typeDocerNode != null)
                                    {
                                        // Get details
                                        foreach (XmlNode node in memberElement)
                                        {
                                            if (node.Name == "code") typeDocerNode.Code = node.InnerXml;
                                            if (node.Name == "example") typeDocerNode.Examples.Add(node.InnerXml);
                                            if (node.Name == "summary") typeDocerNode.Summary = node.InnerXml;
                                            if (node.Name == "remarks") typeDocerNode.Remarks.Add(node.InnerXml);
                                        }
                                    }
                                    else
                                    {
                                        // Missing types are reported in Output and on the console
                                        // but do not stop the pass.
                                        if (!string.IsNullOrEmpty(Output)) Output += "\nUnable to find type '" + typeName + "'.";
                                        else Output = "Unable to find type '" + typeName + "'.";
                                        Console.WriteLine("Unable to find type '" + typeName + "'.");
                                    }
                                }
                            }
                            else if (name.StartsWith("F:"))
                            {
                                // Field
                                string typeMemberName = name.Replace("F:", "").Replace("System.", "");
                                // Example: "F:Widgets.Panel.Count" is looked up as
                                // "Widgets.Panel.Count" with the Field kind; how the dotted name
                                // is split into type and member is up to FindTypeMemberDocerNode.
                                TypeMemberDocerNode memberDocerNode = docerTree.FindTypeMemberDocerNode(typeMemberName, TypeMemberDocerNodeType.Field);
                                if (memberDocerNode != null)
                                {
                                    // Get details
                                    foreach (XmlNode node in memberElement)
                                    {
                                        if (node.Name == "code") memberDocerNode.Code = node.InnerXml;
                                        if (node.Name == "example") memberDocerNode.Examples.Add(node.InnerXml);
                                        if (node.Name == "remarks") memberDocerNode.Remarks.Add(node.InnerXml);
                                        if (node.Name == "summary") memberDocerNode.Summary = node.InnerXml;
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(Output)) Output += "\nUnable to find field '" + typeMemberName + "'.";
                                    else Output = "Unable to find field '" + typeMemberName + "'.";
                                    Console.WriteLine("Unable to find field '" + typeMemberName + "'.");
                                }
                            }
                            else if (name.StartsWith("P:"))
                            {
                                // Property
                                string typeMemberName = name.Replace("P:", "").Replace("System.", "");
                                TypeMemberDocerNode memberDocerNode = docerTree.FindTypeMemberDocerNode(typeMemberName, TypeMemberDocerNodeType.Property);
                                if (memberDocerNode != null)
                                {
                                    // Get details
                                    foreach (XmlNode node in memberElement)
                                    {
                                        if (node.Name == "code") memberDocerNode.Code = node.InnerXml;
                                        if (node.Name == "example") memberDocerNode.Examples.Add(node.InnerXml);
                                        // Property entries also take exception and value tags; the
                                        // value text is shown as Value on the property's detail
                                        // page.
                                        if (node.Name == "exception") memberDocerNode.Exceptions.Add(node.InnerXml);
                                        if (node.Name == "remarks") memberDocerNode.Remarks.Add(node.InnerXml);
                                        if (node.Name == "summary") memberDocerNode.Summary = node.InnerXml;
                                        if (node.Name == "value") memberDocerNode.Value = node.InnerXml;
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(Output)) Output += "\nUnable to find property '" + typeMemberName + "'.";
                                    else Output = "Unable to find property '" + typeMemberName + "'.";
                                    Console.WriteLine("Unable to find property '" + typeMemberName + "'.");
                                }
                            }
                            else if (name.StartsWith("M:"))
                            {
                                // Method
                                string typeMemberName = TypeMemberDocerNode.UnqualifyParameters(name.Replace("M:", "").Replace("System.", ""), true);
                                // XML method IDs list fully qualified parameter types, for example
                                // "M:Widgets.Panel.Add(System.Int32,System.Int32)". After
                                // "System." is dropped they pass through the same
                                // UnqualifyParameters and ToDisplayFriendlyName calls as the
                                // reflection signatures, so both sides are normalised by the same
                                // code before the lookup.
                                typeMemberName = TypeMemberDocerNode.ToDisplayFriendlyName(typeMemberName, true);
                                TypeMemberDocerNode memberDocerNode = docerTree.FindTypeMemberDocerNode(typeMemberName, TypeMemberDocerNodeType.Method);
                                if (memberDocerNode != null)
                                {
                                    // Get details
                                    foreach (XmlNode node in memberElement)
                                    {
                                        if (node.Name == "code") memberDocerNode.Code = node.InnerXml;
                                        if (node.Name == "example") memberDocerNode.Examples.Add(node.InnerXml);
                                        if (node.Name == "exception") memberDocerNode.Exceptions.Add(node.InnerXml);
                                        // The parameter name is the value of the first attribute
                                        // of the param tag, which in standard documentation is
                                        // name; a tag without attributes gets an empty name.
                                        // Parameters are added in document order.
                                        if (node.Name == "param") memberDocerNode.Parameters.Add(new StringAssociation(node.Attributes.Count > 0 && node.Attributes[0] != null ? node.Attributes[0].Value : "", node.InnerXml));
                                        if (node.Name == "remarks") memberDocerNode.Remarks.Add(node.InnerXml);
                                        // Only the last returns tag is kept.
                                        if (node.Name == "returns") memberDocerNode.Returns = node.InnerXml;
                                        if (node.Name == "summary") memberDocerNode.Summary = node.InnerXml;
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(Output)) Output += "\nUnable to find method '" + typeMemberName + "'.";
                                    else Output = "Unable to find method '" + typeMemberName + "'.";
                                    Console.WriteLine("Unable to find method '" + typeMemberName + "'.");
                                }
                            }
                            else if (name.StartsWith("E:"))
                            {
                                // Event
                                string typeMemberName = name.Replace("E:", "").Replace("System.", "");
                                // Event entries are looked up by the dotted name alone, matching
                                // the parameter-less names given to events by the reflection pass.
                                TypeMemberDocerNode memberDocerNode = docerTree.FindTypeMemberDocerNode(typeMemberName, TypeMemberDocerNodeType.Event);
                                if (memberDocerNode != null)
                                {
                                    // Get details
                                    foreach (XmlNode node in memberElement)
                                    {
                                        if (node.Name == "code") memberDocerNode.Code = node.InnerXml;
                                        if (node.Name == "example") memberDocerNode.Examples.Add(node.InnerXml);
                                        if (node.Name == "exception") memberDocerNode.Exceptions.Add(node.InnerXml);
                                        // Param tags on events fill the Arguments table of the
                                        // event's detail page.
                                        if (node.Name == "param") memberDocerNode.Parameters.Add(new StringAssociation(node.Attributes.Count > 0 && node.Attributes[0] != null ? node.Attributes[0].Value : "", node.InnerXml));
                                        if (node.Name == "remarks") memberDocerNode.Remarks.Add(node.InnerXml);
                                        if (node.Name == "summary") memberDocerNode.Summary = node.InnerXml;
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(Output)) Output += "\nUnable to find event '" + typeMemberName + "'.";
                                    else Output = "Unable to find event '" + typeMemberName + "'.";
                                    Console.WriteLine("Unable to find event '" + typeMemberName + "'.");
                                }
                            }
                            else
                            {
                                // Every other prefix, including "N:", lands here and is reported
                                // as unknown.
                                if (!string.IsNullOrEmpty(Output)) Output += "\nUnknown element type: " + name;
                                else Output = "Unknown element type: " + name;
                                Console.WriteLine("Unknown element type: " + name);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception ends the pass early; tags already copied stay on their nodes and
                // the page writers still run.
                if (!string.IsNullOrEmpty(Output)) Output += "\nERROR " + exc.Message + "\n" + exc.StackTrace;
                else Output = "ERROR " + exc.Message + "\n" + exc.StackTrace;
                Console.WriteLine("ERROR " + exc.Message + "\n" + exc.StackTrace);
            }
        }

        /// <summary>
        /// Returns the inner text of the first child of the given element, or "" when the element
        /// is null or has no children.
        /// </summary>
        private String GetAssemblyName(XmlNode assemblyNode)
        {
            if (assemblyNode != null && assemblyNode.ChildNodes != null && assemblyNode.ChildNodes.Count > 0) return assemblyNode.ChildNodes[0].InnerText;
            return "";
        }

        /// <summary>
        /// Writes the fixed set of icons the pages refer to, as ./images/ from _index.html and
        /// ../images/ from pages in the members folder. The folder is created when missing, and
        /// each file is rewritten on every run.
        /// </summary>
        public void WriteImageFiles(String outputFolderPath)
        {
            // Create folder 'images'
            string imagesFolderName = outputFolderPath + "images" + Path.DirectorySeparatorChar;
            DirectoryInfo outputDirectory = new DirectoryInfo(imagesFolderName);
            // Creating the folder first lets the WriteAllBytes calls below assume it exists.
            if (!outputDirectory.Exists) outputDirectory.Create();

            // Each string holds the bytes of one image as hexadecimal text, two digits per byte,
            // and StringToByteArray turns it back into bytes without further processing.
            String absFile = "47494638396110001000B300000073D63994DE5A7BA56363636384AD6394DE7B7B7B7B9CBDFFFFDEFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF21F904010000FF002C000000001000100000044030C949AB9566DC9B773501A079D2110A64020A80489A0601A09B51A0B27B999AD1D29F003037A21C0A83E4C0370B0225440A688090B68A868C52A2DCA6BE9E08003B";
            String clsFile = "47494638396110001000B3FF00000000FF00FF00FFFF009999C0C0C0FFFF0099990099000099999900000000000000000000000000000000000000000021F90401000004002C0000000010001000000443904802A6BD12948AAF2E5B377D856170630696A717709A0920340D04C701B71242E13A0B8AE0A30445C41432B9B41429CD1A4030144D0783AA4780D56200D9A6521201003B";
            String cstFile = "47494638396110001000A2FF00000000FFFFFFC0C0C0CCCCCC99999900000000000000000021F90401000002002C000000001000100040032E28BADC4C61C429812338672780FF1F277290644ED643ADE9E8BEF0489C74ABCCD167DA023EE8B9866FF58B193909003B";
            String deFile = "47494638396110001000A2FF00000000FFFFFFFF00FF990099C0C0C0CCCCCC99999900000021F90401000004002C000000001000100000034D48BAD0BE5099422B88CBC47231D110071964699A9711146BCB026DCACEB1008B2AFD0A3C2C4FA45583674BB96A80620A58207106B641E3739C01A452590018E434705517E0457098CF0F8F3A01003B";
            String enFile = "47494638396110001000A2FF00000000C0C0C0FFFF00CCCCCC99999900000000000000000021F90401000001002C000000001000100040033418BADC4A62C409A6042E40C905DE96978D6403765F78956CEB12704C8CC4055403A6C9B077471F1BEE46D4D57CC35191E82A2500003B";
            String eiFile = "47494638396110001000B3FF00000000FFFFFFFF00FF9900990000FF00009900FFFF009999C0C0C0FFFF00999900FF0000990000CCCCCC99999900000021F90401000008002C000000001000100000044C10C949ABBD98BACD1D7649138E9EE588401A961528BE4927736AB305789E03F0ED1082C0A1104C19118E0000C108181007654BA83004068B8254136878BBDF2557A7134F1CC6F431C36E5B22003B";
            String eveFile = "4749463839610A000C00B3000067553C96782DA38F5CD0C093E78484F0B580E7CE5AF5D68EDEDED2E7E4D8EBE7DEF7EFDBEFE7E7FFF7E7F7F7F7FFFFFF21F9040100000F002C000000000A000C00000439F0BD36CE19430C696C2904E03C8BB11C20A0701E11ACA4090A88F4745EBA0A02201CA184ED5171D56CC580D09600068EC8827228490860D408003B";
            String errFile = "4749463839611000100091FF00FFFFFFC0C0C0FF0000CCCCCC21F90401000001002C000000001000100000022E8C8FA9CB3102C568B18A5501A8E9455D4D87057263B69906994688055F8707959078D6AD9CC4BC42933486C44501003B";
            String excFile = "47494638396110001000A2FF00000000FFFFFFC0C0C0CCCCCC99999900000000000000000021F90401000002002C000000001000100040033428BADC3B240A1280B595C04978FC04E00857698DA812411D7505B0E8B86F95DE78AE53706FCFBE9EACC10B0E1945DF51C7142400003B";
            String extFile = "4749463839610F001000B3000021448E7C2C7E3D69C86296F9964498B75CB7C96FC9DDB7E6EF9CEFFF9CFFF4C0F4F7D6F7EFDEEFF7DEF7F7E7F7FFFFFF21F9040100000F002C000000000F001000000452F0496698BC789A53335E8692209DF76C494A5A1E6120E9489885F1CA016DBF04910B83C1E55033047A3913A3760C2C1E8060661908B04C93C0E1121562B903C1170A880ACE5806E07CBE7AD4EDF143CD8A00003B";
            String fieFile = "47494638396110001000A2FF0000000000FFFF009999C0C0C099999900000000000000000021F90401000003002C000000001000100000032B38BADCFEB09128C3A4830461A9E61C007D5B00880F410204EA681ADB8E81A9BAA98D8F27B6ECBEA0109300003B";
            String forFile = "47494638396113001000B30D00CCCCFF3366CC6699FF5B84D6A3C2FF9999FF33669999CCFF99CCCC999999A3C2E0CCFFFF003399FFFFFF00000000000021F9040100000D002C000000001300100000043AB0C949ABBD38EBCD7901DDB40402C82904599419500CA9400A6CD2D8127004C4E0073C93E56038501801046661104A0C4A8CC219AA5AAFD84904003B";
            String gloFile = "47494638396110001000A2FF00000000FFFFFFFF00FF99009900FFFF009999C0C0C000000021F90401000006002C000000001000100000033968BADCAEE03D40A25C94D46BB22E96E311451962DA678A29690627A482B01077250D08FC0D809DC18067136184C41B03805436984E23479200003B";
            String impFile = "4749463839610A000A00B30000000000848484FFFF80FF808080FF8000FF8080FFFF0080FFFF80C0FF80FFFF0000FFFF0080FF0000FF4000FFFFFFFFFF21F904010000FF002C000000000A000A0000041CF0C949AB0D6166BD5F001C200202E80542AA82D8489A98669E9A6547003B";
            String infFile = "4749463839610A000A00B30900FF0400FF5D5AC6C3C6D6D3D6FFCF008486848C8E8C000000FFFFCEFFFFFF00000000000000000000000000000000000021F90401000009002C000000000A000A00000428D0C839440006E97D08DE5A772419478CE4569C439222C35120855B16436883FA0BA287A030E88A00003B";
            String inFile = "47494638396110001000A2FF00000000FFFFFF00009900FFFFC0C0C099999900000000000021F90401000004002C000000001000100000033B48BADCFE4DC849A9AA78AA12BAFF5DB17D43597A22C115EC00BC031BA485699FE1E60231EBAF3A130835FAC97CB3D110445B3237C6280B42AD3A12003B";
            String intFile = "47494638396110001000A2FF00000000FFFFFFC0C0C0CCCCCC99999900000000000000000021F90401000002002C000000001000100000033028BADCFE30CA09070164C80146E09A40104D169C96F861E375BE803870408D792829D4A102AEBD87E546291A8FC84902003B";
            String macFile = "47494638396110001000A2FF00000000FFFFFF0000FF00009900FFFFC0C0C000000000000021F90401000005002C000000001000100000032658BADCFE0EC84925BCAB4ECC97185F088ECC4004678A0603F30D702C779056D1B54DE17CDF24003B";
            String mapFile = "4749463839611000100080FF00000000C0C0C021F90401000001002C00000000100010000002148C8FA9CBED0F199820DA40E97DB9EE0F86A25300003B";
            String mapitFile = "47494638396110001000B3FF00000000FFFFFFFF00FF9900990000FF00009900FFFF009999C0C0C0999900FF0000990000CCCCCC99999900000000000021F90401000008002C000000001000100000044010C949ABBD386BC0BBFE55270260D59C68DA784813BC304C526E4308C151E0F3E4928B80017108F424AE43C21018280A465380419D568FAD9816BB1A894A9808003B";
            String metFile = "47494638396110000B00B300007C2C7E9B479CC56BC9D27BD29CA7ADD3B3C8EF98EFF7AAF7D6D6ADEBE7ADF7F7ADECD6ECF7D6F7F7DEF7F7E7F7FFFFFF21F9040100000F002C0000000010000B00000443F0C949DB70344F6BAEA6CB701C1D362908413C83411AE5F704026C078F9220E91A0C35580020A3010D81A144D77B2C7E03C090287B0AA480854CF20464B793C5F71101003B";
            String modFile = "47494638396110001000A2FF00000000FF00FF00FFFFC0C0C0FFFF0000000000000000000021F90401000003002C000000001000100000033938BADCBE003E482208F1816A6F6EC066611F244218A85803BBB64ED90A59C89621EDA5EFAAB798940D425B856680622F46534E8CB2A7F49900003B";
            String namFile = "47494638396110001000800000000000FFFFFF21F90401000001002C00000000100010000002228C8FA9CB01701E9388266B7084955F9F81E1A23962697EE4298EDDE4A1CD4CD74701003B";
            String opeFile = "4749463839611000100080FF00000000C0C0C021F90401000001002C00000000100010000002238C8F89A01DBCDC8B12CE07728E567AA58562F795CE78406463AD6978A146FBA9265200003B";
            String paraFile = "4749463839610A000A00B30000000000848484FFFF80FF808080FF8000FF8080FFFF0080FFFF80C0FF80FFFF0000FFFF0080FF0000FF4000FFFFFFFFFF21F9040100000F002C000000000A000A00000419F0C9496500750281F3DB5D067A1FF7895CE06D6A0504302945003B";
            String proFile = "47494638396110001000B30000362E2B40803270624CD2AD378E9E84CBC088A6BFEBD0D1D5FFEF6BFDE989D3E6FFE6EFF3EFF7FFF3FBFFF7FFFFFFFFFF21F9040100000F002C0000000010001000000466F0C9496B2DE514C289D004752402629A83C0514B399CC8301081611B048900A84C1B0A454E5028016429414D58F4140780A8407978B4168F8300AA92D0AA974F4B64612CCE02B2ED71B329D213F0C4615EBCD50676FB1E9F3BE8767C5E538485531688881100003B";
            String procFile = "47494638396111001000B30F00A754A8F09FF1EDE5ABEAD2EBCFB478F5EAF3EDE5D3A5AFADF5C630823183A481308E6D21F8D868DDBC5ACF88CFFFFFFF21F9040100000F002C0000000011001000000464F0C949DF70A56A7903DED435045E4609C271140EE97E20D0BA0120A1A9FAC8800B24A09D63E8F8011F06829230B000648928302960301402CE53DA24A0160D84623230361F5E46233C2627CE4802822136042586C6D57E97E8C57D7E0D0B7C7D05847D11003B";
            String retFile = "4749463839610A000A00B30000000000848484E7E784FFFF8080FF8080FFFF0080FFFF80C0FF80FFFF8080FF0000FFFF0080FF0000FF4000FFFFFFFFFF21F9040100000F002C000000000A000A00000418F0C949EB04C03E2072E51E058A5B5705E3695A411B6A5404003B";
            String sealFile = "47494638396110001000B30000107BBD1484CE2184CE2B8ECE3994CE52A5D662A9D66FB1DA7BBDDE8CBDE78CC6E7A0CEEFB5D6EFDEEFF7EFF7FFFFFFFF21F904010000FF002C000000001000100000045FF049B9C44261CD3D85F70537155F19841C01220829285CB312C4A112CD1678084D1F82018AE2B11106358F663310D47E2A1887E1191C6C20D143B1FB1096DA04A030081CB41316E27A463358EC0398B33E3818B5B668BDA9A111227A0F1100003B";
            String stcFile = "47494638396110001000B300000000001008001010003129004A4A00736300424242777777948400ADADADCECECED6C600EFEFEFF7E700FFFF00FFFFFF21F9040100000F002C0000000010001000000449F0C949ABBD386305442904005C89E09CA87001A7200ACB68B10EC04880B19ECD906725940321BB304488132231B3490E0547E33073F8440BEBAD32102A8B140360F0F15135E8F42402003B";
            String stcrtFile = "47494638396110001000B3FF00000000FFFFFFFF00FF99009900FFFF009999C0C0C0FFFF0099990000000000000000000000000000000000000000000021F90401000006002C0000000010001000000447D0C86900BD171C8BF3095B3769E08170187998C8997E6BEB7AA50C08E818B7B780A7B6C1C0F7CB9C080021312701109EC921B3F224140AC9A9F379B54C9B56AC8802108FC9E308003B";
            String stmFile = "4749463839611000100080FF00000000C0C0C021F90401000001002C00000000100010000002238C8FA9CBED6F809C9281784356B96A8E78D1B161C9559AE717A65B29B2DC04D5F65D00003B";
            String varFile = "47494638396110001000A2FF00000000FFFFFFC0C0C0CCCCCC99999900000000000000000021F90401000002002C000000001000100000033028BADCFE303A422B8924687D611E60D03D59009CE8D97CC0B601ABD6BAE64ACD2EFCE02FC4CB3E5A6D9742498E484102003B";
            String valFile = "47494638396110001000A2FF0000000000FFFF009999C0C0C0FFFF0099990099999900000021F90401000003002C000000001000100000033138BADCFE3042201920B45E82E52645910D23C981E20204E5150246BC06AC952A732008AD4AEB3C0FB034095670C7642501003B";

            // The file names are fixed by these calls, not by the variable names; for example
            // varFile is written as typedef.gif and valFile as union.gif. WriteAllBytes replaces
            // any existing file of the same name.
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "abstract.gif", StringToByteArray(absFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "class.gif", StringToByteArray(clsFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "constant.gif", StringToByteArray(cstFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "delegate.gif", StringToByteArray(deFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "enum.gif", StringToByteArray(enFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "enumitem.gif", StringToByteArray(eiFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "event.gif", StringToByteArray(eveFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "error.gif", StringToByteArray(errFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "exception.gif", StringToByteArray(excFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "extensionmethod.gif", StringToByteArray(extFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "field.gif", StringToByteArray(fieFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "foreward.gif", StringToByteArray(forFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "global.gif", StringToByteArray(gloFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "import.gif", StringToByteArray(impFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "info.gif", StringToByteArray(infFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "intrinsic.gif", StringToByteArray(inFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "interface.gif", StringToByteArray(intFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "macro.gif", StringToByteArray(macFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "map.gif", StringToByteArray(mapFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "mapitem.gif", StringToByteArray(mapitFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "modul.gif", StringToByteArray(modFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "method.gif", StringToByteArray(metFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "namespace.gif", StringToByteArray(namFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "operator.gif", StringToByteArray(opeFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "parameter.gif", StringToByteArray(paraFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "property.gif", StringToByteArray(proFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "protectedmethod.gif", StringToByteArray(procFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "sealed.gif", StringToByteArray(sealFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "return.gif", StringToByteArray(retFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "static.gif", StringToByteArray(stcFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "struct.gif", StringToByteArray(stcrtFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "template.gif", StringToByteArray(stmFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "typedef.gif", StringToByteArray(varFile));
            System.IO.File.WriteAllBytes(outputFolderPath + "images" + Path.DirectorySeparatorChar + "union.gif", StringToByteArray(valFile));
        }

        /// <summary>
        /// Colours C# keywords by wrapping them in blue font tags with plain string replacement.
        /// The code is not parsed, so a keyword inside a string literal or a comment is coloured as
        /// well when its neighbours match.
        /// </summary>
        public string FormatCode(String code)
        {
            // Null and empty input are returned unchanged.
            if (code == null || string.IsNullOrEmpty(code)) return code;
            // Keywords are coloured only when bounded by blanks, by &nbsp; or by a preceding ">".
            // A keyword at the very start of the text or next to other punctuation stays plain.
            code = code.Replace(" public ", " <font color=\"blue\">public</font> ").Replace(" private ", " <font color=\"blue\">private</font> ");
            code = code.Replace(" protected ", " <font color=\"blue\">protected</font> ").Replace(" internal ", " <font color=\"blue\">internal</font> ");
            code = code.Replace(" class ", " <font color=\"blue\">class</font> ").Replace(" enum ", " <font color=\"blue\">enum</font> ");
            code = code.Replace(" abstract ", " <font color=\"blue\">abstract</font> ").Replace(" sealed ", " <font color=\"blue\">sealed</font> ");
            code = code.Replace(" typeof ", " <font color=\"blue\">typeof</font> ").Replace(" nameof ", " <font color=\"blue\">nameof</font> ");
            // The forms ending in "(" catch calls written without a blank before the bracket.
            // Example: in " if(x)" only the "if" gets wrapped and "(x)" follows it unchanged.
            code = code.Replace(" typeof(", " <font color=\"blue\">typeof</font>(").Replace(" nameof(", " <font color=\"blue\">nameof</font>(");
            code = code.Replace(" true ", " <font color=\"blue\">true</font> ").Replace(" false ", " <font color=\"blue\">false</font> ");
            code = code.Replace(" return ", " <font color=\"blue\">return</font> ").Replace(" null ", " <font color=\"blue\">null</font> ");
            code = code.Replace(" return(", " <font color=\"blue\">return</font>(").Replace(" void ", " <font color=\"blue\">void</font> ");
            code = code.Replace(" for ", " <font color=\"blue\">for</font> ").Replace(" do ", " <font color=\"blue\">do</font> ");
            code = code.Replace(" for(", " <font color=\"blue\">for</font>(").Replace(" do(", " <font color=\"blue\">do</font>(");
            code = code.Replace(" if ", " <font color=\"blue\">if</font> ").Replace(" else ", " <font color=\"blue\">else</font> ");
            code = code.Replace(" if(", " <font color=\"blue\">if</font>(").Replace(" elseif ", " <font color=\"blue\">elseif</font> ");
            // Each replacement puts a closing font tag right after the keyword, so the later
            // "&nbsp;" and ">" forms cannot match a keyword that is already wrapped, and no
            // keyword is coloured twice.
            code = code.Replace(" endfor ", " <font color=\"blue\">endfor</font> ").Replace(" endfor", " <font color=\"blue\">endfor</font>");

            // These replacements cover code that has already passed through ExtractCode, where
            // blanks were turned into &nbsp;.
            code = code.Replace("&nbsp;public&nbsp;", "&nbsp;<font color=\"blue\">public</font>&nbsp;").Replace("&nbsp;private&nbsp;", "&nbsp;<font color=\"blue\">private</font>&nbsp;");
            code = code.Replace("&nbsp;protected&nbsp;", "&nbsp;<font color=\"blue\">protected</font>&nbsp;").Replace("&nbsp;internal&nbsp;", "&nbsp;<font color=\"blue\">internal</font>&nbsp;");
            code = code.Replace("&nbsp;class&nbsp;", "&nbsp;<font color=\"blue\">class</font>&nbsp;").Replace("&nbsp;enum&nbsp;", "&nbsp;<font color=\"blue\">enum</font>&nbsp;");
            code = code.Replace("&nbsp;abstract&nbsp;", "&nbsp;<font color=\"blue\">abstract</font>&nbsp;").Replace("&nbsp;sealed&nbsp; ", "&nbsp;<font color=\"blue\">sealed</font>&nbsp;");
            code = code.Replace("&nbsp;typeof&nbsp;", "&nbsp;<font color=\"blue\">typeof</font>&nbsp;").Replace("&nbsp;nameof&nbsp;", "&nbsp;<font color=\"blue\">nameof</font>&nbsp;");
            code = code.Replace("&nbsp;typeof(", "&nbsp;<font color=\"blue\">typeof</font>(").Replace("&nbsp;nameof(", "&nbsp;<font color=\"blue\">nameof</font>(");
            code = code.Replace("&nbsp;true&nbsp;", "&nbsp;<font color=\"blue\">true</font>&nbsp;").Replace("&nbsp;false&nbsp;", "&nbsp;<font color=\"blue\">false</font>&nbsp;");
            code = code.Replace("&nbsp;return&nbsp;", "&nbsp;<font color=\"blue\">return</font>&nbsp;").Replace("&nbsp;null&nbsp;", "&nbsp;<font color=\"blue\">null</font>&nbsp;");
            code = code.Replace("&nbsp;return(", "&nbsp;<font color=\"blue\">return</font>(").Replace("&nbsp;void&nbsp;", "&nbsp;<font color=\"blue\">void</font>&nbsp;");
            code = code.Replace("&nbsp;for&nbsp;", "&nbsp;<font color=\"blue\">for</font>&nbsp;").Replace("&nbsp;do&nbsp;", "&nbsp;<font color=\"blue\">do</font>&nbsp;");
            code = code.Replace("&nbsp;for(", "&nbsp;<font color=\"blue\">for</font>(").Replace("&nbsp;do(", "&nbsp;<font color=\"blue\">do</font>(");
            code = code.Replace("&nbsp;if&nbsp;", "&nbsp;<font color=\"blue\">if</font>&nbsp;").Replace("&nbsp;else&nbsp;", "&nbsp;<font color=\"blue\">else</font>&nbsp;");
            code = code.Replace("&nbsp;if(", "&nbsp;<font color=\"blue\">if</font>(").Replace("&nbsp;elseif&nbsp;", "&nbsp;<font color=\"blue\">elseif</font>&nbsp;");
            code = code.Replace("&nbsp;endfor&nbsp;", "&nbsp;<font color=\"blue\">endfor</font>&nbsp;").Replace("&nbsp;endfor", "&nbsp;<font color=\"blue\">endfor</font>");

            // The ">" forms catch a keyword directly after a tag, such as the first word of a row
            // that follows a break tag once ExtractCode has removed the newlines. A following
            // keyword bounded by &nbsp; on both sides has already been handled by the block above.
            code = code.Replace(">public&nbsp;", "><font color=\"blue\">public</font>&nbsp;").Replace(">private&nbsp;", "><font color=\"blue\">private</font>&nbsp;");
            code = code.Replace(">protected&nbsp;", "><font color=\"blue\">protected</font>&nbsp;").Replace(">internal&nbsp;", "><font color=\"blue\">internal</font>&nbsp;");
            code = code.Replace(">class&nbsp;", "><font color=\"blue\">class</font>&nbsp;").Replace(">enum&nbsp;", "><font color=\"blue\">enum</font>&nbsp;");
            code = code.Replace(">abstract&nbsp;", "><font color=\"blue\">abstract</font>&nbsp;").Replace(">sealed&nbsp; ", "><font color=\"blue\">sealed</font>&nbsp;");
            code = code.Replace(">typeof&nbsp;", "><font color=\"blue\">typeof</font>&nbsp;").Replace(">nameof&nbsp;", "><font color=\"blue\">nameof</font>&nbsp;");
            code = code.Replace(">typeof(", "><font color=\"blue\">typeof</font>(").Replace(">nameof(", "><font color=\"blue\">nameof</font>(");
            code = code.Replace(">true&nbsp;", "><font color=\"blue\">true</font>&nbsp;").Replace(">false&nbsp;", "><font color=\"blue\">false</font>&nbsp;");
            code = code.Replace(">return&nbsp;", "><font color=\"blue\">return</font>&nbsp;").Replace(">null&nbsp;", "><font color=\"blue\">null</font>&nbsp;");
            code = code.Replace(">return(", "><font color=\"blue\">return</font>(").Replace(">void&nbsp;", "><font color=\"blue\">void</font>&nbsp;");
            code = code.Replace(">for&nbsp;", "><font color=\"blue\">for</font>&nbsp;").Replace(">do&nbsp;", "><font color=\"blue\">do</font>&nbsp;");
            code = code.Replace(">for(", "><font color=\"blue\">for</font>(").Replace(">do(", "><font color=\"blue\">do</font>(");
            code = code.Replace(">if&nbsp;", "><font color=\"blue\">if</font>&nbsp;").Replace(">else&nbsp;", "><font color=\"blue\">else</font>&nbsp;");
            code = code.Replace(">if(", "><font color=\"blue\">if</font>(").Replace(">elseif&nbsp;", "><font color=\"blue\">elseif</font>&nbsp;");
            code = code.Replace(">endfor&nbsp", "><font color=\"blue\">endfor</font>&nbsp").Replace(">endfor", "><font color=\"blue\">endfor</font>");

            return code;
        }

        /// <summary>
        /// Turns documentation markup into HTML: inline c tags become spans with the code class,
        /// and each see-cref reference becomes a link when the tree knows the target, or a code
        /// span when it does not.
        /// </summary>
        public string FormatText(String text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            text = text.Replace("<c>", "<span class=\"code\">").Replace("</c>", "</span>");

            // Only the self-closing form that ends in a quote, a blank and "/>" is recognised. The
            // end search starts 10 characters past the start, clamped to the last index; when no
            // reference is found, from is -1 and the loop condition fails at once.
            int from = text.IndexOf("<see cref=\"");
            int to = text.IndexOf("\" />", Math.Min(text.Length - 1, from + 10));
            while (from >= 0 && to > 0 && from < to && (to + 4) <= text.Length)
            {
                // Example: in the text x, a blank, then a see-cref reference to "T:A.B", from is 2
                // and to is 18, so the 20 characters taken are the whole reference: 11 for the
                // opening, 5 for the value and 4 for the closing.
                String oldpattern = text.Substring(from, (to + 4) - from);
                String newpattern = "";
                // The cref value is first tried as a type, with "T:" and "!:" removed.
                DocerNode docerTypeNode = DocerTree.Instance.FindDocerNode(oldpattern.Replace("<see cref=\"", "").Replace("\" />", "").Replace("T:", "").Replace("!:", ""), DocerNodeType.Type);
                TypeMemberDocerNode docerMemberNode = null;
                if (docerTypeNode == null)
                {
                    // For members the kind comes from whichever prefix the reference contains,
                    // tested in the order F, P, M, E; Field is used when none is present.
                    TypeMemberDocerNodeType typeMemberNodeType = TypeMemberDocerNodeType.Field;
                    if (oldpattern.Contains("F:")) typeMemberNodeType = TypeMemberDocerNodeType.Field;
                    else if (oldpattern.Contains("P:")) typeMemberNodeType = TypeMemberDocerNodeType.Property;
                    else if (oldpattern.Contains("M:")) typeMemberNodeType = TypeMemberDocerNodeType.Method;
                    else if (oldpattern.Contains("E:")) typeMemberNodeType = TypeMemberDocerNodeType.Event;
                    docerMemberNode = DocerTree.Instance.FindTypeMemberDocerNode(oldpattern.Replace("<see cref=\"", "").Replace("\" />", "").Replace("F:", "").Replace("P:", "").Replace("M:", "").Replace("E:", ""), typeMemberNodeType);
                }
                // Known targets become a link to "./" plus the raw cref value plus ".html", with
                // link text from CalculateDisplayFriendlyName; unknown targets keep their text
                // inside a code span. The prefix is removed from the href by the next step, so
                // "T:A.B" links to "./A.B.html".
                if (docerTypeNode != null)
                    newpattern = TypeMemberDocerNode.CalculateDisplayFriendlyName(oldpattern, "Constructor", false).Replace("<see cref=\"", "<a href=\"./" + oldpattern.Replace("<see cref=\"", "").Replace("\" />", "") + ".html\">").Replace("\" />", "</a>");
                else if (docerMemberNode != null)
                    newpattern = TypeMemberDocerNode.CalculateDisplayFriendlyName(oldpattern, "Constructor", false).Replace("<see cref=\"", "<a href=\"./" + oldpattern.Replace("<see cref=\"", "").Replace("\" />", "") + ".html\">").Replace("\" />", "</a>");
                else newpattern = oldpattern.Replace("<see cref=\"", "<span class=\"code\">").Replace("\" />", "</span>");
                // Prefix markers are removed anywhere in the new text, including the href and the
                // visible link text.
                newpattern = newpattern.Replace("N:", "").Replace("T:", "").Replace("!:", "").Replace("F:", "").Replace("P:", "").Replace("M:", "").Replace("E:", "");
                // Replace changes every identical reference at once. No branch leaves the see-cref
                // opening in the new text, so every iteration removes at least one reference and
                // the loop ends.
                text = text.Replace(oldpattern, newpattern);
                from = text.IndexOf("<see cref=\"");
                to = text.IndexOf("\" />", Math.Min(text.Length - 1, from + 10));
            }

            return text;
        }

        /// <summary>
        /// Cuts the first code block out of the text passed by reference and returns it prepared
        /// for HTML: common indentation removed, newlines dropped and runs of blanks kept as
        /// &amp;nbsp;. Later code blocks stay in the text.
        /// </summary>
        public string ExtractCode(ref String text)
        {
            if (text == null || string.IsNullOrEmpty(text)) return text;
            string newText = "";

            int from = text.IndexOf("<code>");
            int to = text.IndexOf("</code>", Math.Min(text.Length - 1, from + 6));
            // The block is used only when both tags are found in this order; otherwise the text is
            // left as it was.
            if (from >= 0 && to > 0 && from < to && (to + 7) <= text.Length)
            {
                newText = text.Substring(from, (to + 7) - from);
                // Every identical copy of the block is removed from the text, not only the first.
                text = text.Replace(newText, "");
                newText = newText.Replace("<code>", "").Replace("</code>", "");

                // Shift left to preceeding blanks
                int mBlanks = 32;
                // Rows are split on "\n" only; a "\r" from Windows line ends stays at the end of
                // its row and counts as a non-blank character.
                String[] rows = newText.Split('\n');
                if (rows.Length > 0)
                {
                    for (int o = 0; o < rows.Length; o++)
                    {
                        // The smallest leading-blank count over non-empty rows becomes the indent
                        // to strip, capped at the starting value 32. Example: rows with 8 and 12
                        // leading blanks give mBlanks 8, but a row holding only 3 blanks lowers it
                        // to 3, because blank-only rows are counted too.
                        if (rows[o].Length == 0) continue;
                        int nBlanks = 0;
                        for (int w = 0; w < rows[o].Length && rows[o][w] == ' '; w++) nBlanks++;
                        if (nBlanks < mBlanks) mBlanks = nBlanks;
                    }
                    newText = "";
                    if (mBlanks >= 0)
                    {
                        // Rows are concatenated with no separator, so visible line breaks in the
                        // page come only from break tags already present in the documentation
                        // text.
                        for (int o = 0; o < rows.Length; o++)
                        {
                            if (rows[o].Length > mBlanks)
                            {
                                // After the common indent is removed, one remaining leading blank
                                // becomes &nbsp; so that HTML keeps it. For example, rows with 4
                                // and 6 leading blanks become "x" and "&nbsp; y".
                                if (rows[o][mBlanks] == ' ') newText += "&nbsp;" + rows[o].Substring(mBlanks + 1);
                                else newText += rows[o].Substring(mBlanks);
                            }
                            else if (rows[o].Length > 0)
                            {
                                // Reached only by rows made entirely of blanks, because a shorter
                                // row holding text would have lowered mBlanks; its first blank
                                // becomes &nbsp; and the rest stays.
                                if (rows[o][0] == ' ') newText += "&nbsp;" + rows[o].Substring(1);
                                else newText += rows[o];
                            }
                        }
                    }
                }

                // Camouflage row break
                newText = newText.Replace("\n", "").Replace("<br />", "<br/>");
            }

            // Every pair of blanks becomes a blank and &nbsp;, so "a  b" renders as "a &nbsp;b"
            // and the spacing is not collapsed. When no code block was found, this returns an
            // empty string.
            return newText.Replace("  ", " &nbsp;");  // To maintain sequential whitespaces
        }

        /// <summary>
        /// Reads two hex digits per byte. Example: "0AFF" gives the bytes 10 and 255. Null or empty
        /// input gives an empty array; a non-hex pair makes Convert.ToByte throw, and an odd length
        /// makes the last Substring throw.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            if (hex == null || hex.Length == 0) return new byte[0];
            byte[] toReturn = new byte[hex.Length / 2];
            for (int i = 0; i < hex.Length; i += 2)
            {
                toReturn[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return toReturn;
        }

        /// <summary>
        /// Prepares the members folder and writes its welcome.html, the page the index frame opens
        /// first. It writes nothing unless the node is an Assembly node.
        /// </summary>
        private void WriteWelcomeFile(String outputFolderPath, DocerNode assemblyNode)
        {
            if (assemblyNode.NodeType != DocerNodeType.Assembly) return;

            // Create members folder or delete its files
            string membersFolderName = outputFolderPath + "members" + Path.DirectorySeparatorChar;
            DirectoryInfo outputDirectory = new DirectoryInfo(membersFolderName);
            if (!outputDirectory.Exists) outputDirectory.Create();
            else
            {
                // Only files are deleted, so pages from an earlier run disappear while subfolders
                // stay; this has to run before WriteIndexFile fills the folder again.
                foreach (var file in outputDirectory.GetFiles()) file.Delete();
            }
            String welcomeFilePathAndName = outputFolderPath + "members" + Path.DirectorySeparatorChar + "welcome.html";
            // The StreamWriter creates or overwrites the file, and the using block closes it even
            // if a write throws.
            using (StreamWriter welcomeFile = new StreamWriter(welcomeFilePathAndName))
            {
                // Start welcome page
                welcomeFile.WriteLine("<html>");
                welcomeFile.WriteLine("  <header>");
                // The title and heading show the assembly node's Name as the tree holds it.
                welcomeFile.WriteLine("    <title>" + assemblyNode.Name + " - auto generated HTML help for .NET/MONO library</title>");
                welcomeFile.WriteLine(HtmlStyle());
                welcomeFile.WriteLine("  </header>");
                welcomeFile.WriteLine("  <body>");
                welcomeFile.WriteLine("    <font size=\"+2\">Welcome to library documatation for library: " + assemblyNode.Name + "</font>");
                welcomeFile.WriteLine("  </body>");
                welcomeFile.WriteLine("</html>");
                // End welcome page
            }
        }

        /// <summary>
        /// Writes _index.html in the output folder: a left panel holding the tree of namespaces and
        /// types and a right panel whose iframe, named contentrfame, shows pages from the members
        /// folder. The tree lines come from WriteTypeNode, which also writes every type and member
        /// page while this file is open.
        /// </summary>
        private void WriteIndexFile(String outputFolderPath, DocerNode assemblyNode)
        {
            if (assemblyNode == null) return;
            if (assemblyNode.NodeType != DocerNodeType.Assembly) return;
            using (StreamWriter indexFile = new StreamWriter(outputFolderPath + "_index.html"))
            {
                // Start index page
                indexFile.WriteLine("<html>");
                indexFile.WriteLine("  <header>");
                indexFile.WriteLine("    <title>" + assemblyNode.Name + " - auto generated HTML help for .NET/MONO library</title>");
                indexFile.WriteLine(HtmlStyle());
                indexFile.WriteLine("    <script type=\"text/javascript\">");
                indexFile.WriteLine("    //<!--");
                // The script shows or hides the element with the given id. Namespace children
                // start with display none, so the first click finds "none" rather than "block" and
                // shows them.
                indexFile.WriteLine("        function toggle_visibility(id) {");
                indexFile.WriteLine("           var e = document.getElementById(id);");
                indexFile.WriteLine("           if(e.style.display == 'block')");
                indexFile.WriteLine("              e.style.display = 'none';");
                indexFile.WriteLine("           else");
                indexFile.WriteLine("              e.style.display = 'block';");
                indexFile.WriteLine("        }");
                indexFile.WriteLine("     //-->");
                indexFile.WriteLine("  </script>");
                indexFile.WriteLine("  </header>");
                indexFile.WriteLine("  <body>");
                indexFile.WriteLine("    <font size=\"+2\"><b>" + assemblyNode.Name + " - auto generated HTML help for .NET/MONO library</b></font>");
                indexFile.WriteLine("    <div id=\"layout\">");
                indexFile.WriteLine("      <div id=\"indexpanel\" class=\"calcC\">");
                indexFile.WriteLine("        <p><font size=\"+1\"><b>Content</b></font></p>");
                indexFile.WriteLine("        <div id=\"index\" class=\"compact\" style=\"overflow:auto; height:inherit;\">");
                try
                {
                    // cp comes from CountPublicChildTypes and is used only in the status text,
                    // while cf counts every child this loop actually writes.
                    int cp = assemblyNode.CountPublicChildTypes;
                    int cf = 0;
                    foreach (DocerNode typeDN in assemblyNode.ChildTypes)
                    {
                        // Children of the assembly node are written when exported, or all of them
                        // when non-public types are shown.
                        if (typeDN.IsExported == true || _showNonPublicTypes == true)
                        {
                            cf += 1;
                            StatusText = "Write type '" + typeDN.Name + "' " + cf + " of " + cp;
                            // The ten-blank indent is the base level of the tree; deeper levels
                            // add &nbsp; pairs on top of it.
                            WriteTypeNode(indexFile, "          ", typeDN, outputFolderPath, assemblyNode);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // An exception stops the loop over the remaining types, but the closing markup
                    // below is still written, so the index remains a complete page.
                    if (!string.IsNullOrEmpty(Output)) Output += "\nERROR " + exc.Message + "\n" + exc.StackTrace;
                    else Output = "ERROR " + exc.Message + "\n" + exc.StackTrace;
                    Console.WriteLine("ERROR " + exc.Message + "\n" + exc.StackTrace);
                }

                indexFile.WriteLine("        </div>");
                indexFile.WriteLine("      </div>");
                indexFile.WriteLine("      <div id=\"contentpanel\" class=\"calcD\">");
                indexFile.WriteLine("        <p><font size=\"+1\"><b>Details</b></font><br/></p>");
                // The frame starts on welcome.html; every tree link targets it by its name.
                indexFile.WriteLine("        <iframe id=\"contentrfame\" name=\"contentrfame\" style=\"overflow:auto; width:inherit; height:inherit; border-color:#F8F8F8; border-style:groove; border-width:1px;\" src=\"./members/welcome.html\"></iframe>");
                indexFile.WriteLine("      </div>");
                indexFile.WriteLine("    </div>");
                indexFile.WriteLine("  </body>");
                indexFile.WriteLine("</html>");
                // End index page
            }
        }

        /// <summary>
        /// Handles one node recursively: writes its line in the index, writes its own page in the
        /// members folder, then descends into its children, sub-namespaces first and types after,
        /// each in name order. For a namespace the children are wrapped in a hidden div that the
        /// index script toggles.
        /// </summary>
        private void WriteTypeNode(StreamWriter indexFile, String indent, DocerNode typeDN, String outputFolderPath, DocerNode assemblyNode)
        {
            if (typeDN == null) return;
            if (assemblyNode == null) return;
            if (assemblyNode.NodeType != DocerNodeType.Assembly) return;

            // The same safe file name serves as the page name, as the link target from other pages
            // and, for namespaces, as the id of the child div that the script toggles.
            string safeFileName = typeDN.GetSafeFileName();
            string assemblyName = assemblyNode.Name;
            string displayNamespace = typeDN.GetDisplayNamespace();

            // Write in index file
            if (typeDN.NodeType == DocerNodeType.Namespace)
            {
                string typeImage = "<img title=\"namespaceImg\" id=\"namespaceImg\" alt=\"[N]\" src=\"./images/namespace.gif\" border=\"0\"></img> ";
                // Clicking the namespace line toggles its child div; the link inside it opens the
                // namespace page in the frame.
                indexFile.WriteLine("          <div class=\"compact\" OnClick=\"javascript:toggle_visibility('" + safeFileName + "');\">" + indent + "&nbsp;&diams;&nbsp;<a href=\"./members/" + safeFileName + ".html\" target=\"contentrfame\"><nobr>" + typeImage + typeDN.Name + "</nobr></a></div></br>");
                // Children of a namespace are indented two more &nbsp; in the index.
                indent += "&nbsp;&nbsp;";
            }
            else
            { 
                string typeImage = "";
                // The first true test picks the icon: struct, then interface, import, enum and
                // class, with typedef as the fallback.
                if (typeDN.IsStruct) typeImage += "<img title=\"structImg\" id=\"structImg\" alt=\"[S]\" src=\"./images/struct.gif\" border=\"0\"></img> ";
                else if (typeDN.IsInterface) typeImage += "<img title=\"interfaceImg\" id=\"interfaceImg\" alt=\"[I]\" src=\"./images/interface.gif\" border=\"0\"></img> ";
                else if (typeDN.IsImport) typeImage += "<img title=\"importImg\" id=\"importImg\" alt=\"[I]\" src=\"./images/import.gif\" border=\"0\"></img> ";
                else if (typeDN.IsEnum) typeImage += "<img title=\"enumImg\" id=\"enumImg\" alt=\"[E]\" src=\"./images/enum.gif\" border=\"0\"></img> ";
                else if (typeDN.IsClass) typeImage += "<img title=\"classImg\" id=\"classImg\" alt=\"[C]\" src=\"./images/class.gif\" border=\"0\"></img> ";
                else typeImage += "<img title=\"typedefImg\" id=\"typedefImg\" alt=\"[D]\" src=\"./images/typedef.gif\" border=\"0\"></img> ";
                // Type lines get two extra &nbsp; and a bullet, while namespace lines get a
                // diamond.
                indexFile.WriteLine("          <div class=\"compact\">" + indent + "&nbsp;&nbsp;&bull;&nbsp;<a href=\"./members/" + safeFileName + ".html\" target=\"contentrfame\"><nobr>" + typeImage + typeDN.Name + "</nobr></a></div></br>");
            }

            if (typeDN.NodeType == DocerNodeType.Namespace)
            {
                // Create a child element for each node
                try
                {
                    // The namespace page lists summary, sub-namespaces, subordinate types and
                    // remarks.
                    using (StreamWriter typeFile = new StreamWriter(outputFolderPath + "members" + Path.DirectorySeparatorChar + safeFileName + ".html"))
                    {
                        // Start type page
                        typeFile.WriteLine("<html>");
                        typeFile.WriteLine("  <header>");
                        typeFile.WriteLine("    <title>" + typeDN.Name + " - auto generated HTML help for .NET/MONO library</title>");
                        typeFile.WriteLine(HtmlStyle());
                        typeFile.WriteLine("  </header>");
                        typeFile.WriteLine("  <body>");
                        // Pages in the members folder refer to images with "../" because they sit
                        // one level below the output folder.
                        typeFile.WriteLine("    <img title=\"namespaceImg\" id=\"namespaceImg\" alt=\"[N]\" src=\"../images/namespace.gif\" border=\"0\"></img> <font size=\"+2\">Namespace: " + displayNamespace + "</font><br/>");

                        typeFile.WriteLine("    <h4>Summary</h4>");
                        string summaryTxt = FormatText(typeDN.Summary);
                        if (!string.IsNullOrEmpty(summaryTxt)) typeFile.WriteLine("    <p>" + summaryTxt + "</p>"); else typeFile.WriteLine("    <p>-</p>");

                        // Sorting here also fixes the order used later when the children are
                        // descended.
                        typeDN.ChildTypes.Sort(delegate (DocerNode d1, DocerNode d2) { return d1.Name.CompareTo(d2.Name); });

                        typeFile.WriteLine("    <h4>Subordinated namespaces</h4>");
                        int jj = 0;
                        foreach (DocerNode node in typeDN.ChildTypes)
                        {
                            if (node.NodeType == DocerNodeType.Namespace)
                            {
                                typeFile.WriteLine("    <p class=\"compact\">" + node.Name + "</p>");
                                jj += 1;
                            }
                        }
                        // A dash marks an empty section, as on the other pages.
                        if (jj == 0) typeFile.WriteLine("    <p>-</p>");
                        typeFile.WriteLine("    <h4>Subordinated types</h4>");
                        int kk = 0;
                        foreach (DocerNode node in typeDN.ChildTypes)
                        {
                            // Types appear when exported, or all types when non-public types are
                            // shown; sub-namespaces were listed above.
                            if (node.NodeType != DocerNodeType.Namespace && (node.IsExported == true || _showNonPublicTypes == true))
                            {
                                string typeImg = "";
                                if (node.IsSealed == true) typeImg += "<img title=\"sealedImg\" id=\"sealedImg\" alt=\"[S]\" src=\"../images/sealed.gif\" border=\"0\"></img> ";
                                // Interfaces are excluded from the abstract icon in this list.
                                if (node.IsAbstract == true && node.IsInterface == false) typeImg += "<img title=\"abstractImg\" id=\"abstractImg\" alt=\"[A]\" src=\"../images/abstract.gif\" border=\"0\"></img> ";
                                if (node.IsStatic == true) typeImg += "<img title=\"staticImg\" id=\"staticImg\" alt=\"[S]\" src=\"../images/static.gif\" border=\"0\"></img> ";
                                string typeName = "Type";
                                if (node.IsStruct == true)
                                {
                                    typeName = "Structure ";
                                    typeImg += "<img title=\"structImg\" id=\"structImg\" alt=\"[S]\" src=\"../images/struct.gif\" border=\"0\"></img> ";
                                }
                                else if (node.IsInterface == true)
                                {
                                    typeName = "Interface ";
                                    typeImg += "<img title=\"interfaceImg\" id=\"interfaceImg\" alt=\"[S]\" src=\"../images/interface.gif\" border=\"0\"></img> ";
                                }
                                else if (node.IsImport == true)
                                {
                                    typeName = "Import ";
                                    typeImg += "<img title=\"importImg\" id=\"importImg\" alt=\"[S]\" src=\"../images/import.gif\" border=\"0\"></img> ";
                                }
                                else if (node.IsEnum == true)
                                {
                                    typeName = "Enum ";
                                    typeImg += "<img title=\"enumImg\" id=\"enumImg\" alt=\"[E]\" src=\"../images/enum.gif\" border=\"0\"></img> ";
                                }
                                else if (node.IsClass == true)
                                {
                                    typeName = "Class ";
                                    typeImg += "<img title=\"classImg\" id=\"classImg\" alt=\"[C]\" src=\"../images/class.gif\" border=\"0\"></img> ";
                                }
                                else
                                {
                                    typeName = "Typedef ";
                                    typeImg += "<img title=\"typedefImg\" id=\"typedefImg\" alt=\"[D]\" src=\"../images/typedef.gif\" border=\"0\"></img> ";
                                }

                                // A type counts as public when it is public at top level or a
                                // public nested type; every other type is labelled non-public.
                                if (node.DeterminedType.IsPublic == false && node.DeterminedType.IsNestedPublic == false)
                                    typeFile.WriteLine("    <p class=\"compact\">" + typeImg + "non-public " + typeName + "<a href=\"./" + node.GetSafeFileName() + ".html\">" + node.Name + "</a></p>");
                                else
                                    typeFile.WriteLine("    <p class=\"compact\">" + typeImg + "public " + typeName + "<a href=\"./" + node.GetSafeFileName() + ".html\">" + node.Name + "</a></p>");
                                kk += 1;
                            }
                        }
                        if (kk == 0) typeFile.WriteLine("    <p>-</p>");
                        typeFile.WriteLine("    <h4>Remarks</h4>");
                        // Each remarks entry gets its own paragraph, in the order the tags
                        // appeared.
                        if (typeDN.Remarks.Count > 0)
                        {
                            foreach (String txt in typeDN.Remarks)
                            {
                                String remarksTxt = FormatText(txt);
                                if (!string.IsNullOrEmpty(remarksTxt)) typeFile.WriteLine("    <p>" + remarksTxt + "</p>"); else typeFile.WriteLine("    <p>-</p>");
                            }
                        }
                        else typeFile.WriteLine("    <p>-</p>");
                        // End type page
                        typeFile.WriteLine("  </body>");
                        typeFile.WriteLine("</html>");
                    }
                }
                catch (Exception exc)
                {
                    if (!string.IsNullOrEmpty(Output)) Output += "\nERROR " + exc.Message + "\n" + exc.StackTrace;
                    else Output = "ERROR " + exc.Message + "\n" + exc.StackTrace;
                    Console.WriteLine(exc.Message + "\n" + exc.StackTrace);
                }
            }
            else
            {
                // Create a child element for each node
                try
                {
                    // The type page sections follow in a fixed order: header, summary, namespace
                    // and assembly, containment, inheritance, syntax, interfaces, constructors,
                    // properties, methods, fields, events, remarks and examples.
                    using (StreamWriter typeFile = new StreamWriter(outputFolderPath + "members" + Path.DirectorySeparatorChar + safeFileName + ".html"))
                    {
                        // Start type page
                        typeFile.WriteLine("<html>");
                        typeFile.WriteLine("  <header>");
                        typeFile.WriteLine("    <title>" + typeDN.Name + " - auto generated HTML help for .NET/MONO library</title>");
                        typeFile.WriteLine(HtmlStyle());
                        typeFile.WriteLine("  </header>");
                        typeFile.WriteLine("  <body>");
                        String typeImg = "";
                        // Modifier icons for sealed, abstract and static can stack, and one kind
                        // icon follows, chosen with the same precedence as in the index.
                        if (typeDN.IsSealed == true) typeImg += "<img title=\"sealedImg\" id=\"sealedImg\" alt=\"[S]\" src=\"../images/sealed.gif\" border=\"0\"></img> ";
                        if (typeDN.IsAbstract == true) typeImg += "<img title=\"abstractImg\" id=\"abstractImg\" alt=\"[A]\" src=\"../images/abstract.gif\" border=\"0\"></img> ";
                        if (typeDN.IsStatic == true) typeImg += "<img title=\"staticImg\" id=\"staticImg\" alt=\"[S]\" src=\"../images/static.gif\" border=\"0\"></img> ";
                        string typeName = "Type";
                        if (typeDN.IsStruct == true)
                        {
                            typeName = "Structure ";
                            typeImg += "<img title=\"structImg\" id=\"structImg\" alt=\"[S]\" src=\"../images/struct.gif\" border=\"0\"></img> ";
                        }
                        else if (typeDN.IsInterface == true)
                        {
                            typeName = "Interface ";
                            typeImg += "<img title=\"interfaceImg\" id=\"interfaceImg\" alt=\"[S]\" src=\"../images/interface.gif\" border=\"0\"></img> ";
                        }
                        else if (typeDN.IsImport == true)
                        {
                            typeName = "Import ";
                            typeImg += "<img title=\"importImg\" id=\"importImg\" alt=\"[S]\" src=\"../images/import.gif\" border=\"0\"></img> ";
                        }
                        else if (typeDN.IsEnum == true)
                        {
                            typeName = "Enum ";
                            typeImg += "<img title=\"enumImg\" id=\"enumImg\" alt=\"[E]\" src=\"../images/enum.gif\" border=\"0\"></img> ";
                        }
                        else if (typeDN.IsClass == true)
                        {
                            typeName = "Class ";
                            typeImg += "<img title=\"classImg\" id=\"classImg\" alt=\"[C]\" src=\"../images/class.gif\" border=\"0\"></img> ";
                        }
                        else
                        {
                            typeName = "Typedef ";
                            typeImg += "<img title=\"typedefImg\" id=\"typedefImg\" alt=\"[D]\" src=\"../images/typedef.gif\" border=\"0\"></img> ";
                        }
                        // Every kind word ends with a blank, so the heading reads, for example,
                        // "Class : Panel".
                        typeFile.WriteLine("    " + typeImg + "<font size=\"+2\">" + typeName + ": " + typeDN.Name + "</font><br/>");
                        typeFile.WriteLine("    <h4>Summary</h4>");
                        string summaryTxt = FormatText(typeDN.Summary);
                        if (!string.IsNullOrEmpty(summaryTxt)) typeFile.WriteLine("    <p>" + summaryTxt + "</p>"); else typeFile.WriteLine("    <p>-</p>");
                        typeFile.WriteLine("    <p><b>Namespace:</b> " + displayNamespace + "</p>");
                        typeFile.WriteLine("    <p><b>Assembly:</b> " + assemblyName + "</p>");
                        typeFile.WriteLine("    <h4>Containment Hierarchy</h4>");
                        String indnt = "    ";
                        // The indent is passed by reference, so WriteLinkToParentType can change
                        // it; child types are then listed two &nbsp; further in.
                        typeFile.WriteLine(typeDN.WriteLinkToParentType(false, ref indnt) + (typeDN.ChildTypes.Count > 0 ? "<br />" : ""));
                        if (typeDN.ChildTypes.Count > 0)
                        {
                            indnt += "&nbsp;&nbsp;";
                            for (int j = 0; j < typeDN.ChildTypes.Count; j++)
                            {
                                // Children hidden by the non-public setting are still listed, as
                                // plain names without links; break tags separate the entries but
                                // do not follow the last one.
                                typeFile.WriteLine(indnt + ((typeDN.ChildTypes[j].IsExported == true || _showNonPublicTypes == true) ? ("<a href=\"./" + typeDN.ChildTypes[j].GetSafeFileName() + ".html\">" + typeDN.ChildTypes[j].Name + "</a>") : (typeDN.ChildTypes[j].Name)) + (j < typeDN.ChildTypes.Count - 1 ? "<br />" : ""));
                            }
                        }

                        typeFile.WriteLine("    <h4>Inheritance Hierarchy</h4>");
                        // Walks base types through DeterminedType and keeps only those found among
                        // the types of this assembly node; the walk stops at the first base that
                        // is null or not found here, such as System.Object from another assembly.
                        List<DocerNode> ancientHeredity = new List<DocerNode>();
                        bool isAncientHeredityProcessing = true;
                        DocerNode dt = typeDN;
                        ancientHeredity.Add(dt);
                        while (isAncientHeredityProcessing)
                        {
                            Type bt = dt.DeterminedType.BaseType;
                            if (bt == null)
                            {
                                isAncientHeredityProcessing = false;
                                break;
                            }
                            // Example: for C : B : A with all three in this library, the list
                            // becomes C, B, A before the lookup of System.Object fails.
                            dt = assemblyNode.FindTypeDocerNode(DocerNode.ToDisplayFriendlyTypeName(bt.FullName));
                            if (dt == null)
                            {
                                isAncientHeredityProcessing = false;
                                break;
                            }
                            ancientHeredity.Add(dt);
                        }
                        String ancientHeredityIndent = "";
                        // The chain is printed from the oldest ancestor down, each level two
                        // &nbsp; deeper. The current type is last and never linked.
                        for (int e = ancientHeredity.Count - 1; e >= 0; e--)
                        {
                            dt = ancientHeredity[e];
                            // With the list C, B, A the lines read A, B and C, indented by 0, 2
                            // and 4 &nbsp;. The current type C is last, and A and B carry links
                            // only when they may be shown.
                            typeFile.WriteLine(ancientHeredityIndent + ((dt.IsExported == true || _showNonPublicTypes == true) && e > 0 ? ("<a href=\"./" + dt.GetSafeFileName() + ".html\">" + dt.Name + "</a>") : (dt.Name)) + (e > 0 ? "<br />" : ""));
                            ancientHeredityIndent += "&nbsp;&nbsp;";
                        }
                        // The list is emptied and reused below for a flat list of every type in
                        // the assembly.
                        ancientHeredity.Clear();

                        // After the three levels of the example the indent is 6 &nbsp; and now 8,
                        // so direct subclasses print two levels below the current type at 4.
                        ancientHeredityIndent += "&nbsp;&nbsp;";
                        ancientHeredity = assemblyNode.ChildTypesAsFlatList();
                        foreach (DocerNode nt in ancientHeredity)
                        {
                            // Only direct subclasses are found: each type whose cleaned base-type
                            // name equals this type's FullName, each on a new line.
                            if (nt.DeterminedType != null && nt.DeterminedType.BaseType != null && DocerNode.ToDisplayFriendlyTypeName(nt.DeterminedType.BaseType.FullName) == typeDN.FullName) typeFile.WriteLine("<br />" + ancientHeredityIndent + ((nt.IsExported == true || _showNonPublicTypes == true) ? ("<a href=\"./" + nt.GetSafeFileName() + ".html\">" + nt.Name + "</a>") : (nt.Name)));
                        }

                        // The Syntax block appears only when the XML gave a code tag. Enums and
                        // nodes marked IsProbablyTypeDefinition skip it, along with the interface,
                        // constructor, property, method, event and example sections; Fields and
                        // Remarks are written for every type.
                        if (typeDN.IsEnum == false && typeDN.IsProbablyTypeDefinition == false)
                        {
                            if (typeDN.Code != null && !string.IsNullOrEmpty(typeDN.Code))
                            {
                                typeFile.WriteLine("    <h4>Syntax</h4>");
                                // The raw code text goes straight to FormatCode without
                                // ExtractCode, so only blank-bounded keywords are coloured and
                                // spacing is not turned into &nbsp;.
                                typeFile.WriteLine("    <table class=\"typemembertable\"><tr><td>" + "<span class=\"code\">" + FormatCode(typeDN.Code) + "</span>" + "</td></tr></table>");
                            }
                        }

                        if (typeDN.IsEnum == false && typeDN.IsProbablyTypeDefinition == false)
                        {
                            typeFile.WriteLine("    <h4>Interfaces</h4>");
                            if (typeDN.Interfaces != null && !string.IsNullOrEmpty(typeDN.Interfaces))
                            {
                                // The interface list was built during reflection from short names,
                                // joined with commas.
                                typeFile.WriteLine("    <p>" + typeDN.Interfaces + "</p>");
                            }
                            else typeFile.WriteLine("    <p>No public interfaces implemented.</p>");
                        }

                        if (typeDN.IsEnum == false && typeDN.IsProbablyTypeDefinition == false)
                        {
                            typeFile.WriteLine("    <h4>Constructors</h4>");
                            // The table is written only when CountExportedCreatorMethodMember is
                            // above zero; when it is zero the "No public constructors" line
                            // appears even if non-public constructors would otherwise be shown.
                            if (typeDN.CountExportedCreatorMethodMember() > 0)
                            {
                                typeFile.WriteLine("    <table class=\"typemembertable\">\n      <tr class=\"typememberrow_greay\">\n        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td><b>Constructor</b></td>" +
                                                   "        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td><b>Description</b></td>\n      </tr>");
                                foreach (var tm in typeDN.MethodMember)
                                {
                                    // Each row is filtered again by export state and the
                                    // non-public-methods flag, so with the flag off only exported
                                    // constructors get rows.
                                    if (tm.IsExported == true || _showNonPublicMethods == true)
                                    {
                                        // Constructor names only: "#ctor(...)" and the static
                                        // constructor "cctor()".
                                        if ((tm.Name != null && tm.Name.Contains("#ctor")) ||
                                            (tm.Name != null && (tm.Name.Contains("#cctor") || tm.Name.StartsWith("cctor("))))
                                        {
                                            // The detail page name is the type's safe name, a dot,
                                            // the member's safe name for this type and ".html",
                                            // inside the members folder.
                                            string outputFilePathAndName = safeFileName + "." + tm.GetSafeFileName(typeDN.Name) + ".html";
                                            typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"typemembercell\" style=\"text-align: right;\"><img title=\"methodImg\" id=\"methodImg\" alt=\"[C]\" src=\"../images/method.gif\"></td>\n");
                                            // The name links to its detail page only when detail
                                            // pages are enabled, but WriteTypeMemberNode below is
                                            // called either way, so the page files are written
                                            // even when nothing links to them.
                                            if (_createMemberDetailPages == true) 
                                                typeFile.WriteLine("        <td class=\"typemembercell\"><a href=\"./" + outputFilePathAndName + "\">" + ((tm.Name != null) ? tm.Name : "&nbsp;") + "</a></td>\n" +
                                                               "        <td class=\"typemembercell\" colspan=\"2\">" + (tm.Summary != null ? FormatText(tm.Summary) : "&nbsp;") + "</td>\n      </tr>");
                                            else
                                                typeFile.WriteLine("        <td class=\"typemembercell\">" + ((tm.Name != null) ? tm.Name : "&nbsp;") + "</td>\n" +
                                                               "        <td class=\"typemembercell\" colspan=\"2\">" + (tm.Summary != null ? FormatText(tm.Summary) : "&nbsp;") + "</td>\n      </tr>");
                                            // Each documented parameter adds a row below its
                                            // constructor with its name and formatted description.
                                            foreach (var p in tm.Parameters)
                                                typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"blankcell\">&nbsp;</td>" +
                                                              "<td class=\"typemembercell\" colspan=\"2\"><img title=\"parameterImg\" id=\"parameterImg\" alt=\"[P]\" src=\"../images/parameter.gif\"> <i>Param: " + ((p.Name != null && !string.IsNullOrEmpty(p.Name)) ? p.Name : "") + "</i></td><td class=\"typemembercell\"><i>" + ((p.Value != null && !string.IsNullOrEmpty(p.Value)) ? FormatText(p.Value) : "") + "</i></td>\n" +
                                                              "      </tr>");
                                            if (tm.Returns != null && !string.IsNullOrEmpty(tm.Returns))
                                                typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"blankcell\">&nbsp;</td>" +
                                                              "<td class=\"typemembercell\" colspan=\"2\"><img title=\"returnImg\" id=\"returnImg\" alt=\"[R]\" src=\"../images/return.gif\"> <i>Return</i>" +
                                                              "<td class=\"typemembercell\"><i>" + FormatText(tm.Returns) + "</i></td>\n" +
                                                              "      </tr>");
                                            // The kind word "Constructor" goes into the title and
                                            // heading of the detail page.
                                            WriteTypeMemberNode
                                                (
                                                      tm,
                                                      outputFolderPath + "members" + Path.DirectorySeparatorChar + outputFilePathAndName,
                                                      "Constructor",
                                                      typeDN.Name,
                                                      displayNamespace,
                                                      assemblyNode
                                                );
                                        }
                                    }
                                }
                                typeFile.WriteLine("    </table>");
                            }
                            else typeFile.WriteLine("    <p>No public constructors available.</p>");
                        }

                        if (typeDN.IsEnum == false && typeDN.IsProbablyTypeDefinition == false)
                        {
                            typeFile.WriteLine("    <h4>Properties</h4>");
                            if (typeDN.CountExportedPropertyMember() > 0)
                            {
                                // Properties use a two-column layout after the icon column, while
                                // constructors and methods add an extra cell.
                                typeFile.WriteLine("    <table class=\"typemembertable\">\n      <tr class=\"typememberrow_greay\">\n        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td><b>Property</b></td><td><b>Description</b></td>\n      </tr>");
                                foreach (var tm in typeDN.PropertyMember)
                                {
                                    if (tm.IsExported == true || _showNonPublicProperties == true)
                                    {
                                        string outputFilePathAndName = safeFileName + "." + tm.GetSafeFileName(typeDN.Name) + ".html";
                                        typeImg = "<img title=\"propertyImg\" id=\"propertyImg\" alt=\"[P]\" src=\"../images/property.gif\" border=\"0\"></img>";
                                        // The static icon is chosen from the Attributes text,
                                        // lower-cased and searched for "static", and placed in
                                        // front of the property icon.
                                        if (!string.IsNullOrEmpty(tm.Attributes) && tm.Attributes.ToLower().Contains("static") == true) typeImg = "<img title=\"staticImg\" id=\"staticImg\" alt=\"[S]\" src=\"../images/static.gif\" border=\"0\"></img>" + typeImg;
                                        string descriptionTxt = FormatText(tm.Summary);
                                        string declaringTypeTxt = "";
                                        // An "Inherited from" note is added when the stored
                                        // declaring type differs from this type's FullName. The
                                        // description cell then holds the summary, a break and the
                                        // note when both exist, just one of them when the other is
                                        // empty, and &nbsp; when both are empty.
                                        if (typeDN.FullName != tm.DeclaringType) declaringTypeTxt = "Inherited from " + tm.DeclaringType + ".";
                                        typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"typemembercell\" style=\"text-align: right;\">" + typeImg + "</td>\n");
                                        if (_createMemberDetailPages == true)
                                            typeFile.WriteLine("        <td class=\"typemembercell\"><a href=\"./" + outputFilePathAndName + "\">" + ((tm.Name != null) ? tm.Name : "&nbsp;") + "</a></td>\n" +
                                                               "        <td class=\"typemembercell\">" + (!string.IsNullOrEmpty(descriptionTxt) ? descriptionTxt : (string.IsNullOrEmpty(declaringTypeTxt) ? "&nbsp;" : "")) + ((string.IsNullOrEmpty(descriptionTxt) || string.IsNullOrEmpty(declaringTypeTxt)) ? "" : "<br />\n          ") + declaringTypeTxt + "</td>\n</td>\n      </tr>");
                                        else
                                            typeFile.WriteLine("        <td class=\"typemembercell\">" + ((tm.Name != null) ? tm.Name : "&nbsp;") + "</td>\n" +
                                                               "        <td class=\"typemembercell\">" + (!string.IsNullOrEmpty(descriptionTxt) ? descriptionTxt : (string.IsNullOrEmpty(declaringTypeTxt) ? "&nbsp;" : "")) + ((string.IsNullOrEmpty(descriptionTxt) || string.IsNullOrEmpty(declaringTypeTxt)) ? "" : "<br />\n          ") + declaringTypeTxt + "</td>\n</td>\n      </tr>");
                                        // Property detail pages show the Value text taken from the
                                        // XML value tag.
                                        WriteTypeMemberNode
                                            (
                                                  tm,
                                                  outputFolderPath + "members" + Path.DirectorySeparatorChar + outputFilePathAndName,
                                                  "Property",
                                                  typeDN.Name,
                                                  displayNamespace,
                                                  assemblyNode
                                            );
                                    }
                                }
                                typeFile.WriteLine("    </table>");
                            }
                            else typeFile.WriteLine("    <p>No public properties available.</p>");
                        }

                        if (typeDN.IsEnum == false && typeDN.IsProbablyTypeDefinition == false)
                        {
                            typeFile.WriteLine("    <h4>Methods</h4>");
                            // Counts non-constructor methods; the same zero-count rule as for
                            // constructors decides between the table and the "No public methods"
                            // line.
                            if (typeDN.CountExportedNonCreatorMethodMember() > 0)
                            {
                                typeFile.WriteLine("    <table class=\"typemembertable\">\n      <tr class=\"typememberrow_greay\">\n        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td><b>Method</b></td>" +
                                                   "        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td><b>Description</b></td>\n      </tr>");
                                foreach (var tm in typeDN.MethodMember)
                                {
                                    if (tm.IsExported == true || _showNonPublicMethods == true)
                                    {
                                        // Constructors ("#ctor(...)", "cctor()") were listed in
                                        // their own table, so they are skipped by the same name test.
                                        if ((tm.Name != null && tm.Name.Contains("#ctor")) ||
                                            (tm.Name != null && (tm.Name.Contains("#cctor") || tm.Name.StartsWith("cctor(")))) continue;
                                        string outputFilePathAndName = safeFileName + "." + tm.GetSafeFileName(typeDN.Name) + ".html";
                                        typeImg = "<img title=\"methodImg\" id=\"methodImg\" alt=\"[P]\" src=\"../images/method.gif\">";
                                        if (!string.IsNullOrEmpty(tm.Attributes) && tm.Attributes.ToLower().Contains("static") == true) typeImg = "<img title=\"staticImg\" id=\"staticImg\" alt=\"[S]\" src=\"../images/static.gif\" border=\"0\"></img>" + typeImg;
                                        string descriptionTxt = FormatText(tm.Summary);
                                        string declaringTypeTxt = "";
                                        if (typeDN.FullName != tm.DeclaringType) declaringTypeTxt = "Inherited from " + tm.DeclaringType + ".";
                                        typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"typemembercell\" style=\"text-align: right;\">" + typeImg + "</td>\n");
                                        if (_createMemberDetailPages == true)
                                            typeFile.WriteLine("        <td class=\"typemembercell\"><a href=\"./" + outputFilePathAndName + "\">" + ((tm.Name != null) ? tm.Name : "&nbsp;") + "</a></td>\n" +
                                                               "        <td class=\"typemembercell\" colspan=\"2\">" + (!string.IsNullOrEmpty(descriptionTxt) ? descriptionTxt : (string.IsNullOrEmpty(declaringTypeTxt) ? "&nbsp;" : "")) + ((string.IsNullOrEmpty(descriptionTxt) || string.IsNullOrEmpty(declaringTypeTxt)) ? "" : "<br />\n          ") + declaringTypeTxt + "</td>\n      </tr>");
                                        else
                                            typeFile.WriteLine("        <td class=\"typemembercell\">" + ((tm.Name != null) ? tm.Name : "&nbsp;") + "</td>\n" +
                                                               "        <td class=\"typemembercell\" colspan=\"2\">" + (!string.IsNullOrEmpty(descriptionTxt) ? descriptionTxt : (string.IsNullOrEmpty(declaringTypeTxt) ? "&nbsp;" : "")) + ((string.IsNullOrEmpty(descriptionTxt) || string.IsNullOrEmpty(declaringTypeTxt)) ? "" : "<br />\n          ") + declaringTypeTxt + "</td>\n      </tr>");
                                        // As for constructors, parameters and then the return text
                                        // follow each method row.
                                        foreach (var p in tm.Parameters)
                                            typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"blankcell\">&nbsp;</td>" +
                                                          "<td class=\"typemembercell\" colspan=\"2\"><img title=\"parameterImg\" id=\"parameterImg\" alt=\"[P]\" src=\"../images/parameter.gif\"> <i>Param: " + ((p.Name != null && !string.IsNullOrEmpty(p.Name)) ? p.Name : "") + "</i></td><td class=\"typemembercell\"><i>" + ((p.Value != null && !string.IsNullOrEmpty(p.Value)) ? FormatText(p.Value) : "") + "</i></td>\n" +
                                                          "      </tr>");
                                        if (tm.Returns != null && !string.IsNullOrEmpty(tm.Returns))
                                            typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"blankcell\">&nbsp;</td>" +
                                                          "<td class=\"typemembercell\" colspan=\"2\"><img title=\"returnImg\" id=\"returnImg\" alt=\"[P]\" src=\"../images/return.gif\"> <i>Return</i>" +
                                                          "<td class=\"typemembercell\"><i>" + FormatText(tm.Returns) + "</i></td>\n" +
                                                          "      </tr>");
                                        WriteTypeMemberNode
                                            (
                                                  tm,
                                                  outputFolderPath + "members" + Path.DirectorySeparatorChar + outputFilePathAndName,
                                                  "Method",
                                                  typeDN.Name,
                                                  displayNamespace,
                                                  assemblyNode
                                            );
                                    }
                                }
                                typeFile.WriteLine("    </table>");
                            }
                            else typeFile.WriteLine("    <p>No public methods available.</p>");
                        }

                        // Fields are written for every type, enums included, so enum values appear
                        // in this table even though the other member sections are skipped for
                        // enums.
                        typeFile.WriteLine("    <h4>Fields</h4>");
                        if (typeDN.CountExportedFieldMember() > 0)
                        {
                            typeFile.WriteLine("    <table class=\"typemembertable\">\n      <tr class=\"typememberrow_greay\">\n        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td><b>Field</td><td><b>Description</b></td>\n      </tr>");
                            foreach (var tm in typeDN.FieldMember)
                            {
                                if (tm.IsExported == true || _showNonPublicFields == true)
                                {
                                    string outputFilePathAndName = safeFileName + "." + tm.GetSafeFileName(typeDN.Name) + ".html";
                                    typeImg = "<img title=\"fieldImg\" id=\"fieldImg\" alt=\"[F]\" src=\"../images/field.gif\" border=\"0\"></img>";
                                    // Example: a field whose Attributes read "Private, Static"
                                    // gets the static icon in front of the field icon; a const
                                    // field reads like "Public, Static, Literal, HasDefault", and
                                    // its "Literal" is what the detail page uses to show a Value
                                    // line.
                                    if (!string.IsNullOrEmpty(tm.Attributes) && tm.Attributes.ToLower().Contains("static") == true) typeImg = "<img title=\"staticImg\" id=\"staticImg\" alt=\"[S]\" src=\"../images/static.gif\" border=\"0\"></img>" + typeImg;
                                    string descriptionTxt = FormatText(tm.Summary);
                                    string declaringTypeTxt = "";
                                    if (typeDN.FullName != tm.DeclaringType) declaringTypeTxt = "Inherited from " + tm.DeclaringType + ".";
                                    typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"typemembercell\" style=\"text-align: right;\">" + typeImg + "</td>\n");
                                    if (_createMemberDetailPages == true)
                                        typeFile.WriteLine("        <td class=\"typemembercell\"><a href=\"./" + outputFilePathAndName + "\">" + ((tm.Name != null) ? tm.Name : "&nbsp;") + "</a></td>\n" +
                                                           "        <td class=\"typemembercell\">" + (!string.IsNullOrEmpty(descriptionTxt) ? descriptionTxt : (string.IsNullOrEmpty(declaringTypeTxt) ? "&nbsp;" : "")) + ((string.IsNullOrEmpty(descriptionTxt) || string.IsNullOrEmpty(declaringTypeTxt)) ? "" : "<br />\n          ") + declaringTypeTxt + "</td>\n      </tr>");
                                    else
                                        typeFile.WriteLine("        <td class=\"typemembercell\">" + ((tm.Name != null) ? tm.Name : "&nbsp;") + "</td>\n" +
                                                           "        <td class=\"typemembercell\">" + (!string.IsNullOrEmpty(descriptionTxt) ? descriptionTxt : (string.IsNullOrEmpty(declaringTypeTxt) ? "&nbsp;" : "")) + ((string.IsNullOrEmpty(descriptionTxt) || string.IsNullOrEmpty(declaringTypeTxt)) ? "" : "<br />\n          ") + declaringTypeTxt + "</td>\n      </tr>");
                                    WriteTypeMemberNode
                                        (
                                              tm,
                                              outputFolderPath + "members" + Path.DirectorySeparatorChar + outputFilePathAndName,
                                              "Field",
                                              typeDN.Name,
                                              displayNamespace,
                                              assemblyNode
                                        );
                                }
                            }
                            typeFile.WriteLine("    </table>");
                        }
                        else typeFile.WriteLine("    <p>No public fields available.</p>");

                        if (typeDN.IsEnum == false && typeDN.IsProbablyTypeDefinition == false)
                        {
                            typeFile.WriteLine("    <h4>Events</h4>");
                            // Events use the same zero-count rule, counted by
                            // CountExportedEventMember.
                            if (typeDN.CountExportedEventMember() > 0)
                            {
                                typeFile.WriteLine("    <table class=\"typemembertable\">\n      <tr class=\"typememberrow_greay\">\n        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td><b>Event</b></td><td><b>Description</b></td>\n      </tr>");
                                foreach (var tm in typeDN.EventMember)
                                {
                                    if (tm.IsExported == true || _showNonPublicEvents == true)
                                    {
                                        string outputFilePathAndName = safeFileName + "." + tm.GetSafeFileName(typeDN.Name) + ".html";
                                        typeImg = "<img title=\"eventImg\" id=\"eventImg\" alt=\"[E]\" src=\"../images/event.gif\">";
                                        if (!string.IsNullOrEmpty(tm.Attributes) && tm.Attributes.ToLower().Contains("static") == true) typeImg = "<img title=\"staticImg\" id=\"staticImg\" alt=\"[S]\" src=\"../images/static.gif\" border=\"0\"></img>" + typeImg;
                                        string descriptionTxt = FormatText(tm.Summary);
                                        string declaringTypeTxt = "";
                                        if (typeDN.FullName != tm.DeclaringType) declaringTypeTxt = "Inherited from " + tm.DeclaringType + ".";
                                        typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"typemembercell\" style=\"text-align: right;\">" + typeImg + "</td>\n");
                                        if (_createMemberDetailPages == true)
                                            typeFile.WriteLine("        <td class=\"typemembercell\"><a href=\"./" + outputFilePathAndName + "\">" + ((tm.Name != null) ? tm.Name : "&nbsp;") + "</a></td>\n" +
                                                               "        <td class=\"typemembercell\">" + (!string.IsNullOrEmpty(descriptionTxt) ? descriptionTxt : (string.IsNullOrEmpty(declaringTypeTxt) ? "&nbsp;" : "")) + ((string.IsNullOrEmpty(descriptionTxt) || string.IsNullOrEmpty(declaringTypeTxt)) ? "" : "<br />\n          ") + declaringTypeTxt + "</td>\n      </tr>");
                                        else
                                            typeFile.WriteLine("        <td class=\"typemembercell\">" + ((tm.Name != null) ? tm.Name : "&nbsp;") + "</td>\n" +
                                                               "        <td class=\"typemembercell\">" + (!string.IsNullOrEmpty(descriptionTxt) ? descriptionTxt : (string.IsNullOrEmpty(declaringTypeTxt) ? "&nbsp;" : "")) + ((string.IsNullOrEmpty(descriptionTxt) || string.IsNullOrEmpty(declaringTypeTxt)) ? "" : "<br />\n          ") + declaringTypeTxt + "</td>\n      </tr>");
                                        WriteTypeMemberNode
                                            (
                                                  tm,
                                                  outputFolderPath + "members" + Path.DirectorySeparatorChar + outputFilePathAndName,
                                                  "Event",
                                                  typeDN.Name,
                                                  displayNamespace,
                                                  assemblyNode
                                            );
                                    }
                                }
                                typeFile.WriteLine("    </table>");
                            }
                            else typeFile.WriteLine("    <p>No public events available.</p>");
                        }

                        // Remarks are written for every kind of type, enums and typedef-like nodes
                        // included.
                        typeFile.WriteLine("    <h4>Remarks</h4>");
                        if (typeDN.Remarks.Count > 0)
                        {
                            foreach (String txt in typeDN.Remarks)
                            {
                                String remarksTxt = FormatText(txt);
                                if (!string.IsNullOrEmpty(remarksTxt)) typeFile.WriteLine("    <p>" + remarksTxt + "</p>"); else typeFile.WriteLine("    <p>-</p>");
                            }
                        }
                        else typeFile.WriteLine("    <p>-</p>");

                        if (typeDN.IsEnum == false && typeDN.IsProbablyTypeDefinition == false)
                        {
                            typeFile.WriteLine("    <h4>Examples</h4>");
                            if (typeDN.Examples.Count > 0)
                            {
                                foreach (String txt in typeDN.Examples)
                                {
                                    String exampleTxt = txt;
                                    // ExtractCode receives a copy of the entry through a local, so
                                    // the stored example in the list keeps its code block; only
                                    // the copy loses it.
                                    string exampleCode = ExtractCode(ref exampleTxt);
                                    // Prose and code are written separately: the text without its
                                    // first code block becomes a formatted paragraph, and the
                                    // block goes into its own table through FormatCode.
                                    if (!string.IsNullOrEmpty(exampleTxt)) typeFile.WriteLine("    <p>" + FormatText(exampleTxt) + "</p>"); else typeFile.WriteLine("    <p>-</p>");
                                    if (!string.IsNullOrEmpty(exampleCode)) typeFile.WriteLine("    <table class=\"typemembertable\"><tr><td>" + "<span class=\"code\">" + FormatCode(exampleCode) + "</span>" + "</td></tr></table>");
                                }
                            }
                            else typeFile.WriteLine("    <p>-</p>");
                        }
                        // End type page
                        typeFile.WriteLine("  </body>");
                        typeFile.WriteLine("</html>");
                    }
                }
                catch (Exception exc)
                {
                    if (!string.IsNullOrEmpty(Output)) Output += "\nERROR " + exc.Message + "\n" + exc.StackTrace;
                    else Output = "ERROR " + exc.Message + "\n" + exc.StackTrace;
                    Console.WriteLine(exc.Message + "\n" + exc.StackTrace);
                }
            }

            // Write start tag "div" in index file for namespaces
            if (typeDN.NodeType == DocerNodeType.Namespace) indexFile.WriteLine("          <div class=\"compact\" id=\"" + safeFileName + "\" style=\"display: none\">");
            // Recursively write child types for namespace
            typeDN.ChildTypes.Sort(delegate (DocerNode d1, DocerNode d2) { return d1.Name.CompareTo(d2.Name); });
            // Sub-namespaces are descended before types, both taken from the sorted list. A
            // namespace's children get its own extra two &nbsp; plus the two added here, four in
            // all, while nested types of a type get two.
            foreach (var curDN in typeDN.ChildTypes)
            {
                if (curDN.NodeType == DocerNodeType.Namespace)
                {
                    WriteTypeNode(indexFile, indent + "&nbsp;&nbsp;", curDN, outputFolderPath, assemblyNode);
                }
            }
            foreach (var curDN in typeDN.ChildTypes)
            {
                if (curDN.NodeType != DocerNodeType.Namespace)
                {
                    // Non-exported child types are skipped unless non-public types are shown;
                    // child namespaces are descended whatever their export state.
                    if (curDN.IsExported == true || _showNonPublicTypes == true) WriteTypeNode(indexFile, indent + "&nbsp;&nbsp;", curDN, outputFolderPath, assemblyNode);
                }
            }
            // Write  end tag "div" in index file for namespaces
            if (typeDN.NodeType == DocerNodeType.Namespace) indexFile.WriteLine("          </div>");
        }

        /// <summary>
        /// Writes one member detail page: icon and kind heading, breadcrumb, summary, namespace,
        /// assembly, visibility, syntax and type, then kind-specific parts, exceptions, remarks and
        /// examples. The file is created or overwritten at the path the type page computed.
        /// </summary>
        private void WriteTypeMemberNode(TypeMemberDocerNode tm, String outputFilePathAndName, String typeDescription, String docerNodeName, String docerNodeNamespace, DocerNode assemblyNode)
        {
            if (tm == null) if (assemblyNode == null) return;
            // Only members of an Assembly node get pages.
            if (assemblyNode.NodeType != DocerNodeType.Assembly) return;

            try
            {
                string assemblyName = assemblyNode.Name;
                // Create a child element for each node
                using (StreamWriter typeFile = new StreamWriter(outputFilePathAndName))
                {
                    // Start member page
                    typeFile.WriteLine("<html>");
                    typeFile.WriteLine("  <header>");
                    // The title carries the member kind given by the caller.
                    typeFile.WriteLine("    <title>" + tm.Name + " (" + typeDescription + " for " + docerNodeName + ")" + " - auto generated HTML help for .NET/MONO library</title>");
                    typeFile.WriteLine(HtmlStyle());
                    typeFile.WriteLine("  </header>");
                    typeFile.WriteLine("  <body>");
                    // The method icon is used for every member kind, with the static icon in front
                    // when the attributes mention static.
                    String typeImg = "<img src=\"../images/method.gif\" border=\"0\"></img> ";
                    if (!string.IsNullOrEmpty(tm.Attributes) && tm.Attributes.ToLower().Contains("static") == true) typeImg = "<img title=\"staticImg\" id=\"staticImg\" alt=\"[S]\" src=\"../images/static.gif\" border=\"0\"></img>" + typeImg;
                    typeFile.WriteLine("    " + typeImg + "<font size=\"+2\">" + typeDescription + ": " + ((tm.Name != null) ? tm.Name : "") + "</font><br/>");
                    // The breadcrumb comes from the member node and ends with the type name in
                    // code style.
                    string typePath = tm.WriteBreadcrumb() + "<span class=\"code\">" + docerNodeName + "</span><br />";
                    typeFile.WriteLine("    <font size=\"+0.5\"><i>" + typePath + "</i></font>");
                    typeFile.WriteLine("    <h4>Summary</h4>");
                    string summaryTxt = FormatText(tm.Summary);
                    if (!string.IsNullOrEmpty(summaryTxt)) typeFile.WriteLine("    <p>" + summaryTxt + "</p>"); else typeFile.WriteLine("    <p></p>");
                    typeFile.WriteLine("    <p><b>Namespace:</b> " + docerNodeNamespace + "</p>");
                    typeFile.WriteLine("    <p><b>Assembly:</b> " + assemblyName + "</p>");
                    // Visibility reflects the BindingFlags of the last reflection pass that
                    // returned the member.
                    typeFile.WriteLine("    <p><b>Visibility:</b> " + tm.BindingFlagsToDisplayString() + "</p>");
                    String sigTxt = tm.Name != null ? tm.Name : "";
                    if (!string.IsNullOrEmpty(sigTxt)) typeFile.WriteLine("    <p><b>Syntax:</b> <span class=\"code\">" + sigTxt + "</span></p>");
                    // Type shows the raw reflection text stored in DataType; the reflection pass
                    // stores none for constructors.
                    typeFile.WriteLine("    <p><b>Type:</b> <span class=\"code\">" + ((tm.DataType != null) ? tm.DataType : "") + "</span></p>");
                    // Constructors are stored with the Method kind, so they take the Method
                    // branches here and below.
                    if (tm.MemberType == TypeMemberDocerNodeType.Event) typeFile.WriteLine("    <p><b>Declaring Type:</b> <span class=\"code\">" + ((tm.DeclaringType != null) ? tm.DeclaringType : "") + "</span></p>");
                    else if (tm.MemberType == TypeMemberDocerNodeType.Field) typeFile.WriteLine("    <p><b>Declaring Type:</b> <span class=\"code\">" + ((tm.DeclaringType != null) ? tm.DeclaringType : "") + "</span></p>");
                    else if (tm.MemberType == TypeMemberDocerNodeType.Method) typeFile.WriteLine("    <p><b>Declaring Type:</b> <span class=\"code\">" + ((tm.DeclaringType != null) ? tm.DeclaringType : "") + "</span></p>");
                    else if (tm.MemberType == TypeMemberDocerNodeType.Property) typeFile.WriteLine("    <p><b>Declaring Type:</b> <span class=\"code\">" + ((tm.DeclaringType != null) ? tm.DeclaringType : "") + "</span></p>");
                    // Const fields carry "Literal" in their attributes; their Value line shows the
                    // formatted summary.
                    if (tm.MemberType == TypeMemberDocerNodeType.Field && tm.Attributes != null && tm.Attributes.Contains("Literal") == true)
                        typeFile.WriteLine("    <p><b>Value:</b> <span class=\"code\">" + ((tm.Summary != null) ? FormatText(tm.Summary) : "") + "</span></p>");
                    else if (tm.MemberType == TypeMemberDocerNodeType.Property)
                        typeFile.WriteLine("    <p><b>Value:</b> <span class=\"code\">" + ((tm.Value != null) ? FormatText(tm.Value) : "") + "</span></p>");
                    else if (tm.MemberType == TypeMemberDocerNodeType.Event)
                    {
                        typeFile.WriteLine("    <p><b>Arguments:</b></p>");
                        // Event arguments come from param tags and are written without FormatText,
                        // so their inline markup stays as it is.
                        if (tm.Parameters.Count > 0)
                        {
                            typeFile.WriteLine("    <table class=\"typemembertable\">\n      <tr class=\"typememberrow_greay\">\n        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td><b>Name</b></td><td><b>Description</b></td>\n      </tr>");
                            foreach (var p in tm.Parameters)
                                typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td class=\"typemembercell\">" + p.Name + "</td>\n<td class=\"typemembercell\">" + p.Value + "</td>\n</tr>");
                            typeFile.WriteLine("    </table>");
                        }
                    }
                    else if (tm.MemberType == TypeMemberDocerNodeType.Constructor || tm.MemberType == TypeMemberDocerNodeType.Method)
                    {
                        // Methods and constructors always print Returns and the Parameters
                        // heading, left empty when the XML has no such tags.
                        typeFile.WriteLine("    <p><b>Returns:</b> <span class=\"code\">" + ((tm.Returns != null) ? FormatText(tm.Returns) : "") + "</span></p>");
                        typeFile.WriteLine("    <p><b>Parameters:</b></p>");
                        if (tm.Parameters.Count > 0)
                        {
                            typeFile.WriteLine("    <table class=\"typemembertable\">\n      <tr class=\"typememberrow_greay\">\n        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td><b>Name</b></td><td><b>Description</b></td>\n      </tr>");
                            foreach (var p in tm.Parameters)
                                typeFile.WriteLine("      <tr class=\"typememberrow\">\n        <td class=\"typemembercell\" width=\"40px\">&nbsp;</td><td class=\"typemembercell\">" + p.Name + "</td>\n<td class=\"typemembercell\">" + FormatText(p.Value) + "</td>\n</tr>");
                            typeFile.WriteLine("    </table>");
                        }
                    }

                    // Fields get no Exceptions section; every other kind does.
                    if (tm.MemberType != TypeMemberDocerNodeType.Field)
                    {
                        typeFile.WriteLine("    <h4>Exceptions</h4>");
                        if (tm.Exceptions.Count > 0)
                        {
                            foreach (String txt in tm.Exceptions)
                            {
                                String exceptionsTxt = FormatText(txt);
                                if (!string.IsNullOrEmpty(exceptionsTxt)) typeFile.WriteLine("    <p>" + exceptionsTxt + "</p>"); else typeFile.WriteLine("    <p>-</p>");
                            }
                        }
                        else typeFile.WriteLine("    <p>-</p>");
                    }

                    typeFile.WriteLine("    <h4>Remarks</h4>");
                    if (tm.Remarks.Count > 0)
                    {
                        foreach (String txt in tm.Remarks)
                        {
                            String remarksTxt = FormatText(txt);
                            if (!string.IsNullOrEmpty(remarksTxt)) typeFile.WriteLine("    <p>" + remarksTxt + "</p>"); else typeFile.WriteLine("    <p>-</p>");
                        }
                    }
                    else typeFile.WriteLine("    <p>-</p>");

                    typeFile.WriteLine("    <h4>Examples</h4>");
                    if (tm.Examples.Count > 0)
                    {
                        foreach (String txt in tm.Examples)
                        {
                            String exampleTxt = txt;
                            // As on the type page, the first code block is pulled from a copy of
                            // each example and written in its own table.
                            string exampleCode = ExtractCode(ref exampleTxt);
                            if (!string.IsNullOrEmpty(exampleTxt)) typeFile.WriteLine("    <p>" + FormatText(exampleTxt) + "</p>"); else typeFile.WriteLine("    <p>-</p>");
                            if (!string.IsNullOrEmpty(exampleCode)) typeFile.WriteLine("    <table class=\"typemembertable\"><tr><td>" + "<span class=\"code\">" + FormatCode(exampleCode) + "</span>" + "</td></tr></table>");
                        }
                    }
                    else typeFile.WriteLine("    <p>-</p>");

                    typeFile.WriteLine("  </body>");
                    typeFile.WriteLine("</html>");
                    // End member page
                }
            }
            catch (Exception exc)
            {
                // Errors while writing a detail page are appended to Output only, not to the
                // console, and the calling loop goes on with the next member.
                if (!string.IsNullOrEmpty(Output)) Output += "\nERROR " + exc.Message + "\n" + exc.StackTrace;
                else Output = "ERROR " + exc.Message + "\n" + exc.StackTrace;
            }
        }

        #endregion Methods
    }
}
