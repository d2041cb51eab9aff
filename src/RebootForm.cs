using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace EvvoLia {
    /// <summary>
    /// Borderless, fixed-size dialog that asks whether to restart now. Load replaces the designer
    /// texts with strings picked by the culture's LCID, and the window can be dragged by its
    /// background or by either label.
    /// </summary>
    public class RebootForm : Form {
        public RebootForm() {
            InitializeComponent();
        }
        /// <summary>
        /// Shared by the form and both labels. Windows Forms captures the mouse on MouseDown, so
        /// the matching MouseUp reaches the same control and clears the flag.
        /// </summary>
        bool dragging;
        /// <summary>
        /// Cursor position at MouseDown, in the clicked control's own client coordinates, not the
        /// form's.
        /// </summary>
        Point offset;
        private PictureBox pictureBox1;
        private Label label2;
        private Button button3;
        private Button button2;
        private Button button1;
        private Label label1;
        private Container components;

        /// <summary>
        /// Standard designer dispose pattern. The finally block makes base.Dispose run even if
        /// disposing the component container throws.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    if (components != null) {
                        components.Dispose();
                    }
                } finally {
                    base.Dispose(true);
                }
                return;
            }
            base.Dispose(false);
        }

        /// <summary>
        /// Min and max size are both 640x288 and AutoScaleMode is None, so the layout never
        /// rescales. The absolute control positions depend on that. The designer texts for label1,
        /// label2, button1 and button3 are overwritten in RebootForm_Load.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RebootForm));
            pictureBox1 = new PictureBox();
            label2 = new Label();
            button3 = new Button();
            button2 = new Button();
            button1 = new Button();
            label1 = new Label();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // pictureBox1
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.BackgroundImage = (Image)resources.GetObject("pictureBox1.BackgroundImage");
            pictureBox1.ImeMode = ImeMode.NoControl;
            pictureBox1.Location = new Point(20, 20);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(66, 20);
            pictureBox1.TabIndex = 24;
            pictureBox1.TabStop = false;
            // label2
            label2.BackColor = Color.Transparent;
            label2.Font = new Font("Microsoft YaHei UI", 10.2f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            label2.ForeColor = Color.White;
            label2.Location = new Point(100, 20);
            label2.Name = "label2";
            label2.Size = new Size(424, 31);
            label2.TabIndex = 23;
            label2.Text = "Firmware Update Tool";
            label2.MouseDown += new MouseEventHandler(label2_MouseDown);
            label2.MouseMove += new MouseEventHandler(label2_MouseMove);
            label2.MouseUp += new MouseEventHandler(label2_MouseUp);
            // button3
            button3.BackgroundImage = (Image)resources.GetObject("button3.BackgroundImage");
            button3.Cursor = Cursors.Hand;
            button3.FlatAppearance.BorderSize = 0;
            button3.FlatStyle = FlatStyle.Flat;
            button3.Font = new Font("Microsoft YaHei UI", 10.2f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            button3.ForeColor = Color.White;
            button3.Location = new Point(325, 225);
            button3.Name = "button3";
            button3.Size = new Size(136, 32);
            button3.TabIndex = 22;
            button3.Text = "Yes";
            button3.UseVisualStyleBackColor = true;
            button3.Click += new EventHandler(button3_Click);
            // button2
            button2.BackColor = Color.Transparent;
            button2.BackgroundImage = (Image)resources.GetObject("button2.BackgroundImage");
            button2.Cursor = Cursors.Hand;
            button2.FlatAppearance.BorderSize = 0;
            button2.FlatStyle = FlatStyle.Flat;
            button2.Location = new Point(580, 0);
            button2.Name = "button2";
            button2.Size = new Size(60, 40);
            button2.TabIndex = 21;
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            // button1
            button1.BackgroundImage = (Image)resources.GetObject("button1.BackgroundImage");
            button1.Cursor = Cursors.Hand;
            button1.FlatAppearance.BorderSize = 0;
            button1.FlatStyle = FlatStyle.Flat;
            button1.Font = new Font("Microsoft YaHei UI", 10.2f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            button1.ForeColor = Color.White;
            button1.Location = new Point(475, 225);
            button1.Name = "button1";
            button1.Size = new Size(136, 32);
            button1.TabIndex = 20;
            button1.Text = "No";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // label1
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Microsoft YaHei UI", 10.2f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            label1.ForeColor = Color.White;
            label1.Location = new Point(20, 70);
            label1.Name = "label1";
            label1.Size = new Size(591, 120);
            label1.TabIndex = 19;
            label1.Text = "You must restart your computer before the new settings will take effect. Do you want to restart your computer now ?";
            label1.MouseDown += new MouseEventHandler(label1_MouseDown);
            label1.MouseMove += new MouseEventHandler(label1_MouseMove);
            label1.MouseUp += new MouseEventHandler(label1_MouseUp);
            // RebootForm
            AutoScaleMode = AutoScaleMode.None;
            BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            ClientSize = new Size(640, 288);
            Controls.Add(pictureBox1);
            Controls.Add(label2);
            Controls.Add(button3);
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MaximumSize = new Size(640, 288);
            MinimizeBox = false;
            MinimumSize = new Size(640, 288);
            Name = "RebootForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "BRIVERIA BIOS Installer";
            TopMost = true;
            Load += new EventHandler(RebootForm_Load);
            Shown += new EventHandler(RebootForm_Shown);
            MouseDown += new MouseEventHandler(RebootForm_MouseDown);
            MouseMove += new MouseEventHandler(RebootForm_MouseMove);
            MouseUp += new MouseEventHandler(RebootForm_MouseUp);
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Sets the visible texts for the culture. It runs before the first paint, so the designer
        /// texts are never shown.
        /// </summary>
        private void RebootForm_Load(object sender, EventArgs e) {

            BringToFront();
            // Set again here because Shown sets it once more. Each assignment re-asserts the
            // topmost z-order.
            TopMost = true;

            // LCID of the current thread's culture, an integer such as 1033. Any LCID not listed
            // in a switch falls to its default branch.
            int currentCulture = Application.CurrentCulture.LCID;
            string message;

            // The default label sits among the English cases and the sections after it still match
            // normally. Its position does not matter in C#. The listed English LCIDs give the same
            // result as any unknown LCID.
            switch (currentCulture) {
                case 1028: //zh-TW
                case 3076: //zh-HK
                    message = "需要重新啟動系統才能使變更生效。立即重啟？";
                    break;
                case 2052: //zh-CN
                    message = "需要重新启动系统才能使变更生效。立即重启？";
                    break;
                case 1029: //cs-CZ
                    message = "Aby se změny projevily, musíte systém restartovat. Restartovat nyní?";
                    break;
                case 1035: //fi-FI
                    message = "Järjestelmä täytyy käynnistää uudelleen, jotta muutokset astuvat voimaan. Käynnistetäänkö uudelleen nyt?";
                    break;
                case 1043: //nl-NL
                case 2067: //nl-BE
                    message = "U moet het systeem opnieuw opstarten om de wijzigingen van kracht te laten worden. Nu opnieuw opstarten?";
                    break;
                case 1044: //nb-NO
                case 2068: //nn-NO
                    message = "Du må starte systemet på nytt for at endringene skal aktiveres. Starte på nytt nå?";
                    break;
                case 1053: //sv-SE
                case 2077: //sv-FI
                    message = "För att ändringarna ska verkställas behöver du starta om systemet. Starta om nu?";
                    break;
                case 1031: //de-DE
                case 2055: //de-CH
                case 3079: //de-AT
                case 4103: //de-LU
                case 5127: //de-LI
                    message = "Sie müssen das System neu starten, damit die Änderungen wirksam werden. Möchten Sie jetzt neu starten?";
                    break;
                case 1033: //en-US 
                case 1074: //tn-ZA
                case 1081: //hi-IN 
                case 2057: //en-GB 
                case 3081: //en-AU 
                case 4105: //en-CA 
                case 5129: //en-NZ 
                case 6153: //en-IE 
                case 7177: //en-ZA 
                case 8201: //en-JM 
                case 9225: //en-029 
                case 10249: //en-BZ 
                case 11273: //en-TT 
                case 12297: //en-ZW 
                case 13321: //en-PH 
                case 14345: //en-ID
                case 15369: //en-HK 
                case 16393: //en-IN 
                case 17417: //en-MY 
                case 18441: //en-SG 
                case 19465: //en-AE 
                case 20489: //en-BH
                default:
                    message = "You need to restart the system for the changes to take effect. Restart now?";
                    break;
                case 1034: //es-ES_tradnl
                case 2058: //es-MX
                case 4106: //es-GT
                case 5130: //es-CR
                case 6154: //es-PA
                case 7178: //es-DO
                case 8202: //es-VE
                case 9226: //es-CO
                case 10250: //es-PE
                case 11274: //es-AR
                case 12298: //es-EC
                case 13322: //es-CL
                case 14346: //es-UY
                case 15370: //es-PY
                case 16394: //es-BO
                case 17418: //es-SV
                case 18442: //es-HN
                case 19466: //es-NI
                case 20490: //es-PR
                    message = "Es necesario reiniciar el sistema para aplicar los cambios. ¿Desea reiniciar ahora?";
                    break;
                case 1036: //fr-FR
                case 2060: //fr-BE
                case 3084: //fr-CA
                case 4108: //fr-CH
                case 5132: //fr-LU
                    message = "Vous devez redémarrer le système pour que les modifications prennent effet. Redémarrer maintenant?";
                    break;
                case 1040: //it-IT
                case 2064: //it-CH
                    message = "È necessario riavviare il sistema perché le modifiche abbiano effetto. Riavviare ora?";
                    break;
                case 1042: //ko-kr
                // Has no culture comment. It shares the strings of 1042.
                case 2066:
                    message = "변경 사항을 적용하려면 시스템을 다시 시작해야 합니다. 지금 다시 시작할까요?";
                    break;
                case 1049: //ru-RU
                case 2073: //ru-MD
                    message = "Вам нужно перезагрузить систему для применения изменений";
                    break;
                case 1058: //uk-UA
                    message = "Вам необхідно перезавантажити систему, щоб активувати зміни. Перезапустити зараз?";
                    break;
                case 1046: //pt-BR
                case 2070: //pt-PT
                    message = "Terá de reiniciar o sistema para que as alterações sejam implementadas. Reiniciar agora?";
                    break;
                case 1041: //ja-JP
                    message = "変更を有効にするには、システムを再起動する必要があります。今すぐ再起動しますか？";
                    break;
                case 1055: //tr-TR
                    message = "Değişikliklerin geçerli olması için sistemi yeniden başlatmanız gerekir. Şimdi yeniden başlatılsın mı?";
                    break;
            }
            // The label is 591x120 and does not auto-size. A longer translation has to fit in that
            // box.
            label1.Text = message;

            string okText;
            // A different mapping from the message switch. Most languages get "OK" here, and a few
            // have their own word.
            switch (currentCulture) {
                case 1028: //zh-TW
                case 3076: //zh-HK
                    okText = "確定";
                    break;
                case 2052: //zh-CN
                    okText = "确定";
                    break;
                case 1029: //cs-CZ
                    okText = "OK";
                    break;
                case 1035: //fi-FI
                case 1043: //nl-NL
                case 2067: //nl-BE
                case 1044: //nb-NO
                case 2068: //nn-NO
                case 1053: //sv-SE
                case 2077: //sv-FI
                    okText = "OK";
                    break;
                case 1031: //de-DE
                case 2055: //de-CH
                case 3079: //de-AT
                case 4103: //de-LU
                case 5127: //de-LI
                    okText = "OK";
                    break;
                case 1033: //en-US 
                case 1074: //tn-ZA
                case 1081: //hi-IN 
                case 2057: //en-GB 
                case 3081: //en-AU 
                case 4105: //en-CA 
                case 5129: //en-NZ 
                case 6153: //en-IE 
                case 7177: //en-ZA 
                case 8201: //en-JM 
                case 9225: //en-029 
                case 10249: //en-BZ 
                case 11273: //en-TT 
                case 12297: //en-ZW 
                case 13321: //en-PH 
                case 14345: //en-ID
                case 15369: //en-HK 
                case 16393: //en-IN 
                case 17417: //en-MY 
                case 18441: //en-SG 
                case 19465: //en-AE 
                case 20489: //en-BH
                default:
                    okText = "OK";
                    break;
                case 1034: //es-ES_tradnl
                case 2058: //es-MX
                case 4106: //es-GT
                case 5130: //es-CR
                case 6154: //es-PA
                case 7178: //es-DO
                case 8202: //es-VE
                case 9226: //es-CO
                case 10250: //es-PE
                case 11274: //es-AR
                case 12298: //es-EC
                case 13322: //es-CL
                case 14346: //es-UY
                case 15370: //es-PY
                case 16394: //es-BO
                case 17418: //es-SV
                case 18442: //es-HN
                case 19466: //es-NI
                case 20490: //es-PR
                    okText = "Aplicar";
                    break;
                case 1036: //fr-FR
                case 2060: //fr-BE
                case 3084: //fr-CA
                case 4108: //fr-CH
                case 5132: //fr-LU
                    okText = "OK";
                    break;
                case 1040: //it-IT
                case 2064: //it-CH
                    okText = "OK";
                    break;
                case 1042: //ko-kr
                case 2066:
                    okText = "확인";
                    break;
                case 1049: //ru-RU
                case 2073: //ru-MD
                    okText = "ОК";
                    break;
                case 1058: //uk-UA
                    okText = "OK";
                    break;
                case 1046: //pt-BR
                case 2070: //pt-PT
                    okText = "OK";
                    break;
                case 1041: //ja-JP
                    okText = "OK";
                    break;
                case 1055: //tr-TR
                    okText = "Tamam";
                    break;
            }
            button3.Text = okText;

            string cancelText;
            // The Chinese LCIDs share one string here, while the message switch splits traditional
            // and simplified.
            switch (currentCulture) {
                case 1028: //zh-TW
                case 3076: //zh-HK
                case 2052: //zh-CN
                    cancelText = "取消";
                    break;
                case 1029: //cs-CZ
                    cancelText = "Zrušit";
                    break;
                case 1035: //fi-FI
                    cancelText = "Peruuta";
                    break;
                case 1043: //nl-NL
                case 2067: //nl-BE
                    cancelText = "Annuleren";
                    break;
                case 1044: //nb-NO
                case 2068: //nn-NO
                case 1053: //sv-SE
                case 2077: //sv-FI
                    cancelText = "Avbryt";
                    break;
                case 1031: //de-DE
                case 2055: //de-CH
                case 3079: //de-AT
                case 4103: //de-LU
                case 5127: //de-LI
                    cancelText = "Abbrechen";
                    break;
                case 1033: //en-US 
                case 1074: //tn-ZA
                case 1081: //hi-IN 
                case 2057: //en-GB 
                case 3081: //en-AU 
                case 4105: //en-CA 
                case 5129: //en-NZ 
                case 6153: //en-IE 
                case 7177: //en-ZA 
                case 8201: //en-JM 
                case 9225: //en-029 
                case 10249: //en-BZ 
                case 11273: //en-TT 
                case 12297: //en-ZW 
                case 13321: //en-PH 
                case 14345: //en-ID
                case 15369: //en-HK 
                case 16393: //en-IN 
                case 17417: //en-MY 
                case 18441: //en-SG 
                case 19465: //en-AE 
                case 20489: //en-BH
                default:
                    cancelText = "Cancel";
                    break;
                case 1034: //es-ES_tradnl
                case 2058: //es-MX
                case 4106: //es-GT
                case 5130: //es-CR
                case 6154: //es-PA
                case 7178: //es-DO
                case 8202: //es-VE
                case 9226: //es-CO
                case 10250: //es-PE
                case 11274: //es-AR
                case 12298: //es-EC
                case 13322: //es-CL
                case 14346: //es-UY
                case 15370: //es-PY
                case 16394: //es-BO
                case 17418: //es-SV
                case 18442: //es-HN
                case 19466: //es-NI
                case 20490: //es-PR
                    cancelText = "Cancelar";
                    break;
                case 1036: //fr-FR
                case 2060: //fr-BE
                case 3084: //fr-CA
                case 4108: //fr-CH
                case 5132: //fr-LU
                    cancelText = "Annuler";
                    break;
                case 1040: //it-IT
                case 2064: //it-CH
                    cancelText = "Annulla";
                    break;
                case 1042: //ko-kr
                case 2066:
                    cancelText = "취소";
                    break;
                case 1049: //ru-RU
                case 2073: //ru-MD
                    cancelText = "Отменить";
                    break;
                case 1058: //uk-UA
                    cancelText = "Скасувати";
                    break;
                case 1046: //pt-BR
                case 2070: //pt-PT
                    cancelText = "Cancelar";
                    break;
                case 1041: //ja-JP
                    cancelText = "キャンセル";
                    break;
                case 1055: //tr-TR
                    cancelText = "İptal et";
                    break;
            }
            button1.Text = cancelText;

            string title;
            // Only the cultures listed here get a translated title. Cultures that are handled
            // above but absent here fall to the English default, for example cs-CZ, fi-FI, nl-NL,
            // sv-SE, it-IT and tr-TR.
            switch (currentCulture) {
                case 1028: //zh-TW
                case 2052: //zh-CN
                case 3076: //zh-HK
                    title = "Firmware 更新工具";
                    break;
                default:
                    title = "Firmware Update Tool";
                    break;
                case 1031: //de-DE
                case 2055: //de-CH
                case 3079: //de-AT
                case 4103: //de-LU
                case 5127: //de-LI
                    title = "Firmware-Update-Tool";
                    break;
                case 1034: //es-ES_tradnl
                case 2058: //es-MX
                case 4106: //es-GT
                case 5130: //es-CR
                case 6154: //es-PA
                case 7178: //es-DO
                case 8202: //es-VE
                case 9226: //es-CO
                case 10250: //es-PE
                case 11274: //es-AR
                case 12298: //es-EC
                case 13322: //es-CL
                case 14346: //es-UY
                case 15370: //es-PY
                case 16394: //es-BO
                case 17418: //es-SV
                case 18442: //es-HN
                case 19466: //es-NI
                case 20490: //es-PR
                    title = "Herramienta de actualización de Firmware";
                    break;
                case 1036: //fr-FR
                case 2060: //fr-BE
                case 3084: //fr-CA
                case 4108: //fr-CH
                case 5132: //fr-LU
                    title = "Outil de mise à jour du Firmware";
                    break;
                case 1042: //ko-kr
                case 2066:
                    title = "Firmware 업데이트 도구";
                    break;
                case 1041: //ja-JP
                    title = "Firmware ファームウェア アップデート ツール";
                    break;
                case 1046: //pt-BR
                case 2070: //pt-PT
                    title = "Ferramenta de atualização de Firmware";
                    break;
                case 1049: //ru-RU
                case 2073: //ru-MD
                    title = "Утилита для обновления Firmware";
                    break;
                case 1058: //uk-UA
                    title = "Інструмент оновлення Firmware";
                    break;
            }
            label2.Text = title;
        }

        private void RebootForm_MouseDown(object sender, MouseEventArgs e) {
            dragging = true;
            // Stored in the form's client coordinates. This matters only because the form handler
            // uses the form's own frame.
            offset = new Point(e.X, e.Y);
        }
        private void RebootForm_MouseMove(object sender, MouseEventArgs e) {
            if (dragging) {
                // e.Location is in form client coordinates. On a borderless form the client origin
                // equals Location, so the next line moves the window by the cursor's travel since
                // MouseDown. Example: a press at (30,10) and a move to (35,12) shift the window by
                // (+5,+2).
                Point currentScreenPos = PointToScreen(e.Location);
                Location = new Point(currentScreenPos.X - offset.X, currentScreenPos.Y - offset.Y);
            }
        }
        private void RebootForm_MouseUp(object sender, MouseEventArgs e) {
            dragging = false;
        }
        /// <summary>
        /// Runs once, after the first show. Focus gives keyboard input to the dialog.
        /// </summary>
        private void RebootForm_Shown(object sender, EventArgs e) {
            BringToFront();
            TopMost = true;
            Focus();
            TopMost = true;
        }
        /// <summary>
        /// Same drag logic as the form handlers. The offset is in label2's coordinates.
        /// </summary>
        private void label2_MouseDown(object sender, MouseEventArgs e) {
            dragging = true;
            offset = new Point(e.X, e.Y);
        }
        private void label2_MouseMove(object sender, MouseEventArgs e) {
            if (dragging) {
                // e.Location is in label2's coordinates but is converted through the form's
                // PointToScreen. The label offset is the same in the offset and in e.Location, so
                // it cancels out. The window still moves by exactly the cursor's travel. This
                // holds only while the offset and e.Location are taken from the same control.
                Point currentScreenPos = PointToScreen(e.Location);
                Location = new Point(currentScreenPos.X - offset.X, currentScreenPos.Y - offset.Y);
            }
        }
        private void label2_MouseUp(object sender, MouseEventArgs e) {
            dragging = false;
        }
        /// <summary>
        /// Same drag pattern as label2. label1 covers most of the text area, so it handles the drag
        /// there.
        /// </summary>
        private void label1_MouseDown(object sender, MouseEventArgs e) {
            dragging = true;
            offset = new Point(e.X, e.Y);
        }
        private void label1_MouseMove(object sender, MouseEventArgs e) {
            if (dragging) {
                Point currentScreenPos = PointToScreen(e.Location);
                Location = new Point(currentScreenPos.X - offset.X, currentScreenPos.Y - offset.Y);
            }
        }
        private void label1_MouseUp(object sender, MouseEventArgs e) {
            dragging = false;
        }
        /// <summary>
        /// Starts an immediate system restart through the Windows shutdown command, then closes the
        /// dialog.
        /// </summary>
        private void button3_Click(object sender, EventArgs e) {
            Process reboot = new Process();
            reboot.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            reboot.StartInfo.CreateNoWindow = true;
            // CreateNoWindow takes effect only when UseShellExecute is false. With it, no console
            // window flashes before the restart.
            reboot.StartInfo.UseShellExecute = false;
            reboot.StartInfo.RedirectStandardOutput = false;
            reboot.StartInfo.FileName = "shutdown";
            // /r requests a restart instead of a power-off. /t 0 sets a zero-second delay, so the
            // restart begins as soon as the command runs, with no countdown.
            reboot.StartInfo.Arguments = @"/r /t 0";
            // Throws if the process cannot be started. In that case the following Close does not
            // run and the dialog stays open.
            reboot.Start();
            // Closes the dialog right after the command is launched. Whether the restart succeeded
            // is not checked.
            Close();
        }
        /// <summary>
        /// Closes the dialog without restarting. Nothing is started or scheduled.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            Close();
        }
        private void button2_Click(object sender, EventArgs e) {
            // Works even though MinimizeBox is false. That property only controls the caption
            // button, which this borderless form does not draw.
            WindowState = FormWindowState.Minimized;
        }
    }
}
