/*
 * Logs the user in against the portal, then opens either the ticket page or the export list,
 * depending on the mode string passed to Init. Credentials can be remembered in the settings store
 * through Plugin.Settings. Init fills the fields from that store and ticks SaveData when an email
 * was saved. LoginCommand posts email and password as a form. It treats the body NOLOGIN as
 * rejection and any other successful body as the code handed to the next page, then updates or
 * clears the saved credentials according to SaveData. _isConnecting drives both Connecting and
 * ButtonEnable, so each change to it raises both.
 */
using System;
using System.Collections.Generic;
using FreshMvvm;
using Xamarin.Forms;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Net.Http;

namespace RenteTix.PageModels
{
    public class LoginPageModel : FreshBasePageModel
    {
        public string _email = null;
        public string _password = null;
        public string _mode = null;

        /// <summary>
        /// While true, the login button is disabled through ButtonEnable. Every exit path of
        /// LoginCommand sets it back to false.
        /// </summary>
        public bool _isConnecting = false;
        public bool _saveData = false;

        const string EmailKey = "email_key";
        static readonly string EmailDefault = string.Empty;

        const string PasswordKey = "password_key";

        public string Email
        {
            get { return _email; }
            set {
                _email = value;
                base.RaisePropertyChanged("Email");
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                base.RaisePropertyChanged("Password");
            }
        }

        public bool Connecting
        {
            get { return _isConnecting; }
            set
            {
                _isConnecting = value;
                base.RaisePropertyChanged("Connecting");
            }
        }

        public bool SaveData
        {
            get { return _saveData; }
            set
            {
                _saveData = value;
                base.RaisePropertyChanged("SaveData");
            }
        }

        /// <summary>
        /// Derived from Connecting and has no setter, so any code that changes _isConnecting must
        /// also raise ButtonEnable.
        /// </summary>
        public bool ButtonEnable
        {
            get { return !Connecting; }
        }

        public override void Init(object initData)
        {
            // initData is the mode. 'ticket' and 'export' select the next page, and any other
            // value logs in without navigating.
            _mode = initData as string;
            // Both reads fall back to an empty string when nothing was saved.
            _email = AppSettings.GetValueOrDefault(EmailKey, EmailDefault, null);
            _password = AppSettings.GetValueOrDefault(PasswordKey, EmailDefault, null);
            // SaveData starts ticked only when a non-empty email was saved earlier.
            _saveData = !_email.Equals("") && !object.Equals(null, _email);
            RaisePropertyChanged("Email");
            RaisePropertyChanged("Password");
            RaisePropertyChanged("SaveData");
        }

        public System.Windows.Input.ICommand LoginCommand
        {
            get
            {
                return new Command(async () =>
                {
                    try {
                        // The backing field is set directly, so the notifications below are raised
                        // by hand.
                        _isConnecting = true;
                        RaisePropertyChanged("Connecting");
                        RaisePropertyChanged("ButtonEnable");
                        RaisePropertyChanged("SaveData");

                        var client = new System.Net.Http.HttpClient();
                        string url = "https://www.survey-portal.example/api/insertticket.aspx?mode=login";
                        url = ServerAddress.Apply(url, "RENTETIX_PORTAL_URL");
                        var uri = new Uri(string.Format(url, string.Empty));
                        // A null email or password is sent as an empty string.
                        var login = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("email", _email ?? string.Empty), new KeyValuePair<string, string>("password", _password ?? string.Empty) });
                        var response = await client.PostAsync(uri, login);
                        if (response.IsSuccessStatusCode)
                        {
                            var content = await response.Content.ReadAsStringAsync();
                            // The literal body NOLOGIN means the login was rejected. Any other
                            // body is taken as the code used by the next pages.
                            if (content.Equals("NOLOGIN"))
                            {
                                _isConnecting = false;
                                RaisePropertyChanged("Connecting");
                                RaisePropertyChanged("ButtonEnable");
                                await CoreMethods.DisplayAlert("Login errato", "Email e/o passord non validi", "Ok");
                            }
                            else
                            {
                                // Remembering is decided at each successful login. With SaveData
                                // unticked, any email and password saved earlier are removed.
                                if (_saveData)
                                {
                                    AppSettings.AddOrUpdateValue(EmailKey, _email, null);
                                    AppSettings.AddOrUpdateValue(PasswordKey, _password, null);
                                }
                                else{
                                    AppSettings.Remove(EmailKey, null);
                                    AppSettings.Remove(PasswordKey, null);
                                }
                                _isConnecting = false;
                                RaisePropertyChanged("Connecting");
                                RaisePropertyChanged("ButtonEnable");
                                string codiceGiuditta = content;
                                if (_mode.Equals("ticket"))
                                {
                                    // The ticket page receives a two-item array: email, then code.
                                    Object[] data = new object[] { _email, codiceGiuditta };
                                    await CoreMethods.PushPageModel<TicketPageModel>(data, false, true);
                                    // Removes the login page from the navigation stack, so going
                                    // back skips it.
                                    CoreMethods.RemoveFromNavigation();
                                }
                                else if (_mode.Equals("export"))
                                {
                                    await CoreMethods.PushPageModel<EsportaPraticaListPageModel>(codiceGiuditta, false, true);
                                    CoreMethods.RemoveFromNavigation();
                                }
                            }
                        }
                        else
                        {
                            _isConnecting = false;
                            RaisePropertyChanged("Connecting");
                            RaisePropertyChanged("ButtonEnable");
                            // For a non-2xx status, the status code is appended to the message.
                            await CoreMethods.DisplayAlert("Errore", "Errore durante il login.\n\n" + response.StatusCode, "Ok");
                        }
                    }
                    catch (Exception e)
                    {
                        _isConnecting = false;
                        RaisePropertyChanged("Connecting");
                        RaisePropertyChanged("ButtonEnable");
                        // For any exception, including network failures, the exception text is
                        // shown.
                        await CoreMethods.DisplayAlert("Errore", "Errore durante il login.\n\n" + e, "Ok");
                    }
                });
            }
        }

        /// <summary>
        /// The Plugin.Settings store shared by Init and LoginCommand.
        /// </summary>
        private static ISettings AppSettings
        {
            get { return CrossSettings.Current; }
        }
    }
}
