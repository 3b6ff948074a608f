/*
 * Shows a list of terminal names and writes the one picked into an Emissione's
 * TerminaleErogazione. It then pops back with that Emissione so the caller's ReverseInit can copy
 * the value. Init reads values, title and Emissione from a three-item array. Selecting a row goes
 * through the SelectedValue setter into SelectedValueCommand.
 */
using System;
using FreshMvvm;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using RenteTix.Models;

namespace RenteTix.PageModels
{
    public class EmissioneTerminaleErogazioneListPageModel : FreshBasePageModel
    {
        public Emissione emissione;

        private Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private string _selectedValue;

        public string text { get; private set; }

        public ObservableCollection<string> values { get; private set; }

        public EmissioneTerminaleErogazioneListPageModel()
        {
            values = new ObservableCollection<string>();
        }

        public override void Init(object initData)
        {
            // initData must be object[] { values, text, emissione }, the layout built by
            // EmissionePageModel's selection command.
            object[] data = initData as object[];
            values = data[0] as ObservableCollection<string>;
            text = data[1] as string;
            emissione = data[2] as Emissione;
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
                // A null value is ignored, so clearing the selection neither writes nor navigates.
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
                    emissione.TerminaleErogazione = (value as string);
                    // Pops modally without animation, matching the push, and hands the edited
                    // Emissione back as returned data.
                    await CoreMethods.PopPageModel(emissione, false, true);
                });
            }
        }
    }
}
