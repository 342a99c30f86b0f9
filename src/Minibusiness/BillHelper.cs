/*
 * Declares a class whose only member is a parameterless constructor that does no work.
 */
using MinibusinessWeb.Bill.Proxy;

namespace Minibusiness
{
    public class BillHelper
    {
        public BillHelper()
        {
        }
    }
}
