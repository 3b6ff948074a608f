/*
 * Drives a single-choice list for the TipologiaParetiEsterne field of a CapacitaTermica record.
 * Init takes the choices, a caption and the record. A non-null SelectedValue triggers the command,
 * which stores the string and pops back, passing the record to the caller's ReverseInit. Init must
 * run first, because the command writes through capacitaTermica.
 */
using System;
using FreshMvvm;
using System.Windows.Input;
using Xamarin.Forms;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    public class CTTipologiaParetiListPageModel : FreshBasePageModel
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
                // Null is ignored, so clearing the list selection neither writes nor navigates.
                if (value != null)
                    SelectedValueCommand.Execute(value);
            }
        }

        public CTTipologiaParetiListPageModel()
        {
            values = new ObservableCollection<string>();
        }

        public override void Init(object initData)
        {
            object[] data = initData as object[];
            // The slots are read by position as [choices, caption, record] and must match the
            // caller's array.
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
                    // The as cast yields null if the selected item is not a string.
                    capacitaTermica.TipologiaParetiEsterne = value as string;
                    await CoreMethods.PopPageModel(capacitaTermica);
                });
            }
        }




    }
}
