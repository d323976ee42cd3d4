using System;
using System.IO;
using System.Windows;
using WrapLogger;

namespace UI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Startup sets the shared Application.Properties that Application_Exit reads; "WrapLogger"
        /// and "HasErrorLog" must both be set here or the casts on exit fail and nothing is cleaned
        /// up.
        /// </summary>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            // Ignore delete option for extracting PDMerge as it is not removed while deleting.
            Properties["LogInformation"] = "--extract-dir-nodelete";

            // The log folder is the one under SYSTEMROOT\TEMP that the exit code removes.
            var logger = new WrapLogger.WrapLogger("UI", LogLevel.INFO,
                        View.Constants.BEPT_LOGS_DIR_PATH, true);
            Properties["WrapLogger"] = logger;
            // Starts false; when it becomes true, the exit code keeps the extraction and log
            // folders.
            Properties["HasErrorLog"] = false;
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // Any failure during exit, including a missing property or failed cast, is swallowed
            // so shutdown still completes.
            try
            {
                var fileName = "Application_Exit";

                WrapLogger.WrapLogger logger =
                    (WrapLogger.WrapLogger)Application.Current.Properties["WrapLogger"];

                if (false == (bool)Application.Current.Properties["HasErrorLog"])
                {
                    View.Log.LogMessage(LogLevel.INFO, "{0} - HasErrorLog property is set to False", fileName);

                    // Delete the PDMerge folder if it exists on exit.
                    if (Directory.Exists(View.Constants.PDMERGE_DIR))
                    {
                        // Each delete is wrapped on its own so a locked extraction folder does not
                        // stop the log folder from being removed.
                        try
                        {
                            Directory.Delete(View.Constants.PDMERGE_DIR, true);
                        }
                        catch (Exception ex)
                        {
                            View.Log.LogMessage(LogLevel.INFO,
                                "{0} - Exception occured while deleting PDMERGE_DIR: {1}", fileName, ex.Message);
                        }
                    }

                    // Delete the log folder if it exists.
                    if (Directory.Exists(View.Constants.BEPT_LOGS_DIR_PATH))
                    {
                        try
                        {
                            Directory.Delete(View.Constants.BEPT_LOGS_DIR_PATH, true);
                        }
                        catch (Exception ex)
                        {
                            View.Log.LogMessage(LogLevel.WARNING,
                                "{0} - Exception occured while deleting BEPT_LOGS_DIR_PATH : {1}", fileName, ex.Message);
                        }
                    }
                }

                // Release the logger
                logger.ReleaseLogger();
            }
            catch (Exception)
            {
                // Do not handle exception
            }
        }
    }
}
