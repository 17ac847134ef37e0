/*
 * Main window of a configuration tool for three device types: the three device buttons set
 * modem_choice, and every section button (device, ports, servers, whitelists, inputs) then reads
 * it to choose which tab set to show. Each device button also fills the control arrays for that
 * device from designer controls and attaches validation handlers that clear malformed time and
 * mask entries. The settings objects modemPlus3, modemLitePro and modemMini are created once with
 * the form and shared by all handlers. A device button must be clicked before the section buttons
 * do anything, since modem_choice starts at -1.
 */
using System.IO.Ports;

namespace DravoTro
{
    public partial class Form1 : Form
    {
        private int di_redacted = -1;
        private int serv_redacted = -1;
        /// <summary>
        /// Selected device: -1 until a device button is clicked, then 0 (plus3_Click), 1
        /// (lite_Pro_Click) or 2 (gsm_Mini_Click); the section handlers dispatch on it and ignore
        /// any other value.
        /// </summary>
        private int modem_choice = -1;
        /// <summary>
        /// Chooses which server sub-view servers_Click opens for the second device: 1 clicks
        /// LPServ, 0 clicks LPClient, and the initial -1 clicks neither.
        /// </summary>
        private int lp_tcp_mode = -1;
        /// <summary>
        /// One flag per second-device rule row, index matching LP_rule_start/end/period/server; set
        /// by the handlers added in lite_Pro_Click and reset to false on each of its calls.
        /// </summary>
        private bool[] rule_modified = new bool[16];
        /// <summary>
        /// Lets diinputs_Click auto-select the first input button only on its first call.
        /// </summary>
        private bool di_first_start_up = true;
        private bool wdtLP_Modified, lp_apnmode_modified, tmLP_Modified, tzLP_Modified, pingLP_Modified, servLPport_Modified,
            cgiLP_Modified, constconn_modified, userset30_modified, userset31_modified, tcpClntLP_act, tcpServLP_act;
        COMPortLogic connector = new COMPortLogic();
        Plus3 modemPlus3 = new Plus3();
        LitePro modemLitePro = new LitePro();
        Mini modemMini = new Mini();
        OpenFileDialog openFileDialog = new OpenFileDialog();
        /// <summary>
        /// These arrays hold only nulls until the matching device click handler replaces them with
        /// the designer controls, so any loop over them before that click would dereference null.
        /// </summary>
        MaskedTextBox[] LP_rule_start = new MaskedTextBox[16];
        MaskedTextBox[] LP_rule_end = new MaskedTextBox[16];
        NumericUpDown[] LP_rule_period = new NumericUpDown[16];
        ComboBox[] LP_rule_server = new ComboBox[16];
        MaskedTextBox[] miniWhlst = new MaskedTextBox[10];
        MaskedTextBox[] miniServ0Whlst = new MaskedTextBox[10];
        MaskedTextBox[] miniServ1Whlst = new MaskedTextBox[10];
        MaskedTextBox[] miniServ0Rlstart = new MaskedTextBox[10];
        MaskedTextBox[] miniServ0Rlend = new MaskedTextBox[10];
        MaskedTextBox[] miniServ1Rlstart = new MaskedTextBox[10];
        MaskedTextBox[] miniServ1Rlend = new MaskedTextBox[10];
        NumericUpDown[] miniServ0Rlper = new NumericUpDown[10];
        NumericUpDown[] miniServ1Rlper = new NumericUpDown[10];
        MaskedTextBox[] servWhlst = new MaskedTextBox[10];
        MaskedTextBox[] whlstCSD = new MaskedTextBox[10];
        MaskedTextBox[] diWhlst = new MaskedTextBox[10];
        MaskedTextBox[] servRuleStart = new MaskedTextBox[10];
        MaskedTextBox[] servRuleEnd = new MaskedTextBox[10];
        NumericUpDown[] servRulePer = new NumericUpDown[10];
        /// <summary>
        /// Port setting presets, indexed by SET number: 43 entries split across the three port
        /// grids in lite_Pro_Click as 13, 17 and 13 rows. Entries 30 and 31 are empty strings and
        /// are the only cells that handler makes editable.
        /// </summary>
        string[] port_sets = { "115200,8,n,1,1", "Не используется", "1,1200,8,n,1,0", "1,1200,8,n,2,0", "1,1200,8,o,1,0", "1,2400,8,e,1,0", "1,2400,8,n,1,0", "1,2400,8,n,2,0", "1,2400,8,o,1,0", "1,4800,8,e,1,0",
                            "1,4800,8,n,1,0", "1,4800,8,n,2,0", "1,4800,8,o,1,0", "1,9600,8,n,1,0", "1,9600,8,n,1,1", "1,9600,8,n,2,0", "1,9600,8,n,2,1", "1,9600,8,o,1,0", "Не используется", "Не используется",
                            "1,19200,8,n,1,0", "1,19200,8,n,2,0", "1,19200,8,o,1,0", "Не используется", "Не используется", "1,38400,8,n,1,0", "1,38400,8,o,1,0", "1,57600,8,n,1,0", "1,115200,8,n,1,0",
                            "1,115200,8,n,1,1", "", "", "1,9600,7,e,1,0", "1,19200,8,e,1,0", "1,38400,8,e,1,0", "Не используется", "1,19200,8,n,1,1", "1,9600,8,e,1,0", "1,9600,7,o,1,0", "1,1200,8,o,2,0",
                            "1,1200,7,e,1,0", "1,9600,7,n,2,0", "1,115200,8,n,2,0"};

