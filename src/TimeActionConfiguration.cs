/*
 * A WinForms user control that shows and edits the timing settings of one scheduler action:
 * read-only name and description, last run, start time, an enabled flag and a repeat interval that
 * is either a day, week or month preset or a custom count of seconds, minutes or hours. The
 * constructor loads a SchedulerActionConfigurationData into the controls and maps a stored
 * interval back to a preset or to a custom value and unit. Accept writes the controls into the
 * passed data object and checks the interval against its minimum. The CheckedChanged handlers
 * cascade enabled states: the enabled box drives the start time and repeat box, the repeat box
 * drives the radio buttons, and the custom radio drives the number and unit fields.
 */
#region Using derectives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BelneVel.WNS_SchedulerRemoting;

#endregion

namespace BelneVel.SchedulerConfiguration {
    /// <summary>
    /// GUI for basic configuration data of a task.
    /// </summary>
    public class TimeActionConfiguration : System.Windows.Forms.UserControl, ISchedulerActionConfigurationInterface {

        #region Constructors (1)

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="actionConfigurationData">Configuration data for time based actions.</param>
        public TimeActionConfiguration(SchedulerActionConfigurationData actionConfigurationData) {
            InitializeComponent();
            // SetUIStrings must run first: it fills the three unit entries that the SelectedIndex
            // assignments below index into, and it writes placeholder texts into the name and
            // description boxes that the next lines overwrite.
            SetUIStrings();
            this.actionConfigurationData = actionConfigurationData;

            textBoxActionDescription.Text = SchedulerConfiguration.GetTranslatedString(actionConfigurationData.ActionDescription);
            textBoxActionName.Text = SchedulerConfiguration.GetTranslatedString(actionConfigurationData.ActionName);
            
            // An unset start time becomes now and is written back into the held data object;
            // DateTimePicker cannot show dates before its MinDateTime, so DateTime.MinValue cannot
            // go into the picker.
            if (actionConfigurationData.FirstTimeToExecute == DateTime.MinValue) actionConfigurationData.FirstTimeToExecute = DateTime.Now;
            dtStartAt.Value = actionConfigurationData.FirstTimeToExecute;
            
            // A never-run action shows the picker's lowest date, for the same range reason.
            if (actionConfigurationData.LastExecutionTime != DateTime.MinValue)
                dtLastRun.Value = actionConfigurationData.LastExecutionTime;
            else 
                dtLastRun.Value = DateTimePicker.MinDateTime;

            checkBoxEnable.Checked = actionConfigurationData.IsActionEnabled;
            // Setting Checked raises CheckedChanged only when the value changes, and the designer
            // default is already true, so the handler is called directly to make the enabled
            // states match.
            checkBoxEnable_CheckedChanged(this, EventArgs.Empty);

            checkBoxCyclic.Checked = (actionConfigurationData.RepeatInterval != TimeSpan.Zero);
            checkBoxCyclic_CheckedChanged(this, EventArgs.Empty);
            // Hours is the default unit; the assignment raises the unit handler, which sets the
            // number field's Minimum and Maximum from the action's MinRepeatInterval.
            comboBoxMH.SelectedIndex = comboBoxMH.Items.Count - 1;
            if (checkBoxCyclic.Checked) {
                // Only exactly 1, 7 or 30 days map to a preset; 48 hours, for example, falls
                // through to custom.
                if (actionConfigurationData.RepeatInterval == TimeSpan.FromHours(24))
                    radioButtonDay.Checked = true;
                else if (actionConfigurationData.RepeatInterval == TimeSpan.FromDays(7))
                    radioButtonWeek.Checked = true;
                else if (actionConfigurationData.RepeatInterval == TimeSpan.FromDays(30))
                    radioButtonMonth.Checked = true;
                else {
                    // The unit is the finest nonzero component: 90 s has Seconds 30, so the unit
                    // is seconds and the value is 90; 1.5 h has Minutes 30, so minutes and 90; 25
                    // h gives hours and 25. The index changes before Value, so the value is
                    // checked against the range that the unit handler has just set.
                    if (actionConfigurationData.RepeatInterval.Seconds > 0) {
                        comboBoxMH.SelectedIndex = 0;
                        numericUpDownCustomTime.Value = (decimal)actionConfigurationData.RepeatInterval.TotalSeconds;
                    }
                    else if (actionConfigurationData.RepeatInterval.Minutes > 0) {
                        comboBoxMH.SelectedIndex = 1;
                        numericUpDownCustomTime.Value = (decimal)actionConfigurationData.RepeatInterval.TotalMinutes;
                    }
                    else {
                        comboBoxMH.SelectedIndex = 2;
                        numericUpDownCustomTime.Value = (decimal)actionConfigurationData.RepeatInterval.TotalHours;
                    }
                    radioButtonCustom.Checked = true;
                    radioButtonCustom_CheckedChanged(this, EventArgs.Empty);
                }
            }
        }
        #endregion Constructors

