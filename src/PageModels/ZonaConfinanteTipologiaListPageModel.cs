using System;
using FreshMvvm;
using RenteTix.Models;
using Xamarin.Forms;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Single-choice list for the type of a neighbouring zone; it writes the tapped value
    /// into the ZonaConfinante it was given and pops that record back.
    /// </summary>
    class ZonaConfinanteTipologiaListPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();
        public ZonaConfinante zonaConfinante;

        public ZonaConfinanteTipologiaListPageModel()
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
            // Selecting an item runs the command at once; a null selection is ignored.
            set
            {
                _selectedValue = value;
                if (value != null)
                {
                    SelectedValueCommand.Execute(value);
                }
            }
        }

        public override void Init(object initData)
        {
            // Expects the object array built by ZonaConfinantePageModel: values at 0, title at 1,
            // ZonaConfinante at 2.
            object[] data = initData as object[];
            values = data[0] as ObservableCollection<string>;
            text = data[1] as string;
            zonaConfinante = data[2] as ZonaConfinante;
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
                    zonaConfinante.Tipologia = value as string;
                    await CoreMethods.PopPageModel(zonaConfinante, false, true);
                });
            }
        }

    }
}
