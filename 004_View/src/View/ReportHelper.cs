/*
 * Turns report data into paginated letter-size fixed documents and either saves them as XPS files
 * or sends them to a printer. For each report type, a matching report control is bound to the data
 * and laid out once in a hidden off-screen window so that its full size is known. AddMultiplePages
 * then cuts it into page-high slices, each drawn through a visual brush with a header, a footer
 * and a page number. SaveReport asks for a file name and calls SaveXPS; PrintReport builds the
 * document first and then shows the print dialog. Both set the wait cursor on the main window and
 * clear it when they finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Markup;
using System.IO;
using System.IO.Packaging;
using View.Structures;

namespace View
{
    public class ReportHelper
    {
        /// <summary>
        /// Entry point for saving. It logs and returns if DataContext is null, and otherwise logs
        /// any exception instead of throwing, so callers get no error signal.
        /// </summary>
        public void SaveReport(object DataContext, View.Structures.REPORT_TYPE reportType)
        {
            string szFName = "View.ReportHelper::SaveReport";

            if (DataContext == null)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Invalid input parameters passed", szFName);
                return;
            }

            try
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

                string frmTitle = Resources.Strings.WizardBEPTDialog_Title;
                string dlgMessage = "Assessment Report";
                
                // Generic default name, replaced by a type-specific one for each of the three
                // known report types.
                dlg.FileName = "Assessment Report";

                switch (reportType)
                {
                    case REPORT_TYPE.BECAPACITY:
                        dlg.FileName = Resources.Strings.CapacityReport_DefaultName;
                        dlgMessage = Resources.Strings.CapacityReport_Msg_Text;
                        break;

                    case REPORT_TYPE.BEDAT:
                        dlg.FileName = Resources.Strings.DeduplicationReport_DefaultName;
                        dlgMessage = Resources.Strings.DeduplicationReport_Msg_Text;
                        break;

                    case REPORT_TYPE.BEPERFORMANCE:
                        dlg.FileName = Resources.Strings.PerformanceReport_DefaultName;
                        dlgMessage = Resources.Strings.PerformanceReport_Msg_Text;
                        break;
                }

                // XPS is the only filter offered, so FilterIndex is expected to be 1 after a
                // confirmed dialog.
                dlg.DefaultExt = ".xps";
                dlg.Filter = "XPS Document (.xps)|*.xps";

                // ShowDialog returns true only when the user confirmed a file name; cancelling
                // gives false and nothing is saved.
                bool? result = dlg.ShowDialog();
                dlg.OverwritePrompt = true;

                if (result == true)
                {
                    string filename = dlg.FileName;
                    if (1 == dlg.FilterIndex)
                    {
                        // The chosen path becomes an absolute Uri; SaveXPS opens its LocalPath.
                        SaveXPS(DataContext, new Uri(filename), reportType);
                    }
                    else
                    {
                        Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - UnKnown filter Selected", szFName);
                    }
                    // The saved message shows even on the unknown-filter branch. SaveXPS rethrows
                    // its failures, so the message does not show when nothing was written.
                    MessageBox.Show(dlgMessage + Resources.Strings.ReportSavePrompt, frmTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured : {1}", szFName, ex.Message);
            }
            finally
            {
                // Clears the wait cursor that SaveXPS sets, including when an exception was
                // caught.
                Application.Current.MainWindow.Cursor = null;
            }
        }

        /// <summary>
        /// Writes the report to a new XPS package; FileMode.Create replaces any file already at the
        /// path. The wait cursor is set first and cleared in finally. Failures are logged and
        /// rethrown, so SaveReport skips its saved message.
        /// </summary>
        private void SaveXPS(object DataContext, Uri path, View.Structures.REPORT_TYPE reportType)
        {
            string szFName = "View.ReportHelper::SaveXPS";

            Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;

            try
            {
                if (DataContext == null ||
                    null == path)
                {
                    Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Invalid input parameters passed", szFName);
                    return;
                }

                // The package and the XPS document are both disposed by the using blocks, which
                // closes them and completes the file.
                using (Package container = Package.Open(path.LocalPath, FileMode.Create))
                {
                    // Create an XpsDocument object from the package.
                    using (XpsDocument xpsdocument = new XpsDocument(container))
                    {
                        XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsdocument);
                        
                        switch (reportType)
                        {
                            case REPORT_TYPE.BECAPACITY:
                                writer.Write(GetCapacityReportAsFixedDocument(DataContext).DocumentPaginator);
                                break;

                            case REPORT_TYPE.BEDAT:
                                writer.Write(GetDeduplicationReportAsFixedDocument(DataContext).DocumentPaginator);
                                break;

                            case REPORT_TYPE.BEPERFORMANCE:
                                writer.Write(GetPerformanceReportAsFixedDocument(DataContext).DocumentPaginator);
                                break;

                            // Any other report type is written as the deduplication report.
                            default:
                                writer.Write(GetDeduplicationReportAsFixedDocument(DataContext).DocumentPaginator);
                                break;
                        }
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception met {1}", szFName, ex.Message);
                throw;
            }
            finally
            {
                Application.Current.MainWindow.Cursor = null;
            }
        }

        /// <summary>
        /// Builds the whole document before showing the print dialog, so a cancelled dialog still
        /// pays for layout. Errors are logged and not rethrown.
        /// </summary>
        public void PrintReport(object DataContext, REPORT_TYPE reportType)
        {
            string szFName = "View.ReportHelper:PrintReport";
            try
            {
                Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;

                if (DataContext == null)
                {
                    Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Invalid inputs are passed", szFName);
                    return;
                }

                FixedDocument doc;

                // Default print job title; every branch of the switch below replaces it.
                string sDlgHdr = "BEDAT Report";

                string frmTitle = Resources.Strings.WizardBEPTDialog_Title;
                string dlgMessage = Resources.Strings.ReportViewerWindow_Title;

                switch (reportType)
                {
                    case REPORT_TYPE.BECAPACITY:
                        doc = GetCapacityReportAsFixedDocument(DataContext);

                        sDlgHdr = Resources.Strings.CapacityReport_DefaultName;
                        dlgMessage = Resources.Strings.CapacityReport_Msg_Text;
                        break;

                    case REPORT_TYPE.BEPERFORMANCE:
                        doc = GetPerformanceReportAsFixedDocument(DataContext);

                        sDlgHdr = Resources.Strings.PerformanceReport_DefaultName;
                        dlgMessage = Resources.Strings.PerformanceReport_Msg_Text;
                        break;

                    // An unknown report type prints the deduplication report, matching the default
                    // in SaveXPS.
                    case REPORT_TYPE.BEDAT:
                    default:
                        doc = GetDeduplicationReportAsFixedDocument(DataContext);

                        sDlgHdr = Resources.Strings.DeduplicationReport_DefaultName;
                        dlgMessage = Resources.Strings.DeduplicationReport_Msg_Text;
                        break;
                }

                // The wait cursor ends once the document is built, before the user works with the
                // print dialog.
                Application.Current.MainWindow.Cursor = null;

                System.Windows.Controls.PrintDialog dlg = new System.Windows.Controls.PrintDialog();

                if (true == dlg.ShowDialog())
                {
                    // sDlgHdr is passed as the print job description.
                    dlg.PrintDocument(doc.DocumentPaginator, sDlgHdr);

                    MessageBox.Show(dlgMessage + " Printed.", frmTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                return;
            }
            catch (Exception ex)
            {
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception met {1}", szFName, ex.Message);
                return;
            }
            finally
            {
                Application.Current.MainWindow.Cursor = null;
            }
        }

        /// <summary>
        /// Creates the performance report control, sizes it from its content and paginates it into
        /// a FixedDocument. The other two Get methods follow the same steps with their own control
        /// and header.
        /// </summary>
        public FixedDocument GetPerformanceReportAsFixedDocument(object DataContext)
        {
            View.Wizard.Controls.PerformanceReportControl ctrl = new Wizard.Controls.PerformanceReportControl();

            ctrl.DataContext = DataContext;

            // NaN means automatic size, so the control grows to fit its content instead of keeping
            // a fixed size.
            ctrl.Width = Double.NaN;
            ctrl.Height = Double.NaN;

            // A borderless window placed far off screen hosts the control briefly, so that WPF
            // runs a real layout pass and the viewer's extent reflects the full content.
            Window tmpWnd = new Window();
            
            tmpWnd.Content = ctrl;
            tmpWnd.WindowState = WindowState.Normal;
            tmpWnd.WindowStyle = WindowStyle.None;
            tmpWnd.BorderThickness = new Thickness(0);
            tmpWnd.ShowInTaskbar = false;
            tmpWnd.Left = 30000;
            tmpWnd.Top = 30000;

            tmpWnd.Show();
            // The control is detached before the window closes, so it can be measured and drawn
            // again on its own for the pages.
            tmpWnd.Content = null;

            tmpWnd.Close();

            double ctrlHeight, ctrlWidth;

            // The extent is the full scrollable content size, not the visible part. Its width sets
            // the scale, and its height sets the page count.
            ctrlHeight = ctrl.performanceReportViewer.ExtentHeight;
            ctrlWidth = ctrl.performanceReportViewer.ExtentWidth;

            Size ctrlSize = new Size(ctrlWidth, ctrlHeight);

            //It's needed to Measure, Arrange, and Update the Control before specified print or save XAML
            ctrl.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            ctrl.Arrange(new Rect(new Point(0, 0), ctrl.DesiredSize));

            string headerNote = "Backup Exec Performance Assessment Report";
            // DateTime.Now is formatted in the current culture and is the same on every page of
            // this document.
            string footerNote = "Printed on " + DateTime.Now;

            List<PageContent> pages = new List<PageContent>();

            // If either note were empty, pages would stay empty and the document would have no
            // pages.
            AddMultiplePages(ctrl, pages, ctrlSize, headerNote, footerNote);

            FixedDocument ret = new FixedDocument();

            foreach (PageContent p in pages)
            {
                ret.Pages.Add(p);
            }
            return ret;
        }

        /// <summary>
        /// Same steps as the performance report, using the capacity report control and its viewer's
        /// extent.
        /// </summary>
        public FixedDocument GetCapacityReportAsFixedDocument(object DataContext)
        {
            View.Wizard.Controls.CapacityReportControl ctrl = new Wizard.Controls.CapacityReportControl();

            ctrl.DataContext = DataContext;

            ctrl.Width = Double.NaN;
            ctrl.Height = Double.NaN;

            Window tmpWnd = new Window();

            tmpWnd.Content = ctrl;
            tmpWnd.WindowState = WindowState.Normal;
            tmpWnd.WindowStyle = WindowStyle.None;
            tmpWnd.BorderThickness = new Thickness(0);
            tmpWnd.ShowInTaskbar = false;
            tmpWnd.Left = 30000;
            tmpWnd.Top = 30000;

            tmpWnd.Show();
            tmpWnd.Content = null;

            tmpWnd.Close();

            double ctrlHeight, ctrlWidth;

            ctrlHeight = ctrl.capacityReportViewer.ExtentHeight;
            ctrlWidth = ctrl.capacityReportViewer.ExtentWidth;

            Size ctrlSize = new Size(ctrlWidth, ctrlHeight);

            //It's needed to Measure, Arrange, and Update the Control before specified print or save XAML
            ctrl.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            ctrl.Arrange(new Rect(new Point(0, 0), ctrl.DesiredSize));

            string headerNote = "Backup Exec Front-End Capacity Report";
            string footerNote = "Printed on " + DateTime.Now;

            List<PageContent> pages = new List<PageContent>();

            AddMultiplePages(ctrl, pages, ctrlSize, headerNote, footerNote);

            FixedDocument ret = new FixedDocument();

            foreach (PageContent p in pages)
            {
                ret.Pages.Add(p);
            }
            return ret;
        }

        /// <summary>
        /// Same steps with the deduplication report control; here the header is built from a
        /// resource string.
        /// </summary>
        public FixedDocument GetDeduplicationReportAsFixedDocument(object DataContext)
        {
            View.Wizard.Controls.ReportControl ctrl = new View.Wizard.Controls.ReportControl();

            ctrl.DataContext = DataContext;

            ctrl.Width = Double.NaN;
            ctrl.Height = Double.NaN;

            Window tmpWnd = new Window();

            tmpWnd.Content = ctrl;
            tmpWnd.WindowState = WindowState.Normal;
            tmpWnd.WindowStyle = WindowStyle.None;
            tmpWnd.BorderThickness = new Thickness(0);
            tmpWnd.ShowInTaskbar = false;
            tmpWnd.Left = 30000;
            tmpWnd.Top = 30000;

            tmpWnd.Show();
            tmpWnd.Content = null;

            tmpWnd.Close();

            double ctrlHeight, ctrlWidth;

            ctrlHeight = ctrl.bedatReportViewer.ExtentHeight;
            ctrlWidth = ctrl.bedatReportViewer.ExtentWidth;

            Size ctrlSize = new Size(ctrlWidth, ctrlHeight);

            //It's needed to Measure, Arrange, and Update the Control before specified print or save XAML
            ctrl.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            ctrl.Arrange(new Rect(new Point(0, 0), ctrl.DesiredSize));

            string headerNote = Resources.Strings.ReportViewerWindow_Title + " version 1.0";
            string footerNote = "Printed on " + DateTime.Now;

            List<PageContent> pages = new List<PageContent>();

            AddMultiplePages(ctrl, pages, ctrlSize, headerNote, footerNote);

            FixedDocument ret = new FixedDocument();

            foreach (PageContent p in pages)
            {
                ret.Pages.Add(p);
            }
            return ret;
        }

        //--------------Pagination Functions--------------//  
        private void AddMultiplePages(UserControl uiElement, List<PageContent> pages, Size ctrlSize, string headerNote, string footerNote)
        {
            // Slices the laid-out control into letter pages and appends them to pages. A null
            // control or list, or an empty header or footer, returns with nothing added.
            if (uiElement == null || null == pages || string.IsNullOrEmpty(headerNote) || string.IsNullOrEmpty(footerNote))
            {
                return;
            }

            // WPF uses 96 device-independent units per inch, so the page is 816 by 1056 units and
            // the content area is 720 by 864.
            const double INCH = 96.0;

            //Letter Size
            double PAGE_WIDTH = 8.5 * INCH;
            double PAGE_HEIGHT = 11.0 * INCH;

            double CONTENT_WIDTH = PAGE_WIDTH - INCH;               //0.5~8 inches (0.5 inch margin from each side)
            double CONTENT_HEIGHT = PAGE_HEIGHT - (INCH * 2);       //1~10 inches (1 inch margin to header and bottom)

            // Horizontal scale that fits the measured width into 720 units; a 1440-wide control
            // gives 0.5. A zero width keeps a scale of 1 to avoid dividing by zero.
            double ratio = (0 == ctrlSize.Width) ? 1.0 : (CONTENT_WIDTH / ctrlSize.Width);

            // Only X is scaled, so the height, and with it the page count, is not changed by the
            // fit.
            uiElement.LayoutTransform = new ScaleTransform(ratio, 1);

            Size pageSize = new Size(PAGE_WIDTH, PAGE_HEIGHT);
            Size contentSize = new Size(CONTENT_WIDTH, CONTENT_HEIGHT);

            // Layout runs again so that the new transform is applied before the brushes capture
            // the control.
            uiElement.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            uiElement.Arrange(new Rect(new Point(0, 0), uiElement.DesiredSize));
            uiElement.UpdateLayout();

            // The extent from the caller is used when known; if either side is zero, the freshly
            // measured size is used instead.
            Size ctrlFinalSize = (0 == ctrlSize.Width || 0 == ctrlSize.Height) ?
                uiElement.DesiredSize :
                ctrlSize;

            uint pageCount = 1;
            // The ceiling of height / 9 inches, the number of pages the loop produces. For
            // example, 2000 / 864 = 2.31 gives 3, and an exact multiple such as 1.0 gives 1.
            uint totalPageNum = (uint)(Math.Ceiling(ctrlFinalSize.Height / contentSize.Height));

            //Vertical Pagination
            for (double y = 0; y < ctrlFinalSize.Height; y += contentSize.Height)
            {
                // Each page gets its own brush on the same control; only the viewbox differs
                // between pages.
                VisualBrush brush = new VisualBrush(uiElement);
                brush.Stretch = Stretch.None;
                brush.AlignmentX = AlignmentX.Left;
                brush.AlignmentY = AlignmentY.Top;
                brush.ViewboxUnits = BrushMappingMode.Absolute;
                brush.TileMode = TileMode.None;
                // Selects the slice that starts y units down and is 864 high. With y at 0, 864 and
                // 1728, a 2000-high control gives three pages, the last one mostly empty.
                brush.Viewbox = new Rect(0, y, contentSize.Width, contentSize.Height);

                PageContent page = new PageContent();
                FixedPage fixedPage = new FixedPage();
                page.Child = fixedPage;

                fixedPage.Width = pageSize.Width;
                fixedPage.Height = pageSize.Height;

                Canvas myCanvas = new Canvas();
                // Content sits 0.5 inch from the left and 1 inch from the top, filling the 7.5 by
                // 9 inch area.
                FixedPage.SetLeft(myCanvas, INCH * 0.5);
                FixedPage.SetTop(myCanvas, INCH);                  //the distance from top is 1 inch
                myCanvas.Width = contentSize.Width;
                myCanvas.Height = contentSize.Height;

                myCanvas.Background = brush;
                fixedPage.Children.Add(myCanvas);

                //Adding header Info to each page
                Canvas myHeaderNote = new Canvas();
                // The header and footer canvases both start at the page origin; their text blocks
                // carry the real offsets.
                FixedPage.SetLeft(myHeaderNote, 0.0);
                FixedPage.SetTop(myHeaderNote, 0.0);
                myHeaderNote.Width = contentSize.Width;
                myHeaderNote.Height = INCH;

                TextBlock tb = new TextBlock();
                tb.Text = headerNote;
                Canvas.SetLeft(tb, INCH * 0.5);
                Canvas.SetTop(tb, INCH * 0.25);                    //0.25" from headline to the top

                myHeaderNote.Children.Add(tb);
                fixedPage.Children.Add(myHeaderNote);

                //Adding footer page numbers and date printed to each page
                Canvas footerInfo = new Canvas();
                FixedPage.SetLeft(footerInfo, 0.0);
                FixedPage.SetTop(footerInfo, 0.0);

                footerInfo.Width = contentSize.Width;
                footerInfo.Height = INCH;

                TextBlock tbFooter = new TextBlock();
                tbFooter.Text = footerNote;
                Canvas.SetLeft(tbFooter, INCH * 0.5);
                // 864 + 144 = 1008 units, which is 10.5 inches down, inside the bottom margin.
                Canvas.SetTop(tbFooter, contentSize.Height + INCH * 1.5);       //1.5" from top to distinguish content and footer

                footerInfo.Children.Add(tbFooter);

                string strPageInfo = string.Format("Page: {0} of {1}", pageCount, totalPageNum);
                TextBlock tbPage = new TextBlock();
                tbPage.Text = strPageInfo;
                // The text starts at the horizontal middle, 408 units, rather than being centred
                // on it.
                Canvas.SetLeft(tbPage, PAGE_WIDTH / 2);
                Canvas.SetTop(tbPage, contentSize.Height + INCH * 1.5);       //1.5" from top to distinguish content and footer

                footerInfo.Children.Add(tbPage);


                fixedPage.Children.Add(footerInfo);

                pages.Add(page);

                // Counts pages for the Page X of Y label; the loop bound, not this counter, ends
                // the pagination.
                pageCount++;
            }
        }
        
    }
}