        #region Methods (10)

        /// <summary>Translate texts in UI into current language</summary>
        private void SetUIStrings() {

            textBoxActionName.Text = SchedulerConfiguration.GetTranslatedString("ActionName");
            labelActionName.Text = SchedulerConfiguration.GetTranslatedString("Name");

            labelActionDescription.Text = SchedulerConfiguration.GetTranslatedString("Description");
            textBoxActionDescription.Text = SchedulerConfiguration.GetTranslatedString("ActionDescription");

            labelLasttRun.Text = SchedulerConfiguration.GetTranslatedString("LastRun");

            checkBoxCyclic.Text = SchedulerConfiguration.GetTranslatedString("RepeatEvery");

            labelStartAt.Text = SchedulerConfiguration.GetTranslatedString("StartTime");

            radioButtonDay.Text = SchedulerConfiguration.GetTranslatedString("Day");
            radioButtonWeek.Text = SchedulerConfiguration.GetTranslatedString("Week");
            radioButtonMonth.Text = SchedulerConfiguration.GetTranslatedString("Month");
            radioButtonCustom.Text = SchedulerConfiguration.GetTranslatedString("Custom");

            checkBoxEnable.Text = SchedulerConfiguration.GetTranslatedString("Enabled");

            comboBoxMH.Items.AddRange(new object[] { SchedulerConfiguration.GetTranslatedString("Seconds"),
                                                     SchedulerConfiguration.GetTranslatedString("Minutes"),
                                                     SchedulerConfiguration.GetTranslatedString("Hours")});
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.textBoxActionName = new System.Windows.Forms.TextBox();
            this.labelActionName = new System.Windows.Forms.Label();
            this.labelActionDescription = new System.Windows.Forms.Label();
            this.textBoxActionDescription = new System.Windows.Forms.TextBox();
            this.dtLastRun = new System.Windows.Forms.DateTimePicker();
            this.labelLasttRun = new System.Windows.Forms.Label();
            this.checkBoxCyclic = new System.Windows.Forms.CheckBox();
            this.dtStartAt = new System.Windows.Forms.DateTimePicker();
            this.labelStartAt = new System.Windows.Forms.Label();
            this.radioButtonDay = new System.Windows.Forms.RadioButton();
            this.radioButtonWeek = new System.Windows.Forms.RadioButton();
            this.radioButtonMonth = new System.Windows.Forms.RadioButton();
            this.radioButtonCustom = new System.Windows.Forms.RadioButton();
            this.checkBoxEnable = new System.Windows.Forms.CheckBox();
            this.numericUpDownCustomTime = new System.Windows.Forms.NumericUpDown();
            this.comboBoxMH = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCustomTime)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxActionName
            // 
            this.textBoxActionName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxActionName.Location = new System.Drawing.Point(89, 12);
            this.textBoxActionName.Name = "textBoxActionName";
            this.textBoxActionName.ReadOnly = true;
            this.textBoxActionName.Size = new System.Drawing.Size(306, 22);
            this.textBoxActionName.TabIndex = 1;
            this.textBoxActionName.TabStop = false;
            this.textBoxActionName.Text = "ActionName";
            // 
            // labelActionName
            // 
            this.labelActionName.Location = new System.Drawing.Point(9, 13);
            this.labelActionName.Name = "labelActionName";
            this.labelActionName.Size = new System.Drawing.Size(76, 20);
            this.labelActionName.TabIndex = 0;
            this.labelActionName.Text = "Name";
            this.labelActionName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelActionDescription
            // 
            this.labelActionDescription.Location = new System.Drawing.Point(9, 46);
            this.labelActionDescription.Name = "labelActionDescription";
            this.labelActionDescription.Size = new System.Drawing.Size(76, 20);
            this.labelActionDescription.TabIndex = 2;
            this.labelActionDescription.Text = "Description";
            this.labelActionDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxActionDescription
            // 
            this.textBoxActionDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxActionDescription.Location = new System.Drawing.Point(89, 47);
            this.textBoxActionDescription.Multiline = true;
            this.textBoxActionDescription.Name = "textBoxActionDescription";
            this.textBoxActionDescription.ReadOnly = true;
            this.textBoxActionDescription.Size = new System.Drawing.Size(306, 38);
            this.textBoxActionDescription.TabIndex = 2;
            this.textBoxActionDescription.TabStop = false;
            this.textBoxActionDescription.Text = "ActionDescription";
            // 
            // dtLastRun
            // 
            this.dtLastRun.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.dtLastRun.Enabled = false;
            this.dtLastRun.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtLastRun.Location = new System.Drawing.Point(89, 94);
            this.dtLastRun.Name = "dtLastRun";
            this.dtLastRun.ShowUpDown = true;
            this.dtLastRun.Size = new System.Drawing.Size(127, 22);
            this.dtLastRun.TabIndex = 4;
            this.dtLastRun.TabStop = false;
            // 
            // labelLasttRun
            // 
            this.labelLasttRun.Location = new System.Drawing.Point(9, 94);
            this.labelLasttRun.Name = "labelLasttRun";
            this.labelLasttRun.Size = new System.Drawing.Size(76, 20);
            this.labelLasttRun.TabIndex = 2;
            this.labelLasttRun.Text = "LastRun";
            this.labelLasttRun.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxCyclic
            // 
            this.checkBoxCyclic.Checked = true;
            this.checkBoxCyclic.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCyclic.Location = new System.Drawing.Point(12, 173);
            this.checkBoxCyclic.Name = "checkBoxCyclic";
            this.checkBoxCyclic.Size = new System.Drawing.Size(376, 20);
            this.checkBoxCyclic.TabIndex = 5;
            this.checkBoxCyclic.Text = "RepeatEvery";
            this.checkBoxCyclic.CheckedChanged += new System.EventHandler(this.checkBoxCyclic_CheckedChanged);
            // 
            // dtStartAt
            // 
            this.dtStartAt.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.dtStartAt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStartAt.Location = new System.Drawing.Point(89, 147);
            this.dtStartAt.Name = "dtStartAt";
            this.dtStartAt.ShowUpDown = true;
            this.dtStartAt.Size = new System.Drawing.Size(127, 22);
            this.dtStartAt.TabIndex = 4;
            this.dtStartAt.Value = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            // 
            // labelStartAt
            // 
            this.labelStartAt.Location = new System.Drawing.Point(9, 147);
            this.labelStartAt.Name = "labelStartAt";
            this.labelStartAt.Size = new System.Drawing.Size(69, 20);
            this.labelStartAt.TabIndex = 2;
            this.labelStartAt.Text = "StartTime";
            this.labelStartAt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radioButtonDay
            // 
            this.radioButtonDay.Checked = true;
            this.radioButtonDay.Location = new System.Drawing.Point(30, 200);
            this.radioButtonDay.Name = "radioButtonDay";
            this.radioButtonDay.Size = new System.Drawing.Size(74, 19);
            this.radioButtonDay.TabIndex = 6;
            this.radioButtonDay.TabStop = true;
            this.radioButtonDay.Text = "Day";
            // 
            // radioButtonWeek
            // 
            this.radioButtonWeek.Location = new System.Drawing.Point(30, 222);
            this.radioButtonWeek.Name = "radioButtonWeek";
            this.radioButtonWeek.Size = new System.Drawing.Size(74, 19);
            this.radioButtonWeek.TabIndex = 6;
            this.radioButtonWeek.Text = "Week";
            // 
            // radioButtonMonth
            // 
            this.radioButtonMonth.Location = new System.Drawing.Point(30, 244);
            this.radioButtonMonth.Name = "radioButtonMonth";
            this.radioButtonMonth.Size = new System.Drawing.Size(74, 19);
            this.radioButtonMonth.TabIndex = 6;
            this.radioButtonMonth.Text = "Month";
            // 
            // radioButtonCustom
            // 
            this.radioButtonCustom.Location = new System.Drawing.Point(30, 266);
            this.radioButtonCustom.Name = "radioButtonCustom";
            this.radioButtonCustom.Size = new System.Drawing.Size(74, 19);
            this.radioButtonCustom.TabIndex = 6;
            this.radioButtonCustom.Text = "Custom";
            this.radioButtonCustom.CheckedChanged += new System.EventHandler(this.radioButtonCustom_CheckedChanged);
            // 
            // checkBoxEnable
            // 
            this.checkBoxEnable.Checked = true;
            this.checkBoxEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEnable.Location = new System.Drawing.Point(11, 122);
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.Size = new System.Drawing.Size(101, 20);
            this.checkBoxEnable.TabIndex = 3;
            this.checkBoxEnable.Text = "Enabled";
            this.checkBoxEnable.CheckedChanged += new System.EventHandler(this.checkBoxEnable_CheckedChanged);
            // 
            // numericUpDownCustomTime
            // 
            this.numericUpDownCustomTime.Location = new System.Drawing.Point(112, 265);
            this.numericUpDownCustomTime.Maximum = new System.Decimal(new int[] {
                                                                                    9999,
                                                                                    0,
                                                                                    0,
                                                                                    0});
            this.numericUpDownCustomTime.Minimum = new System.Decimal(new int[] {
                                                                                    1,
                                                                                    0,
                                                                                    0,
                                                                                    0});
            this.numericUpDownCustomTime.Name = "numericUpDownCustomTime";
            this.numericUpDownCustomTime.Size = new System.Drawing.Size(54, 22);
            this.numericUpDownCustomTime.TabIndex = 8;
            this.numericUpDownCustomTime.Value = new System.Decimal(new int[] {
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  0});
            this.numericUpDownCustomTime.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownCustomTime_KeyUp);
            // 
            // comboBoxMH
            // 
            this.comboBoxMH.Location = new System.Drawing.Point(173, 265);
            this.comboBoxMH.Name = "comboBoxMH";
            this.comboBoxMH.Size = new System.Drawing.Size(76, 24);
            this.comboBoxMH.TabIndex = 9;
            this.comboBoxMH.SelectedIndexChanged += new System.EventHandler(this.comboBoxMH_SelectedIndexChanged);
            // 
            // TimeActionConfiguration
            // 
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.Controls.Add(this.comboBoxMH);
            this.Controls.Add(this.numericUpDownCustomTime);
            this.Controls.Add(this.radioButtonDay);
            this.Controls.Add(this.checkBoxCyclic);
            this.Controls.Add(this.dtLastRun);
            this.Controls.Add(this.textBoxActionDescription);
            this.Controls.Add(this.labelActionDescription);
            this.Controls.Add(this.labelActionName);
            this.Controls.Add(this.textBoxActionName);
            this.Controls.Add(this.labelLasttRun);
            this.Controls.Add(this.dtStartAt);
            this.Controls.Add(this.labelStartAt);
            this.Controls.Add(this.radioButtonWeek);
            this.Controls.Add(this.radioButtonMonth);
            this.Controls.Add(this.radioButtonCustom);
            this.Controls.Add(this.checkBoxEnable);
            this.Name = "TimeActionConfiguration";
            this.Size = new System.Drawing.Size(402, 325);
            this.SizeChanged += new System.EventHandler(this.TimeActionConfiguration_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCustomTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Keeps a 5-pixel right margin for both text boxes as the control resizes.
        /// </summary>
        private void TimeActionConfiguration_SizeChanged(object sender, System.EventArgs e) {
            textBoxActionDescription.Width = this.Width - textBoxActionDescription.Left - 5;
            textBoxActionName.Width = this.Width - textBoxActionName.Left - 5;
        }

        /// <summary>
        /// Accept the current settings.
        /// </summary>
        /// <param name="configData">Configuration data for a scheudler task.</param>
        /// <returns>Success state - the user entered consistent data.</returns>
        public bool Accept(ref SchedulerActionConfigurationData configData) {
            // The branches are checked in order, and an unchecked repeat box wins over any
            // selected radio. Zero means no repetition, the same meaning the constructor gives it
            // when it loads the data.
            if (!checkBoxCyclic.Checked)
                configData.RepeatInterval = TimeSpan.Zero;
            else if (radioButtonDay.Checked) {
                configData.RepeatInterval = TimeSpan.FromDays(1);
            }
            else if (radioButtonWeek.Checked) {
                configData.RepeatInterval = TimeSpan.FromDays(7);
            }
            else if (radioButtonMonth.Checked) {
                configData.RepeatInterval = TimeSpan.FromDays(30);
            }
            else if (radioButtonCustom.Checked) {
                // Seconds = value × 60^unit index, so 5 minutes (index 1) gives 300 s and 2 hours
                // (index 2) gives 7200 s.
                configData.RepeatInterval = TimeSpan.FromSeconds((double)numericUpDownCustomTime.Value * Math.Pow(60, comboBoxMH.SelectedIndex));
            }
            else {
                configData.RepeatInterval = TimeSpan.Zero;
            }
            // Start time and the enabled flag are written before validation, so configData is
            // changed even when Accept returns false.
            configData.FirstTimeToExecute = dtStartAt.Value;
            configData.IsActionEnabled = checkBoxEnable.Checked;
            // A zero interval always passes; otherwise a value below the minimum fails: with a
            // 10-minute minimum, a custom 5 minutes gives 300 s, which is less than 600 s, so the
            // result is false.
            if (configData.RepeatInterval < configData.MinRepeatInterval && configData.RepeatInterval != TimeSpan.Zero) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Has this a previous page ?
        /// </summary>
        /// <returns>Has this a previous page.</returns>
        public bool HasPrevious() {
            // The control is a single page with no neighbours, so the page getters below return
            // the control itself.
            return false;
        }
        
        /// <summary>
        /// Get the next page.
        /// </summary>
        /// <param name="configData">Configuration data for a scheudler task.</param>
        /// <returns>Next page for configuration.</returns>
        public Control GetNextPage(bool bFirstPage, ref SchedulerActionConfigurationData configData) {
            return this; 
         }

        /// <summary>
        /// Get the previous page.
        /// </summary>
        /// <param name="configData">Configuration data for a scheudler task.</param>
        /// <returns>Previous page for configuration.</returns>
        public Control GetPreviousPage(ref SchedulerActionConfigurationData configData) { 
            return this; 
        }
        
        /// <summary>
        /// Has this a next page ?
        /// </summary>
        /// <returns>Has this a next page.</returns>
        public bool HasNext() {
            return false;
        }

        /// <summary>
        /// Have configuration values changed, was it accepted ?
        /// </summary>
        /// <returns>Is the configuration dirty, to be accepted.</returns>
        public bool IsDirty() { 
            // Always reports dirty, so the caller always treats the settings as needing Accept.
            return true; 
        }

        private void radioButtonCustom_CheckedChanged(object sender, System.EventArgs e) {
            // The number and unit fields stay off when the custom radio is checked but disabled,
            // for example after the repeat box is cleared.
            numericUpDownCustomTime.Enabled = comboBoxMH.Enabled = radioButtonCustom.Checked && radioButtonCustom.Enabled;
        }

        private void checkBoxEnable_CheckedChanged(object sender, System.EventArgs e) {
            // Changing Enabled raises no CheckedChanged, so the repeat handler is called by hand
            // to pass the new state down to the radios and custom fields.
            dtStartAt.Enabled = checkBoxCyclic.Enabled = checkBoxEnable.Checked;
            checkBoxCyclic_CheckedChanged(this, EventArgs.Empty);
        }

        private void checkBoxCyclic_CheckedChanged(object sender, System.EventArgs e) {
            // The radios are enabled only if the repeat box is both checked and enabled, so
            // disabling the action turns off everything below it.
            radioButtonDay.Enabled = radioButtonWeek.Enabled = radioButtonMonth.Enabled = radioButtonCustom.Enabled = checkBoxCyclic.Checked && checkBoxCyclic.Enabled;
            // The custom rule is repeated here because disabling the radio raises no
            // CheckedChanged on it.
            numericUpDownCustomTime.Enabled = comboBoxMH.Enabled = radioButtonCustom.Checked && radioButtonCustom.Enabled;
        }

        /// <summary>
        /// Clamps the number into Minimum..Maximum on each key release and then redraws the field.
        /// </summary>
        private void numericUpDownCustomTime_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (numericUpDownCustomTime.Value > numericUpDownCustomTime.Maximum)
                numericUpDownCustomTime.Value = numericUpDownCustomTime.Maximum;
            else if (numericUpDownCustomTime.Value < numericUpDownCustomTime.Minimum)
                numericUpDownCustomTime.Value = numericUpDownCustomTime.Minimum;
            numericUpDownCustomTime.Refresh();
        }

        private void comboBoxMH_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Index 0, 1 and 2 follow the entry order added in SetUIStrings. Minimum uses only the
            // matching component of MinRepeatInterval, not its total, and is never below 1: a 90 s
            // minimum gives 30 under seconds and 1 under minutes. Accept still compares the full
            // interval.
            switch (comboBoxMH.SelectedIndex) {
                case 0: //seconds
                    numericUpDownCustomTime.Minimum = Math.Max(actionConfigurationData.MinRepeatInterval.Seconds, 1);
                    break;
                case 1: //minutes
                    numericUpDownCustomTime.Minimum = Math.Max(actionConfigurationData.MinRepeatInterval.Minutes, 1);
                    break;
                case 2: //hours
                    numericUpDownCustomTime.Minimum = Math.Max(actionConfigurationData.MinRepeatInterval.Hours, 1);
                    break;
            }
            // Maximum is 9999 unless Minimum is higher, so Minimum never exceeds Maximum.
            numericUpDownCustomTime.Maximum = Math.Max(9999, numericUpDownCustomTime.Minimum);
        }

