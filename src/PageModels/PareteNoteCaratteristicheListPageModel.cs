using System;
using FreshMvvm;
using RenteTix.Models;
using Xamarin.Forms;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Single-choice list of the CaratteristicaParete archive: it writes the tapped value into the Parete it
    /// was given and pops that Parete back to the caller.
    /// </summary>
    class PareteNoteCaratteristicheListPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();
        public Parete parete;

        public PareteNoteCaratteristicheListPageModel()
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
            // Selecting an item runs the command at once; a null selection, as when the list is
            // cleared, is ignored.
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
            // Expects the object array built by PareteNotePageModel: values at 0, title at 1, Parete
            // at 2.
            object[] data = initData as object[];
            values = data[0] as ObservableCollection<string>;
            text = data[1] as string;
            parete = data[2] as Parete;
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
                    parete.Note = value as string;
                    await CoreMethods.PopPageModel(parete, false, true);
                });
            }
        }

    }
}
