using FreshMvvm;

namespace RenteTix.PageModels
{
    public class SolaioListPageModel : FreshBasePageModel
    {
    }
}
