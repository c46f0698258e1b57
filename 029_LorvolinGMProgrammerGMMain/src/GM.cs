using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;
using _3S.ElreVia.Controls.Common;
using _3S.ElreVia.Controls.MessageBoxes;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Licensing;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.PInvoke;
using _3S.ElreVia.Utilities;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GM.Main
{
    /// <summary>
    /// Main creates one instance, which holds the crash-report flag read by the console-mode
    /// unhandled exception handler.
    /// </summary>
    public class GM
    {
        /// <summary>
        /// Kept so OnUnhandledException can scan the raw arguments for the alternative profile
        /// name, whether or not a profile has been activated yet.
        /// </summary>
        private static string[] mainArgs;
        /// <summary>
        /// The three standard handles are captured by InitializeConsoleHandles before a console is
        /// attached or allocated, then written back if valid, so handles the process started with
        /// are kept after attaching.
        /// </summary>
        private static SafeFileHandle StdIn { get; set; }

        private static SafeFileHandle StdOut { get; set; }

        private static SafeFileHandle StdErr { get; set; }

        /// <summary>
        /// Defaults to true; Main clears it when any argument contains noShadowCopy, and
        /// InitializeComponentManager passes it on to ComponentManager.
        /// </summary>
        private static bool UseShadowCopy { get; set; } = true;

        /// <summary>
        /// Set from the autoSaveCrashReport switch in Run; only OnUnhandledExceptionNoUI reads it.
        /// </summary>
        private bool AutoSaveCrashReport { get; set; }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the thread that shows forms.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {

            mainArgs = args;
            // The common product name is the default caption; RunUI and OnUnhandledException
            // switch it when the alternative profile is in use.
            DisplayMessage.Caption = Resources.COMMON_PRODUCT_NAME;
            foreach (var arg in args)
            {
                // Substring match, so any argument containing the text, such as --noShadowCopy,
                // turns shadow copying off; it is checked on the raw arguments because the
                // decision is made before CommandLine is created.
                if (arg.Contains("noShadowCopy"))
                {
                    UseShadowCopy = false;
                    break;
                }
            }
            if (UseShadowCopy)
            {
                // Enable shadow copying
                AppDomain.CurrentDomain.SetShadowCopyFiles();
            }
            Application.EnableVisualStyles();

            Application.DoEvents();

            var gm = new GM();
            gm.Run();
            // Exits explicitly once Run returns, so the process ends even if foreground threads
            // are still running.
            Environment.Exit(0);
        }

        private void Run()
        {
            var cmdLine = new CommandLine();
            // Read once here for both modes; only the console-mode handler uses it.
            AutoSaveCrashReport = cmdLine.ContainsSwitch("autoSaveCrashReport");
            // The console path returns from here without creating any form.
            if (cmdLine.ContainsSwitch("noUI"))
            {
                RunNoUI(cmdLine);
                return;
            }

            RunUI(cmdLine);
        }

        private void RunUI(CommandLine cmdLine)
        {
            // Hooked before the component manager is built so a failure anywhere in startup ends
            // in the error dialog and exit code 1.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

            using (var pleaseWaitForm = new PleaseWaitForm())
            {
                pleaseWaitForm.Show();
                // Set on the UI thread by the posted delegate; the posted message is also what
                // wakes WaitMessage after the thread finishes.
                bool cmDone = false;
                // Component manager initialization runs off the UI thread so the wait form can
                // still repaint; it may also end the process through the restart in
                // InitializeComponentManager.
                var cmThread = new System.Threading.Thread(() =>
                {
                    InitializeComponentManager(cmdLine);
                    // Post a message so the UI thread wakes up from WaitMessage once this thread ends.
                    pleaseWaitForm.BeginInvoke(new Action(() => cmDone = true));
                })
                {
                    Name = "Initialize Component Manager",
                };

                cmThread.Start();

                // WaitMessage blocks until a message arrives and DoEvents then handles it; the
                // loop ends when the posted action has set cmDone or the thread is no longer
                // alive.
                while (cmThread.IsAlive && !cmDone)
                {
                    // The code below is required to let the
                    // pleaseWaitForm be repainted (when moved e.g.)
                    User32.WaitMessage();
                    Application.DoEvents();
                }
            }

            // An explicit culture option wins over the stored startup culture; the name is first
            // mapped to a supported language name, and any failure falls back to English.
            var culture = cmdLine.GetOptionValue("culture");
            if (culture != null)
            {
                try
                {
                    culture = Lorvolin.GMProgrammer.GMCommon.CultureUtil.GetLanguageName(new CultureInfo(culture));
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                }
                catch (Exception)
                {
                    //The culture can not be found, choose english as the default language
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                }
                finally
                {
                    // Set this CurrentUICulture so when new thread is created, will use this CurrentUICulture instead of OS's.
                    CultureInfo.DefaultThreadCurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    // Recording the override here keeps the null check below from replacing the
                    // chosen culture.
                    ComponentManager.Singleton.CultureOverride = System.Threading.Thread.CurrentThread.CurrentUICulture;
                }
            }
            else if (!ComponentManager.Singleton.SameStartupCultureAsOS)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = ComponentManager.Singleton.SpecificStartupCulture;
                CultureInfo.DefaultThreadCurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
            
            // Null means take this as default OS language (supported only)
            if (ComponentManager.Singleton.CultureOverride == null)
            {
                // Reached when no culture option was given; the current UI culture, from the OS or
                // the stored startup culture, is reduced to a supported language name and pinned
                // as the override.
                string supportedCultureName = Lorvolin.GMProgrammer.GMCommon.CultureUtil.GetLanguageName(System.Threading.Thread.CurrentThread.CurrentUICulture);
                ComponentManager.Singleton.CultureOverride = new CultureInfo(supportedCultureName);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(supportedCultureName);
            }
            // Lookups in the shared resources class follow the final UI culture from here on, so
            // the profile error messages below are already localized.
            Lorvolin.GMProgrammer.GMCommon.Properties.Resources.Culture = System.Threading.Thread.CurrentThread.CurrentUICulture;

            // Get the user's profile name and activate the profile given by the user.
            // Only the GM Programmer and WELVAREX Lite profiles are accepted.
            // If the user does not specify a profile, GM Programmer V2.1.1.0 is assumed.
            var profile = cmdLine.GetOptionValue("profile");
            if (profile != null)
            {
                // Exact, case-sensitive match against the two accepted names; anything else shows
                // an error and RunUI returns before the splash screen or engine starts.
                if (!"GM Programmer V2.1.1.0".Equals(profile) && !"WELVAREX Lite for GM V2.1.1.0".Equals(profile))
                {
                    string strMessage = string.Format(Resources.InvalidProfile, profile);
                    DisplayMessage.Error(strMessage);
                    return;
                }
            }
            else
            {
                profile = "GM Programmer V2.1.1.0";
            }

            // Start things
            Splasher.Show();
            // Both progress handlers are detached again once the frame exists, before the message
            // loop starts.
            Splasher.FormCreated += OnSplasherFormCreated;
            ComponentManager.Singleton.PlugInCache.LicenseCheckProgressChanged += OnPlugInCacheLicenseCheckProgressChanged;
            try
            {
                // Activation can throw for a profile the component manager cannot use; that case
                // gets the same invalid-profile message.
                ComponentManager.Singleton.ActiveProfileName = profile;
            }
            catch
            {
                string strMessage = string.Format(Resources.InvalidProfile, profile);
                DisplayMessage.Error(strMessage);
                return;
            }

            // Used only in the catch block's error text; it switches to the alternative product
            // name when the profile contains it.
            var productName = Resources.COMMON_PRODUCT_NAME;
            // Check that the product name and the message caption matches the profile 
            if (profile.Contains(Resources.COMMON_PRODUCT_NAME_WELVAREX))
            {
                productName = Resources.COMMON_PRODUCT_NAME_WELVAREX;
                DisplayMessage.Caption = Resources.COMMON_PRODUCT_NAME_WELVAREX;
            }
            try
            {

                // Recovery files sit in a fixed folder under C:\ProgramData named from the product
                // path resource. For the default profile each recovery .bak file is restored
                // before startup: recovery_1.bak becomes recovery_1 if no recovery_1 exists,
                // otherwise the .bak copy is deleted.
                string recoveryFilePath = @"C:\ProgramData\" + Resources.COMMON_PRODUCT_PATH_COMPONENT + @"\Temporary Files\Recovery Information\";
                string fileNamePrefix = @"recovery_";
                DirectoryInfo recoveryDir = new DirectoryInfo(recoveryFilePath);
                if (recoveryDir.Exists)
                {
                    FileInfo[] recoveryFiles = recoveryDir.GetFiles();
                    if (!profile.Contains(Resources.COMMON_PRODUCT_NAME_WELVAREX))
                    {
                        foreach (FileInfo recoveryFile in recoveryFiles)
                        {
                            // The prefix may appear anywhere in the name, and the extension
                            // comparison ignores case through ToLower.
                            if (recoveryFile.Name.Contains(fileNamePrefix) && recoveryFile.Extension.ToLower() == ".bak")
                            {
                                if (System.IO.File.Exists(recoveryFile.FullName.Replace(".bak", string.Empty)))
                                {
                                    recoveryFile.Delete();
                                }
                                else
                                {
                                    recoveryFile.MoveTo(recoveryFile.FullName.Replace(".bak", string.Empty));
                                }
                            }
                        }
                    }
                }
                
                // May start a new process with only the profile argument and exit this one, so it
                // runs after the profile is active and before system instances are created.
                SetupHighDpiAppCompat();
                // OnCreateSystemInstances reports each created type to the splash screen.
                ComponentManager.Singleton.CreateSystemInstances(OnCreateSystemInstances);

                // Do any initialization here
                Form frame = null;
                // Registers the option and switch descriptions declared at the end of this file
                // before the command-line cache is built from them.
                IEngine9 engine = InitializeEngine();
                SystemInstances.Engine.Frame = ComponentManager.Singleton.CreateInstance<IFrame>(GMProgrammerGuidDefine.GUIDMAINFORM);
                
                // Collect the errors found while parsing the command line
                StringBuilder builder = new StringBuilder();
                if (engine != null)
                {
                    // Each parsing error becomes one line; a non-empty result is shown through the
                    // message service on the primary thread.
                    List<string> errorList = engine.CommandLineManager.CreateCommandLineInfoCache();
                    if (errorList != null)
                    {
                        foreach (string one in errorList)
                        {
                            builder.AppendLine(one);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(builder.ToString()))
                {
                    SystemInstances.Engine.InvokeInPrimaryThread(new ReportErrorDelegate(ReportError), new object[] { builder.ToString() }, true);
                }

                Splasher.FormCreated -= OnSplasherFormCreated;
                Splasher.Close();

                ComponentManager.Singleton.PlugInCache.LicenseCheckProgressChanged -= OnPlugInCacheLicenseCheckProgressChanged;

                frame = SystemInstances.Engine.Frame.Form;

                frame.Activate();
                frame.Focus();
                frame.BringToFront();

                if (frame != null)
                {
                    // For the alternative profile the opposite rename happens just before the
                    // message loop: each extensionless recovery file gets .bak appended, replacing
                    // an existing .bak of that name, e.g. recovery_1 becomes recovery_1.bak.
                    if (profile.Contains(Resources.COMMON_PRODUCT_NAME_WELVAREX) && recoveryDir.Exists)
                    {
                        FileInfo[] recoveryFiles = recoveryDir.GetFiles();
                        foreach (FileInfo recoveryFile in recoveryFiles)
                        {
                            if (recoveryFile.Name.Contains(fileNamePrefix) && recoveryFile.Extension.ToLower() == string.Empty)
                            {
                                if (System.IO.File.Exists(recoveryFile.FullName + ".bak"))
                                {
                                    System.IO.File.Delete(recoveryFile.FullName + ".bak");
                                }
                                recoveryFile.MoveTo(recoveryFile.FullName + ".bak");
                            }
                        }
                    }
                    // Blocks until the main frame closes; the finally block then shuts the engine
                    // down.
                    Application.Run(frame);
                }
            }
            catch (Exception)
            {
                // Any exception from startup or from the message loop ends here with a
                // product-specific file or plug-in error and exit code 1.
                DisplayMessage.Error(string.Format(Resources.MSG_ERROR_FILE_OR_PLUGIN_NOT_FOUND, productName));
                Environment.Exit(1);
            }
            finally
            {
                SystemInstances.Engine.Shutdown();
            }
        }

        // This method setup app compatibility to High DPI Application
        // Sometimes App may run in display size 100% with 4K Monitor Resolution. To enhance App visibility in 4K display
        // We force to restart App in Smaller Display Size is Found in that Situation.
        private void SetupHighDpiAppCompat()
        {
            // Setup App Compatibility to High Dpi version based on Active Monitor DisplayScale.
            HighDpiAppCompatHelper.SetupAppCompat(out bool Modified);
            // When the helper reports a changed setting, the relaunch happens only for a plain UI
            // start; noui as a switch or runscript or executecommand as options, in any letter
            // case, keep this process running.
            if (Modified)
            {             
                //Parse Command Line Parameters
                CommandLine cmdLine = new CommandLine();
                bool hasParameter =(cmdLine.Switches.Any(s=>string.Equals(s,"noui", StringComparison.OrdinalIgnoreCase)) ||
                                    (cmdLine.Options.Any(o=>string.Equals(o,"runscript", StringComparison.OrdinalIgnoreCase))) ||
                                    (cmdLine.Options.Any(o => string.Equals(o, "executecommand", StringComparison.OrdinalIgnoreCase))));

                //if UI Mode Either Not Use any command line parameters lanuch GM UI with 100 % Display significance
                if (!hasParameter)
                {
                    // Applications DPI setting changed, Relaunch The Application.
                    try
                    {
                        // The new process receives only the active profile, not the other
                        // arguments; any failure to start it is ignored and this process carries
                        // on.
                        string executablePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                        ProcessStartInfo pInfo = new ProcessStartInfo(executablePath)
                        {
                            Arguments = "--profile=\"" + ComponentManager.Singleton.ActiveProfileName + "\"",
                            WindowStyle = ProcessWindowStyle.Normal
                        };
                        Process.Start(pInfo);
                        Environment.Exit(0);
                    }
                    catch { } // Don't have to do anything
                }                                
            }

        }

        // Update Splasher
        private void OnSplasherFormCreated(object sender, EventArgs e)
        {
            // Shows the license-check stage at zero of one before any progress events arrive.
            Splasher.SetStatusInfo(Resources.CheckingLicenses, Resources.Initialize, 0, 1);
        }

        private void OnPlugInCacheLicenseCheckProgressChanged(object sender, LicenseProgressEventArgs e)
        {
            // Forwards each license-check step's component name and job counts, e.g. 3 of 10, to
            // the splash screen.
            Splasher.SetStatusInfo(Resources.CheckingLicenses, e.ComponentName, e.CompletedJobs, e.TotalJobs);
        }

        /// <summary>
        /// Registers this program's switches and options only when the engine implements IEngine9;
        /// otherwise the parameterless Initialize is used and null is returned, which makes RunUI
        /// skip the command-line error report.
        /// </summary>
        private IEngine9 InitializeEngine()
        {
            // Do any initialization here
            IEngine9 engine = SystemInstances.Engine as IEngine9;
            if (engine != null)
            {
                List<ICommandLineSwitchDescription> switchDescriptions = new List<ICommandLineSwitchDescription>
                {
                    new GmSwitchNoUI(),
                    new GmSwitchSkipUnlicensedPlugins(),
                };
                List<ICommandLineOptionDescription> optionDescriptions = new List<ICommandLineOptionDescription>
                {
                    new GmOptionCulture(),
                    new GmOptionProfile(),
                };
                engine.Initialize(switchDescriptions, optionDescriptions, null);
            }
            else
            {
                SystemInstances.Engine.Initialize();
            }
            return engine;
        }

        /// <summary>
        /// Console mode requires a profile option, treats an unknown culture name as an error
        /// instead of falling back, and reports every failure on standard error with exit code 1.
        /// </summary>
        private void RunNoUI(CommandLine cmdLine)
        {
            // Console handles are set up first so the error output below reaches a console.
            InitializeConsoleHandles();

            AppDomain.CurrentDomain.UnhandledException += OnUnhandledExceptionNoUI;

            // Runs on this thread without a wait form; the no-UI licensing reporter is chosen
            // unless skipunlicensedplugins is given.
            InitializeComponentManager(cmdLine, true);
            var culture = cmdLine.GetOptionValue("culture");
            if (culture != null)
            {
                try
                {
                    // The name is used as given, without mapping it to a supported language name.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                    Environment.Exit(1);
                }
            }
            else if (!ComponentManager.Singleton.SameStartupCultureAsOS)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = ComponentManager.Singleton.SpecificStartupCulture;
            }

            // Unlike UI mode there is no default profile.
            string profile = cmdLine.GetOptionValue("profile");
            if (profile == null)
            {
                Console.Error.WriteLine(Resources.PleaseSpecifyAProfile);
                Environment.Exit(1);
            }

            try
            {
                ComponentManager.Singleton.ActiveProfileName = profile;
            }
            catch
            {
                string strMessage = string.Format(Resources.InvalidProfile, profile);
                Console.Error.WriteLine(strMessage);
                Environment.Exit(1);
                return; // Not actually reached since above call always terminates.
            }

            // Create factory singleton instance so Payload can be initialized
            ComponentManager.Singleton.CreateSystemInstances(null);

            try
            {
                ((IEngine2)SystemInstances.Engine).SetMessageService(new ConsoleMessageService(!cmdLine.ContainsSwitch("textPrompts")));
                // From here each stored message is echoed to the console by OnMessageAdded.
                SystemInstances.MessageStorage.MessageAdded += OnMessageAdded;

                InitializeEngine();

                Console.CancelKeyPress += Console_CancelKeyPress;

                // Setting TreatControlCAsInput == true appears to stall normal ^C processing,
                // causing the console to ignore the ^C.  Setting to false permits normal
                // ^C processing to take place.
                try
                {
                    // Exceptions are swallowed because some systems do not allow this setting.
                    Console.TreatControlCAsInput = false;
                }
                catch { } // Ignore any exceptions when setting the above -- some OS versions won't permit it.
                ((IEngine7)SystemInstances.Engine).ReportConsoleReady();
            }
            catch (Exception exception)
            {
                // Any failure while wiring the console services is printed with the
                // frame-instantiation message and the exception text.
                var errorMessage = Resources.FrameInstantiationFailed;
                Console.Error.WriteLine(string.Format(errorMessage, exception.Message));
                SystemInstances.Engine.Shutdown();
                Environment.Exit(1);
            }
            finally
            {
                SystemInstances.Engine.Shutdown();
            }
        }

        #region Handlers

        /// <summary>
        /// Matches ReportError so it can be passed to InvokeInPrimaryThread with a single string
        /// argument.
        /// </summary>
        private delegate void ReportErrorDelegate(string error);

        private void ReportError(string errorMessage)
        {
            // The second argument is a fixed identifier string passed along with the error text.
            SystemInstances.MessageService.Error(errorMessage, "GMReportError");            
        }

        /// <summary>
        /// Writes a notice and then throws, so nothing in this handler returns normally; the event
        /// args are left unchanged.
        /// </summary>
        private void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
        {
            Console.Error.WriteLine("User pressed CTRC-C, shutting down...");
            throw new Exception("User pressed CTRC-C");
        }

        /// <summary>
        /// Captures the current standard handles, attaches to the parent's console or creates a new
        /// one, then writes back each captured handle that was valid.
        /// </summary>
        private void InitializeConsoleHandles()
        {
            StdIn = Kernel32.GetStdHandle(StdHandleType.STD_INPUT_HANDLE);
            StdOut = Kernel32.GetStdHandle(StdHandleType.STD_OUTPUT_HANDLE);
            StdErr = Kernel32.GetStdHandle(StdHandleType.STD_ERROR_HANDLE);

            // -1 selects the console of the parent process; when attaching fails a new console is
            // allocated.
            if (!Kernel32.AttachConsole(-1))
            {
                Kernel32.AllocConsole();
            }

            if (!StdIn.IsInvalid)
            {
                Kernel32.SetStdHandle(StdHandleType.STD_INPUT_HANDLE, StdIn);
            }
            if (!StdOut.IsInvalid)
            {
                Kernel32.SetStdHandle(StdHandleType.STD_OUTPUT_HANDLE, StdOut);
            }
            if (!StdErr.IsInvalid)
            {
                Kernel32.SetStdHandle(StdHandleType.STD_ERROR_HANDLE, StdErr);
            }
        }

        /// <summary>
        /// Must run before any use of ComponentManager.Singleton; the instance created below is not
        /// stored, and the rest of the file reaches the manager only through Singleton.
        /// </summary>
        private void InitializeComponentManager(CommandLine cmdLine, bool isNoUi = false)
        {
            ComponentManager.SetSetShadowCopyFiles(UseShadowCopy);
            new ComponentManager5();

            ILicensingInitializationReporter initializationReporter = null;
            // skipunlicensedplugins takes precedence over the mode; otherwise console and UI runs
            // get different licensing reporters.
            if (cmdLine.ContainsSwitch("skipunlicensedplugins"))
            {
                initializationReporter = new SkipUnlicensedPluginsLicensingInitializationReporter();
            }
            else if (isNoUi)
            {
                initializationReporter = new NoUiLicensingInitializationReporter();
            }
            else
            {
                initializationReporter = new LicensingInitializationReporter();
            }

            // Initialize plug-in cache
            ComponentManager.Singleton.InitializePlugInCache(null, initializationReporter, out bool cachedPlugInsUpdated);
            // After a cache update the command line is rebuilt as options, then switches, then
            // subjects, e.g. culture=de and switch noUI give --culture="de" --noUI, and the
            // program restarts with it.
            if (cachedPlugInsUpdated)
            {
                // The plug-in cache was updated: restart the program with the same command line
                var args = new StringBuilder();
                // Errors while reading the command line are swallowed and the restart still uses
                // whatever was collected.
                try
                {
                    if (cmdLine.Options != null)
                    {
                        foreach (var option in cmdLine.Options)
                        {
                            args.AppendFormat(" --{0}=\"{1}\"", option, cmdLine.GetOptionValue(option));
                        }
                    }
                    if (cmdLine.Switches != null)
                    {
                        foreach (var swich in cmdLine.Switches)
                        {
                            args.AppendFormat(" --{0}", swich);
                        }
                    }
                    if (cmdLine.Subjects != null)
                    {
                        foreach (var subject in cmdLine.Subjects)
                        {
                            args.AppendFormat(" \"{0}\"", subject);
                        }
                    }
                }
                catch
                {
                }
                // Start a new process and kill this one
                Process.Start(Application.ExecutablePath, args.ToString());

                // Exit code 0 so only the restarted instance continues.
                Environment.Exit(0);
            }
        }

        // Update Splasher
        private void OnCreateSystemInstances(PlugInName name, Guid typeGuid, int currentType, int totalTypes)
        {
            string pluginTitle = string.Empty;
            if (name != null)
            {
                PlugInInformation pluginInfo = ComponentManager.Singleton.PlugInCache.GetPlugInInformation(name);
                pluginTitle = pluginInfo.Title;
            }
            Splasher.SetStatusInfo(ComponentManager.Singleton.ActiveProfileName, pluginTitle, currentType, totalTypes);
        }

        // Handle unhandled exceptions when using --noUI switch
        private void OnUnhandledExceptionNoUI(object sender, UnhandledExceptionEventArgs e)
        {
            // With autoSaveCrashReport a fixed system-error message is shown instead of notifying
            // the component manager; both paths exit with code 1.
            if (AutoSaveCrashReport)
            {
                DisplayMessage.Error(string.Format(Resources.MSG_ERROR_GM_SYSTEM_ERROR, Resources.COMMON_PRODUCT_NAME));
            }
            else
            {
                ComponentManager.Singleton.NotifyUnhandledException(e);
            }
            Environment.Exit(1);
        }

        // Handle unhandled exceptions when using UI
        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The component manager is notified first; the caption and product name then follow
            // the alternative profile only if some original argument contains its name.
            ComponentManager.Singleton.NotifyUnhandledException(e);
            string productName = Resources.COMMON_PRODUCT_NAME;
            foreach (string arg in mainArgs)
            {
                if (arg.Contains(Lorvolin.GMProgrammer.GMCommon.Properties.Resources.COMMON_PRODUCT_NAME_WELVAREX))
                {
                    productName = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.COMMON_PRODUCT_NAME_WELVAREX;
                    DisplayMessage.Caption = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.COMMON_PRODUCT_NAME_WELVAREX;
                    break;
                }
            }

            //To avoid some swallow exceptions (exception thrown in thread but no dump file here) cause GM/PT to continuously run
            DisplayMessage.Error(string.Format(Resources.MSG_ERROR_GM_SYSTEM_ERROR, productName));
            Environment.Exit(1);
        }

        // When using --noUI switch display messages in the console window
        private void OnMessageAdded(IMessageCategory category, IMessage message)
        {
            // The text gets a prefix and number when either is present, e.g. prefix ABC and number
            // 12 give ABC12: text; a missing number prints as 0.
            string errorCode = message.Text;
            IMessage4 message4 = message as IMessage4;
            if (message4 != null)
            {
                if (message4.Prefix != null || message4.Number.HasValue)
                {
                    errorCode = string.Format("{0}{1}: {2}", message4.Prefix ?? string.Empty, (message4.Number ?? 0), errorCode);
                }
            }

            // Text-severity messages from the script message category go to standard output
            // unchanged; every other message goes to standard error with category and severity.
            if (message.Severity == _3S.ElreVia.Core.Messages.Severity.Text)
            {
                TypeGuidAttribute attribute = TypeGuidAttribute.FromObject(category);
                if (attribute != null)
                {
                    Guid shellMessageGuid = GMProgrammerGuidDefine.GUIDSCRIPTMESSAGECATEGORY;
                    if (shellMessageGuid.Equals(attribute.Guid))
                    {
                        Console.WriteLine(errorCode);
                        return;
                    }
                }
            }

            Console.Error.WriteLine("{0}: {1}: {2}", category.Text, message.Severity, errorCode);
        }
        
        #endregion

    }

    /// <summary>
    /// Declares the culture option as optional and unique with an empty default; Check accepts any
    /// value, so a bad name is only caught when RunUI or RunNoUI builds a CultureInfo.
    /// </summary>
    internal class GmOptionCulture : ICommandLineOptionDescription
    {
        #region ICommandLineDescription Members

        public bool Unique => true;
        public string CmdName => "culture";
        public string CmdDescription => Resources.GMOptionCulture_Description;
        public bool Mandatory => false;
        public string AliasFor => string.Empty;

        #endregion

        #region ICommandLineOptionDescription Members

        public string DefaultValue => string.Empty;
        public void Check(string value) { }

        #endregion
    }

    /// <summary>
    /// Declares the profile option the same way; Check accepts any value, and validation happens
    /// when the profile is activated.
    /// </summary>
    internal class GmOptionProfile : ICommandLineOptionDescription
    {
        #region ICommandLineDescription Members

        public bool Unique => true;
        public string CmdName => "profile";
        public string CmdDescription => Resources.GMOptionProfile_Description;
        public bool Mandatory => false;
        public string AliasFor => string.Empty;

        #endregion

        #region ICommandLineOptionDescription Members

        public string DefaultValue => string.Empty;
        public void Check(string value) { }

        #endregion
    }

    #region Command Line Switch Classes

    /// <summary>
    /// Registered so the engine's command-line manager recognizes the noUI switch that Run already
    /// tests directly.
    /// </summary>
    internal class GmSwitchNoUI : ICommandLineSwitchDescription
    {
        #region ICommandLineDescription Members

        public bool Unique => true;
        public string CmdName => "noUI";
        public string CmdDescription => Resources.GMSwitchNoUI_Description;
        public bool Mandatory => false;
        public string AliasFor => string.Empty;

        #endregion
    }

    /// <summary>
    /// Registers the skipunlicensedplugins switch that InitializeComponentManager checks when
    /// choosing the licensing reporter.
    /// </summary>
    internal class GmSwitchSkipUnlicensedPlugins : ICommandLineSwitchDescription
    {
        #region ICommandLineDescription Members

        public bool Unique => true;
        public string CmdName => "skipunlicensedplugins";
        public string CmdDescription => Resources.GMSwitchsSkipUnlicensedPlugins_Description;
        public bool Mandatory => false;
        public string AliasFor => string.Empty;

        #endregion
    }

    #endregion
}
