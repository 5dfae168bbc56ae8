/*
 * Holds proxy options (method, host, port and login credentials) and turns them into an IWebProxy
 * for network requests. Each property setter compares against the stored value; only on a
 * difference does it store the new value and then call its Fire method, so handlers always read
 * the updated property. A fresh instance uses Direct, with NeedLogin false, an empty account and
 * password, host "localhost" and port 8080. CopyFrom pushes another instance's values through the
 * same setters, and CreateWebProxy builds its result from whatever state is current when it is
 * called.
 */
using System;
using System.Net;

namespace DeskTopTimerecorder.Entity
{
    /// <summary>
    /// Proxy options that raise a per-field event and then Changed whenever a value actually
    /// changes.
    /// </summary>
    public class ProxySetting
    {
        /// <summary>
        /// Direct is 0, the default of an enum field, which is why a new instance starts with no
        /// proxy.
        /// </summary>
        public enum ProxyMethod
        {
            Direct = 0,
            Default = 1,
            Custom = 2
        }

        /// <summary>
        /// Neither field has an initializer, so they start as Direct and false.
        /// </summary>
        private ProxySetting.ProxyMethod _method;
        private bool _needLogin;
        /// <summary>
        /// These events are raised only through the Fire methods, which the property setters call
        /// on a real change.
        /// </summary>
        public event EventHandler MethodChanged = null;
        public event EventHandler NeedLoginChanged = null;
        public event EventHandler AccountChanged = null;
        public event EventHandler PasswordChanged = null;
        public event EventHandler HostChanged = null;
        public event EventHandler PortChanged = null;
        public event EventHandler Changed = null;
        /// <summary>
        /// Changed follows the specific event, whether or not that event has a subscriber.
        /// </summary>
        private void FireMethodChanged()
        {
            if (this.MethodChanged != null)
            {
                this.MethodChanged(this, EventArgs.Empty);
            }
            this.FireChanged();
        }
        private void FireNeedLoginChanged()
        {
            if (this.NeedLoginChanged != null)
            {
                this.NeedLoginChanged(this, EventArgs.Empty);
            }
            this.FireChanged();
        }
        private void FireAccountChanged()
        {
            if (this.AccountChanged != null)
            {
                this.AccountChanged(this, EventArgs.Empty);
            }
            this.FireChanged();
        }
        private void FirePasswordChanged()
        {
            if (this.PasswordChanged != null)
            {
                this.PasswordChanged(this, EventArgs.Empty);
            }
            this.FireChanged();
        }
        private void FireHostChanged()
        {
            if (this.HostChanged != null)
            {
                this.HostChanged(this, EventArgs.Empty);
            }
            this.FireChanged();
        }
        private void FirePortChanged()
        {
            if (this.PortChanged != null)
            {
                this.PortChanged(this, EventArgs.Empty);
            }
            this.FireChanged();
        }
        /// <summary>
        /// Every per-field Fire method ends here, so Changed is raised once per changed property; a
        /// CopyFrom that alters three fields raises it three times.
        /// </summary>
        private void FireChanged()
        {
            if (this.Changed != null)
            {
                this.Changed(this, EventArgs.Empty);
            }
        }
        public int Port
        {
            get
            {
                return this._port;
            }
            set
            {
                // Setting the same value raises no events.
                if (this._port != value)
                {
                    this._port = value;
                    this.FirePortChanged();
                }
            }
        }
        public string Host
        {
            get
            {
                return this._host;
            }
            set
            {
                // C# string != compares contents, so assigning an equal but separate string
                // instance raises nothing, while null and "" count as different.
                if (this._host != value)
                {
                    this._host = value;
                    this.FireHostChanged();
                }
            }
        }
        public string Password
        {
            get
            {
                return this._password;
            }
            set
            {
                if (this._password != value)
                {
                    this._password = value;
                    this.FirePasswordChanged();
                }
            }
        }
        public string Account
        {
            get
            {
                return this._account;
            }
            set
            {
                if (this._account != value)
                {
                    this._account = value;
                    this.FireAccountChanged();
                }
            }
        }
        public ProxySetting.ProxyMethod Method
        {
            get
            {
                return this._method;
            }
            set
            {
                if (this._method != value)
                {
                    this._method = value;
                    this.FireMethodChanged();
                }
            }
        }
        public bool NeedLogin
        {
            get
            {
                return this._needLogin;
            }
            set
            {
                if (this._needLogin != value)
                {
                    this._needLogin = value;
                    this.FireNeedLoginChanged();
                }
            }
        }

        /// <summary>
        /// These initial values are what a Custom proxy uses if the fields are never set.
        /// </summary>
        private string _account = "";

        private string _password = "";

        private string _host = "localhost";

        private int _port = 8080;

        /// <summary>
        /// Direct and any undefined method value return null, meaning no proxy; Default uses the
        /// system proxy.
        /// </summary>
        public IWebProxy CreateWebProxy()
        {
            if (this.Method == ProxySetting.ProxyMethod.Direct)
            {
                return null;
            }
            if (this.Method == ProxySetting.ProxyMethod.Default)
            {
                return WebRequest.DefaultWebProxy;
            }
            if (this.Method == ProxySetting.ProxyMethod.Custom)
            {
                // With untouched fields, Custom yields a proxy for localhost on port 8080.
                WebProxy webProxy = new WebProxy(this.Host, this.Port);
                // Credentials are attached only when NeedLogin is set; Account and Password are
                // otherwise ignored.
                if (this.NeedLogin)
                {
                    webProxy.Credentials = new NetworkCredential(this.Account, this.Password);
                }
                return webProxy;
            }
            // Reached only for a value outside the three defined members, such as (ProxyMethod)5.
            return null;
        }
        /// <summary>
        /// Assigns through the properties, so each differing field raises its own events in this
        /// order.
        /// </summary>
        public void CopyFrom(ProxySetting inSource)
        {
            // Events are raised as each field is copied, so a Changed handler that runs after Host
            // is copied can still see the old Account, Method, NeedLogin, Password and Port.
            this.Host = inSource.Host;
            this.Account = inSource.Account;
            this.Method = inSource.Method;
            this.NeedLogin = inSource.NeedLogin;
            this.Password = inSource.Password;
            this.Port = inSource.Port;
        }
    }
}
