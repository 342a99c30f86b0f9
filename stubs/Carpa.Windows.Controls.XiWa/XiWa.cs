// Stand-in for the Carpa framework, which cannot be had: what the xaml takes from its XiWa assembly
// (prefix xw:). Both behave as their bases.

namespace Carpa.Windows.Controls
{
    public class XWGrid : DataGrid
    {
    }

    public class XWSelectorEdit : SelectorEdit
    {
    }
}
