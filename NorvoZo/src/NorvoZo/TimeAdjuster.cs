/*
 * Keeps an application clock that does not follow changes made to the Windows clock. A TimeManager
 * built from the service settings supplies a time once, and that time is stored together with the
 * system up-time at that moment; CurrentTime is then that time plus the up-seconds elapsed since.
 * InitTimerecorderSettings loads the settings, builds the TimeManager, sets the time and starts a
 * loop that watches for system clock jumps, re-reads the time, and reloads the settings hourly on
 * another worker. StartCurrentTimeStampWorker refreshes CurrentTime once per second. Both workers
 * and the setter share _baseTime, _baseTimeLastUpdateSec and _currentTime without locking.
 */
using DeskTopTimerecorder.Control;
using DeskTopTimerecorder.Entity;
using DeskTopTimerecorder.Entity.Dto;
using DeskTopTimerecorder.Log;
using DeskTopTimerecorder.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using static DeskTopTimerecorder.Utility.TimeManager;

namespace NorvoZo
{
    class TimeAdjuster
    {
        #region フィールド

        /// <summary>
        ///  更新処理最終実行日時
        /// </summary>
        private DateTime _preUpdateWorkTime = DateTime.MinValue;

        /// <summary>
        ///  最終強制補正日時あるいはThreadStart引数初期化日時
        /// </summary>
        private DateTime _lastForceUpdateTime = DateTime.MinValue;

        /// <summary>
        /// ため込んだ差分時間計測開始日時
        /// </summary>
        private DateTime _invalidSystemUpTimeDetected = DateTime.MinValue;

        #endregion フィールド

        #region プロパティ
        /// <summary>
        /// 勤怠管理起動可否
        /// </summary>
        public bool IsTimerecorderStartUpPossible
        {
            get { return _isTimerecorderStartUpPossible; }
            set { _isTimerecorderStartUpPossible = value; }
        }

        /// <summary>
        /// 更新間隔
        /// </summary>
        private const long UpdateIntervalTime = TimeSpan.TicksPerHour;   // 1時間
        private bool _isTimerecorderStartUpPossible;
        private BackgroundWorker _updateWorker = null;
        #endregion プロパティ
        private double _lastTimeDelta;  // システム時刻とUTC時刻が何秒ずれているかの差分保持
        /// <summary>
        /// UTC時刻とシステム時刻の差分Defalt設定値[10秒]
        /// </summary>
        private const double InvalidSystemUpTimeDetectSeconds = 10;
        /// <summary>
        /// 強制時刻補正時間
        /// </summary>
        private const double ForceUpdateTimeIntervalMinutes = 5;
        /// <summary>
        /// 強制時刻補正待機時間
        /// </summary>
        private const double ForceUpdateTimePendingSeconds = 3;

        #region Private Task
        [DllImport("kernel32.dll")]
        private static extern ulong GetTickCount64();
        /// <summary>
        /// Once true, the performance counter is never tried again.
        /// </summary>
        private bool _useTickCount;
        #endregion Private Task

        private DateTime _baseTime = DateTime.MinValue;
        /// <summary>
        /// -1 means no base time has been set yet; GetCurrentTimeRaw then returns MinValue.
        /// </summary>
        private double _baseTimeLastUpdateSec = -1;
        private DateTime _currentTime = DateTime.MinValue;
        private TimeManager _timeManager;
        public DateTime CurrentTime
        {
            get
            {
                return _currentTime;
            }
            // Records the given time together with the current up-time, then refreshes the cached
            // UTC value. The getter only returns that cache.
            set
            {
                _baseTimeLastUpdateSec = GetSystemUpSeconds();
                _baseTime = value;
                UpdateCurrentTime();
            }
        }
        public TimeManager TimeManager { get => _timeManager; set => _timeManager = value; }

        /// <summary>
        /// 現在時刻を更新し続けるタスク
        /// </summary>
        private BackgroundWorker _currentTimeStampWorker;

