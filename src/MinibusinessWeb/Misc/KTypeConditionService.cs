using Carpa.Collections;

namespace MinibusinessWeb.Misc
{
    public class KTypeConditionService
    {
        /// <summary>Keeps the warehouse the dialog sends ("ktypeid").</summary>
        public void SaveKtype(IHashObject data)
        {
            Settings.Save("ktypeid", data.GetValue<ulong>("ktypeid"));
        }
    }
}
