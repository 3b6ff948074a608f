/*
 * Sends a support ticket as a form-encoded HTTP POST built from the user's problem text plus the
 * email and code given at Init. It tracks a connecting flag that the view uses to turn off the
 * send button while the request runs. TicketCommand sets the flag and posts; then it either
 * returns to the root page or clears the flag and shows the HTTP status or the exception.
 */
using System;
using System.Net.Http;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;
using FreshMvvm;

namespace RenteTix.PageModels
{
    public class TicketPageModel : FreshBasePageModel
    {
        /// <summary>
        /// _email and _codiceGiuditta come only from Init's array, at indexes 0 and 1, and are sent
        /// unchanged as form fields.
        /// </summary>
        private string _email;
        private string _codiceGiuditta;
        private string _problema;

        /// <summary>
        /// TicketCommand writes this field directly and raises both Connecting and ButtonEnable by
        /// hand. Going through the Connecting setter would not notify ButtonEnable.
        /// </summary>
        public bool _isConnecting;

        public string Problema
        {
            get
            {
                return _problema;
            }
            set
            {
                _problema = value;
                RaisePropertyChanged("Problema");
            }
        }

        public bool Connecting
        {
            get
            {
                return _isConnecting;
            }
            set
            {
                _isConnecting = value;
                RaisePropertyChanged("Connecting");
            }
        }

        /// <summary>
        /// Derived from Connecting with no backing field of its own, so every change to the flag
        /// must also raise "ButtonEnable" for the view to update.
        /// </summary>
        public bool ButtonEnable
        {
            get
            {
                return !Connecting;
            }
        }

        /// <summary>
        /// initData must be an object array with at least two entries; a non-string entry becomes
        /// null.
        /// </summary>
        public override void Init(object initData)
        {
            object[] data = initData as object[];
            _email = data[0] as string;
            _codiceGiuditta = data[1] as string;
        }

        public ICommand TicketCommand
        {
            get
            {
                return new Command(async () =>
                {
                    try
                    {
                        // The flag is set before any network work, so the button turns off before
                        // the request is built.
                        _isConnecting = true;
                        RaisePropertyChanged("Connecting");
                        RaisePropertyChanged("ButtonEnable");

                        // The platform name is appended to the problem text after a blank line;
                        // for example, problem "X" on Android is sent as "X\n\nAndroid".
                        var os = Device.RuntimePlatform;

                        var url = "https://support.example/tickets/insertticket.aspx?mode=insert";

                        // A new HttpClient is created on each run of the command.
                        var httpClient = new HttpClient();

                        List<KeyValuePair<string, string>> postData = new List<KeyValuePair<string, string>>();
                        postData.Add(new KeyValuePair<string, string>("email", _email));
                        postData.Add(new KeyValuePair<string, string>("prodotto", "12"));
                        postData.Add(new KeyValuePair<string, string>("problema", _problema + "\n\n" + os));
                        postData.Add(new KeyValuePair<string, string>("codicegiuditta", _codiceGiuditta));
                        // FormUrlEncodedContent encodes the pairs as
                        // application/x-www-form-urlencoded in the order they were added.
                        HttpContent request = new FormUrlEncodedContent(postData);

                        url = ServerAddress.Apply(url, "RENTETIX_SUPPORT_URL");
                        // string.Format with an empty argument removes any "{0}" placeholder and
                        // leaves a URL without placeholders unchanged; stray single braces would
                        // throw a FormatException, which the catch below handles.
                        var requestUri = new Uri(string.Format(url, string.Empty));

                        // PostAsync does not throw on a non-success status; that case goes to the
                        // else branch, while network failures go to the catch.
                        HttpResponseMessage response = await httpClient.PostAsync(requestUri, request);

                        // On success the app returns to the root page; otherwise the button is turned on
                        // again and the error is shown.
                        if (response.IsSuccessStatusCode)
                        {
                            await CoreMethods.DisplayAlert("Ticket creato con successo", "Il tuo ticket è stato creato correttamente. Un nostro tecnico prenderà in carico la tua richiesta e ti risponderà nel più breve tempo possibile", "Ok");
                            await CoreMethods.PopToRoot();
                        }
                        else
                        {
                            _isConnecting = false;
                            RaisePropertyChanged("Connecting");
                            RaisePropertyChanged("ButtonEnable");
                            await CoreMethods.DisplayAlert("Errore", "Errore durante la creazione del ticket.\n\n" + response.StatusCode, "Ok");
                        }
                    }
                    catch (Exception e)
                    {
                        _isConnecting = false;
                        RaisePropertyChanged("Connecting");
                        RaisePropertyChanged("ButtonEnable");
                        // Concatenation uses the exception's ToString, so the alert shows the
                        // type, message and stack trace.
                        await CoreMethods.DisplayAlert("Errore", "Errore durante la creazione del ticket.\n\n" + e, "Ok");
                    }
                });
            }
        }




    }
}
