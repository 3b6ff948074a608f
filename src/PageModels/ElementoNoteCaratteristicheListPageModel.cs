using FreshMvvm;

namespace RenteTix.PageModels
{
    public class ElementoNoteCaratteristicheListPageModel : FreshBasePageModel
    {
    }
}