        public Form1(string[] args)
        {
            InitializeComponent();
            openFileDialog.InitialDirectory = Environment.CurrentDirectory;
            string[] ports = SerialPort.GetPortNames();
            // The progress handler posts the bar step through BeginInvoke, so the control is
            // touched on the form's thread whichever thread raises the event.
            modemLitePro.LitePro_ProgressChanged += new EventHandler((s, ev) =>
            {
                BeginInvoke(new Action(() =>
                {
                    toolStripProgressBar1.PerformStep();
                }));
                // Pumps pending window messages so the queued step and repaint can run when the
                // event is raised during a long loop on the form's own thread.
                Application.DoEvents();
            });
            // Sorting before AddRange puts the combo box entries in ordinal name order.
            Array.Sort(ports);
            comport.Items.AddRange(ports);
            // The length check prevents an index error when no arguments are given; only an exact
            // first argument of "-se" reveals writeConf, which the device handlers then enable or
            // disable.
            if (args.Length > 0)
                if (args[0] == "-se")
                    writeConf.Visible = true;
        }

        /// <summary>
        /// Switches the window to the first device: shows tab 0 and its first sub-tab, hides
        /// whitelists, keeps the input button and enables writeConf.
        /// </summary>
        private void plus3_Click(object sender, EventArgs e)
        {
            modemsTab.Show();
            modemsTab.SelectTab(0);
            submenusTab.SelectTab(0);
            header.Text = "ЛЭРС GSM Plus3";
            ports.Text = "Порты";
            modem_choice = 0;
            device.BackColor = SystemColors.ActiveCaption;
            ports.BackColor = SystemColors.ButtonShadow;
            servers.BackColor = SystemColors.ButtonShadow;
            whitelists.BackColor = SystemColors.ButtonShadow;
            diinputs.BackColor = SystemColors.ButtonShadow;
            diinputs.Visible = true;
            writeConf.Enabled = true;
            ports.Visible = true;
            whitelists.Visible = false;
            // With whitelists hidden, servers moves up to y=156 and the input button takes the
            // next slot at y=208, closing the gap.
            servers.Location = new Point(0, 156);
            diinputs.Location = new Point(0, 208);
            toolStripStatusLabel1.Text = "";
            // Binds the working arrays to the ten designer controls of each list, in order, so
            // index 0 is control 1.
            servWhlst = new MaskedTextBox[] { servWhlst1, servWhlst2, servWhlst3, servWhlst4, servWhlst5, servWhlst6, servWhlst7, servWhlst8, servWhlst9, servWhlst10 };
            whlstCSD = new MaskedTextBox[] { textWhlstCSD1, textWhlstCSD2, textWhlstCSD3, textWhlstCSD4, textWhlstCSD5, textWhlstCSD6, textWhlstCSD7, textWhlstCSD8, textWhlstCSD9, textWhlstCSD10 };
            diWhlst = new MaskedTextBox[] { diWhlst1, diWhlst2, diWhlst3, diWhlst4, diWhlst5, diWhlst6, diWhlst7, diWhlst8, diWhlst9, diWhlst10 };
            servRuleStart = new MaskedTextBox[] { servRuleStart1, servRuleStart2, servRuleStart3, servRuleStart4, servRuleStart5, servRuleStart6, servRuleStart7, servRuleStart8, servRuleStart9, servRuleStart10 };
            servRuleEnd = new MaskedTextBox[] { servRuleEnd1, servRuleEnd2, servRuleEnd3, servRuleEnd4, servRuleEnd5, servRuleEnd6, servRuleEnd7, servRuleEnd8, servRuleEnd9, servRuleEnd10 };
            servRulePer = new NumericUpDown[] { servRulePer1, servRulePer2, servRulePer3, servRulePer4, servRulePer5, servRulePer6, servRulePer7, servRulePer8, servRulePer9, servRulePer10 };

            // Each call attaches another set of handlers to the same controls, so a handler runs
            // once for each earlier click of this button.
            for (int i = 0; i < 10; i++)
            {
                // The copy gives each lambda its own index; capturing the loop variable i would
                // leave every handler seeing 10 after the loop ends.
                int index = i;
                // With ValidatingType set, the masked box tries to parse its text as a DateTime
                // when validating and reports the outcome through TypeValidationCompleted.
                servRuleStart[index].ValidatingType = typeof(System.DateTime);
                servRuleEnd[index].ValidatingType = typeof(System.DateTime);
                // An entry that does not parse as a time is erased rather than kept, so only
                // parseable times or empty boxes remain.
                servRuleStart[index].TypeValidationCompleted += new TypeValidationEventHandler((s, args) =>
                {
                    if (!args.IsValidInput)
                        servRuleStart[index].Text = string.Empty;
                });
                servRuleEnd[index].TypeValidationCompleted += new TypeValidationEventHandler((s, args) =>
                {
                    if (!args.IsValidInput)
                        servRuleEnd[index].Text = string.Empty;
                });
                // Leaving a whitelist box with the mask only partly filled clears it, so a
                // half-typed entry is never left in the field.
                servWhlst[index].Leave += new EventHandler((s, args) =>
                {
                    if (!servWhlst[index].MaskFull)
                        servWhlst[index].Text = string.Empty;
                });
                whlstCSD[index].Leave += new EventHandler((s, args) =>
                {
                    if (!whlstCSD[index].MaskFull)
                        whlstCSD[index].Text = string.Empty;
                });
                diWhlst[index].Leave += new EventHandler((s, args) =>
                {
                    if (!diWhlst[index].MaskFull)
                        diWhlst[index].Text = string.Empty;
                });
            }
        }

