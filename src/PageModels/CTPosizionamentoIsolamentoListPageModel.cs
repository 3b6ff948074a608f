/*
 * Drives a single-choice list for the PosizionamentoIsolamento field of a CapacitaTermica record.
 * Init unpacks the choices, a caption and the record. Setting SelectedValue to a non-null string
 * runs the command, which writes the choice and pops the page, returning the record to the
 * previous page model's ReverseInit. capacitaTermica must be set by Init before any selection.
 */
using System;
using FreshMvvm;
using System.Windows.Input;
using Xamarin.Forms;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    public class CTPosizionamentoIsolamentoListPageModel : FreshBasePageModel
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
                // The null guard keeps a cleared selection from popping the page or overwriting
                // the stored value.
                if (value != null)
                    SelectedValueCommand.Execute(value);
            }
        }

        public CTPosizionamentoIsolamentoListPageModel()
        {
            values = new ObservableCollection<string>();
        }

        public override void Init(object initData)
        {
            object[] data = initData as object[];
            // The expected layout is [choices, caption, record]; if initData is not an object[],
            // data is null and this line throws.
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
                    capacitaTermica.PosizionamentoIsolamento = value as string;
                    // The popped page model receives this record as returnedData.
                    await CoreMethods.PopPageModel(capacitaTermica);
                });
            }
        }




    }
}
