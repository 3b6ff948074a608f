/*
 * Shows a caller-supplied list of strings with a prompt and writes the chosen one into the
 * caller's Ventilazione as its Tipologia. Init expects [values, text, ventilazione]. A non-null
 * selection runs SelectedValueCommand, which assigns the value and pops the modal page, returning
 * that same Ventilazione to VentilazionePageModel.ReverseInit.
 */
using System;
using FreshMvvm;
using RenteTix.Models;
using Xamarin.Forms;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    class VentilazioneTipologiaListPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();
        public Ventilazione ventilazione;

        public VentilazioneTipologiaListPageModel()
        {
            values = new ObservableCollection<string>();
        }

        public string text { get; private set; }

        public ObservableCollection<string> values { get; private set; }

        private string _selectedValue;
        public string SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                _selectedValue = value;
                // A null selection, such as a cleared list selection, does nothing, so the page
                // closes only on a real pick.
                if (value != null)
                {
                    SelectedValueCommand.Execute(value);
                }
            }
        }

        public override void Init(object initData)
        {
            object[] data = initData as object[];
            values = data[0] as ObservableCollection<string>;
            text = data[1] as string;
            ventilazione = data[2] as Ventilazione;
            base.Init(initData);
        }

        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
        }

        public ICommand SelectedValueCommand
        {
            get
            {
                return new Command(async (value) =>
                {
                    // A non-string parameter turns into null through the "as" cast and is stored
                    // as such.
                    ventilazione.Tipologia = value as string;
                    await CoreMethods.PopPageModel(ventilazione, false, true);
                });
            }
        }

    }
}
