/*
 * Shows a caller-supplied list of strings with a prompt and writes the chosen one into the
 * caller's Zona as its Classificazione. Init expects [values, text, zona]. Setting SelectedValue
 * to a non-null string runs SelectedValueCommand, which assigns the value and pops the modal page,
 * handing the same Zona back to the caller's ReverseInit.
 */
using System;
using FreshMvvm;
using RenteTix.Models;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.Windows.Input;

namespace RenteTix.PageModels
{
    class ZonaClassificazioneListPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();
        public Zona zona;

        public ZonaClassificazioneListPageModel()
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
                // Null is skipped so that clearing the selection does not close the page.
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
            zona = data[2] as Zona;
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
                    // Assigns on the caller's own Zona instance, so the caller sees the change
                    // even before it handles the returned object.
                    zona.Classificazione = value as string;
                    await CoreMethods.PopPageModel(zona, false, true);
                });
            }
        }

    }
}