        /// <summary>
        /// Returns "result" as OK or NG, plus "code" 001 for NG. With serverConnectOnly false, it
        /// also restarts the watch loop. The hourly reload calls it with true and null, so the
        /// TimeManager is rebuilt without restarting the loop.
        /// </summary>
        public Dictionary<string, string> InitTimerecorderSettings(bool serverConnectOnly, SettingDTO settingDTO)
        {
            var result = new Dictionary<string, string>();
            try
            {
                // A null setting is replaced by the stored config. If that is also null, a caller
                // that is not server-only still gets a running clock from a TimeManager with no
                // data, read with forceLocal true.
                settingDTO = GetSettingDTO(settingDTO);
                if (settingDTO == null) 
                {
                    if (!serverConnectOnly)
                    {
                        // 設定が無い間は端末時刻を使い、毎時の更新で設定を探す
                        TimeManager = new TimeManager(null, null);
                        SetTime(TimeManager, true);
                        ResetTimer();
                    }
                    result.Add("result", "NG");
                    result.Add("code", "001");
                    return result;
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex, "ErrorLog");
                result.Add("result", "NG");
                result.Add("code", "001");
                return result;
            }

            // Exceptions from GetLocalServiceData are not caught here and reach the caller.
            var data_result = Entity.Timerecorder.GetLocalServiceData(settingDTO, serverConnectOnly, true);
            // When no service data is found, a fixed default host list with offset "UTC" and no
            // time zone or web API URL is used. It is saved just like fetched data.
            if (data_result.LocalServiceDTO == null)
            {
                LocalServiceDTO localserviceDTO = new LocalServiceDTO();
                localserviceDTO.NtpHostName = "ntp.nict.jp,ntp.jst.mfeed.ad.jp,ntp.ring.gr.jp";
                localserviceDTO.TimeZone = null;
                localserviceDTO.TimeZoneOffset = "UTC";
                localserviceDTO.NtpWebApiUrl = null;
                data_result.LocalServiceDTO = localserviceDTO;
            }

            SaveDataFile(data_result.LocalServiceDTO);
            TimeManager = new TimeManager(data_result.LocalServiceDTO, settingDTO);

            SetTime(TimeManager, false);
            if (!serverConnectOnly)
            {
                //バックグラウンドで日時情報の取得処理を行う
                ResetTimer();
            }

            result.Add("result", "OK");
            return result;
        }

        private void UpdateTimerecorderSettings(object sender, DoWorkEventArgs e)
        {
            // 処理本体
            while (!(_updateWorker.CancellationPending))
            {
                if (_preUpdateWorkTime == DateTime.MinValue)
                {
                    _preUpdateWorkTime = DateTime.Now;
                }

                try
                {
                    bool forceLocal = false;

                    DateTime now = DateTime.Now;

                    // Example: if _lastTimeDelta is -32400 s and the Windows clock is moved 30 s
                    // ahead, currentDelta becomes -32430. That is a change of 30 s, which meets
                    // the 10 s threshold.
                    var currentDelta = (CurrentTime - now).TotalSeconds;
                    if (Math.Abs(_lastTimeDelta - currentDelta) >= InvalidSystemUpTimeDetectSeconds)
                    {
                        // The jump must persist for 3 s after it is first seen, and the last
                        // forced update must be at least 5 minutes old, before the time is re-read
                        // with forceLocal true.
                        if (_invalidSystemUpTimeDetected == DateTime.MinValue)
                        {
                            _invalidSystemUpTimeDetected = DateTime.Now;
                        }
                        else if (DateTime.Now >= _invalidSystemUpTimeDetected.AddSeconds(ForceUpdateTimePendingSeconds)
                              && DateTime.Now >= _lastForceUpdateTime.AddMinutes(ForceUpdateTimeIntervalMinutes))
                        {
                            // UTC時刻とシステム時刻の差があり
                            // かつ、UTC時刻とシステム時刻の差分が発生（外的要因で補正された）し、それを検知した場合、強制補正実施
                            forceLocal = true;
                            // SetTime resets _lastTimeDelta to the new offset, so the next pass
                            // sees no jump and clears the detection time.
                            SetTime(TimeManager, forceLocal);
                            _lastForceUpdateTime = DateTime.Now;
                        }
                    }
                    else
                    {
                        _invalidSystemUpTimeDetected = DateTime.MinValue;
                    }

                    // Ticks are 100 ns units, so UpdateIntervalTime is one hour. A due reload
                    // takes precedence and skips this pass's re-read.
                    if ((DateTime.Now.Ticks - _preUpdateWorkTime.Ticks) >= UpdateIntervalTime) //1時間ごとに更新
                    {
                        UpdateSettingsAtBackGround();
                        _preUpdateWorkTime = DateTime.Now;
                        forceLocal = false;
                    }
                    else if (forceLocal)
                    {
                        // After a forced local read, the time is read again without forcing. This
                        // SetTime also puts _lastForceUpdateTime back to MinValue.
                        SetTime(TimeManager, false);
                    }
                    else if (TimeManager.UseTimeStatus == TimeStatus.NTP && NetworkController.IsOnLine())
                    {
                        // Otherwise the time is re-read on every pass, roughly every 300 ms, but
                        // only while the manager uses NTP and the network is up.
                        SetTime(TimeManager, false);
                    }
                }
                catch (ObjectDisposedException)
                { }

                Thread.Sleep(300);
            }
        }

