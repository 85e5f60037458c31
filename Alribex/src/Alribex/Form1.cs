/*
 * Runs a hidden window whose tray icon menu shows the connection and battery state of the tracking
 * devices and offers settings and tool launchers. Form1_Load loads the settings and a language
 * file, registers the connect, disconnect and home callbacks with Valrevio_HID, starts the device
 * search and a background thread that watches for certain named processes, and then hides the
 * form. Connection state lives in isconnect, type and the three battery fields. The UI thread, the
 * device callbacks, the thread that ReconnectDevice starts and a poll thread that runs while the
 * menu is open all share that state. Closing the window only hides it, so the process ends through
 * the Exit item or an update launch.
 */
using log4net;
using System;
using System.CodeDom;
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Log4Net.SoftLogger;
using System.Threading;
using System.Management;
using VRE.Vridge.API.Client.Proxy;

namespace Alribex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Replaced by a new Configuration on every LoadConfiguration call. The menu handlers and
        /// RiftcatMonitor read it, and only the Exit and language handlers write it back with
        /// WriteConfig.
        /// </summary>
        private Configuration config;
        /// <summary>
        /// Field initializers run before the constructor body, so each bitmap is loaded from a path
        /// relative to the working directory before InitializeComponent. A missing file under icon/
        /// makes construction of the form throw.
        /// </summary>
        private Bitmap connImage = new Bitmap("icon/CONNEC.png");
        private Bitmap disconnImage = new Bitmap("icon/UNCONNEC.png");
        /// <summary>
        /// One check-mark bitmap shared by every selectable item. An item counts as chosen when its
        /// Image is set and as unchosen when Image is null, and SetConfiguration relies on that
        /// null test.
        /// </summary>
        private Bitmap checkImage = new Bitmap("icon/check.png");
        private Bitmap deviceConnImage = new Bitmap("icon/device_conn.png");
        private Bitmap deviceDisconnImage = new Bitmap("icon/device_disconn.png");
        private Bitmap upgradeImage = new Bitmap("icon/upgrade.png");
        private Bitmap languageImage = new Bitmap("icon/language.png");
        private Bitmap helpImage = new Bitmap("icon/help.png");
        private Bitmap updateImage = new Bitmap("icon/update.png");
        private Valrevio_HID.FuncCallBack disconnectCallBack;
        private Valrevio_HID.FuncCallBack connectedCallBack;
        private Valrevio_HID.FuncCallBack homeset;
        /// <summary>
        /// Last device type read by ReconnectDevice. contextMenuStrip1_Opening refreshes the status
        /// rows only when deviceTypeID equals the HMD-and-controller value, and
        /// DisConnectedCallBack replaces this object on disconnect.
        /// </summary>
        private DeviceIDS type;
        /// <summary>
        /// The battery fields start at 255, so the first valid reading, which is always below 255,
        /// wins the minimum in contextMenuStrip1_Opening. After that a shown level can only fall,
        /// until DisConnectedCallBack sets 255 again.
        /// </summary>
        private int basestationEnergy = 255;
        private int controller1Energy = 255;
        private int controller2Energy = 255;
        /// <summary>
        /// Poll thread, created anew on each menu Opened event and aborted on Closed.
        /// </summary>
        Thread updateConnect;
        /// <summary>
        /// Started once in Form1_Load; Exit aborts it if it is still running.
        /// </summary>
        Thread riftcatMonitor;
        /// <summary>
        /// ReconnectDevice sets this and DisConnectedCallBack clears it. SetLanguage reads it to
        /// choose between resetting the status rows and running ReconnectDevice again.
        /// </summary>
        bool isconnect;
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Because OnClosing cancels every close, this is where the form ends the process on the
        /// user's request. Settings are written first, then the update listener is removed, the
        /// monitor thread aborted and the device closed, and the tray icon is hidden before
        /// Environment.Exit.
        /// </summary>
        private void Exit_ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                config.WriteConfig();
                RemoveEvents();
                riftcatMonitor.Abort();
                Valrevio_HID.CloseValrevioDevice();
                notifyIcon1.Visible = false;
                Loger.Instance.Info("VALREVIO Soft:VALREVIO driver exit");
                System.Environment.Exit(0);
            }
            catch (Exception ex)
            {
                // A failure at any step is logged, reported and rethrown, so the steps after it
                // and Environment.Exit do not run.
                Loger.Instance.Error("VALREVIO Soft:VALREVIO driver exit with error:"+ex.Message);
                HttpServer.CatchException("cs81:"+ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Compares the installed version with the server version. For example, installed 1.5
        /// against server 1.7 prompts, installed 2.0 against server 1.9 does not, and installed 1.7
        /// against 1.7 shows the no-update message.
        /// </summary>
        private void CheckUpdate_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A lower main version than the server's triggers the prompt. The second number
            // counts only when the main numbers are equal.
            if (config.setting.main_version < HttpServer.pcMainVersion)
            {
                ShowSoftUpload();
            }
            else if (config.setting.main_version == HttpServer.pcMainVersion && config.setting.second_version < HttpServer.pcSecondVersion)
            {
                ShowSoftUpload();
            }
            else
            {
                MessageBox.Show(GlobalClass.language.PCNeedNOUpload);
            }
        }

        /// <summary>
        /// Asks a Yes/No question, and No does nothing. On Yes it starts AutoUpload.exe from the
        /// working directory, hides the tray icon and ends this process at once, without calling
        /// config.WriteConfig.
        /// </summary>
        private void ShowSoftUpload()
        {
            if (MessageBox.Show(GlobalClass.language.PCNeedUpload, GlobalClass.language.CheckUpload, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Process.Start("AutoUpload.exe");
                notifyIcon1.Visible = false;
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// The order matters. The choice is written, then read back into a new Configuration.
        /// SetConfiguration then builds GlobalClass.language from the chosen file,
        /// LoadLanguagePackage fills it, and only then can SetLanguage read its strings.
        /// WriteConfig also stores other in-memory changes such as riftcat_setting.
        /// </summary>
        private void Chinese_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            config.setting.language_setting = (int)enum_Language.Chinese_Simple;
            config.WriteConfig();
            LoadConfiguration();
            SetConfiguration();
            LoadLanguagePackage();
            SetLanguage();
        }

        /// <summary>
        /// Same sequence as the Chinese handler, with the English value. SetLanguage's language
        /// switch moves the check mark.
        /// </summary>
        private void English_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            config.setting.language_setting = (int)enum_Language.English;
            config.WriteConfig();
            LoadConfiguration();
            SetConfiguration();
            LoadLanguagePackage();
            SetLanguage();
        }

        /// <summary>
        /// Starts the updater under noloupdate in the working directory. A failure, such as a
        /// missing file, is shown and reported but not rethrown, so the tray app keeps running.
        /// </summary>
        private void HardwareUpdate_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process updateProcess = new Process();
                updateProcess.StartInfo.FileName = Environment.CurrentDirectory + "/noloupdate/VALREVIO_UPDATE.exe";
                updateProcess.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                HttpServer.CatchException("cs149:"+ex.Message);
            }
        }

        /// <summary>
        /// Cancelling turns every close request into a hide, so the form, the tray icon and the
        /// threads stay alive.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            //退出时执行的操作
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// Refreshes the status rows from the device. UpdateConnect also calls it with null
        /// arguments every 100 ms, and ReconnectDevice calls it once; this works because neither
        /// sender nor e is read. It does nothing unless type holds the HMD-and-controller device
        /// type.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (type.deviceTypeID == (int)ConnectDeviceType.CONNECT_DEVICE_HMDANDCONTROLLER)
            {
                #region 设置硬件版本接口

                // SetVID runs before any version field is read below.
                Valrevio_HID.SetVID();

                int hmdHardwareVersion = Valrevio_HID.ValrevioDeviceVersionMessage().hmdHardwareVId;
                // A version above 0 marks the HMD as connected. At 0 or below, the HMD row keeps
                // whatever text and image it had before.
                if (hmdHardwareVersion > 0)
                {
                    SetHmdStatusToolStripMenuItem(GlobalClass.language.Connect, false, 0);
                    HmdStatus_ToolStripMenuItem.Image = deviceConnImage;

                    // For HMD version 2 with station hardware 3, the primary value is split into
                    // two base-16 digits. For example, 53 gives secondary 53 % 16 = 5 and primary
                    // 53 / 16 = 3.
                    if (hmdHardwareVersion == 2)
                    {
                        if (Valrevio_HID.ValrevioDeviceVID.stationHardwareVId == 3)
                        {
                            Valrevio_HID.ValrevioDeviceVID.stationSecondarySoftwareVId = Valrevio_HID.ValrevioDeviceVID.stationCtrPrimarySoftwareVId % 16;
                            Valrevio_HID.ValrevioDeviceVID.stationCtrPrimarySoftwareVId = Valrevio_HID.ValrevioDeviceVID.stationCtrPrimarySoftwareVId / 16;
                        }
                    }
                    else if (hmdHardwareVersion == 3)
                    {
                        // For HMD version 3 with station hardware 2, the secondary value moves
                        // into the primary field and the secondary becomes 0.
                        if (Valrevio_HID.ValrevioDeviceVID.stationHardwareVId == 2)
                        {
                            Valrevio_HID.ValrevioDeviceVID.stationCtrPrimarySoftwareVId = Valrevio_HID.ValrevioDeviceVID.stationSecondarySoftwareVId;
                            Valrevio_HID.ValrevioDeviceVID.stationSecondarySoftwareVId = 0;
                        }
                    }
                }

                #endregion

                //左控制器电量
                if (Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.LEFT_CONTROLLER) == 0 || Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.LEFT_CONTROLLER) == 255)
                {
                    // A left controller battery reading of 0 or 255 shows the row as not
                    // connected, with no level.
                    SetLeftControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                    LeftControllerStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                }
                else
                {
                    // Keeps the lowest reading since the last disconnect, clamped to 100. For
                    // example, readings of 80, then 65, then 90 show 80 (high), then 65 (medium),
                    // then still 65 (medium). A first reading of 120 becomes min(120, 255) = 120
                    // and is then clamped to 100.
                    controller1Energy = Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.LEFT_CONTROLLER) < controller1Energy ? Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.LEFT_CONTROLLER) : controller1Energy;
                    if(controller1Energy > 100)
                    {
                        controller1Energy = 100;
                    }
                    SetLeftControllerStatusToolStripMenuItem(GlobalClass.language.Connect, true, controller1Energy);
                    LeftControllerStatus_ToolStripMenuItem.Image = deviceConnImage;
                }

                //右控制器电量
                if (Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.RIGHT_CONTROLLER) == 0 || Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.RIGHT_CONTROLLER) == 255)
                {
                    // The right controller uses the same 0 or 255 rule for not connected.
                    SetRightControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                    RightControllerStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                }
                else
                {
                    // Same lowest-reading-then-clamp rule, kept in controller2Energy.
                    controller2Energy = Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.RIGHT_CONTROLLER) < controller2Energy ? Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.RIGHT_CONTROLLER) : controller2Energy;
                    if (controller2Energy > 100)
                    {
                        controller2Energy = 100;
                    }
                    SetRightControllerStatusToolStripMenuItem(GlobalClass.language.Connect, true, controller2Energy);
                    RightControllerStatus_ToolStripMenuItem.Image = deviceConnImage;
                }

                //基站电量
                if (Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.BASE_STATION) == 0 || Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.BASE_STATION) == 255)
                {
                    // The base station uses the same 0 or 255 rule for not connected.
                    SetBaseStationStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                    BaseStationStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                }
                else
                {
                    // Same lowest-reading-then-clamp rule, kept in basestationEnergy.
                    basestationEnergy = Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.BASE_STATION) < basestationEnergy ? Valrevio_HID.ValrevioDeviceBattery((int)ValrevioControllerType.BASE_STATION) : basestationEnergy;
                    if (basestationEnergy > 100)
                    {
                        basestationEnergy = 100;
                    }
                    SetBaseStationStatusToolStripMenuItem(GlobalClass.language.Connect, true, basestationEnergy);
                    BaseStationStatus_ToolStripMenuItem.Image = deviceConnImage;
                }
            }
        }

        /// <summary>
        /// Startup runs in a fixed order: tracking offset, event listener, settings and language,
        /// initial images and texts, OpenVR paths, device callbacks, menu renderer, device search,
        /// monitor thread, tray icon, then hiding. Any exception along the way is logged, reported
        /// and shown, and then the process ends.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            Loger.Instance.Info("VALREVIO Soft:VALREVIO driver begin");
            try
            {
                #region virtual tracker

                Vector3 vector3 = new Vector3();
                vector3.x = 0.0f;
                vector3.y = 0.08f;
                vector3.z = 0.062f;
                // RiftcatMonitor sets these same offset values again, under a different label,
                // once a matching process appears.
                Valrevio_HID.setHmdTrackingCenter(vector3, "NOLOPC_USER");
                // This static switch turns off the WinForms cross-thread check for every control.
                // That lets worker threads such as ReconnectDevice's and UpdateConnect set menu
                // item properties directly, without the InvalidOperationException the check
                // raises.
                Control.CheckForIllegalCrossThreadCalls = false;

                #endregion

                #region EventListen

                // Registers PromptUpdate for the update event; RemoveEvents in the Exit handler
                // undoes it.
                AddEvents();

                #endregion

                HttpServer.UploadSoftWare();

                #region init
                Loger.Instance.Info("VALREVIO Soft:Load Configuration...");
                // These four calls must stay in this order: the config first, then the Language
                // object chosen from it, then that object's contents, and finally the menu texts
                // that read them.
                LoadConfiguration();
                Loger.Instance.Info("VALREVIO Soft:Set Configuration...");
                SetConfiguration();
                Loger.Instance.Info("VALREVIO Soft:Load LanguagePackagen...");
                LoadLanguagePackage();
                Loger.Instance.Info("VALREVIO Soft:Set Language...");
                SetLanguage();

                Status_toolStripMenuItem.Image = disconnImage; //判断连接状态
                HardwareUpdate_ToolStripMenuItem.Image = upgradeImage;
                Language_ToolStripMenuItem.Image = languageImage;
                HelpAndSupport_ToolStripMenuItem.Image = helpImage;
                CheckUpdate_ToolStripMenuItem.Image = updateImage;

                // Every device row starts with the disconnected image and not-connected text until
                // ReconnectDevice or the Opening handler reports otherwise.
                HmdStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                LeftControllerStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                RightControllerStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                BaseStationStatus_ToolStripMenuItem.Image = deviceDisconnImage;

                SetBaseStationStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                SetHmdStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                SetLeftControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                SetRightControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                #endregion

                #region registry openvr
                // Returns early, doing nothing, when the openvr folder or its paths file is
                // missing.
                AddOpenvrConfig();
                Loger.Instance.Info("VALREVIO Soft:Add Openvr Config...");
                #endregion

                #region CallBack
                // The delegates are stored in fields so they stay referenced for as long as the
                // form lives, after being handed to Valrevio_HID.
                disconnectCallBack = DisConnectedCallBack;
                connectedCallBack = ReconnectDevice;
                homeset = HomeSetting;

                // The callbacks are registered before SearchValrevioDevice is called further down.
                Valrevio_HID.DisConnectCallBack(disconnectCallBack);
                Valrevio_HID.ConnectSuccessFunCallBack(connectedCallBack);
                Valrevio_HID.HomeSetting(homeset);
                #endregion

                #region  菜单UI

                #region 菜单背景颜色

                // Draws the menu with the Professional renderer and the colours from
                // CustomToolStripColorTable.
                this.contextMenuStrip1.RenderMode = ToolStripRenderMode.Professional;
                this.contextMenuStrip1.Renderer = new ToolStripProfessionalRenderer(new CustomToolStripColorTable());

                #endregion
                #endregion

                // RiftcatMonitor runs on its own thread until a matching process is found or Exit
                // aborts it.
                Valrevio_HID.SearchValrevioDevice();
                Loger.Instance.Info("VALREVIO Soft:Search VALREVIO Device...");
                riftcatMonitor = new Thread(RiftcatMonitor);
                riftcatMonitor.Start();

                // dis.ico marks the disconnected state. ReconnectDevice swaps in conn.ico and
                // DisConnectedCallBack restores dis.ico. Hiding the form and removing it from the
                // taskbar leaves only the tray icon.
                notifyIcon1.Icon = new System.Drawing.Icon("icon/dis.ico");
                this.Hide();
                this.Visible = false;
                ShowInTaskbar = false;
            }
            catch (Exception ex)
            {
                Loger.Instance.Error("VALREVIO Soft:Form loading with error..."+ex.Message);
                HttpServer.CatchException("cs319："+ex.Message);
                MessageBox.Show("Form loading with error"+ex.Message);
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// Builds a new Configuration for the obtavex folder under local application data and reads
        /// it, replacing the previous object. Any failure is logged and reported and ends the
        /// process, so the closing log line runs only on success.
        /// </summary>
        private void LoadConfiguration()
        {
            try
            {
                string path = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "/obtavex";
                config = new Configuration(path);
                config.ReadConfig();
            }
            catch(Exception ex)
            {
                Loger.Instance.Error("VALREVIO Soft:Configuration with error:"+ex.Message);
                HttpServer.CatchException("cs344："+ex.Message);
                System.Environment.Exit(0);
            }
            Loger.Instance.Info("VALREVIO Soft:End LoadConfiguration");
        }

        private void SetConfiguration()
        {
            // The menu key is marked as the turn-around hotkey until another one is chosen.
            if (touchpadkeyToolStripMenuItem.Image == null && gripkeyToolStripMenuItem.Image == null && nullkeyToolStripMenuItem.Image == null)
            {
                menukeyToolStripMenuItem.Image = checkImage;
            }
            // Chooses the language file from language_setting. Any other value falls back to the
            // installed UI culture, where only an exact zh-CN picks Chinese; zh-TW or en-US, for
            // example, pick English. Only this fallback sets a check mark here, because
            // SetLanguage's switch has no default case.
            switch (config.setting.language_setting)
            {
                case (int)enum_Language.Chinese_Simple:
                    GlobalClass.language = new Language("config/cn_simple.json");
                    break;
                case (int)enum_Language.English:
                    GlobalClass.language = new Language("config/english.json");
                    break;
                default:
                    if (System.Globalization.CultureInfo.InstalledUICulture.Name == "zh-CN")
                    {
                        GlobalClass.language = new Language("config/cn_simple.json");
                        Chinese_ToolStripMenuItem.Image = checkImage;
                    }
                    else
                    {
                        GlobalClass.language = new Language("config/english.json");
                        English_ToolStripMenuItem.Image = checkImage;
                    }
                    break;
            }
            Loger.Instance.Info("VALREVIO Soft:End SetConfiguration");
        }

        /// <summary>
        /// Fills the Language object that SetConfiguration has just created. A failure is logged
        /// and reported and ends the process.
        /// </summary>
        private void LoadLanguagePackage()
        {
            try
            {
                GlobalClass.language.ReadConfig();
            }
            catch(Exception ex)
            {
                Loger.Instance.Error("VALREVIO Soft:Load LanguagePackage with error...");
                HttpServer.CatchException("cs388："+ex.Message);
                System.Environment.Exit(0);
            }
            Loger.Instance.Info("VALREVIO Soft:End LoadLanguagePackage");
        }

        /// <summary>
        /// Reapplies every menu text from GlobalClass.language, then restores the check marks from
        /// config and GlobalClass.isdefaultmodel. That lets it run both at startup and after a
        /// language switch.
        /// </summary>
        private void SetLanguage()
        {
            Status_toolStripMenuItem.Text = GlobalClass.language.ConnectStatus;
            Riftcat_ToolStripMenuItem.Text = GlobalClass.language.RiftCat;
            hideModel_toolStripMenuItem.Text = GlobalClass.language.hideModel;
            default_model_ToolStripMenuItem.Text = GlobalClass.language.HorizontalMode;
            suspension_model_ToolStripMenuItem.Text = GlobalClass.language.CeilingMode;
            if (GlobalClass.isdefaultmodel)
            {
                default_model_ToolStripMenuItem.Image = checkImage;
                suspension_model_ToolStripMenuItem.Image = null;
            }
            else
            {
                default_model_ToolStripMenuItem.Image = null;
                suspension_model_ToolStripMenuItem.Image = checkImage;
            }

            Gear_ToolStripMenuItem.Text = GlobalClass.language.Gear;
            Cardboard_ToolStripMenuItem.Text = GlobalClass.language.CardBoard;
            HardwareUpdate_ToolStripMenuItem.Text = GlobalClass.language.UploadSoftName;
            Language_ToolStripMenuItem.Text = GlobalClass.language.LanguageChoose;
            Chinese_ToolStripMenuItem.Text = GlobalClass.language.Chinese;
            English_ToolStripMenuItem.Text = GlobalClass.language.English;
            HelpAndSupport_ToolStripMenuItem.Text = GlobalClass.language.HelpAndSupport;
            // Appends the installed version as main.second.version_date after four spaces. For
            // example, main 2 and second 1 give the label, then "    2.1.", then version_date.
            CheckUpdate_ToolStripMenuItem.Text = GlobalClass.language.CheckUpload + "    " + config.setting.main_version + "." + config.setting.second_version + "." + config.setting.version_date;
            DemoScene_toolStripMenuItem.Text = GlobalClass.language.DemoScene;
            Exit_ToolStripMenuItem.Text = GlobalClass.language.Exit;
            turnaroundMenuItem.Text = GlobalClass.language.TurnAroundHotKey;
            menukeyToolStripMenuItem.Text = GlobalClass.language.MenuKey;
            touchpadkeyToolStripMenuItem.Text = GlobalClass.language.TouchPadKey;
            gripkeyToolStripMenuItem.Text = GlobalClass.language.GripKey;
            nullkeyToolStripMenuItem.Text = GlobalClass.language.NullKey;

            // When disconnected, the rows are reset to not connected in the new language. When
            // connected, ReconnectDevice starts a thread that rewrites them, and that thread skips
            // polling when type already holds a device type above 0.
            if (!isconnect)
            {
                HmdStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                LeftControllerStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                RightControllerStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                BaseStationStatus_ToolStripMenuItem.Image = deviceDisconnImage;

                SetBaseStationStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                SetHmdStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                SetLeftControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                SetRightControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
            }
            else
            {
                ReconnectDevice();
            }

            // The form window, hidden at startup, takes the upgrade icon and the updater name as
            // its title.
            Icon = new System.Drawing.Icon("icon/upgrade.ico");
            this.Text = GlobalClass.language.UploadSoftName;

            // Only the two stored language values move the check mark. Any other value keeps the
            // mark set by SetConfiguration's culture fallback.
            switch (config.setting.language_setting)
            {
                case (int)enum_Language.Chinese_Simple:
                    Chinese_ToolStripMenuItem.Image = checkImage;
                    English_ToolStripMenuItem.Image = null;
                    break;
                case (int)enum_Language.English:
                    Chinese_ToolStripMenuItem.Image = null;
                    English_ToolStripMenuItem.Image = checkImage;
                    break;
            }

            // riftcat_setting values other than these two leave both item images as they were.
            switch (config.setting.riftcat_setting)
            {
                case (int)enum_RiftcatGear.Gear:
                    Gear_ToolStripMenuItem.Image = checkImage;
                    Cardboard_ToolStripMenuItem.Image = null;
                    break;
                case (int)enum_RiftcatGear.CardBoard:
                    Gear_ToolStripMenuItem.Image = null;
                    Cardboard_ToolStripMenuItem.Image = checkImage;
                    break;
            }
            Loger.Instance.Info("VALREVIO Soft:End SetLanguage");
        }

        /// <summary>
        /// Looks for openvr/openvrpaths.vrpath under local application data. A missing folder logs
        /// a warning and a missing file returns silently. Otherwise the path goes to OpenVRPath and
        /// ReadConfig, and the end log line is written only on that path.
        /// </summary>
        private void AddOpenvrConfig()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (!Directory.Exists(path + "/openvr"))
            {
                Loger.Instance.Warn("VALREVIO Soft:Not find OpenvrPath");
                return;
            }
            else
            {
                string openvrPath = path + "/openvr/openvrpaths.vrpath";
                if (!File.Exists(openvrPath))
                {
                    return;
                }
                else
                {
                    OpenVRPath _openVRPath = new OpenVRPath(openvrPath);
                    _openVRPath.ReadConfig();
                    Loger.Instance.Info("VALREVIO Soft:End AddOpenvrConfig");
                }
            }
        }

        /// <summary>
        /// Maps the stored setting to a TransmitType: PC for Gear and for any unknown value, Phone
        /// for CardBoard. ConnectVridge then runs on a new thread, so the calling RiftcatMonitor
        /// thread does not wait for it.
        /// </summary>
        private void OpenRiftcat(int type)
        {
            TransmitType _transmitType;
            switch (type)
            {
                case (int)enum_RiftcatGear.Gear:
                    _transmitType = TransmitType.PC;
                    break;
                case (int)enum_RiftcatGear.CardBoard:
                    _transmitType = TransmitType.Phone;
                    break;
                default:
                    _transmitType = TransmitType.PC;
                    break;
            }
            try
            {
                Thread thread = new Thread(() =>
                    {
                        VALREVIOVridge.ConnectVridge(_transmitType);
                    });
                thread.Start();
            }
            catch(Exception ex)
            {
                Loger.Instance.Error("Open riftcat with error...");
                HttpServer.CatchException("cs522："+ex.Message);
                throw;
            }
        }
        #region 回调函数
        /// <summary>
        /// Clears isconnect and the device IDs first. It then resets every row and the tray icon,
        /// and sets the three battery fields back to 255, so the next connection starts its
        /// lowest-reading tracking afresh. Errors are shown, reported and rethrown to the caller.
        /// </summary>
        public void DisConnectedCallBack()
        {
            Console.WriteLine("DisConnectedCallBack callback");
            isconnect = false;
            Valrevio_HID.ResetVID();
            try
            {
                //连接状态
                Status_toolStripMenuItem.Image = disconnImage;
                // type is replaced so that the previous device type is no longer used by the
                // Opening handler or by ReconnectDevice's loop.
                type = new DeviceIDS();

                //设备信息
                HmdStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                LeftControllerStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                RightControllerStatus_ToolStripMenuItem.Image = deviceDisconnImage;
                BaseStationStatus_ToolStripMenuItem.Image = deviceDisconnImage;

                SetBaseStationStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                SetHmdStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                SetLeftControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                SetRightControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);

                notifyIcon1.Icon = new System.Drawing.Icon("icon/dis.ico");

                basestationEnergy = 255;
                controller1Energy = 255;
                controller2Energy = 255;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
                HttpServer.CatchException("cs557："+ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Marks the device connected, then polls ValrevioDeviceTypeID on a new thread until
        /// deviceTypeID is above 0. Any value above 4 is turned into 0 and polling continues, so
        /// only 1 to 4 end the loop. A type already above 0 skips polling entirely.
        /// </summary>
        public void ReconnectDevice()
        {
            isconnect = true;
            Thread thread = new Thread(() =>
                {
                    try
                    {
                        while (type.deviceTypeID <= 0)
                        {
                            type = Valrevio_HID.ValrevioDeviceTypeID();

                            if (type.deviceTypeID > 4)
                            {
                                type.deviceTypeID = 0;
                            }
                        }

                        // Once a type is known, the tray and status icons switch to connected. The
                        // HMD-and-controller type gets a full refresh through the Opening handler,
                        // and a lone left or right controller marks only that row. Every other
                        // accepted type is shown as a connected base station, without battery
                        // levels.
                        notifyIcon1.Icon = new System.Drawing.Icon("icon/conn.ico");
                        Status_toolStripMenuItem.Image = connImage;

                        if (type.deviceTypeID == (int)ConnectDeviceType.CONNECT_DEVICE_HMDANDCONTROLLER)
                        {
                            contextMenuStrip1_Opening(null, null);
                        }
                        else if (type.deviceTypeID == (int)ConnectDeviceType.CONNECT_LEFTCONTROLLER)
                        {
                            LeftControllerStatus_ToolStripMenuItem.Image = deviceConnImage;

                            SetBaseStationStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                            SetHmdStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                            SetLeftControllerStatusToolStripMenuItem(GlobalClass.language.Connect, false, 0);
                            SetRightControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                        }
                        else if (type.deviceTypeID == (int)ConnectDeviceType.CONNECT_RIGHTCONTROLLER)
                        {
                            RightControllerStatus_ToolStripMenuItem.Image = deviceConnImage;

                            SetBaseStationStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                            SetHmdStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                            SetLeftControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                            SetRightControllerStatusToolStripMenuItem(GlobalClass.language.Connect, false, 0);
                        }
                        else
                        {
                            BaseStationStatus_ToolStripMenuItem.Image = deviceConnImage;

                            SetBaseStationStatusToolStripMenuItem(GlobalClass.language.Connect, false, 0);
                            SetHmdStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                            SetLeftControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                            SetRightControllerStatusToolStripMenuItem(GlobalClass.language.NoConnect, false, 0);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors on this worker thread are shown and reported before being
                        // rethrown.
                        MessageBox.Show(ex.Message);
                        HttpServer.CatchException("cs609："+ex.Message);
                        throw;
                    }
                });
            thread.Start();
        }

        /// <summary>
        /// Called through the homeset delegate registered in Form1_Load. Shows a tray balloon with
        /// the HomeSetting text, no icon, and a timeout argument of 2.
        /// </summary>
        public void HomeSetting()
        {
            notifyIcon1.BalloonTipText = GlobalClass.language.HomeSetting;
            notifyIcon1.BalloonTipIcon = ToolTipIcon.None;
            notifyIcon1.ShowBalloonTip(2);
        }
        #endregion

        /// <summary>
        /// The text is the BaseStation label, ":" and status. When setEnergy is true it adds two
        /// spaces, the Energy label, ": " and a level: below 30 low, 30 to 69 medium, 70 and up
        /// high. For example, 45 gives the medium text.
        /// </summary>
        private void SetBaseStationStatusToolStripMenuItem(string status, bool setEnergy, int energy)
        {
            if (setEnergy)
            {
                if(energy < 30)
                {
                    BaseStationStatus_ToolStripMenuItem.Text = GlobalClass.language.BaseStation + ":" + status + "  " + GlobalClass.language.Energy + ": " + GlobalClass.language.Energy_Low;
                }
                else if(energy < 70)
                {
                    BaseStationStatus_ToolStripMenuItem.Text = GlobalClass.language.BaseStation + ":" + status + "  " + GlobalClass.language.Energy + ": " + GlobalClass.language.Energy_Medium;
                }
                else
                {
                    BaseStationStatus_ToolStripMenuItem.Text = GlobalClass.language.BaseStation + ":" + status + "  " + GlobalClass.language.Energy + ": " + GlobalClass.language.Energy_High;
                }
            }
            else
            {
                BaseStationStatus_ToolStripMenuItem.Text = GlobalClass.language.BaseStation + ":" + status;
            }
        }

        /// <summary>
        /// setEnergy and energy are ignored, so the HMD row never shows a battery level.
        /// </summary>
        private void SetHmdStatusToolStripMenuItem(string status, bool setEnergy, int energy)
        {
            HmdStatus_ToolStripMenuItem.Text = GlobalClass.language.Hmd +":"+ status;
        }

        /// <summary>
        /// Same format and thresholds as the base station row, with the LeftController label.
        /// </summary>
        private void SetLeftControllerStatusToolStripMenuItem(string status, bool setEnergy, int energy)
        {
            if (setEnergy)
            {
                if (energy < 30)
                {
                    LeftControllerStatus_ToolStripMenuItem.Text = GlobalClass.language.LeftController + ":" + status + "  " + GlobalClass.language.Energy + ": " + GlobalClass.language.Energy_Low;
                }
                else if (energy < 70)
                {
                    LeftControllerStatus_ToolStripMenuItem.Text = GlobalClass.language.LeftController + ":" + status + "  " + GlobalClass.language.Energy + ": " + GlobalClass.language.Energy_Medium;
                }
                else
                {
                    LeftControllerStatus_ToolStripMenuItem.Text = GlobalClass.language.LeftController + ":" + status + "  " + GlobalClass.language.Energy + ": " + GlobalClass.language.Energy_High;
                }
            }
            else
            {
                LeftControllerStatus_ToolStripMenuItem.Text = GlobalClass.language.LeftController + ":" + status;
            }
        }

        /// <summary>
        /// Same format and thresholds with the RightController label. For example, 70 gives high
        /// and 29 gives low.
        /// </summary>
        private void SetRightControllerStatusToolStripMenuItem(string status, bool setEnergy, int energy)
        {
            if (setEnergy)
            {
                if (energy < 30)
                {
                    RightControllerStatus_ToolStripMenuItem.Text = GlobalClass.language.RightController + ":" + status + "  " + GlobalClass.language.Energy + ": " + GlobalClass.language.Energy_Low;
                }
                else if(energy < 70)
                {
                    RightControllerStatus_ToolStripMenuItem.Text = GlobalClass.language.RightController + ":" + status + "  " + GlobalClass.language.Energy + ": " + GlobalClass.language.Energy_Medium;
                }
                else
                {
                    RightControllerStatus_ToolStripMenuItem.Text = GlobalClass.language.RightController + ":" + status + "  " + GlobalClass.language.Energy + ": " + GlobalClass.language.Energy_High;
                }
            }
            else
            {
                RightControllerStatus_ToolStripMenuItem.Text = GlobalClass.language.RightController + ":" + status;
            }
        }

        /// <summary>
        /// Starts the self-test tool under demoscene in the working directory. Failures are shown
        /// and reported, not rethrown.
        /// </summary>
        private void DemoScene_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process demoSceneProcess = new Process();
                demoSceneProcess.StartInfo.FileName = Environment.CurrentDirectory + "/demoscene/VALREVIO_PC Self-test tool.exe";
                demoSceneProcess.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                HttpServer.CatchException("cs714："+ex.Message);
            }
        }

        /// <summary>
        /// Reruns the Opening handler every 100 ms while the menu is open, so the battery and
        /// version rows refresh in place. The empty catch ends the loop quietly on any exception,
        /// including the abort sent from contextMenuStrip1_Closed.
        /// </summary>
        private void UpdateConnect()
        {
            try
            {
                while (true)
                {
                    Thread.Sleep(100);

                    contextMenuStrip1_Opening(null, null);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Each opening starts a new poll thread and overwrites updateConnect, and Closed aborts
        /// the thread stored here.
        /// </summary>
        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            updateConnect = new Thread(UpdateConnect);
            updateConnect.Start();
        }

        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            updateConnect.Abort();
        }


        #region 事件监听
        /// <summary>
        /// Pairs with RemoveEvents; both must pass the same PromptUpdate handler for the removal to
        /// match.
        /// </summary>
        private void AddEvents()
        {
            ValrevioEvent.EventListen(VALREVIOEventType.AlriBex_Update_Events, PromptUpdate);
        }

        private void RemoveEvents()
        {
            ValrevioEvent.EventRemove(VALREVIOEventType.AlriBex_Update_Events, PromptUpdate);
        }

        /// <summary>
        /// Uses the same version rule as the check-update menu handler, but only shows a tray
        /// balloon with a 1000 ms timeout. It does nothing when the server version is not newer,
        /// and args is ignored.
        /// </summary>
        public void PromptUpdate(params object[] args)
        {
            if (config.setting.main_version < HttpServer.pcMainVersion)
            {
                notifyIcon1.ShowBalloonTip(1000, "VALREVIO", GlobalClass.language.PromptUpdate, ToolTipIcon.Info);
            }
            else if (config.setting.main_version == HttpServer.pcMainVersion && config.setting.second_version < HttpServer.pcSecondVersion)
            {
                notifyIcon1.ShowBalloonTip(1000, "VALREVIO", GlobalClass.language.PromptUpdate, ToolTipIcon.Info);
            }
        }
        #endregion

        /// <summary>
        /// Changes only the in-memory setting, which reaches disk on the next WriteConfig from Exit
        /// or a language change. ChangeTransmit switches the live connection to PC at once.
        /// </summary>
        private void Gear_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            config.setting.riftcat_setting = (int)enum_RiftcatGear.Gear;
            Gear_ToolStripMenuItem.Image = checkImage;
            Cardboard_ToolStripMenuItem.Image = null;
            VALREVIOVridge.ChangeTransmit(TransmitType.PC);
        }

        /// <summary>
        /// The Phone counterpart of the Gear handler, with the same rule for saving the setting.
        /// </summary>
        private void Cardboard_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            config.setting.riftcat_setting = (int)enum_RiftcatGear.CardBoard;
            Gear_ToolStripMenuItem.Image = null;
            Cardboard_ToolStripMenuItem.Image = checkImage;
            VALREVIOVridge.ChangeTransmit(TransmitType.Phone);
        }

        /// <summary>
        /// The four hotkey items work as a radio group: each handler checks itself, clears the
        /// other three and passes the matching EDoubleClickKeyType to SetTurnAroundKey. None of
        /// these handlers writes the choice into config.
        /// </summary>
        private void menukeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            menukeyToolStripMenuItem.Image = checkImage;
            touchpadkeyToolStripMenuItem.Image = null;
            gripkeyToolStripMenuItem.Image = null;
            nullkeyToolStripMenuItem.Image = null;
            Valrevio_HID.SetTurnAroundKey(EDoubleClickKeyType.menu);
        }

        private void touchpadkeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            menukeyToolStripMenuItem.Image = null;
            touchpadkeyToolStripMenuItem.Image = checkImage;
            gripkeyToolStripMenuItem.Image = null;
            nullkeyToolStripMenuItem.Image = null;
            Valrevio_HID.SetTurnAroundKey(EDoubleClickKeyType.press);
        }

        private void gripkeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            menukeyToolStripMenuItem.Image = null;
            touchpadkeyToolStripMenuItem.Image = null;
            gripkeyToolStripMenuItem.Image = checkImage;
            nullkeyToolStripMenuItem.Image = null;
            Valrevio_HID.SetTurnAroundKey(EDoubleClickKeyType.grip);
        }

        /// <summary>
        /// The off item sends cancel as its key type.
        /// </summary>
        private void nullkeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            menukeyToolStripMenuItem.Image = null;
            touchpadkeyToolStripMenuItem.Image = null;
            gripkeyToolStripMenuItem.Image = null;
            nullkeyToolStripMenuItem.Image = checkImage;
            Valrevio_HID.SetTurnAroundKey(EDoubleClickKeyType.cancel);
        }

        /// <summary>
        /// Opens the support address through the shell's default handler.
        /// </summary>
        private void HelpAndSupport_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.trackerhelp.example/support/");
        }

        /// <summary>
        /// Checks for three process names once a second. The loop ends only when the RiftCat
        /// process is found; that sets the tracking centre under that label and calls OpenRiftcat
        /// with the stored setting. The other two names are each handled at most once, and only
        /// while the loop is still running.
        /// </summary>
        private void RiftcatMonitor()
        {
            // The same offset values that Form1_Load sets at startup.
            Vector3 vector3 = new Vector3();
            vector3.x = 0.0f;
            vector3.y = 0.08f;
            vector3.z = 0.062f;

            bool isOpenRiftcat = false;
            bool isOpenTrinusVr = false;
            bool isOpenTrinusPSVR = false;
            while (!isOpenRiftcat)
            {
                Thread.Sleep(1000);

                //riftcat
                if (Process.GetProcessesByName("RiftCat").Length != 0)
                {
                    Valrevio_HID.setHmdTrackingCenter(vector3, "RiftCat");
                    OpenRiftcat(config.setting.riftcat_setting);
                    Loger.Instance.Info("VALREVIO Soft:Open Riftcat Connect");
                    isOpenRiftcat = true;
                }

                //tringsVR
                if (!isOpenTrinusVr)
                {
                    if (Process.GetProcessesByName("TGServer").Length != 0)
                    {
                        Valrevio_HID.setHmdTrackingCenter(vector3, "TrinusVR");
                        isOpenTrinusVr = true;
                    }
                }

                //tringsPSVR
                if (!isOpenTrinusPSVR)
                {
                    if (Process.GetProcessesByName("TrinusPSVR").Length != 0)
                    {
                        Valrevio_HID.setHmdTrackingCenter(vector3, "TrinusPSVR");
                        isOpenTrinusPSVR = true;
                    }
                }
            }
        }

        /// <summary>
        /// The empty handler leaves this item to do nothing but open its submenu.
        /// </summary>
        private void hideModel_toolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// GlobalClass.isdefaultmodel is what SetLanguage reads to restore these two check marks
        /// after a language switch.
        /// </summary>
        private void default_model_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GlobalClass.isdefaultmodel = true;
            default_model_ToolStripMenuItem.Image = checkImage;
            suspension_model_ToolStripMenuItem.Image = null;
            Valrevio_HID.setTrackingMode(EPlayModel.FlatModel);
        }

        /// <summary>
        /// Clears the default flag, moves the check mark and switches tracking to SuspensionModel.
        /// SetLanguage restores this state later from the flag.
        /// </summary>
        private void suspension_model_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GlobalClass.isdefaultmodel = false;
            default_model_ToolStripMenuItem.Image = null;
            suspension_model_ToolStripMenuItem.Image = checkImage;
            Valrevio_HID.setTrackingMode(EPlayModel.SuspensionModel);
        }
    }
}