        /// <summary>
        /// Switches to the second device: hides the input button, disables writeConf, rebuilds the
        /// three port grids and binds the 16 rule rows with handlers that flag edits in
        /// rule_modified.
        /// </summary>
        private void lite_Pro_Click(object sender, EventArgs e)
        {
            diinputs.Visible = false;
            writeConf.Enabled = false;
            modemsTab.Show();
            modemsTab.SelectTab(1);
            subMenuLP.SelectTab(0);
            header.Text = "ЛЭРС GSM LitePro";
            ports.Text = "Порт";
            // Grids are emptied when they hold more than one row, so the refill loops below add
            // rows starting from row 0 and the Rows[i] indexes match.
            if (portSetList1.Rows.Count > 1)
                portSetList1.Rows.Clear();
            if (portSetList2.Rows.Count > 1)
                portSetList2.Rows.Clear();
            if (portSetList3.Rows.Count > 1)
                portSetList3.Rows.Clear();

            // Resets every modified flag so edits are tracked afresh for this selection.
            for (int i = 0; i < 16; i++)
                rule_modified[i] = false;

            // Binds rule row n (1..16) to index n-1 in the four parallel arrays, matching the
            // rule_modified index.
            LP_rule_start = new MaskedTextBox[] { LP_R1_start, LP_R2_start, LP_R3_start, LP_R4_start, LP_R5_start, LP_R6_start, LP_R7_start, LP_R8_start,
                                                LP_R9_start, LP_R10_start, LP_R11_start, LP_R12_start, LP_R13_start, LP_R14_start, LP_R15_start, LP_R16_start};
            LP_rule_end = new MaskedTextBox[] { LP_R1_end, LP_R2_end, LP_R3_end, LP_R4_end, LP_R5_end, LP_R6_end, LP_R7_end, LP_R8_end,
                                                LP_R9_end, LP_R10_end, LP_R11_end, LP_R12_end, LP_R13_end, LP_R14_end, LP_R15_end, LP_R16_end};
            LP_rule_period = new NumericUpDown[] { LP_R1_per, LP_R2_per, LP_R3_per, LP_R4_per, LP_R5_per, LP_R6_per, LP_R7_per, LP_R8_per,
                                                LP_R9_per, LP_R10_per, LP_R11_per, LP_R12_per, LP_R13_per, LP_R14_per, LP_R15_per, LP_R16_per};
            LP_rule_server = new ComboBox[] { LP_R1_serv, LP_R2_serv, LP_R3_serv, LP_R4_serv, LP_R5_serv, LP_R6_serv, LP_R7_serv, LP_R8_serv,
                                                LP_R9_serv, LP_R10_serv, LP_R11_serv, LP_R12_serv, LP_R13_serv, LP_R14_serv, LP_R15_serv, LP_R16_serv};

            for (int i = 0; i < 16; i++)
            {
                int index = i;
                LP_rule_start[index].ValidatingType = typeof(System.DateTime);
                LP_rule_end[index].ValidatingType = typeof(System.DateTime);
                // A valid time marks the row as modified; an invalid one is cleared and leaves the
                // flag unchanged.
                LP_rule_start[index].TypeValidationCompleted += new TypeValidationEventHandler((s, args) =>
                {
                    if (args.IsValidInput)
                        rule_modified[index] = true;
                    else
                        LP_rule_start[index].Text = string.Empty;
                });
                LP_rule_end[index].TypeValidationCompleted += new TypeValidationEventHandler((s, args) =>
                {
                    if (args.IsValidInput)
                        rule_modified[index] = true;
                    else
                        LP_rule_end[index].Text = string.Empty;
                });
                // Validated fires whenever the control loses focus and validates, so just tabbing
                // through a period or server box also marks its row as modified.
                LP_rule_period[index].Validated += new EventHandler((s, args) =>
                {
                    rule_modified[index] = true;
                });
                LP_rule_server[index].Validated += new EventHandler((s, args) =>
                {
                    rule_modified[index] = true;
                });
            }

            modem_choice = 1;
            ports.Visible = true;
            whitelists.Visible = true;
            servers.Location = new Point(0, 156);
            device.BackColor = SystemColors.ActiveCaption;
            ports.BackColor = SystemColors.ButtonShadow;
            servers.BackColor = SystemColors.ButtonShadow;
            whitelists.BackColor = SystemColors.ButtonShadow;
            // First grid shows SET0..SET12 from port_sets[0..12].
            for (int i = 0; i < 13; i++)
            {
                portSetList1.Rows.Add();
                portSetList1.Rows[i].Cells[0].Value = $"SET{(i)}";
                portSetList1.Rows[i].Cells[1].Value = port_sets[i];
            }
            // Second grid continues the numbering: row i shows SET(i+13), so rows 0..16 cover
            // SET13..SET29 from port_sets[13..29].
            for (int i = 0; i < 17; i++)
            {
                portSetList2.Rows.Add();
                portSetList2.Rows[i].Cells[0].Value = $"SET{(i + 13)}";
                portSetList2.Rows[i].Cells[1].Value = port_sets[i + 13];
            }
            // Third grid covers SET30..SET42; row i reads port_sets[i+30], so the last row reads
            // index 42, the final entry.
            for (int i = 0; i < 13; i++)
            {
                portSetList3.Rows.Add();
                portSetList3.Rows[i].Cells[0].Value = $"SET{(i + 30)}";
                portSetList3.Rows[i].Cells[1].Value = port_sets[i + 30];
            }
            // Rows 0 and 1 here are SET30 and SET31, the two empty presets, and are the only value
            // cells this handler makes editable.
            portSetList3.Rows[0].Cells[1].ReadOnly = false;
            portSetList3.Rows[1].Cells[1].ReadOnly = false;
            toolStripStatusLabel1.Text = "";
        }

