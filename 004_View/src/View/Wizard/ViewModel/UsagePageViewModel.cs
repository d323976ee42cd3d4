namespace View.Wizard.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Data;
    using View.Structures;

    /// <summary>
    /// Represents a backup policy item with its description.  BackupPolicy Description was not possible to
    /// fit in Interger value.
    /// </summary>
    public class backuppolicy_item
    {
        /// <summary>
        /// Initializes a new instance of the backuppolicy_item class.
        /// </summary>
        /// <param name="Id">
        /// <paramref name="Backup Policy Id"/>.BACKUP_POLICY
        /// </param>
        /// <param name="name">
        /// <paramref name="name"/>.string
        /// </param>
        public backuppolicy_item(BACKUP_POLICY Id, string name)
        {
            // Initialize Properties
            this.Policy_Id = Id;
            // The display name is kept apart from the enum value so the combo box can show a long
            // label while the usage settings receive only the BACKUP_POLICY value.
            this.Name      = name;
        }

        /// <summary>
        /// Gets or sets the policy_Id.
        /// </summary>
        public BACKUP_POLICY Policy_Id { get; set; }
        
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

    }

    /// <summary>
    /// Class responsible to hold Retension values in an interger value.
    /// </summary>
    public class Retention_item
    {
        /// <summary>
        /// Initializes a new instance of the Retention_item class.
        /// </summary>
        /// <param name="Id">
        /// <paramref name="Retention Id"/>.RETENTION_OPTION
        /// </param>
        /// <param name="name">
        /// <paramref name="name"/>.string
        /// </param>
        public Retention_item(RETENTION_OPTION Id, string name)
        {
            // Initialize Properties
            this.Retention_Id = Id;
            // Name is the label shown in the retention unit combo box, and Retention_Id is the
            // value copied into the retention period option.
            this.Name         = name;
        }

        /// <summary>
        /// Gets or sets the Retention Policy
        /// </summary>
        public RETENTION_OPTION Retention_Id { get; set; }        
        
        /// <summary>
        /// Gets or sets the Name to be displayed
        /// </summary>
        public string Name { get; set; }

    }

    /// <summary>
    /// Class responsible to hold logic and data required to Gather and Analyze data required to predict Space
    /// required for performing backup on Servers.
    /// </summary>
    class UsagePageViewModel : WizardPageViewModelBase, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// The shared analyzer. Its UsageInfo receives the combo selections as they change, and
        /// MoveToNextPage copies the validated numbers into it.
        /// </summary>
        private AnalyzerAlgorithm dedupcollector;
        /// <summary>
        /// The numeric values below are updated only by the indexer, and only when the matching
        /// text passes validation. An invalid entry leaves the last valid number in place.
        /// </summary>
        private int _percentchangeofdata;

        private string _percentChangeOfDataText;
        private string _retentionValueText;
        private int _retentionvalue;

        /// <summary>
        /// Setting up next Page to traverse to
        /// </summary>
        /// <returns>
        /// Integer
        /// </returns>
        internal override int NextPageIndex()
        {
            // This is a fixed page index, so this page always moves to the same next page.
            return 1;
        }

        /// <summary>
        /// Gets the policy_combo_collview.
        /// </summary>
        public System.Windows.Data.CollectionView PolicyCombo_Collview
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the retention_combo_collview.
        /// </summary>
        public System.Windows.Data.CollectionView RetentionCombo_Collview
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the percent_change_of_data.
        /// </summary>
        public int PercentChangeofData
        {
            get
            {
                return this._percentchangeofdata;
            }

            set
            {
                if (_percentchangeofdata != value)
                {
                    this._percentchangeofdata = value;
                    this.OnPropertyChanged("PercentChangeofData");
                }
            }
        }

        /// <summary>
        /// Gets or sets the percent_change_of_data_text.
        /// </summary>
        public string PercentChangeOfDataText
        {
            get
            {
                return this._percentChangeOfDataText;
            }

            set
            {
                if (_percentChangeOfDataText != value)
                {
                    this._percentChangeOfDataText = value;
                    this.OnPropertyChanged("PercentChangeOfDataText");
                }
            }
        }

        /// <summary>
        /// Gets or sets the retention_value_text.
        /// </summary>
        public string RetentionValueText
        {
            get
            {
                return this._retentionValueText;
            }

            set
            {
                if (_retentionValueText != value)
                {
                    this._retentionValueText = value;
                    this.OnPropertyChanged("RetentionValueText");
                }
            }
        }

        /// <summary>
        /// Gets or sets the retention_value.
        /// </summary>
        public int RetentionValue
        {
            get
            {
                return this._retentionvalue;
            }

            set
            {
                if (_retentionvalue != value)
                {
                    this._retentionvalue = value;
                    this.OnPropertyChanged("RetentionValue");
                }
            }
        }

        /// <summary>
        /// Gets the DisplayName.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return Resources.Strings.PageDisplayName_UsageInformation;
            }
        }

        /// <summary>
        /// Gets the PageHeader.
        /// </summary>
        public override string PageHeader
        {
            get
            {
                return Resources.Strings.PageHeader_Usage;
            }
        }

        /// <summary>
        /// Initializes a new instance of the UsagePageViewModel class.
        /// </summary>
        /// <param name="d">
        /// <paramref name="d"/> - AnalyzerAlgorithm Object
        /// </param>
        public UsagePageViewModel(AnalyzerAlgorithm d)
        {
            // Hide Back Button on 1st Wizard Page
            HideBackButton = true;
            HidePageNumber = false;
            HideToolPanel = true;
            HideLeftPanel = false;
            HideSettingsButton = true;
            HideCancelButton = false;
            dedupcollector = d;
            ContextID = Constants.ContextIDs.DA_StorageInformationPage;

            // Populate Policy Type Combobox
            IList<backuppolicy_item> policyCollection = new List<backuppolicy_item>();
            policyCollection.Add(new backuppolicy_item(BACKUP_POLICY.DAILY_FULL_NO_INCREMENTAL, Constants.BACKUP_POLICY_DAILY));
            policyCollection.Add(new backuppolicy_item(BACKUP_POLICY.WEEKLY_FULL_DAILY_INCREMENTAL, Constants.BACKUP_POLICY_WEEKLY));
            
            this.PolicyCombo_Collview = new CollectionView(policyCollection);
            // The default selection is the second entry, weekly full with daily incremental. It is
            // set after CurrentChanged is subscribed, so the handler puts it into UsageInfo.
            this.PolicyCombo_Collview.CurrentChanged += new System.EventHandler(this.PolicyComboItems_CurrentChanged);
            this.PolicyCombo_Collview.MoveCurrentTo(policyCollection[1]);

            // Populate Retension Period Type Combobox
            IList<Retention_item> retenCollection = new List<Retention_item>();
            retenCollection.Add(new Retention_item(RETENTION_OPTION.WEEKS, "Weeks"));
            retenCollection.Add(new Retention_item(RETENTION_OPTION.MONTHS, "Months"));
            retenCollection.Add(new Retention_item(RETENTION_OPTION.YEARS, "Years"));

            this.RetentionCombo_Collview = new CollectionView(retenCollection);
            // The default unit is weeks. The combo already shows it, so no change is raised, and
            // UsageInfo, which lives for the whole session, is given that unit here.
            this.RetentionCombo_Collview.MoveCurrentTo(retenCollection[0]);
            dedupcollector.UsageInfo.RetPeriod.Option = retenCollection[0].Retention_Id;
            this.RetentionCombo_Collview.CurrentChanged += new System.EventHandler(this.RetentionComboItems_CurrentChanged);


            // Set Values displayed in TextBox
            this.PercentChangeOfDataText = "7";
            this.RetentionValueText = "2";
        }

        /// <summary>
        /// Function to retrieve value from Policy Combobox
        /// </summary>
        /// <param name="sender">
        /// <paramref name="sender"/>.object
        /// </param>
        /// <param name="e">
        /// <paramref name="e"/>.EventArgs
        /// </param>
        private void PolicyComboItems_CurrentChanged(object sender, System.EventArgs e)
        {
            // The cast expects every item in the view to be a backuppolicy_item. Any other type in
            // the source list would throw here.
            backuppolicy_item item = (backuppolicy_item)PolicyCombo_Collview.CurrentItem;
            dedupcollector.UsageInfo.BackupPolicy = item.Policy_Id;
        }

        /// <summary>
        /// Function to retrieve value from Retension Combobox
        /// </summary>
        /// <param name="sender">
        /// <paramref name="sender"/>.object
        /// </param>
        /// <param name="e">
        /// <paramref name="e"/>.EventArgs
        /// </param>
        private void RetentionComboItems_CurrentChanged(object sender, System.EventArgs e)
        {
            Retention_item item = (Retention_item)RetentionCombo_Collview.CurrentItem;
            // The allowed range depends on the unit. For example, 60 is valid in months but not in
            // years, so the retention text must be validated again.
            dedupcollector.UsageInfo.RetPeriod.Option = item.Retention_Id;
            // Raising the change for RetentionValueText makes the binding call the indexer again,
            // which checks the existing number against the new unit's range.
            OnPropertyChanged("RetentionValueText");
        }

        /// <summary>
        /// Function to check the correctness of Data entered by User in RetentionValue/Change of Data value
        /// </summary>
        /// <returns>
        /// Boolean Flag
        /// </returns>
        internal override bool IsNextPageValid()
        {
            bool valid = false;
            // The second test also covers empty strings, so the first one is redundant. Any text
            // that is not whitespace blocks the move to the next page.
            if (string.IsNullOrEmpty(Error) || string.IsNullOrWhiteSpace(Error))
            {
                valid = true;
            }
            else
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Cancel and cleanup function.
        /// </summary>
        internal override void CancelAndCleanup()
        {
            // This name is used only as a prefix in the log message.
            string methodname = "UsagePageViewModel::CancelAndCleanup";
            
            try
            {
                // Disconnect Remote Connect Object and call WrapCleanup
                foreach (ComputerDetails_Item item in dedupcollector.AllInformation.ComputerItemsCollection)
                {
                    // A connection is set to null after it is released, so calling this method
                    // again skips items that are already cleaned up.
                    if (item.RemoteConnect != null)
                    {
                        // One connection that fails to close is logged, and the loop goes on with the rest.
                        try
                        {
                            item.RemoteConnect.WrapDisconnect();  // Logout and Disconnect 
                            item.RemoteConnect.WrapCleanup();     // Cleanup OMI Env
                        }
                        catch (Exception cleanupException)
                        {
                            Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured for {1} : {2} ", methodname, item.Name, cleanupException.Message);
                        }
                        item.RemoteConnect = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown.
                Log.LogMessage(WrapLogger.LogLevel.ERROR, "{0} - Exception occured while clean up : {1} ", methodname, ex.Message);
            }
        }

        /// <summary>
        /// Function responsible to validate the retension value and compute the retention cycle.
        /// </summary>
        /// <returns>
        /// Boolean Flag
        /// retention_value
        /// </returns>
        internal override bool MoveToNextPage()
        {
            bool result = false;
            // Validate Retention Value
            if (string.IsNullOrEmpty(Error))
            {
                // Populate Usage_Information with Retention Information
                dedupcollector.UsageInfo.RetPeriod.Retention_Value = this._retentionvalue;
                dedupcollector.UsageInfo.PercentChangeInData = this._percentchangeofdata;

                // Now computer List gathering additional information and also computer Retention Cycle.
                if (dedupcollector.PrepareToReportPage())
                {
                    result = true;
                }
            }

            return result;
        }

        #region Implementing IDataErrorInfo Support

        /// <summary>
        /// Each field keeps its own error so that validating one property does not wipe out the
        /// other property's message. _error combines the two.
        /// </summary>
        private string _error = string.Empty;
        private string _errorRetentionValue = string.Empty;
        private string _errorPercentChangeofData = string.Empty;

        /// <summary>
        /// Gets the Error.
        /// </summary>
        public string Error
        {
            get
            {
                return this._error;
            }
        }

        /// <summary>
        /// Gets or Sets the property.
        /// </summary>
        /// <param name="propertyName">
        /// <paramref name="propertyName"/>. string
        /// </param>
        /// <returns>
        /// Error message
        /// </returns>
        public string this[string propertyName]
        {
            get
            {
                // When any other property name is asked for, result stays empty, but the combined
                // Error is still rebuilt and announced.
                string result = string.Empty;
                
                // Validations for retention value
                if (propertyName == "RetentionValueText")
                {
                    int rentionValue = 0;
                    // The out value is -1 on empty or unparsable text. RetentionValue is updated
                    // only on success, so a bad value is never stored.
                    result = ValidateRetentionValue(out rentionValue);
                    this._errorRetentionValue = result;
                    if (string.IsNullOrEmpty(result))
                    {
                        RetentionValue = rentionValue;
                    }
                }

                // Validations for Percent Change of Data value
                if (propertyName == "PercentChangeOfDataText")
                {
                    int percentChangeofData = 0;
                    result = ValidatePercentChangeofDataValue(out percentChangeofData);
                    this._errorPercentChangeofData = result;
                    if (string.IsNullOrEmpty(result))
                    {
                        PercentChangeofData = percentChangeofData;
                    }
                }

                // A newline is added only when both errors are present. For example, a retention
                // error plus a change error gives two lines, and a single error is never followed
                // by a trailing newline.
                if (!string.IsNullOrEmpty(this._errorRetentionValue) && !string.IsNullOrEmpty(this._errorPercentChangeofData))
                {
                    this._error = this._errorRetentionValue + "\n" + this._errorPercentChangeofData;
                }
                else
                {
                    this._error = this._errorRetentionValue + this._errorPercentChangeofData;
                }

                // Error is announced on every indexer call, so the page's IsNextPageValid check
                // sees the current state.
                OnPropertyChanged("Error");
                    
                return result;
            }
        }

        /// <summary>
        /// Function to validate Percent ChangeofData value
        /// </summary>
        /// <param name="percentChangeofData">
        /// <paramref name="percentChangeofData"/> - ref
        /// </param>
        /// <returns>
        /// Error message
        /// </returns>
        private string ValidatePercentChangeofDataValue(out int percentChangeofData)
        {
            string result = null;
            // The -1 start value is overwritten by TryParse, which sets 0 when parsing fails.
            // Callers must therefore use the returned message, not the number, to tell whether the
            // input is valid.
            percentChangeofData = -1;

            #region validate

            // Blank, non-numeric or out of range input gives an error message
            if (string.IsNullOrEmpty(this._percentChangeOfDataText) || !int.TryParse(this._percentChangeOfDataText, out percentChangeofData))
            {
                result = "Please provide data change or growth value in range of 1 to 10.";
            }
            else if ((percentChangeofData < 1) || (percentChangeofData > 10))
            {
                // The range 1 to 10 is inclusive. For example, 0 and 11 fail while 1 and 10 pass.
                result = "Please provide data change or growth value in range of 1 to 10.";
            }

            #endregion

            return result;
        }

        /// <summary>
        /// Function to validate the value of Retension value
        /// </summary>
        /// <param name="retentionValue">
        /// <paramref name="retentionValue"/> - ref
        /// </param>
        /// <returns>
        /// Error message
        /// </returns>
        private string ValidateRetentionValue(out int retentionValue)
        {
            string result = null;
            // When this method returns null, the text parsed and lies in the range for the
            // selected unit.
            retentionValue = -1;
            #region validate

            // Blank or non-numeric input gives an error message
            if (string.IsNullOrEmpty(this._retentionValueText) || !int.TryParse(this._retentionValueText, out retentionValue))
            {
                // Error message depends on the selected retention option
                Retention_item item = (Retention_item)RetentionCombo_Collview.CurrentItem;
                switch (item.Retention_Id)
                {
                    case RETENTION_OPTION.YEARS:
                        result = "Please provide retention period value in range of 1 to 10 years.";
                        break;
                    case RETENTION_OPTION.MONTHS:
                        result = "Please provide retention period value in range of 1 to 120 months.";
                        break;
                    case RETENTION_OPTION.WEEKS:
                        result = "Please provide retention period value in range of 1 to 520 weeks.";
                        break;
                }
            }
            else 
            {
                Retention_item item = (Retention_item)RetentionCombo_Collview.CurrentItem;
                // A unit that matches no case leaves result null, so any parsed number would be
                // accepted.
                switch (item.Retention_Id)
                {
                    // The upper bounds agree across units: 10 years, 120 months (10 × 12) and 520
                    // weeks (10 × 52).
                    case RETENTION_OPTION.YEARS:
                        if ((retentionValue < 1) || (retentionValue > 10))
                        {
                            result = "Please provide retention period value in range of 1 to 10 years.";
                        }

                        break;
                    case RETENTION_OPTION.MONTHS:
                        if ((retentionValue < 1) || (retentionValue > 120))
                        {
                            result = "Please provide retention period value in range of 1 to 120 months.";
                        }

                        break;
                    case RETENTION_OPTION.WEEKS:
                        if ((retentionValue < 1) || (retentionValue > 520))
                        {
                            result = "Please provide retention period value in range of 1 to 520 weeks.";
                        }

                        break;
                }                
            }
            
            #endregion

            return result;
        }
        #endregion
    }
}
