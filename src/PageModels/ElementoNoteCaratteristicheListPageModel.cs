/*
 * Shows a list of strings handed in by the caller. When one is tapped, it stores that string as
 * the note of the Elemento it was given and pops back to the previous page with that same
 * Elemento. Init unpacks an object array by fixed slots, the SelectedValue setter runs the
 * command, and the command does both the write and the navigation.
 */
using System;
using FreshMvvm;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using RenteTix.Models;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Single-choice list of the archive that matches the element's type; it writes the chosen
    /// text into the Elemento's note and pops that Elemento back.
    /// </summary>
    public class ElementoNoteCaratteristicheListPageModel : FreshBasePageModel
    {
        public Elemento elemento;

        private Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private string _selectedValue;

        public string text { get; private set; }

        public ObservableCollection<string> values { get; private set; }

        public ElementoNoteCaratteristicheListPageModel()
        {
            values = new ObservableCollection<string>();
        }

        public override void Init(object initData)
        {
            // Slot order is fixed: values at 0, page title at 1, Elemento at 2. A missing or
            // mistyped slot leaves that member null.
            object[] data = initData as object[];
            values = data[0] as ObservableCollection<string>;
            text = data[1] as string;
            elemento = data[2] as Elemento;
            base.Init(initData);
        }

        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
        }

        public string SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                _selectedValue = value;
                // A null selection, as when the selection is cleared, neither writes nor
                // navigates.
                if (value != null)
                {
                    SelectedValueCommand.Execute(value);
                    
                }
            }
        }

        public System.Windows.Input.ICommand SelectedValueCommand
        {
            get
            {
                return new Command(async (value) =>
                {
                    elemento.Note = (value as string);
                    await CoreMethods.PopPageModel(elemento, false, true);
                });
            }
        }
    }
}
