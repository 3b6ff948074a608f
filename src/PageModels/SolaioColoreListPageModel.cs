using FreshMvvm;

namespace RenteTix.PageModels
{
    public class SolaioColoreListPageModel : FreshBasePageModel
    {
    }
}
