using FreshMvvm;

namespace RenteTix.PageModels
{
    public class SolaioConfineListPageModel : FreshBasePageModel
    {
    }
}
