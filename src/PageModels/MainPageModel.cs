/*
 * Serves as the start page's command hub. Each command pushes another page model, non-modal and
 * animated, except the help command, which opens a web page through Device.OpenUri. The page model
 * holds no state of its own, and the only data it passes on is the mode string that the login page
 * reads.
 */
using System;
using FreshMvvm;
using Xamarin.Forms;

namespace RenteTix.PageModels
{
    /// <summary>
    /// The start page: a new pratica, the list of pratiche, export, options, help and support.
    /// </summary>
    public class MainPageModel : FreshBasePageModel
    {
        /// <summary>
        /// Each read of the property builds a new Command, so every binding that reads it gets a
        /// fresh instance.
        /// </summary>
        public System.Windows.Input.ICommand AddPraticaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await CoreMethods.PushPageModel<PraticaPageModel>(null, false, true);
                });
            }
        }

        public System.Windows.Input.ICommand OpenPraticaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await CoreMethods.PushPageModel<PraticaListPageModel>(null, false, true);
                });
            }
        }

        public System.Windows.Input.ICommand EsportaPraticaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The login page reads its mode from the init data.
                    await CoreMethods.PushPageModel<LoginPageModel>("export", false, true);
                });
            }
        }

        public System.Windows.Input.ICommand OpzioniCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await CoreMethods.PushPageModel<OpzioniPageModel>(null, false, true);
                });
            }
        }

        public System.Windows.Input.ICommand HelpCommand
        {
            get
            {
                return new Command(() =>
                {
                    // The web site that the login page names.
                    Device.OpenUri(new Uri("http://www.soltabex.it"));
                });
            }
        }

        public System.Windows.Input.ICommand AssistenzaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // This opens the same login page as the export command; only the string
                    // "ticket" tells the two apart.
                    await CoreMethods.PushPageModel<LoginPageModel>("ticket", false, true);
                });
            }
        }
    }
}