        private void DisposeUpdateWorker()
        {
            if (_updateWorker != null)
            {
                _updateWorker.Dispose();
                _updateWorker = null;
            }
        }

        /// <summary>
        /// Swaps in a new worker running UpdateTimerecorderSettings. The loop reads the
        /// _updateWorker field on each pass rather than its sender.
        /// </summary>
        private void ResetTimer()
        {
            if (_updateWorker != null)
            {
                DisposeUpdateWorker();
            }

            _updateWorker = new BackgroundWorker();
            _updateWorker.DoWork += new DoWorkEventHandler(UpdateTimerecorderSettings);
            _updateWorker.RunWorkerAsync();
        }

        private void UpdateSettingsAtBackGround()
        {
            // A new worker is created for each reload and is not kept, so nothing cancels or
            // disposes it.
            BackgroundWorker updateWorker = new BackgroundWorker();
            updateWorker.DoWork += new DoWorkEventHandler(UpdateSettingsBaseAtBackGround);
            updateWorker.RunWorkerAsync(new object[] { });
        }

        private void UpdateSettingsBaseAtBackGround(object sender, DoWorkEventArgs e)
        {
            try
            {
                // InitTimerecorderSettings reports failure as code 001. Any listed code clears
                // IsTimerecorderStartUpPossible, and nothing here sets it back to true.
                var initInfo = InitTimerecorderSettings(true, null);
                if (initInfo != null)
                {
                    if (initInfo["result"] == "NG")
                    {
                        var code = initInfo["code"];

                        if (code == "001" || code == "002" || code == "003" || code == "009" || code == "011")
                        {
                            //勤怠管理の起動を不可とする
                            IsTimerecorderStartUpPossible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.WriteErrorLog(ex);
            }
        }

        private bool isServerConnectable(SettingDTO settingDTO)
        {
            NetworkController networkController = new NetworkController(settingDTO);
            return networkController.LifeCheck();
        }

        private SettingDTO GetSettingDTO(SettingDTO settingDTO)
        {
            return settingDTO == null ? AuthLib.Settings.getConfig(true) : settingDTO;
        }
        private bool CheckDataUpDate(DataSetResult timerecorderData)
        {
            if (timerecorderData.IsResultFromServer())
            {
                //TimeManagerデータを新規作成する
                return true;
            }
            else
            {
                return false;
            }
        }

        private void SaveDataFile(LocalServiceDTO localserviceDTO)
        {
            SaveTimerecorderDataFile(localserviceDTO);
        }

        /// <summary>
        /// Writes the three values as name/value rows that GetLocalServiceData reads back.
        /// NtpWebApiUrl is not stored, so a DTO rebuilt from the database lacks it.
        /// </summary>
        private void SaveTimerecorderDataFile(LocalServiceDTO localserviceDTO)
        {
            WriteFileBackGroundFromDTO<LocalServiceDTO>(localserviceDTO, x =>
            {
                dravaNix.DBController db = new dravaNix.DBController();

                var ServiceSettings = new List<dravaNix.ServiceSetting>
                {
                    new dravaNix.ServiceSetting { Name = "NtpHostName", Value = x.NtpHostName },
                    new dravaNix.ServiceSetting { Name = "TimeZone", Value = x.TimeZone },
                    new dravaNix.ServiceSetting { Name = "TimeZoneOffset", Value = x.TimeZoneOffset }
                };
                db.overwriteServiceSetting(ServiceSettings);

            });
        }

        private void WriteFileBackGroundFromDTO<T>(T dto, Action<T> register)
        {
            // A null DTO is skipped, so existing rows stay as they are.
            if (dto != null)
            {
                CommonUtility.StartIOTask(10, 500, () =>
                {
                    register.Invoke(dto);
                });
            }
        }

        private void SetTime(TimeManager timeManager, bool forceLocal)
        {
            if (timeManager == null)
            {
                return;
            }

            CurrentTime = timeManager.GetTime(forceLocal);
            // Subtracting a local DateTime from a UTC one ignores Kind, so this delta includes the
            // zone offset. The loop subtracts the same way, so the offset cancels and only clock
            // changes show up.
            _lastTimeDelta = (CurrentTime - DateTime.Now).TotalSeconds;
            _lastForceUpdateTime = DateTime.MinValue;

            NotificationServer.writeLog("--start---------------------------------------------------");
            NotificationServer.writeLog("_useTimeStatus         : " + timeManager.UseTimeStatus);
            NotificationServer.writeLog("utcTime              : " + CurrentTime);
            NotificationServer.writeLog("--end-----------------------------------------------------");
        }

        public void StartCurrentTimeStampWorker()
        {
            _currentTimeStampWorker = new BackgroundWorker();
            _currentTimeStampWorker.WorkerSupportsCancellation = true;
            _currentTimeStampWorker.DoWork += currentTimeStampWorker_DoWork;
            _currentTimeStampWorker.RunWorkerAsync();
        }

        private double GetSystemUpSeconds()
        {
            // Mono: the counter reads 0 without failing, so the tick count is used
            _useTickCount |= Environment.OSVersion.Platform == PlatformID.Unix;
            // The first NextValue sample is discarded and the second is returned. Any failure
            // switches to GetTickCount64 for the rest of the process.
            if (!_useTickCount)
            {
                try
                {
                    using (var upTime = new PerformanceCounter("System", "System Up Time"))
                    {
                        upTime.NextValue();
                        return upTime.NextValue();
                    }
                }
                catch
                {
                    _useTickCount = true;
                }
            }
            // GetTickCount64 counts milliseconds since boot, so dividing by 1000.0 gives seconds
            // with a fraction.
            return GetTickCount64() / 1000.0;
        }

        /// <summary>
        /// 秒が変わるごとに現在時刻を更新する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void currentTimeStampWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            // -1 never equals a second value from 0 to 59, so the first valid reading always
            // refreshes the cache.
            float lastSecond = -1;
            while (!worker.CancellationPending)
            {

                //現在時刻をチェックして秒が変更されていれば現在時刻を更新する
                DateTime current = GetCurrentTimeRaw();
                // MinValue means no base time has been set yet, so nothing is refreshed.
                if (current != DateTime.MinValue)
                {
                    int change = current.Second;
                    if (lastSecond != change)
                    {
                        lastSecond = change;
                        try
                        {
                            UpdateCurrentTime();
                        }
                        catch (ObjectDisposedException)
                        { }
                    }
                }

                // Polling every 500 ms catches each change of second within about half a second.
                Thread.Sleep(500);
            }

            
        }

        // OS起動からの、アプリ起動時（秒単位）よりTimerで計算前の現在時刻
        private DateTime GetCurrentTimeRaw()
        {
            if (_baseTimeLastUpdateSec != -1 && _baseTime != DateTime.MinValue)
            {
                double increase = GetSystemUpSeconds() - _baseTimeLastUpdateSec; // 経過秒
                // A drop of more than about 2147000 s is taken as a wrap of a 32-bit millisecond
                // counter; 4294967.296 s is 2^32 ms. Example: base read at 4294967.0 s and the
                // counter now at 10.0 s gives -4294957.0, which becomes 10.296.
                if (increase < -2147000)
                {
                    increase += 4294967.296; // uint(GetTickCountの返り値型)の最大値からの経過秒数
                }
                // The cast truncates, so 63.9 elapsed seconds adds 63, and the clock advances in
                // whole seconds.
                int increaseSec = (int)increase;
                return _baseTime.AddSeconds(increaseSec);
            }
            return DateTime.MinValue;
        }

        private void UpdateCurrentTime()
        {
            // ToUniversalTime treats a Local or Unspecified base as local time and leaves a Utc
            // base unchanged.
            _currentTime = GetCurrentTimeRaw().ToUniversalTime();
        }

        /// <summary>
        /// システム稼働時間の取得
        /// </summary>
        /// <returns></returns>
        public static TimeSpan GetUpTime()
        {
            return TimeSpan.FromMilliseconds(GetTickCount64());
        }

        private delegate void CurrentTimeStampWorkerDelegate();
    }
}
