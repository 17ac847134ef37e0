/*
 * Event handlers of the main form that configure three modem types over a serial port, chosen by
 * the modem_choice field (0 Plus3, 1 LitePro, 2 GSMMini). The refresh handler fills the port list,
 * the connect handler toggles the port through connector, and for Plus3 it also runs a device
 * check over that port. The read handler asks the selected modem object for its parameters and
 * copies the results into the form's controls, reporting the outcome in the status label. The
 * LitePro and GSMMini reads are given connector.port, the port the connect handler opened. The
 * server button only switches the Plus3 layout and stores server mode on the modem object.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace DravoTro
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : Form
	{
		/// <summary>
		///                   Plus3 TCP/UDP server mode activation
		///                   Set and view parameters colors
		/// </summary>
		private void tcpServer_Click(object sender, EventArgs e)
		{
			// The two buttons act as a selector: the chosen one is highlighted and the other is
			// dimmed.
			tcpServer.BackColor		= SystemColors.ActiveCaption;
			tcpClient.BackColor		= SystemColors.ButtonShadow;
            
			// In server mode, groupBox6 and the ten per-server address fields are hidden, and the
			// server-side groups are shown in their place.
			groupBox6.Visible       = false;
			addr0.Visible           = false;
			addr1.Visible           = false;
			addr2.Visible           = false;
			addr3.Visible           = false;
			addr4.Visible           = false;
			addr5.Visible           = false;
			addr6.Visible           = false;
			addr7.Visible           = false;
			addr8.Visible           = false;
			addr9.Visible           = false;
			groupBox8.Visible       = true;
			groupBox9.Visible       = true;
			// The group is brought to the front of the z-order before it is shown, so it appears
			// above any controls it overlaps.
			groupBox12.BringToFront();
			groupBox12.Visible      = true;
			// Only the mode value is stored on the Plus3 object here.
			modemPlus3.Plus_servMode = 1;
		}

		/// <summary>
		/// COM stuff refresh
		/// </summary>
		private void comrefr_Click(object sender, EventArgs e)
		{
			// The data source is cleared first, because a ComboBox bound to a DataSource throws
			// when its Items collection is changed directly.
			comport.DataSource = null;
			comport.Items.Clear();

			string[] ports = SerialPort.GetPortNames();
			// The default string sort is used, not a numeric one, so "COM10" comes before "COM2".
			Array.Sort(ports);
			comport.Items.AddRange(ports);

			// With no ports found, the box stays empty with no selection, because setting index 0
			// on an empty list would throw.
			if (ports.Length > 0)
			{
				comport.SelectedIndex = 0;
			}
            // Any earlier error or open-port message is cleared after the refresh.
            toolStripStatusLabel1.Text = "";
		}

		/// <summary>
		/// Port open
		/// </summary>
		private void connect_Click(object sender, EventArgs e)
		{
			// The button toggles: when a port is already open, this branch closes it and resets the
			// caption and status.
			if (connector.isPortOpened())
			{
				connector.closePort();
				connect.Text = "Открыть порт";
                toolStripStatusLabel1.Text = "";
				return;
			}

            // The port name is taken from the combo box text, so a name typed by hand is tried as
            // well as one picked from the list.
            if (!connector.openPort(comport.Text))
            {
                connect.Text = "Открыть порт";
                toolStripStatusLabel1.Text = comport.Text + " Ошибка открытия порта ";
                return;
			}

            // The caption changes before the modem-specific step. If the Plus3 check fails, the
            // caption is set back.
            connect.Text = "Закрыть порт";
			if(modem_choice == 0) //Plus3
			{
				// Only Plus3 gets a device check at connect time. On failure the port is closed
				// again, so the caption and isPortOpened stay in agreement. For any modem_choice
				// other than 0, 1 or 2, the port stays open without a status message.
				if (!modemPlus3.Plus_3_open(connector.port))
				{
                    toolStripStatusLabel1.Text = "Plus3 ошибка подключения к устройству";
					connector.closePort();
                    connect.Text = "Открыть порт";
				}
				else toolStripStatusLabel1.Text = comport.Text + " порт открыт";
			}
            else if(modem_choice == 1) //LitePro
            {
                toolStripStatusLabel1.Text = comport.Text + " порт открыт";
            }
            else if(modem_choice == 2) //GSMMini
            {
                toolStripStatusLabel1.Text = comport.Text + " порт открыт";
            }
		}

		/// <summary>
		/// Open configurator
		/// </summary>
		private void readSet_Click(object sender, EventArgs e)
		{
            if (modem_choice == 0)//Plus3
            {
                // The parse call takes no arguments, and its results are read back from the modem
                // object's properties.
                if (modemPlus3.Plus3_config_parse())
                {
                    model.Text = modemPlus3.Plus_model;
                    SN.Text = modemPlus3.Plus_SN;
                    version.Text = modemPlus3.Plus_Vers;
                    // Keeps only the text after the first dot, so "3.2.1" gives "2.1" and "3.2"
                    // gives "2", read below as 2.0; a version with no dot gives "0".
                    string[] version_parts = version.Text.Split(".", 2);
                    string minor_version_str = version_parts.Length > 1 ? version_parts[1] : "0";
                    textAPN.Text = modemPlus3.Plus_APN_APN;
                    textUS.Text = modemPlus3.Plus_APN_USR;
                    textPSW.Text = modemPlus3.Plus_APN_PSW;

                    // Version needs at least two parts, so ".0" is appended when there is no dot.
                    // For example, "3.2" gives "2", which becomes 2.0, and "3.2.1" gives "2.1".
                    Version v = new Version(minor_version_str.Contains(".") ? minor_version_str : minor_version_str + ".0");
                    Version v1 = new Version("2.2");

                    // Digital inputs are disabled when the part after the first dot is below 2.2,
                    // and enabled again for a later, newer device.
                    if (v.CompareTo(v1) < 0)
                    {
                        diinputs.Enabled = false;
                    }
                    else diinputs.Enabled = true;

                    // Index 0 to 2 of each per-port array maps to the controls numbered 1 to 3.
                    speed1.Text     =modemPlus3.Plus_port_speed[0];
                    speed2.Text     =modemPlus3.Plus_port_speed[1];
                    speed3.Text     = modemPlus3.Plus_port_speed[2];

                    databit1.Text   = modemPlus3.Plus_port_databit[0];
                    databit2.Text   = modemPlus3.Plus_port_databit[1];
                    databit3.Text   = modemPlus3.Plus_port_databit[2];

                    // Parity and flow control arrive as list indexes, while speed, data bits and
                    // stop bits are set as text.
                    parity1.SelectedIndex = modemPlus3.Plus_port_parity[0];
                    parity2.SelectedIndex = modemPlus3.Plus_port_parity[1];
                    parity3.SelectedIndex = modemPlus3.Plus_port_parity[2];

                    stopbit1.Text   = modemPlus3.Plus_port_stopbit[0];
                    stopbit2.Text   = modemPlus3.Plus_port_stopbit[1];
                    stopbit3.Text   = modemPlus3.Plus_port_stopbit[2];

                    control1.SelectedIndex = modemPlus3.Plus_port_flowctrl[0];
                    control2.SelectedIndex = modemPlus3.Plus_port_flowctrl[1];
                    control3.SelectedIndex = modemPlus3.Plus_port_flowctrl[2];

                    volt1.Text  = modemPlus3.Plus_port_volt[0];
                    //если во входномString было "0", не тот тип(а не пусто), выставляем дефолт
                    if (volt1.Text == string.Empty)
                    {
                        volt1.SelectedIndex = 0;
                    }

                    // The same empty-text fallback to the first entry is applied to each of the
                    // three voltage boxes.
                    volt2.Text  = modemPlus3.Plus_port_volt[1];
                    //если во входном String было "0", не тот тип(а не пусто), выставляем дефолт
                    if (volt2.Text == string.Empty)
                    {
                        volt2.SelectedIndex = 0;
                    }

                    volt3.Text  = modemPlus3.Plus_port_volt[2];
                    //если во входном String было "0", не тот тип(а не пусто), выставляем дефолт
                    if (volt3.Text == string.Empty)
                    {
                        volt3.SelectedIndex = 0;
                    }

                    // whlstCSD is an array of controls in the same order as the ten whitelist
                    // entries.
                    for (int i = 0; i < 10; i++)
                    {
                        whlstCSD[i].Text = modemPlus3.Plus_whitelist[i];
                    }

                    csdTime.Text = modemPlus3.Plus_csdTime;

                    textServIP.Text = modemPlus3.Plus_servIP;
                    textServMask.Text = modemPlus3.Plus_servMask;
                    // The port goes into a numeric control, so it is assigned as a value rather
                    // than as text.
                    textTCPport.Value = modemPlus3.Plus_servPort;

                    addr0.Text  = modemPlus3.Plus_servAddr[0];
                    addr1.Text  = modemPlus3.Plus_servAddr[1];
                    addr2.Text  = modemPlus3.Plus_servAddr[2];
                    addr3.Text  = modemPlus3.Plus_servAddr[3];
                    addr4.Text  = modemPlus3.Plus_servAddr[4];
                    addr5.Text  = modemPlus3.Plus_servAddr[5];
                    addr6.Text  = modemPlus3.Plus_servAddr[6];
                    addr7.Text  = modemPlus3.Plus_servAddr[7];
                    addr8.Text  = modemPlus3.Plus_servAddr[8];
                    addr9.Text  = modemPlus3.Plus_servAddr[9];

                    // An enable flag of 1 colours the address light green, and any other value
                    // colours it grey. For example, Plus_servEnbl[3] == 0 greys out addr3.
                    if (modemPlus3.Plus_servEnbl[0] == 1)
                    {
                        addr0.BackColor = Color.FromArgb(192, 255, 192);
                    }
                    else
                    {
                        addr0.BackColor = Color.LightGray;
                    }

                    if (modemPlus3.Plus_servEnbl[1] == 1)
                    {
                        addr1.BackColor = Color.FromArgb(192, 255, 192);
                    }
                    else
                    {
                        addr1.BackColor = Color.LightGray;
                    }

                    if (modemPlus3.Plus_servEnbl[2] == 1)
                    {
                        addr2.BackColor = Color.FromArgb(192, 255, 192);
                    }
                    else
                    {
                        addr2.BackColor = Color.LightGray;
                    }

                    if (modemPlus3.Plus_servEnbl[3] == 1)
                    {
                        addr3.BackColor = Color.FromArgb(192, 255, 192);
                    }
                    else
                    {
                        addr3.BackColor = Color.LightGray;
                    }

                    if (modemPlus3.Plus_servEnbl[4] == 1)
                    {
                        addr4.BackColor = Color.FromArgb(192, 255, 192);
                    }
                    else
                    {
                        addr4.BackColor = Color.LightGray;
                    }

                    if (modemPlus3.Plus_servEnbl[5] == 1)
                    {
                        addr5.BackColor = Color.FromArgb(192, 255, 192);
                    }
                    else
                    {
                        addr5.BackColor = Color.LightGray;
                    }

                    if (modemPlus3.Plus_servEnbl[6] == 1)
                    {
                        addr6.BackColor = Color.FromArgb(192, 255, 192);
                    }
                    else
                    {
                        addr6.BackColor = Color.LightGray;
                    }

                    if (modemPlus3.Plus_servEnbl[7] == 1)
                    {
                        addr7.BackColor = Color.FromArgb(192, 255, 192);
                    }
                    else
                    {
                        addr7.BackColor = Color.LightGray;
                    }

                    if (modemPlus3.Plus_servEnbl[8] == 1)
                    {
                        addr8.BackColor = Color.FromArgb(192, 255, 192);
                    }
                    else
                    {
                        addr8.BackColor = Color.LightGray;
                    }

                    if (modemPlus3.Plus_servEnbl[9] == 1)
                    {
                        addr9.BackColor = Color.FromArgb(192, 255, 192);
                    }
                    else
                    {
                        addr9.BackColor = Color.LightGray;
                    }
                }
                else
                {
                    // On a failed parse, the controls keep whatever they showed before.
                    toolStripStatusLabel1.Text = "Plus3 ошибка чтения параметров";
                    return;
                }

                toolStripStatusLabel1.Text = "Plus3 параметры успешно прочитаны";
                return;              
            }
            else if (modem_choice == 1)//LitePro
            {        
                toolStripStatusLabel1.Text = string.Empty;
				// The bar is set to 0 of 38 with step 1. This handler only shows it and later
				// hides it again.
				toolStripProgressBar1.Visible = true;
                toolStripProgressBar1.Step = 1;
                toolStripProgressBar1.Maximum = 38;
                toolStripProgressBar1.Value = 0;
                // An empty password is rejected before any port traffic, and the field is marked
                // red.
                if (LP_Pass.Text == string.Empty)
                {
                    MessageBox.Show("Поле \"Пароль\" не может быть пустым!", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LP_Pass.BackColor = Color.Red;
                }
                else
                {
                    // The password has to be stored on the modem object before the read call.
                    modemLitePro.LPPass = LP_Pass.Text;
                    if (modemLitePro.LitePro_read_params(connector.port))
                    {
                        // A successful read clears the red marker left by an earlier
                        // empty-password attempt.
                        this.LP_Pass.BackColor = Color.White;
                        LPModel.Text = modemLitePro.LPModel;
                        LPSerial.Text = modemLitePro.LPSerial;
                        LPVers.Text = modemLitePro.LPVers;
                        LP_curr_time.Text = modemLitePro.LPCurrTime;
                        wdtLP.Text = modemLitePro.LPWdt;
                        // Only the exact string "1" counts as enabled, and any other value
                        // unchecks the box.
                        if(modemLitePro.LPAPNMode == "1")
                        {
                            apnModeLP.Checked = true;
                        }
						else
						{
							apnModeLP.Checked = false;
						}
                        APN1.Text = modemLitePro.LPApn;
                        statAPNText.Text = modemLitePro.LPStaticApn;
                        // The time mode string is used directly as the drop-down index.
                        timemodeLP.SelectedIndex = Int32.Parse(modemLitePro.LPTimeMode);
                        timezoneLP.Text = modemLitePro.LPTimeZone;
                        LP_curr_port_set.Text = modemLitePro.LPCurrPortSet;
                        
                        
						
                        servLPport.Text = modemLitePro.LPServPort;
                        
                        // The two user settings go into the second column of the first two grid
                        // rows.
                        portSetList3.Rows[0].Cells[1].Value = modemLitePro.LPUserset30;
                        portSetList3.Rows[1].Cells[1].Value = modemLitePro.LPUserset31;

                        // lp_tcp_mode is a form-level field: 1 when the device reports "1",
                        // otherwise 0.
                        if (modemLitePro.LPServMode == "1")
                        {
                            lp_tcp_mode = 1;
						}
                        else
						{
							lp_tcp_mode = 0;
						}

						// Each of the 16 rules is comma-separated, and only rules with exactly
						// seven fields are shown, using fields 3 to 6. For example,
						// "a,b,c,8,17,15,s" gives start 8, end 17, period 15 and server s. A rule
						// with any other field count leaves its controls unchanged.
						for (int i = 0; i < 16; i++)
                        {
                            string[] rule = modemLitePro.LPRules[i].Split(',');
                            if (rule.Length == 7)
                            {
                                LP_rule_start[i].Text = rule[3];
                                LP_rule_end[i].Text = rule[4];
                                LP_rule_period[i].Value = decimal.Parse(rule[5]);
                                LP_rule_server[i].Text = rule[6];
                            }
                        }

                        servLP1.Text = modemLitePro.LPServer1;
                        servLP2.Text = modemLitePro.LPServer2;
                        GCServLP1.Text = modemLitePro.LPGPRSServ1;
                        GCServLP2.Text = modemLitePro.LPGPRSServ2;
                        pingLP.Text = modemLitePro.LPPing;
                        // As with the APN mode, only "1" checks the box.
                        if (modemLitePro.LPConstConn == "1")
                        {
                            constConn.Checked = true;    
                        }
						else
						{
							constConn.Checked = false;
						}

						cgiLP.Text = modemLitePro.LPCGI;
                        csdinLP.Text = modemLitePro.LPCSDIN;
                        csdprefLP.Text = modemLitePro.LPCSDPref;
                        whitesmsLP.Text = modemLitePro.LPWhiteSMS;

                        // The progress bar is reset and hidden, and the form is re-enabled on both
                        // the success and the failure path.
                        toolStripProgressBar1.Value = 0;
						toolStripProgressBar1.Visible = false;
						toolStripStatusLabel1.Text = "LitePro: Параметры успешно прочитаны";
                        Enabled = true;
                        return;
                    }
                    else
                    {
                        toolStripProgressBar1.Value = 0;
                        toolStripProgressBar1.Visible = false;
						toolStripStatusLabel1.Text = "LitePro: Ошибка чтения параметров";
						Enabled = true;
                        return;
                    }
                }

                // Reached only when the password field was empty.
                return;
            }
            else if (modem_choice == 2)//GSMMini
            {
                // A non-empty password is required. It is stored on the modem object, and any red
                // marker is cleared before reading.
                if(MiniPassw.Text != string.Empty)
                {
                    modemMini.Mini_Pass = MiniPassw.Text;
                    MiniPassw.BackColor = Color.White;

                    if (modemMini.Mini_read_params(connector.port))
                    {
                        miniModel.Text = modemMini.Mini_model;
                        miniVers.Text = modemMini.Mini_Vers;
                        miniSerial.Text = modemMini.Mini_SN;
                        miniCurrTime.Text = modemMini.Mini_Curr_time;
                        miniSgnlLev.Text = modemMini.Mini_signal;
                        miniCurrAPN.Text = modemMini.Mini_Curr_APN;
                        miniMOper.Text = modemMini.Mini_MO;
                        // Numeric fields from this device are turned into text for the controls.
                        miniWDT.Text = modemMini.Mini_WDT.ToString();
                        miniAPN.Text = modemMini.Mini_APN;

                        miniSpeed.Text = modemMini.Mini_port_speed.ToString();
                        // The data-bit value is stored as an offset from 5, so 0 shows "5" and 3
                        // shows "8".
                        miniDataBit.Text = (modemMini.Mini_port_databit + 5).ToString();
                        // The parity letters N, E and O map to indexes 0, 1 and 2. Any other value
                        // leaves the current selection as it was.
                        if (modemMini.Mini_port_parity == "N") miniParity.SelectedIndex = 0;
                        if (modemMini.Mini_port_parity == "E") miniParity.SelectedIndex = 1;
                        if (modemMini.Mini_port_parity == "O") miniParity.SelectedIndex = 2;
                        // The stop-bit value is used directly as the drop-down index.
                        miniStopBit.SelectedIndex = modemMini.Mini_port_stopbit;

                        miniServer1.Text = modemMini.Mini_Server1Addr;
                        miniServer2.Text = modemMini.Mini_Server2Addr;
                        // A flag of 1 checks the box, and any other value unchecks it.
                        miniServEn1.Checked = modemMini.Mini_Server1En == 1;
                        miniServEn2.Checked = modemMini.Mini_Server2En == 1;

                        // Each index fills one entry of the general whitelist, both server
                        // whitelists and both server rule rows.
                        for (int i = 0; i < 10; i++)
                        {
                            miniWhlst[i].Text = modemMini.Mini_whitelist[i];
                            miniServ0Whlst[i].Text = modemMini.Mini_Server1Whitelist[i];
                            miniServ1Whlst[i].Text = modemMini.Mini_Server2Whitelist[i];

                            // A rule reads "start-end" or "start-end,period". "8-17,30" gives
                            // start 8, end 17 and period 30, while "8-17" gives an empty period. A
                            // rule with no dash leaves its controls unchanged.
                            string[] rule = modemMini.Mini_Server1Rules[i].Split("-");
                            if(rule.Length > 1)
                            {
                                miniServ0Rlstart[i].Text = rule[0];
                                if(rule[1].IndexOf(",") > -1)
                                {
                                    string[] rule2 = rule[1].Split(",");
                                    miniServ0Rlend[i].Text = rule2[0];
                                    miniServ0Rlper[i].Text = rule2[1];
                                }
                                else
								{
									miniServ0Rlend[i].Text = rule[1];
                                    miniServ0Rlper[i].Text = string.Empty;
                                }
                            }

							// Server 2 rules are parsed the same way, reusing the rule variable.
							rule = modemMini.Mini_Server2Rules[i].Split("-");
							if (rule.Length > 1)
							{
								miniServ1Rlstart[i].Text = rule[0];
								if (rule[1].IndexOf(",") > -1)
								{
									string[] rule2 = rule[1].Split(",");
									miniServ1Rlend[i].Text = rule2[0];
									miniServ1Rlper[i].Text = rule2[1];
								}
								else
								{
									miniServ1Rlend[i].Text = rule[1];
                                    miniServ1Rlper[i].Text = string.Empty;
                                }
                            }
						}

                        miniCsdTimeout.Text = modemMini.Mini_csdTime.ToString();

						toolStripStatusLabel1.Text = "GSMMini: Параметры успешно прочитаны";
                    }
                    else
                    {
                        // On a failed read, the controls keep their previous values.
                        toolStripStatusLabel1.Text = "GSMMini: Ошибка чтения параметров";
                    }

                    return;
                }
                else
                {
                    // An empty password is rejected with a warning and marked red, without
                    // touching the port.
                    MessageBox.Show("Поле \"Пароль\" не может быть пустым!", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    MiniPassw.BackColor = Color.Red;
                    return;
                }
            }    
        }
	}
}
