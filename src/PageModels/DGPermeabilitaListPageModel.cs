/*
 * Drives a single-choice list for the PermeabilitaVento field of a DatiGenerali record. Init
 * unpacks the choices, a caption and the record. When SelectedValue becomes a non-null string, the
 * command writes it into the record and pops back, passing the record to
 * DatiGeneraliPageModel.ReverseInit. Init must run before a selection, because the command
 * dereferences datigenerali.
 */
using System;
using FreshMvvm;
using System.Windows.Input;
using Xamarin.Forms;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    public class DGPermeabilitaListPageModel : FreshBasePageModel
    {
        private string _selectedValue;
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        public DatiGenerali datigenerali;
        public string text { get; private set; }
        public ObservableCollection<string> values { get; private set; }

        public string SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                _selectedValue = value;
                // Skipping null keeps a cleared selection from overwriting the value or popping
                // the page.
                if (value != null)
                    SelectedValueCommand.Execute(value);
            }
        }

        public DGPermeabilitaListPageModel()
        {
            values = new ObservableCollection<string>();
        }

        public override void Init(object initData)
        {
            object[] data = initData as object[];
            // initData must be an object[] ordered [choices, caption, record]; a non-array leaves
            // data null and this line throws.
            values = data[0] as ObservableCollection<string>;
            text = data[1] as string;
            datigenerali = data[2] as DatiGenerali;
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
                    // A non-string selection becomes null through the as cast.
                    datigenerali.PermeabilitaVento = value as string;
                    await CoreMethods.PopPageModel(datigenerali);
                });
            }
        }




    }
}
