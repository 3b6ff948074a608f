using FreshMvvm;

namespace RenteTix.PageModels
{
    public class PraticaPageModel : FreshBasePageModel
    {
    }
}
