using System.Windows.Controls;
using Carpa.Collections;
using Carpa.Windows.Controls;

namespace Minibusiness.Bill
{
}