        /// <summary>
        /// Switches to the third device: hides ports, whitelists and the input button, disables
        /// writeConf and binds the three whitelists and both servers' rule lists.
        /// </summary>
        private void gsm_Mini_Click(object sender, EventArgs e)
        {
            diinputs.Visible = false;
            writeConf.Enabled = false;
            ports.Visible = false;
            whitelists.Visible = false;
            // Only device and servers stay visible, so servers moves up to y=104, just below
            // device.
            servers.Location = new Point(0, 104);
            modemsTab.Show();
            modemsTab.SelectTab(2);
            submenusTab.SelectTab(0);
            header.Text = "ЛЭРС GSM Mini";

            miniWhlst = new MaskedTextBox[] { miniWhlst1, miniWhlst2, miniWhlst3, miniWhlst4, miniWhlst5, miniWhlst6, miniWhlst7, miniWhlst8, miniWhlst9, miniWhlst10 };
            miniServ0Whlst = new MaskedTextBox[] { miniServ0Whlst1, miniServ0Whlst2, miniServ0Whlst3, miniServ0Whlst4, miniServ0Whlst5, miniServ0Whlst6, miniServ0Whlst7, miniServ0Whlst8, miniServ0Whlst9, miniServ0Whlst10 };
            miniServ1Whlst = new MaskedTextBox[] { miniServ1Whlst1, miniServ1Whlst2, miniServ1Whlst3, miniServ1Whlst4, miniServ1Whlst5, miniServ1Whlst6, miniServ1Whlst7, miniServ1Whlst8, miniServ1Whlst9, miniServ1Whlst10 };

            miniServ0Rlstart = new MaskedTextBox[] { miniServ0Rlstart1, miniServ0Rlstart2, miniServ0Rlstart3, miniServ0Rlstart4, miniServ0Rlstart5, miniServ0Rlstart6, miniServ0Rlstart7, miniServ0Rlstart8, miniServ0Rlstart9, miniServ0Rlstart10 };
            miniServ1Rlstart = new MaskedTextBox[] { miniServ1Rlstart1, miniServ1Rlstart2, miniServ1Rlstart3, miniServ1Rlstart4, miniServ1Rlstart5, miniServ1Rlstart6, miniServ1Rlstart7, miniServ1Rlstart8, miniServ1Rlstart9, miniServ1Rlstart10 };
            miniServ0Rlend = new MaskedTextBox[] { miniServ0Rlend1, miniServ0Rlend2, miniServ0Rlend3, miniServ0Rlend4, miniServ0Rlend5, miniServ0Rlend6, miniServ0Rlend7, miniServ0Rlend8, miniServ0Rlend9, miniServ0Rlend10 };
            miniServ1Rlend = new MaskedTextBox[] { miniServ1Rlend1, miniServ1Rlend2, miniServ1Rlend3, miniServ1Rlend4, miniServ1Rlend5, miniServ1Rlend6, miniServ1Rlend7, miniServ1Rlend8, miniServ1Rlend9, miniServ1Rlend10 };

            miniServ0Rlper = new NumericUpDown[] { miniServ0Rlper1, miniServ0Rlper2, miniServ0Rlper3, miniServ0Rlper4, miniServ0Rlper5, miniServ0Rlper6, miniServ0Rlper7, miniServ0Rlper8, miniServ0Rlper9, miniServ0Rlper10 };
            miniServ1Rlper = new NumericUpDown[] { miniServ1Rlper1, miniServ1Rlper2, miniServ1Rlper3, miniServ1Rlper4, miniServ1Rlper5, miniServ1Rlper6, miniServ1Rlper7, miniServ1Rlper8, miniServ1Rlper9, miniServ1Rlper10 };

            // Same pattern as plus3_Click: each index is copied for capture, start and end boxes
            // of both servers clear invalid times, and the three whitelists clear incomplete masks
            // on leaving.
            for (int i = 0; i < 10; i++)
            {
                int index = i;
                miniServ0Rlstart[index].ValidatingType = typeof(System.DateTime);
                miniServ1Rlstart[index].ValidatingType = typeof(System.DateTime);
                miniServ0Rlend[index].ValidatingType = typeof(System.DateTime);
                miniServ1Rlend[index].ValidatingType = typeof(System.DateTime);

                miniServ0Rlstart[index].TypeValidationCompleted += new TypeValidationEventHandler((s, args) =>
                {
                    if (!args.IsValidInput)
                        miniServ0Rlstart[index].Text = string.Empty;
                });
                miniServ1Rlstart[index].TypeValidationCompleted += new TypeValidationEventHandler((s, args) =>
                {
                    if (!args.IsValidInput)
                        miniServ1Rlstart[index].Text = string.Empty;
                });
                miniServ0Rlend[index].TypeValidationCompleted += new TypeValidationEventHandler((s, args) =>
                {
                    if (!args.IsValidInput)
                        miniServ0Rlend[index].Text = string.Empty;
                });
                miniServ1Rlend[index].TypeValidationCompleted += new TypeValidationEventHandler((s, args) =>
                {
                    if (!args.IsValidInput)
                        miniServ1Rlend[index].Text = string.Empty;
                });
                miniWhlst[index].Leave += new EventHandler((s, args) =>
                {
                    if (!miniWhlst[index].MaskFull)
                        miniWhlst[index].Text = string.Empty;
                });
                miniServ0Whlst[index].Leave += new EventHandler((s, args) =>
                {
                    if (!miniServ0Whlst[index].MaskFull)
                        miniServ0Whlst[index].Text = string.Empty;
                });
                miniServ1Whlst[index].Leave += new EventHandler((s, args) =>
                {
                    if (!miniServ1Whlst[index].MaskFull)
                        miniServ1Whlst[index].Text = string.Empty;
                });
            }
            // Set after the arrays and handlers are ready, so later section clicks route to the
            // third device's tabs.
            modem_choice = 2;
            device.BackColor = SystemColors.ActiveCaption;
            ports.BackColor = SystemColors.ButtonShadow;
            servers.BackColor = SystemColors.ButtonShadow;
            whitelists.BackColor = SystemColors.ButtonShadow;
        }

