using FreshMvvm;

namespace RenteTix.PageModels
{
    public class SolaioNotePageModel : FreshBasePageModel
    {
    }
}
