/*
 * Event handlers for the main form's Lite Pro and Mini device pages. Double-clicking a row in one
 * of three port-setting grids copies that preset into currPortSet, and a click in any grid clears
 * the selection in the other two so only one grid shows a pick. Edit, validation and check-change
 * handlers only raise modified flags and send nothing themselves. The buttons call modemLitePro or
 * modemMini to connect to a server, restore defaults, query GPRS or upload a zip, and report the
 * outcome in the status strip. After a reset or update the serial port is closed, because the
 * status text announces a controller reboot.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DravoTro {
    public partial class Form1 : Form {
        private void portSetList2_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            this.portSetList1.ClearSelection();
            this.portSetList3.ClearSelection();
            // A negative RowIndex is the header row. Rows 5, 6, 10 and 11 are also skipped, so
            // double-clicking them leaves currPortSet unchanged.
            if(e.RowIndex < 0 || e.RowIndex == 5 || e.RowIndex == 6 || e.RowIndex == 10 || e.RowIndex == 11) return;
            // Remove(0, 3) drops the first three characters of column 0's text, so a cell reading
            // "07 value" gives "value".
            this.currPortSet.Text = this.portSetList2.Rows[e.RowIndex].Cells[0].Value.ToString().Remove(0, 3);
            // Setting Text clears Modified, so the pick is marked for the next write.
            this.currPortSet.Modified = true;
        }

        private void portSetList3_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            this.portSetList1.ClearSelection();
            this.portSetList2.ClearSelection();
            // This grid excludes only the header and row 5.
            if(e.RowIndex < 0 || e.RowIndex == 5) return;
            this.currPortSet.Text = this.portSetList3.Rows[e.RowIndex].Cells[0].Value.ToString().Remove(0, 3);
            this.currPortSet.Modified = true;
        }

        // RallatroPro methods
        private void LPClient_Click(object sender, EventArgs e) {
            // The highlighted button marks the active mode. groupBox21 is shown only in server
            // mode, and groupBox17–20 and groupBox23 only in client mode.
            this.LPClient.BackColor = SystemColors.ActiveCaption;
            this.LPServ.BackColor = SystemColors.ButtonShadow;
            this.groupBox21.Visible = false;
            this.groupBox17.Visible = true;
            this.groupBox18.Visible = true;
            this.groupBox19.Visible = true;
            this.groupBox20.Visible = true;
            this.groupBox23.Visible = true;
        }

        private void LPServ_Click(object sender, EventArgs e) {
            // This mirrors LPClient_Click with every visibility flag reversed, so exactly one of
            // the two layouts is visible.
            this.LPServ.BackColor = SystemColors.ActiveCaption;
            this.LPClient.BackColor = SystemColors.ButtonShadow;
            this.groupBox21.Visible = true;
            this.groupBox17.Visible = false;
            this.groupBox18.Visible = false;
            this.groupBox19.Visible = false;
            this.groupBox20.Visible = false;
            this.groupBox23.Visible = false;
        }

        private void connectServ1_Click(object sender, EventArgs e) {
            // "1" is SERVER1's identifier. If the modem refuses, the status text reports the
            // failure and the "connecting" message is not shown.
            if (!this.modemLitePro.LitePro_connectToServ("1")) {
                this.toolStripStatusLabel1.Text = "Невозможно подключиться к серверу.";
                return;
            }
            this.toolStripStatusLabel1.Text = "Подключение к SERVER1...";
        }

        private void connectServ2_Click(object sender, EventArgs e) {
            // "2" identifies SERVER2 to LitePro_connectToServ, in the same way "1" does for
            // SERVER1.
            if (!this.modemLitePro.LitePro_connectToServ("2")) {
                this.toolStripStatusLabel1.Text = "Невозможно подключиться к серверу.";
                return;
            }
            this.toolStripStatusLabel1.Text = "Подключение к SERVER2...";
        }

        private void LP_Restore_Click(object sender, EventArgs e) {
            // Answering No does nothing, and the status text keeps its previous value.
            if(MessageBox.Show("Вы уверены что хотите сбросить устройство к заводским настройкам?", "Сброс к настройкам по умолчанию", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                if (!this.modemLitePro.LitePro_restore_defaults()) {
                    this.toolStripStatusLabel1.Text = "Lite Pro: Ошибка при установке настроек по умолчанию.";
                    return;
                }
                this.toolStripStatusLabel1.Text = "Lite Pro: Восстановлены настройки по умолчанию. Перезагрузка контроллера через 15 секунд.";
                // The status is written before the port closes. Resetting the button caption means
                // the next press of connect reopens the port.
                this.connect.Text = "Открыть порт";
                this.connector.port.Close();
            }
        }

        private void GPRSInfo_Click(object sender, EventArgs e) {
            if(this.modemLitePro.LitePro_GPRSCheck()) {
                // LitePro_APN and LitePro_CurrIP are read only after a successful check, so the
                // fields show that query's values. On failure, the fields keep their old text.
                this.currAPNLP.Text = this.modemLitePro.LitePro_APN;
                this.currIP.Text = this.modemLitePro.LitePro_CurrIP;
            } else {
                this.toolStripStatusLabel1.Text = "Lite Pro: Ошибка при проверке текущего статуса GPRS.";
            }
        }

        private void apnModeLP_CheckedChanged(object sender, EventArgs e) {
            // The flag is set on every change, even when the box is toggled back to its original
            // state.
            this.lp_apnmode_modified = true;
        }

        private void constConn_CheckedChanged(object sender, EventArgs e) {
            this.constconn_modified = true;
        }

        private void rulesLP_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            // rule_modified keeps one flag per row of the rules grid, indexed by the edited row.
            this.rule_modified[e.RowIndex] = true;
        }

        private void portSetList3_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
            // Only the first two rows of the third grid have change flags. Edits to other rows are
            // not tracked here.
            if (e.RowIndex == 0) {
                this.userset30_modified = true;
            }
            if (e.RowIndex == 1) {
                this.userset31_modified = true;
            }
        }

        private void LPServ_MouseClick(object sender, MouseEventArgs e) {
            // The mode flags are set first, and then PerformClick raises Click, which swaps the
            // visible panels.
            this.tcpServLP_act = true;
            this.tcpClntLP_act = false;
            this.LPServ.PerformClick();
        }

        private void LPClient_MouseClick(object sender, MouseEventArgs e) {
            this.tcpClntLP_act = true;
            this.tcpServLP_act = false;
            this.LPClient.PerformClick();
        }

        // Mini methods
        private void miniConnect1_Click(object sender, EventArgs e) {
            // Mini numbers its servers from "0", so SERVER1 is "0" and SERVER2 is "1", one less
            // than the Lite Pro identifiers.
            this.modemMini.Mini_ConnectServ("0");
            this.toolStripStatusLabel1.Text = "Подключение к SERVER1...";
        }

        private void miniConnect2_Click(object sender, EventArgs e) {
            this.modemMini.Mini_ConnectServ("1");
            this.toolStripStatusLabel1.Text = "Подключение к SERVER2...";
        }

        private void miniRestoreDef_Click(object sender, EventArgs e) {
            if (MessageBox.Show("Вы уверены что хотите сбросить устройство к заводским настройкам?", "Сброс к настройкам по умолчанию", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                // The password is checked only after the user confirms, and an empty one stops
                // before the device is contacted.
                if (this.MiniPassw.Text == string.Empty) {
                    MessageBox.Show("Поле \"Пароль\" не может быть пустым!", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The password is stored on modemMini before Mini_RestoreDef is called.
                this.modemMini.Mini_Pass = this.MiniPassw.Text;

                if (this.modemMini.Mini_RestoreDef()) {
                    this.toolStripStatusLabel1.Text = "Mini: Восстановлены настройки по умолчанию. Перезагрузка контроллера...";
                    this.connector.port.Close();
                    this.connect.Text = "Открыть порт";
                } else {
                    this.toolStripStatusLabel1.Text = "Mini: Ошибка при установке настроек по умолчанию.";
                }
            } else {
                // Declining clears the status strip.
                this.toolStripStatusLabel1.Text = "";
                return;
            }
        }

        private void miniUpdate_Click(object sender, EventArgs e) {
            string fileName;
            // The zip filter comes first, so it is the dialog's default.
            this.openFileDialog.Filter = "Zip files (*.zip)|*.zip|All files (*.*)|*.*;";

            // The password is checked before the file dialog opens, so an empty field never
            // reaches the file picker.
            if (this.MiniPassw.Text == string.Empty) {
                MessageBox.Show("Поле \"Пароль\" не может быть пустым!", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.modemMini.Mini_Pass = this.MiniPassw.Text;

            if (this.openFileDialog.ShowDialog() == DialogResult.OK) {
                fileName = this.openFileDialog.FileName;
                // The status shows only the "Mini: " prefix while Mini_Update runs.
                this.toolStripStatusLabel1.Text = "Mini: ";

                if (this.modemMini.Mini_Update(fileName)) {
                    this.toolStripStatusLabel1.Text = "Mini: Успешное завершение обновления. Перезагрузка контроллера...";
                    // The port closes on both success and failure, so the user must reopen it
                    // after any update attempt.
                    this.connector.port.Close();
                    this.connect.Text = "Открыть порт";
                } else {
                    this.toolStripStatusLabel1.Text = "Mini: Ошибка при обновлении устройства.";
                    this.connector.port.Close();
                    this.connect.Text = "Открыть порт";
                }
            } else {
                // Cancelling the dialog leaves the status at its previous text and the port open.
                return;
            }
        }

        private void portSetList1_CellClick(object sender, DataGridViewCellEventArgs e) {
            // Together with the other two CellClick handlers, this keeps a highlighted row in at
            // most one of the three grids.
            this.portSetList2.ClearSelection();
            this.portSetList3.ClearSelection();
        }

        private void portSetList2_CellClick(object sender, DataGridViewCellEventArgs e) {
            this.portSetList1.ClearSelection();
            this.portSetList3.ClearSelection();
        }

        private void portSetList3_CellClick(object sender, DataGridViewCellEventArgs e) {
            this.portSetList1.ClearSelection();
            this.portSetList2.ClearSelection();
        }

        private void wdtLP_Validated(object sender, EventArgs e) {
            // Validated fires only after focus leaves the control and validation passes, so the
            // flag marks values that passed validation.
            this.wdtLP_Modified = true;
        }

        private void servLPport_Validated(object sender, EventArgs e) {
            this.servLPport_Modified = true;
        }

        private void pingLP_Validated(object sender, EventArgs e) {
            this.pingLP_Modified = true;
        }

        private void cgiLP_Validated(object sender, EventArgs e) {
            this.cgiLP_Modified = true;
        }

        private void timezoneLP_Validated(object sender, EventArgs e) {
            this.tzLP_Modified = true;
        }

        private void timemodeLP_SelectedIndexChanged(object sender, EventArgs e) {
            // SelectedIndexChanged also fires on programmatic index changes, so filling the box
            // from code sets this flag too.
            this.tmLP_Modified = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // components is disposed only on an explicit Dispose call (disposing true), not during
            // finalization, and only if it exists.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