        /// <summary>
        /// Opens the first sub-tab of the selected device's tab set and highlights device; the
        /// input button's color is reset only for device 0, the only one that shows it.
        /// </summary>
        private void device_Click(object sender, EventArgs e)
        {
            if (modem_choice == 0)
            {
                submenusTab.Show();
                submenusTab.SelectTab(0);
                device.BackColor = SystemColors.ActiveCaption;
                ports.BackColor = SystemColors.ButtonShadow;
                servers.BackColor = SystemColors.ButtonShadow;
                whitelists.BackColor = SystemColors.ButtonShadow;
                diinputs.BackColor = SystemColors.ButtonShadow;
            }
            else if (modem_choice == 1)
            {
                subMenuLP.Show();
                subMenuLP.SelectTab(0);
                device.BackColor = SystemColors.ActiveCaption;
                ports.BackColor = SystemColors.ButtonShadow;
                servers.BackColor = SystemColors.ButtonShadow;
                whitelists.BackColor = SystemColors.ButtonShadow;
            }
            else if (modem_choice == 2)
            {
                subMenuMini.Show();
                subMenuMini.SelectTab(0);
                device.BackColor = SystemColors.ActiveCaption;
                ports.BackColor = SystemColors.ButtonShadow;
                servers.BackColor = SystemColors.ButtonShadow;
                whitelists.BackColor = SystemColors.ButtonShadow;
            }
        }