        #endregion Methods

        #region Fields (9)

        private TextBox textBoxActionName;
        private Label labelActionName;
        private Label labelActionDescription;
        private TextBox textBoxActionDescription;
        private System.Windows.Forms.DateTimePicker dtLastRun;
        private System.Windows.Forms.Label labelLasttRun;
        private System.Windows.Forms.CheckBox checkBoxCyclic;
        private System.Windows.Forms.DateTimePicker dtStartAt;
        private Label labelStartAt;
        private System.Windows.Forms.RadioButton radioButtonDay;
        private System.Windows.Forms.RadioButton radioButtonWeek;
        private System.Windows.Forms.RadioButton radioButtonMonth;
        private System.Windows.Forms.RadioButton radioButtonCustom;
        private System.Windows.Forms.CheckBox checkBoxEnable;
        /// <summary>
        /// Holds the custom count in the unit chosen in comboBoxMH; its range starts at 1..9999
        /// from the designer and is reset by the unit handler.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownCustomTime;
        private System.Windows.Forms.ComboBox comboBoxMH;
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.Container components = null;
        /// <summary>Configuration data for time based actions.</summary>
        private SchedulerActionConfigurationData actionConfigurationData;

        #endregion Fields
    }
    #region Enums

    /// <summary>
    /// The first member is 1, so the members that follow are 2, 3 and 4.
    /// </summary>
    public enum Messages {
        MsgErrorNoActions = 1,
        MsgActionConfigured,
        MsgErrorInConfigData,
        MsgErrorUnkByConfig,
    }

    public enum LogMessages {
    }

    public enum MP {
        Refresh = 10,
        NextCtrl = 11
    };
    #endregion Enums
}
