/*
 * Drives a single-choice list for the MaterialeIntonaciParetiEsterne field of a CapacitaTermica
 * record. Init unpacks the choices, a caption and the record being edited. When the view sets
 * SelectedValue to a non-null string, the command writes that string into the record and pops
 * back, passing the record to the previous page model's ReverseInit. Init must run before any
 * selection, because the command dereferences capacitaTermica.
 */
using System;
using FreshMvvm;
using System.Windows.Input;
using Xamarin.Forms;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    public class CTMaterialeIntonaciParetiEsterneListPageModel : FreshBasePageModel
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
                // Null is skipped so that clearing the selection does not write null into the
                // record or pop the page.
                if (value != null)
                    SelectedValueCommand.Execute(value);
            }
        }

        public CTMaterialeIntonaciParetiEsterneListPageModel()
        {
            values = new ObservableCollection<string>();
        }

        public override void Init(object initData)
        {
            object[] data = initData as object[];
            // initData must be an object[] laid out as [choices, caption, record]; a non-array
            // leaves data null and the indexing throws.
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
                // The getter builds a new Command on each read; no state is kept between
                // executions.
                return new Command<object>(async (value) =>
                {
                    capacitaTermica.MaterialeIntonaciParetiEsterne= value as string;
                    await CoreMethods.PopPageModel(capacitaTermica);
                });
            }
        }




    }
}