        /// <summary>
        /// Opens the ports sub-tab for device 0 or 1; device 2 has no branch, since its ports
        /// button is hidden.
        /// </summary>
        private void ports_Click(object sender, EventArgs e)
        {
            if (modem_choice == 0)
            {
                submenusTab.Show();
                submenusTab.SelectTab(1);
                device.BackColor = SystemColors.ButtonShadow;
                ports.BackColor = SystemColors.ActiveCaption;
                servers.BackColor = SystemColors.ButtonShadow;
                whitelists.BackColor = SystemColors.ButtonShadow;
                diinputs.BackColor = SystemColors.ButtonShadow;
            }
            else if (modem_choice == 1)
            {
                subMenuLP.Show();
                subMenuLP.SelectTab(1);
                device.BackColor = SystemColors.ButtonShadow;
                ports.BackColor = SystemColors.ActiveCaption;
                servers.BackColor = SystemColors.ButtonShadow;
                whitelists.BackColor = SystemColors.ButtonShadow;
                //clear LP portsList selection
                portSetList1.ClearSelection();
                portSetList2.ClearSelection();
                portSetList3.ClearSelection();
            }
        }

        /// <summary>
        /// Opens the server sub-tab of the selected device and, for devices 0 and 1, clicks the
        /// client or server view that matches the stored TCP mode.
        /// </summary>
        private void servers_Click(object sender, EventArgs e)
        {
            if (modem_choice == 0)
            {
                submenusTab.Show();
                submenusTab.SelectTab(2);
                device.BackColor = SystemColors.ButtonShadow;
                ports.BackColor = SystemColors.ButtonShadow;
                servers.BackColor = SystemColors.ActiveCaption;
                whitelists.BackColor = SystemColors.ButtonShadow;
                diinputs.BackColor = SystemColors.ButtonShadow;
                try
                {
                    // modemTCPMode returning false shows the client view and true the server view,
                    // both through their click handlers.
                    if (!modemPlus3.modemTCPMode())
                        tcpClient.PerformClick();
                    else
                        tcpServer.PerformClick();
                }
                catch (Exception)
                {
                    // If reading the mode throws, the server-only group boxes are hidden and no
                    // view button is clicked.
                    groupBox8.Visible = false;
                    groupBox9.Visible = false;
                    groupBox12.Visible = false;
                }
            }
            else if (modem_choice == 1)
            {
                subMenuLP.Show();
                subMenuLP.SelectTab(2);
                device.BackColor = SystemColors.ButtonShadow;
                ports.BackColor = SystemColors.ButtonShadow;
                servers.BackColor = SystemColors.ActiveCaption;
                whitelists.BackColor = SystemColors.ButtonShadow;
                // At the initial -1 neither branch runs, so the sub-tab opens without choosing a
                // view.
                if (lp_tcp_mode == 1)
                    LPServ.PerformClick();
                else if (lp_tcp_mode == 0)
                    LPClient.PerformClick();
            }
            else if (modem_choice == 2)
            {
                subMenuMini.Show();
                subMenuMini.SelectTab(1);
                device.BackColor = SystemColors.ButtonShadow;
                ports.BackColor = SystemColors.ButtonShadow;
                servers.BackColor = SystemColors.ActiveCaption;
                whitelists.BackColor = SystemColors.ButtonShadow;
            }
        }

