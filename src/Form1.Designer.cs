namespace DravoTro
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        private Button plus3, lite_Pro, gsm_Mini, comrefr, connect, readSet, writeSet, writeConf, device, ports,
            servers, whitelists, diinputs, restoredef, tcpClient, tcpServer, serv0, serv1, serv2, serv3, serv4,
            serv5, serv6, serv7, serv8, serv9, servSave, di1btn, di2btn, LP_Restore, GPRSInfo, LPClient, LPServ,
            connectServ1, connectServ2, miniRestoreDef, miniUpdate, miniConnect1, miniConnect2;
        private Label header, label27;
        private ComboBox comport, speed1, speed2, speed3, databit1, databit2, databit3, parity1, parity2, parity3,
            stopbit1, stopbit2, stopbit3, control1, control2, control3, volt1, volt2, volt3, comDef, diMode,
            timemodeLP, LP_R1_serv, LP_R2_serv, LP_R3_serv, LP_R4_serv, LP_R5_serv, LP_R6_serv, LP_R7_serv,
            LP_R8_serv, LP_R9_serv, LP_R10_serv, LP_R11_serv, LP_R12_serv, LP_R13_serv, LP_R14_serv, LP_R15_serv,
            LP_R16_serv, miniSpeed, miniDataBit, miniParity, miniStopBit;
        private TabControl modemsTab, submenusTab, subMenuLP, subMenuMini;
        private TextBox model, SN, version, textAPN, textUS, textPSW, csdTime, addr0, addr1, addr2, addr3, addr4,
            addr5, addr6, addr7, addr8, addr9, textServer, textServIP, textServMask, diFltr, diText, diServer,
            LP_Pass, LP_NewPass, LPModel, LPSerial, LPVers, LP_curr_time, wdtLP, APN1, statAPNText, timezoneLP,
            currAPNLP, currIP, LP_curr_port_set, currPortSet, servLP1, servLP2, GCServLP1, GCServLP2, pingLP, cgiLP,
            servLPport, csdinLP, csdprefLP, whitesmsLP, MiniPassw, MiniNewPassw, miniModel, miniVers, miniSerial,
            miniCurrTime, miniSgnlLev, miniCurrAPN, miniMOper, miniWDT, miniAPN, miniCsdTimeout, miniServer1,
            miniServer2;
        private MaskedTextBox textWhlstCSD1, textWhlstCSD2, textWhlstCSD3, textWhlstCSD4, textWhlstCSD5,
            textWhlstCSD6, textWhlstCSD7, textWhlstCSD8, textWhlstCSD9, textWhlstCSD10, servWhlst1, servWhlst2,
            servWhlst3, servWhlst4, servWhlst5, servWhlst6, servWhlst7, servWhlst8, servWhlst9, servWhlst10,
            servRuleStart1, servRuleEnd1, servRuleStart2, servRuleEnd2, servRuleStart3, servRuleEnd3, servRuleStart4,
            servRuleEnd4, servRuleStart5, servRuleEnd5, servRuleStart6, servRuleEnd6, servRuleStart7, servRuleEnd7,
            servRuleStart8, servRuleEnd8, servRuleStart9, servRuleEnd9, servRuleStart10, servRuleEnd10, diWhlst1,
            diWhlst2, diWhlst3, diWhlst4, diWhlst5, diWhlst6, diWhlst7, diWhlst8, diWhlst9, diWhlst10, LP_R1_start,
            LP_R1_end, LP_R2_start, LP_R2_end, LP_R3_start, LP_R3_end, LP_R4_start, LP_R4_end, LP_R5_start,
            LP_R5_end, LP_R6_start, LP_R6_end, LP_R7_start, LP_R7_end, LP_R8_start, LP_R8_end, LP_R9_start,
            LP_R9_end, LP_R10_start, LP_R10_end, LP_R11_start, LP_R11_end, LP_R12_start, LP_R12_end, LP_R13_start,
            LP_R13_end, LP_R14_start, LP_R14_end, LP_R15_start, LP_R15_end, LP_R16_start, LP_R16_end, miniWhlst1,
            miniWhlst2, miniWhlst3, miniWhlst4, miniWhlst5, miniWhlst6, miniWhlst7, miniWhlst8, miniWhlst9,
            miniWhlst10, miniServ0Whlst1, miniServ0Whlst2, miniServ0Whlst3, miniServ0Whlst4, miniServ0Whlst5,
            miniServ0Whlst6, miniServ0Whlst7, miniServ0Whlst8, miniServ0Whlst9, miniServ0Whlst10, miniServ0Rlstart1,
            miniServ0Rlend1, miniServ0Rlstart2, miniServ0Rlend2, miniServ0Rlstart3, miniServ0Rlend3,
            miniServ0Rlstart4, miniServ0Rlend4, miniServ0Rlstart5, miniServ0Rlend5, miniServ0Rlstart6,
            miniServ0Rlend6, miniServ0Rlstart7, miniServ0Rlend7, miniServ0Rlstart8, miniServ0Rlend8,
            miniServ0Rlstart9, miniServ0Rlend9, miniServ0Rlstart10, miniServ0Rlend10, miniServ1Whlst1,
            miniServ1Whlst2, miniServ1Whlst3, miniServ1Whlst4, miniServ1Whlst5, miniServ1Whlst6, miniServ1Whlst7,
            miniServ1Whlst8, miniServ1Whlst9, miniServ1Whlst10, miniServ1Rlstart1, miniServ1Rlend1,
            miniServ1Rlstart2, miniServ1Rlend2, miniServ1Rlstart3, miniServ1Rlend3, miniServ1Rlstart4,
            miniServ1Rlend4, miniServ1Rlstart5, miniServ1Rlend5, miniServ1Rlstart6, miniServ1Rlend6,
            miniServ1Rlstart7, miniServ1Rlend7, miniServ1Rlstart8, miniServ1Rlend8, miniServ1Rlstart9,
            miniServ1Rlend9, miniServ1Rlstart10, miniServ1Rlend10;
        private GroupBox groupBox6, groupBox8, groupBox9, groupBox12, groupBox14, groupBox17, groupBox18, groupBox19,
            groupBox20, groupBox21, groupBox23;
        private CheckBox servEnable, apnModeLP, constConn, miniServEn1, miniServEn2;
        private NumericUpDown servRulePer1, servRulePer2, servRulePer3, servRulePer4, servRulePer5, servRulePer6,
            servRulePer7, servRulePer8, servRulePer9, servRulePer10, textTCPport, LP_R1_per, LP_R2_per, LP_R3_per,
            LP_R4_per, LP_R5_per, LP_R6_per, LP_R7_per, LP_R8_per, LP_R9_per, LP_R10_per, LP_R11_per, LP_R12_per,
            LP_R13_per, LP_R14_per, LP_R15_per, LP_R16_per, miniServ0Rlper1, miniServ0Rlper2, miniServ0Rlper3,
            miniServ0Rlper4, miniServ0Rlper5, miniServ0Rlper6, miniServ0Rlper7, miniServ0Rlper8, miniServ0Rlper9,
            miniServ0Rlper10, miniServ1Rlper1, miniServ1Rlper2, miniServ1Rlper3, miniServ1Rlper4, miniServ1Rlper5,
            miniServ1Rlper6, miniServ1Rlper7, miniServ1Rlper8, miniServ1Rlper9, miniServ1Rlper10;
        private DataGridView portSetList1, portSetList2, portSetList3;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripProgressBar toolStripProgressBar1;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            Text = "DravoTro";
            ClientSize = new Size(1000, 660);

            plus3 = Put(this, new Button { Text = "Plus3" }, 5, 5, 90);
            lite_Pro = Put(this, new Button { Text = "LitePro" }, 100, 5, 90);
            gsm_Mini = Put(this, new Button { Text = "Mini" }, 195, 5, 90);
            header = Put(this, new Label { Font = new Font(Font.FontFamily, 12F, FontStyle.Bold) }, 300, 7, 300);
            comport = Put(this, new ComboBox(), 5, 36, 170);
            comrefr = Put(this, new Button { Text = "Обновить" }, 180, 35, 90);
            connect = Put(this, new Button { Text = "Открыть порт" }, 275, 35, 120);
            readSet = Put(this, new Button { Text = "Прочитать параметры" }, 400, 35, 170);
            writeSet = Put(this, new Button { Text = "Записать параметры" }, 575, 35, 170);
            writeConf = Put(this, new Button { Text = "Записать заводскую конфигурацию", Visible = false }, 750, 35, 240);
            var menu = Put(this, new Panel(), 0, 65, 135);
            menu.Height = 320;
            device = Put(menu, new Button { Text = "Устройство", Height = 48, BackColor = SystemColors.ButtonShadow }, 0, 52, 130);
            ports = Put(menu, new Button { Text = "Порты", Height = 48, BackColor = SystemColors.ButtonShadow }, 0, 104, 130);
            servers = Put(menu, new Button { Text = "Серверы", Height = 48, BackColor = SystemColors.ButtonShadow }, 0, 156, 130);
            whitelists = Put(menu, new Button { Text = "Белые списки", Height = 48, BackColor = SystemColors.ButtonShadow }, 0, 208, 130);
            diinputs = Put(menu, new Button { Text = "Входы", Height = 48, BackColor = SystemColors.ButtonShadow }, 0, 260, 130);
            modemsTab = Put(this, new TabControl { Height = 560, Visible = false }, 140, 65, 850);
            var plus3Page = Page(modemsTab, "Plus3");
            var liteProPage = Page(modemsTab, "LitePro");
            var miniPage = Page(modemsTab, "Mini");
            submenusTab = Put(plus3Page, new TabControl { Dock = DockStyle.Fill }, 0, 0, 0);
            subMenuLP = Put(liteProPage, new TabControl { Dock = DockStyle.Fill }, 0, 0, 0);
            subMenuMini = Put(miniPage, new TabControl { Dock = DockStyle.Fill }, 0, 0, 0);
            var plus3Device = Page(submenusTab, "Устройство");
            Caption(plus3Device, "Модель", 10, 10);
            model = Put(plus3Device, new TextBox { ReadOnly = true }, 120, 10, 150);
            Caption(plus3Device, "Серийный номер", 10, 36);
            SN = Put(plus3Device, new TextBox { ReadOnly = true }, 120, 36, 150);
            Caption(plus3Device, "Версия ПО", 10, 62);
            version = Put(plus3Device, new TextBox { ReadOnly = true }, 120, 62, 150);
            Caption(plus3Device, "APN", 10, 100);
            textAPN = Put(plus3Device, new TextBox(), 120, 100, 150);
            Caption(plus3Device, "Пользователь", 10, 126);
            textUS = Put(plus3Device, new TextBox(), 120, 126, 150);
            Caption(plus3Device, "Пароль", 10, 152);
            textPSW = Put(plus3Device, new TextBox(), 120, 152, 150);
            restoredef = Put(plus3Device, new Button { Text = "Сбросить к заводским настройкам" }, 10, 200, 260);
            var csdGroup = Put(plus3Device, new GroupBox { Text = "CSD", Height = 360 }, 400, 10, 260);
            Caption(csdGroup, "Таймаут, с", 10, 20);
            csdTime = Put(csdGroup, new TextBox(), 110, 20, 80);
            Caption(csdGroup, "Белый список", 10, 50);
            textWhlstCSD1 = Phone(csdGroup, 10, 72);
            textWhlstCSD2 = Phone(csdGroup, 10, 98);
            textWhlstCSD3 = Phone(csdGroup, 10, 124);
            textWhlstCSD4 = Phone(csdGroup, 10, 150);
            textWhlstCSD5 = Phone(csdGroup, 10, 176);
            textWhlstCSD6 = Phone(csdGroup, 10, 202);
            textWhlstCSD7 = Phone(csdGroup, 10, 228);
            textWhlstCSD8 = Phone(csdGroup, 10, 254);
            textWhlstCSD9 = Phone(csdGroup, 10, 280);
            textWhlstCSD10 = Phone(csdGroup, 10, 306);
            var plus3Ports = Page(submenusTab, "Порты");
            Caption(plus3Ports, "Порт 1", 150, 10);
            Caption(plus3Ports, "Порт 2", 280, 10);
            Caption(plus3Ports, "Порт 3", 410, 10);
            Caption(plus3Ports, "Скорость", 10, 36);
            speed1 = Items(Put(plus3Ports, new ComboBox(), 150, 36, 120), "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200");
            speed2 = Items(Put(plus3Ports, new ComboBox(), 280, 36, 120), "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200");
            speed3 = Items(Put(plus3Ports, new ComboBox(), 410, 36, 120), "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200");
            Caption(plus3Ports, "Биты данных", 10, 64);
            databit1 = Items(Put(plus3Ports, new ComboBox(), 150, 64, 120), "7", "8");
            databit2 = Items(Put(plus3Ports, new ComboBox(), 280, 64, 120), "7", "8");
            databit3 = Items(Put(plus3Ports, new ComboBox(), 410, 64, 120), "7", "8");
            Caption(plus3Ports, "Четность", 10, 92);
            parity1 = Items(Put(plus3Ports, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 150, 92, 120), "Нет", "Чет", "Нечет");
            parity2 = Items(Put(plus3Ports, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 280, 92, 120), "Нет", "Чет", "Нечет");
            parity3 = Items(Put(plus3Ports, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 410, 92, 120), "Нет", "Чет", "Нечет");
            Caption(plus3Ports, "Стоп-биты", 10, 120);
            stopbit1 = Items(Put(plus3Ports, new ComboBox(), 150, 120, 120), "1", "2");
            stopbit2 = Items(Put(plus3Ports, new ComboBox(), 280, 120, 120), "1", "2");
            stopbit3 = Items(Put(plus3Ports, new ComboBox(), 410, 120, 120), "1", "2");
            Caption(plus3Ports, "Управление потоком", 10, 148);
            control1 = Items(Put(plus3Ports, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 150, 148, 120), "Нет", "RTS/CTS", "XON/XOFF");
            control2 = Items(Put(plus3Ports, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 280, 148, 120), "Нет", "RTS/CTS", "XON/XOFF");
            control3 = Items(Put(plus3Ports, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 410, 148, 120), "Нет", "RTS/CTS", "XON/XOFF");
            Caption(plus3Ports, "Питание", 10, 176);
            volt1 = Items(Put(plus3Ports, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 150, 176, 120), "3.3V", "5V", "12V");
            volt2 = Items(Put(plus3Ports, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 280, 176, 120), "3.3V", "5V", "12V");
            volt3 = Items(Put(plus3Ports, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 410, 176, 120), "3.3V", "5V", "12V");
            var plus3Servers = Page(submenusTab, "Серверы");
            tcpClient = Put(plus3Servers, new Button { Text = "Клиент" }, 10, 8, 100);
            tcpServer = Put(plus3Servers, new Button { Text = "Сервер" }, 115, 8, 100);
            addr0 = Put(plus3Servers, new TextBox { ReadOnly = true }, 10, 48, 150);
            addr1 = Put(plus3Servers, new TextBox { ReadOnly = true }, 10, 74, 150);
            addr2 = Put(plus3Servers, new TextBox { ReadOnly = true }, 10, 100, 150);
            addr3 = Put(plus3Servers, new TextBox { ReadOnly = true }, 10, 126, 150);
            addr4 = Put(plus3Servers, new TextBox { ReadOnly = true }, 10, 152, 150);
            addr5 = Put(plus3Servers, new TextBox { ReadOnly = true }, 10, 178, 150);
            addr6 = Put(plus3Servers, new TextBox { ReadOnly = true }, 10, 204, 150);
            addr7 = Put(plus3Servers, new TextBox { ReadOnly = true }, 10, 230, 150);
            addr8 = Put(plus3Servers, new TextBox { ReadOnly = true }, 10, 256, 150);
            addr9 = Put(plus3Servers, new TextBox { ReadOnly = true }, 10, 282, 150);
            groupBox6 = Put(plus3Servers, new GroupBox { Text = "Настройки сервера", Height = 440 }, 170, 40, 660);
            serv0 = Put(groupBox6, new Button { Text = "Сервер 0" }, 10, 20, 80);
            serv1 = Put(groupBox6, new Button { Text = "Сервер 1" }, 10, 46, 80);
            serv2 = Put(groupBox6, new Button { Text = "Сервер 2" }, 10, 72, 80);
            serv3 = Put(groupBox6, new Button { Text = "Сервер 3" }, 10, 98, 80);
            serv4 = Put(groupBox6, new Button { Text = "Сервер 4" }, 10, 124, 80);
            serv5 = Put(groupBox6, new Button { Text = "Сервер 5" }, 10, 150, 80);
            serv6 = Put(groupBox6, new Button { Text = "Сервер 6" }, 10, 176, 80);
            serv7 = Put(groupBox6, new Button { Text = "Сервер 7" }, 10, 202, 80);
            serv8 = Put(groupBox6, new Button { Text = "Сервер 8" }, 10, 228, 80);
            serv9 = Put(groupBox6, new Button { Text = "Сервер 9" }, 10, 254, 80);
            label27 = Put(groupBox6, new Label(), 100, 22, 120);
            servEnable = Put(groupBox6, new CheckBox { Text = "Включен" }, 230, 18, 100);
            Caption(groupBox6, "Адрес", 100, 48);
            textServer = Put(groupBox6, new TextBox(), 160, 48, 200);
            Caption(groupBox6, "Порт", 100, 74);
            comDef = Items(Put(groupBox6, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 160, 74, 100), "COM1", "COM2", "COM3");
            Caption(groupBox6, "Белый список", 100, 104);
            servWhlst1 = Phone(groupBox6, 100, 126);
            servWhlst2 = Phone(groupBox6, 100, 152);
            servWhlst3 = Phone(groupBox6, 100, 178);
            servWhlst4 = Phone(groupBox6, 100, 204);
            servWhlst5 = Phone(groupBox6, 100, 230);
            servWhlst6 = Phone(groupBox6, 100, 256);
            servWhlst7 = Phone(groupBox6, 100, 282);
            servWhlst8 = Phone(groupBox6, 100, 308);
            servWhlst9 = Phone(groupBox6, 100, 334);
            servWhlst10 = Phone(groupBox6, 100, 360);
            Caption(groupBox6, "Начало", 250, 104);
            Caption(groupBox6, "Конец", 305, 104);
            Caption(groupBox6, "Период", 360, 104);
            servRuleStart1 = Time(groupBox6, 250, 126);
            servRuleEnd1 = Time(groupBox6, 305, 126);
            servRulePer1 = Number(groupBox6, 360, 126, 1440);
            servRuleStart2 = Time(groupBox6, 250, 152);
            servRuleEnd2 = Time(groupBox6, 305, 152);
            servRulePer2 = Number(groupBox6, 360, 152, 1440);
            servRuleStart3 = Time(groupBox6, 250, 178);
            servRuleEnd3 = Time(groupBox6, 305, 178);
            servRulePer3 = Number(groupBox6, 360, 178, 1440);
            servRuleStart4 = Time(groupBox6, 250, 204);
            servRuleEnd4 = Time(groupBox6, 305, 204);
            servRulePer4 = Number(groupBox6, 360, 204, 1440);
            servRuleStart5 = Time(groupBox6, 250, 230);
            servRuleEnd5 = Time(groupBox6, 305, 230);
            servRulePer5 = Number(groupBox6, 360, 230, 1440);
            servRuleStart6 = Time(groupBox6, 250, 256);
            servRuleEnd6 = Time(groupBox6, 305, 256);
            servRulePer6 = Number(groupBox6, 360, 256, 1440);
            servRuleStart7 = Time(groupBox6, 250, 282);
            servRuleEnd7 = Time(groupBox6, 305, 282);
            servRulePer7 = Number(groupBox6, 360, 282, 1440);
            servRuleStart8 = Time(groupBox6, 250, 308);
            servRuleEnd8 = Time(groupBox6, 305, 308);
            servRulePer8 = Number(groupBox6, 360, 308, 1440);
            servRuleStart9 = Time(groupBox6, 250, 334);
            servRuleEnd9 = Time(groupBox6, 305, 334);
            servRulePer9 = Number(groupBox6, 360, 334, 1440);
            servRuleStart10 = Time(groupBox6, 250, 360);
            servRuleEnd10 = Time(groupBox6, 305, 360);
            servRulePer10 = Number(groupBox6, 360, 360, 1440);
            servSave = Put(groupBox6, new Button { Text = "Сохранить" }, 10, 290, 80);
            groupBox8 = Put(plus3Servers, new GroupBox { Text = "IP-адрес", Height = 50 }, 170, 40, 220);
            textServIP = Put(groupBox8, new TextBox(), 10, 20, 200);
            groupBox9 = Put(plus3Servers, new GroupBox { Text = "Маска подсети", Height = 50 }, 170, 95, 220);
            textServMask = Put(groupBox9, new TextBox(), 10, 20, 200);
            groupBox12 = Put(plus3Servers, new GroupBox { Text = "Порт TCP", Height = 50 }, 170, 150, 220);
            textTCPport = Number(groupBox12, 10, 20, 65535);
            var plus3Inputs = Page(submenusTab, "Входы");
            di1btn = Put(plus3Inputs, new Button { Text = "Вход 1" }, 10, 8, 100);
            di2btn = Put(plus3Inputs, new Button { Text = "Вход 2" }, 115, 8, 100);
            groupBox14 = Put(plus3Inputs, new GroupBox { Text = "Настройки входа 1", Height = 360 }, 10, 40, 560);
            Caption(groupBox14, "Режим", 10, 22);
            diMode = Items(Put(groupBox14, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 150, 22, 150), "Отключен", "SMS", "Сервер", "SMS и сервер");
            Caption(groupBox14, "Фильтр дребезга, мс", 10, 50);
            diFltr = Put(groupBox14, new TextBox(), 150, 50, 80);
            Caption(groupBox14, "Текст SMS", 10, 78);
            diText = Put(groupBox14, new TextBox(), 150, 78, 200);
            Caption(groupBox14, "Сервер", 10, 106);
            diServer = Put(groupBox14, new TextBox(), 150, 106, 200);
            Caption(groupBox14, "Белый список", 380, 22);
            diWhlst1 = Phone(groupBox14, 380, 44);
            diWhlst2 = Phone(groupBox14, 380, 70);
            diWhlst3 = Phone(groupBox14, 380, 96);
            diWhlst4 = Phone(groupBox14, 380, 122);
            diWhlst5 = Phone(groupBox14, 380, 148);
            diWhlst6 = Phone(groupBox14, 380, 174);
            diWhlst7 = Phone(groupBox14, 380, 200);
            diWhlst8 = Phone(groupBox14, 380, 226);
            diWhlst9 = Phone(groupBox14, 380, 252);
            diWhlst10 = Phone(groupBox14, 380, 278);
            var lpDevice = Page(subMenuLP, "Устройство");
            Caption(lpDevice, "Пароль", 10, 10);
            LP_Pass = Put(lpDevice, new TextBox(), 120, 10, 150);
            Caption(lpDevice, "Новый пароль", 10, 36);
            LP_NewPass = Put(lpDevice, new TextBox(), 120, 36, 150);
            Caption(lpDevice, "Модель", 10, 70);
            LPModel = Put(lpDevice, new TextBox { ReadOnly = true }, 120, 70, 150);
            Caption(lpDevice, "Серийный номер", 10, 96);
            LPSerial = Put(lpDevice, new TextBox { ReadOnly = true }, 120, 96, 150);
            Caption(lpDevice, "Версия ПО", 10, 122);
            LPVers = Put(lpDevice, new TextBox { ReadOnly = true }, 120, 122, 150);
            Caption(lpDevice, "Время", 10, 148);
            LP_curr_time = Put(lpDevice, new TextBox { ReadOnly = true }, 120, 148, 150);
            Caption(lpDevice, "Watchdog, мин", 10, 182);
            wdtLP = Put(lpDevice, new TextBox(), 120, 182, 80);
            apnModeLP = Put(lpDevice, new CheckBox { Text = "Ручной APN" }, 10, 208, 150);
            Caption(lpDevice, "APN", 10, 234);
            APN1 = Put(lpDevice, new TextBox(), 120, 234, 150);
            Caption(lpDevice, "Статический APN", 10, 260);
            statAPNText = Put(lpDevice, new TextBox(), 120, 260, 150);
            Caption(lpDevice, "Режим времени", 10, 286);
            timemodeLP = Items(Put(lpDevice, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 120, 286, 150), "Вручную", "GSM-сеть", "NTP");
            Caption(lpDevice, "Часовой пояс", 10, 312);
            timezoneLP = Put(lpDevice, new TextBox(), 120, 312, 80);
            LP_Restore = Put(lpDevice, new Button { Text = "Сбросить к заводским настройкам" }, 10, 350, 260);
            GPRSInfo = Put(lpDevice, new Button { Text = "Информация GPRS" }, 400, 10, 200);
            Caption(lpDevice, "APN", 400, 40);
            currAPNLP = Put(lpDevice, new TextBox { ReadOnly = true }, 460, 40, 250);
            Caption(lpDevice, "IP", 400, 66);
            currIP = Put(lpDevice, new TextBox { ReadOnly = true }, 460, 66, 250);
            var lpPort = Page(subMenuLP, "Порт");
            Caption(lpPort, "Текущий набор", 10, 10);
            LP_curr_port_set = Put(lpPort, new TextBox { ReadOnly = true }, 120, 10, 180);
            Caption(lpPort, "Новый набор", 320, 10);
            currPortSet = Put(lpPort, new TextBox(), 410, 10, 60);
            portSetList1 = PortSets(lpPort, 10);
            portSetList2 = PortSets(lpPort, 285);
            portSetList3 = PortSets(lpPort, 560);
            var lpServers = Page(subMenuLP, "Серверы");
            LPClient = Put(lpServers, new Button { Text = "Клиент" }, 10, 8, 100);
            LPServ = Put(lpServers, new Button { Text = "Сервер" }, 115, 8, 100);
            groupBox17 = Put(lpServers, new GroupBox { Text = "Серверы", Height = 80 }, 10, 40, 390);
            Caption(groupBox17, "SERVER1", 10, 20);
            servLP1 = Put(groupBox17, new TextBox(), 90, 20, 180);
            Caption(groupBox17, "SERVER2", 10, 48);
            servLP2 = Put(groupBox17, new TextBox(), 90, 48, 180);
            connectServ1 = Put(groupBox17, new Button { Text = "Подключить" }, 280, 19, 100);
            connectServ2 = Put(groupBox17, new Button { Text = "Подключить" }, 280, 47, 100);
            groupBox18 = Put(lpServers, new GroupBox { Text = "Вызов по GPRS", Height = 80 }, 10, 125, 390);
            Caption(groupBox18, "Сервер 1", 10, 20);
            GCServLP1 = Put(groupBox18, new TextBox(), 90, 20, 280);
            Caption(groupBox18, "Сервер 2", 10, 48);
            GCServLP2 = Put(groupBox18, new TextBox(), 90, 48, 280);
            groupBox19 = Put(lpServers, new GroupBox { Text = "Соединение", Height = 80 }, 10, 210, 390);
            Caption(groupBox19, "Пинг, с", 10, 20);
            pingLP = Put(groupBox19, new TextBox(), 90, 20, 80);
            constConn = Put(groupBox19, new CheckBox { Text = "Постоянное соединение" }, 10, 48, 250);
            groupBox23 = Put(lpServers, new GroupBox { Text = "CGI", Height = 50 }, 10, 295, 390);
            cgiLP = Put(groupBox23, new TextBox(), 10, 20, 370);
            groupBox20 = Put(lpServers, new GroupBox { Text = "Правила", Height = 480 }, 410, 8, 420);
            Caption(groupBox20, "Сервер", 175, 16);
            Caption(groupBox20, "Начало", 10, 16);
            Caption(groupBox20, "Конец", 65, 16);
            Caption(groupBox20, "Период", 120, 16);
            LP_R1_start = Time(groupBox20, 10, 38);
            LP_R1_end = Time(groupBox20, 65, 38);
            LP_R1_per = Number(groupBox20, 120, 38, 1440);
            LP_R2_start = Time(groupBox20, 10, 65);
            LP_R2_end = Time(groupBox20, 65, 65);
            LP_R2_per = Number(groupBox20, 120, 65, 1440);
            LP_R3_start = Time(groupBox20, 10, 92);
            LP_R3_end = Time(groupBox20, 65, 92);
            LP_R3_per = Number(groupBox20, 120, 92, 1440);
            LP_R4_start = Time(groupBox20, 10, 119);
            LP_R4_end = Time(groupBox20, 65, 119);
            LP_R4_per = Number(groupBox20, 120, 119, 1440);
            LP_R5_start = Time(groupBox20, 10, 146);
            LP_R5_end = Time(groupBox20, 65, 146);
            LP_R5_per = Number(groupBox20, 120, 146, 1440);
            LP_R6_start = Time(groupBox20, 10, 173);
            LP_R6_end = Time(groupBox20, 65, 173);
            LP_R6_per = Number(groupBox20, 120, 173, 1440);
            LP_R7_start = Time(groupBox20, 10, 200);
            LP_R7_end = Time(groupBox20, 65, 200);
            LP_R7_per = Number(groupBox20, 120, 200, 1440);
            LP_R8_start = Time(groupBox20, 10, 227);
            LP_R8_end = Time(groupBox20, 65, 227);
            LP_R8_per = Number(groupBox20, 120, 227, 1440);
            LP_R9_start = Time(groupBox20, 10, 254);
            LP_R9_end = Time(groupBox20, 65, 254);
            LP_R9_per = Number(groupBox20, 120, 254, 1440);
            LP_R10_start = Time(groupBox20, 10, 281);
            LP_R10_end = Time(groupBox20, 65, 281);
            LP_R10_per = Number(groupBox20, 120, 281, 1440);
            LP_R11_start = Time(groupBox20, 10, 308);
            LP_R11_end = Time(groupBox20, 65, 308);
            LP_R11_per = Number(groupBox20, 120, 308, 1440);
            LP_R12_start = Time(groupBox20, 10, 335);
            LP_R12_end = Time(groupBox20, 65, 335);
            LP_R12_per = Number(groupBox20, 120, 335, 1440);
            LP_R13_start = Time(groupBox20, 10, 362);
            LP_R13_end = Time(groupBox20, 65, 362);
            LP_R13_per = Number(groupBox20, 120, 362, 1440);
            LP_R14_start = Time(groupBox20, 10, 389);
            LP_R14_end = Time(groupBox20, 65, 389);
            LP_R14_per = Number(groupBox20, 120, 389, 1440);
            LP_R15_start = Time(groupBox20, 10, 416);
            LP_R15_end = Time(groupBox20, 65, 416);
            LP_R15_per = Number(groupBox20, 120, 416, 1440);
            LP_R16_start = Time(groupBox20, 10, 443);
            LP_R16_end = Time(groupBox20, 65, 443);
            LP_R16_per = Number(groupBox20, 120, 443, 1440);
            LP_R1_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 38, 60), "1", "2");
            LP_R2_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 65, 60), "1", "2");
            LP_R3_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 92, 60), "1", "2");
            LP_R4_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 119, 60), "1", "2");
            LP_R5_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 146, 60), "1", "2");
            LP_R6_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 173, 60), "1", "2");
            LP_R7_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 200, 60), "1", "2");
            LP_R8_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 227, 60), "1", "2");
            LP_R9_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 254, 60), "1", "2");
            LP_R10_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 281, 60), "1", "2");
            LP_R11_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 308, 60), "1", "2");
            LP_R12_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 335, 60), "1", "2");
            LP_R13_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 362, 60), "1", "2");
            LP_R14_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 389, 60), "1", "2");
            LP_R15_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 416, 60), "1", "2");
            LP_R16_serv = Items(Put(groupBox20, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 175, 443, 60), "1", "2");
            groupBox21 = Put(lpServers, new GroupBox { Text = "Режим сервера", Height = 50, Visible = false }, 10, 40, 390);
            Caption(groupBox21, "Порт", 10, 20);
            servLPport = Put(groupBox21, new TextBox(), 90, 20, 80);
            var lpWhitelists = Page(subMenuLP, "Белые списки");
            Caption(lpWhitelists, "Входящие CSD", 10, 10);
            csdinLP = Put(lpWhitelists, new TextBox(), 150, 10, 500);
            Caption(lpWhitelists, "Префиксы CSD", 10, 36);
            csdprefLP = Put(lpWhitelists, new TextBox(), 150, 36, 500);
            Caption(lpWhitelists, "Номера SMS", 10, 62);
            whitesmsLP = Put(lpWhitelists, new TextBox(), 150, 62, 500);
            var miniDevice = Page(subMenuMini, "Устройство");
            Caption(miniDevice, "Пароль", 10, 10);
            MiniPassw = Put(miniDevice, new TextBox(), 120, 10, 150);
            Caption(miniDevice, "Новый пароль", 10, 36);
            MiniNewPassw = Put(miniDevice, new TextBox(), 120, 36, 150);
            Caption(miniDevice, "Модель", 10, 70);
            miniModel = Put(miniDevice, new TextBox { ReadOnly = true }, 120, 70, 150);
            Caption(miniDevice, "Версия ПО", 10, 96);
            miniVers = Put(miniDevice, new TextBox { ReadOnly = true }, 120, 96, 150);
            Caption(miniDevice, "Серийный номер", 10, 122);
            miniSerial = Put(miniDevice, new TextBox { ReadOnly = true }, 120, 122, 150);
            Caption(miniDevice, "Время", 10, 148);
            miniCurrTime = Put(miniDevice, new TextBox { ReadOnly = true }, 120, 148, 150);
            Caption(miniDevice, "Уровень сигнала", 10, 174);
            miniSgnlLev = Put(miniDevice, new TextBox { ReadOnly = true }, 120, 174, 150);
            Caption(miniDevice, "Текущий APN", 10, 200);
            miniCurrAPN = Put(miniDevice, new TextBox { ReadOnly = true }, 120, 200, 150);
            Caption(miniDevice, "Оператор", 10, 226);
            miniMOper = Put(miniDevice, new TextBox { ReadOnly = true }, 120, 226, 150);
            Caption(miniDevice, "Watchdog, мин", 10, 260);
            miniWDT = Put(miniDevice, new TextBox(), 120, 260, 80);
            Caption(miniDevice, "APN", 10, 286);
            miniAPN = Put(miniDevice, new TextBox(), 120, 286, 150);
            Caption(miniDevice, "Таймаут CSD, с", 10, 312);
            miniCsdTimeout = Put(miniDevice, new TextBox(), 120, 312, 80);
            Caption(miniDevice, "Скорость", 290, 10);
            miniSpeed = Items(Put(miniDevice, new ComboBox(), 390, 10, 100), "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200");
            Caption(miniDevice, "Биты данных", 290, 36);
            miniDataBit = Items(Put(miniDevice, new ComboBox(), 390, 36, 100), "5", "6", "7", "8");
            Caption(miniDevice, "Четность", 290, 62);
            miniParity = Items(Put(miniDevice, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 390, 62, 100), "N", "E", "O");
            Caption(miniDevice, "Стоп-биты", 290, 88);
            miniStopBit = Items(Put(miniDevice, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 390, 88, 100), "1", "2");
            miniRestoreDef = Put(miniDevice, new Button { Text = "Сбросить к заводским настройкам" }, 290, 130, 260);
            miniUpdate = Put(miniDevice, new Button { Text = "Обновить ПО" }, 290, 160, 260);
            Caption(miniDevice, "Белый список CSD", 620, 10);
            miniWhlst1 = Phone(miniDevice, 620, 32);
            miniWhlst2 = Phone(miniDevice, 620, 58);
            miniWhlst3 = Phone(miniDevice, 620, 84);
            miniWhlst4 = Phone(miniDevice, 620, 110);
            miniWhlst5 = Phone(miniDevice, 620, 136);
            miniWhlst6 = Phone(miniDevice, 620, 162);
            miniWhlst7 = Phone(miniDevice, 620, 188);
            miniWhlst8 = Phone(miniDevice, 620, 214);
            miniWhlst9 = Phone(miniDevice, 620, 240);
            miniWhlst10 = Phone(miniDevice, 620, 266);
            var miniServers = Page(subMenuMini, "Серверы");
            var miniServer1Group = Put(miniServers, new GroupBox { Text = "SERVER1", Height = 390 }, 10, 8, 405);
            miniServer1 = Put(miniServer1Group, new TextBox(), 10, 20, 180);
            miniServEn1 = Put(miniServer1Group, new CheckBox { Text = "Включен" }, 200, 18, 90);
            miniConnect1 = Put(miniServer1Group, new Button { Text = "Подключить" }, 295, 19, 100);
            Caption(miniServer1Group, "Белый список", 10, 50);
            miniServ0Whlst1 = Phone(miniServer1Group, 10, 72);
            miniServ0Whlst2 = Phone(miniServer1Group, 10, 98);
            miniServ0Whlst3 = Phone(miniServer1Group, 10, 124);
            miniServ0Whlst4 = Phone(miniServer1Group, 10, 150);
            miniServ0Whlst5 = Phone(miniServer1Group, 10, 176);
            miniServ0Whlst6 = Phone(miniServer1Group, 10, 202);
            miniServ0Whlst7 = Phone(miniServer1Group, 10, 228);
            miniServ0Whlst8 = Phone(miniServer1Group, 10, 254);
            miniServ0Whlst9 = Phone(miniServer1Group, 10, 280);
            miniServ0Whlst10 = Phone(miniServer1Group, 10, 306);
            Caption(miniServer1Group, "Начало", 150, 50);
            Caption(miniServer1Group, "Конец", 205, 50);
            Caption(miniServer1Group, "Период", 260, 50);
            miniServ0Rlstart1 = Time(miniServer1Group, 150, 72);
            miniServ0Rlend1 = Time(miniServer1Group, 205, 72);
            miniServ0Rlper1 = Number(miniServer1Group, 260, 72, 1440);
            miniServ0Rlstart2 = Time(miniServer1Group, 150, 98);
            miniServ0Rlend2 = Time(miniServer1Group, 205, 98);
            miniServ0Rlper2 = Number(miniServer1Group, 260, 98, 1440);
            miniServ0Rlstart3 = Time(miniServer1Group, 150, 124);
            miniServ0Rlend3 = Time(miniServer1Group, 205, 124);
            miniServ0Rlper3 = Number(miniServer1Group, 260, 124, 1440);
            miniServ0Rlstart4 = Time(miniServer1Group, 150, 150);
            miniServ0Rlend4 = Time(miniServer1Group, 205, 150);
            miniServ0Rlper4 = Number(miniServer1Group, 260, 150, 1440);
            miniServ0Rlstart5 = Time(miniServer1Group, 150, 176);
            miniServ0Rlend5 = Time(miniServer1Group, 205, 176);
            miniServ0Rlper5 = Number(miniServer1Group, 260, 176, 1440);
            miniServ0Rlstart6 = Time(miniServer1Group, 150, 202);
            miniServ0Rlend6 = Time(miniServer1Group, 205, 202);
            miniServ0Rlper6 = Number(miniServer1Group, 260, 202, 1440);
            miniServ0Rlstart7 = Time(miniServer1Group, 150, 228);
            miniServ0Rlend7 = Time(miniServer1Group, 205, 228);
            miniServ0Rlper7 = Number(miniServer1Group, 260, 228, 1440);
            miniServ0Rlstart8 = Time(miniServer1Group, 150, 254);
            miniServ0Rlend8 = Time(miniServer1Group, 205, 254);
            miniServ0Rlper8 = Number(miniServer1Group, 260, 254, 1440);
            miniServ0Rlstart9 = Time(miniServer1Group, 150, 280);
            miniServ0Rlend9 = Time(miniServer1Group, 205, 280);
            miniServ0Rlper9 = Number(miniServer1Group, 260, 280, 1440);
            miniServ0Rlstart10 = Time(miniServer1Group, 150, 306);
            miniServ0Rlend10 = Time(miniServer1Group, 205, 306);
            miniServ0Rlper10 = Number(miniServer1Group, 260, 306, 1440);
            var miniServer2Group = Put(miniServers, new GroupBox { Text = "SERVER2", Height = 390 }, 425, 8, 405);
            miniServer2 = Put(miniServer2Group, new TextBox(), 10, 20, 180);
            miniServEn2 = Put(miniServer2Group, new CheckBox { Text = "Включен" }, 200, 18, 90);
            miniConnect2 = Put(miniServer2Group, new Button { Text = "Подключить" }, 295, 19, 100);
            Caption(miniServer2Group, "Белый список", 10, 50);
            miniServ1Whlst1 = Phone(miniServer2Group, 10, 72);
            miniServ1Whlst2 = Phone(miniServer2Group, 10, 98);
            miniServ1Whlst3 = Phone(miniServer2Group, 10, 124);
            miniServ1Whlst4 = Phone(miniServer2Group, 10, 150);
            miniServ1Whlst5 = Phone(miniServer2Group, 10, 176);
            miniServ1Whlst6 = Phone(miniServer2Group, 10, 202);
            miniServ1Whlst7 = Phone(miniServer2Group, 10, 228);
            miniServ1Whlst8 = Phone(miniServer2Group, 10, 254);
            miniServ1Whlst9 = Phone(miniServer2Group, 10, 280);
            miniServ1Whlst10 = Phone(miniServer2Group, 10, 306);
            Caption(miniServer2Group, "Начало", 150, 50);
            Caption(miniServer2Group, "Конец", 205, 50);
            Caption(miniServer2Group, "Период", 260, 50);
            miniServ1Rlstart1 = Time(miniServer2Group, 150, 72);
            miniServ1Rlend1 = Time(miniServer2Group, 205, 72);
            miniServ1Rlper1 = Number(miniServer2Group, 260, 72, 1440);
            miniServ1Rlstart2 = Time(miniServer2Group, 150, 98);
            miniServ1Rlend2 = Time(miniServer2Group, 205, 98);
            miniServ1Rlper2 = Number(miniServer2Group, 260, 98, 1440);
            miniServ1Rlstart3 = Time(miniServer2Group, 150, 124);
            miniServ1Rlend3 = Time(miniServer2Group, 205, 124);
            miniServ1Rlper3 = Number(miniServer2Group, 260, 124, 1440);
            miniServ1Rlstart4 = Time(miniServer2Group, 150, 150);
            miniServ1Rlend4 = Time(miniServer2Group, 205, 150);
            miniServ1Rlper4 = Number(miniServer2Group, 260, 150, 1440);
            miniServ1Rlstart5 = Time(miniServer2Group, 150, 176);
            miniServ1Rlend5 = Time(miniServer2Group, 205, 176);
            miniServ1Rlper5 = Number(miniServer2Group, 260, 176, 1440);
            miniServ1Rlstart6 = Time(miniServer2Group, 150, 202);
            miniServ1Rlend6 = Time(miniServer2Group, 205, 202);
            miniServ1Rlper6 = Number(miniServer2Group, 260, 202, 1440);
            miniServ1Rlstart7 = Time(miniServer2Group, 150, 228);
            miniServ1Rlend7 = Time(miniServer2Group, 205, 228);
            miniServ1Rlper7 = Number(miniServer2Group, 260, 228, 1440);
            miniServ1Rlstart8 = Time(miniServer2Group, 150, 254);
            miniServ1Rlend8 = Time(miniServer2Group, 205, 254);
            miniServ1Rlper8 = Number(miniServer2Group, 260, 254, 1440);
            miniServ1Rlstart9 = Time(miniServer2Group, 150, 280);
            miniServ1Rlend9 = Time(miniServer2Group, 205, 280);
            miniServ1Rlper9 = Number(miniServer2Group, 260, 280, 1440);
            miniServ1Rlstart10 = Time(miniServer2Group, 150, 306);
            miniServ1Rlend10 = Time(miniServer2Group, 205, 306);
            miniServ1Rlper10 = Number(miniServer2Group, 260, 306, 1440);
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            toolStripProgressBar1 = new ToolStripProgressBar { Visible = false };
            var status = new StatusStrip();
            status.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel1, toolStripProgressBar1 });
            Controls.Add(status);
            plus3.Click += plus3_Click;
            lite_Pro.Click += lite_Pro_Click;
            gsm_Mini.Click += gsm_Mini_Click;
            comrefr.Click += comrefr_Click;
            connect.Click += connect_Click;
            readSet.Click += readSet_Click;
            writeSet.Click += writeSet_Click;
            writeConf.Click += writeConf_Click;
            device.Click += device_Click;
            ports.Click += ports_Click;
            servers.Click += servers_Click;
            whitelists.Click += whitelists_Click;
            diinputs.Click += diinputs_Click;
            restoredef.Click += restoredef_Click;
            tcpClient.Click += tcpClient_Click;
            tcpServer.Click += tcpServer_Click;
            serv0.Click += serv0_Click;
            serv1.Click += serv1_Click;
            serv2.Click += serv2_Click;
            serv3.Click += serv3_Click;
            serv4.Click += serv4_Click;
            serv5.Click += serv5_Click;
            serv6.Click += serv6_Click;
            serv7.Click += serv7_Click;
            serv8.Click += serv8_Click;
            serv9.Click += serv9_Click;
            servSave.Click += servSave_Click;
            di1btn.Click += di1btn_Click;
            di2btn.Click += di2btn_Click;
            wdtLP.Validated += wdtLP_Validated;
            apnModeLP.CheckedChanged += apnModeLP_CheckedChanged;
            timemodeLP.SelectedIndexChanged += timemodeLP_SelectedIndexChanged;
            timezoneLP.Validated += timezoneLP_Validated;
            LP_Restore.Click += LP_Restore_Click;
            GPRSInfo.Click += GPRSInfo_Click;
            portSetList1.CellClick += portSetList1_CellClick;
            portSetList1.CellDoubleClick += portSetList1_CellDoubleClick;
            portSetList2.CellClick += portSetList2_CellClick;
            portSetList2.CellDoubleClick += portSetList2_CellDoubleClick;
            portSetList3.CellClick += portSetList3_CellClick;
            portSetList3.CellDoubleClick += portSetList3_CellDoubleClick;
            portSetList3.CellEndEdit += portSetList3_CellEndEdit;
            LPClient.Click += LPClient_Click;
            LPClient.MouseClick += LPClient_MouseClick;
            LPServ.Click += LPServ_Click;
            LPServ.MouseClick += LPServ_MouseClick;
            connectServ1.Click += connectServ1_Click;
            connectServ2.Click += connectServ2_Click;
            pingLP.Validated += pingLP_Validated;
            constConn.CheckedChanged += constConn_CheckedChanged;
            cgiLP.Validated += cgiLP_Validated;
            servLPport.Validated += servLPport_Validated;
            miniRestoreDef.Click += miniRestoreDef_Click;
            miniUpdate.Click += miniUpdate_Click;
            miniConnect1.Click += miniConnect1_Click;
            miniConnect2.Click += miniConnect2_Click;
            ResumeLayout(false);
            PerformLayout();
        }

        private static T Put<T>(Control parent, T control, int x, int y, int width) where T : Control
        {
            control.Location = new Point(x, y);
            if (width > 0)
                control.Width = width;
            parent.Controls.Add(control);
            return control;
        }

        private static void Caption(Control parent, string text, int x, int y)
        {
            Put(parent, new Label { Text = text, AutoSize = true }, x, y + 3, 0);
        }

        private static TabPage Page(TabControl tabs, string text)
        {
            var page = new TabPage(text);
            tabs.TabPages.Add(page);
            return page;
        }

        private static ComboBox Items(ComboBox box, params string[] items)
        {
            box.Items.AddRange(items);
            return box;
        }

        // Phone numbers: Text is the ten digits after "+7".
        private static MaskedTextBox Phone(Control parent, int x, int y)
        {
            return Put(parent, new MaskedTextBox { Mask = "+7(000)000-00-00", TextMaskFormat = MaskFormat.ExcludePromptAndLiterals }, x, y, 120);
        }

        private static MaskedTextBox Time(Control parent, int x, int y)
        {
            return Put(parent, new MaskedTextBox { Mask = "00:00" }, x, y, 50);
        }

        private static NumericUpDown Number(Control parent, int x, int y, int maximum)
        {
            return Put(parent, new NumericUpDown { Maximum = maximum }, x, y, 60);
        }

        // A grid of port settings: the set number and its parameters. Each cell is locked as its
        // row is added, because Mono lets a read-only row win over a cell unlocked later;
        // lite_Pro_Click unlocks the two user sets. The columns don't sort, as the handlers
        // take each set by its row.
        private static DataGridView PortSets(Control parent, int x)
        {
            var grid = Put(parent, new DataGridView { Height = 420, AllowUserToAddRows = false, RowHeadersVisible = false }, x, 45, 270);
            grid.RowsAdded += (sender, e) =>
            {
                for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
                    foreach (DataGridViewCell cell in grid.Rows[i].Cells)
                        cell.ReadOnly = true;
            };
            grid.Columns.Add("set", "Набор");
            grid.Columns.Add("value", "Параметры");
            grid.Columns[0].Width = 70;
            grid.Columns[1].Width = 180;
            foreach (DataGridViewColumn column in grid.Columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            return grid;
        }
    }
}
