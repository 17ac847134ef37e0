/*
 * Form1's handlers turn the form's settings into device writes for three modem types, picked by
 * modem_choice: 0 copies the fields into modemPlus3 and writes them in one call, 1 sends each
 * LitePro parameter separately and lists those that fail, and 2 fills modemMini and writes it in
 * one call. Plus3 digital inputs and Plus3 servers each share one edit panel, and di_redacted and
 * serv_redacted record which slot that panel shows. The slot buttons set those fields before a
 * save or write uses them. After a successful main write or default restore, connector.port is
 * closed and the connect button's caption is reset. Other handlers write a default config file,
 * save one server slot and pick a LitePro port set from a grid.
 */
using System;
using System.Windows.Forms;

namespace DravoTro
{
    // Partial class implementation for Form1 - contains event handlers and control code
    public partial class Form1 : Form
    {
        #region Main setup
        // Write setup click event
        private void writeSet_Click(object sender, EventArgs e)
        {
            // modem_choice selects the branch: 0 fills modemPlus3, 1 sends LitePro parameters one
            // by one, and 2 fills modemMini; any other value does nothing. The Plus3 branch copies
            // every field into modemPlus3 first and sends them all in the single
            // Plus_writeCurrConf call at the end.
            if (modem_choice == 0) // RALLATRO Plus 3
            {
                modemPlus3.Plus_APN_APN = textAPN.Text;
                modemPlus3.Plus_APN_USR = textUS.Text;
                modemPlus3.Plus_APN_PSW = textPSW.Text;

                // Index 0 to 2 of each port array pairs with the controls suffixed 1 to 3. Speed,
                // data bits, stop bits and voltage are kept as the controls' text, with no parsing
                // or range check here.
                modemPlus3.Plus_port_speed[0] = speed1.Text;
                modemPlus3.Plus_port_speed[1] = speed2.Text;
                modemPlus3.Plus_port_speed[2] = speed3.Text;

                modemPlus3.Plus_port_databit[0] = databit1.Text;
                modemPlus3.Plus_port_databit[1] = databit2.Text;
                modemPlus3.Plus_port_databit[2] = databit3.Text;

                modemPlus3.Plus_port_stopbit[0] = stopbit1.Text;
                modemPlus3.Plus_port_stopbit[1] = stopbit2.Text;
                modemPlus3.Plus_port_stopbit[2] = stopbit3.Text;

                modemPlus3.Plus_port_volt[0] = volt1.Text;
                modemPlus3.Plus_port_volt[1] = volt2.Text;
                modemPlus3.Plus_port_volt[2] = volt3.Text;

                // Parity and flow control are stored as the combo boxes' SelectedIndex, so the
                // order of items in those lists is what gets stored; a box with nothing selected
                // gives -1.
                modemPlus3.Plus_port_parity[0] = parity1.SelectedIndex;
                modemPlus3.Plus_port_parity[1] = parity2.SelectedIndex;
                modemPlus3.Plus_port_parity[2] = parity3.SelectedIndex;

                modemPlus3.Plus_port_flowctrl[0] = control1.SelectedIndex;
                modemPlus3.Plus_port_flowctrl[1] = control2.SelectedIndex;
                modemPlus3.Plus_port_flowctrl[2] = control3.SelectedIndex;

                // Server IP and mask are stored exactly as typed, with no format check in this
                // handler.
                modemPlus3.Plus_servIP = textServIP.Text;
                modemPlus3.Plus_servMask = textServMask.Text;
                // The port is taken from the number box's value, as the read puts it there.
                modemPlus3.Plus_servPort = (int)textTCPport.Value;

                modemPlus3.Plus_csdTime = csdTime.Text;
                
                // A whitelist number is kept only when its mask is full (MaskFull needs every
                // position, optional ones too), and then gets "+7" in front; a partly typed number
                // empties the slot.
                for (int i = 0; i < 10; i++)
                {
                    if (whlstCSD[i].MaskFull == true)
                        modemPlus3.Plus_whitelist[i] = "+7" + whlstCSD[i].Text;
                    else
                        modemPlus3.Plus_whitelist[i] = String.Empty;
                }

                // di_redacted is 1 or 2 while an input is in the shared panel and 0 or less when
                // none has been opened. The input buttons store the panel only when switching
                // away, so the input still on screen is stored here, into slot di_redacted - 1, or
                // its edits would not reach Plus_writeCurrConf.
                if (di_redacted > 0) // change brains for input
                {
                    modemPlus3.Plus_DIMode[di_redacted - 1] = diMode.SelectedIndex;
                    modemPlus3.Plus_DIChatter[di_redacted - 1] = diFltr.Text;
                    modemPlus3.Plus_DISMS[di_redacted - 1] = diText.Text;
                    modemPlus3.Plus_DIIP[di_redacted - 1] = diServer.Text;
                    for (int i = 0; i < 10; i++)
                    {
                        if (diWhlst[i].MaskFull == true)
                            modemPlus3.Plus_DIWhitelist[di_redacted - 1, i] = "+7" + diWhlst[i].Text;
                        else
                            modemPlus3.Plus_DIWhitelist[di_redacted - 1, i] = String.Empty;
                    }
                }
                // On success the port is closed and the connect button's caption set back to its
                // open-port text; on failure the port stays open so the write can be repeated.
                if (modemPlus3.Plus_writeCurrConf())
                {
                    toolStripStatusLabel1.Text = "Plus3 параметры записаны успешно. Необходимо перезагрузить контроллер";
                    connect.Text = "Открыть порт";
                    connector.port.Close();
                }
                else
                    toolStripStatusLabel1.Text = "Plus3 ошибка записи параметров. Повторите попытку записи.";
            }

            // LitePro modem write setup
            else if ( modem_choice == 1)
            {
                // receive2line is passed by ref to every LitePro call and reused between them.
                // resultString collects the name of each parameter whose call returned false, one
                // per line, and stays empty when all succeed.
                string[] receive2line = Array.Empty<string>();
                String resultString = String.Empty;
                toolStripStatusLabel1.Text = String.Empty;
                // The progress bar is shown with a maximum of 35 and a step of 1 while the LitePro
                // writes run, then reset to 0 and hidden after them.
                toolStripProgressBar1.Visible = true; // Enable status bar
                toolStripProgressBar1.Step = 1;
                toolStripProgressBar1.Maximum = 35;
                // An empty password stops the write before anything is sent: a warning box appears
                // and the field turns red. The field goes back to white only once a later attempt
                // gets past this check.
                if (LP_Pass.Text.Equals(String.Empty))
                {
                    MessageBox.Show("Поле \"Пароль\" не может быть пустым!", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LP_Pass.BackColor = System.Drawing.Color.Red;
                    return;
                }
                LP_Pass.BackColor = System.Drawing.Color.White;
                // Each call passes a parameter name, its value as text and a flag. The flag is
                // either the text box's own Modified property or a separate bool field such as
                // wdtLP_Modified.
                if (!modemLitePro.LitePro_write_single("WDT", wdtLP.Text, ref receive2line, wdtLP_Modified)) resultString += "WDT\r\n";
                if (!modemLitePro.LitePro_write_single("APN1", APN1.Text, ref receive2line, APN1.Modified)) resultString += "APN1\r\n";
                if (!modemLitePro.LitePro_write_single("STATICAPN", statAPNText.Text, ref receive2line, statAPNText.Modified)) resultString += "STATICAPN\r\n";
                // Convert.ToInt16 on a checkbox state turns checked into "1" and unchecked into
                // "0".
                if (!modemLitePro.LitePro_write_single("APNMODE1", Convert.ToInt16(apnModeLP.Checked).ToString(), ref receive2line, lp_apnmode_modified)) resultString += "APNMODE1\r\n";
                // TIMEMODE sends the list position as a number, so the third entry sends "2" and
                // no selection sends "-1".
                if (!modemLitePro.LitePro_write_single("TIMEMODE", timemodeLP.SelectedIndex.ToString(), ref receive2line, tmLP_Modified)) resultString += "TIMEMODE\r\n";
                if (!modemLitePro.LitePro_write_single("TIMEZONE", timezoneLP.Text, ref receive2line, tzLP_Modified)) resultString += "TIMEZONE\r\n";
                // LitePro_change_port_set wraps the set number in the AT@PORT=1 command itself.
                if (!modemLitePro.LitePro_change_port_set(currPortSet.Text, ref receive2line, currPortSet.Modified)) resultString += "PORT\r\n";
                if (!modemLitePro.LitePro_write_single("SERVER1", servLP1.Text, ref receive2line, servLP1.Modified)) resultString += "SERVER1\r\n";
                if (!modemLitePro.LitePro_write_single("SERVER2", servLP2.Text, ref receive2line, servLP2.Modified)) resultString += "SERVER2\r\n";
                if (!modemLitePro.LitePro_write_single("GPRSCALLSERVER1", GCServLP1.Text, ref receive2line, GCServLP1.Modified)) resultString += "GPRSCALLSERVER1\r\n";
                if (!modemLitePro.LitePro_write_single("GPRSCALLSERVER2", GCServLP2.Text, ref receive2line, GCServLP2.Modified)) resultString += "GPRSCALLSERVER2\r\n";
                if (!modemLitePro.LitePro_write_single("PING", pingLP.Text, ref receive2line, pingLP_Modified)) resultString += "PING\r\n";
                if (!modemLitePro.LitePro_write_single("SERVPORT", servLPport.Text, ref receive2line, servLPport_Modified)) resultString += "SERVPORT\r\n";
                if (!modemLitePro.LitePro_write_single("CGI", cgiLP.Text, ref receive2line, cgiLP_Modified)) resultString += "CGI\r\n";
                if (!modemLitePro.LitePro_write_single("CSDIN", csdinLP.Text, ref receive2line, csdinLP.Modified)) resultString += "CSDIN\r\n";
                if (!modemLitePro.LitePro_write_single("CSDPREFIX", csdprefLP.Text, ref receive2line, csdprefLP.Modified)) resultString += "CSDPREFIX\r\n";
                if (!modemLitePro.LitePro_write_single("WHITESMS", whitesmsLP.Text, ref receive2line, whitesmsLP.Modified)) resultString += "WHITESMS\r\n";
                // USERSET30 and USERSET31 take column 1 of rows 0 and 1 of portSetList3 and add
                // USER0, or USER1, in front, so a cell holding X sends "USER0,X". A null cell
                // makes ToString throw, which ends the handler before any later parameter is sent.
                if (!modemLitePro.LitePro_write_single("USERSET30", "USER0," + portSetList3.Rows[0].Cells[1].Value.ToString(), ref receive2line, userset30_modified)) resultString += "USERSET30\r\n";
                if (!modemLitePro.LitePro_write_single("USERSET31", "USER1," + portSetList3.Rows[1].Cells[1].Value.ToString(), ref receive2line, userset31_modified)) resultString += "USERSET31\r\n";
                if (!modemLitePro.LitePro_write_single("CONSTCONN", Convert.ToInt16(constConn.Checked).ToString(), ref receive2line, constconn_modified)) resultString += "CONSTCONN\r\n";

                // There are 16 rule slots named RULE1..RULE16, from index i + 1. A rule is sent
                // only when start and end are complete times and the server is filled. Otherwise
                // an empty value goes to that slot, which clears it.
                for (int i = 0; i < 16; i++)
                {
                    if (LP_rule_start[i].MaskCompleted == true
                        && LP_rule_end[i].MaskCompleted == true
                        && LP_rule_server[i].Text != String.Empty)
                    {
                        // The rule value joins the fixed prefix "2,*,*," with start, end, period
                        // and server, separated by commas. For example, start 08:00, end 18:00,
                        // period 30 and server S give "2,*,*,08:00,18:00,30,S".
                        string str2write = "2,*,*,"
                            + LP_rule_start[i].Text
                            + "," + LP_rule_end[i].Text + ","
                            + LP_rule_period[i].Value + ","
                            + LP_rule_server[i].Text;
                        if (!modemLitePro.LitePro_write_single("RULE" + (i + 1), str2write, ref receive2line, rule_modified[i])) resultString += "RULE" + (i + 1) + "\r\n";
                    }
                    else
                    {
                        // A cleared slot goes through the same call with the same rule_modified
                        // flag, so a failed clear is reported under its RULE name like a failed
                        // rule.
                        if (!modemLitePro.LitePro_write_single("RULE" + (i + 1), String.Empty, ref receive2line, rule_modified[i])) resultString += "RULE" + (i + 1) + "\r\n";
                    }
                }
                // A new password is sent only when LP_NewPass has text, and the flag is forced to
                // true. The same text goes to MPWD and UPWD, but only an MPWD failure is added to
                // resultString.
                if (LP_NewPass.Text != String.Empty)
                {
                    if (!modemLitePro.LitePro_write_single("MPWD", LP_NewPass.Text, ref receive2line, true)) resultString += "MPWD\r\n";
                    modemLitePro.LitePro_write_single("UPWD", LP_NewPass.Text, ref receive2line, true);
                }

                // The TCP client and server mode calls run after all parameters, client first,
                // when their flags are set. Their results are not checked.
                if(tcpClntLP_act == true) modemLitePro.LitePro_toTCPClnt();
                if(tcpServLP_act == true) modemLitePro.LitePro_toTCPServ();

                // This chain clears every flag passed to the calls above, plus both mode flags,
                // whether or not some writes failed. A parameter added above needs its flag added
                // here too, or the flag stays set after the write.
                lp_apnmode_modified = constconn_modified = currPortSet.Modified = 
                    wdtLP_Modified = APN1.Modified = statAPNText.Modified = 
                    servLPport_Modified = servLP1.Modified = servLP2.Modified =  
                    GCServLP1.Modified = GCServLP2.Modified = pingLP_Modified = cgiLP_Modified = 
                    csdinLP.Modified = csdprefLP.Modified = whitesmsLP.Modified = userset30_modified = 
                    userset31_modified = tzLP_Modified = tmLP_Modified = tcpClntLP_act = tcpServLP_act = false;
                // rule_modified has one flag per rule slot, matching the 16 slots of the rule
                // loop.
                for (int i = 0; i < 16; i++)
                {
                    rule_modified[i] = false;
                }
                toolStripProgressBar1.Value = 0; // reset status bar
                toolStripProgressBar1.Visible = false; // Close status bar
                // Success requires resultString to be empty, and then the port is closed as in the
                // Plus3 branch. Otherwise a message box lists the failed parameter names and the
                // port stays open.
                if (resultString == String.Empty)
                {
                    toolStripStatusLabel1.Text = "LitePro: Параметры успешно записаны"; // Successful write
                    connect.Text = "Открыть порт";
                    connector.port.Close();
                }
                else MessageBox.Show("Ошибка при записи параметров: " + resultString, "Ошибка записи");
            }
            else if (modem_choice == 2)
            {
                // The Mini branch refuses an empty password with the same warning and red field as
                // LitePro. Its values then go into modemMini properties and are sent together by
                // Mini_write_params.
                if (MiniPassw.Text == String.Empty)
                {
                    MessageBox.Show("Поле \"Пароль\" не может быть пустым!", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    MiniPassw.BackColor = System.Drawing.Color.Red;
                    return;
                }
                modemMini.Mini_Pass = MiniPassw.Text;

                MiniPassw.BackColor = System.Drawing.Color.White;
                // Mini_NewPass is set only when the new-password field has text. An empty field
                // leaves whatever value modemMini already holds.
                if (MiniNewPassw.Text != String.Empty) modemMini.Mini_NewPass = MiniNewPassw.Text;
                // int.Parse throws on empty or non-numeric text in the WDT, speed, data-bit,
                // stop-bit or CSD timeout fields, which ends the handler before Mini_write_params
                // runs.
                modemMini.Mini_WDT = int.Parse(miniWDT.Text);
                modemMini.Mini_APN = miniAPN.Text;
                modemMini.Mini_port_speed = int.Parse(miniSpeed.Text);
                // Data bits and stop bits are stored as offsets. For example, 8 data bits become 3
                // (8 - 5), 1 stop bit becomes 0 and 2 stop bits become 1.
                modemMini.Mini_port_databit = int.Parse(miniDataBit.Text) - 5;
                // Parity indexes 0, 1 and 2 map to "N", "E" and "O". Any other index, including
                // -1, leaves Mini_port_parity as it was.
                if (miniParity.SelectedIndex == 0) modemMini.Mini_port_parity = "N";
                if (miniParity.SelectedIndex == 1) modemMini.Mini_port_parity = "E";
                if (miniParity.SelectedIndex == 2) modemMini.Mini_port_parity = "O";
                modemMini.Mini_port_stopbit = int.Parse(miniStopBit.Text) - 1;
                modemMini.Mini_Server1Addr = miniServer1.Text;
                modemMini.Mini_Server2Addr = miniServer2.Text;
                // Convert.ToInt32 gives 1 for a ticked server box and 0 otherwise.
                modemMini.Mini_Server1En = Convert.ToInt32(miniServEn1.Checked);
                modemMini.Mini_Server2En = Convert.ToInt32(miniServEn2.Checked);
                // One pass fills slot i of five lists: the device, server 1 and server 2
                // whitelists, each getting "+7" only for a full mask, and the rules of both
                // servers.
                for (int i = 0; i < 10; i++)
                {
                    if (miniWhlst[i].MaskFull == true)
                        modemMini.Mini_whitelist[i] = "+7" + miniWhlst[i].Text;
                    else
                        modemMini.Mini_whitelist[i] = String.Empty;

                    if (miniServ0Whlst[i].MaskFull == true)
                        modemMini.Mini_Server1Whitelist[i] = "+7" + miniServ0Whlst[i].Text;
                    else
                        modemMini.Mini_Server1Whitelist[i] = String.Empty;

                    if (miniServ1Whlst[i].MaskFull == true)
                        modemMini.Mini_Server2Whitelist[i] = "+7" + miniServ1Whlst[i].Text;
                    else
                        modemMini.Mini_Server2Whitelist[i] = String.Empty;

                    // A rule needs both start and end masks completed (required positions only).
                    // It is stored as "start-end", or as "start-end,period" when a period is
                    // typed, so 08:00, 18:00 and 30 give "08:00-18:00,30"; an incomplete mask
                    // empties the slot.
                    if (miniServ0Rlstart[i].MaskCompleted == true && miniServ0Rlend[i].MaskCompleted == true)
                    {
                        if (miniServ0Rlper[i].Text != String.Empty)
                            modemMini.Mini_Server1Rules[i] = miniServ0Rlstart[i].Text + "-" + miniServ0Rlend[i].Text + "," + miniServ0Rlper[i].Text;
                        else
                            modemMini.Mini_Server1Rules[i] = miniServ0Rlstart[i].Text + "-" + miniServ0Rlend[i].Text;
                    }
                    else
                        modemMini.Mini_Server1Rules[i] = String.Empty;

                    if (miniServ1Rlstart[i].MaskCompleted == true && miniServ1Rlend[i].MaskCompleted == true)
                    {
                        if (miniServ1Rlper[i].Text != String.Empty)
                            modemMini.Mini_Server2Rules[i] = miniServ1Rlstart[i].Text + "-" + miniServ1Rlend[i].Text + "," + miniServ1Rlper[i].Text;
                        else
                            modemMini.Mini_Server2Rules[i] = miniServ1Rlstart[i].Text + "-" + miniServ1Rlend[i].Text;
                    }
                    else
                        modemMini.Mini_Server2Rules[i] = String.Empty;
                }
                modemMini.Mini_csdTime = int.Parse(miniCsdTimeout.Text);
                if (modemMini.Mini_write_params())
                {
                    toolStripStatusLabel1.Text = "Mini: Параметры успешно записаны. Необходимо перезагрузить контроллер.";
                    connector.port.Close();
                    connect.Text = "Открыть порт";
                }
                else
                    toolStripStatusLabel1.Text = "Mini: Ошибка при записи параметров. Повторите попытку записи.";
            }
        }

        /// <summary>
        /// Writes default configuration of the RALLATRO device
        /// </summary>
        private void writeConf_Click(object sender, EventArgs e)
        {
            // The filter string alternates labels and patterns separated by '|', giving a JSON
            // entry and an all-files entry. RestoreDirectory puts the current directory back after
            // the dialog closes.
            openFileDialog.Filter = "Json files (*.json)|*.json|All files (*.*)|*.*;";
            openFileDialog.RestoreDirectory = true;

            // Cancelling the dialog does nothing. Otherwise the chosen path goes to
            // Plus3_writeDefConf, and its bool result picks the status text; the port is not
            // closed here.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string path = openFileDialog.FileName;

                bool res = modemPlus3.Plus3_writeDefConf(path);

                if (res) toolStripStatusLabel1.Text = "Plus 3 файл с заводскими настройками записан успешно.";
                else toolStripStatusLabel1.Text = "Plus 3 ошибка записи файла с заводскими настройками";
            }
        }

        /// <summary>
        /// Shows input 1 in the shared panel. If input 2 was on screen, the panel is first stored
        /// into slot 1, with whitelist numbers getting "+7" only when full; then slot 0 is loaded
        /// and di_redacted becomes 1. Clicking while input 1 is already shown reloads its stored
        /// values over any unsaved edits.
        /// </summary>
        private void di1btn_Click(object sender, EventArgs e)
        {
            if (di_redacted == 2)
            {
                modemPlus3.Plus_DIMode[1] = diMode.SelectedIndex;
                modemPlus3.Plus_DIChatter[1] = diFltr.Text;
                modemPlus3.Plus_DISMS[1] = diText.Text;
                modemPlus3.Plus_DIIP[1] = diServer.Text;
                for (int i = 0; i < 10; i++)
                {
                    if (diWhlst[i].MaskFull == true)
                        modemPlus3.Plus_DIWhitelist[1, i] = "+7" + diWhlst[i].Text;
                    else
                        modemPlus3.Plus_DIWhitelist[1, i] = String.Empty;
                }
            }
            groupBox14.Text = "Настройки входа 1";
            // Setting SelectedIndex to a stored value outside the list's range, other than -1,
            // throws ArgumentOutOfRangeException.
            diMode.SelectedIndex = modemPlus3.Plus_DIMode[0];
            diFltr.Text = modemPlus3.Plus_DIChatter[0];
            diText.Text = modemPlus3.Plus_DISMS[0];
            diServer.Text = modemPlus3.Plus_DIIP[0];
            // Loads input 1's stored whitelist into the panel.
            for (int i = 0; i < 10; i++)
            {
                diWhlst[i].Text = modemPlus3.Plus_DIWhitelist[0, i];
            }
            di_redacted = 1;
        }

        /// <summary>
        /// Mirrors di1btn_Click with the slots swapped: if input 1 was shown, the panel is stored
        /// into slot 0, then slot 1 is loaded and di_redacted becomes 2.
        /// </summary>
        private void di2btn_Click(object sender, EventArgs e)
        {
            if (di_redacted == 1)
            {
                modemPlus3.Plus_DIMode[0] = diMode.SelectedIndex;
                modemPlus3.Plus_DIChatter[0] = diFltr.Text;
                modemPlus3.Plus_DISMS[0] = diText.Text;
                modemPlus3.Plus_DIIP[0] = diServer.Text;
                for (int i = 0; i < 10; i++)
                {
                    if (diWhlst[i].MaskFull == true)
                        modemPlus3.Plus_DIWhitelist[0, i] = "+7" + diWhlst[i].Text;
                    else
                        modemPlus3.Plus_DIWhitelist[0, i] = String.Empty;
                }
            }
            groupBox14.Text = "Настройки входа 2";
            diMode.SelectedIndex = modemPlus3.Plus_DIMode[1];
            diFltr.Text = modemPlus3.Plus_DIChatter[1];
            diText.Text = modemPlus3.Plus_DISMS[1];
            diServer.Text = modemPlus3.Plus_DIIP[1];
            // Loads input 2's stored whitelist into the panel, as in the loop above.
            for (int i = 0; i < 10; i++)
            {
                diWhlst[i].Text = modemPlus3.Plus_DIWhitelist[1, i];
            }
            di_redacted = 2;
        }
        #endregion
        #region Advanced setup
        /// <summary>
        /// Restore Plus3 default configs
        /// </summary>
        private void restoredef_Click(object sender, EventArgs e)
        {
            // Button1, the Yes button, is the default. Only Yes calls Plus3_restore_defaults; on
            // success the port is closed and the caption reset, and on failure the port stays
            // open.
            DialogResult result = MessageBox.Show("Вы уверены что хотите сбросить устройство к заводским настройкам?",
                "Сброс к настройкам по умолчанию", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                bool res = modemPlus3.Plus3_restore_defaults();
                if (!res) toolStripStatusLabel1.Text = "Plus 3 Ошибка при попытке установить параметры по умолчанию";
                else
                {
                    toolStripStatusLabel1.Text = "Plus 3 Восстановлены параметры по умолчанию. Необходимо перезагрузить контроллер";
                    connector.port.Close();
                    connect.Text = "Открыть порт";
                }
            }
        }
        /// <summary>
        /// Read server parameters from active config to GUI
        /// </summary>
        /// <param name="server">Index of the server to read params from</param>
        private void read_serv_param(int server)
        {
            // Fills the shared server panel from slot server of modemPlus3's arrays. Any
            // exception, such as an index outside the arrays or a null rule string, is caught and
            // ignored, so the panel can be left partly updated.
            try
            {
                // Only a stored value of exactly 1 ticks the box; any other number unticks it.
                if (modemPlus3.Plus_servEnbl[server] == 1)
                    servEnable.Checked = true;
                else
                    servEnable.Checked = false;

                textServer.Text = modemPlus3.Plus_servAddr[server];
                // A COM port value of 0, 1 or 2 selects that entry, and anything else clears the
                // selection with -1.
                if (modemPlus3.Plus_servCOMPort[server] > -1 && modemPlus3.Plus_servCOMPort[server] < 3)
                    comDef.SelectedIndex = modemPlus3.Plus_servCOMPort[server];
                else
                    comDef.SelectedIndex = -1;

                for (int i = 0; i < 10; i++)
                {
                    servWhlst[i].Text = modemPlus3.Plus_servWhitelist[server, i];
                }
                for (int i = 0; i < 10; i++)
                {
                    string[] tmpR;
                    // Stored rules have the form "start-end" or "start-end,period", as
                    // servSave_Click builds them. For example, "08:00-18:00,30" splits on '-' into
                    // "08:00" and "18:00,30", and the second piece splits on ',' into end "18:00"
                    // and period "30"; a string with no '-', such as an empty slot, clears all
                    // three fields.
                    tmpR = modemPlus3.Plus_servRules[server, i].Split('-');
                    if (tmpR.Length > 1)
                    {
                        servRuleStart[i].Text = tmpR[0];
                        if (tmpR[1].IndexOf(",") > -1)
                        {
                            string[] tmpR1 = tmpR[1].Split(',');
                            servRuleEnd[i].Text = tmpR1[0];
                            servRulePer[i].Text = tmpR1[1];
                        }
                        else
                        {
                            servRuleEnd[i].Text = tmpR[1];
                            servRulePer[i].Text = String.Empty;
                        }
                    }
                    else
                    {
                        servRuleStart[i].Text = String.Empty;
                        servRuleEnd[i].Text = String.Empty;
                        servRulePer[i].Text = String.Empty;
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Each of the ten server buttons sets the caption and serv_redacted before loading, so a
        /// later save goes to the server on screen. Unlike the input buttons, switching servers
        /// does not store the panel first, so unsaved edits are replaced by the stored values.
        /// </summary>
        private void serv0_Click(object sender, EventArgs e)
        {
            label27.Text = "Сервер 0";
            serv_redacted = 0;
            read_serv_param(0);
        }

        private void serv1_Click(object sender, EventArgs e)
        {
            label27.Text = "Сервер 1";
            serv_redacted = 1;
            read_serv_param(1);
        }

        private void serv2_Click(object sender, EventArgs e)
        {
            label27.Text = "Сервер 2";
            serv_redacted = 2;
            read_serv_param(2);
        }

        private void serv3_Click(object sender, EventArgs e)
        {
            label27.Text = "Сервер 3";
            serv_redacted = 3;
            read_serv_param(3);
        }

        private void serv4_Click(object sender, EventArgs e)
        {
            label27.Text = "Сервер 4";
            serv_redacted = 4;
            read_serv_param(4);
        }

        private void serv5_Click(object sender, EventArgs e)
        {
            label27.Text = "Сервер 5";
            serv_redacted = 5;
            read_serv_param(5);
        }

        private void serv6_Click(object sender, EventArgs e)
        {
            label27.Text = "Сервер 6";
            serv_redacted = 6;
            read_serv_param(6);
        }

        private void serv7_Click(object sender, EventArgs e)
        {
            label27.Text = "Сервер 7";
            serv_redacted = 7;
            read_serv_param(7);
        }

        private void serv8_Click(object sender, EventArgs e)
        {
            label27.Text = "Сервер 8";
            serv_redacted = 8;
            read_serv_param(8);
        }

        private void serv9_Click(object sender, EventArgs e)
        {
            label27.Text = "Сервер 9";
            serv_redacted = 9;
            read_serv_param(9);
        }

        /// <summary>
        /// Stores the panel into server slot serv_redacted and then calls
        /// Plus3_save_server_to_config for that slot. A value outside 0 to 9 stores nothing and
        /// only sets the error status.
        /// </summary>
        private void servSave_Click(object sender, EventArgs e)
        {
            if (serv_redacted > -1 && serv_redacted < 10)
            {
                if (servEnable.Checked == true)
                    modemPlus3.Plus_servEnbl[serv_redacted] = 1;
                else
                    modemPlus3.Plus_servEnbl[serv_redacted] = 0;

                modemPlus3.Plus_servAddr[serv_redacted] = textServer.Text;
                // The selection is stored as it is, so read_serv_param shows it back as the index.
                if (comDef.SelectedIndex > 0)
                    modemPlus3.Plus_servCOMPort[serv_redacted] = comDef.SelectedIndex;
                else
                    modemPlus3.Plus_servCOMPort[serv_redacted] = 0;

                for (int i = 0; i < 10; i++)
                {
                    if (servWhlst[i].MaskFull == true)
                        modemPlus3.Plus_servWhitelist[serv_redacted, i] = "+7" + servWhlst[i].Text;
                    else
                        modemPlus3.Plus_servWhitelist[serv_redacted, i] = String.Empty;
                }

                for (int i = 0; i < 10; i++)
                {
                    // Rules are built in the format read_serv_param splits back. An incomplete
                    // start or end mask empties the slot even when the period field has text.
                    if (servRuleStart[i].MaskCompleted == true && servRuleEnd[i].MaskCompleted == true)
                    {
                        if (servRulePer[i].Text != String.Empty)
                            modemPlus3.Plus_servRules[serv_redacted, i] = servRuleStart[i].Text + "-" + servRuleEnd[i].Text + "," + servRulePer[i].Text;
                        else
                            modemPlus3.Plus_servRules[serv_redacted, i] = servRuleStart[i].Text + "-" + servRuleEnd[i].Text;
                    }
                    else
                        modemPlus3.Plus_servRules[serv_redacted, i] = String.Empty;
                }

                // A successful save leaves the status text unchanged; only a failure writes a
                // message.
                if (!modemPlus3.Plus3_save_server_to_config(serv_redacted)) toolStripStatusLabel1.Text = "Plus3 Ошибка при сохранении параметров сервера.";
            }
            else toolStripStatusLabel1.Text = "Plus3 Ошибка при сохранении параметров сервера.";
        }
        #endregion
        #region Litepro
        #region Connection profiles
        // Litepro:
        private void portSetList1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clearing the selections of the other two grids leaves only portSetList1 with a
            // selected row.
            portSetList2.ClearSelection();
            portSetList3.ClearSelection();
            // Row 1 (unused) and the header row are ignored on double-click. For the other rows,
            // the first three characters of the cell are dropped before the text goes into
            // currPortSet. A null cell value throws.
            if (e.RowIndex < 0 || e.RowIndex == 1) return;
            // Remove(0, 3) throws when the cell text has fewer than three characters.
            currPortSet.Text = portSetList1.Rows[e.RowIndex].Cells[0].Value.ToString().Remove(0, 3);
            // Setting Text clears Modified, so the pick is marked for the next write.
            currPortSet.Modified = true;
        }
        #endregion
        #endregion
    }
}