        /// <summary>
        /// Only the second device has a whitelists sub-tab; for other values the click does
        /// nothing.
        /// </summary>
        private void whitelists_Click(object sender, EventArgs e)
        {
            if (modem_choice == 1)
            {
                subMenuLP.Show();
                subMenuLP.SelectTab(3);
                device.BackColor = SystemColors.ButtonShadow;
                ports.BackColor = SystemColors.ButtonShadow;
                servers.BackColor = SystemColors.ButtonShadow;
                whitelists.BackColor = SystemColors.ActiveCaption;
            }
        }

        /// <summary>
        /// Has no modem_choice check, as the input button is visible only after plus3_Click.
        /// </summary>
        private void diinputs_Click(object sender, EventArgs e)
        {
            submenusTab.Show();
            submenusTab.SelectTab(3);
            device.BackColor = SystemColors.ButtonShadow;
            ports.BackColor = SystemColors.ButtonShadow;
            servers.BackColor = SystemColors.ButtonShadow;
            whitelists.BackColor = SystemColors.ButtonShadow;
            diinputs.BackColor = SystemColors.ActiveCaption;
            // On the first visit input 1 is selected by clicking its button, so the sub-tab opens
            // with content; later visits keep whatever input was last chosen.
            if (di_first_start_up)
            {
                di1btn.PerformClick();
                di_first_start_up = false;
            }
        }

        /// <summary>
        /// Shows the client layout: hides group boxes 8, 9 and 12, shows groupBox6 and the ten
        /// address fields, and records mode 0 in modemPlus3.
        /// </summary>
        private void tcpClient_Click(object sender, EventArgs e)
        {
            tcpClient.BackColor = SystemColors.ActiveCaption;
            tcpServer.BackColor = SystemColors.ButtonShadow;
            groupBox8.Visible = false;
            groupBox9.Visible = false;
            groupBox12.Visible = false;
            groupBox6.Visible = true;
            addr0.Visible = true;
            addr1.Visible = true;
            addr2.Visible = true;
            addr3.Visible = true;
            addr4.Visible = true;
            addr5.Visible = true;
            addr6.Visible = true;
            addr7.Visible = true;
            addr8.Visible = true;
            addr9.Visible = true;
            // Stores the client choice in the shared settings object, where later code can read
            // it; this handler changes no other setting.
            modemPlus3.Plus_servMode = 0;
        }
    }
}
