/*
 * FreshMvvm page model showing a titled list of strings handed in by the page that pushes it.
 */
using System.Collections.ObjectModel;
using FreshMvvm;

namespace RenteTix.PageModels
{
    public class ArchivioListPageModel : FreshBasePageModel
    {
        public ArchivioListPageModel()
        {
            // Gives bindings an empty list before Init replaces it.
            values = new ObservableCollection<string>();
        }

        public override void Init(object initData)
        {
            // Expects object[] { ObservableCollection<string>, string }; wrong element types leave
            // values or text null, and a non-array makes the indexing throw.
            object[] initData1 = initData as object[];

            values = initData1[0] as ObservableCollection<string>;
            text = initData1[1] as string;
            base.Init(initData);
        }

        public string text { get; private set; }

        public ObservableCollection<string> values { get; private set; }
    }
}
