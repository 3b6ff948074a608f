using FreshMvvm;

namespace RenteTix.PageModels
{
    public class PraticaListPageModel : FreshBasePageModel
    {
    }
}
