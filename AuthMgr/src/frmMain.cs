/*
 * Runs the single main window, which swaps between login, menu, OTP, proxy settings and license
 * panels by showing one and hiding the rest. On load it shows the login panel. On Shown it checks
 * network access and the client version before anything else. When a login is validated, a
 * background task takes a per-user CredentialLock and keeps holding it until releaseMutex is set.
 * The UI thread meanwhile waits on a local event, then syncs authentication data under that lock.
 * A failed sync, a timeout, an error or a form close that is not cancelled sets releaseMutex, so
 * the task disposes the lock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Security.Principal;

using AuthLib;
using DeskTopTimerecorder;
using DeskTopTimerecorder.Utility;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Log;
using DeskTopTimerecorder.UX2014;
using DeskTopTimerecorder.Control;
using AuthMgr.uc;

namespace AuthMgr
{
    #region メイン画面
    public partial class frmMain : Form
    {
        /// <summary>
        /// Message key shown when the per-user lock cannot be obtained or when syncing
        /// authentication data reports an error.
        /// </summary>
        private const string ERR_MSG_SYNC_CRED = "05006";
        /// <summary>
        /// Time in milliseconds (120000, i.e. two minutes) that the background task waits for the
        /// lock; the UI thread waits twice this.
        /// </summary>
        private const int MUTEX_TIME_OUT = 120000;
        /// <summary>
        /// Holds the most recent lock task; each validated login starts a new task and replaces
        /// this reference.
        /// </summary>
        private System.Threading.Tasks.Task mutexTask = null;
        /// <summary>
        /// Shared between the UI thread and the lock task. It starts unset, and setting it is what
        /// makes a task that holds the lock stop waiting and dispose it.
        /// </summary>
        private ManualResetEvent releaseMutex = new ManualResetEvent(false);
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmMain()
        {
            // Must run first, because the handlers below attach to controls that
            // InitializeComponent creates.
            InitializeComponent();

            // イベントハンドラ登録
            ucLogin.ValidatedLogin += new ValidatedLogin(ucLogin_ValidatedLogin);
            ucLogin.ShowSettings += new ShowSettings(ucLogin_ShowSettings);
            ucLogin.ShowLicenseInformation += new ShowLicenseInformation(ucLogin_ShowLicenseInformation);
            // The window title comes from I18n, replacing the "frmMain" text set by the designer.
            this.Text = I18n.GetFullProductName();
            ucSettingsProxy.BackTitle += new BackTitle(ucSettingsProxy_BackTitle);
            ucLicenseInformation.BackTitleLicenseInformation += new BackTitleLicenseInformation(ucLicenseInformation_BackTitleLicenseInformation);
            
            // Lets the login control switch the form to the menu panel itself by raising this
            // event.
            ucLogin.ActivePanelDelegateEvent += activatePanelMenu;

            //ロゴ画像(打刻認証管理)の変更および、背景金の白色を透過(反映)
            pbLogoHeader.Image = AuthMgr.Common.MakeTransparentImage(pbLogoHeader.Image);
          
            //戻るボタンの色変更を透過
            btnBack.Image = AuthMgr.Common.MakeTransparentImage(btnBack.Image);
        }

        /// <summary>
        /// 各コントロールの文言に対して言語適用
        /// </summary>
        public void setText()
        {
            // Only the back button text changes here; each panel's own setText call localises that
            // panel.
            btnBackText.Text = Common.GetMessage("01015");
        }

        #endregion
        #region イベントハンドラ

        #region Formイベント

        /// <summary>
        /// Form_Load イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                // The login panel is the first one shown; any error goes to ExUtil.ExecuteExProc
                // instead of stopping the load.
                activatePanelLogin();
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
            }
        }

        /// <summary>
        /// Form_Shown イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            try
            {
                // ネットワーク接続を確認
                if (!DeskTopTimerecorder.Control.NetworkController.IsInternetAvailable())
                {
                    CommonUtility.Alert(this, Common.GetMessage("01006"), null);
                    this.Close();
                    return;
                }

                // A false result from the update check closes the form, so the user never reaches
                // the login panel.
                bool applicationUpdated = Updater.CheckUpdateClientApp(this);
                if (!applicationUpdated)
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
            }
        }

        /// <summary>
        /// Form_Move イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void frmMain_Move(object sender, EventArgs e)
        {
            // Wired to both Move and SizeChanged, so CoverForm.AdjustToMainForm runs after every
            // change of position or size.
            CoverForm.AdjustToMainForm();
        }

        /// <summary>
        /// Form_SizeChanged イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            CoverForm.AdjustToMainForm();
        }

        #endregion

        #region ログインパネルイベント

        /// <summary>
        /// ucLogin_ValidatedLogin イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private bool ucLogin_ValidatedLogin(object sender, EventArgs e)
        {
            try
            {
                // The return value goes back to the login control; false means the login does not
                // proceed. That is the case when Common.isExistsCP reports no container user.
                if (!Common.isExistsCP())
                {
                    try
                    {
                        // Wrapped in its own try so that a failing alert still lets
                        // IsFirstLoginClose be set below.
                        this.isNotExistsCpProc();
                    }
                    catch (Exception ex)
                    {
                        ExUtil.ExecuteExProc(ex, this, true);
                    }

                    //コンテナユーザが存在しない場合
                    if (Common.IsFirstLogin)
                    {
                        Common.IsFirstLoginClose = true;
                    }
                    return false;
                }
                bool ret = false;
                // Local event that the task sets once its attempt at the lock is over: acquired,
                // timed out or failed with an exception.
                ManualResetEvent eMutex = new ManualResetEvent(false);
                // Written by the task before eMutex.Set and read by this thread only after eMutex
                // is signalled.
                bool getMutex = false;
                eMutex.Reset();
                // The task outlives this handler. After getting the lock it blocks on
                // releaseMutex, so the lock stays held while the user works in the menu.
                mutexTask = Task.Factory.StartNew(() => {

                    CredentialLock m = null;
                    try
                    {
                        try
                        {
                            // The lock is built from the current Windows user's SID, so it is per
                            // user rather than per process.
                            m = new CredentialLock(CommonUtility.GetUserSid(WindowsIdentity.GetCurrent()).ToString());
                            // Cleared before waiting, so a Set left over from an earlier release
                            // cannot free this new lock at once.
                            this.releaseMutex.Reset();
                            bool getMutexFlag = m.WaitOne(MUTEX_TIME_OUT, false);
                            if (getMutexFlag)
                            {
                                getMutex = true;
                            }
                            else
                            {
                                ErrorLogger.WriteErrorLog("Timeout Mutex.");
                            }

                            // Signalled in both outcomes, before the task blocks, so the UI thread
                            // can continue while the lock is still held.
                            eMutex.Set();
                            if (getMutexFlag)
                            {
                                this.releaseMutex.WaitOne();
                                // Reset after release so the shared event is unset again for the
                                // next login.
                                this.releaseMutex.Reset();
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLogger.WriteErrorLog(ex);
                            // Signals on error too; otherwise the UI thread would wait the full
                            // 240000 ms.
                            eMutex.Set();
                        }
                    }
                    finally
                    {
                        if (m != null)
                        {
                            // Runs on every path, whether the lock was acquired, the wait timed
                            // out or an exception was thrown.
                            m.Dispose();
                        }
                    }
                });
                try
                {
                    // Twice MUTEX_TIME_OUT, 240000 ms (4 minutes). On timeout, releaseMutex is set
                    // so a task that acquires the lock later lets it go at once.
                    if (!eMutex.WaitOne(MUTEX_TIME_OUT * 2))
                    {
                        ErrorLogger.WriteErrorLog("Timeout Mutex.");
                        CommonUtility.AlertError(this, Common.GetMessage(ERR_MSG_SYNC_CRED));
                        this.releaseMutex.Set();
                        return false;
                    }
                    eMutex.Reset();
                    if (getMutex)
                    {
                        // Data is synced only while this user's lock is held. A failed sync lets
                        // the lock go, so the next login attempt can take it again.
                        ret = this.syncAuthData(this);
                        if (!ret)
                        {
                            this.releaseMutex.Set();
                        }
                    }
                    else
                    {
                        // The alert for a lock that was not obtained is shown here, on the UI thread.
                        CommonUtility.AlertError(this, Common.GetMessage(ERR_MSG_SYNC_CRED));
                    }
                }
                catch (Exception ex)
                {
                    ErrorLogger.WriteErrorLog(ex);
                    CommonUtility.AlertError(this, Common.GetMessage(ERR_MSG_SYNC_CRED));
                    this.releaseMutex.Set();
                }
                // True only when the lock was obtained and syncAuthData succeeded.
                return ret;
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
                // Any unexpected error lets the lock go, in case the task already holds it.
                this.releaseMutex.Set();
                return false;
            }
        }

        #endregion

        #region メニューパネルイベント

        /// <summary>
        /// ucMenu_RegisterOtpClick イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ucMenu_RegisterOtpClick(object sender, EventArgs e)
        {
            try
            {
                bool result = false;
                // The OTP key sync runs under a wait indicator on ucMenu. Errors are handled
                // inside the lambda, so result stays false and the panel does not change.
                GuiUtil.WithWaitIndicator(ucMenu, (parent) =>
                {
                    try
                    {
                        result = this.ucOtp.SyncOtpKey(parent);
                    }
                    catch (Exception ex)
                    {
                        ExUtil.ExecuteExProc(ex, this, true);
                    }
                });
                if (result)
                {
                    // The OTP panel is initialised and shown only after a successful key sync.
                    this.ucOtp.InitControls();
                    // OTPパネルをアクティブにする
                    activatePanelOtp();
                }
                // Returns focus to the main form after the wait indicator, whether or not the sync
                // succeeded.
                this.Activate();
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
            }
        }

        #endregion

        #region コンテナパネルイベント

        /// <summary>
        /// btnBack_Click イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                bool result = false;
                GuiUtil.WithWaitIndicator(ucMenu, (parent) =>
                {
                    try
                    {
                        // Returning to the menu resyncs all authentication data first. If the sync
                        // fails or throws, the OTP panel stays visible.
                        result = this.syncAuthData(parent);
                    }
                    catch (Exception ex)
                    {
                        ExUtil.ExecuteExProc(ex, this, true);
                    }
                });
                if (result)
                {
                    activatePanelMenu();
                }
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
            }
        }

        #endregion

        #region Ucイベント
        /// <summary>
        /// ucLogin_ShowSettings イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ucLogin_ShowSettings(object sender, EventArgs e)
        {
            try
            {
                // Proxy settings and license panels are reached only from the login panel, and
                // their back events return there.
                this.activatePanelSetting();
                this.Activate();
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
            }
        }

        /// <summary>
        /// ucSettingsProxy_BackTitle イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ucSettingsProxy_BackTitle(object sender, EventArgs e)
        {
            try
            {
                activatePanelLogin();
                this.Activate();
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
            }

        }

        /// <summary>
        /// ucLogin_ShowLicenseInformation イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ucLogin_ShowLicenseInformation(object sender, EventArgs e)
        {
            try
            {
                this.activatePanelLicenseInformation();
                this.Activate();
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
            }
        }

        /// <summary>
        /// ucLicenseInformation_BackTitleLicenseInformation イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ucLicenseInformation_BackTitleLicenseInformation(object sender, EventArgs e)
        {
            try
            {
                activatePanelLogin();
                this.Activate();
            }
            catch (Exception ex)
            {
                ExUtil.ExecuteExProc(ex, this, true);
            }

        }

        
        #endregion

        #region Formクローズイベント
        /// <summary>
        /// FormClosing イベントです
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // When an update is required, closing skips the OTP check; the finally block still
                // releases the lock.
                if (Updater.VersionStateClientApp == Updater.MyVersion.OLD_UPDATE_REQUIRED)
                {
                    return;
                }
                //コンテナユーザが存在しない場合
                if (!Common.isExistsCP())
                {
                    return;
                }

                StringBuilder errMsg = new StringBuilder();

                // Reads the authentication configuration file on each close, so the check uses the
                // saved settings.
                AuthSetter authSetter = new AuthSetter();
                authSetter.ReadAuthConfig(authSetter.AuthConfigList, CommonUtility.GetConfigFile());
                Dictionary<String, int> authConfigList = AuthSetter.GetRegisteredConfigList(authSetter.AuthConfigList);

                // 登録済みなのにもかかわらず、
                // OTPが設定されていない場合

                if (!this.checkRegistrationOtpKey(authConfigList))
                {
                    errMsg.AppendLine(Environment.NewLine + Common.GetMessage("05002"));

                }
                // メッセージ作成
                if (errMsg.Length > 0)
                {
                    // Puts header "05003" in front of the details and asks the user. Choosing No
                    // cancels the close, so the lock is kept too.
                    errMsg.Insert(0, Common.GetMessage("05003") + Environment.NewLine);
                    if (CommonUtility.Warning(this, errMsg.ToString()) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // An error leaves e.Cancel unchanged, so the form still closes and the finally
                // block releases the lock.
                ExUtil.ExecuteExProc(ex, this, true);
            }
            finally
            {
                // Every close path that is not cancelled lets the login task release the lock.
                if (!e.Cancel)
                {
                    this.releaseMutex.Set();
                }
            }
        }

        #endregion

        #endregion
        #region プライベートメソッド

        /// <summary>
        /// OTPの登録チェック
        /// </summary>
        /// <param name="authConfigList">サーバ認証設定情報リスト</param>
        /// <returns>有効フラグ</returns>
        private bool checkRegistrationOtpKey(Dictionary<String, int> authConfigList)
        {
            // An OTP key is needed only when the configuration makes OTP available; otherwise the
            // check passes.
            if (AuthSetter.IsAvailableOtp(authConfigList))
            {
                return CommonUtility.IsRegisteredOtpKey();
            }
            return true;
        }

        /// <summary>
        /// 登録有無に応じたのUI制御
        /// </summary>
        /// <param name="parentName">親ボタン名</param>
        /// <param name="childNames">子コントロール名配列</param>
        /// <param name="isVisible">true:登録済み、false:未登録</param>
        private void setRegisteredControl(String parentName, String[] childNames, bool isVisible)
        {
            // Looks up the parent by name in ucMenu and each child by name inside that parent.
            // Every name passed must match an existing control.
            Control parentButton = ucMenu.Controls[parentName];
            foreach (String childName in childNames)
            {
                parentButton.Controls[childName].Visible = isVisible;
            }
        }

        #region パネル切替
        /// <summary>
        /// ログインパネルをアクティブにする
        /// </summary>
        private void activatePanelLogin()
        {
            // Each panel switch runs inside GuiUtil.ChangeControl and sets the visibility of every
            // panel and bar, so exactly one screen remains visible.
            GuiUtil.ChangeControl(this, () =>
            {
                ucLogin.setText();

                // ログインパネルをアクティブにする
                ucLogin.Dock = DockStyle.Fill;
                ucLogin.BringToFront();
                ucLogin.Visible = true;
                ucMenu.Visible = false;
                pnlMenuBar.Visible = false;
                pnlToolBar.Visible = false;
                ucOtp.Visible = false;
                ucSettingsProxy.Visible = false;
                ucLicenseInformation.Visible = false;

            });
        }

        /// <summary>
        /// パネル切り替え
        /// </summary>
        public void activatePanelMenu()
        {
            // Public because the login control raises it through ActivePanelDelegateEvent. Data is
            // loaded before the switch, and a single AuthSetter read feeds both the config list
            // and the device display.
            setText();
            //メニューの最新情報を表示
            ucMenu.ShowLoginInfo();
            AuthSetter authSetter = new AuthSetter();
            authSetter.ReadAuthConfig(authSetter.AuthConfigList, CommonUtility.GetConfigFile());
            ucMenu.ShowAuthConfigList(authSetter);

            //デバイスカード情報を表示
            ucMenu.ShowDeviceControl(authSetter);

            GuiUtil.ChangeControl(this, () =>
            {
                ucMenu.setText();

                // メニューパネルをアクティブにする
                pnlMenuBar.Dock = DockStyle.Top;
                pnlMenuBar.BringToFront();
                ucMenu.Dock = DockStyle.Fill;
                ucMenu.BringToFront();
                pnlMenuBar.Visible = true;
                ucMenu.Visible = true;
                ucLogin.Visible = false;
                pnlToolBar.Visible = false;
                ucOtp.Visible = false;

                // OTPの登録有無に応じて操作可否を設定する
                this.setRegisteredControl("btnOtp", new String[]
                {
                    "pbRegisteredOtp", "lblRegisteredOtp"
                }, CommonUtility.IsRegisteredOtpKey());
                ucSettingsProxy.Visible = false;
                ucLicenseInformation.Visible = false;
            });
        }

        /// <summary>
        /// OTPパネルをアクティブにする
        /// </summary>
        private void activatePanelOtp()
        {
            // The OTP panel uses the tool bar, which holds the back buttons, instead of the menu
            // bar.
            GuiUtil.ChangeControl(this, () =>
            {
                ucOtp.setText();

                // OTPパネルをアクティブにする
                pnlToolBar.Dock = DockStyle.Top;
                pnlToolBar.BringToFront();
                ucOtp.Dock = DockStyle.Fill;
                ucOtp.BringToFront();
                pnlToolBar.Visible = true;
                ucOtp.Visible = true;
                ucLogin.Visible = false;
                ucMenu.Visible = false;
                pnlMenuBar.Visible = false;
                ucSettingsProxy.Visible = false;
                ucLicenseInformation.Visible = false;
            });
        }

        /// <summary>
        /// 設定画面を活性化
        /// </summary>
        private void activatePanelSetting()
        {
            // Current settings are loaded into the proxy panel before it becomes visible.
            ucSettingsProxy.assignValues(Settings.SettingDTO);

            GuiUtil.ChangeControl(this, () =>
            {
                ucSettingsProxy.setText();

                //プロキシ設定画面をアクティブにする
                ucSettingsProxy.Dock = DockStyle.Fill;
                ucSettingsProxy.BringToFront();
                ucSettingsProxy.Visible = true;

                ucLogin.Visible = false;
                ucMenu.Visible = false;
                pnlMenuBar.Visible = false;
                pnlToolBar.Visible = false;
                ucOtp.Visible = false;
                ucLicenseInformation.Visible = false;
            });
        }

        /// <summary>
        /// ライセンス情報画面を活性化
        /// </summary>
        private void activatePanelLicenseInformation()
        {
            GuiUtil.ChangeControl(this, () =>
            {
                // Text is localised before the license panel becomes visible, as in the other
                // panel switches.
                ucLicenseInformation.setText();

                //ライセンス情報画面をアクティブにする
                ucLicenseInformation.Dock = DockStyle.Fill;
                ucLicenseInformation.BringToFront();
                ucLicenseInformation.Visible = true;

                ucLogin.Visible = false;
                ucMenu.Visible = false;
                pnlMenuBar.Visible = false;
                pnlToolBar.Visible = false;
                ucOtp.Visible = false;
                ucSettingsProxy.Visible = false;
            });
        }

        #endregion

        /// <summary>
        /// 認証設定同期
        /// </summary>
        /// <param name="parent"></param>
        /// <returns>処理結果</returns>
        private bool SyncAuthConfig(Control parent)
        {
            // 認証設定を同期
            bool result = CommonUtility.SyncAuthConfig(-1, parent);
            // 認証設定同期エラー
            if (!result)
            {
                CommonUtility.AlertError(parent, Common.GetMessage("04009"));
            }
            return result;
        }

        /// <summary>
        /// 認証設定同期
        /// </summary>
        /// <param name="parent"></param>
        /// <returns>処理結果</returns>
        private bool syncAuthData(Form parent)
        {
            // errFlag is filled in by SyncAllAuthData. The alert appears only when it is true, yet
            // false is returned for every failure.
            bool errFlag = false;
            // 認証設定、認証用カード情報、認証用生体情報、認証印影情報を同期
            if (!DeskTopTimerecorder.Utility.CommonUtility.SyncAllAuthData(parent, ref errFlag))
            {
                if (errFlag)
                {
                    CommonUtility.AlertError(parent, Common.GetMessage(ERR_MSG_SYNC_CRED));
                }
                return false;
            }
            return true;
        }

        private void isNotExistsCpProc()
        {
            if (Common.IsFirstLogin)
            {
                // On first login the message is built for the product; otherwise message "01013"
                // is formatted with the title twice and the user code.
                CommonUtility.Alert(this, Common.GetMessageByProduct("01012", I18n.GetMessageKey("00004", "00002")));
            }
            else
            {
                // タイトルを抽出
                string title = I18n.GetMessageByProductName(I18n.GetMessageKey("00004", "00003"));
                // メッセージを作成
                string message = string.Format(Common.GetMessage("01013"), title, title, Settings.getUserCode());
                // アラート表示
                CommonUtility.Alert(this, message);
            }
        }

        #endregion


    }

    #endregion
}
