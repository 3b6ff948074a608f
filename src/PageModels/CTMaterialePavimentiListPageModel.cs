/*
 * Drives a single-choice list for the MaterialePavimenti field of a CapacitaTermica record. Init
 * takes the choices, a caption and the record. A non-null SelectedValue runs the command, which
 * stores the string in the record and pops back, handing the record to the caller's ReverseInit.
 * Selection only works after Init has set capacitaTermica.
 */
using System;
using FreshMvvm;
using System.Windows.Input;
using Xamarin.Forms;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    public class CTMaterialePavimentiListPageModel : FreshBasePageModel
    {
        private string _selectedValue;
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        public CapacitaTermica capacitaTermica;
        public string text { get; private set; }
        public ObservableCollection<string> values { get; private set; }

        public string SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                _selectedValue = value;
                // Only non-null values write and navigate, so deselecting does nothing.
                if (value != null)
                    SelectedValueCommand.Execute(value);
            }
        }

        public CTMaterialePavimentiListPageModel()
        {
            values = new ObservableCollection<string>();
        }

        public override void Init(object initData)
        {
            object[] data = initData as object[];
            // The order [choices, caption, record] must match the array built by the caller; a
            // wrong type in a slot leaves that member null.
            values = data[0] as ObservableCollection<string>;
            text = data[1] as string;
            capacitaTermica = data[2] as CapacitaTermica;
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
                return new Command<object>(async (value) =>
                {
                    // A non-string value becomes null through the as cast.
                    capacitaTermica.MaterialePavimenti= value as string;
                    await CoreMethods.PopPageModel(capacitaTermica);
                });
            }
        }




    }
}
