using FreshMvvm;

namespace RenteTix.PageModels
{
    public class PareteListPageModel : FreshBasePageModel
    {
    }
}
